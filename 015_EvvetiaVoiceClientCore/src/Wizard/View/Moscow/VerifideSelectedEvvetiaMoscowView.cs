/*
 * Shows a WinForms wizard step where the user checks a registration number and a four-digit
 * variant number against their paper form. BindData fills the two read-only labels from the
 * selected data. InitStep shows the confirmation panel and takes focus. A mouse click on either
 * button raises OnAllOk or OnPrev for the code that subscribes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Services;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Common.Controls;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.View.Moscow
{
    public class VerifideSelectedEvvetiaMoscowView : WizardViewBase, IVerifideSelectedEvvetiaView
    {
        private IContainer components;
        private Panel panel11;
        private Button cmdCorrect;
        private Panel panel16;
        private Label label10;
        private Panel panel17;
        private Label label11;
        private Panel pnlConfirm0;
        private Label label12;
        private Label label13;
        private Panel panel1;
        private Panel panel3;
        private Label label9;
        private Panel panel2;
        private ColoredButton btnPrev;
        private Label lbl_Title;
        private Panel panel13;
        private Panel panel6;
        private Panel panel7;
        private Panel panel10;
        private GradientPanel gradientPanel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label2;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel pn_registrationDataContainer;
        private Panel panel4;
        private Panel panel5;
        private Label tb_Evvetia1;
        private Label tb_Number1;

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action OnPrev = () => { };

        public event Action OnAllOk = () => { };

        #region IWizardView Members

        /// <summary>
        /// Explicit implementation maps the wizard interface's Visible onto the control's own
        /// Visible.
        /// </summary>
        bool Base.IWizardView.Visible { get { return Visible; } set { Visible = value; } }

        #endregion

        public VerifideSelectedEvvetiaMoscowView()
        {
            InitializeComponent();
        }

        public void BindData(EvvetiaDataSelected info)
        {
            this.tb_Number1.Text = info.EvvetiaRegistration.EvvetiaNumber;
            // Variant goes through Convert.ToInt32 and is padded to four digits, so 7 shows as
            // "0007"; a value that cannot convert to Int32 throws here.
            this.tb_Evvetia1.Text = Convert.ToInt32(info.EvvetiaRegistration.Variant).ToString("0000");
        }

        public void InitStep()
        {    
            pnlConfirm0.Visible = true;
            Focus();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
        }

        private void cmdCorrect_MouseClick(object sender, MouseEventArgs e)
        {
            OnAllOk();
        }

        private void btnPrev_MouseClick(object sender, MouseEventArgs e)
        {
            OnPrev();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only on explicit disposal, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on every container before children are added and resumed at the end,
        /// so positions are computed once, not after each Add.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VerifideSelectedEvvetiaMoscowView));
            this.panel11 = new Panel();
            this.cmdCorrect = new Button();
            this.panel16 = new Panel();
            this.label10 = new Label();
            this.panel17 = new Panel();
            this.label11 = new Label();
            this.pnlConfirm0 = new Panel();
            this.label12 = new Label();
            this.label13 = new Label();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.tb_Evvetia1 = new Label();
            this.label9 = new Label();
            this.panel2 = new Panel();
            this.tb_Number1 = new Label();
            this.btnPrev = new ColoredButton();
            this.lbl_Title = new Label();
            this.panel13 = new Panel();
            this.panel6 = new Panel();
            this.panel7 = new Panel();
            this.panel10 = new Panel();
            this.gradientPanel1 = new GradientPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label2 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.pn_registrationDataContainer = new Panel();
            this.panel4 = new Panel();
            this.panel5 = new Panel();
            this.panel11.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel17.SuspendLayout();
            this.pnlConfirm0.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pn_registrationDataContainer.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.cmdCorrect);
            this.panel11.Dock = DockStyle.Fill;
            this.panel11.Location = new Point(30, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new Size(1174, 40);
            this.panel11.TabIndex = 1;
            // 
            // cmdCorrect
            // 
            this.cmdCorrect.BackgroundImage = Properties.Resources.button_over_32;
            this.cmdCorrect.Dock = DockStyle.Left;
            this.cmdCorrect.FlatStyle = FlatStyle.Flat;
            this.cmdCorrect.Font = new Font("Segoe UI", 20F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.cmdCorrect.ForeColor = Color.White;
            this.cmdCorrect.Location = new Point(0, 0);
            this.cmdCorrect.Margin = new Padding(0);
            this.cmdCorrect.Name = "cmdCorrect";
            this.cmdCorrect.Size = new Size(252, 40);
            this.cmdCorrect.TabIndex = 25;
            this.cmdCorrect.Text = "ДАННЫЕ КОРРЕКТНЫ";
            this.cmdCorrect.UseVisualStyleBackColor = true;
            this.cmdCorrect.MouseClick += new MouseEventHandler(this.cmdCorrect_MouseClick);
            // 
            // panel16
            // 
            this.panel16.BackColor = Color.Transparent;
            this.panel16.BackgroundImage = Properties.Resources.task_circle;
            this.panel16.BackgroundImageLayout = ImageLayout.None;
            this.panel16.Controls.Add(this.label10);
            this.panel16.Location = new Point(20, 107);
            this.panel16.Name = "panel16";
            this.panel16.Size = new Size(66, 66);
            this.panel16.TabIndex = 26;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Segoe UI Light", 38F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.label10.ForeColor = Color.White;
            this.label10.Location = new Point(14, 5);
            this.label10.Margin = new Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(42, 51);
            this.label10.TabIndex = 0;
            this.label10.Text = "2";
            // 
            // panel17
            // 
            this.panel17.BackColor = Color.Transparent;
            this.panel17.BackgroundImage = Properties.Resources.task_circle;
            this.panel17.BackgroundImageLayout = ImageLayout.None;
            this.panel17.Controls.Add(this.label11);
            this.panel17.Location = new Point(20, 33);
            this.panel17.Name = "panel17";
            this.panel17.Size = new Size(66, 66);
            this.panel17.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Segoe UI Light", 38F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.label11.ForeColor = Color.White;
            this.label11.Location = new Point(14, 5);
            this.label11.Margin = new Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(42, 51);
            this.label11.TabIndex = 0;
            this.label11.Text = "1";
            // 
            // pnlConfirm0
            // 
            this.pnlConfirm0.BackgroundImage = Properties.Resources.big_wide;
            this.pnlConfirm0.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlConfirm0.Controls.Add(this.panel16);
            this.pnlConfirm0.Controls.Add(this.panel17);
            this.pnlConfirm0.Controls.Add(this.label12);
            this.pnlConfirm0.Controls.Add(this.label13);
            this.pnlConfirm0.Location = new Point(3, 3);
            this.pnlConfirm0.Name = "pnlConfirm0";
            this.pnlConfirm0.Size = new Size(1002, 325);
            this.pnlConfirm0.TabIndex = 24;
            // 
            // label12
            // 
            this.label12.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label12.BackColor = Color.Transparent;
            this.label12.Font = new Font("Segoe UI Light", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label12.Location = new Point(87, 98);
            this.label12.Name = "label12";
            this.label12.Size = new Size(909, 150);
            this.label12.TabIndex = 24;
            this.label12.Text = resources.GetString("label12.Text");
            // 
            // label13
            // 
            this.label13.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label13.BackColor = Color.Transparent;
            this.label13.Font = new Font("Segoe UI Light", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label13.Location = new Point(87, 26);
            this.label13.Name = "label13";
            this.label13.Size = new Size(909, 73);
            this.label13.TabIndex = 23;
            this.label13.Text = "Сверьте приведённый выше номер КИМ и номер варианта КИМ с номерами, указанными на Вашем бланке";
            this.label13.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new Point(24, 102);
            this.panel1.MinimumSize = new Size(0, 230);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(535, 230);
            this.panel1.TabIndex = 23;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tb_Evvetia1);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Location = new Point(3, 116);
            this.panel3.MinimumSize = new Size(0, 110);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(284, 110);
            this.panel3.TabIndex = 11;
            // 
            // tb_Evvetia1
            // 
            this.tb_Evvetia1.BackColor = Color.FromArgb(230, 230, 230);
            this.tb_Evvetia1.Font = new Font("Segoe UI Light", 52F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tb_Evvetia1.Location = new Point(3, 23);
            this.tb_Evvetia1.Name = "tb_Evvetia1";
            this.tb_Evvetia1.Size = new Size(269, 77);
            this.tb_Evvetia1.TabIndex = 5;
            this.tb_Evvetia1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Segoe UI", 20F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(204)));
            this.label9.ForeColor = Color.FromArgb(102, 102, 102);
            this.label9.Location = new Point(-2, -5);
            this.label9.Name = "label9";
            this.label9.Size = new Size(254, 28);
            this.label9.TabIndex = 2;
            this.label9.Text = "НОМЕР ВАРИАНТА КИМ";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tb_Number1);
            this.panel2.Controls.Add(this.btnPrev);
            this.panel2.Controls.Add(this.lbl_Title);
            this.panel2.Location = new Point(3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(523, 109);
            this.panel2.TabIndex = 10;
            // 
            // tb_Number1
            // 
            this.tb_Number1.BackColor = Color.FromArgb(230, 230, 230);
            this.tb_Number1.Font = new Font("Segoe UI Light", 52F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tb_Number1.Location = new Point(2, 27);
            this.tb_Number1.Name = "tb_Number1";
            this.tb_Number1.Size = new Size(270, 77);
            this.tb_Number1.TabIndex = 10;
            this.tb_Number1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnPrev
            // 
            this.btnPrev.BackgroundImage = (Image)resources.GetObject("btnPrev.BackgroundImage");
            this.btnPrev.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnPrev.ColorSchema = ColoredButton.ButtonColorEnum.Gray;
            this.btnPrev.DialogResult = DialogResult.OK;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatStyle = FlatStyle.Flat;
            this.btnPrev.Font = new Font("Segoe UI", 20F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(204)));
            this.btnPrev.ForeColor = Color.White;
            this.btnPrev.Location = new Point(279, 35);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Padding = new Padding(5, 0, 5, 0);
            this.btnPrev.Size = new Size(171, 58);
            this.btnPrev.TabIndex = 9;
            this.btnPrev.Text = "ИЗМЕНИТЬ";
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            this.btnPrev.MouseClick += new MouseEventHandler(this.btnPrev_MouseClick);
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new Font("Segoe UI", 20F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(204)));
            this.lbl_Title.ForeColor = Color.FromArgb(102, 102, 102);
            this.lbl_Title.Location = new Point(3, -2);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new Size(144, 28);
            this.lbl_Title.TabIndex = 2;
            this.lbl_Title.Text = "НОМЕР КИМ ";
            // 
            // panel13
            // 
            this.panel13.Dock = DockStyle.Bottom;
            this.panel13.Location = new Point(10, 635);
            this.panel13.Name = "panel13";
            this.panel13.Size = new Size(1216, 10);
            this.panel13.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = DockStyle.Bottom;
            this.panel6.Location = new Point(10, 645);
            this.panel6.Margin = new Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new Padding(6);
            this.panel6.Size = new Size(1216, 52);
            this.panel6.TabIndex = 2;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.panel10);
            this.panel7.Dock = DockStyle.Fill;
            this.panel7.Location = new Point(6, 6);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(1204, 40);
            this.panel7.TabIndex = 1;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.panel11);
            this.panel10.Dock = DockStyle.Bottom;
            this.panel10.Location = new Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new Padding(30, 0, 0, 0);
            this.panel10.Size = new Size(1204, 40);
            this.panel10.TabIndex = 31;
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gradientPanel1.Location = new Point(24, 78);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Size = new Size(1177, 3);
            this.gradientPanel1.TabIndex = 22;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.803724F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 98.19627F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.gradientPanel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 75F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 230F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(1204, 613);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Segoe UI Light", 50F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(204)));
            this.label2.ForeColor = Color.FromArgb(38, 38, 38);
            this.label2.Location = new Point(21, 0);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(529, 67);
            this.label2.TabIndex = 0;
            this.label2.Text = "Регистрация участника\r\n";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlConfirm0);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(24, 332);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(1177, 278);
            this.flowLayoutPanel1.TabIndex = 26;
            // 
            // pn_registrationDataContainer
            // 
            this.pn_registrationDataContainer.Controls.Add(this.panel4);
            this.pn_registrationDataContainer.Controls.Add(this.panel13);
            this.pn_registrationDataContainer.Controls.Add(this.panel6);
            this.pn_registrationDataContainer.Dock = DockStyle.Fill;
            this.pn_registrationDataContainer.Location = new Point(0, 0);
            this.pn_registrationDataContainer.Name = "pn_registrationDataContainer";
            this.pn_registrationDataContainer.Padding = new Padding(10);
            this.pn_registrationDataContainer.Size = new Size(1236, 707);
            this.pn_registrationDataContainer.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(10, 10);
            this.panel4.Margin = new Padding(6);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(6);
            this.panel4.Size = new Size(1216, 625);
            this.panel4.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tableLayoutPanel1);
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new Point(6, 6);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(1204, 613);
            this.panel5.TabIndex = 1;
            // 
            // VerifideSelectedEvvetiaMoscowView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pn_registrationDataContainer);
            this.Name = "VerifideSelectedEvvetiaMoscowView";
            this.Size = new Size(1236, 707);
            this.panel11.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.pnlConfirm0.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pn_registrationDataContainer.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
