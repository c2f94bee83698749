/*
 * Lays out the about dialog as three stacked labels above an OK button. That button is also the
 * accept button, so Enter closes the dialog with DialogResult.OK; the components are disposed with
 * the form.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    public partial class AboutPlugin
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

        #region Windows Form Designer generated code
        internal Label LblProduct;
        internal Label LblCompany;
        internal Label LblVersion;
        internal Button ButtonOK;

        private void InitializeComponent()
        {
            this.LblProduct = new System.Windows.Forms.Label();
            this.LblCompany = new System.Windows.Forms.Label();
            this.LblVersion = new System.Windows.Forms.Label();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblProduct
            // 
            this.LblProduct.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblProduct.Location = new System.Drawing.Point(20, 20);
            this.LblProduct.Name = "LblProduct";
            this.LblProduct.Size = new System.Drawing.Size(360, 30);
            this.LblProduct.TabIndex = 0;
            // 
            // LblCompany
            // 
            this.LblCompany.Location = new System.Drawing.Point(20, 60);
            this.LblCompany.Name = "LblCompany";
            this.LblCompany.Size = new System.Drawing.Size(360, 25);
            this.LblCompany.TabIndex = 1;
            // 
            // LblVersion
            // 
            this.LblVersion.Location = new System.Drawing.Point(20, 90);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new System.Drawing.Size(360, 25);
            this.LblVersion.TabIndex = 2;
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(230, 130);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(150, 38);
            this.ButtonOK.TabIndex = 3;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // AboutPlugin
            // 
            this.AcceptButton = this.ButtonOK;
            this.ClientSize = new System.Drawing.Size(400, 185);
            this.Controls.Add(this.LblProduct);
            this.Controls.Add(this.LblCompany);
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AboutPlugin";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
