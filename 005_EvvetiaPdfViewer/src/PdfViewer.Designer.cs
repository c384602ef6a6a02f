using Evvetia.Common.Extensions;
using Evvetia.Print.PdfHelper;

namespace Evvetia.PdfViewer
{
	partial class PdfViewer
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pdfViewer1 = new Foxit.PDF.Viewer.PdfViewer();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.сохранитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlExternal = new System.Windows.Forms.Panel();
			this.pnlInternal = new System.Windows.Forms.Panel();
			this.contextMenuStrip2.SuspendLayout();
			this.pnlExternal.SuspendLayout();
			this.pnlInternal.SuspendLayout();
			this.SuspendLayout();
			// 
			// pdfViewer1
			// 
			this.pdfViewer1.BackColor = System.Drawing.Color.White;
			this.pdfViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pdfViewer1.InitialOrientation = null;
			this.pdfViewer1.InitialPage = null;
			this.pdfViewer1.InitialPageMode = Foxit.PDF.Viewer.PageDisplayMode.PageSingle;
			this.pdfViewer1.InitialVisibleNavigationPane = Foxit.PDF.Viewer.NavigationPane.Thumbnails;
			this.pdfViewer1.InitialZoomMode = Foxit.PDF.Viewer.Zoom.FitPage;
			this.pdfViewer1.InitialZoomPercent = null;
			this.pdfViewer1.Location = new System.Drawing.Point(0, 0);
			this.pdfViewer1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.pdfViewer1.MinimumSize = new System.Drawing.Size(200, 150);
			this.pdfViewer1.Name = "pdfViewer1";
			this.pdfViewer1.NavigationPanelWidth = 0;
			this.pdfViewer1.PageColor = System.Drawing.Color.White;
			this.pdfViewer1.ShowBookmarkIcon = false;
			this.pdfViewer1.ShowThumbnailIcon = false;
			this.pdfViewer1.ShowToolbar = true;
			this.pdfViewer1.Size = new System.Drawing.Size(1057, 210);
			this.pdfViewer1.TabIndex = 37;
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.сохранитьToolStripMenuItem});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(133, 26);
			this.contextMenuStrip2.Click += new System.EventHandler(this.contextMenuStrip2_Click);
			// 
			// сохранитьToolStripMenuItem
			// 
			this.сохранитьToolStripMenuItem.Name = "сохранитьToolStripMenuItem";
			this.сохранитьToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.сохранитьToolStripMenuItem.Text = "Сохранить";
			// 
			// pnlExternal
			// 
			this.pnlExternal.AutoScroll = true;
			this.pnlExternal.AutoSize = true;
			this.pnlExternal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnlExternal.BackColor = System.Drawing.Color.White;
			this.pnlExternal.Controls.Add(this.pnlInternal);
			this.pnlExternal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlExternal.Location = new System.Drawing.Point(0, 0);
			this.pnlExternal.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.pnlExternal.Name = "pnlExternal";
			this.pnlExternal.Size = new System.Drawing.Size(1057, 210);
			this.pnlExternal.TabIndex = 38;
			this.pnlExternal.SizeChanged += new System.EventHandler(this.pnlExternal_SizeChanged);
			// 
			// pnlInternal
			// 
			this.pnlInternal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlInternal.BackColor = System.Drawing.Color.White;
			this.pnlInternal.Controls.Add(this.pdfViewer1);
			this.pnlInternal.Location = new System.Drawing.Point(0, 0);
			this.pnlInternal.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.pnlInternal.Name = "pnlInternal";
			this.pnlInternal.Size = new System.Drawing.Size(1057, 210);
			this.pnlInternal.TabIndex = 38;
			// 
			// PdfViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pnlExternal);
			this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.Name = "PdfViewer";
			this.Size = new System.Drawing.Size(1057, 210);
			this.contextMenuStrip2.ResumeLayout(false);
			this.pnlExternal.ResumeLayout(false);
			this.pnlInternal.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private Foxit.PDF.Viewer.PdfViewer pdfViewer1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
		private System.Windows.Forms.ToolStripMenuItem сохранитьToolStripMenuItem;
		private System.Windows.Forms.Panel pnlExternal;
		private System.Windows.Forms.Panel pnlInternal;
		
	}
}
