using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AlbeVik;
using LorleVan.Properties;

namespace LorleVan
{
    /// <summary>
    /// Calls the CRM: parameters are posted to its v2 paths with the signed-in user's access token;
    /// replies are JSON, except the records of a view (XML) and the mail merge data source (CSV).
    /// </summary>
    class EvdezaCRMHandler
    {
        public static string evdezaAuthToken = "";
        public static string EvdezaUserName = "";
        // The attribute that holds a record's id in getCustomViewRecord's XML.
        public static string EntityIDString = "id";

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// True when the CRM server answers at all, whatever its status code.
        /// </summary>
        public static bool CheckForInternetConnection(bool showMessage)
        {
            try
            {
                WebRequest request = WebRequest.Create(UrlConstantClass.https + AppFolderConstants.EvdezaCRMUrl);
                request.Timeout = 15000;
                request.GetResponse().Close();
                return true;
            }
            catch (WebException e) when (e.Response != null)
            {
                return true;
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("CRM server not reachable", e);
                if (showMessage)
                    MessageBox.Show(string.Format(Resources.MsgBox_NoInternet, UrlConstantClass.productName), string.Format(Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Posts param to url and returns the reply body, or "" on failure. With a file, the file is
        /// the one part of a multipart body and param goes in the query string (url ends with "?").
        /// </summary>
        public string urlAccess(string url, string param, string fileName = null, Stream file = null)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // The accounts server gets no token, so the token refresh, which itself calls
                    // the accounts server, does not come back here for one.
                    if (!url.StartsWith(UrlConstantClass.https + AppFolderConstants.AccountUrl))
                        client.Headers[HttpRequestHeader.Authorization] = "Evdeza-oauthtoken " + CrmLoginHandler.access_token;
                    if (file == null)
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                        return client.UploadString(url, param);
                    }
                    string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                    MemoryStream body = new MemoryStream();
                    byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                    body.Write(head, 0, head.Length);
                    file.CopyTo(body);
                    body.Write(tail, 0, tail.Length);
                    client.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
                    return Encoding.UTF8.GetString(client.UploadData(url + param, body.ToArray()));
                }
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error in urlAccess: " + url, e);
                return "";
            }
        }

        /// <summary>
        /// The value of the first element named key in the JSON, or "" when absent or not JSON.
        /// </summary>
        public string getJSonValue(string json, string key)
        {
            try
            {
                XMLDoc doc = new XMLDoc();
                doc.JsonToXml(json);
                return doc.GetValue("//" + key);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public bool loginToCRM(string result)
        {
            evdezaAuthToken = getJSonValue(result, "access_token");
            EvdezaUserName = getJSonValue(urlAccess(crmPath("users/current"), ""), "email");
            AppFolderConstants.WriteLog("Signed in as " + EvdezaUserName, false);
            return EvdezaUserName != "";
        }

        public bool bLicenseCheck()
        {
            return getJSonValue(urlAccess(crmPath("licence"), ""), "licensed") == "true";
        }

        public bool logoutFromCRM(bool enableLogIn)
        {
            CrmLoginHandler.LogoutFromCrm();
            EvdezaUserName = "";
            evdezaAuthToken = "";
            if (enableLogIn)
                WordRibbon.EnableLogIn();
            return true;
        }

        public OrderedDictionary getModules()
        {
            OrderedDictionary modules = new OrderedDictionary();
            foreach (XmlNode module in getJson("settings/modules", "").SelectNodes("//modules/item"))
                modules.Add(module["api_name"].InnerText, module["display_name"].InnerText);
            return modules;
        }

        /// <summary>
        /// The fields of the last selected module: item children with id, display_name, module and
        /// groupname.
        /// </summary>
        public XmlNode getFields()
        {
            return getJson("settings/fields", moduleParam()).SelectSingleNode("//fields");
        }

        public OrderedDictionary getCustomViews()
        {
            OrderedDictionary views = new OrderedDictionary();
            foreach (XmlNode view in getJson("settings/custom_views", moduleParam()).SelectNodes("//custom_views/item"))
                views.Add(view["name"].InnerText, view["id"].InnerText);
            return views;
        }

        /// <summary>
        /// At most 50 records of the view from fromIndex (1-based), only those matching search when
        /// it is not empty.
        /// </summary>
        public XMLDoc getCustomViewRecord(int fromIndex, string search, string viewId)
        {
            XMLDoc records = new XMLDoc();
            records.LoadXmlFromString(urlAccess(crmPath("records"), moduleParam() + "&cvid=" + Uri.EscapeDataString(viewId) + "&from=" + fromIndex + "&search=" + Uri.EscapeDataString(search)));
            return records;
        }

        public Hashtable getTemplates(string module)
        {
            Hashtable templates = new Hashtable();
            foreach (XmlNode template in getJson("mailmerge/templates", "module=" + Uri.EscapeDataString(module)).SelectNodes("//templates/item"))
                templates.Add(template["id"].InnerText, template["file_name"].InnerText);
            return templates;
        }

        public string UploadTemplateToEvdezaCRM(string description, string fileName, FileStream file)
        {
            using (file)
            {
                return urlAccess(crmPath("mailmerge/upload"), moduleParam() + "&description=" + Uri.EscapeDataString(description), fileName, file);
            }
        }

        public void downloadTemplateFromCRM(string id, string name, string saveAs)
        {
            AppFolderConstants.WriteLog("Downloading template " + name, false);
            string content = getJSonValue(urlAccess(crmPath("mailmerge/download"), "id=" + Uri.EscapeDataString(id)), "content");
            File.WriteAllBytes(saveAs, Convert.FromBase64String(content));
        }

        /// <summary>
        /// CSV of the given records (comma-separated ids) and fields of the last selected module,
        /// with the field ids as header row.
        /// </summary>
        public string downloadDataSource(string ids, string fieldList)
        {
            return urlAccess(crmPath("mailmerge/datasource"), moduleParam() + "&ids=" + Uri.EscapeDataString(ids) + "&fields=" + Uri.EscapeDataString(fieldList));
        }

        private static string crmPath(string path)
        {
            return UrlConstantClass.https + AppFolderConstants.EvdezaCRMUrl + "v2/" + path + "?";
        }

        private static string moduleParam()
        {
            return "module=" + Uri.EscapeDataString(AppFolderConstants.LastSelectedModule);
        }

        // An empty document when the reply is not JSON, so a failed call selects no nodes.
        private XmlDocument getJson(string path, string param)
        {
            XMLDoc doc = new XMLDoc();
            try
            {
                doc.JsonToXml(urlAccess(crmPath(path), param));
            }
            catch (Exception e)
            {
                AppFolderConstants.WriteError("Error in reading " + path, e);
            }
            return doc.XmlDocObj;
        }
    }
}
