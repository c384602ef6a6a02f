/*
 * Page helpers over a PDF held in memory, using iTextSharp; each method opens its own PdfReader
 * and closes it in finally, also when reading fails.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evvetia.Print.PdfHelper
{
	/// <summary>
	/// Страницы PDF-документа
	/// </summary>
	public static class PdfHelper
	{
		public static int PdfPageCount(byte[] pdf)
		{
			var reader = new PdfReader(pdf);
			try
			{
				return reader.NumberOfPages;
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Один документ на каждую страницу, по порядку страниц
		/// </summary>
		public static IEnumerable<byte[]> SplitPdf(byte[] pdf)
		{
			var reader = new PdfReader(pdf);
			try
			{
				var pages = new List<byte[]>();
				// iTextSharp numbers pages from 1, so a three-page input yields three single-page
				// PDFs in page order.
				for (var page = 1; page <= reader.NumberOfPages; page++)
				{
					using (var output = new MemoryStream())
					{
						// Taking the size with rotation keeps each output page oriented as it was
						// in the source.
						var document = new Document(reader.GetPageSizeWithRotation(page));
						var copy = new PdfCopy(document, output);
						document.Open();
						copy.AddPage(copy.GetImportedPage(reader, page));
						document.Close();
						pages.Add(output.ToArray());
					}
				}
				return pages;
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
