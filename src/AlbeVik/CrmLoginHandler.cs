/*
 * Signs the user in to the CRM through an OAuth device flow and keeps the tokens it gets.
 * initiateLogin asks the account server for a device code and user code, opens the browser on the
 * approval page with the Base64 user code, and then GetToken polls for tokens and hands the reply
 * to LoginSuccess. Tokens are cached in static fields. When LoginForm.keepsignedin is set they are
 * also written encrypted to the login XML file, with a millisecond timestamp. The access_token
 * getter reuses a token younger than an hour and otherwise trades the refresh token for a new one,
 * while LogoutFromCrm revokes the token and clears everything.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using LorleVan;
using LorleVan.Forms;

namespace AlbeVik
{
    /// <summary>
    /// All token state is static and shared by every instance; only form and callback belong to the
    /// instance that started the login.
    /// </summary>
    class CrmLoginHandler
    {
        /// <summary>
        /// Replaced by the constructor and by LogoutFromCrm, so initiateLogin uses whichever
        /// instance was set last.
        /// </summary>
        static EvdezaCRMHandler crmHandler;
        LoginForm form;


        /// <summary>
        /// RefreshAccessToken uses this handler, which is created statically, so refreshes from the
        /// static getters do not need the constructor to have run.
        /// </summary>
        static EvdezaCRMHandler evdezaHandler = new EvdezaCRMHandler();

        /// <summary>
        /// Empty string means not loaded yet; both getters reload from file or refresh when they
        /// see it.
        /// </summary>
        static string Refresh_token = "";
        static string Access_token = "";
        static string Client_id = "CLIENT_ID_PLACEHOLDER";
        static string Client_secret = "CLIENT_SECRET_PLACEHOLDER";
        static string Scope = "EvdezaCRM.CRMMerge.UPDATE,EvdezaCRM.Modules.ALL,EvdezaCRM.settings.all";
        static string Grant_type_refresh_token = "refresh_token";
        static string Grant_type_device_request = "device_request";
        static string Grant_type_device_token = "device_token";
        /// <summary>
        /// Milliseconds since DateTime.MinValue when the access token was obtained; it is read from
        /// the file only when keepsignedin is set and otherwise lives only here.
        /// </summary>
        static string time = "";
        /// <summary>
        /// One document shared by every static member; each of them reloads the login file before
        /// reading or writing it, so it sees what the others saved.
        /// </summary>
        static XMLDoc evdezaLogin = new XMLDoc();


        Action callback;
        public CrmLoginHandler()
        {
            crmHandler = new EvdezaCRMHandler();
            // Loads the login file into the shared document before any token is read.
            evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);

        }

        public static String refresh_token
        {
            get
            {
                // The file is read only while the cache is empty, so after LogoutFromCrm clears
                // the field the next read goes back to disk.
                if (Refresh_token == "")
                {
                    evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
                    Refresh_token = evdezaLogin.GetNode("//logindtls")["refreshtoken"].InnerText;
                    // The stored value was encrypted by SaveRefreshToken with the same parameters;
                    // a null result is logged but still cached and returned.
                    Refresh_token = Crypt.Decrypt(Refresh_token, "CRYPT_PASSPHRASE_PLACEHOLDER", "CRYPT_SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256);
                    if (Refresh_token == null)
                    {
                        AppFolderConstants.WriteLog("Error in reading Refresh token from file");
                    }
                }
                return Refresh_token;
            }
            set
            {
                // The field is set first because SaveRefreshToken encrypts the field, not the
                // value; the file is written only when keepsignedin is set.
                Refresh_token = value;
                SaveRefreshToken();
            }
        }

        public static String access_token
        {
            get
            {
                try
                {
                    evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
                    // Without keepsignedin no time is stored in the file, so the in-memory value
                    // set by GetToken or SaveAccessToken is used.
                    if (LoginForm.keepsignedin)
                    {
                        time = evdezaLogin.GetNode("//logindtls")["time"].InnerText;
                    }
                    double d = (DateTime.Now - DateTime.MinValue).TotalMilliseconds;
                    // An empty or malformed time makes Double.Parse throw; the catch below then
                    // returns whatever token is cached.
                    double t = Double.Parse(time);

                    // 3600000 ms is one hour. Example: with a saved t, a current d = t + 3000000
                    // (50 minutes) keeps the cached token, while d = t + 3700000 takes the refresh
                    // branch.
                    if (d - t < 3600000.00)
                    {
                        // Decrypts from the file only when nothing is cached, so a token obtained
                        // in this session is reused without reading disk.
                        if (Access_token == "")
                            Access_token = Crypt.Decrypt(evdezaLogin.GetNode("//logindtls")["accesstoken"].InnerText, "CRYPT_PASSPHRASE_PLACEHOLDER", "CRYPT_SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256);
                    }
                    else
                    {
                        // Cleared first, so a refresh that throws is logged below and no expired token is returned.
                        Access_token = "";
                        Access_token = RefreshAccessToken();
                        // An empty result from a failed refresh is not saved, so the timestamp
                        // stays old and the next read tries again.
                        if (Access_token != "")
                            SaveAccessToken();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged only when there is no token to return.
                    if (Access_token == "")
                        AppFolderConstants.WriteError("access_token", ex);
                }

                return Access_token;
            }
            set
            {
                // Saving also stamps the current time, which restarts the one-hour window.
                Access_token = value;
                SaveAccessToken();
            }

        }

        public bool initiateLogin(LoginForm Lform, Action callback)
        {
            XMLDoc appConf = new XMLDoc();
            appConf.CreateRLoadXMLDoc("zohologin", AppFolderConstants.AppConf);
            // Unless the configured account URL is the local one, both URLs are reset to their
            // defaults and saved, which undoes regional URLs chosen on an earlier login; for the
            // local URL the local client credentials are used instead.
            if (appConf.GetNode("//iamurl").InnerText != "accounts.localzoho.com/")
            {
                appConf.DeleteNode("//iamurl");
                appConf.AddChild("", "iamurl", "accounts.evdeza.com/", false);
                appConf.DeleteNode("//crmurl");
                appConf.AddChild("", "crmurl", "zohoapis.com/crm/", false);
                appConf.Savefile();
            }
            else
            {
                Client_id = "LOCAL_CLIENT_ID_PLACEHOLDER";
                Client_secret = "LOCAL_CLIENT_SECRET_PLACEHOLDER";
            }
            // Reloads AccountUrl and EvdezaCRMUrl from the config, and the request below is built
            // from them.
            AppFolderConstants.LoadURL(appConf);
            form = Lform;

            #region devicerequest
            var url = new System.Text.StringBuilder(UrlConstantClass.https + AppFolderConstants.AccountUrl);
            url.Append("oauth/v3/device/code?");
            System.Text.StringBuilder param = new System.Text.StringBuilder();
            param.Append("scope=" + Scope);
            param.Append("&client_id=" + Client_id);
            param.Append("&grant_type=" + Grant_type_device_request);
            param.Append("&access_type=offline");
            // An empty user_code covers both a failed request and an error reply.
            String response = crmHandler.urlAccess(url.ToString(), param.ToString(), null, null);
            String usercode = crmHandler.getJSonValue(response, "user_code");
            if (usercode != "")
            {

                String devicecode = crmHandler.getJSonValue(response, "device_code");
                String usercode64 = EvdezaCRMHandler.Base64Encode(usercode);
                // Opens the default browser on the page where the user approves the device, with
                // the user code Base64-encoded in the query.
                System.Diagnostics.Process.Start(UrlConstantClass.https + AppFolderConstants.AccountUrl + "oauth/v3/device/setCode?closebrswr=true&devcode=" + usercode64);
                // Stored before polling because GetToken and LoginSuccess invoke this field, not
                // the parameter.
                this.callback = callback;
                // The polling loop runs inside this call, so initiateLogin returns only after it
                // ends.
                GetToken(devicecode);
            }
            else
            {
               
                 // The callback runs before the dialog, and choosing Retry opens a fresh LoginForm
                 // modally.
                 callback.Invoke();
                if (MessageBox.Show("Unable to contact the server. Please ty again.", "ZOHOCRM", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Retry)
                {
                    new LoginForm() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
                }
            }
            #endregion
            // Always false, so outcomes reach the caller only through the callback.
            return false;
        }

        /// <summary>
        /// Polls the token endpoint up to 10 times, waiting 10 seconds before each try, about 100
        /// seconds in all. A refresh_token in the reply means success. An other_dc error moves the
        /// login to a regional server and polling goes on. An access_denied error stops it, and any
        /// other reply just waits for the next round.
        /// </summary>
        void GetToken(String device_code)
        {
            var url = new System.Text.StringBuilder(UrlConstantClass.https + AppFolderConstants.AccountUrl);
            url.Append("oauth/v3/device/token?");
            System.Text.StringBuilder param = new System.Text.StringBuilder();
            param.Append("scope=" + Scope);
            param.Append("&client_id=" + Client_id);
            param.Append("&client_secret=" + Client_secret);
            param.Append("&grant_type=" + Grant_type_device_token);
            param.Append("&code=" + device_code);
            EvdezaCRMHandler evdezaCRMHandler = new EvdezaCRMHandler();
            int i;
            for (i = 0; i < 10; i++)
            {
                // The wait comes before the first request, giving the user time to approve in the
                // browser.
                Thread.Sleep(10000);

                String response = evdezaCRMHandler.urlAccess(url.ToString(), param.ToString(), null, null);
                String newRefreshToken = evdezaCRMHandler.getJSonValue(response, "refresh_token");

                if (newRefreshToken != "")
                {
                    // Set before access_token because SaveRefreshToken creates the logindtls node
                    // that SaveAccessToken adds its children under.
                    refresh_token = newRefreshToken;
                    access_token = evdezaCRMHandler.getJSonValue(response, "access_token");
                    // Set here as well so the in-memory timestamp is current whether or not
                    // keepsignedin is set.
                    time = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString();
                    // LoginSuccess gets the full token response and runs through the form's
                    // Executeui.
                    form.Executeui(() =>
                    {
                        //login success
                        LoginSuccess(response);
                    });
                    // Leaving early keeps i below 10, so the timeout message is not shown.
                    break;
                   
                }
                else
                {
                    // The user's account is on another regional server. Its user_location picks
                    // the URLs, and an unlisted location keeps the current ones.
                    if (evdezaCRMHandler.getJSonValue(response, "error").Equals("other_dc"))
                    {
                        //set the URL to user's region url..
                        AppFolderConstants.WriteLog("Other DC detected," + evdezaCRMHandler.getJSonValue(response, "user_location"));
                        XMLDoc appConf = new XMLDoc();
                        String accountUrl = AppFolderConstants.AccountUrl;
                        String crmUrl = AppFolderConstants.EvdezaCRMUrl;
                        if (evdezaCRMHandler.getJSonValue(response, "user_location").Equals("eu"))

                        {
                            crmUrl = "zohoapis.eu/crm/";
                            accountUrl = "accounts.evdeza.eu/";
                        }
                        else if (evdezaCRMHandler.getJSonValue(response, "user_location").Equals("in"))
                        {
                            crmUrl = "zohoapis.in/crm/";
                            accountUrl = "accounts.evdeza.in/";
                        }
                        else if (evdezaCRMHandler.getJSonValue(response, "user_location").Equals("au"))
                        {
                            crmUrl = "zohoapis.com.au/crm/";
                            accountUrl = "accounts.evdeza.com.au/";
                        }
                        // The new URLs are saved to the config and reloaded, so later requests use
                        // them too.
                        appConf.CreateRLoadXMLDoc("zohologin", AppFolderConstants.AppConf);
                        appConf.DeleteNode("//iamurl");
                        appConf.AddChild("", "iamurl", accountUrl, false);
                        appConf.DeleteNode("//crmurl");
                        appConf.AddChild("", "crmurl", crmUrl, false);
                        appConf.Savefile();
                        AppFolderConstants.LoadURL(appConf);
                        // The URL and parameters are rebuilt because they came from the old
                        // AccountUrl; this round still counts toward the 10 tries.
                        url = new System.Text.StringBuilder(UrlConstantClass.https + AppFolderConstants.AccountUrl);
                        url.Append("oauth/v3/device/token?");
                        param = new System.Text.StringBuilder();
                        param.Append("scope=" + Scope);
                        param.Append("&client_id=" + Client_id);
                        param.Append("&client_secret=" + Client_secret);
                        param.Append("&grant_type=" + Grant_type_device_token);
                        param.Append("&code=" + device_code);
                    }
                    else if (evdezaCRMHandler.getJSonValue(response, "error").Equals("access_denied"))
                    {
                       
                        // As with a failed device request, the callback runs first and Retry opens
                        // a new LoginForm.
                        callback.Invoke();
                        if (MessageBox.Show("Access denied.Try again.", "ZOHOCRM", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Retry)
                        {
                            new LoginForm() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
                        }
                        // Breaking keeps i below 10, so only the denial message appears.
                        break;
                    }
                    else
                    {
                        AppFolderConstants.WriteLog("waiting for 10 sec");
                    }
                }
            }
            // Reached only when all 10 tries ended with neither a token nor a denial.
            if (i == 10)
            {
                callback.Invoke();
                if (MessageBox.Show("Session timeout, Try again.", "ZOHOCRM", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Retry)
                {
                    new LoginForm() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
                }
            }

        }
        /// <summary>
        /// Passes the raw token response to AddInLoader.signIntoCRM and reports the outcome; the
        /// callback runs on both paths after the message box closes.
        /// </summary>
        void LoginSuccess(String result)
        {
            AppFolderConstants.WriteLog("LoginButton_Click");

            if (!AddInLoader.signIntoCRM(result))
            {
              
                if (MessageBox.Show("Login Failed.", "ZOHOCRM", MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Retry)
                {
                    new LoginForm() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
                }
            }
            else
            {
             

                MessageBox.Show("You've successfully logged in to Evdeza CRM account.", "ZOHOCRM", MessageBoxButtons.OK);
            }
            callback.Invoke();
        }
        /// <summary>
        /// Without keepsignedin nothing is written, so the refresh token then lives only in memory.
        /// Otherwise it adds a logindtls node with the encrypted refresh token under it, and
        /// failures are logged rather than thrown.
        /// </summary>
        private static void SaveRefreshToken()
        {
            if (LoginForm.keepsignedin)
            {
                try
                {
                    evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
                    evdezaLogin.AddChild("", "logindtls", "", false);
                    String encryptedAccessTkn = Crypt.Encrypt(Refresh_token, "CRYPT_PASSPHRASE_PLACEHOLDER", "CRYPT_SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256);
                    evdezaLogin.AddChild("//logindtls", "refreshtoken", encryptedAccessTkn, true);
                    evdezaLogin.Savefile();
                    AppFolderConstants.WriteLog("adding refresh token ");

                }
                catch (Exception ex)
                {

                    AppFolderConstants.WriteError("Error in SaveRefreshToken", ex);
                }
            }
        }

        /// <summary>
        /// Trades the refresh token for a new access token and returns the reply's access_token
        /// value, which is empty when the reply has none. Reading refresh_token here may load it
        /// from the file first.
        /// </summary>
        private static String RefreshAccessToken()
        {
            var url = new System.Text.StringBuilder(UrlConstantClass.https + AppFolderConstants.AccountUrl);
            url.Append("oauth/v2/token?");
            System.Text.StringBuilder param = new System.Text.StringBuilder();
            param.Append("refresh_token=" + refresh_token);
            param.Append("&client_id=" + Client_id);
            param.Append("&client_secret=" + Client_secret);
            param.Append("&grant_type=" + Grant_type_refresh_token);
            String response = evdezaHandler.urlAccess(url.ToString(), param.ToString());
            return evdezaHandler.getJSonValue(response, "access_token");
        }
        /// <summary>
        /// With keepsignedin it stores the encrypted access token and its timestamp under
        /// logindtls, and the file is saved even if adding them throws. Without it, only the
        /// in-memory time is stamped.
        /// </summary>
        public static void SaveAccessToken()
        {
            if (LoginForm.keepsignedin)
            {
                try
                {
                    evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
                    String TimeString = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString();
                    String encryptedAccessTkn = Crypt.Encrypt(Access_token, "CRYPT_PASSPHRASE_PLACEHOLDER", "CRYPT_SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256);
                    evdezaLogin.AddChild("//logindtls", "accesstoken", encryptedAccessTkn, true);
                    AppFolderConstants.WriteLog("time:" + TimeString);
                    evdezaLogin.AddChild("//logindtls", "time", TimeString, true);
                    AppFolderConstants.WriteLog("Zohoconf: Adding Accesstoken");
                }
                catch (Exception ex)
                {
                    AppFolderConstants.WriteError("Error in AddLoginDtls", ex);
                }
                evdezaLogin.Savefile();
            }
            else
            {
                time = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString();
            }
        }
        /// <summary>
        /// Revokes the refresh token at the account server, removes the stored login details and
        /// clears the caches; the server reply is not checked, so it always returns true.
        /// </summary>
        public static bool LogoutFromCrm()
        {
            System.Text.StringBuilder url = new System.Text.StringBuilder(UrlConstantClass.https + AppFolderConstants.AccountUrl);
            System.Text.StringBuilder param = new System.Text.StringBuilder();
            url.Append("oauth/v2/token/revoke?");
            crmHandler = new EvdezaCRMHandler();
            // Read before the caches are cleared below, since the getter may still need to load it
            // from the file.
            param.Append("token=" + refresh_token);
            crmHandler.urlAccess(url.ToString(), param.ToString());
            evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
            evdezaLogin.DeleteNode("//logindtls");
            evdezaLogin.Savefile();
            Refresh_token = Access_token = time = "";
            return true;

        }
        /// <summary>
        /// Signed in means a usable access token, whose getter may refresh it, plus a passing
        /// license check; any exception counts as not signed in.
        /// </summary>
        public static Boolean CheckSignin()
        {
            try
            {
                evdezaLogin.CreateRLoadXMLDoc("zohologin", AppFolderConstants.EvdezaLogin);
                if (access_token != "" && new EvdezaCRMHandler().bLicenseCheck())
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
