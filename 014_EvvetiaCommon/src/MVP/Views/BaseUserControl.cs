/*
 * Base for views built as user controls, exposing the IView surface by raising Close, OnBack and
 * OnUpdateSummary events. Close is wired in the constructor to close the hosting form. So derived
 * views call CloseForm or UpdateSummary, and whoever hosts them subscribes to the events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Common.MVP.Interfaces;


namespace Evvetia.Common.MVP.Views
{
    public class BaseUserControl : UserControl, IView
    {
        private IContainer components;
        public BaseUserControl()
        {
            InitializeComponent();
            // Subscribed before any outside handler can be added, so the parent form closes after
            // this handler and before later subscribers run.
            Close += CloseParentForm;
        }


        protected void CloseForm()
        {
            Close?.Invoke();
        }

        private void CloseParentForm()
        {
            // When the control is not placed on a form, closing does nothing.
            if (ParentForm != null)
            {
                ParentForm.Close();
            }
        }

        public event Action Close;



        public event Action OnBack;

        public void Back()
        {
            OnBack?.Invoke();
        }

        public event Action<string> OnUpdateSummary;

        protected void UpdateSummary(string text)
        {
            OnUpdateSummary?.Invoke(text);
        }

        public Control Control => this;

        /// <summary>
        /// Overridable hook with no default behaviour; the overload below does the actual work.
        /// </summary>
        public virtual void SetIcon()
        { }

        /// <summary>
        /// Does nothing until the control sits on a form, so calling it from a constructor has no
        /// effect.
        /// </summary>
        public void SetIcon(Icon icon)
        {
            if (ParentForm != null)
            {
                ParentForm.Icon = icon;
            }
        }

        /// <summary>
        /// Forwards the interface's Load event to UserControl.Load, so handlers added through IView
        /// fire when the control loads.
        /// </summary>
        event EventHandler IView.Load
        {
            add
            {
                Load += value;
            }

            remove
            {
                Load -= value;
            }
        }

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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
