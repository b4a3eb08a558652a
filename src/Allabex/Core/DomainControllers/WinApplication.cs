/*
 * Base for a WinForms application's startup: Start takes a single-instance lock, lets the subclass
 * handle command arguments, runs an enabled update, then runs the main form. Subclasses supply the
 * project number, argument parsing, update settings and Run. Connection settings come from the
 * static SystemSettings, which must be initialized first.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Allabex.ApplicationUpdate;
using Allabex.Core.Configuration;
using Allabex.Core.DomainControllers.Abstract;
using Allabex.Core.Multithreading;

namespace Allabex.Core.DomainControllers
{
	/// <summary>
	/// TLoginPresenter needs a public constructor taking a TLoginView, since ResolveLoginPresenter
	/// passes a new view through Activator and fails at run time otherwise.
	/// </summary>
	public abstract class WinApplication<TLoginPresenter, TLoginView>
		where TLoginPresenter : ILoginPresenter
		where TLoginView : new()
	{
		public abstract ProjectNumbers GetProjectNumber();

		public abstract string ApplicationName { get; }

		protected AppUpdate AppUpdateObject { get; set; }

		protected ConnectionStringSettings PlatformConfigSection => SystemSettings.PlatformConfigSection;

		public virtual bool OnInit() => AppSingleInstance.Start(GetProjectNumber().ToString());

		protected abstract bool TryParseCommandArguments();

		protected abstract void InitUpdate();

		protected abstract void Run<TMainForm>() where TMainForm : Form;

		protected ILoginPresenter ResolveLoginPresenter() => (ILoginPresenter)Activator.CreateInstance(typeof(TLoginPresenter), new TLoginView());

		protected void InitExceptionHandlers() => Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, ApplicationName);

		public void Start<TMainForm>() where TMainForm : Form
		{
			// A failed lock means another instance holds it, and a true result from
			// TryParseCommandArguments also ends startup before the update and Run.
			if (!OnInit() || TryParseCommandArguments())
				return;
			InitUpdate();
			// If InitUpdate leaves AppUpdateObject null or not enabled, no files are copied.
			if (AppUpdateObject?.Enabled == true)
				AppUpdateObject.Update();
			Run<TMainForm>();
		}
	}
}
