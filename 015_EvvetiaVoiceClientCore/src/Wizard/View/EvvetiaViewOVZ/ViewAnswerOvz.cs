/*
 * A user control showing a PDF page above a bottom bar with a progress line, a countdown label, a
 * microphone level indicator and an end-answer button. Write-only properties push values into
 * these controls. A left click on the button opens a Yes/No prompt, and only a Yes raises
 * NextTask. IsLastTask picks the prompt wording, so it should be set before the click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Integrations.Enums;
using Evvetia.Voice.Client.Core.Wizard.View;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{

public partial class ViewAnswerOvz : UserControl, IViewAnswer
{
   /// <summary>
   /// Starts with an empty handler, so NextTask() can be raised even when nothing has subscribed.
   /// </summary>
   public event Action NextTask = () => { };
   private readonly string endQuestionRequest = "Вы хотите закончить ответ и перейти к следующему " +
                                                "заданию?";
   private readonly string endLastQuestionRequest = "Вы хотите закончить ответ и завершить " +
                                                    "экзамен?";

   private readonly string buttonTextMultiQuestion = "Перейти к следующему\n\r" +
                                                     "вопросу";

   private readonly string buttonTextNormalQuestion = "Закончить ответ";

   public float TimeLine { set { prgAnswer.Value = value; } }
   public bool IsLastTask { private get; set; }

   public string TimeDigit
   {
      set
      {
         lb_Timer.Text = value;
         // Pumps pending window messages so the new timer text is painted before the setter
         // returns.
         Application.DoEvents();
      }
   }

   public LevelUpdatedEventArgs MicIndicator
   {
      set
      {
         this.DoInvoke(() => { micIndicator.Value = value; });
      }
   }

   public int CurrentPageNumber
   {
      set
      {
         pdfViewer1.CurrentPage = value;
         // The page index is assigned before Show, so the viewer renders the newly chosen page.
         pdfViewer1.Show();
      }
   }

   public void EndQuestionRequest()
   {
      // When IsLastTask is true the prompt asks whether to finish the exam; otherwise it asks
      // whether to move to the next task. A No answer does nothing.
      var result = MessageBox.Show(this, IsLastTask
                                            ? endLastQuestionRequest
                                            : endQuestionRequest, "Внимание", MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question);
      if (result == DialogResult.Yes)
      {
         NextTask();
      }
   }

   public void SetButtonText(TaskType taskType, bool lastQuestion)
   {
      this.DoInvoke(() =>
      {
         // Only a SingleChoice task that is not the last one gets the longer two-line text at 12
         // pt. For example, SingleChoice with lastQuestion true falls through to "Закончить ответ"
         // at 15 pt.
         if (taskType == TaskType.SingleChoice && !lastQuestion)
         {
            bt_endAnswer.Text = buttonTextMultiQuestion;
            bt_endAnswer.Font = new Font("Segoe UI", 12, FontStyle.Bold);
         }
         else
         {
            bt_endAnswer.Text = buttonTextNormalQuestion;
            bt_endAnswer.Font = new Font("Segoe UI", 15, FontStyle.Bold);
         }
      });
   }

   public ViewAnswerOvz()
   {
      InitializeComponent();
      SetStyle(
         ControlStyles.AllPaintingInWmPaint |
         ControlStyles.OptimizedDoubleBuffer, true);
      Load += (s, e) => { DoubleBuffered = true; };
      SetStyle(ControlStyles.Selectable, false);
   }

   private void bt_endAnswer_MouseClick(object sender, MouseEventArgs e)
   {
      // Right and middle clicks are ignored.
      if (e.Button != MouseButtons.Left)
         return;

      EndQuestionRequest();
   }

   public void LoadDocument(byte[] pdfDocument)
   {
      pdfViewer1.ShowPage(pdfDocument);
   }
}
}
