/*
 * Runs a modal login loop: each OK from the dialog tries a PostgreSQL connection with the entered
 * credentials, and success sets the shared authenticated flag.
 */
using System.Windows.Forms;
using Allabex.Core.ApplicationContextState;
using Allabex.Core.DomainControllers.Abstract;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews;
using Npgsql;

namespace Allabex.Core.DomainControllers
{
	public class MasterLoginPresenter : ILoginPresenter
	{
		readonly MasterLoginView m_view;

		public MasterLoginPresenter(MasterLoginView view) => m_view = view;

		public void Open(SystemSettingsViewState viewState)
		{
			// Ends when authenticated or when the dialog closes without OK; if the flag is already
			// set, no dialog appears.
			while (!ApplicationState.IsAuthenticated && m_view.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Only user name and password replace parts of the configured string; opening
					// proves them, and the connection closes at once.
					using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(viewState.ConnectionString) { Username = m_view.UserName, Password = m_view.Password }.ToString()))
						connection.Open();
					ApplicationState.IsAuthenticated = true;
				}
				catch (NpgsqlException e)
				{
					// The error text goes into the title and the dialog shows again; other
					// exception types escape Open.
					m_view.Text = e.Message;
				}
			}
		}

		public void Dispose() => m_view.Dispose();
	}
}
