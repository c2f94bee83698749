/*
 * At Startup it picks this run's random number, builds an AddInLoader on Word's Application, adds
 * the panel as a hidden task pane titled with the product name, then runs ribbonLoad.
 * InternalStartup, called from the constructor, hooks this handler to Startup.
 */
using System;
using LorleVan.Forms;

namespace LorleVan
{
    public partial class ThisAddIn
    {
        internal static PanelUserControl PanelUserControl;
        internal static Microsoft.Office.Tools.CustomTaskPane myCustomTaskPane;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // Set once per start: temporary templates and data sources carry it in their names.
            AddInLoader.RandomNumber = new Random().Next(100000, 1000000).ToString();
            new AddInLoader(Application);
            PanelUserControl = new PanelUserControl();
            myCustomTaskPane = CustomTaskPanes.Add(PanelUserControl, UrlConstantClass.productName);
            myCustomTaskPane.Visible = false;
            Globals.Ribbons.WordRibbon.ribbonLoad();
        }

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
        }
    }
}
