namespace Evvetia.Voice.Client.Core.Wizard.View
{
    partial class EvvetiaView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvvetiaView));
            this.answerPart1 = new Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.AnswerPart();
            this.preparePart1 = new Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.PreparePart();
            this.titlePart1 = new Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.TitlePart();
            this.SuspendLayout();
            // 
            // answerPart1
            // 
            resources.ApplyResources(this.answerPart1, "answerPart1");
            this.answerPart1.Name = "answerPart1";
            // 
            // preparePart1
            // 
            resources.ApplyResources(this.preparePart1, "preparePart1");
            this.preparePart1.Name = "preparePart1";
            // 
            // titlePart1
            // 
            resources.ApplyResources(this.titlePart1, "titlePart1");
            this.titlePart1.Name = "titlePart1";
            // 
            // EvvetiaView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.Controls.Add(this.titlePart1);
            this.Controls.Add(this.preparePart1);
            this.Controls.Add(this.answerPart1);
            this.Name = "EvvetiaView";
            this.ResumeLayout(false);
        }

        private Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.AnswerPart answerPart1;
        private Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.PreparePart preparePart1;
        private Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts.TitlePart titlePart1;
    }
}
