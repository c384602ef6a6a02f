/*
 * Builds WinForms rows for result lists and maps check results to how they are shown. Each
 * CreateRowItem returns a top-docked, auto-sized TableLayoutPanel holding a CustomPictureBox icon
 * and a label. The CheckRuleResult overload chooses the icon and colour through GetImageType and
 * GetColor, and it adds a details link when an error object is supplied. GetMessageKeyMetadata
 * turns the key container metadata from AppConfigContainer into multi-line text.
 */
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Dialogs;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public class UIUtility
    {
        /// <summary>
        /// The table has three columns. The icon and the optional link size to their content, while
        /// the label column takes the remaining width. Controls fill the cells left to right in the
        /// order they are added.
        /// </summary>
        public static Control CreateRowItem(string message, CheckRuleResult checkRuleResult,
           DataError dataError)
        {
            var tablePanel = new TableLayoutPanel
            {
                AutoScroll = false,
                VerticalScroll = {Enabled = false},
                HorizontalScroll = {Enabled = false},
                Margin = new Padding(3, 5, 3, 3),
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 3,
                ColumnStyles =
                    {
                        new ColumnStyle(SizeType.AutoSize),
                        new ColumnStyle(SizeType.Percent, 100F),
                        new ColumnStyle(SizeType.AutoSize)
                    }
            };

            var picture = new CustomPictureBox
            {
                AutoSize = true
            };
            picture.SetImage(GetImageType(checkRuleResult));
            tablePanel.Controls.Add(picture);

            var label = new Label
            {
                AutoSize = true,
                ForeColor = GetColor(checkRuleResult),
                Text = message,
                Margin = new Padding(3, 3, 3, 0)
            };
            tablePanel.Controls.Add(label);

            // When dataError is null, only two cells are filled and the auto-sized third column
            // stays empty, so the label keeps the remaining width.
            if (dataError != null)
            {
                var link = new LinkLabel
                {
                    Text = "Подробнее",
                    Margin = new Padding(3, 3, 3, 0)
                };
                // Each click builds a new MessageErrorForm for the captured DataError and shows it
                // modally, which blocks the owner until the dialog closes.
                link.LinkClicked += delegate
                {
                    var dialog = new MessageErrorForm(dataError);
                    dialog.ShowDialog();
                };
                tablePanel.Controls.Add(link);
            }

            return tablePanel;
        }
        
        /// <summary>
        /// Two-column variant: the caller passes the colour and icon directly, and the row never
        /// has a details link.
        /// </summary>
        public static Control CreateRowItem(string message, Color color, ImageType imageType)
        {
            var tablePanel = new TableLayoutPanel
            {
                AutoScroll = false,
                VerticalScroll = { Enabled = false },
                HorizontalScroll = { Enabled = false },
                Margin = new Padding(3, 5, 3, 3),
                Dock = DockStyle.Top,
                AutoSize = true,
                RowCount = 1,
                ColumnCount = 2,
                ColumnStyles =
                    {
                        new ColumnStyle(SizeType.AutoSize),
                        new ColumnStyle(SizeType.Percent, 100F)
                    }
            };

            var picture = new CustomPictureBox
            {
                AutoSize = true
            };
            picture.SetImage(imageType);
            tablePanel.Controls.Add(picture);

            var label = new Label
            {
                AutoSize = true,
                ForeColor = color,
                Text = message,
                Margin = new Padding(3, 3, 3, 0)
            };
            tablePanel.Controls.Add(label);
            return tablePanel;
        }
        
        
        /// <summary>
        /// Цвет для метки контейнера
        /// </summary>
        public static Color GetColor(CheckRuleResult checkRuleResult)
        {
            // Only Error is shown in red; Good, Warning, Info and any other value use black.
            if (checkRuleResult == CheckRuleResult.Error)
            {
                return Color.Red;
            }

            return Color.Black;
        }

        /// <summary>
        /// Получить иконку по результату проверки правила
        /// </summary>
        public static ImageType GetImageType(CheckRuleResult checkRuleResult)
        {
            // The four known results map one-to-one onto icons, and any other value falls through
            // to ImageType.Find.
            switch (checkRuleResult)
            {
                case CheckRuleResult.Good:
                    return ImageType.Good;
                case CheckRuleResult.Warning:
                    return ImageType.Warning;
                case CheckRuleResult.Error:
                    return ImageType.Bad;
                case CheckRuleResult.Info:
                    return ImageType.Info;
                              
            }

            return ImageType.Find;
        }

        /// <summary>
        /// Получить описание контейнера ключей
        /// </summary>
        public static string GetMessageKeyMetadata()
        {
            // Returns the empty string when no container metadata is loaded.
            var metadata = AppConfigContainer.GetContainerMetadata();
            var regionName = string.Empty;
            if (metadata != null)
            {
                // The region appears as the code formatted with the 00 pattern, a dash, and the
                // name from GetRegionName.
                regionName = $"{metadata.RegionCode:00} - {metadata.RegionCode.GetRegionName()}";
                // The text has a leading newline that separates it from any message it follows. It
                // then gives four lines: exam date, region, station code and the key creation time
                // to the second.
                return
                    $"\nДата экзамена: {metadata.ExamDate:dd.MM.yyyy}\nКод региона: {regionName}\nКод ППЭ: {metadata.StationCode}\nДата и время формирования ключа: {metadata.FileCreateDate:dd.MM.yyyy HH:mm:ss}";
            }

            return string.Empty;
        }         
    }
}
