/*
 * Keeps a list of export records in the one file named by BaseSettings.ExportInfo, stored through
 * XSerializer. Both Save overloads open a single stream, read the whole list, empty the file,
 * merge in the new records and write the full list back. GetItem reads the list and looks up one
 * record. An empty file stands for an empty list.
 */
using Evvetia.Common.Settings;
using Evvetia.Serializer.Serializer;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evvetia.Common.Logger.Export
{
    public class ExportLogger
    {
        public static void Save(ExportDataInfo item)
        {
            using (var fs = new FileStream(BaseSettings.ExportInfo, FileMode.OpenOrCreate))
            {
                var items = fs.Length == 0 ? new List<ExportDataInfo>() :
                    XSerializer.Deserialize<List<ExportDataInfo>>(fs);
                // Emptying the file after the read means the rewritten list starts from nothing,
                // so a shorter list leaves no old bytes behind.
                fs.SetLength(0);

                // A stored record equal to the new one is removed and the new one added, so it
                // moves to the end.
                if (items.Contains(item))
                {
                    items.Remove(item);
                }

                items.Add(item);
                XSerializer.Serialize(items, fs);
            }
        }

        public static void Save(IEnumerable<ExportDataInfo> items)
        {
            using (var fs = new FileStream(BaseSettings.ExportInfo, FileMode.OpenOrCreate))
            {
                var list = fs.Length == 0 ? new List<ExportDataInfo>() :
                    XSerializer.Deserialize<List<ExportDataInfo>>(fs);
                fs.SetLength(0);

                // When items holds two equal records, the later one replaces the earlier.
                foreach (var item in items)
                {
                    if (list.Contains(item))
                    {
                        list.Remove(item);
                    }
                    list.Add(item);
                }
                XSerializer.Serialize(list, fs);
            }
        }

        public static ExportDataInfo GetItem(int regionId, DateTime date, ExportEnum exportType)
        {
            using (var fs = new FileStream(BaseSettings.ExportInfo, FileMode.OpenOrCreate))
            {
                // OpenOrCreate creates a missing file, so a missing or empty file both give null.
                if (fs.Length == 0)
                {
                    return null;
                }

                var infos = XSerializer.Deserialize<List<ExportDataInfo>>(fs);

                // Returns the first record matching type, date and region, or null.
                return infos.Where(x => x.ExportType == exportType)
                    .FirstOrDefault(x => x.ExamDate == date && x.RegionId == regionId);
            }
        }
    }
}
