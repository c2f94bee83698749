// The example host: does Word's part with the stand-in Word (stubs/Office), starts the add-in in it
// and shows one window with the ribbon buttons, the active document's text (its caret is Word's
// selection) and the add-in's task pane while that is visible.
using System;
using System.Drawing;
using System.Windows.Forms;
using LorleVan;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

static class Program
{
    [STAThread]
    static void Main()
    {
        Word.Application word = new Word.Application();
        object missing = Type.Missing;
        word.Documents.Add(ref missing, ref missing, ref missing, ref missing);

        Form window = new Form { Text = "Word", Size = new Size(1100, 750) };
        ToolStrip ribbon = new ToolStrip { ImageScalingSize = new Size(32, 32) };
        TextBox text = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        Panel pane = new Panel { Dock = DockStyle.Right, Width = 310 };
        window.Controls.Add(text);
        window.Controls.Add(pane);
        window.Controls.Add(ribbon);

        EventHandler showDocument = (sender, e) =>
        {
            text.Text = word.ActiveDocument.Content.Text;
            text.SelectionStart = word.Selection.Start;
        };
        word.DocumentChange += doc =>
        {
            if (doc == null)
                return;
            doc.ContentChanged -= showDocument;
            doc.ContentChanged += showDocument;
            showDocument(doc, EventArgs.Empty);
        };
        text.TextChanged += (sender, e) => word.ActiveDocument.Content.Text = text.Text;
        // The caret is handed to Word when the text loses focus, e.g. to the pane's Insert button.
        text.Leave += (sender, e) => word.Selection.Start = text.SelectionStart;

        ThisAddIn addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), word);
        addIn.Start();
        foreach (RibbonBase addInRibbon in addIn.Ribbons)
            foreach (RibbonTab tab in addInRibbon.Tabs)
            {
                ribbon.Items.Add(tab.ToolStripItem);
                foreach (RibbonGroup group in tab.Groups)
                {
                    ribbon.Items.Add(group.ToolStripItem);
                    foreach (RibbonControl control in group.Items)
                        ribbon.Items.Add(control.ToolStripItem);
                }
            }
        foreach (CustomTaskPane taskPane in addIn.CustomTaskPanes)
        {
            taskPane.Control.Dock = DockStyle.Fill;
            pane.Controls.Add(taskPane.Control);
            pane.Visible = taskPane.Visible;
            taskPane.VisibleChanged += (sender, e) => pane.Visible = taskPane.Visible;
        }
        Application.Run(window);
    }
}
