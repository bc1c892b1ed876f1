/*
 * Builds its controls in code, fills them from a Variable when the Variable property is set, and
 * writes them back only when OK is pressed. Callers assign Variable before showing the form, test
 * the result for Yes, and then read Variable back. No means the edits were dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
    /// <summary>
    /// Edits one data part's sub-options (serial kind, step, fixed length, serial characters and
    /// keyboard prompt). Opened from the barcode, text and RFID property dialogs; Yes hands the
    /// edited Variable back.
    /// </summary>
    public class datachildoptionsForm : Form
    {
        private ComboBox serialTypeComboBox;
        private NumericUpDown serialStepNumeric;
        private NumericUpDown fixedLengthNumeric;
        private TextBox serialCharsTextBox;
        private TextBox keyboardPromptTextBox;
        private Button okButton;
        private Button cancelButton;

        private CommonClass.Variable variable;

        public CommonClass.Variable Variable
        {
            get { return variable; }
            // Stores the value and fills the controls, bringing stored values into range. A serial
            // type outside 0..4 shows as 0, a step of 150000 becomes 99999, a fixed length of -3
            // becomes 0, and null strings become empty.
            set
            {
                variable = value;
                serialTypeComboBox.SelectedIndex = value.serialtype >= 0 && value.serialtype < serialTypeComboBox.Items.Count ? value.serialtype : 0;
                serialStepNumeric.Value = Math.Max(serialStepNumeric.Minimum, Math.Min(serialStepNumeric.Maximum, value.serialstep));
                fixedLengthNumeric.Value = Math.Max(fixedLengthNumeric.Minimum, Math.Min(fixedLengthNumeric.Maximum, value.fixedlength));
                serialCharsTextBox.Text = value.serialchars ?? "";
                keyboardPromptTextBox.Text = value.keyboardprompt ?? "";
            }
        }

        public datachildoptionsForm()
        {
            // Lays out a fixed-size dialog by hand. AcceptButton and CancelButton below make Enter
            // and Esc act as the OK and Cancel buttons.
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 210);

            serialTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Size = new Size(190, 21) };
            // The serial kinds the print run knows (CommonClass.VariableSerialType / LabelForm.VariableValues.cs): 0..4.
            serialTypeComboBox.Items.AddRange(new object[] { "0", "1", "2", "3", "4" });
            // The step may be negative, within -99999..99999, and starts at 1; the fixed length
            // runs from 0 to 999.
            serialStepNumeric = new NumericUpDown { Location = new Point(130, 42), Size = new Size(80, 21), Minimum = -99999, Maximum = 99999, Value = 1 };
            fixedLengthNumeric = new NumericUpDown { Location = new Point(130, 72), Size = new Size(80, 21), Minimum = 0, Maximum = 999 };
            serialCharsTextBox = new TextBox { Location = new Point(130, 102), Size = new Size(190, 21) };
            keyboardPromptTextBox = new TextBox { Location = new Point(130, 132), Size = new Size(190, 21) };
            okButton = new Button { Text = "OK", Location = new Point(164, 172), Size = new Size(75, 25) };
            cancelButton = new Button { Text = "Cancel", Location = new Point(245, 172), Size = new Size(75, 25) };
            okButton.Click += OnOkClick;
            cancelButton.Click += OnCancelClick;

            Controls.Add(new Label { Text = "Serial type", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Step", Location = new Point(12, 45), AutoSize = true });
            Controls.Add(new Label { Text = "Fixed length", Location = new Point(12, 75), AutoSize = true });
            Controls.Add(new Label { Text = "Serial characters", Location = new Point(12, 105), AutoSize = true });
            Controls.Add(new Label { Text = "Keyboard prompt", Location = new Point(12, 135), AutoSize = true });
            Controls.Add(serialTypeComboBox);
            Controls.Add(serialStepNumeric);
            Controls.Add(fixedLengthNumeric);
            Controls.Add(serialCharsTextBox);
            Controls.Add(keyboardPromptTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Only OK copies the controls back into the stored variable, which the getter then
            // returns. The result is Yes rather than OK, so callers must test for Yes.
            variable.serialtype = serialTypeComboBox.SelectedIndex;
            variable.serialstep = (int)serialStepNumeric.Value;
            variable.fixedlength = (int)fixedLengthNumeric.Value;
            variable.serialchars = serialCharsTextBox.Text;
            variable.keyboardprompt = keyboardPromptTextBox.Text;
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Returns No rather than Cancel, matching the Yes that OK returns.
            DialogResult = DialogResult.No;
            Close();
        }
    }
}
