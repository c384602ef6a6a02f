using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Evvetia.Common.Utils
{
	/// <summary>
	/// Fast pixel access to a bitmap: LockBits copies the pixels out as 32-bit ARGB, UnlockBits
	/// writes them back.
	/// </summary>
	public class LockBitmap
	{
		private readonly Bitmap _source;
		private BitmapData _data;
		private int[] _pixels;

		public LockBitmap(Bitmap source)
		{
			_source = source;
		}

		public void LockBits()
		{
			_data = _source.LockBits(new Rectangle(0, 0, _source.Width, _source.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			_pixels = new int[_data.Stride / 4 * _source.Height];
			Marshal.Copy(_data.Scan0, _pixels, 0, _pixels.Length);
		}

		public void UnlockBits()
		{
			Marshal.Copy(_pixels, 0, _data.Scan0, _pixels.Length);
			_source.UnlockBits(_data);
		}

		public Color GetPixel(int x, int y)
		{
			return Color.FromArgb(_pixels[y * _data.Stride / 4 + x]);
		}

		public void SetPixel(int x, int y, Color color)
		{
			_pixels[y * _data.Stride / 4 + x] = color.ToArgb();
		}
	}
}
