/*
 * A list row that shows a fixed 40×40 number badge with an image on the left and wrapped text
 * filling the rest. When the text label paints, its wrapped height is measured, and if that height
 * is larger than the label's current height, NeedHeight is raised with it so the owner can enlarge
 * the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Properties;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public class ListItemImageText : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label5;

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check; the int is the
        /// text height in pixels that the label needs.
        /// </summary>
        public event Action<ListItemImageText, int> NeedHeight = (a, b) => { };

        public ListItemImageText()
        {
            InitializeComponent();
            label1.Image = Properties.Resources.task_circle;
            label5.Paint += label5_Paint;
        }

        public bool ShowNumber
        {
            set { label1.Visible = value; }
            get { return label1.Visible; }
        }

        public string Number
        {
            set { label1.Text = value; }
            get { return label1.Text; }
        }

        public string ItemText
        {
            set { label5.Text = value; }
            get { return label5.Text; }
        }

        void label5_Paint(object sender, PaintEventArgs e)
        {
            // Measures with the label width as the wrap limit, so the height counts every wrapped
            // line; a measured 37.2 becomes 38 through Ceiling.
            var text = e.Graphics.MeasureString(label5.Text, label5.Font, label5.Width);
            int h = (int)Math.Ceiling(text.Height);
            // Only growth is reported, and the event fires again on each paint for as long as the
            // label stays shorter than its text.
            if (h > label5.Height)
            {
                NeedHeight(this, h);
            }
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
            label1 = new Label();
            label5 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Dock = DockStyle.Left;
            label1.Font = new Font("Segoe UI Light", 25F, FontStyle.Regular, GraphicsUnit.Pixel);
            label1.ForeColor = Color.White;
            label1.Location = new Point(0, 0);
            label1.MaximumSize = new Size(40, 40);
            label1.MinimumSize = new Size(40, 40);
            label1.Name = "label1";
            label1.Size = new Size(40, 40);
            label1.TabIndex = 0;
            label1.Text = "1";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            label5.BackColor = Color.Transparent;
            label5.Dock = DockStyle.Fill;
            label5.Font = new Font("Segoe UI Light", 18F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(204)));
            label5.Location = new Point(40, 0);
            label5.Name = "label5";
            label5.Size = new Size(621, 184);
            label5.TabIndex = 24;
            label5.Text = "КИМ должен отображаться во весь экран, за исключением кнопок навигации, КИМ должен отображаться во весь экран, за исключением кнопок навигации.";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ListItemImageText
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(label5);
            Controls.Add(label1);
            MinimumSize = new Size(40, 40);
            Name = "ListItemImageText";
            Size = new Size(661, 184);
            ResumeLayout(false);
        }
    }
}
