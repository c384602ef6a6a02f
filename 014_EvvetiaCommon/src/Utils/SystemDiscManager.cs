/*
 * Checks whether the system drive has at least a required amount of free space and formats both
 * amounts for display. Calculate(long) reads free bytes from DriveInfo and turns them and the
 * required megabytes into Space values scaled to the largest unit below 1024. It then compares the
 * two and fills a SysDiscInfo with the text fields and the EnoughSpace flag. Space orders values
 * by unit first and by number second.
 */
using System;
using Evvetia.Extension;
using System.ComponentModel;
using System.IO;

namespace Evvetia.Common.Utils
{
    public class SysDiscInfo
    {
        public string Name { get; set; }

        public string FreeSpace { get; set; }

        public string RequiredSpace { get; set; }

        /// <summary>
        /// The text follows EnoughSpace and says whether the space is enough for scanning.
        /// </summary>
        public string Message => EnoughSpace ? "Достаточно для сканирования" : "Недостаточно для сканирования";
        public bool EnoughSpace { get; set; }
    }
    public class SystemDiscManager
    {
        /// <summary>
        /// The disk of the Windows system folder, such as "C:\"; under Mono, which has no system
        /// folder, the root of the file system
        /// </summary>
        public static string SystemDriveRoot =>
            Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : "/");

        /// <summary>
        /// minSpace is in megabytes; for example, 2048 becomes 2 ГБ, while 500 stays 500 МБ.
        /// </summary>
        public static SysDiscInfo Calculate(long minSpace)
        {
            SysDiscInfo info = new SysDiscInfo();
            DriveInfo drive = new DriveInfo(SystemDriveRoot);
            info.Name = drive.Name;
            var avail = Calculate(new Space { Value = drive.AvailableFreeSpace,Dimension = Dimension.Bytes});
            var space = Calculate(new Space { Value = minSpace,Dimension = Dimension.MBytes});
            // Shows at most one decimal, such as 1.5, followed by unit text taken from the
            // Dimension's Description.
            info.FreeSpace = $"{avail.Value:#.#} {avail.Dimension.GetDescription(", ")}";
            info.RequiredSpace = $"{space.Value:#.#} {space.Dimension.GetDescription(", ")}";
            // Units are compared before numbers: 900 МБ free against 2 ГБ required is not enough
            // whatever the digits, while 1.5 ГБ against 2 ГБ falls to the numeric comparison.
            info.EnoughSpace = avail >= space;
            return info;
        }

        private static Space Calculate(Space space)
        {
            // A value under 1024 is already in its unit and comes back unchanged.
            if (space.Value < 1024) return space;
            space.Value = space.Value / 1024;
            space.Dimension = space.Dimension + 1;
            // The passed Space is changed in place, dividing by 1024 and stepping up one unit per
            // call: 5368709120 bytes becomes 5242880 КБ, then 5120 МБ, then 5 ГБ.
            if (space.Value > 1024) return Calculate(space);
            return space;
        }

        /// <summary>
        /// The values run from 1 to 5 in size order, so Dimension + 1 moves to the next unit and
        /// enum comparison ranks units.
        /// </summary>
        enum Dimension
        {
            [Description("Б")]
            Bytes = 1,
            [Description("КБ")]
            KBytes = 2,
            [Description("МБ")]
            MBytes = 3,
            [Description("ГБ")]
            GBytes = 4,
            [Description("ТБ")]
            TBytes = 5
        }

        class Space : IComparable<Space>
        {
            public double Value { get; set; }
            public Dimension Dimension { get; set; }

            #region Операторы

            /// <summary>
            /// Равно
            /// </summary>
            public static bool operator ==(Space x, Space y)
            {
                // Equality goes through Equals, which accepts a difference under 0.5 within the
                // same unit, whereas the ordering operators use the exact CompareTo.
                return Equals(x, y);
            }

            /// <summary>
            /// Не равно
            /// </summary>
            public static bool operator !=(Space x, Space y)
            {
                return !Equals(x, y);
            }

            /// <summary>
            /// Больше или равно
            /// </summary>
            public static bool operator >=(Space x, Space y)
            {
                // A null operand makes every ordering operator return false, even when both
                // operands are null.
                if (x == null || y == null)
                {
                    return false;
                }

                return x.CompareTo(y) >= 0;
            }

            /// <summary>
            /// Меньше или равно
            /// </summary>
            public static bool operator <=(Space x, Space y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                return x.CompareTo(y) <= 0;
            }

            /// <summary>
            /// Меньше
            /// </summary>
            public static bool operator <(Space x, Space y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                return x.CompareTo(y) < 0;
            }

            /// <summary>
            /// Больше
            /// </summary>
            public static bool operator >(Space x, Space y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                return x.CompareTo(y) > 0;
            }

            public int CompareTo(Space other)
            {
                var @object = other as Space;
                // Casting to object keeps the null check from calling the overloaded == operator;
                // a null other gives -1.
                if ((object)@object == null)
                {
                    return -1;
                }

                if (this.Dimension != @object.Dimension)
                {
                    return (Dimension.CompareTo(@object.Dimension));
                }
                return Value.CompareTo(@object.Value);
            }
            #endregion

            #region Equals и GetHashCode

            public override bool Equals(object obj)
            {
                Space tmObj = obj as Space;

                if ((object)tmObj == null)
                {
                    return false;
                }

                return Dimension == tmObj.Dimension && (Math.Abs(Value - tmObj.Value) < 0.5);
            }

            public override int GetHashCode()
            {
                return Dimension.GetHashCode() + Value.GetHashCode();
            }
            #endregion
        }

    }
}
