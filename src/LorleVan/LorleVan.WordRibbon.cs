/*
 * Builds the add-in's Word ribbon: it sets localized labels and images, then puts the buttons into
 * a signed-in or signed-out state based on the stored login. ribbonLoad is public and is not
 * called from the Load handler, which is empty. Buttons either open modal forms centred on screen,
 * start the help address, or show the shared custom task pane in create or merge mode. EnableLogIn
 * and DisableLogIn are static and work through Globals.Ribbons, so other classes can switch the
 * button state, and they need the ribbon to exist already.
 */
namespace LorleVan {
    
    
    public partial class WordRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase {
        
        public WordRibbon() : base(Globals.Factory.GetRibbonFactory()) {
            InitializeComponent();
        }
        
        private void WordRibbon_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e) {
        }
        
        /// <summary>
        /// Labels and images are set first, then the sign-in check sets which buttons are enabled
        /// and may open the task pane.
        /// </summary>
        public void ribbonLoad() {
            setText();
            logincheck();
        }
        
        private void setText() {
            Evdeza.Label = string.Format(Properties.Resources.Menu_EvdezaCRM, UrlConstantClass.productName);
            this.SignIn.Label = Properties.Resources.Menu_signin;
            this.SignOut.Label = Properties.Resources.Menu_signout;
            this.SendLog.Label = Properties.Resources.Menu_sendlog;
            this.Help.Label = Properties.Resources.Menu_help;
            this.About.Label = Properties.Resources.Menu_about;
            this.Create.Label = Properties.Resources.Menu_Create;
            this.Merge.Label = Properties.Resources.Menu_Merge;
            this.SignIn.Image = Properties.Resources.SignIn;
            this.SignOut.Image = Properties.Resources.Signout;
            this.SendLog.Image = Properties.Resources.Send_log_file;
            this.Help.Image = Properties.Resources.Help;
            this.About.Image = Properties.Resources.About1;
            // The group captions are dots around runs of spaces rather than empty text. group1
            // also carries the product title, formatted the same way as the Evdeza label.
            group1.Label = ".       " + string.Format(Properties.Resources.Menu_EvdezaCRM, UrlConstantClass.productName) + "       .";
            group2.Label = ".                             .";
            group3.Label = ".                             .";
        }
        
        private void SignIn_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            // When a matching add-in is installed, sign-in is blocked with a stop message and the
            // login form never opens.
            if (IsOfficePluginExist()) {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.Uninstall_Error, string.Format(Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
            else {
                var window = new Forms.LoginForm();
                window.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                window.ShowDialog();
            }
        }
        
        private bool IsOfficePluginExist() {
            // Walks every COM add-in loaded in Word and returns on the first whose Description
            // equals the fixed string exactly, case included.
            foreach (Microsoft.Office.Core.COMAddIn addin in WordHandler.WordApplication.COMAddIns) {
                if ((addin.Description.Equals("EvdezaCRM Plugin for Microsoft Office"))) {
                    return true;
                }
            }
            return false;
        }
        
        private void SignOut_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            // A message appears only when signOutCRM returns true. On false the user sees nothing
            // here, and this handler does not change button states itself.
            if (AddInLoader.signOutCRM()) {
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resources.MsgBox_Loggedout, UrlConstantClass.productName), string.Format(Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
        
        private void SendLog_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            var window = new Forms.SendLog();
            window.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            window.ShowDialog();
        }
        
        private void Help_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            // Process.Start with an address opens it in the system's default handler.
            System.Diagnostics.Process.Start(UrlConstantClass.Url_Help);
        }
        
        private void About_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            var window = new Forms.AboutPlugin();
            window.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            window.ShowDialog();
        }
        
        private void Create_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            // The pane is made visible before its user control is switched to create mode.
            // Merge_Click follows the same order for merge mode.
            ThisAddIn.myCustomTaskPane.Visible = true;
            ThisAddIn.PanelUserControl.setCreateTemplateDefault();
        }
        
        private void Merge_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e) {
            ThisAddIn.myCustomTaskPane.Visible = true;
            ThisAddIn.PanelUserControl.setMergeTemplateDefault();
        }
        
        private void logincheck() {
            // When signed in, the buttons switch to the signed-in state before the license check.
            // If bLicenseCheck fails, they stay that way, but no modules are loaded and the pane
            // stays hidden.
            if (AlbeVik.CrmLoginHandler.CheckSignin()) {
                DisableLogIn();
                AppFolderConstants.WriteLog("Already Logged In", false);
                var evdezaHandler = new EvdezaCRMHandler();
                if (evdezaHandler.bLicenseCheck()) {
                    AppFolderConstants.WriteLog("User Auto Signed in : " + EvdezaCRMHandler.EvdezaUserName, false);
                    // Modules are stored in a static on AddInLoader, so other code reads them from
                    // there after auto sign-in.
                    AddInLoader.Modules = evdezaHandler.getModules();
                    ThisAddIn.myCustomTaskPane.Visible = true;
                    ThisAddIn.PanelUserControl.setCreateTemplateDefault();
                }
            }
            else {
                EnableLogIn();
                AppFolderConstants.WriteLog("Already Logged Out", false);
            }
        }
        
        /// <summary>
        /// To Enable LogIn Ribbon from separate classes 
        /// To call this, write as "WordRibbon.EnableLogIn();"
        /// </summary>
        public static void EnableLogIn() {
            // SignIn is enabled alone, and SignOut, Create and Merge are disabled. DisableLogIn
            // sets the exact opposite, so the two always leave the buttons in one of two fixed
            // states.
            Globals.Ribbons.WordRibbon.SignIn.Enabled = true;
            Globals.Ribbons.WordRibbon.SignOut.Enabled = false;
            Globals.Ribbons.WordRibbon.Create.Enabled = false;
            Globals.Ribbons.WordRibbon.Merge.Enabled = false;
        }
        
        /// <summary>
        /// To Disable LogIn Ribbon from separate classes 
        /// To call this, write as "WordRibbon.DisableLogIn();"
        /// </summary>
        public static void DisableLogIn() {
            Globals.Ribbons.WordRibbon.SignIn.Enabled = false;
            Globals.Ribbons.WordRibbon.SignOut.Enabled = true;
            Globals.Ribbons.WordRibbon.Create.Enabled = true;
            Globals.Ribbons.WordRibbon.Merge.Enabled = true;
        }
        
        protected override void Dispose(bool disposing) {
            // components can be null when the designer added none, so it is disposed only when
            // present and only on an explicit dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
