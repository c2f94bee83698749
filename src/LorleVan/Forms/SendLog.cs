/*
 * Support-log dialog that prefills the subject, login name and message from resource strings and
 * the current user name. It rebuilds the message around the problem text on each edit, requires a
 * non-blank subject and problem, and hands the trimmed subject and message to
 * WordHandler.sendLog_supportTicket before closing.
 */
using System;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    public partial class SendLog : Form
    {
        /// <summary>
        /// setText must run after InitializeComponent, because it writes to the controls that call
        /// creates.
        /// </summary>
        public SendLog()
        {
            InitializeComponent();
            setText();
        }

        /// <summary>
        /// Resource captions replace the fixed English texts set in the designer.
        /// </summary>
        private void setText()
        {
            Text = Properties.Resources.Log_Title;

            Icon = Properties.Resources.favicon;

            LblSubject.Text = Properties.Resources.Log_Subjectlbl;
            LblLoginID.Text = Properties.Resources.Log_NameLbl;
            LblProblem.Text = Properties.Resources.Log_ProblemLbl;
            LblMessage.Text = Properties.Resources.Log_MessageLbl;
            ButtonSend.Text = Properties.Resources.Log_Send;
            ButtonCancel.Text = Properties.Resources.Common_Cancel;
        }

        private void SendLog_Load(object sender, EventArgs e)
        {
            TxtLoginID.Text = EvdezaCRMHandler.EvdezaUserName;

            // An empty user name leaves the login box, which the designer disables, open for
            // typing.
            if (TxtLoginID.Text == "")
            {
                TxtLoginID.Enabled = true;
            }

            // The user name is appended after the formatted subject, so with no user name the
            // subject ends there until Send appends the typed login.
            TxtSubject.Text = String.Format(Properties.Resources.Log_Subject, UrlConstantClass.productName) + EvdezaCRMHandler.EvdezaUserName;

            TxtMessage.Text = Properties.Resources.Log_Msg1 + Properties.Resources.Log_Msg2 + EvdezaCRMHandler.EvdezaUserName;
        }

        private void TxtProblem_TextChanged(object sender, EventArgs e)
        {
            // The whole message is rebuilt on every change, so text "  crash " gives Log_Msg1 +
            // "crash" + Log_Msg2 + user name.
            TxtMessage.Text = Properties.Resources.Log_Msg1 + TxtProblem.Text.Trim() + Properties.Resources.Log_Msg2 + EvdezaCRMHandler.EvdezaUserName;
        }

        private void ButtonSend_Click(object sender, EventArgs e)
        {
            // Validating fires only when focus leaves the problem box, so a box never focused
            // still needs this check.
            if (String.IsNullOrWhiteSpace(TxtProblem.Text))
            {
                TxtProblem.Focus();
                errorProvider1.SetError(TxtProblem, Properties.Resources.Log_DesProbError);
                return;
            }

            // With no known user name, the subject and message end on the login name typed here.
            if (EvdezaCRMHandler.EvdezaUserName == "")
            {
                TxtSubject.Text += TxtLoginID.Text.Trim();
                TxtMessage.Text += TxtLoginID.Text.Trim();
            }

            WordHandler.sendLog_supportTicket(TxtSubject.Text.Trim(), TxtMessage.Text.Trim());

            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Setting e.Cancel keeps focus here until the subject is non-blank; Cancel bypasses this
        /// check.
        /// </summary>
        private void TxtSubject_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TxtSubject.Text.Trim() == "")
            {
                errorProvider1.SetError(TxtSubject, Properties.Resources.Log_SubError);

                e.Cancel = true;
            }
            else
            {
                errorProvider1.SetError(TxtSubject, "");
            }
        }

        /// <summary>
        /// Same rule as the subject check, applied to the problem text.
        /// </summary>
        private void TxtProblem_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TxtProblem.Text.Trim() == "")
            {
                errorProvider1.SetError(TxtProblem, Properties.Resources.Log_DesProbError);

                e.Cancel = true;
            }
            else
            {
                errorProvider1.SetError(TxtProblem, "");
            }
        }
    }
}
