using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
    /// <summary>
    /// Asks for a label's file password. filepassword is the password the label holds; OK closes
    /// with DialogResult.Yes only when the text typed equals it, Cancel closes with No.
    /// </summary>
    public class FileSecurityPWDInputForm : Form
    {
        private Label labelPassword;
        private TextBox textPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public string filepassword { get; set; }

        public FileSecurityPWDInputForm()
        {
            bool zh = CommonClass.LannoVelLanguage.StartsWith("zh");
            this.labelPassword = new Label();
            this.textPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(12, 15);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = zh ? "文件密码:" : "File password:";
            this.textPassword.Location = new Point(100, 12);
            this.textPassword.Size = new Size(180, 21);
            this.textPassword.Name = "textPassword";
            this.textPassword.UseSystemPasswordChar = true;
            this.buttonOK.Location = new Point(124, 46);
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = zh ? "确定" : "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(205, 46);
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = zh ? "取消" : "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(292, 82);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FileSecurityPWDInputForm";
            this.Text = zh ? "文件安全" : "File security";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.textPassword.Text == this.filepassword)
            {
                this.DialogResult = DialogResult.Yes;
                this.Close();
                return;
            }
            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? "密码错误!" : "Wrong password!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            this.textPassword.SelectAll();
            this.textPassword.Focus();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
