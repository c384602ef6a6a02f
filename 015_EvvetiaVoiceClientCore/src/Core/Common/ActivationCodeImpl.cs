/*
 * Produces an exam activation code in two ways. GenerateActivationCode derives a four-digit string
 * from the exam date and the auditorium. StoreActivationCode draws the code already held in the
 * auditorium info onto a white PNG card, saves the card under the given folder and then queues a
 * journal record. Both methods read the current exam through Events.GetAuditoriumInfo, so their
 * output follows whatever exam info is current when they are called.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public class ActivationCodeImpl : IActivationCodeImpl
    {
        private readonly IVoiceDatasourceService _datasource;

        public ActivationCodeImpl(IVoiceDatasourceService datasource)
        {
            _datasource = datasource;
        }
        public void StoreActivationCode(string path)
        {
            var info = Events.GetAuditoriumInfo();
            // Each code is zero-padded. For example, region 7, station 12, auditorium 3, position
            // 1 and subject 2 give activationcode_07_0012_0003_001_02_ followed by the exam date
            // as yyyy-MM-dd and .png.
            var fullFileName = $"activationcode_{info.AuditoriumInfo.RegionCode:00}" +
                               $"_{info.AuditoriumInfo.StationCode:0000}" +
                               $"_{info.AuditoriumInfo.AuditoriumCode:0000}" +
                               $"_{info.AuditoriumInfo.PositionNumber:000}" +
                               $"_{info.SubjectCode.SubjectCode:00}" +
                               $"_{info.ExamDateDate:yyyy-MM-dd}.png";

            using (var bitmap = new Bitmap(650, 200))
            using (var g = Graphics.FromImage(bitmap))
            using (Brush whhitebrush = new SolidBrush(Color.White))
            using (Brush blackbrush = new SolidBrush(Color.Black))
            using (var regularFont = new Font("Arial", 14, FontStyle.Regular))
            using (var headerFont = new Font("Arial", 17, FontStyle.Regular))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                // A new 32-bit ARGB bitmap starts fully transparent, so it is filled white here;
                // otherwise the saved PNG would have no background behind the black text.
                g.FillRectangle(whhitebrush, 0, 0, bitmap.Size.Width, bitmap.Size.Height);
                // Text rows start at y = 8, 34, 76, 102 and 144. The 42-pixel steps leave blank
                // gaps between groups, and the last 24-pixel row ends at 168, inside the 200-pixel
                // height.
                var position = 8;
                g.DrawString($"Код активации экзамена:", headerFont, blackbrush, new RectangleF(10, position, bitmap.Width, 24));
                position += 26;
                g.DrawString($"дата {info.ExamDateDate:dd.MM.yyyy}, предмет {info.SubjectCodeName}", regularFont, blackbrush, new RectangleF(10, position, bitmap.Width, 24));
                position += 42;
                g.DrawString($"Данный код необходимо передать ответственному организатору в", regularFont, blackbrush, new RectangleF(10, position, bitmap.Width, 24));
                position += 26;
                g.DrawString($"АУДИТОРИЮ НОМЕР: {info.AuditoriumInfo.AuditoriumCode:0000}", headerFont, blackbrush, new RectangleF(10, position, bitmap.Width, 24));
                position += 42;
                g.DrawString($"КОД АКТИВАЦИИ ЭКЗАМЕНА: {info.ActivationCode:0000}", headerFont, blackbrush, new RectangleF(10, position, bitmap.Width, 24));
                
                var encoder = GetEncoderInfo(ImageFormat.Png);
                var myEncoderParameters = new EncoderParameters(1);
                var myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                myEncoderParameters.Param[0] = myEncoderParameter;
                bitmap.Save(Path.Combine(path, fullFileName), encoder, myEncoderParameters);
                // The journal write is handed to TaskPool.WorkItem only after Save returns. The
                // lambda captures only info and _datasource, never the bitmap that is disposed
                // when the using block ends.
                TaskPool.WorkItem(() => { _datasource.SaveJournal(ActionEnum.SaveFileOfActivationCode.Set(info.ActivationCode)); });
                
            }
        }

        public string GenerateActivationCode()
        {
            var info = Events.GetAuditoriumInfo();
            if (info == null)
            {
                return string.Empty;
            }
            var d1 = int.Parse($"{info.ExamDateDate:ddMM}");
            // A reserve station always uses 5555. Otherwise the auditorium code is left-padded
            // with 5s to four characters, so 12 becomes 5512; codes of four or more digits stay as
            // they are.
            var d2 = int.Parse(info.AuditoriumInfo.IsReserve == true ? "5555": $"{info.AuditoriumInfo.AuditoriumCode}".PadLeft(4, '5'));
            // Worked example with ddMM 1506 and d2 = 5512: 1506 XOR 5512 = 4202, times 29 is
            // 121858, plus 1258 is 123116.
            var code = $"{(d1 ^ d2) * 29 + 1258:0000}";
            // Taking the last four characters turns 123116 into 3116. The 0000 pattern pads short
            // results, so there are always at least four characters to take.
            return code.Substring(code.Length - 4);
            
        }

        private ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            return ImageCodecInfo.GetImageEncoders().ToList().Find(codec => codec.FormatID == format.Guid);
        }
    }
}
