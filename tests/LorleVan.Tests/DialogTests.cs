/*
 * Drives the add-in's forms directly: the sign-in button of LoginForm, its Keep signed in box and
 * the About box's product labels. These forms work on static settings (the CRM address,
 * LoginForm.keepsignedin, the product name), so each test resets them in a finally block for the
 * tests that follow.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using AlbeVik;
using Xunit;

namespace LorleVan.Tests
{
    public class DialogTests
    {
        [Fact]
        public void SignInAsksForADeviceCodeAndGivesTheFormBackWhenNoBrowserOpens()
        {
            Host.Start();
            Forms.LoginForm form = new Forms.LoginForm();
            form.Show();
            try
            {
                // The click disables the button at once and sign-in carries on without blocking;
                // the loop pumps Windows messages with DoEvents for up to 30 seconds until the
                // form enables the button again.
                form.ButtonSignIn.PerformClick();
                Assert.False(form.ButtonSignIn.Enabled);
                Stopwatch wait = Stopwatch.StartNew();
                while (!form.ButtonSignIn.Enabled && wait.Elapsed < TimeSpan.FromSeconds(30))
                    Application.DoEvents();

                // The device code was granted, so the flow went on to open the browser.
                Assert.True(form.ButtonSignIn.Enabled);
                Assert.False(form.IsDisposed);
                // No browser can be started here, so the start throws a Win32Exception, which the
                // form logs as Error in sign-in while the form stays open.
                Assert.Contains("Error in sign-in", Host.Log());
                Assert.Contains("Win32Exception", Host.Log());
            }
            finally
            {
                form.Close();
                // Sets the default CRM address again for later tests.
                AddInLoader.setCrmURL(UrlConstantClass.crmurl);
            }
        }

        [Fact]
        public void KeepSignedInDecidesWhetherTokensReachTheLoginFile()
        {
            Host.Start();
            Forms.LoginForm form = new Forms.LoginForm();
            try
            {
                // With the box ticked, setting the tokens writes them into logindtls of the login
                // file, and the check on -kept shows they are not stored as plain text.
                form.ChkKeepSignedIn.Checked = true;
                CrmLoginHandler.refresh_token = "refresh-kept";
                CrmLoginHandler.access_token = "access-kept";
                XMLDoc login = new XMLDoc();
                login.CreateRLoadXMLDoc("", AppFolderConstants.EvdezaLogin);
                string stored = login.GetNode("//logindtls").OuterXml;
                Assert.NotEmpty(login.GetValue("//logindtls/refreshtoken"));
                Assert.NotEmpty(login.GetValue("//logindtls/accesstoken"));
                Assert.DoesNotContain("-kept", stored);

                // Unticked, new values stay in memory only: the file's logindtls is unchanged and
                // access_token reads back the new value.
                form.ChkKeepSignedIn.Checked = false;
                CrmLoginHandler.refresh_token = "refresh-memory";
                CrmLoginHandler.access_token = "access-memory";
                login.CreateRLoadXMLDoc("", AppFolderConstants.EvdezaLogin);
                Assert.Equal(stored, login.GetNode("//logindtls").OuterXml);
                Assert.Equal("access-memory", CrmLoginHandler.access_token);
            }
            finally
            {
                form.Dispose();
                // keepsignedin is static and outlives the form, so it is set to true for the tests
                // after this one.
                Forms.LoginForm.keepsignedin = true;
            }
        }

        [Fact]
        public void AboutShowsTheProductNameOrTheDefault()
        {
            Host.Start();
            try
            {
                AddInLoader.setProductName("Acme CRM", "Acme");
                Assert.Equal("Acme CRM", new Forms.AboutPlugin().LblProduct.Text);

                // Empty names fall back to Evdeza CRM and Evdeza.
                AddInLoader.setProductName("", "");
                Forms.AboutPlugin about = new Forms.AboutPlugin();
                Assert.Equal("Evdeza CRM", about.LblProduct.Text);
                Assert.Equal("Evdeza", about.LblCompany.Text);
            }
            finally
            {
                AddInLoader.setProductName("", "");
            }
        }
    }
}
