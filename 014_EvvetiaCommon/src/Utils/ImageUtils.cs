/*
 * Finds and cleans up black pixels (R, G and B all zero) in a bitmap, both for character images
 * and for locating a mostly black square. The constructor locks the bitmap through LockBitmap and
 * Dispose unlocks it, so every pixel read and write in between goes through that locked view. Row
 * and column scans yield black points lazily. ClearCharImage uses them to white out black bands
 * touching the edges, and GetSymbolRegion uses them to find the black bounding box. FindBlack
 * indexes black pixels per column once, then searches that index in three passes with a narrowing
 * window and a shrinking step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Diagnostics;

namespace Evvetia.Common.Utils
{
	public class ImageUtils : IDisposable
	{
		private readonly Bitmap _image;
		private readonly LockBitmap _lockBitmap;
		private Stopwatch _sw = new Stopwatch();

        /// <summary>
        /// Locks the bits right away and leaves them locked until Dispose; the caller still owns
        /// the Bitmap.
        /// </summary>
        public ImageUtils(Bitmap image)
		{
			_image = image;
			_lockBitmap = new LockBitmap(image);
			_lockBitmap.LockBits();
		}


		/// <summary>
		/// Builds a column index whose key is x and whose value is the ascending y of each black
		/// pixel in that column inside the rectangle. Columns with no black pixel get no key, which
		/// GetCoiunt counts as zero.
		/// </summary>
		private SortedList<int, List<int>> CalcBlackPixelsSorted(LockBitmap lockBitmap, Rectangle rectangle)
		{
			SortedList<int, List<int>> sortedList = new SortedList<int, List<int>>();
			for (var x = rectangle.X; x < rectangle.X + rectangle.Width; x++)
			{
				var list = new List<int>();
				for (var y = rectangle.Y; y < rectangle.Y + rectangle.Height; y++)
				{
					var pixel = lockBitmap.GetPixel(x, y);
					if (pixel.R == 0 && pixel.G == 0 && pixel.B == 0)
					{
						list.Add(y);
					}
				}
				if (list.Any())
				{
					sortedList.Add(x, list);
				}
			}
			return sortedList;
		}


		/// <summary>
		/// Counts black pixels in the box whose top-left corner is (x, y). The box is passed to
		/// GetPixel without any clipping here.
		/// </summary>
		private int GetBlackPixelCount(int x, int y, int witdth, int height)
		{
			int count = 0;
			
			for (int i = x; i < x + witdth; i++)
			{
				for (int j = y; j < y + height; j++)
				{
					var pixel = _lockBitmap.GetPixel(i, j);
					if (pixel.R == 0 && pixel.G == 0 && pixel.B == 0)
					{
						count++;
					}
				}
			}
			return count;
		}


		public IEnumerable<Point> GetPointsInColumn(int x)
		{

			for (int y = 0; y < _image.Height; y++)
			{
				var pixel = _lockBitmap.GetPixel(x, y);
				if (pixel.R == 0 && pixel.G == 0 && pixel.B == 0)
				{
					yield return new Point(x, y);
				}
			}
		}


		public IEnumerable<Point> GetPointsInRow(int y)
		{

			for (int x = 0; x < _image.Width; x++)
			{
				var pixel = _lockBitmap.GetPixel(x, y);
				if (pixel.R == 0 && pixel.G == 0 && pixel.B == 0)
				{
					yield return new Point(x, y);
				}
			}
		}


		private void DeletePoints(IEnumerable<Point> points)
		{
			foreach (var point in points)
			{
				_lockBitmap.SetPixel(point.X, point.Y, Color.White);
			}
		}


		/// <summary>
		/// Gathers black pixels line by line, starting at the left edge, then the right edge, then
		/// the bottom edge. At the first empty line it whitens everything gathered and stops that
		/// pass. A pass changes nothing if its edge line is empty, or if no empty line appears
		/// within a quarter of the image (width 100: columns 0 to 24, and 99 down to 75). Returns
		/// true if any pass whitened pixels.
		/// </summary>
		public bool ClearCharImage()
		{
			bool result = false;

			var points = new List<Point>();
			for (int i = 0; i < _image.Width / 4; i++)
			{
				var nextPoints = GetPointsInColumn(i).ToArray();
				if (!nextPoints.Any())
				{
					if (!points.Any())
					{
						break;
					}
					DeletePoints(points);
					result = true;

					break;
				}
				points.AddRange(nextPoints);
			}

			// Cleared so the right pass cannot whiten points gathered on the left. Pixels already
			// whitened no longer count as black in the later passes.
			points.Clear();

			for (int i = _image.Width - 1; i >= _image.Width / 4 * 3; i--)
			{
				var nextPoints = GetPointsInColumn(i).ToArray();
				if (!nextPoints.Any())
				{
					if (!points.Any())
					{
						break;
					}
					DeletePoints(points);
					result = true;

					break;
				}
				points.AddRange(nextPoints);
			}

			points.Clear();

			for (int i = _image.Height - 1; i >= _image.Height / 4 * 3; i--)
			{
				var nextPoints = GetPointsInRow(i).ToArray();
				if (!nextPoints.Any())
				{
					if (!points.Any())
					{
						break;
					}
					DeletePoints(points);
					result = true;

					break;
				}
				points.AddRange(nextPoints);
			}

			return result;
		}

		public double GetBlackPixelFill()
		{
			// Share of black pixels in the whole image, from 0 to 1. A 10x10 image with 25 black
			// pixels gives 0.25.
			return Convert.ToDouble(GetBlackPixelCount(0, 0, _image.Width, _image.Height))/ (_image.Width * _image.Height);
		}


		/// <summary>
		/// Scans rows from the top and bottom, and columns from the left and right, for the first
		/// line holding black. With no black pixel, every bound stays 0 and the result is the 1x1
		/// rectangle at (0, 0).
		/// </summary>
		public Rectangle GetSymbolRegion()
		{
			int minY = 0;
			for (int y = 0; y < _image.Height; y++)
			{
				if (GetPointsInRow(y).Any())
				{
					minY = y;
					break;
				}
			}

			int maxY = 0;
			for (int y = _image.Height - 1; y >= 0; y--)
			{
				if (GetPointsInRow(y).Any())
				{
					maxY = y;
					break;
				}
			}

			int minX = 0;
			for (int x = 0; x < _image.Width; x++)
			{
				if (GetPointsInColumn(x).Any())
				{
					minX = x;
					break;
				}
			}

			int maxX = 0;
			for (int x = _image.Width - 1; x >= 0; x--)
			{
				if (GetPointsInColumn(x).Any())
				{
					maxX = x;
					break;
				}
			}

			return new Rectangle(minX, minY, maxX-minX+1, maxY-minY+1);
		}

		/// <summary>
		/// Tiles the rectangle with non-overlapping length-by-length squares that fit wholly inside
		/// it, and yields each square that is at least 95% black; length 10 needs 95 black pixels.
		/// A leftover strip narrower than length at the right or bottom is not tested.
		/// </summary>
		public IEnumerable<BlackRegion> FindAllBlankRectangles(int length, Rectangle rectangle)
		{
			int findStep = length;
			double treshold = length *length * 0.95;
			for (int x = rectangle.X; x <= rectangle.X + rectangle.Width - length; x+= findStep)
			{
				for (int y = rectangle.Y; y <= rectangle.Y + rectangle.Height - length; y += findStep)
				{
					var qwont = GetBlackPixelCount(x, y, length, length);
					if (qwont >= treshold)
					{
						yield return new BlackRegion
						{
							Location = new Point(x, y),
							Qwont = qwont
						};
					}
				}
			}
		}


		/// <summary>
		/// Searches coarse to fine over one column index: step length/3 at 85%, then length/12 at
		/// 90%, then 1 at 85%. After each of the first two passes, the window shrinks to the found
		/// square padded by step on every side, limited by the Max and Min calls. With length 36
		/// the steps are 12 and 3, so a first hit at (100, 50) starts the next window at (88, 38).
		/// Throws BlackSquareNotFoundException if any pass finds nothing.
		/// </summary>
		public Point FindBlack(Rectangle rectangle,  int length)
		{
			_sw.Reset();
			_sw.Start();

			var sortedList = CalcBlackPixelsSorted(_lockBitmap, rectangle);
			
			_sw.Stop();
			int step = length / 3;
			var point = FindBlack(sortedList, length, step, rectangle, 85);
			var centerPoint2 = new Point(point.X + length / 2, point.Y + length / 2);
			rectangle.X = Math.Max(rectangle.X, centerPoint2.X - length / 2 - step);
			rectangle.Y = Math.Max(rectangle.Y, centerPoint2.Y - length / 2 - step);
			int tx = Math.Min(rectangle.X + rectangle.Width, centerPoint2.X + length/2 + step);
			int ty = Math.Min(rectangle.Y + rectangle.Height, centerPoint2.Y + length/2 + step);
			rectangle.Width = tx - rectangle.X;
			rectangle.Height = ty - rectangle.Y;
			step = length / 12;
			point = FindBlack(sortedList, length, step, rectangle, 90);
			var centerPoint3 = new Point(point.X + length / 2, point.Y + length / 2);
			rectangle.X = Math.Max(rectangle.X, centerPoint3.X - length / 2 - step);
			rectangle.Y = Math.Max(rectangle.Y, centerPoint3.Y - length / 2 - step);
			tx = Math.Min(rectangle.X + rectangle.Width, centerPoint3.X + length / 2 + step);
			ty = Math.Min(rectangle.Y + rectangle.Height, centerPoint3.Y + length / 2 + step);
			rectangle.Width = tx - rectangle.X;
			rectangle.Height = ty - rectangle.Y;
			step = 1;
			point = FindBlack(sortedList, length, step, rectangle, 85);
			return point;
		}


		/// <summary>
		/// Counts indexed black pixels with x1 &lt;= x &lt; x2 and y1 &lt;= y &lt; y2; columns
		/// without a key add nothing.
		/// </summary>
		private int GetCoiunt(SortedList<int, List<int>> poitns,int x1, int y1, int x2, int y2)
		{
			var result = 0;
			for (int i = x1;i < x2; i++)
			{
				if (poitns.ContainsKey(i))
				{
					result += poitns[i].Count(p => p >= y1 && p < y2);
				}
			}
			return result;
		}

		/// <summary>
		/// Tests each square whose top-left corner lies on the findStep grid and fits in the
		/// rectangle. The threshold uses (length - findStep) squared, so coarse steps ask for fewer
		/// pixels: length 30, step 10 and 85% give 20*20*0.85 = 340 of 900.
		/// </summary>
		private Point FindBlack(SortedList<int, List<int>> poitns, int length, int findStep,Rectangle rectangle, int percentTreshold)
		{
			var result = new List<BlackRegion>();
			var treshold = percentTreshold  / 100f;
			int blacksTreshold= Convert.ToInt32((length-findStep)*(length - findStep) * treshold );
			for (int x = rectangle.X; x <= rectangle.X+ rectangle.Width - length; x += findStep)
			{
				for (int y = rectangle.Y; y <= rectangle.Y + rectangle.Height - length; y += findStep)
				{
					var count = GetCoiunt(poitns, x, y, x + length, y + length);
					if (count >= blacksTreshold)
					{
						result.Add(new BlackRegion
						{
							Location = new Point(x, y),
							Qwont = count
						});
					}
				}
			}
			if (!result.Any())
			{
				throw new BlackSquareNotFoundException();
			}
			// Picks the candidate whose centre is nearest, by x plus y distance, to the
			// rectangle's centre. Among the candidates whose square strictly contains that centre,
			// it returns the one with the most black pixels. Ties in both orderings go to the
			// first scanned.
			var nerest = result.OrderBy(x => Math.Abs(x.Location.X + length/2 - rectangle.Width/2 - rectangle.X) + Math.Abs(x.Location.Y+length/2 - rectangle.Height/2 - rectangle.Y)).First();
			var centerPoint = new Point( nerest.Location.X + length / 2, nerest.Location.Y + length / 2);
			return result
				.Where(x => centerPoint.X > x.Location.X)
				.Where(x => centerPoint.X < x.Location.X + length)
				.Where(x => centerPoint.Y > x.Location.Y)
				.Where(x => centerPoint.Y < x.Location.Y + length)
				.OrderByDescending(x => x.Qwont).First().Location;
		}

		/// <summary>
		/// Rotates by rotationAngle degrees about the centre onto a new bitmap of the same size, so
		/// corners turned outside it are cut off. The caller owns the result.
		/// </summary>
		public static Image RotateImage(Image img, float rotationAngle)
		{
			//create an empty Bitmap image
			Bitmap bmp = new Bitmap(img.Width, img.Height);

			//turn the Bitmap into a Graphics object
			Graphics gfx = Graphics.FromImage(bmp);

			//now we set the rotation point to the center of our image
			gfx.TranslateTransform((float)bmp.Width / 2, (float)bmp.Height / 2);

			//now rotate the image
			gfx.RotateTransform(rotationAngle);

			gfx.TranslateTransform(-(float)bmp.Width / 2, -(float)bmp.Height / 2);

			//set the InterpolationMode to HighQualityBicubic so to ensure a high
			//quality image once it is transformed to the specified size
			gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;

			//now draw our new image onto the graphics object
			gfx.DrawImage(img, new Point(0, 0));

			//dispose of our Graphics object
			gfx.Dispose();

			//return the image
			return bmp;
		}

		/// <summary>
		/// Unlocks the bits locked in the constructor; the wrapped Bitmap is not disposed here.
		/// </summary>
		public void Dispose()
		{
			_lockBitmap.UnlockBits();
		}
	}

	/// <summary>
	/// Thrown by FindBlack when a pass finds no square meeting its threshold.
	/// </summary>
	public class BlackSquareNotFoundException : Exception
	{
		public BlackSquareNotFoundException()
		{
		}
	}

	/// <summary>
	/// Location is the top-left corner of a tested square, and Qwont is its black pixel count.
	/// </summary>
	public class BlackRegion
	{
		public Point Location { get; set; }
		public int Qwont { get; set; }
	}
}
