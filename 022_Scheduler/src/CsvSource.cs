/*
 * Turns schedule CSV files into exam, region, subject and wave lists. CsvSource.Load reads the
 * bytes from GetResource, splits each line and hands the fields to the subclass's Parse. The four
 * abstract sources only map field positions through ToInt, ToText and a date parse, leaving
 * GetResource to further subclasses. A parse failure of the caught kinds drops just that line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Scheduler
{
    /// <summary>
    /// Reads the schedule file that the subclass returns: UTF-8 text, a header line, then one record
    /// a line with fields separated by ';'. Blank and malformed lines are skipped, so one bad line
    /// does not stop the start.
    /// </summary>
    public abstract class CsvSource<T>
    {
        protected abstract byte[] GetResource();

        protected abstract T Parse(string[] fields);

        public IList<T> Load()
        {
            var result = new List<T>();
            var resource = GetResource();
            // A missing resource gives an empty list, not an error.
            if (resource == null)
                return result;

            using (var reader = new StreamReader(new MemoryStream(resource), Encoding.UTF8))
            {
                // The first line is discarded unread, so a file with only a header yields an empty
                // list.
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (string.IsNullOrWhiteSpace(line))
                        continue;
                    // Only these two exception types are swallowed; int.Parse throws
                    // OverflowException for a value like 99999999999, which is not caught here and
                    // ends Load.
                    try
                    {
                        // Extra fields are ignored, while too few make Parse index past the array:
                        // "5" as a region line throws IndexOutOfRangeException and is skipped,
                        // while "5;Москва;x" still parses.
                        result.Add(Parse(line.Split(';')));
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Trims and parses with invariant culture: " 12 " gives 12, while an empty field throws
        /// FormatException.
        /// </summary>
        protected static int ToInt(string value) => int.Parse(value.Trim(), CultureInfo.InvariantCulture);

        protected static string ToText(string value)
        {
            var text = value.Trim();
            // A blank or whitespace-only text field becomes a FormatException, so that line is
            // skipped like a malformed one.
            if (text.Length == 0)
                throw new FormatException("Пустое поле расписания");
            return text;
        }
    }

    /// <summary>
    /// Экзамены: ExamGlobalId;ExamDate (dd.MM.yyyy);WaveCode;SubjectCode
    /// </summary>
    public abstract class ExamSource : CsvSource<Core.ExamItem>, Core.IExamSource
    {
        /// <summary>
        /// The date must match dd.MM.yyyy exactly, so a day or month without a leading zero fails
        /// and drops the line.
        /// </summary>
        protected override Core.ExamItem Parse(string[] fields) => new Core.ExamItem
        {
            ExamGlobalId = ToInt(fields[0]),
            ExamDate = DateTime.ParseExact(fields[1].Trim(), "dd.MM.yyyy", CultureInfo.InvariantCulture),
            WaveCode = ToInt(fields[2]),
            SubjectCode = ToInt(fields[3])
        };
    }

    /// <summary>
    /// Регионы: RegionCode;RegionName
    /// </summary>
    public abstract class RegionSource : CsvSource<Core.RegionItem>, Core.IRegionSource
    {
        protected override Core.RegionItem Parse(string[] fields) => new Core.RegionItem
        {
            RegionCode = ToInt(fields[0]),
            RegionName = ToText(fields[1])
        };
    }

    /// <summary>
    /// Предметы: SubjectCode;SubjectName;Culture;ExamTime (минуты)
    /// </summary>
    public abstract class SubjectSource : CsvSource<Core.SubjectItem>, Core.ISubjectSource
    {
        protected override Core.SubjectItem Parse(string[] fields) => new Core.SubjectItem
        {
            SubjectCode = ToInt(fields[0]),
            SubjectName = ToText(fields[1]),
            Culture = ToText(fields[2]),
            ExamTime = ToInt(fields[3])
        };
    }

    /// <summary>
    /// Этапы: WaveCode;WaveName
    /// </summary>
    public abstract class WaveSource : CsvSource<Core.WaveItem>, Core.IWaveSource
    {
        protected override Core.WaveItem Parse(string[] fields) => new Core.WaveItem
        {
            WaveCode = ToInt(fields[0]),
            WaveName = ToText(fields[1])
        };
    }
}
