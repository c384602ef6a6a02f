/*
 * Checks the CD drive when the page loads and each time the refresh button is clicked.
 * CheckEvvetiaOnCd switches the page into a reading state, then hands the drive read
 * (CdRom.SetCdRom(null) on the resolved IConfigurator) to _processor. Both its completion and
 * cancellation events lead to CheckEvvetiaOnCdControl_OnComplete, which re-enables the button and
 * hides the reading indicator. Loading the page also records a journal entry through
 * IVoiceDatasourceService.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public class CheckEvvetiaOnCdControl : UserControl
    {
        private const string EvvetiaFoundError = "Вставьте в компьютер компакт-диск с электронными КИМ и нажмите кнопку \"Обновить информацию с диска\"";
        private const string CdNotFoundError = "Компакт-диск с электронными КИМ не найден. Вставьте компакт-диск из доставочного пакета в CD-привод компьютера и нажмите кнопку \"Обновить информацию с диска\"";

        private IContainer components;
        private Panel panel8;
        private Label lbl_Message;
        private CustomPictureBox img_EvvetiaError;
        private Panel panel10;
        private CustomPictureBox img_ReadDisk;
        private Label lbl_ReadDisk;
        private Label lbl_Printed;
        private Label lbl_EvvetiaOnDisk;
        private Label label5;
        private Label label3;
        private Label lbl_EvvetiaError;
        private Panel panel9;
        private Button btn_RefreshDisk;

        /// <summary>
        /// A single processor serves every read, and its events are wired once in the constructor,
        /// so each later RunProcess reports to the same handler.
        /// </summary>
        private readonly WorkerProcessor _processor = new WorkerProcessor(null);

        public CheckEvvetiaOnCdControl()
        {
            InitializeComponent();

            _processor.OnComplete += CheckEvvetiaOnCdControl_OnComplete;
            // Cancellation shares the completion handler so that a cancelled read still re-enables
            // the refresh button instead of leaving it disabled.
            _processor.OnCancel += CheckEvvetiaOnCdControl_OnComplete;
        }

        protected override void OnLoad(EventArgs e)
        {
            CheckEvvetiaOnCd();

            // The journal write goes to EnvironmentService.AsyncRun rather than being called
            // inline, with ActionEnum.ConfigurePrinter as the recorded action.
            EnvironmentService.AsyncRun(() => AutofacBuilder.Get<IVoiceDatasourceService>().SaveJournal(ActionEnum.ConfigurePrinter.Set()));
        }

        private void btn_RefreshDisk_Click(object sender, EventArgs eventArgs)
        {
            CheckEvvetiaOnCd();
        }

        private void CheckEvvetiaOnCd()
        {
            lbl_Message.Text = "Выполняется чтение диска с КИМ ...";
            img_EvvetiaError.Visible = lbl_EvvetiaError.Visible = false;
            // Only the completion handler re-enables this, so a second click cannot start another
            // read while one is pending.
            btn_RefreshDisk.Enabled = false;
            img_ReadDisk.SetImage(ImageType.Find);
            lbl_ReadDisk.ForeColor = Color.Black;
            lbl_ReadDisk.Text = "Чтение диска...";
            img_ReadDisk.Visible = true;
            lbl_ReadDisk.Visible = true;

            // Processes pending window messages so the reading text and icon are painted before
            // the read starts.
            Application.DoEvents();

            _processor.RunProcess(() => AutofacBuilder.Get<IConfigurator>().CdRom.SetCdRom(null));
        }

        private void CheckEvvetiaOnCdControl_OnComplete(WorkerProcessorArg workerProcessorArg)
        {
            btn_RefreshDisk.Enabled = true;
            img_ReadDisk.Visible = false;
            lbl_ReadDisk.Visible = false;
            Application.DoEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckEvvetiaOnCdControl));
            panel8 = new Panel();
            lbl_Message = new Label();
            btn_RefreshDisk = new Button();
            panel9 = new Panel();
            lbl_EvvetiaError = new Label();
            img_EvvetiaError = new CustomPictureBox();
            label3 = new Label();
            label5 = new Label();
            lbl_EvvetiaOnDisk = new Label();
            lbl_Printed = new Label();
            lbl_ReadDisk = new Label();
            img_ReadDisk = new CustomPictureBox();
            panel10 = new Panel();
            panel8.SuspendLayout();
            panel9.SuspendLayout();
            ((ISupportInitialize)img_EvvetiaError).BeginInit();
            ((ISupportInitialize)img_ReadDisk).BeginInit();
            panel10.SuspendLayout();
            SuspendLayout();
            // 
            // panel8
            // 
            panel8.BackColor = Color.Transparent;
            panel8.Controls.Add(img_EvvetiaError);
            panel8.Controls.Add(panel10);
            panel8.Controls.Add(lbl_EvvetiaError);
            panel8.Controls.Add(panel9);
            panel8.Controls.Add(lbl_Message);
            panel8.Dock = DockStyle.Fill;
            panel8.Location = new Point(0, 0);
            panel8.Name = "panel8";
            panel8.Padding = new Padding(10);
            panel8.Size = new Size(608, 234);
            panel8.TabIndex = 19;
            // 
            // lbl_Message
            // 
            lbl_Message.Dock = DockStyle.Top;
            lbl_Message.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            lbl_Message.ForeColor = Color.Black;
            lbl_Message.Location = new Point(10, 10);
            lbl_Message.Margin = new Padding(6, 5, 6, 5);
            lbl_Message.Name = "lbl_Message";
            lbl_Message.Padding = new Padding(6, 5, 6, 10);
            lbl_Message.Size = new Size(588, 90);
            lbl_Message.TabIndex = 1;
            lbl_Message.Text = "Проверка работоспособности привода CD-ROM";
            lbl_Message.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btn_RefreshDisk
            // 
            btn_RefreshDisk.BackColor = SystemColors.Control;
            btn_RefreshDisk.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            btn_RefreshDisk.Location = new Point(2, 2);
            btn_RefreshDisk.Name = "btn_RefreshDisk";
            btn_RefreshDisk.Size = new Size(204, 30);
            btn_RefreshDisk.TabIndex = 6;
            btn_RefreshDisk.Text = "Обновить информацию с диска";
            btn_RefreshDisk.UseVisualStyleBackColor = false;
            btn_RefreshDisk.Click += btn_RefreshDisk_Click;
            // 
            // panel9
            // 
            panel9.Controls.Add(btn_RefreshDisk);
            panel9.Dock = DockStyle.Top;
            panel9.Location = new Point(10, 100);
            panel9.Name = "panel9";
            panel9.Size = new Size(588, 35);
            panel9.TabIndex = 6;
            // 
            // lbl_EvvetiaError
            // 
            lbl_EvvetiaError.AutoSize = true;
            lbl_EvvetiaError.Location = new Point(44, 210);
            lbl_EvvetiaError.Name = "lbl_EvvetiaError";
            lbl_EvvetiaError.Size = new Size(82, 14);
            lbl_EvvetiaError.TabIndex = 16;
            lbl_EvvetiaError.Text = "[Сообщение]";
            lbl_EvvetiaError.Visible = false;
            // 
            // img_EvvetiaError
            // 
            img_EvvetiaError.ErrorImage = (Image)resources.GetObject("img_EvvetiaError.ErrorImage");
            img_EvvetiaError.Image = Properties.Resources.warning;
            img_EvvetiaError.ImageType = ImageType.Good;
            img_EvvetiaError.InitialImage = Properties.Resources.ok;
            img_EvvetiaError.Location = new Point(14, 203);
            img_EvvetiaError.Name = "img_EvvetiaError";
            img_EvvetiaError.Padding = new Padding(0, 4, 0, 0);
            img_EvvetiaError.Size = new Size(29, 26);
            img_EvvetiaError.SizeMode = PictureBoxSizeMode.CenterImage;
            img_EvvetiaError.TabIndex = 17;
            img_EvvetiaError.TabStop = false;
            img_EvvetiaError.Visible = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(10, 12);
            label3.Name = "label3";
            label3.Size = new Size(125, 14);
            label3.TabIndex = 0;
            label3.Text = "Всего КИМ на диске:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(10, 36);
            label5.Name = "label5";
            label5.Size = new Size(146, 14);
            label5.TabIndex = 1;
            label5.Text = "Из них уже обработано:";
            // 
            // lbl_EvvetiaOnDisk
            // 
            lbl_EvvetiaOnDisk.AutoSize = true;
            lbl_EvvetiaOnDisk.Location = new Point(167, 12);
            lbl_EvvetiaOnDisk.Name = "lbl_EvvetiaOnDisk";
            lbl_EvvetiaOnDisk.Size = new Size(14, 14);
            lbl_EvvetiaOnDisk.TabIndex = 3;
            lbl_EvvetiaOnDisk.Text = "0";
            // 
            // lbl_Printed
            // 
            lbl_Printed.AutoSize = true;
            lbl_Printed.Location = new Point(167, 36);
            lbl_Printed.Name = "lbl_Printed";
            lbl_Printed.Size = new Size(14, 14);
            lbl_Printed.TabIndex = 4;
            lbl_Printed.Text = "0";
            // 
            // lbl_ReadDisk
            // 
            lbl_ReadDisk.AutoSize = true;
            lbl_ReadDisk.Location = new Point(191, 12);
            lbl_ReadDisk.Name = "lbl_ReadDisk";
            lbl_ReadDisk.Size = new Size(82, 14);
            lbl_ReadDisk.TabIndex = 18;
            lbl_ReadDisk.Text = "[Сообщение]";
            lbl_ReadDisk.Visible = false;
            // 
            // img_ReadDisk
            // 
            img_ReadDisk.ErrorImage = (Image)resources.GetObject("img_ReadDisk.ErrorImage");
            img_ReadDisk.Image = Properties.Resources.warning;
            img_ReadDisk.ImageType = ImageType.Good;
            img_ReadDisk.InitialImage = Properties.Resources.ok;
            img_ReadDisk.Location = new Point(161, 5);
            img_ReadDisk.Name = "img_ReadDisk";
            img_ReadDisk.Padding = new Padding(0, 4, 0, 0);
            img_ReadDisk.Size = new Size(29, 26);
            img_ReadDisk.SizeMode = PictureBoxSizeMode.CenterImage;
            img_ReadDisk.TabIndex = 19;
            img_ReadDisk.TabStop = false;
            img_ReadDisk.Visible = false;
            // 
            // panel10
            // 
            panel10.BackColor = Color.White;
            panel10.BorderStyle = BorderStyle.FixedSingle;
            panel10.Controls.Add(img_ReadDisk);
            panel10.Controls.Add(lbl_ReadDisk);
            panel10.Controls.Add(lbl_Printed);
            panel10.Controls.Add(lbl_EvvetiaOnDisk);
            panel10.Controls.Add(label5);
            panel10.Controls.Add(label3);
            panel10.Dock = DockStyle.Top;
            panel10.Location = new Point(10, 135);
            panel10.Name = "panel10";
            panel10.Size = new Size(588, 65);
            panel10.TabIndex = 7;
            // 
            // CheckEvvetiaOnCdControl
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(panel8);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            Name = "CheckEvvetiaOnCdControl";
            Size = new Size(608, 234);
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel9.ResumeLayout(false);
            ((ISupportInitialize)img_EvvetiaError).EndInit();
            ((ISupportInitialize)img_ReadDisk).EndInit();
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            ResumeLayout(false);
        }
    }
}
