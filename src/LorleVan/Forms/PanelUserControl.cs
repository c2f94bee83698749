/*
 * Drives a Word task pane whose three panels share one spot. Create mode inserts a module's fields
 * into the document and saves it as a template, while merge mode picks a stored template; both
 * then page through records, and the selected rows are merged. setCreateTemplateDefault or
 * setMergeTemplateDefault has to be called first, because it sets mergeMode and fills the module
 * combo, and the module, back and merge handlers all branch on mergeMode. All data loading, paging
 * state and the merge itself go through AddInLoader.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    /// <summary>
    /// The task pane: builds a template from the module's fields (create mode) or picks a saved one
    /// (merge mode), then chooses the records to merge with.
    /// </summary>
    public partial class PanelUserControl : UserControl
    {
        // In merge mode the records go into a downloaded template, else into the document being built.
        private bool mergeMode;

        public PanelUserControl()
        {
            InitializeComponent();
            setText();
        }

        private void setText()
        {
            LblModule.Text = Properties.Resources.Pane_Module;
            LblGroup.Text = Properties.Resources.Pane_FieldGroup;
            ButtonInsert.Text = Properties.Resources.Pane_InsertField;
            LblTemplateName.Text = Properties.Resources.Pane_TemplateName;
            LblDescription.Text = Properties.Resources.Pane_Description;
            ButtonSave.Text = Properties.Resources.Pane_SaveTemplate;
            ButtonMergeRecords.Text = Properties.Resources.Pane_MergeRecords;
            LblTemplates.Text = Properties.Resources.Pane_Templates;
            ButtonNext.Text = Properties.Resources.Pane_Next;
            LblView.Text = Properties.Resources.Pane_View;
            ButtonSearch.Text = Properties.Resources.Pane_Search;
            ButtonPrevious.Text = Properties.Resources.Pane_Previous;
            ButtonNextPage.Text = Properties.Resources.Pane_Next;
            ButtonBack.Text = Properties.Resources.Pane_Back;
            ButtonMerge.Text = Properties.Resources.Pane_Merge;
        }

        public void setCreateTemplateDefault()
        {
            // mergeMode is set before loadModules, so if filling or selecting the combo raises
            // ModuleCombo_SelectedIndexChanged, that handler already takes the right branch.
            mergeMode = false;
            showPanel(CreatePanel);
            loadModules();
        }

        public void setMergeTemplateDefault()
        {
            mergeMode = true;
            showPanel(MergePanel);
            loadModules();
        }

        private void loadModules()
        {
            AddInLoader.LoadModuleCombo(ModuleCombo);
            AddInLoader.SetModuleSelected(ModuleCombo);
        }

        /// <summary>
        /// Exactly one panel is left visible; passing a panel other than these three would hide all
        /// of them.
        /// </summary>
        private void showPanel(Panel panel)
        {
            CreatePanel.Visible = panel == CreatePanel;
            MergePanel.Visible = panel == MergePanel;
            RecordPanel.Visible = panel == RecordPanel;
            // The records are chosen from the module picked before.
            ModuleCombo.Enabled = panel != RecordPanel;
        }

        private void ModuleCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example after the combo is
            // cleared, so there is no item to read.
            if (ModuleCombo.SelectedIndex < 0)
                return;
            string module = ModuleCombo.SelectedItem.ToString();
            AddInLoader.setLastSelectedModule(module);
            if (mergeMode)
            {
                TemplateList.DataSource = AddInLoader.LoadTemplateListBox(module);
            }
            else
            {
                // Setting the first group raises GroupCombo_SelectedIndexChanged when the index
                // actually changes, and that handler fills FieldList for the group; an empty group
                // list leaves FieldList as it was.
                AddInLoader.getModuleFields();
                AddInLoader.LoadSubModuleCombo(GroupCombo, module);
                if (GroupCombo.Items.Count > 0)
                    GroupCombo.SelectedIndex = 0;
            }
        }

        private void GroupCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            FieldList.DataSource = AddInLoader.LoadFieldList(GroupCombo.Text);
        }

        // Adds a merge field named by the field's id at the caret of the active document.
        private void ButtonInsert_Click(object sender, EventArgs e)
        {
            // FieldList binds ValueMember to id, so SelectedValue is the field id. With nothing
            // selected, a click here or a double-click on the list does nothing.
            if (FieldList.SelectedValue == null)
                return;
            Microsoft.Office.Interop.Word.Application word = AddInLoader.wordApplication;
            word.ActiveDocument.MailMerge.Fields.Add(word.Selection.Range, FieldList.SelectedValue.ToString());
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // The name and description are trimmed, and the extension is .docx or .doc from
            // ExtCombo; the confirmation shows only when UploadTemplate returns true.
            if (AddInLoader.UploadTemplate(TxtTemplateName.Text.Trim(), ExtCombo.Text, TxtDescription.Text.Trim()))
                MessageBox.Show(Properties.Resources.MsgBox_TemplateSaved, string.Format(Properties.Resources.MsgBox1_Title, UrlConstantClass.productName), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            if (TemplateList.SelectedValue != null)
                showRecordChoice();
        }

        private void ButtonMergeRecords_Click(object sender, EventArgs e)
        {
            // Create mode has no template to choose, so it goes straight to the records.
            showRecordChoice();
        }

        // Choosing the preselected view loads its first page.
        private void showRecordChoice()
        {
            showPanel(RecordPanel);
            // Clearing the search first means the view preselected by LoadSelectRecordPanel loads
            // unfiltered.
            TxtSearch.Text = "";
            AddInLoader.LoadSelectRecordPanel(ViewCombo);
        }

        private void ViewCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ViewCombo.SelectedIndex >= 0)
                loadRecords(0);
        }

        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            loadRecords(0);
        }

        private void ButtonPrevious_Click(object sender, EventArgs e)
        {
            loadRecords(-1);
        }

        private void ButtonNextPage_Click(object sender, EventArgs e)
        {
            loadRecords(1);
        }

        // index 0 loads the first page, -1 and 1 the page before and after; a page holds 50 records.
        private void loadRecords(int index)
        {
            // cvRecordsStartingIndex is read after the load. A start of 1 disables Previous, and
            // Next stays enabled only for a full page: 50 rows keep it on, while 37 turn it off.
            AddInLoader.LoadCVRecords_DataGrid(ViewCombo.Text, TxtSearch.Text.Trim(), index, RecordGrid, LblRange);
            ButtonPrevious.Enabled = AddInLoader.cvRecordsStartingIndex > 1;
            ButtonNextPage.Enabled = RecordGrid.Rows.Count == 50;
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            showPanel(mergeMode ? MergePanel : CreatePanel);
        }

        private void ButtonMerge_Click(object sender, EventArgs e)
        {
            ArrayList ids = new ArrayList();
            foreach (DataGridViewRow row in RecordGrid.Rows)
            {
                // Ids come from the hidden first column of each selected row, in grid order; if no
                // row is selected, an empty list is passed.
                if (row.Selected)
                    ids.Add(row.Cells[0].Value.ToString());
            }
            if (mergeMode)
            {
                // In merge mode the chosen template is downloaded, by id and display name, before
                // MergeRecords runs on it.
                AddInLoader.downloadTemplate(TemplateList.SelectedValue.ToString(), TemplateList.Text);
                AddInLoader.MergeRecords(ids, 2);
            }
            else
                AddInLoader.MergeRecords(ids, 1);
        }
    }
}
