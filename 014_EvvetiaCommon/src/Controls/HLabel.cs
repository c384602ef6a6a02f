/*
 * Shows a bold header beside a message as one auto-sizing user control. Each public property
 * passes straight through to one or both of the two inner labels, so designers and code can set
 * text, fonts, colours and header visibility without touching the labels. The header is docked to
 * fill and the message is docked right with right-aligned text, so the message stays at the right
 * edge and the header takes the remaining width.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Evvetia.Common.Controls
{
    public class HLabel : UserControl
    {
        public HLabel()
        {
            InitializeComponent();
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool ShowHeader
        {
            // Hiding the header leaves only the right-docked message label visible.
            get { return lblHeader.Visible; }
            set { lblHeader.Visible = value; }
        }
        [Category("Appearance")]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Header
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        #region new properties
        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new Color ForeColor
        {
            // Hides Control.ForeColor. Setting it colours both labels alike, but reading it
            // returns only the message colour, so after ForeColorHeader sets a different header
            // colour this getter does not reflect that.
            get { return lblMessage.ForeColor; }
            set { lblHeader.ForeColor = value; lblMessage.ForeColor = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Font FontHeader
        {
            // Separate fonts let the header and message differ in size and weight, as the designer
            // defaults of 11.25pt bold and 11pt regular do.
            get { return lblHeader.Font; }
            set { lblHeader.Font = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Font FontMessage
        {
            get { return lblMessage.Font; }
            set { lblMessage.Font = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Color ForeColorHeader
        {
            get { return lblHeader.ForeColor; }
            set { lblHeader.ForeColor = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Color ForeColorMessage
        {
            get { return lblMessage.ForeColor; }
            set { lblMessage.ForeColor = value; }
        }
        #endregion new properties

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent, which the constructor calls first, so every property
        /// wrapper can rely on both labels existing.
        /// </summary>
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblMessage;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the two labels are child controls, and
            // the base Control disposal disposes them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(52, 18);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "label1";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblMessage.Location = new System.Drawing.Point(52, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(46, 18);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "label2";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // HLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblMessage);
            this.Name = "HLabel";
            this.Size = new System.Drawing.Size(98, 18);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code

      
    }
}
