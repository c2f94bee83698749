using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlbeVik;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

// The add-in is full of statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorleVan.Tests
{
    /// <summary>
    /// Does Word's part as the example host does, and signs in behind the licence check.
    /// </summary>
    static class Host
    {
        public static Word.Application Start(params string[] comAddIns)
        {
            Word.Application word = new Word.Application();
            object missing = Type.Missing;
            word.Documents.Add(ref missing, ref missing, ref missing, ref missing);
            foreach (string description in comAddIns)
                word.COMAddIns.Add(new Microsoft.Office.Core.COMAddIn { Description = description });
            new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), word).Start();
            return word;
        }

        /// <summary>
        /// Gets tokens from the stand-in's device flow and hands them to the code's own setters;
        /// returns the token reply.
        /// </summary>
        public static string SignIn()
        {
            EvdezaCRMHandler crm = new EvdezaCRMHandler();
            string accounts = UrlConstantClass.https + AppFolderConstants.AccountUrl + "oauth/v3/device/";
            string code = crm.getJSonValue(crm.urlAccess(accounts + "code?", "grant_type=device_request"), "device_code");
            string reply = crm.urlAccess(accounts + "token?", "grant_type=device_token&code=" + code);
            CrmLoginHandler.refresh_token = crm.getJSonValue(reply, "refresh_token");
            CrmLoginHandler.access_token = crm.getJSonValue(reply, "access_token");
            return reply;
        }

        /// <summary>
        /// What signIntoCRM does once the licence check has passed.
        /// </summary>
        public static Forms.PanelUserControl OpenPane(bool merge)
        {
            AddInLoader.Modules = new EvdezaCRMHandler().getModules();
            // The host shows the pane in its window, which lets its lists bind their data.
            Form window = new Form();
            window.Controls.Add(ThisAddIn.PanelUserControl);
            window.Show();
            ThisAddIn.myCustomTaskPane.Visible = true;
            if (merge)
                ThisAddIn.PanelUserControl.setMergeTemplateDefault();
            else
                ThisAddIn.PanelUserControl.setCreateTemplateDefault();
            return ThisAddIn.PanelUserControl;
        }

        /// <summary>
        /// Runs action, closing every modal dialog it opens; returns each one's type, caption and texts.
        /// </summary>
        public static List<string> Dialogs(Action action)
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    IEnumerable<object> texts = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form));
                    seen.Add(form.GetType().Name + ": " + form.Text + " | " + string.Join(" | ", texts));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        public static string Log()
        {
            return File.ReadAllText(AppFolderConstants.ApplicationLog);
        }
    }
}
