/*
 * Connects Word to a remote CRM service: it keeps the add-in's configuration file, signs the user
 * in and out, and fills WinForms controls with modules, field groups, custom views, records and
 * templates. All state lives in static fields, so the instance constructor must run first. That
 * constructor loads AppConf, creates the WordHandler and builds the empty ModuleFieldsTable that
 * the later static methods read. A typical merge fetches modules at sign-in, fills fields with
 * getModuleFields, optionally downloads a template, and then calls MergeRecords. That call writes
 * a CSV data source beside the template and deletes both afterwards.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using LorleVan.Properties;

namespace LorleVan
{
    class AddInLoader
    {                
        #region "Global Variables"

        /// <summary>
        /// One handler instance is shared by every static method, so login state set through it
        /// carries across sign-in, lookup and upload calls.
        /// </summary>
        private static EvdezaCRMHandler evdezaHandler = new EvdezaCRMHandler();        
        /// <summary>
        /// Created and loaded by the instance constructor; every setter and checkSignedIn
        /// dereferences it without a null check.
        /// </summary>
        public static XMLDoc AppConf;
        private static WordHandler wordHandler;
        /// <summary>
        /// Keys are system module names and values are the names shown to the user, as
        /// UserModuleName_SystemModuleName and LoadModuleCombo rely on. It is null until a sign-in
        /// succeeds.
        /// </summary>
        public static OrderedDictionary Modules;
        /// <summary>
        /// Columns are id, display_name, module and groupname, created in the constructor and
        /// refilled by getModuleFields.
        /// </summary>
        private static DataTable ModuleFieldsTable;
        /// <summary>
        /// Maps custom view names shown in the combo to the value passed to getCustomViewRecord;
        /// filled by LoadSelectRecordPanel.
        /// </summary>
        private static OrderedDictionary CustomViewTable;

        /// <summary>
        /// One-based position of the first record in the grid's current page, moved in steps of 50
        /// by LoadCVRecords_DataGrid.
        /// </summary>
        public static int cvRecordsStartingIndex;
        public static string DataSrcName = "DataSrc";
        /// <summary>
        /// Suffix added to the downloaded template and CSV file names; if it is null, concatenation
        /// treats it as empty.
        /// </summary>
        public static string RandomNumber;
        public static Microsoft.Office.Interop.Word.Application wordApplication;
        /// <summary>
        /// Full path of the last downloaded template, read and deleted by MergeRecords when it
        /// merges from a template.
        /// </summary>
        private static string TempSaveAs;

        #endregion


        #region "Public Methods"

        //to declare class instance
        public AddInLoader() { }

        //constructor to load xml doc
        public AddInLoader(Microsoft.Office.Interop.Word.Application WordApplication)
        {
            // Any failure is only logged, so fields assigned after the failing step stay null for
            // the rest of the session.
            try
            {                
                wordApplication = WordApplication;
                wordHandler = new WordHandler(WordApplication);
                // Create our app folder
                if (!Directory.Exists(AppFolderConstants.AppFolder))
                {
                    Directory.CreateDirectory(AppFolderConstants.AppFolder);
                    // The second argument is true on the first log call in both branches and false
                    // afterwards.
                    AppFolderConstants.WriteLog("AddInLoader Invoked", true);
                    AppFolderConstants.WriteLog("AddInLoader with Word Version " + wordApplication.Version, false);
                    AppFolderConstants.WriteLog("Created AppFolder", false);
                }
                else
                {
                    AppFolderConstants.WriteLog("AddInLoader with Word Version " + wordApplication.Version, true);
                }
                
                //create the connector's conf file if it doesnt exist
                AppConf = new XMLDoc();               
                // The default crmurl, iamurl, servicename and culture nodes are added only when
                // CreateRLoadXMLDoc returns 2. Otherwise the loaded values are kept and merely
                // saved again.
                if (AppConf.CreateRLoadXMLDoc("zohocrm", AppFolderConstants.AppConf) == 2)
                {
                    // When the configured file name contains "PlatForm", the URL nodes are not
                    // written, and only the service name and culture get defaults.
                    if (!UrlConstantClass.appConfFileName.Contains("PlatForm"))
                    {
                        AppConf.AddChild("zohocrm", "crmurl", UrlConstantClass.crmurl);
                        AppConf.AddChild("zohocrm", "iamurl", UrlConstantClass.iamurl);
                    }
                    AppConf.AddChild("zohocrm", "servicename", UrlConstantClass.servicename);
                    AppConf.AddChild("zohocrm", "culture", UrlConstantClass.culture);
                }

                // The file is saved before LoadURL so the URLs are always read from the settings
                // just written.
                AppConf.Savefile();
                //to initialize URl
                AppFolderConstants.LoadURL(AppConf);             

                //intialize module field table
                ModuleFieldsTable = new DataTable();
                // The table is new, so clearing its columns changes nothing; the four columns must
                // match the order used by getModuleFields.
                ModuleFieldsTable.Columns.Clear();
                ModuleFieldsTable.Columns.Add("id");
                ModuleFieldsTable.Columns.Add("display_name");
                ModuleFieldsTable.Columns.Add("module");
                ModuleFieldsTable.Columns.Add("groupname");

            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error while initializing", e);
            }
        }

        #region UrlChanges

        //method to set the productname
        public static void setProductName(string ProductName,string CompanyName)
        {
            // Both nodes are removed first, so an empty argument leaves the setting absent rather
            // than storing an empty value.
            AppConf.DeleteNode("productName");
            AppConf.DeleteNode("companyName");
            if(ProductName!="")
                AppConf.AddChild("zohocrm", "productName", ProductName);
            if (CompanyName != "")
                AppConf.AddChild("zohocrm", "companyName", CompanyName);
            AppConf.Savefile();
            AppFolderConstants.LoadURL(AppConf);
        }
        /// <summary>
        /// For example, if CRMurl does not contain the default crmurl and no Accounturl is given,
        /// iamurl is set to CRMurl itself. If it contains the default, iamurl goes back to the
        /// default iamurl.
        /// </summary>
        public static void setCrmURL(string CRMurl,string Accounturl=null)
        {
            AppConf.AddChild("zohocrm", "crmurl", CRMurl);
            if (Accounturl != null)
                AppConf.AddChild("zohocrm", "iamurl", Accounturl);
            else
            {
                if (!CRMurl.Contains(UrlConstantClass.crmurl))
                    AppConf.AddChild("zohocrm", "iamurl", CRMurl);
                else
                    AppConf.AddChild("zohocrm", "iamurl", UrlConstantClass.iamurl);
            }   
            AppConf.Savefile();
            AppFolderConstants.LoadURL(AppConf);
        }
        #endregion
        /// <summary>
        /// The display name is converted to its system key before comparing. The file is rewritten
        /// only when the key differs from the stored one, which avoids a save on every selection.
        /// </summary>
        public static void setLastSelectedModule(string LastSelectedModule)
        {
            LastSelectedModule = UserModuleName_SystemModuleName(LastSelectedModule);
            //write to the Conf file and save it
            if (!AppFolderConstants.LastSelectedModule.Equals(LastSelectedModule))
            {
                AppConf.AddChild("zohocrm", "LastSelectedModule", LastSelectedModule);
                AppConf.Savefile();
                AppFolderConstants.LoadURL(AppConf);
            }
        }
        /// <summary>
        /// Restores a saved login at startup by decrypting the stored token and user id. If either
        /// decrypts to an empty string, or the license check fails, the logindtls node is deleted
        /// and saved so the next start does not retry.
        /// </summary>
        public static bool checkSignedIn()
        {
            string loginDtls = AppConf.GetValue("//authtoken");
            if (loginDtls == "")
                return false;
            string uName = AppConf.GetValue("//uid");
            EvdezaCRMHandler.evdezaAuthToken = Crypt.Decrypt(loginDtls, "PASSPHRASE_PLACEHOLDER","SALT_PLACEHOLDER","SHA1",3, "IV_PLACEHOLDER16", 256);
            EvdezaCRMHandler.EvdezaUserName = Crypt.Decrypt(uName, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 3, "IV_PLACEHOLDER16", 256);
            if(EvdezaCRMHandler.evdezaAuthToken =="" || EvdezaCRMHandler.EvdezaUserName=="")
            {
                AppConf.DeleteNode("//logindtls");
                AppConf.Savefile();
                MessageBox.Show(string.Format(Resources.MsgBox_CantLogin, UrlConstantClass.productName), string.Format(Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else
            {
                // On success the module list is fetched before the task pane is shown, because the
                // pane's controls read Modules.
                if (evdezaHandler.bLicenseCheck())
                {
                    AppFolderConstants.WriteLog("User Auto Signed in : " + EvdezaCRMHandler.EvdezaUserName, false);
                   
                    Modules = evdezaHandler.getModules();
                    ThisAddIn.myCustomTaskPane.Visible = true;
                    ThisAddIn.PanelUserControl.setCreateTemplateDefault();
                    return true;
                }
                else
                {
                    AppConf.DeleteNode("//logindtls");
                    AppConf.Savefile();
                    MessageBox.Show(string.Format(Resources.MsgBox_CantLogin, UrlConstantClass.productName), string.Format(Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
               
            }
        }

        public static bool signOutCRM()
        {
            // The task pane is hidden only when logout reports success; on failure the UI is left
            // as it was.
            if (evdezaHandler.logoutFromCRM(true))
            {
                ThisAddIn.myCustomTaskPane.Visible = false;                
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Unlike checkSignedIn, a failed login or license check here returns false without
        /// deleting any stored login details.
        /// </summary>
        public static bool signIntoCRM(string result)
        {
            AppFolderConstants.WriteLog("Inside signIntoCRM", false);
            if (evdezaHandler.loginToCRM(result))
            {
                if (evdezaHandler.bLicenseCheck())
                {
                    // The login ribbon control is disabled only after both the login and the
                    // license check succeed.
                    WordRibbon.DisableLogIn();
                    Modules = evdezaHandler.getModules();
                    ThisAddIn.myCustomTaskPane.Visible = true;
                    ThisAddIn.PanelUserControl.setCreateTemplateDefault();
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Adds Modules' display values in dictionary order; if Modules is still null, the
        /// resulting exception is logged and the combo stays empty.
        /// </summary>
        public static void LoadModuleCombo(ComboBox Module_CB)
        {
            try
            {
                Module_CB.Items.Clear();
                foreach (DictionaryEntry singleModule in Modules)
                {
                    Module_CB.Items.Add(singleModule.Value);
                }
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error in LoadModuleCombo", e);
            }
        }

        //to load last selected module if there
        public static void SetModuleSelected(ComboBox Module_Combo)
        {
            // Modules is indexed by system name, so a stored module that the current account no
            // longer has falls back to the first item.
            if (!AppFolderConstants.LastSelectedModule.Equals("") && Modules[AppFolderConstants.LastSelectedModule] != null)
            {
                Module_Combo.SelectedItem = Modules[AppFolderConstants.LastSelectedModule];
                // Processes pending window messages so the change of selection is handled before
                // this method returns.
                System.Windows.Forms.Application.DoEvents();
            }
            else
                Module_Combo.SelectedIndex = 0;
        }

        //method to return system module names from user module names
        public static string UserModuleName_SystemModuleName(string UserModuleName)
        {
            // Linear search over display names; the first match wins. If no value matches, the
            // input is returned unchanged, so an already-system name passes through.
            foreach (DictionaryEntry mod in Modules)
            {
                if(mod.Value.ToString()==UserModuleName)
                {
                    UserModuleName = (string)mod.Key;
                    break;
                }

            }
            return UserModuleName;
        }
        /// <summary>
        /// The combo is filled with the distinct groupname values of ModuleFieldsTable, so
        /// getModuleFields must have run first.
        /// </summary>
        public static void LoadSubModuleCombo(ComboBox SubModule_CB, string SelectedModule)
        {
            try
            {
                AppFolderConstants.WriteLog("SelectedModule:" + SelectedModule, false);
                SubModule_CB.Items.Clear();
                SelectedModule = UserModuleName_SystemModuleName(SelectedModule);
                AppFolderConstants.WriteLog("SelectedModule:" + SelectedModule, false);

                DataView view = new DataView(ModuleFieldsTable);
                DataTable distinctValues = view.ToTable(true, "groupname");
                foreach (DataRow dr in distinctValues.Rows)
                {
                    SubModule_CB.Items.Add(dr["groupname"]);
                }
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error in LoadSubModuleCombo", e);
            }
        }

        /// <summary>
        /// Returns the id and display_name of the fields whose groupname equals the argument.
        /// Single quotes are doubled so a name like O'Neil stays valid in the Select expression,
        /// and null is treated as an empty name.
        /// </summary>
        public static DataTable LoadFieldList(string SelectedModule)
        {
            DataTable newDTable = new DataTable();
            newDTable.Columns.Add("id");
            newDTable.Columns.Add("display_name");
            
            foreach(DataRow dr in ModuleFieldsTable.Select("groupname='" + (SelectedModule ?? "").Replace("'", "''") + "'"))
            {
                newDTable.Rows.Add(dr["id"], dr["display_name"]);
            }
            return newDTable;
        }

        /// <summary>
        /// Saves the active document as a template file, uploads it under Tempname + Extn, and
        /// deletes the local copy. Errors are found by substrings in the response, and only a
        /// response containing "Success" returns true. The duplicate-name and quota messages are
        /// checked first.
        /// </summary>
        public static bool UploadTemplate(string Tempname, string Extn, string Description)
        {
            bool ok = false;
            string tempName = wordHandler.SaveTemplate(Tempname, Extn);
            FileStream fs = wordHandler.getFileStream(tempName);
            string returnStr = evdezaHandler.UploadTemplateToEvdezaCRM(Description, Tempname + Extn, fs);
            if(returnStr.Contains("crm.mailmerge.file.exists"))
            {
                MessageBox.Show(Resources.MsgBox_FileNameExist, string.Format(Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if(returnStr.Contains("crm.mailmerge.total.exceed"))
            {
                MessageBox.Show(Resources.MsgBox_FileExceeds, string.Format(Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (returnStr.Contains("Success"))
                ok = true;
            // The local file is deleted whatever the response was, but an exception thrown earlier
            // skips this step.
            wordHandler.deleteFile(tempName);
            return ok;
        }

        /// <summary>
        /// The combo starts on the last view whose name contains "All", because each later match
        /// overwrites selectIndex, or on the first view if none match. CustomViewTable set here is
        /// read by LoadCVRecords_DataGrid.
        /// </summary>
        public static void LoadSelectRecordPanel(ComboBox CVList_Combo)
        {
            
                CustomViewTable = evdezaHandler.getCustomViews();
                CVList_Combo.Items.Clear();
                int selectIndex = 0;
                foreach (DictionaryEntry CVItem in CustomViewTable)
                {                   
                    int index = CVList_Combo.Items.Add(CVItem.Key);
                    if (CVItem.Key.ToString().Contains("All"))
                        selectIndex = index;
                }
                CVList_Combo.SelectedIndex =  selectIndex;             
        }

        internal static void LoadCVRecords_DataGrid(string SelectedCV, string SearchString, int index, DataGridView CVRecords_DataGrid, Label IndexLabel)
        {
            try
            {
                // index is a page step: 0 restarts at record 1, 1 moves forward and -1 moves back.
                // Starting from 1, two steps of 1 give 51 and then 101, and a -1 step then gives
                // 51.
                if (index == 0)
                    cvRecordsStartingIndex = 1;
                cvRecordsStartingIndex = (index * 50) + cvRecordsStartingIndex;
                XmlNodeList recordNodes = evdezaHandler.getCustomViewRecord(cvRecordsStartingIndex, SearchString, CustomViewTable[SelectedCV].ToString()).XmlDocObj.DocumentElement.ChildNodes;
                CVRecords_DataGrid.Rows.Clear();
                foreach (XmlNode xn in recordNodes)
                {
                    // Only nodes that carry the entity id attribute and have a first child become
                    // rows of [id, first child's text]; any other node is skipped.
                    XmlAttribute entityID = xn.Attributes[EvdezaCRMHandler.EntityIDString];
                    if (entityID != null && xn.FirstChild!=null)
                    {
                        try
                        {
                            CVRecords_DataGrid.Rows.Add(new[] { entityID.Value, xn.FirstChild.InnerText });
                        }
                        catch (Exception e)
                        {
                            // A failure on one row is shown to the user and the loop continues
                            // with the next node.
                            MessageBox.Show(e.ToString());
                        }
                    }
                }
                CVRecords_DataGrid.Focus();
                // The label shows the first and last positions on the page; 50 rows starting at 51
                // display 51 and 100 joined by the range text.
                IndexLabel.Text = cvRecordsStartingIndex.ToString()+" "+Resources.MT_ItemRange+" "+(cvRecordsStartingIndex+ CVRecords_DataGrid.Rows.Count-1).ToString();
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error in LoadCVRecords_DataGrid", e);
            }
        }

        /// <summary>
        /// Builds a two-column table of template id and name from getTemplates. The module name is
        /// first converted to its system key.
        /// </summary>
        public static DataTable LoadTemplateListBox(string Module)
        {
            DataTable temps = new DataTable();
            temps.Columns.Clear();
            temps.Rows.Clear();
            temps.Columns.Add("TemplateID", typeof (string));
            temps.Columns.Add("TemplateName", typeof (string));
            Module = UserModuleName_SystemModuleName(Module);
            Hashtable templates = evdezaHandler.getTemplates(Module);
            foreach (DictionaryEntry single in templates)
            {
                string tempId = single.Key.ToString();
                string tempname = single.Value.ToString();
                temps.Rows.Add(tempId, tempname);
            }
            return temps;
        }

        public static void downloadTemplate(string TempId, string TempName)
        {
            // RandomNumber is inserted after the name's first part and before its extension (the
            // part after the last dot) so the local copy does not clash with other files. With no
            // dot, there is no extension and the name is doubled.
            string[] extn = TempName.Split(new char[] { '.' });
            // TempSaveAs is kept in a static field because MergeRecords later merges from this
            // downloaded file and deletes it.
            TempSaveAs = extn[0] + RandomNumber + "." + extn[extn.Length - 1];
            // The template folder is created before the download target path inside it is built.
            AppFolderConstants.CreateTemplateFolder();
            TempSaveAs = AppFolderConstants.TemplateFolder + "\\" + TempSaveAs;
            // For example, with RandomNumber "42", "Quote.docx" is saved as Quote42.docx in the
            // template folder.
            evdezaHandler.downloadTemplateFromCRM(TempId, TempName, TempSaveAs);
        }
        
        /// <summary>
        /// Merges the chosen records into the current document when Create_Merge is 1, or otherwise
        /// into the template last fetched by downloadTemplate. Errors are logged, not thrown.
        /// </summary>
        public static void MergeRecords(ArrayList SelectedRecords, int Create_Merge)
        {
            try
            {
                string RecordIds="";
                // Ids are joined with a trailing comma, for example "11" and "12" become "11,12,".
                foreach(string RecId in SelectedRecords)
                {
                    RecordIds = RecordIds + RecId + ",";                   
                }
                XmlNode ModuleFields = evdezaHandler.getFields();
                string dataSourcePath = DataSrcName + RandomNumber+".csv";                
                dataSourcePath = AppFolderConstants.TemplateFolder + "\\" + dataSourcePath;                
                // Merging the document being built may be the folder's first use.
                Directory.CreateDirectory(AppFolderConstants.TemplateFolder);
                if (Create_Merge == 1)
                {
                    // An empty template path makes the merge use the document being built instead
                    // of a downloaded file.
                    wordHandler.doMailMerge(dataSourcePath, ModuleFields, RecordIds, "");
                    wordHandler.deleteFile(dataSourcePath);
                }
                else
                {
                    // After the merge the CSV and the downloaded template are both deleted, so a
                    // second template merge needs another downloadTemplate call.
                    wordHandler.doMailMerge(dataSourcePath, ModuleFields, RecordIds, TempSaveAs);
                    wordHandler.deleteFile(dataSourcePath);
                    wordHandler.deleteFile(TempSaveAs);
                }           
            }
            catch(Exception e)
            {
                AppFolderConstants.WriteError("Error in MergeRecords", e);
            }
        }

        /// <summary>
        /// Replaces every row of ModuleFieldsTable with the nodes returned by getFields. Each node
        /// needs id, display_name, module and groupname children, or SelectSingleNode yields null
        /// and the exception reaches the caller.
        /// </summary>
        public static void getModuleFields()
        {
            XmlNode moduleFields = evdezaHandler.getFields();
            ModuleFieldsTable.Rows.Clear();
            foreach (XmlNode moduleField in moduleFields.ChildNodes)
            { 
                Object[] row=new Object[4];
                row[0] = moduleField.SelectSingleNode("id").InnerText;
                row[1] = moduleField.SelectSingleNode("display_name").InnerText;
                row[2] = moduleField.SelectSingleNode("module").InnerText;
                row[3] = moduleField.SelectSingleNode("groupname").InnerText;
                ModuleFieldsTable.Rows.Add(row);
            }
        }
        /// <summary>
        /// Writes the downloaded data for the given ids and fields to DataSourcePath, replacing any
        /// file already there.
        /// </summary>
        public static void getDataSource(string DataSourcePath,string IDs, string FieldList)
        {
            string getDataSourceResult = evdezaHandler.downloadDataSource(IDs, FieldList);
            File.WriteAllText(DataSourcePath, getDataSourceResult);
        }

        #endregion
    }
}
