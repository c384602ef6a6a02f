/*
 * Pairs a region code and name with an exam date. ToString prints the region name and the date as
 * dd.MM.yyyy, but not the numeric Region.
 */
namespace Evvetia.Integrations.CheckRules
{
    using System;
    using System.Text;

    public struct KeyCheckRules
    {
        public int Region;
        public string RegionName { get; set; }
        public DateTime ExamDate;

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Регион {0} ", this.RegionName);
            sb.AppendFormat("Дата экзамена {0} ", this.ExamDate.ToString("dd.MM.yyyy"));

            return $"Правило КЛЮЧА: {sb}.";
        }

    }
}
