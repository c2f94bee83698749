/*
 * Runs the task pane against the Leads module of the local CRM server, either building and saving
 * a template from module fields or merging chosen records into a saved template or the open
 * document. openLeads signs in, loads the modules and opens the pane on Leads; mergeTwoRecords
 * then selects two grid rows and merges them. The expected text puts each merged record on its own
 * line.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace LorleVan.Tests
{
    public class PaneTests
    {
        private const string Letter = "Hello { MERGEFIELD First_Name } from { MERGEFIELD Company }";
        /// <summary>
        /// The second company contains a comma, which the server quotes in the CSV data source, so
        /// it arrives as one value.
        /// </summary>
        private const string Merged = "Hello Jane from Acme Ltd\nHello Ahmed from Smith, Jones & Co";

        private static Forms.PanelUserControl openLeads(bool merge)
        {
            Host.SignIn();
            AddInLoader.Modules = new EvdezaCRMHandler().getModules();
            AddInLoader.setLastSelectedModule("Leads");
            // The tests pass true before choosing a saved template and false before inserting
            // fields or merging the open document.
            Forms.PanelUserControl pane = Host.OpenPane(merge);
            Assert.Equal("Leads", pane.ModuleCombo.SelectedItem);
            return pane;
        }

        // Chooses records 1001 (Jane Doe, Acme Ltd) and 1004 (Ahmed Silva, "Smith, Jones & Co") and merges.
        private static void mergeTwoRecords(Forms.PanelUserControl pane)
        {
            Assert.Equal("All Leads", pane.ViewCombo.Text);
            pane.RecordGrid.ClearSelection();
            pane.RecordGrid.Rows[0].Selected = true;
            pane.RecordGrid.Rows[3].Selected = true;
            pane.ButtonMerge.PerformClick();
        }

        [Fact]
        public void CreateInsertsModuleFieldsAndSavesTheTemplate()
        {
            Word.Application word = Host.Start();
            Forms.PanelUserControl pane = openLeads(false);
            Assert.Equal(new[] { "Lead Information", "Address Information" }, pane.GroupCombo.Items.Cast<string>());
            Assert.Equal("First Name", pane.FieldList.GetItemText(pane.FieldList.Items[0]));

            word.ActiveDocument.Content.Text = "Dear , from ";
            // Start 5 puts the insertion point after Dear and its space, so the first field lands
            // before the comma; the second one goes at the end of the text.
            word.Selection.Start = 5;
            pane.FieldList.SelectedValue = "Last_Name";
            pane.ButtonInsert.PerformClick();
            word.Selection.Start = word.ActiveDocument.Content.Text.Length;
            // After switching group, City can be chosen in FieldList, which held the Lead
            // Information fields before.
            pane.GroupCombo.SelectedItem = "Address Information";
            pane.FieldList.SelectedValue = "City";
            pane.ButtonInsert.PerformClick();
            Assert.Equal("Dear { MERGEFIELD Last_Name }, from { MERGEFIELD City }", word.ActiveDocument.Content.Text);

            pane.TxtTemplateName.Text = "Welcome";
            Assert.Contains(Properties.Resources.MsgBox_TemplateSaved, Assert.Single(Host.Dialogs(() => pane.ButtonSave.PerformClick())));

            // The saved template is fetched back from the server into a temporary file to check
            // what was stored.
            string id = AddInLoader.LoadTemplateListBox("Leads").Select("TemplateName = 'Welcome.docx'").Single()["TemplateID"].ToString();
            string saved = Path.GetTempFileName();
            new EvdezaCRMHandler().downloadTemplateFromCRM(id, "Welcome.docx", saved);
            Assert.Equal("Dear { MERGEFIELD Last_Name }, from { MERGEFIELD City }", File.ReadAllText(saved));
        }

        [Fact]
        public void MergeFillsTheChosenTemplateWithTheChosenRecords()
        {
            Word.Application word = Host.Start();
            Forms.PanelUserControl pane = openLeads(true);
            word.ActiveDocument.Content.Text = Letter;
            // The template is uploaded from the document's text, the document is then emptied, and
            // setMergeTemplateDefault reloads the list so Greeting.docx can be found in it.
            Assert.True(AddInLoader.UploadTemplate("Greeting", ".docx", ""));
            word.ActiveDocument.Content.Text = "";
            pane.setMergeTemplateDefault();

            pane.TemplateList.SelectedIndex = pane.TemplateList.FindStringExact("Greeting.docx");
            pane.ButtonNext.PerformClick();
            mergeTwoRecords(pane);

            Assert.Equal(Merged, word.ActiveDocument.Content.Text);
            Assert.Equal(2, word.Documents.Count);
            Assert.Empty(Directory.GetFiles(AppFolderConstants.TemplateFolder));
        }

        [Fact]
        public void MergeFillsTheDocumentBeingBuilt()
        {
            Word.Application word = Host.Start();
            Forms.PanelUserControl pane = openLeads(false);
            word.ActiveDocument.Content.Text = Letter;

            // Here the open document, not a saved template, supplies the merge fields.
            pane.ButtonMergeRecords.PerformClick();
            mergeTwoRecords(pane);

            Assert.Equal(Merged, word.ActiveDocument.Content.Text);
        }

        [Fact]
        public void RecordsPageBy50AndNarrowBySearch()
        {
            Host.Start();
            Forms.PanelUserControl pane = openLeads(false);
            pane.ButtonMergeRecords.PerformClick();
            // A page holds 50 rows, as the server takes 50 at a time; on the first page there is
            // no previous page.
            Assert.Equal(50, pane.RecordGrid.Rows.Count);
            Assert.Equal("1 to 50", pane.LblRange.Text);
            Assert.False(pane.ButtonPrevious.Enabled);

            pane.ButtonNextPage.PerformClick();
            // The second page starts at record 1051 and holds 20 rows, so the label ends at 70 and
            // Next page turns off because nothing follows.
            Assert.Equal("51 to 70", pane.LblRange.Text);
            Assert.Equal("1051", pane.RecordGrid.Rows[0].Cells[0].Value);
            Assert.False(pane.ButtonNextPage.Enabled);
            pane.ButtonPrevious.PerformClick();
            Assert.Equal("1 to 50", pane.LblRange.Text);

            // The server matches names case-insensitively, so smith finds Smith; the range label
            // starts again at 1 and the count stays under a full page.
            pane.TxtSearch.Text = "smith";
            pane.ButtonSearch.PerformClick();
            DataGridViewRow[] rows = pane.RecordGrid.Rows.Cast<DataGridViewRow>().ToArray();
            Assert.InRange(rows.Length, 1, 49);
            Assert.All(rows, row => Assert.Contains("Smith", row.Cells[1].Value.ToString()));
            Assert.Equal("1 to " + rows.Length, pane.LblRange.Text);
        }
    }
}
