/*
 * Writes an A4 PDF straight into a file through iTextSharp. The constructor embeds one Arial
 * TrueType font and opens the document, and each later Add call appends a paragraph, table, blank
 * line or raw element in call order. All text uses that embedded font, with only size and style
 * varying. The enums map styles and alignments onto iTextSharp constants, and CreateTable and
 * PdfTableWriter describe the content for the two AddTable overloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Evvetia.Print.PdfHelper
{
	/// <summary>
	/// Начертание шрифта; значения - стили шрифта iTextSharp
	/// </summary>
	public enum FontType
	{
		NORMAL = Font.NORMAL,
		BOLD = Font.BOLD,
		ITALIC = Font.ITALIC,
		Plain = NORMAL,
		Bold = BOLD,
		Italic = ITALIC
	}

	/// <summary>
	/// Шрифт документа: файл TrueType из папки шрифтов системы
	/// </summary>
	public enum FontName
	{
		/// <summary>
		/// ARIAL opens arial.ttf in the constructor; any other value opens arialuni.ttf.
		/// </summary>
		ARIAL,
		Arialuni
	}

	public enum Aligment
	{
		LEFT = Element.ALIGN_LEFT,
		CENTER = Element.ALIGN_CENTER,
		RIGHT = Element.ALIGN_RIGHT
	}

	/// <summary>
	/// Ячейка таблицы PdfTextWriter.AddTable; ширины столбцов задает сама таблица
	/// </summary>
	public class PdfTableWriter
	{
		public string Content { get; set; }
		public Aligment Aligment { get; set; }
		/// <summary>
		/// Zero or less falls back to the table-wide fontSize given to AddTable.
		/// </summary>
		public int FontSize { get; set; }
		public float Width { get; set; }
		public bool NoWrap { get; set; }
	}

	/// <summary>
	/// Таблица с заголовком и строками ячеек
	/// </summary>
	public class CreateTable
	{
		public CreateTable(int columns, IEnumerable<float> widths)
		{
			Columns = columns;
			// Copied into an array at construction, so later changes to the source sequence are
			// not seen.
			Widths = widths.ToArray();
		}

		public int Columns { get; }
		public float[] Widths { get; }
		public List<string> Header { get; } = new List<string>();
		public List<string> Cells { get; } = new List<string>();

		public void HeaderTable(params string[] header) => Header.AddRange(header);

		public void AddCells(params string[] cells) => Cells.AddRange(cells);
	}

	/// <summary>
	/// A4 PDF document written to a file; the file is complete after Dispose.
	/// </summary>
	public class PdfTextWriter : IDisposable
	{
		private const int TableFontSize = 10;
		private readonly FileStream _stream;
		private readonly Document _document;
		private readonly BaseFont _baseFont;

		public PdfTextWriter(FontName fontName, string file)
		{
			// IDENTITY_H with EMBEDDED writes Unicode text and embeds the font in the PDF; a
			// missing font file makes the constructor fail here.
			var fontFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), fontName == FontName.ARIAL ? "arial.ttf" : "arialuni.ttf");
			_baseFont = BaseFont.CreateFont(fontFile, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
			_stream = new FileStream(file, FileMode.Create, FileAccess.Write);
			_document = new Document(PageSize.A4);
			PdfWriter.GetInstance(_document, _stream);
			_document.Open();
		}

		public Font GetFont(int size, FontType type = FontType.NORMAL) => new Font(_baseFont, size, (int)type);

		public void AddElement(IElement element) => _document.Add(element);

		public void AddText(string text, int fontSize, FontType type, int alignment) => AddText(text, fontSize, 0, type, alignment);

		/// <summary>
		/// indent - отступ абзаца слева
		/// </summary>
		public void AddText(string text, int fontSize, int indent, FontType type, int alignment)
		{
			_document.Add(new Paragraph(text, GetFont(fontSize, type)) { Alignment = alignment, IndentationLeft = indent });
		}

		public void AddTable(float[] widths, List<PdfTableWriter> cells, int fontSize, FontType type)
		{
			var table = new PdfPTable(widths.Length) { WidthPercentage = 100 };
			table.SetWidths(widths);
			foreach (var cell in cells)
			{
				// A cell's own FontSize wins when positive: FontSize 0 with fontSize 9 gives 9 pt,
				// FontSize 12 gives 12 pt; the style always comes from type.
				table.AddCell(new PdfPCell(new Phrase(cell.Content, GetFont(cell.FontSize > 0 ? cell.FontSize : fontSize, type)))
				{
					HorizontalAlignment = (int)cell.Aligment,
					NoWrap = cell.NoWrap,
					Border = Rectangle.NO_BORDER
				});
			}
			_document.Add(table);
		}

		public void AddTable(CreateTable createTable)
		{
			var table = new PdfPTable(createTable.Columns) { WidthPercentage = 100 };
			table.SetWidths(createTable.Widths);
			foreach (var header in createTable.Header)
				table.AddCell(new PdfPCell(new Phrase(header, GetFont(TableFontSize, FontType.BOLD))) { HorizontalAlignment = Element.ALIGN_CENTER });
			foreach (var cell in createTable.Cells)
				table.AddCell(new PdfPCell(new Phrase(cell, GetFont(TableFontSize))));
			_document.Add(table);
		}

		public void NEWLINE() => _document.Add(Chunk.Newline);

		public void Dispose()
		{
			// Close writes out the PDF; the IsOpen check lets Dispose run more than once without
			// closing the document twice.
			if (_document.IsOpen())
				_document.Close();
			_stream.Dispose();
		}
	}
}
