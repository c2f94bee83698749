/*
 * Lays out the sign-in dialog as an info label, a keep-signed-in check box, and Sign in and Cancel
 * buttons. Enter clicks Sign in and Esc clicks Cancel, which also closes the dialog with
 * DialogResult.Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace LorleVan.Forms
{
    public partial class LoginForm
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
        internal Label LblInfo;
        internal CheckBox ChkKeepSignedIn;
        internal Button ButtonSignIn;
        internal Button ButtonCancel;

        private void InitializeComponent()
        {
            this.LblInfo = new System.Windows.Forms.Label();
            this.ChkKeepSignedIn = new System.Windows.Forms.CheckBox();
            this.ButtonSignIn = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblInfo
            // 
            this.LblInfo.Location = new System.Drawing.Point(20, 20);
            this.LblInfo.Name = "LblInfo";
            this.LblInfo.Size = new System.Drawing.Size(400, 50);
            this.LblInfo.TabIndex = 0;
            // 
            // ChkKeepSignedIn
            // 
            this.ChkKeepSignedIn.Location = new System.Drawing.Point(20, 80);
            this.ChkKeepSignedIn.Name = "ChkKeepSignedIn";
            this.ChkKeepSignedIn.Size = new System.Drawing.Size(400, 28);
            this.ChkKeepSignedIn.TabIndex = 1;
            this.ChkKeepSignedIn.CheckedChanged += new System.EventHandler(this.ChkKeepSignedIn_CheckedChanged);
            // 
            // ButtonSignIn
            // 
            this.ButtonSignIn.Location = new System.Drawing.Point(110, 125);
            this.ButtonSignIn.Name = "ButtonSignIn";
            this.ButtonSignIn.Size = new System.Drawing.Size(150, 38);
            this.ButtonSignIn.TabIndex = 2;
            this.ButtonSignIn.Click += new System.EventHandler(this.ButtonSignIn_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(270, 125);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(150, 38);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.ButtonSignIn;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(440, 180);
            this.Controls.Add(this.LblInfo);
            this.Controls.Add(this.ChkKeepSignedIn);
            this.Controls.Add(this.ButtonSignIn);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LoginForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
