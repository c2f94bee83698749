/*
 * Builds the dialog's controls inside one group box, wires its handlers, and disposes the
 * container that owns the error provider.
 */
using System.ComponentModel;
using System.Windows.Forms;

using LorleVan.Properties;

namespace LorleVan.Forms
{
    public partial class SendLog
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
        internal GroupBox GroupBox1;
        internal Label LblProblem;
        internal RichTextBox TxtProblem;
        internal Button ButtonCancel;
        internal Button ButtonSend;
        internal RichTextBox TxtMessage;
        internal Label LblMessage;
        internal TextBox TxtLoginID;
        internal Label LblLoginID;
        internal TextBox TxtSubject;
        internal Label LblSubject;
        private ErrorProvider errorProvider1;

        /// <summary>
        /// Cancel is the form's CancelButton, so Escape triggers it, and it skips validation; the
        /// login and message boxes start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.LblProblem = new System.Windows.Forms.Label();
            this.TxtProblem = new System.Windows.Forms.RichTextBox();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonSend = new System.Windows.Forms.Button();
            this.TxtMessage = new System.Windows.Forms.RichTextBox();
            this.LblMessage = new System.Windows.Forms.Label();
            this.TxtLoginID = new System.Windows.Forms.TextBox();
            this.LblLoginID = new System.Windows.Forms.Label();
            this.TxtSubject = new System.Windows.Forms.TextBox();
            this.LblSubject = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.LblProblem);
            this.GroupBox1.Controls.Add(this.TxtProblem);
            this.GroupBox1.Controls.Add(this.ButtonCancel);
            this.GroupBox1.Controls.Add(this.ButtonSend);
            this.GroupBox1.Controls.Add(this.TxtMessage);
            this.GroupBox1.Controls.Add(this.LblMessage);
            this.GroupBox1.Controls.Add(this.TxtLoginID);
            this.GroupBox1.Controls.Add(this.LblLoginID);
            this.GroupBox1.Controls.Add(this.TxtSubject);
            this.GroupBox1.Controls.Add(this.LblSubject);
            this.GroupBox1.Location = new System.Drawing.Point(15, 6);
            this.GroupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.GroupBox1.Size = new System.Drawing.Size(672, 562);
            this.GroupBox1.TabIndex = 2;
            this.GroupBox1.TabStop = false;
            // 
            // LblProblem
            // 
            this.LblProblem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblProblem.Location = new System.Drawing.Point(10, 148);
            this.LblProblem.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.LblProblem.Name = "LblProblem";
            this.LblProblem.Size = new System.Drawing.Size(194, 28);
            this.LblProblem.TabIndex = 7;
            this.LblProblem.Text = "Your problem";
            this.LblProblem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtProblem
            // 
            this.TxtProblem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtProblem.ForeColor = System.Drawing.SystemColors.MenuText;
            this.TxtProblem.Location = new System.Drawing.Point(216, 146);
            this.TxtProblem.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.TxtProblem.Name = "TxtProblem";
            this.TxtProblem.Size = new System.Drawing.Size(428, 90);
            this.TxtProblem.TabIndex = 6;
            this.TxtProblem.Text = "";
            this.TxtProblem.TextChanged += new System.EventHandler(this.TxtProblem_TextChanged);
            this.TxtProblem.Validating += new System.ComponentModel.CancelEventHandler(this.TxtProblem_Validating);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.BackColor = System.Drawing.SystemColors.Highlight;
            this.ButtonCancel.CausesValidation = false;
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonCancel.ForeColor = System.Drawing.Color.Transparent;
            this.ButtonCancel.Location = new System.Drawing.Point(490, 512);
            this.ButtonCancel.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(150, 38);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = false;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonSend
            // 
            this.ButtonSend.BackColor = System.Drawing.SystemColors.Highlight;
            this.ButtonSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSend.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonSend.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonSend.ForeColor = System.Drawing.Color.Transparent;
            this.ButtonSend.Location = new System.Drawing.Point(328, 512);
            this.ButtonSend.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ButtonSend.Name = "ButtonSend";
            this.ButtonSend.Size = new System.Drawing.Size(150, 38);
            this.ButtonSend.TabIndex = 4;
            this.ButtonSend.Text = "Send";
            this.ButtonSend.UseVisualStyleBackColor = false;
            this.ButtonSend.Click += new System.EventHandler(this.ButtonSend_Click);
            // 
            // TxtMessage
            // 
            this.TxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtMessage.Enabled = false;
            this.TxtMessage.ForeColor = System.Drawing.SystemColors.MenuText;
            this.TxtMessage.Location = new System.Drawing.Point(218, 269);
            this.TxtMessage.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.TxtMessage.Name = "TxtMessage";
            this.TxtMessage.Size = new System.Drawing.Size(428, 227);
            this.TxtMessage.TabIndex = 3;
            this.TxtMessage.Text = "";
            // 
            // LblMessage
            // 
            this.LblMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblMessage.Location = new System.Drawing.Point(10, 271);
            this.LblMessage.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new System.Drawing.Size(194, 28);
            this.LblMessage.TabIndex = 0;
            this.LblMessage.Text = "Message";
            this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtLoginID
            // 
            this.TxtLoginID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtLoginID.Enabled = false;
            this.TxtLoginID.Location = new System.Drawing.Point(220, 85);
            this.TxtLoginID.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.TxtLoginID.Name = "TxtLoginID";
            this.TxtLoginID.Size = new System.Drawing.Size(426, 26);
            this.TxtLoginID.TabIndex = 2;
            // 
            // LblLoginID
            // 
            this.LblLoginID.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblLoginID.Location = new System.Drawing.Point(10, 86);
            this.LblLoginID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.LblLoginID.Name = "LblLoginID";
            this.LblLoginID.Size = new System.Drawing.Size(198, 28);
            this.LblLoginID.TabIndex = 0;
            this.LblLoginID.Text = "Your Login Name";
            this.LblLoginID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtSubject
            // 
            this.TxtSubject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtSubject.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtSubject.Location = new System.Drawing.Point(220, 23);
            this.TxtSubject.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.TxtSubject.Name = "TxtSubject";
            this.TxtSubject.Size = new System.Drawing.Size(426, 28);
            this.TxtSubject.TabIndex = 1;
            this.TxtSubject.Validating += new System.ComponentModel.CancelEventHandler(this.TxtSubject_Validating);
            // 
            // LblSubject
            // 
            this.LblSubject.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblSubject.Location = new System.Drawing.Point(74, 23);
            this.LblSubject.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.LblSubject.Name = "LblSubject";
            this.LblSubject.Size = new System.Drawing.Size(134, 25);
            this.LblSubject.TabIndex = 0;
            this.LblSubject.Text = "Subject";
            this.LblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SendLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(702, 574);
            this.Controls.Add(this.GroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "SendLog";
            this.Text = "SendLog";
            this.Load += new System.EventHandler(this.SendLog_Load);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
