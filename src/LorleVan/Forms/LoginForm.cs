using System;
using System.Threading;
using System.Windows.Forms;
using AlbeVik;

namespace LorleVan.Forms
{
    public partial class LoginForm : Form
    {
        // Whether CrmLoginHandler stores the tokens in the login file.
        public static bool keepsignedin = true;

        public LoginForm()
        {
            InitializeComponent();
            setText();
        }

        private void setText()
        {
            Text = string.Format(Properties.Resources.Login_Title, UrlConstantClass.productName);

            Icon = Properties.Resources.favicon;

            LblInfo.Text = string.Format(Properties.Resources.Login_Info, UrlConstantClass.productName);
            ChkKeepSignedIn.Text = Properties.Resources.Login_KeepSignedIn;
            ChkKeepSignedIn.Checked = keepsignedin;
            ButtonSignIn.Text = Properties.Resources.Menu_signin;
            ButtonCancel.Text = Properties.Resources.Common_Cancel;
        }

        /// <summary>
        /// Runs the action on the form's UI thread.
        /// </summary>
        public void Executeui(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        private void ChkKeepSignedIn_CheckedChanged(object sender, EventArgs e)
        {
            keepsignedin = ChkKeepSignedIn.Checked;
        }

        private void ButtonSignIn_Click(object sender, EventArgs e)
        {
            ButtonSignIn.Enabled = false;
            LblInfo.Text = Properties.Resources.Login_Wait;
            // The device-code flow sleeps between its polls, so it runs off the UI thread. It
            // closes this form when it ends, since it opens a new one itself on Retry.
            new Thread(() =>
            {
                try
                {
                    new CrmLoginHandler().initiateLogin(this, () => Executeui(Close));
                }
                catch (Exception exc)
                {
                    AppFolderConstants.WriteError("Error in sign-in", exc);
                    Executeui(() =>
                    {
                        setText();
                        ButtonSignIn.Enabled = true;
                    });
                }
            }) { IsBackground = true }.Start();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
