using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
    /// <summary>
    /// Asks the operator for one value: VariableName is shown as the prompt, InputData holds the
    /// starting text and, after DialogResult.Yes, the text entered. Cancel returns No.
    /// </summary>
    public class ExtinputForm : Form
    {
        private Label labelName;
        private TextBox textInput;
        private Button buttonOK;
        private Button buttonCancel;

        public ExtinputForm()
        {
            this.labelName = new Label();
            this.textInput = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelName.AutoSize = false;
            this.labelName.Location = new Point(12, 12);
            this.labelName.Size = new Size(300, 36);
            this.labelName.Name = "labelName";
            this.textInput.Location = new Point(12, 52);
            this.textInput.Size = new Size(300, 21);
            this.textInput.Name = "textInput";
            this.buttonOK.Location = new Point(156, 86);
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "确定" : "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(237, 86);
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "取消" : "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(324, 122);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textInput);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Name = "ExtinputForm";
            this.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "输入" : "Input";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public string VariableName
        {
            get { return this.labelName.Text; }
            set { this.labelName.Text = value; }
        }

        public string InputData
        {
            get { return this.textInput.Text; }
            set { this.textInput.Text = value; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
