/*
 * Provides shared helpers for a Word add-in: password-based Rijndael encryption of strings to
 * Base64 and back, fixed settings strings, Word automation for saving templates and running mail
 * merges, a wrapper around XmlDocument, and the add-in's folder paths and log writer. Almost every
 * failure path reports through AppFolderConstants.WriteError, which appends to the log file under
 * the add-in folder. WordHandler keeps the Word application in a static field, so one instance
 * must be built with it before templates are saved or merges run. AppFolderConstants.LoadURL reads
 * a loaded configuration XMLDoc and fills product and company names that message box titles later
 * format.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;

namespace LorleVan
{
    /// <summary>
    /// Both methods derive the key in the same way, so a string encrypted here decrypts only when
    /// the passphrase, salt, hash name, iteration count, IV and key size all match the ones used to
    /// encrypt it.
    /// </summary>
    class Crypt
    {
        /// <summary>
        /// Turns the salt and IV into ASCII bytes and the text into UTF-8 bytes, derives the key,
        /// encrypts in CBC mode and returns Base64. Padding means even "" encrypts to one 16-byte
        /// block, which is 24 Base64 characters, so an empty result only ever signals a failure
        /// that was caught and logged.
        /// </summary>
        public static string Encrypt(string passtext, string passPhrase, string saltV, string hashstring, int Iterations, string initVect, int keysize)
        {
            string functionReturnValue = null;
            try
            {
                // With the default 128-bit block, the IV must come to 16 bytes; any other length
                // makes CreateEncryptor throw, and the catch below then returns "".
                byte[] ivBytes = Encoding.ASCII.GetBytes(initVect);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltV);

                byte[] plainTextBytes = Encoding.UTF8.GetBytes(passtext);

#pragma warning disable SYSLIB0041
                System.Security.Cryptography.PasswordDeriveBytes password = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashstring, Iterations);

#pragma warning restore SYSLIB0041

                // keysize is in bits and is divided down to bytes, so 256 gives a 32-byte key.
                // Rijndael takes only 128, 192 or 256 bits, and a value such as 100 gives 12
                // bytes, which is rejected when the encryptor is created.
                byte[] keyBytes = password.GetBytes(keysize / 8);

                System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;

                System.Security.Cryptography.ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, ivBytes);

                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                // FlushFinalBlock pads and writes the last block. Without it, ToArray would miss
                // that block; with it, 5 plaintext bytes become 16 bytes of ciphertext and 20
                // bytes become 32.
                cryptoStream.FlushFinalBlock();

                byte[] cipherTextBytes = memoryStream.ToArray();

                memoryStream.Close();
                cryptoStream.Close();

                functionReturnValue = Convert.ToBase64String(cipherTextBytes);
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error while Encrypting", exc);
                // Failure is reported only through the log, and callers see an empty string
                // instead of an exception.
                functionReturnValue = "";
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Reverses Encrypt: it decodes the Base64, derives the same key, decrypts in CBC mode and
        /// decodes the bytes as UTF-8. Invalid Base64, a wrong key that breaks the padding, or a
        /// bad IV or key length all end in the catch and return "".
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            string functionReturnValue = null;
            try
            {
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

                byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

#pragma warning disable SYSLIB0041
                System.Security.Cryptography.PasswordDeriveBytes password = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
#pragma warning restore SYSLIB0041

                byte[] keyBytes = password.GetBytes(keySize / 8);

                System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;

                System.Security.Cryptography.ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

                MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);

                // Decrypted output is never longer than the ciphertext, because padding only adds
                // bytes, so this buffer has room for the whole plaintext.
                byte[] plainTextBytes = new byte[cipherTextBytes.Length + 1];

                int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

                memoryStream.Close();
                cryptoStream.Close();

                // Only decryptedByteCount bytes are decoded, so the unused tail of the buffer adds
                // no zero characters to the result.
                functionReturnValue = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);

            }

            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error while decrypting", exc);
                // As in Encrypt, an empty string is the failure signal.
                functionReturnValue = "";
            }
            return functionReturnValue;

        }
    }



}
namespace LorleVan
{
    /// <summary>
    /// Holds settings in static strings. companyName and productName start null, and
    /// AppFolderConstants.LoadURL fills them from the configuration or from the Default values.
    /// </summary>
    class UrlConstantClass
    {
        public static string crmurl = "crm.evdeza.com/crm/";
        public static string iamurl = "accounts.evdeza.com/";
        public static string basedomain = "evdeza.com";
        public static string https = "https://";
        public static string servicename = "EvdezaCRM";
        public static string culture = "en-US";

        public static string DefaultcompanyName = "Evdeza";
        public static string DefaultproductName = "Evdeza CRM";

        /// <summary>
        /// Until LoadURL runs these stay null, and string.Format puts an empty string in their
        /// place in message box titles.
        /// </summary>
        public static string companyName;
        public static string productName;

        public static string EvdezaCRM = "Evdeza CRM";
        public static string Evdeza = "Evdeza";

        /// <summary>
        /// AppFolderConstants builds the configuration file path from this name when its own static
        /// fields are set up.
        /// </summary>
        public static string appConfFileName = "AppConf.xml";
        public static string displayName = "CRM_WORD_WINDOWS_PLUGIN_";

        public static string Url_authTokenHelpURL = "http://crmkbase.evdeza.com/i-want-to-delete-my-auth-token-but-i-do-not-remember-it";
        public static string Url_otherCredtentialLoginURL = "https://www.evdeza.com/crm/help/outlook/configure-plug-in-for-ms-outlook.html#Sign_In_Other_Credentials";
        public static string Url_twoFactorAuthHelpURL = "https://www.evdeza.com/crm/help/outlook/configure-plug-in-for-ms-outlook.html#Sign_In_Two_Factor_Authentication";
        public static string Url_platform = "https://platform.evdeza.com/vcrmapi/fetchVCRMAppData?";
        public static string Url_Help = "https://www.evdeza.com/crm/help/office/";

        public UrlConstantClass()
        {
        }
    }
    /// <summary>
    /// Drives Word through COM interop to save the active document as a template and to run mail
    /// merges. It also sends the log through Outlook and handles the file operations around these
    /// tasks.
    /// </summary>
    class WordHandler
    {

        /// <summary>
        /// Static, so every WordHandler shares the application set by the last constructor that
        /// received one. SaveTemplate and doMailMerge dereference it, and they throw if it was
        /// never set: SaveTemplate logs the error, while doMailMerge passes it on.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Application WordApplication;

        /// <summary>
        /// Leaves WordApplication as it is, so this instance uses whatever an earlier constructor
        /// stored.
        /// </summary>
        public WordHandler()
        {
        }

        public WordHandler(Microsoft.Office.Interop.Word.Application wordApplication)
        {
            WordApplication = wordApplication;
        }

        /// <summary>
        /// Sends the log for issue analysis to support
        /// </summary>
        /// <param name="sub">Subject of the mail</param>
        /// <param name="msg">Body of the mail</param>
        public static void sendLog_supportTicket(string sub, string msg)
        {
            //export logs to support
            if (EvdezaCRMHandler.CheckForInternetConnection(true))
            {
                // Outlook is located by ProgID at run time. When it is not registered, the type is
                // null, nothing is sent and the user is not told.
                try
                {
                    Type outLookType = Type.GetTypeFromProgID("Outlook.Application");
                    Microsoft.Office.Interop.Outlook.Application outApp = null;
                    if (outLookType != null)
                    {
                        outApp = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(outLookType);
                    }
                    if (outApp != null)
                    {
                        Microsoft.Office.Interop.Outlook.MailItem eMail = outApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                        eMail.To = "support@zohocrm.com";
                        eMail.Subject = sub;
                        eMail.Body = msg;
                        // Attaches the log file at AppFolderConstants.ApplicationLog by value,
                        // which puts a copy of its current contents into the mail.
                        eMail.Attachments.Add(AppFolderConstants.ApplicationLog, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, System.Type.Missing, System.Type.Missing);
                        eMail.Send();
                        outApp.Quit();

                        // The confirmation appears only when creating, sending and quitting all
                        // finished without an exception.
                        MessageBox.Show(LorleVan.Properties.Resources.MsgBox_LogSent, string.Format(LorleVan.Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                    }
                }
                catch (Exception exc)
                {

                    AppFolderConstants.WriteError("Error while sending logs", exc);
                }
            }
        }

        /// <summary>
        /// Saves the active document into a freshly emptied template folder and returns the full
        /// path. Given "Quote" and ".docx", it saves TemplateFolder\Quote.docx with format 16; any
        /// other extension, such as ".doc", passes format 0.
        /// </summary>
        public string SaveTemplate(string filename, string extn)
        {
            try
            {
                // CreateTemplateFolder deletes the whole folder first, so any template saved
                // earlier is gone and the folder holds at most the one file saved here.
                AppFolderConstants.CreateTemplateFolder();
                filename = AppFolderConstants.TemplateFolder + "\\" + filename + extn;
                int fileformat = 0;
                // The comparison is exact and case-sensitive, so ".DOCX" gets format 0.
                if (extn.Equals(".docx"))
                {
                    fileformat = 16;
                }
                Microsoft.Office.Interop.Word.Document doc = WordApplication.ActiveDocument;
                object FileName = filename;
                object FileFormat = fileformat;
                // Interop needs every optional SaveAs argument passed by ref, and Type.Missing
                // makes Word use its own default for each of them.
                object LockComments = System.Type.Missing;
                object PassWord = System.Type.Missing;
                object AddToRecentFiles = System.Type.Missing;
                object WritePassword = System.Type.Missing;
                object ReadOnlyRecommended = System.Type.Missing;
                object EmbedTrueTypeFonts = System.Type.Missing;
                object SaveNativePictureFormat = System.Type.Missing;
                object SaveFormsData = System.Type.Missing;
                object SaveAsAOCELetter = System.Type.Missing;
                object Encoding = System.Type.Missing;
                object InsertLineBreaks = System.Type.Missing;
                object AllowSubstitutions = System.Type.Missing;
                object LineEnding = System.Type.Missing;
                object AddBiDiMarks = System.Type.Missing;
                doc.SaveAs(ref FileName, ref FileFormat, ref LockComments, ref PassWord, ref AddToRecentFiles, ref WritePassword, ref ReadOnlyRecommended, ref EmbedTrueTypeFonts, ref SaveNativePictureFormat, ref SaveFormsData, ref SaveAsAOCELetter, ref Encoding, ref InsertLineBreaks, ref AllowSubstitutions, ref LineEnding, ref AddBiDiMarks);


            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error in SaveTemplate", exc);
            }
            // The path is built before SaveAs, so a returned path does not prove the file was
            // written; a failed save is only logged.
            return filename;

        }

        /// <summary>
        /// Clears attributes such as read-only, then opens the file for reading while allowing
        /// other handles to read and write it. It returns null when either step fails; otherwise
        /// the caller owns the stream and must dispose it.
        /// </summary>
        public FileStream getFileStream(string FilePath)
        {
            FileStream fs = null;
            try
            {
                File.SetAttributes(FilePath, System.IO.FileAttributes.Normal);
                fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error In getFileStream", exc);
            }
            return fs;

        }

        /// <summary>
        /// Does nothing for a path that does not exist, and logs errors rather than throwing them.
        /// </summary>
        public void deleteFile(string Filepath)
        {
            try
            {
                if (File.Exists(Filepath))
                {
                    File.Delete(Filepath);
                }
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Eror in deleteFile", exc);
            }
        }

        /// <summary>
        /// Merges the records into the template at templatePath, or into the active document when
        /// it is "", producing a new document. Only merge fields that are fields of the module are
        /// asked for in the data source. An opened template is closed unsaved so it can be deleted.
        /// </summary>
        public void doMailMerge(string dataSourcePath, XmlNode moduleFields, string recordIds, string templatePath)
        {
            object missing = System.Type.Missing;
            // The active document is the default merge source; a non-empty templatePath replaces
            // it with the opened file.
            Microsoft.Office.Interop.Word.Document doc = WordApplication.ActiveDocument;
            if (templatePath != "")
            {
                object FileName = templatePath;
                doc = WordApplication.Documents.Open(ref FileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            }
            System.Collections.Generic.List<string> fieldList = new System.Collections.Generic.List<string>();
            // Collects each distinct merge field id that the module knows. The field code "
            // MERGEFIELD  Last_Name  \* MERGEFORMAT " yields "Last_Name", which is kept only if
            // moduleFields has an item with that id; repeated fields are added once.
            foreach (Microsoft.Office.Interop.Word.Field field in doc.Fields)
            {
                if (field.Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldMergeField)
                {
                    string fieldId = MergeFieldToText(field.Code.Text);
                    if (isinNewFormat(fieldId, moduleFields) && !fieldList.Contains(fieldId))
                        fieldList.Add(fieldId);
                }
            }
            // Called with the joined ids, such as "First_Name,Last_Name", before OpenDataSource
            // opens the same path, so this call has to come first.
            AddInLoader.getDataSource(dataSourcePath, recordIds, string.Join(",", fieldList));
            doc.MailMerge.MainDocumentType = Microsoft.Office.Interop.Word.WdMailMergeMainDocType.wdFormLetters;
            doc.MailMerge.OpenDataSource(dataSourcePath, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            // The merge output goes to a new document, and the template or active document keeps
            // its merge fields.
            doc.MailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
            object Pause = false;
            // With Pause false, Word runs the merge without stopping to show its troubleshooting
            // dialog for merge errors.
            doc.MailMerge.Execute(ref Pause);
            if (templatePath != "")
            {
                object SaveChanges = false;
                // Only a template opened here is closed, without saving; the merged document stays
                // open. Nothing here catches exceptions, so one thrown mid-merge reaches the
                // caller and leaves the template open.
                doc.Close(ref SaveChanges, ref missing, ref missing);
            }
        }



        /// <summary>
        /// Strips the keyword and the MERGEFORMAT switch and trims the rest. Both replacements are
        /// case-sensitive, and any other switch stays in the text, which then fails the id lookup.
        /// </summary>
        private string MergeFieldToText(string MergeField)
        {
            MergeField = MergeField.Replace("MERGEFIELD", "");
            MergeField = MergeField.Replace("\\* MERGEFORMAT", "");
            MergeField = MergeField.Trim();
            return MergeField;
        }

        /// <summary>
        /// Matches the id against the id child of the item elements directly under fieldsXml. The
        /// id sits inside double quotes in the XPath, so it must not contain a double quote.
        /// </summary>
        private bool isinNewFormat(string FieldID, XmlNode fieldsXml)
        {
            bool isinNewFormat = false;
            if (fieldsXml.SelectSingleNode("item[id = \"" + FieldID + "\"]") != null)
            {
                isinNewFormat = true;
            }
            return isinNewFormat;
        }

    }

    /// <summary>
    /// Wraps one XmlDocument, together with its root element and an optional file name, for loading
    /// from a file, string or JSON, for editing nodes and attributes, for XPath reads and for
    /// saving.
    /// </summary>
    class XMLDoc
    {

        #region " Variables"

        private XmlDocument xmlDocObj;
        private XmlDeclaration xmlDecObj;
        /// <summary>
        /// Updated each time a document is loaded or created; GetNodeList queries relative to this
        /// element rather than the whole document.
        /// </summary>
        private XmlElement XmlRoot;
        /// <summary>
        /// Set only by CreateRLoadXMLDoc, and Savefile writes to it; loading from a string or JSON
        /// leaves it unchanged.
        /// </summary>
        private string fileName = null;

        public XMLDoc()
        {
        }
        #endregion

        /// <summary>
        /// Returns 1 when an existing file was loaded and 2 when a new document with rootElement
        /// was created; it returns 0 when neither happened. With ("AppConf", "x.xml") and no x.xml
        /// on disk, it remembers x.xml, creates &lt;AppConf&gt; with a declaration and returns 2,
        /// so a later Savefile creates the file.
        /// </summary>
        public int CreateRLoadXMLDoc(string rootElement = "", string FileName = "")
        {
            try
            {
                if (FileName != "")
                {
                    fileName = FileName;
                }
                if ((FileName != "") && File.Exists(FileName))
                {
                    xmlDocObj = new XmlDocument();
                    xmlDocObj.Load(FileName);
                    XmlRoot = xmlDocObj.DocumentElement;
                    return 1;
                }
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error", exc);
                // An unreadable file is logged and deleted, so the next call starts a new document
                // instead of failing again.
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
                xmlDocObj = null;
            }
            if (rootElement != "")
            {
                xmlDocObj = new XmlDocument();
                xmlDecObj = xmlDocObj.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlRoot = xmlDocObj.CreateElement(rootElement);
                // The document has no element yet, so DocumentElement is null and the declaration
                // goes at the end of the empty document, ahead of the root appended next.
                xmlDocObj.InsertBefore(xmlDecObj, xmlDocObj.DocumentElement);
                xmlDocObj.AppendChild(XmlRoot);
                return 2;
            }
            return 0;

        }

        /// <summary>
        /// Add child Node and inner value of child Node to xmlParentNode or XMLDoct.DocumentElement if ParentNoe is empty
        /// </summary>
        /// <param name="ParentNode">Xmlpath of Parent XmlNode to which the child to be added, if no parent node specified the child will be added to DocumentElement</param>
        /// <param name="sNodeName">Node to Add</param>
        /// <param name="sValue">Inner Value of Child Node to add</param>
        /// <param name="CDATA">sValue will be added inside CDATA Section</param>
        /// <param name="Override">The Child will not be added if a child with same name exist in ParentNode,If true then exist child will be removed</param>
        /// <param name="PNode">Sepcify the XmlNode if xmlParentNode </param>
        /// <returns>Returns The Child Appened Node</returns>
        public XmlNode AddChild(string ParentNode = "", string sNodeName = "", string sValue = "", bool CDATA = false, bool Override = true, XmlNode PNode = null)
        {
            try
            {
                XmlElement tempXmlNode = xmlDocObj.CreateElement(sNodeName);
                if (sValue != "" && !CDATA)
                {
                    tempXmlNode.InnerText = sValue;
                }
                else if (sValue != "" & CDATA)
                {
                    XmlCDataSection cData = xmlDocObj.CreateCDataSection(sValue);
                    tempXmlNode.AppendChild(cData);
                }
                // An XPath that matches nothing falls back to the PNode argument and then to the
                // root. AddChild("//settings", "crmurl", "x") with no settings element adds crmurl
                // under the root.
                if (ParentNode != "" && xmlDocObj.SelectSingleNode(ParentNode) != null)
                    PNode = xmlDocObj.SelectSingleNode(ParentNode);

                if (PNode == null)
                    PNode = xmlDocObj.DocumentElement;

                // DeleteNode treats sNodeName as an XPath and removes only the first match. If two
                // children with that name already exist, one of them remains beside the new one.
                if (Override)
                    DeleteNode(sNodeName, PNode);

                return PNode.AppendChild(tempXmlNode);
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Exception in AddChild", exc);
            }
            // Reached after a caught exception, such as an invalid element name or no loaded
            // document.
            return null;
        }

        /// <summary>
        /// JsonReaderWriterFactory maps the JSON onto XML elements and detects the UTF-16 bytes
        /// given to it. Max quotas keep its default size limits from rejecting large input.
        /// xmlDocObj is replaced before Load, so if invalid JSON throws, which reaches the caller,
        /// it is left empty while XmlRoot still points at the previous root.
        /// </summary>
        public void JsonToXml(string jsonString)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(jsonString)))
            {
                XmlDictionaryReaderQuotas quotas = XmlDictionaryReaderQuotas.Max;

                xmlDocObj = new XmlDocument();
                xmlDocObj.Load(JsonReaderWriterFactory.CreateJsonReader(stream, quotas));
                XmlRoot = xmlDocObj.DocumentElement;
            }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Replaces any attribute of that name, and the new one is appended last. A node without an
        /// attribute collection, such as a text node, makes this throw, and the catch logs it.
        /// </summary>
        public void AddAttrib(XmlNode xmlParentNode, string sNodeName, string sValue)
        {
            try
            {
                XmlAttribute attribNode = xmlParentNode.Attributes[sNodeName];
                if ((attribNode != null))
                    xmlParentNode.Attributes.Remove(attribNode);

                attribNode = xmlDocObj.CreateAttribute(sNodeName);
                attribNode.Value = sValue;
                xmlParentNode.Attributes.Append(attribNode);
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Exception in AddAttrib", exc);
            }

        }
        /// <summary>
        /// Merge specified XML to the XmlDoc Object
        /// xmldoc.xmlDoc.DocumentElement will be appened with all the child items in AppendXML
        /// </summary>
        /// <param name="AppendXML">XMLDoc file which will be merged</param>
        /// <returns></returns>
        public bool MergeXML(XMLDoc AppendXML)
        {
            // Appends copies of all child nodes of AppendXML's root to this document's root and
            // leaves AppendXML unchanged. It returns false after logging when either document or
            // root is missing.
            try
            {
                XmlNodeList nodelist = (AppendXML.xmlDocObj.DocumentElement).ChildNodes;
                for (int i = 0; ((nodelist != null) && (i < nodelist.Count)); i++)
                {
                    MergeNode(nodelist[i]);
                }
                return true;
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Exception in MergeXML", exc);
            }
            return false;
        }

        public XmlNode MergeNode(XmlNode node)
        {
            // A node from another XmlDocument cannot be appended directly, so ImportNode makes a
            // deep copy owned by this document, and the copy is what gets returned.
            XmlNode tempnode = xmlDocObj.ImportNode(node, true);
            xmlDocObj.DocumentElement.AppendChild(tempnode);
            return tempnode;
        }

        public XmlDocument XmlDocObj
        {
            get
            { return xmlDocObj; }
        }

        public bool isnull()
        {
            if ((xmlDocObj == null))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void Savefile()
        {
            if (xmlDocObj != null)
            {
                xmlDocObj.Save(fileName);
            }
        }

        /// <summary>
        /// Counts all child nodes of the root, including text and comment nodes, not only elements.
        /// </summary>
        public int Count()
        {
            if (xmlDocObj != null && xmlDocObj.DocumentElement != null && xmlDocObj.DocumentElement.ChildNodes != null)
            {
                return xmlDocObj.DocumentElement.ChildNodes.Count;
            }
            return 0;
        }

        /// <summary>
        /// Searches the whole document by XPath, such as "//crmurl". A missing node and a node with
        /// empty text both give "".
        /// </summary>
        public string GetValue(string NodePath)
        {
            if (xmlDocObj != null && xmlDocObj.SelectSingleNode(NodePath) != null)
            {
                return (xmlDocObj.SelectSingleNode(NodePath)).InnerText;
            }
            else
            {
                return "";
            }

        }

        public XmlNode GetNode(string NodePath)
        {
            if ((xmlDocObj != null))
            {
                return xmlDocObj.SelectSingleNode(NodePath);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// The path is relative to XmlRoot, so "item" finds the root's item children.
        /// </summary>
        public XmlNodeList GetNodeList(string NodePath)
        {
            if ((xmlDocObj != null))
            {
                return (XmlRoot.SelectNodes(NodePath));
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Removes only the first node that NodePath matches below ParentNode and does nothing when
        /// none matches. Without a loaded document it throws, because the root is null.
        /// </summary>
        public void DeleteNode(string NodePath, XmlNode ParentNode = null)
        {
            if ((ParentNode == null))
                ParentNode = xmlDocObj.DocumentElement;
            XmlNode nod = ParentNode.SelectSingleNode(NodePath);
            if (nod != null)
            {
                (nod.ParentNode).RemoveChild(nod);
            }
        }

        /// <summary>
        /// Get Value of Node from XML string
        /// </summary>
        /// <param name="xmlString">XMl string in which the value needs to be get</param>
        /// <param name="NodePath">Xpath of Node to get value of</param>
        /// <returns>the value of node</returns>

        public static string getSingleElementValue(string xmlString, string NodePath)
        {
            // Works on its own temporary document and does not touch the instance. It returns ""
            // when parsing fails or nothing matches, and unlike LoadXmlFromString it does not
            // sanitize the input first.
            string tempVal = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);
                if ((doc.SelectSingleNode(NodePath) != null))
                {
                    tempVal = (doc.SelectSingleNode(NodePath)).InnerText;
                }
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Exception in getSingleElementValue", exc);
            }
            return tempVal;
        }
        /// <summary>
        /// Load the XMLDoc from string
        /// </summary>
        /// <param name="xmlString">XMl string from which the XMLDoc object need to be created</param>
        /// <returns></returns>
        public bool LoadXmlFromString(string xmlString)
        {
            try
            {
                xmlString = SanitizeXmlString(xmlString);
                xmlDocObj = new XmlDocument();
                xmlDocObj.LoadXml(xmlString);
                XmlRoot = xmlDocObj.DocumentElement;
                return true;
            }
            catch (Exception exc)
            {
                AppFolderConstants.WriteError("Error", exc);
                return false;
            }


        }

        public static string SanitizeXmlString(string xml)
        {
            StringBuilder buffer = new StringBuilder(xml.Length);
            for (int i = 0; i < xml.Length; i++)
            {
                char c = xml[i];
                // A character outside the Basic Multilingual Plane, such as an emoji, is a valid
                // surrogate pair of two chars, each of which fails IsXmlChar alone.
                if (i + 1 < xml.Length && System.Xml.XmlConvert.IsXmlSurrogatePair(xml[i + 1], c))
                {
                    buffer.Append(c).Append(xml[++i]);
                }
                else if (System.Xml.XmlConvert.IsXmlChar(c))
                {
                    if (c.Equals('à'))
                    {
                        AppFolderConstants.WriteLog(c.ToString() + " is a valid char", false);
                    }
                    buffer.Append(c);
                }
            }
            return buffer.ToString();
        }
    }
    /// <summary>
    /// Holds the add-in's folder paths under the roaming application data folder, the settings read
    /// from configuration, and the log writers.
    /// </summary>
    class AppFolderConstants
    {
        /// <summary>
        /// Static initializers run in textual order, so appFolder must stay above every path built
        /// from it, or those paths would start without the folder.
        /// </summary>
        private static string appFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\zohocrm_word";
        private static string appLog = appFolder + "\\WordPluginLog.log";
        private static string appConf = appFolder + "\\" + UrlConstantClass.appConfFileName;
        public static string EvdezaLogin = appFolder + "\\zohologin.xml";
        private static string wordPluginFields = appFolder + "\\WordPluginFields.xml";
        private static string TempFolder = appFolder + "\\TemplateFolder";
        private static string Zohocrmurl = null;
        private static string iamurl = null;
        private static string servicename = null;
        public static string culture = null;
        public static string proxySettings = null;
        public static string LastSelectedModule =null;
        public static string ApplicationLog
        {
            get { return appLog; }
        }

        /// <summary>
        /// Deletes the folder recursively and recreates it, so on success it is always empty. It
        /// returns false after logging when, for example, a file inside is locked.
        /// </summary>
        public static bool CreateTemplateFolder()
        {
            try
            {
                if ((Directory.Exists(TempFolder)))
                {
                    Directory.Delete(TempFolder, true);
                }

                Directory.CreateDirectory(TempFolder);
                WriteLog("Template Folder Created");
                return true;
            }
            catch (Exception exc)
            {
                WriteError("Error in CreateUserFolder", exc);
                return false;
            }

        }

        /// <summary>
        /// Reads each setting by "//name" anywhere in the document. A missing element gives "",
        /// never null, and an empty productName or companyName falls back to the Default value.
        /// culture is logged but not set here.
        /// </summary>
        public static void LoadURL(XMLDoc AppConf)
        {
            Zohocrmurl = AppConf.GetValue("//crmurl");
            iamurl = AppConf.GetValue("//iamurl");
            servicename = AppConf.GetValue("//servicename");
            proxySettings = AppConf.GetValue("//ProxySettings");
            LastSelectedModule = AppConf.GetValue("//LastSelectedModule");
            if (AppConf.GetValue("//productName") != "")
            {

                UrlConstantClass.productName = AppConf.GetValue("//productName");
            }
            else
            {
                UrlConstantClass.productName = UrlConstantClass.DefaultproductName;

            }
            if (AppConf.GetValue("//companyName") != "")
            {
                UrlConstantClass.companyName = AppConf.GetValue("//companyName");
            }
            else
            {
                UrlConstantClass.companyName = UrlConstantClass.DefaultcompanyName;
            }

            WriteLog("Zohocrmurl =" + Zohocrmurl);
            WriteLog("iamurl =" + iamurl);
            WriteLog("servicename =" + servicename);
            WriteLog("culture =" + culture);
            WriteLog("proxySettings =" + proxySettings);
        }

        public static string EvdezaCRMUrl
        {
            get { return Zohocrmurl; }
        }

        public static string AccountUrl
        {
            get { return iamurl; }
        }

        public static string ServiceName
        {
            get { return servicename; }
        }

        public static string AppFolder
        {
            get { return appFolder; }
        }

        public static string AppConf
        {
            get { return appConf; }
        }
        public static string TemplateFolder
        {
            get { return TempFolder; }
        }

        /// <summary>
        /// StackFrame(1) names the calling method in the prefix. With createNew, the file is
        /// overwritten and a header line is written first, then the message on a second prefixed
        /// line. The writer is opened outside the try, so a missing folder or locked file throws to
        /// the caller instead of reaching the message box.
        /// </summary>
        public static void WriteLog(string message, bool createNew = false)
        {

            StreamWriter logWriter;
            StringBuilder msg = new StringBuilder("");
            msg.Append("[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:fff tt", CultureInfo.InvariantCulture) + "]");
            // Reflecting on the stack to find the caller's name happens on every call, not only
            // when an error occurs.
            msg.Append("[" + new System.Diagnostics.StackFrame(1, true).GetMethod().Name + "::Info]");
            if (createNew)
            {
                logWriter = new StreamWriter(appLog, false);
                msg.Append("Evdeza CRM AddIn Starts Logging");
                msg.Append(System.Environment.NewLine);
                msg.Append("[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt", CultureInfo.InvariantCulture) + "]");
                msg.Append("[" + new System.Diagnostics.StackFrame(1, true).GetMethod().Name + "::Info]");
            }
            else
            {
                logWriter = new StreamWriter(appLog, true);
            }
            try
            {
                msg.Append(message);
                logWriter.WriteLine(msg.ToString());
                logWriter.Close();
            }
            catch (Exception exc)
            {
                // A failed write is shown to the user, because there is nowhere else to log it.
                MessageBox.Show(exc.StackTrace, string.Format(LorleVan.Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            logWriter = null;
        }

        /// <summary>
        /// Appends one entry made of the prefix with the caller's name, the message, ex.ToString(),
        /// and then ex.StackTrace again after a label. A null ex throws inside the try, so it ends
        /// in the message box rather than the log.
        /// </summary>
        public static void WriteError(string message, Exception ex)
        {
            StreamWriter logWriter;
            StringBuilder msg = new StringBuilder("");
            msg.Append("[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:fff tt", CultureInfo.InvariantCulture) + "]");
            msg.Append("[" + new System.Diagnostics.StackFrame(1, true).GetMethod().Name + "::Error]");
            logWriter = new StreamWriter(appLog, true);
            try
            {
                msg.Append(message);
                msg.Append(System.Environment.NewLine);
                msg.Append(ex.ToString());
                msg.Append(System.Environment.NewLine);
                msg.AppendFormat("Ex stack:{0}", System.Environment.NewLine);
                msg.Append(ex.StackTrace);
                msg.Append(System.Environment.NewLine);
                logWriter.WriteLine(msg.ToString());
                logWriter.Close();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.StackTrace, string.Format(LorleVan.Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            logWriter = null;

        }
    }
}
