/*
 * Sets up and runs the report viewer/editor from its command line: the first user argument can
 * name a report file, a switch chooses edit mode, and a prefixed argument supplies a connection
 * string. These fields decide what InitUpdate and Run do. Edit mode without a connection string
 * sets up the updater and shows a login dialog, while any other case counts as already
 * authenticated. Once authenticated, a report edit form and controller are started with the
 * connection string and file name, and the message loop runs until the controller reports it has
 * closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Allabex.ApplicationUpdate;
using Allabex.Core;
using Allabex.Core.ApplicationContextState;
using Allabex.Core.Configuration;
using Allabex.Core.DomainControllers;
using Allabex.Core.DomainControllers.Abstract;
using Allabex.Core.Multithreading;
using Allabex.Core.Utils;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews;
using Allabex.Reports.Common.View;
using Allabex.Reports.Common.WinViews;
using Allabex.Reports.Utils.Controllers;
using Allabex.Reports.Utils.WinViews;

namespace ReportView
{
    /// <summary>
    /// Приложение просмотра и корректировки отчёта.
    /// </summary>
    public class ReportViewApplication : WinApplication<MasterLoginPresenter, MasterLoginView>
    {
        /// <summary>Номер проекта.</summary>
        public override ProjectNumbers GetProjectNumber()
        {
            return ProjectNumbers.ReportView;
        }

        /// <summary>Название приложения.</summary>
        public override string ApplicationName
        {
            get { return "Просмотр отчетов"; }
        }

        public override bool OnInit()
        {
            SystemSettings.Initialize(string.Empty, false);
            return base.OnInit();
        }

        /// <summary>
        /// Stays empty unless the first user argument has an accepted extension, and is passed as
        /// is to the controller's Start.
        /// </summary>
        string m_fileName = string.Empty;
        bool m_isViewMode = true; // false - edit mode, true - view mode
        /// <summary>
        /// Stays empty unless a cs: switch is given. Empty together with edit mode is the case that
        /// enables the updater and the login dialog.
        /// </summary>
        string m_connectionString = "";
        protected override bool TryParseCommandArguments()
        {
            string[] commandArgs = Environment.GetCommandLineArgs();
            // Element 0 is the executable path, so with no user arguments the defaults stay: view
            // mode, no file, no connection string.
            if (commandArgs.Length > 1)
                foreach (string strArg in commandArgs)
                {
				    // Only the first user argument is treated as the report file. If it has no
				    // extension, the file-type check is skipped.
				    if (Path.GetExtension(commandArgs[1]) != "")
				    {
					    // Case is ignored; .xltx, .xlsx,
					    // .htm and .ods are also accepted despite the message text.
					    if (Path.GetExtension(commandArgs[1]).ToLower() == ".xlt" || Path.GetExtension(commandArgs[1]).ToLower() == ".xls" || Path.GetExtension(commandArgs[1]).ToLower() == ".xltx" || Path.GetExtension(commandArgs[1]).ToLower() == ".xlsx" || Path.GetExtension(commandArgs[1]).ToLower() == ".htm" || Path.GetExtension(commandArgs[1]).ToLower() == ".ods")
						    m_fileName = commandArgs[1];
					    else
					    {
						    // Returns true right after the error, so later arguments are not
						    // parsed. The normal path returns false.
						    MessageBox.Show("Неверный тип файла. Файл должен иметь тип 'xlt' или 'xls'", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						    return true;
					    }
				    }
                    // для /edit
                    if (strArg == "/edit" || strArg == @"\edit" || strArg == "-edit")
                        m_isViewMode = false;
                    // для connection string
                    if (strArg.IndexOf("/cs:") == 0)
                        m_connectionString = strArg.Substring(strArg.IndexOf("/cs:") + "/cs:".Length);
                    // A prefix counts only at the very start of an argument, and everything after
                    // it becomes the connection string. For example, -cs:Server=db gives
                    // Server=db. A later cs: argument overwrites an earlier one.
                    if (strArg.IndexOf(@"\cs:") == 0)
                        m_connectionString = strArg.Substring(strArg.IndexOf(@"\cs:") + @"\cs:".Length);
                    if (strArg.IndexOf("-cs:") == 0)
                        m_connectionString = strArg.Substring(strArg.IndexOf("-cs:") + "-cs:".Length);
                }
            return false;
        }

        protected override void InitUpdate()
        {
            // Same condition that Run uses to decide whether to show the login dialog.
            if ((!m_isViewMode) && (String.IsNullOrEmpty(m_connectionString)))
            {
                AppUpdateObject = new AppUpdate();
                AppUpdateObject.ArchiveCommandArgs = null;
                AppUpdateObject.AutoCloseProgressForm = true;
                AppUpdateObject.Enabled = true;
                AppUpdateObject.FileDownloadMode = System.ServiceModel.TransferMode.Streamed;
                AppUpdateObject.LoggingOn = true;
                AppUpdateObject.Mode = UpdateMode2.Full;
                AppUpdateObject.ShowTrayIcon = false;
                AppUpdateObject.TempDir = @"%USERPROFILE%\Local Settings\Temp\";
                AppUpdateObject.UseOutsideAccount = false;
                AppUpdateObject.ZipDownload = false;

                // Parameters are read from the default update settings file in the application
                // folder.
                AppUpdateObject.ReadParams(Path.Combine(PathHelper.ApplicationPath, AppUpdateConstants.DefaultUpdateSettingsFileName));
            }
        }

        protected override void Run<TMainForm>()
        {
            if ((!m_isViewMode) && (String.IsNullOrEmpty(m_connectionString)))
            {
                // The presenter is disposed once Open returns. Whether login succeeded is then
                // read from ApplicationState.IsAuthenticated.
                using (ILoginPresenter login = ResolveLoginPresenter())
                    login.Open(new SystemSettingsViewState(PlatformConfigSection));
            }
            else ApplicationState.IsAuthenticated = true;

            AppSingleInstance.Stop();

            if (ApplicationState.IsAuthenticated)
            {
                InitExceptionHandlers();

                var rf = new ReportEditForm();
                rf.ShowSaveReportsToServerPanel = false;
                rf.AddReportsListOnStart = false;

                // The first argument is true only in edit mode.
                var c = new ReportEditController(m_isViewMode == false, new WaitForm(), rf);
                c.EReportEditClosedEvent += new ReportEditController.ReportEditClosedEventHandler(ControllerClosedEvent);

                // If Start returns false, Run returns without a message loop. Otherwise
                // Application.Run with no form blocks until ControllerClosedEvent calls
                // Application.Exit.
                if (c.Start(m_connectionString, null,m_fileName))
                    Application.Run();
            }
        }

        private static void ControllerClosedEvent()
        {
            Application.Exit();
        }
    }
}
