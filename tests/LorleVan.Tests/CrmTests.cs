/*
 * Runs the add-in against the local CRM server through Host, which starts Word, signs in and
 * collects the dialog texts an action shows. The tests cover template upload and download, the
 * token life cycle from sign-in through refresh to sign-out, and what a refused licence does to a
 * stored login. They share static state such as AddInLoader.Modules, the last selected module and
 * CrmLoginHandler's tokens, so each test calls Host.Start first and then sets what it needs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using AlbeVik;
using Xunit;

namespace LorleVan.Tests
{
    public class CrmTests
    {
        [Fact]
        public void TemplatesUploadOnceEachUpToTheLimitAndDownloadAgain()
        {
            Host.Start().ActiveDocument.Content.Text = "Dear { MERGEFIELD Last_Name }";
            Host.SignIn();
            AddInLoader.Modules = new EvdezaCRMHandler().getModules();
            AddInLoader.setLastSelectedModule("Contacts");

            // Upload stores the document's text under name plus extension, here Letter.docx, and
            // the next line shows it leaves no copy in the template folder.
            Assert.True(AddInLoader.UploadTemplate("Letter", ".docx", "first"));
            Assert.Empty(Directory.GetFiles(AppFolderConstants.TemplateFolder));
            // A second Letter.docx in the same module is refused: the server answers
            // crm.mailmerge.file.exists and the user sees MsgBox_FileNameExist.
            Assert.Contains(Properties.Resources.MsgBox_FileNameExist, Assert.Single(Host.Dialogs(() => Assert.False(AddInLoader.UploadTemplate("Letter", ".docx", "again")))));
            // Letter2 to Letter5 bring the module to five templates, the server's limit, so
            // Letter6 gets crm.mailmerge.total.exceed and the MsgBox_FileExceeds dialog.
            for (int i = 2; i <= 5; i++)
                Assert.True(AddInLoader.UploadTemplate("Letter" + i, ".doc", ""));
            Assert.Contains(Properties.Resources.MsgBox_FileExceeds, Assert.Single(Host.Dialogs(() => Assert.False(AddInLoader.UploadTemplate("Letter6", ".doc", "")))));

            DataTable templates = AddInLoader.LoadTemplateListBox("Contacts");
            Assert.Equal(5, templates.Rows.Count);
            DataRow letter = templates.Select("TemplateName = 'Letter.docx'").Single();
            // The download is saved in the template folder with the run's random number before the
            // extension, for example Letter482915.docx when RandomNumber is 482915.
            AddInLoader.downloadTemplate(letter["TemplateID"].ToString(), "Letter.docx");
            string saved = Directory.GetFiles(AppFolderConstants.TemplateFolder).Single();
            // Backslashes become slashes so GetFileName also splits a Windows-style path on a
            // system whose separator is the slash.
            Assert.Equal("Letter" + AddInLoader.RandomNumber + ".docx", Path.GetFileName(saved.Replace('\\', '/')));
            Assert.Equal("Dear { MERGEFIELD Last_Name }", File.ReadAllText(saved));
        }

        [Fact]
        public void SignInTokensRefreshAndAreRevokedOnSignOut()
        {
            Host.Start();
            string reply = Host.SignIn();
            EvdezaCRMHandler crm = new EvdezaCRMHandler();
            // loginToCRM takes the reply of Host.SignIn; afterwards the user name matches the
            // email the server reports for the current user.
            Assert.True(crm.loginToCRM(reply));
            Assert.Equal("demo.user@example.com", EvdezaCRMHandler.EvdezaUserName);

            // An access token older than an hour is refreshed through the accounts server.
            string old = CrmLoginHandler.access_token;
            XMLDoc login = new XMLDoc();
            login.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
            // The time is milliseconds since DateTime.MinValue; subtracting 3,700,000 ms dates the
            // login about 61.7 minutes back, past one hour (3,600,000 ms), so reading access_token
            // next gives a refreshed token.
            login.AddChild("//logindtls", "time", ((DateTime.Now - DateTime.MinValue).TotalMilliseconds - 3700000).ToString());
            login.Savefile();
            Assert.NotEqual(old, CrmLoginHandler.access_token);
            Assert.NotEmpty(crm.getModules());

            // The licence is refused, so neither sign-in nor the stored sign-in gets through.
            Assert.False(AddInLoader.signIntoCRM(reply));
            Assert.False(CrmLoginHandler.CheckSignin());

            // DisableLogIn puts the ribbon in its signed-in state and the pane is shown, so the
            // sign-out click has something to undo; Host.Dialogs catches the dialogs sign-out
            // shows.
            WordRibbon.DisableLogIn();
            ThisAddIn.myCustomTaskPane.Visible = true;
            string refresh = CrmLoginHandler.refresh_token;
            Host.Dialogs(() => Globals.Ribbons.WordRibbon.SignOut.ToolStripItem.PerformClick());

            Assert.False(ThisAddIn.myCustomTaskPane.Visible);
            Assert.True(Globals.Ribbons.WordRibbon.SignIn.Enabled);
            Assert.False(Globals.Ribbons.WordRibbon.Create.Enabled);
            login.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
            Assert.Null(login.GetNode("//logindtls"));
            // Sign-out revoked the refresh token at the server, so a refresh with it now gets
            // invalid_code.
            string refused = crm.urlAccess(UrlConstantClass.https + AppFolderConstants.AccountUrl + "oauth/v2/token?", "grant_type=refresh_token&refresh_token=" + refresh);
            Assert.Equal("invalid_code", crm.getJSonValue(refused, "error"));
            Assert.Empty(CrmLoginHandler.access_token);

            // A refresh the accounts server refuses gives no token and keeps the old time, so the
            // next call tries again.
            CrmLoginHandler.refresh_token = refresh;
            CrmLoginHandler.access_token = old;
            login.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
            string expired = ((DateTime.Now - DateTime.MinValue).TotalMilliseconds - 3700000).ToString();
            login.AddChild("//logindtls", "time", expired);
            login.Savefile();
            // Reading access_token tries the refresh, which the server refuses because the token
            // was revoked.
            Assert.Empty(CrmLoginHandler.access_token);
            login.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
            Assert.Equal(expired, login.GetValue("//logindtls/time"));
        }

        [Fact]
        public void StoredLoginIsRemovedWhenTheLicenceIsRefused()
        {
            Host.Start();
            Host.SignIn();
            // A login saved earlier: an encrypted token and user id under logindtls in the
            // add-in's config file.
            AddInLoader.AppConf.AddChild("zohocrm", "logindtls");
            AddInLoader.AppConf.AddChild("//logindtls", "authtoken", Crypt.Encrypt("stored-token", "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256));
            AddInLoader.AppConf.AddChild("//logindtls", "uid", Crypt.Encrypt("demo.user@example.com", "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256));
            AddInLoader.AppConf.Savefile();

            // The server always answers licensed false, so checkSignedIn shows MsgBox_CantLogin
            // once and removes logindtls, as reloading the file from disk confirms.
            string refusal = Assert.Single(Host.Dialogs(() => Assert.False(AddInLoader.checkSignedIn())));
            Assert.Contains(string.Format(Properties.Resources.MsgBox_CantLogin, UrlConstantClass.productName), refusal);
            XMLDoc conf = new XMLDoc();
            conf.CreateRLoadXMLDoc("", AppFolderConstants.AppConf);
            Assert.Null(conf.GetNode("//logindtls"));

            // With nothing stored any more, a second check fails without any dialog.
            Assert.Empty(Host.Dialogs(() => Assert.False(AddInLoader.checkSignedIn())));
        }
    }
}
