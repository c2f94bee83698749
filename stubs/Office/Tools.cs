// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Ribbon, .Word): only the members the add-in
// calls, plus what a host needs to start the add-in and show its ribbon and task panes. Ribbon
// buttons are backed by WinForms ToolStrip items so a host window can show them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase : Component
    {
        public event EventHandler Startup;

        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

        public RibbonBase[] Ribbons { get; private set; }

        protected abstract RibbonBase[] CreateRibbonObjects();

        /// <summary>What the host does on loading the add-in: ribbons, then Startup, then the ribbons' Load.</summary>
        public void Start()
        {
            Ribbons = CreateRibbonObjects();
            Startup?.Invoke(this, EventArgs.Empty);
            foreach (RibbonBase ribbon in Ribbons)
                ribbon.OnLoad();
        }
    }

    public class CustomTaskPane
    {
        private bool visible;

        public CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public UserControl Control { get; }

        public string Title { get; }

        public event EventHandler VisibleChanged;

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class CustomTaskPaneCollection : List<CustomTaskPane>
    {
        public CustomTaskPane Add(UserControl control, string title)
        {
            CustomTaskPane pane = new CustomTaskPane(control, title);
            Add(pane);
            return pane;
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonControlEventArgs : EventArgs { }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }

        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }

        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
    }

    public class RibbonBase : Component
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public event RibbonUIEventHandler Load;

        internal void OnLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        public RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return factory.ribbons.OfType<T>().FirstOrDefault();
        }
    }

    public abstract class RibbonControl : Component
    {
        public string Name { get; set; }

        /// <summary>The WinForms item that shows this control in the host's window.</summary>
        public abstract ToolStripItem ToolStripItem { get; }
    }

    public class RibbonTab : RibbonControl
    {
        private readonly ToolStripLabel item = new ToolStripLabel();

        public override ToolStripItem ToolStripItem { get { return item; } }

        public string Label { get { return item.Text; } set { item.Text = value; } }

        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonControl
    {
        private readonly ToolStripSeparator item = new ToolStripSeparator();

        public override ToolStripItem ToolStripItem { get { return item; } }

        /// <summary>
        /// The label is only stored and never shown, since the group appears as a bare separator;
        /// in Word a group's label shows beneath its controls.
        /// </summary>
        public string Label { get; set; }

        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        private readonly ToolStripButton item = new ToolStripButton();

        public RibbonButton()
        {
            item.TextImageRelation = TextImageRelation.ImageAboveText;
            item.Click += (sender, e) =>
            {
                // Word drops an error from an add-in's handler and goes on.
                try
                {
                    Click?.Invoke(this, new RibbonControlEventArgs());
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            };
        }

        public override ToolStripItem ToolStripItem { get { return item; } }

        public string Label { get { return item.Text; } set { item.Text = value; } }

        public Image Image { get { return item.Image; } set { item.Image = value; } }

        public bool Enabled { get { return item.Enabled; } set { item.Enabled = value; } }

        public event RibbonControlEventHandler Click;
    }
}
