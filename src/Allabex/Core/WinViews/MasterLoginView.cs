/*
 * Modal login form with user and password boxes. Its button ends ShowDialog with OK, and Enter
 * does the same through AcceptButton.
 */
using System.Windows.Forms;

namespace Allabex.Core.WinViews
{
	public class MasterLoginView : Form
	{
		readonly TextBox m_userName = new TextBox { Left = 110, Top = 10 };
		readonly TextBox m_password = new TextBox { Left = 110, Top = 40, UseSystemPasswordChar = true };

		public MasterLoginView()
		{
			var login = new Button { Text = "Войти", DialogResult = DialogResult.OK, Left = 110, Top = 70 };
			AcceptButton = login;
			// This order fixes control indexes, with the user box at 1 and the password box at 3,
			// which the tests use.
			Controls.AddRange(new Control[] { new Label { Text = "Пользователь", Top = 13 }, m_userName, new Label { Text = "Пароль", Top = 43 }, m_password, login });
		}

		public string UserName => m_userName.Text;

		public string Password => m_password.Text;
	}
}
