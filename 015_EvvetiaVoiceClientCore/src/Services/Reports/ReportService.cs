/*
 * Produces PDF documents with iTextSharp from exam package data. GenerateReport hands an embedded
 * template to BaseBuilder and returns bytes. GenerateVoiceBlank writes a file in two parts. First
 * comes a title page with region, station and date details, a per-package table of rooms,
 * broken-record notice and signature block. Then comes a protocol listing each participant's
 * recorded answers per room. Fonts are built once in the constructor from the system Times font
 * and shared by every drawing method.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Evvetia.Extension;
using Evvetia.Print.PdfHelper.Reports;
using Evvetia.Voice.Client.Core.Utils;
using Evvetia.Voice.Datasource.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FpBaseColor = iTextSharp.text.BaseColor;

namespace Evvetia.Voice.Client.Core.Services.Reports
{
	public class ReportService : IReportService
	{
		/// <summary>
		/// Shared by all drawing methods; the sizes are 14 bold header, 10 bold, 10 regular, 6 gray
		/// captions and 9 bold table headings.
		/// </summary>
		protected readonly Font _headerFont;
		protected readonly Font _boldFont;
		protected readonly Font _regularFont;
		protected readonly Font _singFont;
		protected readonly Font _cellHeaderFont;

		public ReportService()
		{
			// IDENTITY_H selects Unicode horizontal encoding, so Cyrillic text in the report can
			// be rendered with this font.
			var baseFont = iTextSharp.text.pdf.BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "TIMES.TTF"), iTextSharp.text.pdf.BaseFont.IDENTITY_H, false);
			_headerFont = new Font(baseFont, 14, Font.BOLD);
			_boldFont = new Font(baseFont, 10, Font.BOLD);
			_regularFont = new Font(baseFont, 10);
			_singFont = new Font(baseFont, 6, Font.NORMAL, FpBaseColor.Gray);
			_cellHeaderFont = new Font(baseFont, 9, Font.BOLD);
		}

		/// <summary>
		/// The resource is loaded from this assembly, and the same name is passed on together with
		/// the model.
		/// </summary>
		public byte[] GenerateReport(VoiceReportModel protocolModel)
		{
			var re = Extension
						.EmbadedResuorces
						.Get("ReportAnswersKege.vc", typeof(ReportService).Assembly);

			return BaseBuilder.CreatePdfPage(protocolModel, re, "ReportAnswersKege.vc", true);
		}

		/// <summary>
		/// FileMode.Create creates the target file or truncates an existing one; the footer text
		/// captures the generation time once, so every page shows the same timestamp.
		/// </summary>
		public void GenerateVoiceBlank(Dictionary<string, Data.Transfer.Enities.DataPackage> packages, string fileName)
		{
			using (Document doc = new Document(PageSize.A4))
			{
				using (PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(fileName, FileMode.Create, FileAccess.Write)))
				{
					doc.Open();

					writer.PageEvent = new ReportFooter
					{
						Font = _regularFont,
						FooterText = $"Отчет сформирован: {DateTime.Now:dd.MM.yyyy HH:mm:ss}"
					};

					// The title page is added before the answers section, which starts itself on a
					// new page.
					AddTitlePage(doc, packages);
					AddAnswersPage(doc, packages.Values);

					doc.Close();
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Header values come from the first group of packages sharing region, station and date, so
		/// if packages differ only that group's values are shown; an empty dictionary makes First
		/// throw. Example: region 7 and station 12 print as "07" and "0012".
		/// </summary>
		protected virtual void AddTitlePage(Document doc, Dictionary<string, Data.Transfer.Enities.DataPackage> packages)
		{

			PdfPTable tableHeader = new PdfPTable(1)
			{
				SpacingBefore = 20.0f,
				WidthPercentage = 100f,
			};

			tableHeader.DefaultCell.Border = Rectangle.NO_BORDER;

			tableHeader.AddCell(new PdfPHeaderCell() { Phrase = new Phrase("Сопроводительный бланк", _headerFont), HorizontalAlignment = Element.ALIGN_CENTER, Border = Rectangle.NO_BORDER });
			tableHeader.AddCell(new PdfPHeaderCell() { Phrase = new Phrase("к флеш-накопителю с ответами участников экзамена", _headerFont), HorizontalAlignment = Element.ALIGN_CENTER, Border = Rectangle.NO_BORDER });
			tableHeader.AddCell(new PdfPHeaderCell() { Phrase = new Phrase("по устному иностранному языку", _headerFont), HorizontalAlignment = Element.ALIGN_CENTER, Border = Rectangle.NO_BORDER });

			var spaceCell = new PdfPCell(new Phrase(Chunk.Newline)) { Border = Rectangle.NO_BORDER };
			tableHeader.AddCell(spaceCell);
			var headerData = packages.Values.GroupBy(p => new { p.RegionCode, p.StationCode, p.ExamDate }).First().Key;

			var re = headerData.RegionCode.GetRegionName();
			tableHeader.AddCell(new PdfPCell(new Phrase($"Регион: {headerData.RegionCode:00} - {re}", _regularFont)) { Border = Rectangle.NO_BORDER });
			tableHeader.AddCell(new PdfPCell(new Phrase($"ППЭ: {headerData.StationCode:0000}", _regularFont)) { Border = Rectangle.NO_BORDER });
			tableHeader.AddCell(new PdfPCell(new Phrase($"Дата экзамена: {headerData.ExamDate}", _regularFont)) { Border = Rectangle.NO_BORDER });

			// Rooms are counted by distinct AuditoryCode across all room entries of every package.
			// Works are summed only over voice room entries.
			tableHeader.AddCell(new PdfPCell(new Phrase($"Аудиторий: {packages.Values.SelectMany(p=> p.Auditorium).GroupBy(w => w.AuditoryCode).Count()}", _regularFont)) { Border = Rectangle.NO_BORDER });
			tableHeader.AddCell(new PdfPCell(new Phrase($"Общее количество работ участников: {packages.Values.SelectMany(p => p.Auditorium).OfType<Data.Transfer.Enities.VoiceAuditoryPackage>().Sum(a=> a.WorksCount)}", _regularFont)) { Border = Rectangle.NO_BORDER });

			tableHeader.AddCell(PackageInfo(packages));
			tableHeader.AddCell(spaceCell);
			tableHeader.AddCell(BrokenInfo(packages.Values.ToList()));
			tableHeader.AddCell(spaceCell);
			tableHeader.AddCell(new PdfPCell(new Phrase("С протоколом индивидуальных записей ответов участников экзамена ознакомлены:", _regularFont)) { Border = Rectangle.NO_BORDER }); 
			tableHeader.AddCell(SignTable());

			doc.Add(tableHeader);
		}

		/// <summary>
		/// Gathers voice items flagged IsBroken from all packages. If any exist, their
		/// SubjectFullName values are joined with commas in bold after "Да"; for two broken items A
		/// and B this gives "Да (A,B)". Otherwise "Нет" is shown.
		/// </summary>
		protected virtual PdfPCell BrokenInfo(List<Data.Transfer.Enities.DataPackage> packages)
		{
			var brokenItems = packages.SelectMany(p => p.DataPackageItem).OfType<Data.Transfer.Enities.VoicePackageItem>().Where(i => i.IsBroken).ToList();
			if (brokenItems.Any())
			{
				var p = new Phrase();
				p.Add(new Chunk("Наличие поврежденных записей: ", _regularFont));
				p.Add(new Chunk($"Да ({string.Join(",", brokenItems.Select(i => i.SubjectFullName))})", _boldFont));
				return new PdfPCell(p) { Border = Rectangle.NO_BORDER };
			}

			var np = new Phrase();
			np.Add(new Chunk("Наличие поврежденных записей: ", _regularFont));
			np.Add(new Chunk($"Нет", _boldFont));
			return new PdfPCell(np) { Border = Rectangle.NO_BORDER };
		}

		/// <summary>
		/// Five columns with relative widths 10:50:15:15:15. Each package contributes its subject
		/// and file-name cells, then three cells per voice room. A package with two voice rooms
		/// thus yields two table rows.
		/// </summary>
		protected virtual PdfPTable PackageInfo(Dictionary<string, Data.Transfer.Enities.DataPackage> packages)
		{
			var packageTable = new PdfPTable(5) { WidthPercentage = 80.0f, SpacingBefore = 10.0f, SpacingAfter = 15.0f };
			packageTable.SetWidths(new[] { 10, 50, 15, 15, 15 });

			packageTable.AddCell(new PdfPCell(new Phrase("Код предмета", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Пакет", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("№ аудитории", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Распределено участников", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Сохранено работ участников", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));

			foreach (var package in packages)
			{
				var ad = package.Value.Auditorium.OfType<Data.Transfer.Enities.VoiceAuditoryPackage>().ToList();
				var rows = ad.Count;
				if (rows == 0)
					continue;
				// Subject and package cells span one row per voice room of the package; a package
				// with no voice rooms is not listed.
				packageTable.AddCell(new PdfPCell(new Phrase($"{package.Value.SubjectCode}", _regularFont)) { Rowspan = rows }.SetCenterTopStyle());
				// Only the file-name part of the dictionary key is printed.
				packageTable.AddCell(new PdfPCell(new Phrase($"{Path.GetFileName(package.Key)}", _regularFont)) { Rowspan = rows }.SetCenterTopStyle());
				foreach (var auditory in ad)
				{
					packageTable.AddCell(new PdfPCell(new Phrase($"{auditory.AuditoryCode:0000}", _regularFont)) { NoWrap = true, Rowspan = 1 }.SetDefaultStyle(1, 1, 4));
					packageTable.AddCell(new PdfPCell(new Phrase($"{auditory.ParticipantCount}", _regularFont)) { NoWrap = true, Rowspan = 1 }.SetDefaultStyle(1, 1, 4));
					packageTable.AddCell(new PdfPCell(new Phrase($"{auditory.WorksCount}", _regularFont)) { NoWrap = true, Rowspan = 1 }.SetDefaultStyle(1, 1, 4));
				}
			}
			// Five borderless empty cells append one blank row after the data.
			for (var i = 0; i < 5; i++)
				packageTable.AddCell(new PdfPCell() { Border = Rectangle.NO_BORDER });

			return packageTable;
		}

		/// <summary>
		/// Four columns at 35:24:1:40. The narrow third column holds the "/" between the signature
		/// and name fields; one two-row block is added for each of the three roles.
		/// </summary>
		private PdfPTable SignTable()
		{
			PdfPTable table = new PdfPTable(4)
			{
				WidthPercentage = 100.0f,
				SpacingBefore = 10f
			};

			table.SetWidths(new[] { 35, 24, 1, 40 });
			table.DefaultCell.Border = Rectangle.NO_BORDER;

			AddSignRow(table, "Руководитель ППЭ");
			AddSignRow(table, "Член ГЭК");
			AddSignRow(table, "Технический специалист");

			return table;
		}

		/// <summary>
		/// Adds eight cells, which form two rows of four. The first row has the role, a blank
		/// signature space, "/" and a blank name space. The second row puts the gray captions under
		/// top-border lines, which act as the lines to sign on.
		/// </summary>
		private void AddSignRow(PdfPTable table, string position)
		{
			var sing = new Phrase("(подпись)", _singFont);
			var fio = new Phrase("(Фамилия И.О.)", _singFont);
			var cell = new PdfPCell() { Border = Rectangle.NO_BORDER };

			table.AddCell(new PdfPCell(new Phrase(position, _regularFont)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, Border = Rectangle.NO_BORDER });
			table.AddCell(cell);
			// A bare phrase takes the table's default cell, which is borderless from SignTable.
			table.AddCell(new Phrase($"/", _regularFont));
			table.AddCell(cell);
			table.AddCell(cell);
			table.AddCell(new PdfPCell(sing) { VerticalAlignment = PdfPCell.ALIGN_TOP, HorizontalAlignment = PdfPCell.ALIGN_CENTER, BorderColor = FpBaseColor.Black, Border = PdfPCell.TOP_BORDER });
			table.AddCell(cell);
			table.AddCell(new PdfPCell(fio) { VerticalAlignment = PdfPCell.ALIGN_TOP, HorizontalAlignment = PdfPCell.ALIGN_CENTER, BorderColor = FpBaseColor.Black, Border = PdfPCell.TOP_BORDER });
		}

		/// <summary>
		/// Starts a new page. HeaderRows = 3 repeats the title, date and blank row at the top of
		/// each page the outer table continues onto. The date is taken from the first package, so
		/// an empty sequence makes First throw.
		/// </summary>
		private void AddAnswersPage(Document doc, IEnumerable<Data.Transfer.Enities.DataPackage> packages)
		{
			doc.NewPage();

			PdfPTable tableHeader = new PdfPTable(1)
			{
				WidthPercentage = 100.0f,
				SpacingBefore = 20.0f,
			};
			tableHeader.DefaultCell.Border = Rectangle.NO_BORDER;
			tableHeader.DefaultCell.BorderWidth = 0;
			tableHeader.HeaderRows = 3;
			tableHeader.AddCell(new Phrase("Протокол индивидуальных записей ответов участников экзамена", _boldFont));
			tableHeader.AddCell(new Phrase($"Дата экзамена: {packages.First().ExamDate}", _regularFont));
			tableHeader.AddCell(new PdfPCell { Border = Rectangle.NO_BORDER, });

			foreach (var package in packages)
			{
				// Each package gets a nested one-column table, which is placed in a single cell of
				// the outer table. The subject line is its repeated header row, followed by one
				// room table per voice room.
				PdfPTable tableP = new PdfPTable(1)
				{
					WidthPercentage = 100.0f,
				};
				tableP.DefaultCell.Padding = 0;
				tableP.DefaultCell.Border = Rectangle.NO_BORDER;
				tableP.DefaultCell.BorderWidth = 0;
				tableP.KeepTogether = true;
				tableP.HeaderRows = 1;
				tableP.AddCell(new PdfPCell(new Phrase($"Предмет: {package.SubjectCode} - {package.SubjectName}", _regularFont)) { Border = Rectangle.NO_BORDER, PaddingBottom = 10, PaddingLeft = 0 });
				foreach (var auditory in package.Auditorium.OfType<Data.Transfer.Enities.VoiceAuditoryPackage>())
				{
					tableP.AddCell(AuditoryInfo(auditory, package.SubjectCode));
				}
				tableHeader.AddCell(tableP);
			}
			doc.Add(tableHeader);
		}

		/// <summary>
		/// Seven columns. HeaderRows = 2 repeats the room title and the column headings when the
		/// table continues on a new page.
		/// </summary>
		private PdfPTable AuditoryInfo(Data.Transfer.Enities.VoiceAuditoryPackage auditory, int subjectCode)
		{
			var packageTable = new PdfPTable(7)
			{
				WidthPercentage = 100.0f,
				SpacingBefore = 15.0f,
				SplitRows = false,
				SplitLate = true,
				ExtendLastRow = false,
				KeepTogether = false,
			};
			packageTable.DefaultCell.PaddingBottom = 2;
			packageTable.SetWidths(new[] { 5, 13, 10, 32, 15, 15, 15 });
			packageTable.HeaderRows = 2;
			packageTable.AddCell(new PdfPCell(new Phrase($"Аудитория {auditory.AuditoryCode:0000}", _regularFont))
			{
				Border = Rectangle.NO_BORDER,
				HorizontalAlignment = Element.ALIGN_LEFT,
				Colspan = 7
			});

			packageTable.AddCell(new PdfPCell(new Phrase("№", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("№ компьютера", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("№ ответа на задание", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Имя файла", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Размер файла (МБ)", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Время начала записи", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));
			packageTable.AddCell(new PdfPCell(new Phrase("Длительность записи (мин:сек)", _cellHeaderFont)).SetDefaultStyle(1, 1, 6));

			// Answers are grouped by ComputerNumber and EvvetiaNumber. Each group is one
			// participant, listed in first-seen order.
			var groupAnswers = auditory.Answers.GroupBy(a => new { a.ComputerNumber, a.EvvetiaNumber }, a => a).ToList();
			foreach (var g in groupAnswers)
			{
				// For each participant, two cells are added: the 1-based ordinal from the group's
				// list position, and the computer number. Then five cells are added per expected
				// answer number.
				var requiredAnswersCount = GetRequiredAnswersCount(subjectCode);
				var participanCount = groupAnswers.IndexOf(g) + 1;
				packageTable.AddCell(new PdfPCell(new Phrase($"{participanCount}", _regularFont)).SetDefaultStyle(requiredAnswersCount, 1, 4));
				packageTable.AddCell(new PdfPCell(new Phrase($"{g.Key.ComputerNumber}", _regularFont)).SetDefaultStyle(requiredAnswersCount, 1, 4));
				// Answer slots are numbered from 0. With four expected answers, numbers 0 to 3 are
				// looked up; a missing number still gets its own row, with four empty cells.
				for(var qN = 0; qN < requiredAnswersCount; qN++)
				{
					var ans = g.FirstOrDefault(a => a.Number == qN);
					if(ans != null)
					{
						packageTable.AddCell(new PdfPCell(new Phrase($"{ans.Number}", _regularFont)).SetDefaultStyle(1, 1, 6));
						packageTable.AddCell(new PdfPCell(new Phrase($"{ans.FileName ?? ""}", _regularFont)).SetDefaultStyle(1, 1, 6));
						packageTable.AddCell(new PdfPCell(new Phrase($"{SizeToMB(ans.Size):N2}", _regularFont)).SetDefaultStyle(1, 1, 6));
						packageTable.AddCell(new PdfPCell(new Phrase($"{ans.StartTime:HH:mm:ss}", _regularFont)).SetDefaultStyle(1, 1, 6));
						// A null duration prints empty. The mm format shows only the minutes
						// component, so 1:05:30 prints as "05:30".
						packageTable.AddCell(new PdfPCell(new Phrase($"{ans.Duration?.ToString(@"mm\:ss")}", _regularFont)).SetDefaultStyle(1, 1, 6));
					}
					else
					{
						packageTable.AddCell(new PdfPCell(new Phrase($"{qN}", _regularFont)).SetDefaultStyle(1, 1, 6));
						packageTable.AddCell(new PdfPCell());
						packageTable.AddCell(new PdfPCell());
						packageTable.AddCell(new PdfPCell());
						packageTable.AddCell(new PdfPCell());
					}
				}
				// Asks iTextSharp to keep the participant's trailing answer rows together across a
				// page break. With 6 rows and 4 expected answers, the range passed is 3 to 6.
				packageTable.KeepRowsTogether(packageTable.Rows.Count - requiredAnswersCount + 1, packageTable.Rows.Count );
				// A full-width borderless row separates one participant's block from the next.
				packageTable.AddCell(new PdfPCell() { Border = PdfPCell.NO_BORDER, Colspan = 7, FixedHeight = 0f });
			}
			return packageTable;
		}

		/// <summary>
		/// Subject code 34 expects 4 answers and every other subject expects 5. Being virtual, a
		/// subclass can change this.
		/// </summary>
		protected virtual int GetRequiredAnswersCount(int subjectCode)
		{
			if (subjectCode == 34)
				return 4;
			
			return 5;	
		}

		/// <summary>
		/// Converts bytes to megabytes by dividing by 1024 twice. For example, 3,145,728 bytes
		/// gives 3, printed as "3.00". Null stays null and prints as an empty cell.
		/// </summary>
		private float? SizeToMB(long? length)
		{
			if (!length.HasValue)
				return null;

			return length.Value / 1024f / 1024f;
		}
	}
}
