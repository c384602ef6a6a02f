/*
 * Station is an ExportItem identified by region, PPE, subject, exam date, auditory number and
 * computer number, and Equals, GetHashCode and ==/!= are all built on those six fields. Files,
 * WorksCount and the inherited name and directory fields play no part, so two stations with
 * different file lists still compare equal.
 */
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Dto
{
    public class  Station : ExportItem
    {
        protected bool Equals(Station other)
        {
            if (other is null)
                return false;

            return Region == other.Region && Ppe == other.Ppe &&  Subject == other.Subject && ExamDate == other.ExamDate && AuditoryNumber == other.AuditoryNumber && ComputerNumber == other.ComputerNumber;
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;    

            if (ReferenceEquals(this, obj))
                return true;            
            // This check requires the exact runtime type, so an instance of a class derived from
            // Station never equals a plain Station.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((Station)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // It uses the same six fields as Equals, so equal stations always hash alike;
                // unchecked lets the products wrap on overflow instead of throwing.
                var hashCode = Region * 397;
                hashCode = hashCode ^ (Ppe * 397);
                hashCode = hashCode ^ (Subject * 397);
                hashCode = hashCode ^ (ExamDate.GetHashCode() * 397);
                hashCode = hashCode ^ (AuditoryNumber * 397);
                hashCode = hashCode ^ ComputerNumber;
                return hashCode;
            }
        }


        public Station()
        {
            Files = new List<File>();
        }
        

        /// <summary>
        /// Номер аудитории
        /// </summary>
        public int AuditoryNumber { get; set; }

        /// <summary>
        /// Номер компьютера
        /// </summary>
        public int ComputerNumber { get; set; }

        /// <summary>
        /// Количестов работ
        /// </summary>
        public int WorksCount { get; set; }

        /// <summary>
        /// Файлы с записанным инфо
        /// </summary>
        public List<File> Files { get; set; }


        public static bool operator ==(Station x, Station y)
        {
            // Two nulls are equal and one null against a non-null is not, so Equals below runs
            // only when both sides are set.
            if (x is null && y is null)
                return true;
            if (x is null && !(y is null))
                return false;
            if (!(x is null) && y is null)
                return false;

            return x?.Equals(y) ?? false;
        }

        public static bool operator !=(Station x, Station y)
        {
            return !(x == y);
        }
    }


}
