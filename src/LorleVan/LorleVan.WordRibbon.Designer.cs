namespace LorleVan {
    
    
    partial class WordRibbon {
        
        private System.ComponentModel.IContainer components = null;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonTab Evdeza;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SignIn;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SignOut;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Create;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Merge;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SendLog;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Help;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton About;
        
        /// <summary>
        /// Labels and images are set later by setText, from the resources.
        /// </summary>
        private void InitializeComponent() {
            this.Evdeza = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.SignIn = this.Factory.CreateRibbonButton();
            this.SignOut = this.Factory.CreateRibbonButton();
            this.Create = this.Factory.CreateRibbonButton();
            this.Merge = this.Factory.CreateRibbonButton();
            this.SendLog = this.Factory.CreateRibbonButton();
            this.Help = this.Factory.CreateRibbonButton();
            this.About = this.Factory.CreateRibbonButton();
            // 
            // Evdeza
            // 
            this.Evdeza.Groups.Add(this.group1);
            this.Evdeza.Groups.Add(this.group2);
            this.Evdeza.Groups.Add(this.group3);
            this.Evdeza.Name = "Evdeza";
            // 
            // group1
            // 
            this.group1.Items.Add(this.SignIn);
            this.group1.Items.Add(this.SignOut);
            this.group1.Name = "group1";
            // 
            // group2
            // 
            this.group2.Items.Add(this.Create);
            this.group2.Items.Add(this.Merge);
            this.group2.Name = "group2";
            // 
            // group3
            // 
            this.group3.Items.Add(this.SendLog);
            this.group3.Items.Add(this.Help);
            this.group3.Items.Add(this.About);
            this.group3.Name = "group3";
            // 
            // buttons
            // 
            this.SignIn.Name = "SignIn";
            this.SignIn.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SignIn_Click);
            this.SignOut.Name = "SignOut";
            this.SignOut.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SignOut_Click);
            this.Create.Name = "Create";
            this.Create.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Create_Click);
            this.Merge.Name = "Merge";
            this.Merge.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Merge_Click);
            this.SendLog.Name = "SendLog";
            this.SendLog.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SendLog_Click);
            this.Help.Name = "Help";
            this.Help.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Help_Click);
            this.About.Name = "About";
            this.About.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.About_Click);
            // 
            // WordRibbon
            // 
            this.Tabs.Add(this.Evdeza);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.WordRibbon_Load);
        }
    }
}
