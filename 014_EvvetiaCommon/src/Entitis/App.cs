/*
 * Runs every OnExit subscriber when Exit is called or the WinForms application exits, swallows any
 * exception they throw, then sets IsExit.
 */
using System;
using System.Windows.Forms;
using Evvetia.Common.AutofacImpl;


namespace Evvetia.Common.Entitis
{
	public sealed class App : IApp
	{
		private bool _exit;

		public event Action OnExit = () => { };

		public App()
		{
			Application.ApplicationExit += (es, s) => { Exit(); };
		}

		public void Exit()
		{
			try
			{
				OnExit();
			}
			catch (Exception)
			{
			}
			finally
			{
				_exit = true;
			}
		}

		public bool IsExit => _exit;
	}
}
