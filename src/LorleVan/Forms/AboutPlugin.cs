/*
 * Shows a fixed about dialog whose title, icon and labels come from resources and the product
 * constants, with the version read from this assembly's name; the OK button closes it.
 */
using System;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    public partial class AboutPlugin : Form
    {
        public AboutPlugin()
        {
            InitializeComponent();
            // setText writes to the labels and button that InitializeComponent creates, so it has
            // to run after it.
            setText();
        }

        private void setText()
        {
            Text = string.Format(Properties.Resources.About_Title, UrlConstantClass.productName);

            Icon = Properties.Resources.favicon;

            LblProduct.Text = UrlConstantClass.productName;
            LblCompany.Text = UrlConstantClass.companyName;
            LblVersion.Text = string.Format(Properties.Resources.About_Version, GetType().Assembly.GetName().Version);
            ButtonOK.Text = Properties.Resources.Common_OK;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
