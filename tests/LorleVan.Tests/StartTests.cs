/*
 * These xUnit tests start the add-in through Host and check the result. They cover the settings
 * file written on first start, the signed-out ribbon and the rules for pairing the CRM and account
 * URLs. They also check that an installed plugin blocks sign-in and that the log form refuses to
 * send without a problem description.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LorleVan.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWritesDefaultSettingsAndShowsTheRibbonSignedOut()
        {
            // Deleting the settings file forces Start to write it afresh, so the asserted values
            // are the defaults Start itself writes.
            File.Delete(AppFolderConstants.AppConf);
            Host.Start();

            XMLDoc conf = new XMLDoc();
            // Reloading from disk checks what was persisted, not in-memory state.
            conf.CreateRLoadXMLDoc("", AppFolderConstants.AppConf);
            Assert.Equal("crm.evdeza.com/crm/", conf.GetValue("//crmurl"));
            Assert.Equal("accounts.evdeza.com/", conf.GetValue("//iamurl"));
            Assert.Equal("EvdezaCRM", conf.GetValue("//servicename"));
            WordRibbon ribbon = Globals.Ribbons.WordRibbon;
            Assert.Equal("Evdeza CRM", ribbon.Evdeza.Label);
            Assert.Contains("Evdeza CRM", ribbon.group1.Label);
            Assert.True(ribbon.SignIn.Enabled);
            // Signed out, sign-in is the only enabled action.
            Assert.False(ribbon.SignOut.Enabled || ribbon.Create.Enabled || ribbon.Merge.Enabled);
            Assert.False(ThisAddIn.myCustomTaskPane.Visible);
        }

        [Fact]
        public void CrmUrlIsTheAccountUrlUnlessOneIsGivenOrItIsTheDefault()
        {
            Host.Start();
            // With two arguments, the CRM and account URLs are stored separately.
            AddInLoader.setCrmURL("crm.example.eu/crm/", "accounts.example.eu/");
            Assert.Equal("crm.example.eu/crm/", AppFolderConstants.EvdezaCRMUrl);
            Assert.Equal("accounts.example.eu/", AppFolderConstants.AccountUrl);

            // With one non-default argument, the account URL takes the CRM URL's value.
            AddInLoader.setCrmURL("crm.example.in/crm/");
            Assert.Equal("crm.example.in/crm/", AppFolderConstants.AccountUrl);

            // Passing the default CRM URL restores the paired default account URL instead of
            // copying the CRM URL.
            AddInLoader.setCrmURL(UrlConstantClass.crmurl);
            Assert.Equal(UrlConstantClass.crmurl, AppFolderConstants.EvdezaCRMUrl);
            Assert.Equal(UrlConstantClass.iamurl, AppFolderConstants.AccountUrl);
        }

        [Fact]
        public void SignInStopsWhileTheOfficePluginIsInstalled()
        {
            Host.Start("EvdezaCRM Plugin for Microsoft Office");

            // Host.Dialogs records every dialog shown while the click runs. Exactly one, the stop
            // message, must appear.
            var dialogs = Host.Dialogs(() => Globals.Ribbons.WordRibbon.SignIn.ToolStripItem.PerformClick());

            string stop = Assert.Single(dialogs);
            Assert.StartsWith("MessageBoxForm: Evdeza CRM", stop);
            Assert.Contains(Properties.Resources.Uninstall_Error, stop);
        }

        [Fact]
        public void SendLogAsksForADescriptionThenSendsThroughOutlook()
        {
            Host.Start();
            EvdezaCRMHandler.EvdezaUserName = "demo.user@example.com";
            var form = new Forms.SendLog();
            form.Show();

            Assert.Equal("Evdeza CRM Word add-in log from demo.user@example.com", form.TxtSubject.Text);
            Assert.EndsWith("User: demo.user@example.com", form.TxtMessage.Text);
            form.ButtonSend.PerformClick();
            // errorProvider1 is private, so it is read by reflection, and renaming that field
            // breaks this test.
            var errors = (ErrorProvider)typeof(Forms.SendLog).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal(Properties.Resources.Log_DesProbError, errors.GetError(form.TxtProblem));
            Assert.False(form.IsDisposed);
            // With an empty problem description the form stays open and no send is attempted.
            Assert.DoesNotContain("Error while sending logs", Host.Log());

            form.TxtProblem.Text = "merge fails";
            form.ButtonSend.PerformClick();

            Assert.True(form.IsDisposed);
            // The form closes even though sending fails, and the failure is logged.
            Assert.Contains("Error while sending logs", Host.Log());

            // With no user name known, the login name typed into the opened box is sent.
            EvdezaCRMHandler.EvdezaUserName = "";
            form = new Forms.SendLog();
            form.Show();
            // The login box is enabled because no user name is known.
            Assert.True(form.TxtLoginID.Enabled);
            form.TxtLoginID.Text = "typed.user@example.com";
            form.TxtProblem.Text = "merge fails";
            form.ButtonSend.PerformClick();
            // Subject and message are rebuilt from the typed login when Send is clicked.
            Assert.Equal("Evdeza CRM Word add-in log from typed.user@example.com", form.TxtSubject.Text);
            Assert.EndsWith("User: typed.user@example.com", form.TxtMessage.Text);
        }
    }
}
