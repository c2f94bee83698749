/*
 * Lays out the task pane as a module combo on top and three panels of equal size at one spot
 * beneath it, which showPanel toggles. The lists bind by member name, so field data must expose
 * display_name and id, and template data must expose TemplateName and TemplateID.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    public partial class PanelUserControl
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        internal Label LblModule;
        internal ComboBox ModuleCombo;
        internal Panel CreatePanel;
        internal Label LblGroup;
        internal ComboBox GroupCombo;
        internal ListBox FieldList;
        internal Button ButtonInsert;
        internal Label LblTemplateName;
        internal TextBox TxtTemplateName;
        internal ComboBox ExtCombo;
        internal Label LblDescription;
        internal TextBox TxtDescription;
        internal Button ButtonSave;
        internal Button ButtonMergeRecords;
        internal Panel MergePanel;
        internal Label LblTemplates;
        internal ListBox TemplateList;
        internal Button ButtonNext;
        internal Panel RecordPanel;
        internal Label LblView;
        internal ComboBox ViewCombo;
        internal TextBox TxtSearch;
        internal Button ButtonSearch;
        /// <summary>
        /// RecordGrid is read-only with full-row multi-select, so ButtonMerge_Click can collect
        /// several records through Row.Selected.
        /// </summary>
        internal DataGridView RecordGrid;
        internal Button ButtonPrevious;
        internal Label LblRange;
        internal Button ButtonNextPage;
        internal Button ButtonBack;
        internal Button ButtonMerge;
        /// <summary>
        /// This hidden first column holds the record id that ButtonMerge_Click reads as Cells[0];
        /// reordering the columns would change which value is merged.
        /// </summary>
        internal DataGridViewTextBoxColumn ColumnId;
        internal DataGridViewTextBoxColumn ColumnName;

        /// <summary>
        /// The three panels share one place under the module combo; one is shown at a time.
        /// </summary>
        private void InitializeComponent()
        {
            this.LblModule = new System.Windows.Forms.Label();
            this.ModuleCombo = new System.Windows.Forms.ComboBox();
            this.CreatePanel = new System.Windows.Forms.Panel();
            this.LblGroup = new System.Windows.Forms.Label();
            this.GroupCombo = new System.Windows.Forms.ComboBox();
            this.FieldList = new System.Windows.Forms.ListBox();
            this.ButtonInsert = new System.Windows.Forms.Button();
            this.LblTemplateName = new System.Windows.Forms.Label();
            this.TxtTemplateName = new System.Windows.Forms.TextBox();
            this.ExtCombo = new System.Windows.Forms.ComboBox();
            this.LblDescription = new System.Windows.Forms.Label();
            this.TxtDescription = new System.Windows.Forms.TextBox();
            this.ButtonSave = new System.Windows.Forms.Button();
            this.ButtonMergeRecords = new System.Windows.Forms.Button();
            this.MergePanel = new System.Windows.Forms.Panel();
            this.LblTemplates = new System.Windows.Forms.Label();
            this.TemplateList = new System.Windows.Forms.ListBox();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.RecordPanel = new System.Windows.Forms.Panel();
            this.LblView = new System.Windows.Forms.Label();
            this.ViewCombo = new System.Windows.Forms.ComboBox();
            this.TxtSearch = new System.Windows.Forms.TextBox();
            this.ButtonSearch = new System.Windows.Forms.Button();
            this.RecordGrid = new System.Windows.Forms.DataGridView();
            this.ButtonPrevious = new System.Windows.Forms.Button();
            this.LblRange = new System.Windows.Forms.Label();
            this.ButtonNextPage = new System.Windows.Forms.Button();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.ButtonMerge = new System.Windows.Forms.Button();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // LblModule
            // 
            this.LblModule.Location = new System.Drawing.Point(10, 10);
            this.LblModule.Name = "LblModule";
            this.LblModule.Size = new System.Drawing.Size(280, 20);
            // 
            // ModuleCombo
            // 
            this.ModuleCombo.Location = new System.Drawing.Point(10, 32);
            this.ModuleCombo.Name = "ModuleCombo";
            this.ModuleCombo.Size = new System.Drawing.Size(280, 24);
            this.ModuleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModuleCombo.SelectedIndexChanged += new System.EventHandler(this.ModuleCombo_SelectedIndexChanged);
            // 
            // CreatePanel
            // 
            this.CreatePanel.Location = new System.Drawing.Point(0, 65);
            this.CreatePanel.Name = "CreatePanel";
            this.CreatePanel.Size = new System.Drawing.Size(300, 500);
            // 
            // LblGroup
            // 
            this.CreatePanel.Controls.Add(this.LblGroup);
            this.LblGroup.Location = new System.Drawing.Point(10, 0);
            this.LblGroup.Name = "LblGroup";
            this.LblGroup.Size = new System.Drawing.Size(280, 20);
            // 
            // GroupCombo
            // 
            this.CreatePanel.Controls.Add(this.GroupCombo);
            this.GroupCombo.Location = new System.Drawing.Point(10, 22);
            this.GroupCombo.Name = "GroupCombo";
            this.GroupCombo.Size = new System.Drawing.Size(280, 24);
            this.GroupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GroupCombo.SelectedIndexChanged += new System.EventHandler(this.GroupCombo_SelectedIndexChanged);
            // 
            // FieldList
            // 
            this.CreatePanel.Controls.Add(this.FieldList);
            this.FieldList.Location = new System.Drawing.Point(10, 55);
            this.FieldList.Name = "FieldList";
            this.FieldList.Size = new System.Drawing.Size(280, 200);
            this.FieldList.DisplayMember = "display_name";
            this.FieldList.ValueMember = "id";
            this.FieldList.DoubleClick += new System.EventHandler(this.ButtonInsert_Click);
            // 
            // ButtonInsert
            // 
            this.CreatePanel.Controls.Add(this.ButtonInsert);
            this.ButtonInsert.Location = new System.Drawing.Point(10, 262);
            this.ButtonInsert.Name = "ButtonInsert";
            this.ButtonInsert.Size = new System.Drawing.Size(280, 30);
            this.ButtonInsert.Click += new System.EventHandler(this.ButtonInsert_Click);
            // 
            // LblTemplateName
            // 
            this.CreatePanel.Controls.Add(this.LblTemplateName);
            this.LblTemplateName.Location = new System.Drawing.Point(10, 305);
            this.LblTemplateName.Name = "LblTemplateName";
            this.LblTemplateName.Size = new System.Drawing.Size(280, 20);
            // 
            // TxtTemplateName
            // 
            this.CreatePanel.Controls.Add(this.TxtTemplateName);
            this.TxtTemplateName.Location = new System.Drawing.Point(10, 327);
            this.TxtTemplateName.Name = "TxtTemplateName";
            this.TxtTemplateName.Size = new System.Drawing.Size(200, 24);
            // 
            // ExtCombo
            // 
            this.CreatePanel.Controls.Add(this.ExtCombo);
            this.ExtCombo.Location = new System.Drawing.Point(215, 327);
            this.ExtCombo.Name = "ExtCombo";
            this.ExtCombo.Size = new System.Drawing.Size(75, 24);
            this.ExtCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExtCombo.Items.AddRange(new object[] { ".docx", ".doc" });
            this.ExtCombo.SelectedIndex = 0;
            // 
            // LblDescription
            // 
            this.CreatePanel.Controls.Add(this.LblDescription);
            this.LblDescription.Location = new System.Drawing.Point(10, 360);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Size = new System.Drawing.Size(280, 20);
            // 
            // TxtDescription
            // 
            this.CreatePanel.Controls.Add(this.TxtDescription);
            this.TxtDescription.Location = new System.Drawing.Point(10, 382);
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.Size = new System.Drawing.Size(280, 24);
            // 
            // ButtonSave
            // 
            this.CreatePanel.Controls.Add(this.ButtonSave);
            this.ButtonSave.Location = new System.Drawing.Point(10, 420);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new System.Drawing.Size(280, 30);
            this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // ButtonMergeRecords
            // 
            this.CreatePanel.Controls.Add(this.ButtonMergeRecords);
            this.ButtonMergeRecords.Location = new System.Drawing.Point(10, 460);
            this.ButtonMergeRecords.Name = "ButtonMergeRecords";
            this.ButtonMergeRecords.Size = new System.Drawing.Size(280, 30);
            this.ButtonMergeRecords.Click += new System.EventHandler(this.ButtonMergeRecords_Click);
            // 
            // MergePanel
            // 
            this.MergePanel.Location = new System.Drawing.Point(0, 65);
            this.MergePanel.Name = "MergePanel";
            this.MergePanel.Size = new System.Drawing.Size(300, 500);
            // 
            // LblTemplates
            // 
            this.MergePanel.Controls.Add(this.LblTemplates);
            this.LblTemplates.Location = new System.Drawing.Point(10, 0);
            this.LblTemplates.Name = "LblTemplates";
            this.LblTemplates.Size = new System.Drawing.Size(280, 20);
            // 
            // TemplateList
            // 
            this.MergePanel.Controls.Add(this.TemplateList);
            this.TemplateList.Location = new System.Drawing.Point(10, 22);
            this.TemplateList.Name = "TemplateList";
            this.TemplateList.Size = new System.Drawing.Size(280, 300);
            this.TemplateList.DisplayMember = "TemplateName";
            this.TemplateList.ValueMember = "TemplateID";
            // 
            // ButtonNext
            // 
            this.MergePanel.Controls.Add(this.ButtonNext);
            this.ButtonNext.Location = new System.Drawing.Point(10, 330);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(280, 30);
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // RecordPanel
            // 
            this.RecordPanel.Location = new System.Drawing.Point(0, 65);
            this.RecordPanel.Name = "RecordPanel";
            this.RecordPanel.Size = new System.Drawing.Size(300, 500);
            // 
            // LblView
            // 
            this.RecordPanel.Controls.Add(this.LblView);
            this.LblView.Location = new System.Drawing.Point(10, 0);
            this.LblView.Name = "LblView";
            this.LblView.Size = new System.Drawing.Size(280, 20);
            // 
            // ViewCombo
            // 
            this.RecordPanel.Controls.Add(this.ViewCombo);
            this.ViewCombo.Location = new System.Drawing.Point(10, 22);
            this.ViewCombo.Name = "ViewCombo";
            this.ViewCombo.Size = new System.Drawing.Size(280, 24);
            this.ViewCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewCombo.SelectedIndexChanged += new System.EventHandler(this.ViewCombo_SelectedIndexChanged);
            // 
            // TxtSearch
            // 
            this.RecordPanel.Controls.Add(this.TxtSearch);
            this.TxtSearch.Location = new System.Drawing.Point(10, 55);
            this.TxtSearch.Name = "TxtSearch";
            this.TxtSearch.Size = new System.Drawing.Size(190, 24);
            // 
            // ButtonSearch
            // 
            this.RecordPanel.Controls.Add(this.ButtonSearch);
            this.ButtonSearch.Location = new System.Drawing.Point(205, 54);
            this.ButtonSearch.Name = "ButtonSearch";
            this.ButtonSearch.Size = new System.Drawing.Size(85, 26);
            this.ButtonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // RecordGrid
            // 
            this.RecordPanel.Controls.Add(this.RecordGrid);
            this.RecordGrid.Location = new System.Drawing.Point(10, 90);
            this.RecordGrid.Name = "RecordGrid";
            this.RecordGrid.Size = new System.Drawing.Size(280, 330);
            this.RecordGrid.AllowUserToAddRows = false;
            this.RecordGrid.AllowUserToDeleteRows = false;
            this.RecordGrid.ReadOnly = true;
            this.RecordGrid.RowHeadersVisible = false;
            this.RecordGrid.ColumnHeadersVisible = false;
            this.RecordGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.RecordGrid.MultiSelect = true;
            this.RecordGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.RecordGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnId, this.ColumnName });
            // 
            // ButtonPrevious
            // 
            this.RecordPanel.Controls.Add(this.ButtonPrevious);
            this.ButtonPrevious.Location = new System.Drawing.Point(10, 428);
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.Size = new System.Drawing.Size(80, 28);
            this.ButtonPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
            // 
            // LblRange
            // 
            this.RecordPanel.Controls.Add(this.LblRange);
            this.LblRange.Location = new System.Drawing.Point(95, 432);
            this.LblRange.Name = "LblRange";
            this.LblRange.Size = new System.Drawing.Size(110, 20);
            this.LblRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ButtonNextPage
            // 
            this.RecordPanel.Controls.Add(this.ButtonNextPage);
            this.ButtonNextPage.Location = new System.Drawing.Point(210, 428);
            this.ButtonNextPage.Name = "ButtonNextPage";
            this.ButtonNextPage.Size = new System.Drawing.Size(80, 28);
            this.ButtonNextPage.Click += new System.EventHandler(this.ButtonNextPage_Click);
            // 
            // ButtonBack
            // 
            this.RecordPanel.Controls.Add(this.ButtonBack);
            this.ButtonBack.Location = new System.Drawing.Point(10, 465);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.Size = new System.Drawing.Size(135, 30);
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // ButtonMerge
            // 
            this.RecordPanel.Controls.Add(this.ButtonMerge);
            this.ButtonMerge.Location = new System.Drawing.Point(155, 465);
            this.ButtonMerge.Name = "ButtonMerge";
            this.ButtonMerge.Size = new System.Drawing.Size(135, 30);
            this.ButtonMerge.Click += new System.EventHandler(this.ButtonMerge_Click);
            // 
            // ColumnId
            // 
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.Visible = false;
            // 
            // ColumnName
            // 
            this.ColumnName.Name = "ColumnName";
            // 
            // PanelUserControl
            // 
            this.Controls.Add(this.LblModule);
            this.Controls.Add(this.ModuleCombo);
            this.Controls.Add(this.CreatePanel);
            this.Controls.Add(this.MergePanel);
            this.Controls.Add(this.RecordPanel);
            this.Name = "PanelUserControl";
            this.Size = new System.Drawing.Size(300, 570);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
