using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evvetia.Print.PdfHelper.Reports
{
	/// <summary>
	/// Ячейка заголовка отчета
	/// </summary>
	public class PdfPHeaderCell : PdfPCell
	{
	}

	/// <summary>
	/// Builds a one-page report from a text template: each line is a paragraph and $Name is replaced
	/// by the value of the model's property Name.
	/// </summary>
	public static class BaseBuilder
	{
		public static byte[] CreatePdfPage(object model, byte[] template, string templateName, bool landscape)
		{
			if (template == null)
				throw new ArgumentNullException(nameof(template), $"Шаблон отчета {templateName} не найден");

			var text = Regex.Replace(Encoding.UTF8.GetString(template), @"\$(\w+)",
				m => Convert.ToString(model.GetType().GetProperty(m.Groups[1].Value)?.GetValue(model)) ?? m.Value);
			var font = new Font(BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
				BaseFont.IDENTITY_H, BaseFont.EMBEDDED), 10);

			using (var output = new MemoryStream())
			{
				var document = new Document(landscape ? PageSize.A4.Rotate() : PageSize.A4);
				PdfWriter.GetInstance(document, output);
				document.Open();
				foreach (var line in text.Split('\n'))
					document.Add(new Paragraph(line.TrimEnd('\r'), font));
				document.Close();
				return output.ToArray();
			}
		}
	}
}
