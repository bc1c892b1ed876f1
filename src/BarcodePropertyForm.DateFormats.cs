/*
 * Fills the date/time format combo with sample values built from the current clock shifted by a
 * day offset, and keeps the selected variable's entry in Variables in step with edits to its
 * value, database field and date format. Each edit handler reads the id from the selected list
 * item's Tag, finds that id's index in Variables, changes one field and stores the entry back at
 * the same index. Value edits also refresh the list view text and rebuild the barcode labels.
 * Choosing a date format writes the chosen sample, trimmed at a localized marker, into the value
 * box.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class BarcodePropertyForm : Form
	{
		private void DailyItemRefresh()
		{
			// The offset is taken as a whole number of days; for example, 3 shifts every sample
			// three days ahead and -1 one day back.
			int num = int.Parse(this.dayOffsetUpDown.Value.ToString());
			DateTime now = DateTime.Now;
			// A zero offset leaves the current time unchanged.
			if (num != 0)
			{
				now = now.AddDays((double)num);
			}
			// Clearing first keeps repeated refreshes from piling up duplicate entries.
			this.dateFormatCombo.Items.Clear();
			// The language prefix only chooses which localized suffixes are used. All three
			// branches add 21 items in the same order, so a stored SelectedIndex means the same
			// format in any language.
			if (CommonClass.LannoVelLanguage.StartsWith("Nor"))
			{
				this.dateFormatCombo.Items.Add(string.Concat(new string[]
				{
					now.Year.ToString("0"),
					LocalizedText.StringTable.GetString(45186),
					now.Month.ToString("00"),
					LocalizedText.StringTable.GetString(45192),
					now.Day.ToString("00"),
					LocalizedText.StringTable.GetString(45198)
				}));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0") + now.Month.ToString("00") + now.Day.ToString("00"));
				// Substring(2, 2) of a four-digit year keeps its last two digits, so 2024 gives
				// "24".
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + now.Month.ToString("00") + now.Day.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0") + "-" + now.Month.ToString("00") + "-" + now.Day.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + LocalizedText.StringTable.GetString(45204));
				// Substring(3, 1) keeps only the final digit of a four-digit year, so 2024 gives
				// "4".
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(3, 1) + LocalizedText.StringTable.GetString(45222));
				this.dateFormatCombo.Items.Add(now.Month.ToString("00") + LocalizedText.StringTable.GetString(45240));
				// This is the unpadded twin of the previous item: March gives "3" here and "03"
				// above.
				this.dateFormatCombo.Items.Add(now.Month.ToString() + LocalizedText.StringTable.GetString(45258));
				this.dateFormatCombo.Items.Add(now.Day.ToString("00") + LocalizedText.StringTable.GetString(45280));
				this.dateFormatCombo.Items.Add(now.Day.ToString() + LocalizedText.StringTable.GetString(45298));
				this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + LocalizedText.StringTable.GetString(45320));
				this.dateFormatCombo.Items.Add(now.Hour.ToString() + LocalizedText.StringTable.GetString(45338));
				this.dateFormatCombo.Items.Add(now.Minute.ToString("00") + LocalizedText.StringTable.GetString(45360));
				this.dateFormatCombo.Items.Add(now.Minute.ToString() + LocalizedText.StringTable.GetString(45378));
				this.dateFormatCombo.Items.Add(now.Second.ToString("00") + LocalizedText.StringTable.GetString(45400));
				this.dateFormatCombo.Items.Add(now.Second.ToString() + LocalizedText.StringTable.GetString(45418));
				// GetWeekOfYear receives the day offset, not the shifted date. The result is
				// padded to two digits here and left unpadded on the next line.
				this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num).ToString("00") + LocalizedText.StringTable.GetString(45440));
				this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num) + LocalizedText.StringTable.GetString(45464));
				// Format "X" writes the month in hexadecimal, giving one character per month: 9
				// gives "9", 10 gives "A" and 12 gives "C".
				this.dateFormatCombo.Items.Add(now.Month.ToString("X") + LocalizedText.StringTable.GetString(45492));
				// Returning here stops the other branches from appending a second set of items.
				return;
			}
			// This branch matches the previous one except for the suffix ids on the hour,
			// week-number and hex-month items.
			if (CommonClass.LannoVelLanguage.StartsWith("Eng"))
			{
				this.dateFormatCombo.Items.Add(string.Concat(new string[]
				{
					now.Year.ToString("0"),
					LocalizedText.StringTable.GetString(45186),
					now.Month.ToString("00"),
					LocalizedText.StringTable.GetString(45192),
					now.Day.ToString("00"),
					LocalizedText.StringTable.GetString(45198)
				}));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0") + now.Month.ToString("00") + now.Day.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + now.Month.ToString("00") + now.Day.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0") + "-" + now.Month.ToString("00") + "-" + now.Day.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0"));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + LocalizedText.StringTable.GetString(45204));
				this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(3, 1) + LocalizedText.StringTable.GetString(45222));
				this.dateFormatCombo.Items.Add(now.Month.ToString("00") + LocalizedText.StringTable.GetString(45240));
				this.dateFormatCombo.Items.Add(now.Month.ToString() + LocalizedText.StringTable.GetString(45258));
				this.dateFormatCombo.Items.Add(now.Day.ToString("00") + LocalizedText.StringTable.GetString(45280));
				this.dateFormatCombo.Items.Add(now.Day.ToString() + LocalizedText.StringTable.GetString(45298));
				this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00"));
				this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + LocalizedText.StringTable.GetString(45518));
				this.dateFormatCombo.Items.Add(now.Hour.ToString() + LocalizedText.StringTable.GetString(45536));
				this.dateFormatCombo.Items.Add(now.Minute.ToString("00") + LocalizedText.StringTable.GetString(45360));
				this.dateFormatCombo.Items.Add(now.Minute.ToString() + LocalizedText.StringTable.GetString(45378));
				this.dateFormatCombo.Items.Add(now.Second.ToString("00") + LocalizedText.StringTable.GetString(45400));
				this.dateFormatCombo.Items.Add(now.Second.ToString() + LocalizedText.StringTable.GetString(45418));
				this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num).ToString("00") + LocalizedText.StringTable.GetString(45558));
				this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num) + LocalizedText.StringTable.GetString(45582));
				this.dateFormatCombo.Items.Add(now.Month.ToString("X") + LocalizedText.StringTable.GetString(45610));
				return;
			}
			// Any other language falls through to this set, which uses its own suffix ids for the
			// same 21 positions.
			this.dateFormatCombo.Items.Add(now.Year.ToString("0") + "-" + now.Month.ToString("00") + "-" + now.Day.ToString("00") + LocalizedText.StringTable.GetString(45636));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0") + now.Month.ToString("00") + now.Day.ToString("00"));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + now.Month.ToString("00") + now.Day.ToString("00"));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0") + "-" + now.Month.ToString("00") + "-" + now.Day.ToString("00"));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0"));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(2, 2) + LocalizedText.StringTable.GetString(45672));
			this.dateFormatCombo.Items.Add(now.Year.ToString("0").Substring(3, 1) + LocalizedText.StringTable.GetString(45706));
			this.dateFormatCombo.Items.Add(now.Month.ToString("00") + LocalizedText.StringTable.GetString(45740));
			this.dateFormatCombo.Items.Add(now.Month.ToString() + LocalizedText.StringTable.GetString(45776));
			this.dateFormatCombo.Items.Add(now.Day.ToString("00") + LocalizedText.StringTable.GetString(45816));
			this.dateFormatCombo.Items.Add(now.Day.ToString() + LocalizedText.StringTable.GetString(45848));
			this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + ":" + now.Minute.ToString("00") + ":" + now.Second.ToString("00"));
			this.dateFormatCombo.Items.Add(now.Hour.ToString("00") + LocalizedText.StringTable.GetString(45884));
			this.dateFormatCombo.Items.Add(now.Hour.ToString() + LocalizedText.StringTable.GetString(45918));
			this.dateFormatCombo.Items.Add(now.Minute.ToString("00") + LocalizedText.StringTable.GetString(45956));
			this.dateFormatCombo.Items.Add(now.Minute.ToString() + LocalizedText.StringTable.GetString(45996));
			this.dateFormatCombo.Items.Add(now.Second.ToString("00") + LocalizedText.StringTable.GetString(46040));
			this.dateFormatCombo.Items.Add(now.Second.ToString() + LocalizedText.StringTable.GetString(46080));
			this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num).ToString("00") + LocalizedText.StringTable.GetString(46124));
			this.dateFormatCombo.Items.Add(CommonClass.GetWeekOfYear(num) + LocalizedText.StringTable.GetString(46174));
			this.dateFormatCombo.Items.Add(now.Month.ToString("X") + LocalizedText.StringTable.GetString(46228));
		}

		private void OnDatabaseFieldChanged(object sender, EventArgs e)
		{
			// This requires a selected list item, because SelectedItems[0] has nothing to read
			// when the selection is empty.
			int value = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
			int num = this.Variables.FindIndex((CommonClass.Variable item) => item.id == value);
			// FindIndex returns -1 when no variable carries the selected item's id.
			if (num == -1)
			{
				MessageBox.Show("Internal program error.");
				return;
			}
			CommonClass.Variable variable = this.Variables[num];
			variable.databasefield = this.DatabaseFieldComboBox.SelectedIndex;
			this.Variables[num] = variable;
			// SelectedIndex -1 means no field is chosen. An empty table has no row to preview.
			if (this.DatabaseFieldComboBox.SelectedIndex > -1 && this.dataTable.Rows.Count > 0)
			{
				// currentRowIndex is 1-based, hence the minus one. The combo index is used
				// directly as the column index, so the combo's items must follow the table's
				// column order.
				object obj = this.dataTable.Rows[this.currentRowIndex - 1][this.DatabaseFieldComboBox.SelectedIndex];
				// A database null is shown as an empty value rather than as DBNull's text.
				if (obj != DBNull.Value)
				{
					this.valueTextBox.Text = obj.ToString();
					return;
				}
				this.valueTextBox.Text = "";
			}
		}

		private void ComboBoxPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Enter is marked as an input key only when the barcode type text contains the
			// localized string. The combo then receives the key instead of the form handling it.
			if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46274)) != -1 && e.KeyCode == Keys.Return)
			{
				e.IsInputKey = true;
			}
		}

		private void ValueTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			// Ctrl+A arrives as character code 1. All the text is selected and the key is marked
			// handled so the character is not processed further.
			if (e.KeyChar == '\u0001')
			{
				((TextBox)sender).SelectAll();
				e.Handled = true;
			}
		}

		private void OnValueTextChanged(object sender, EventArgs e)
		{
			string text;
			// Without a selection, only the length hint below is updated.
			if (this.variableListView.SelectedItems.Count > 0)
			{
				// The second column of the selected row mirrors the typed value.
				this.variableListView.SelectedItems[0].SubItems[1].Text = this.valueTextBox.Text;
				int value = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
				int num = this.Variables.FindIndex((CommonClass.Variable item) => item.id == value);
				if (num == -1)
				{
					MessageBox.Show(LocalizedText.StringTable.GetString(46286));
					return;
				}
				CommonClass.Variable variable = this.Variables[num];
				variable.data = this.valueTextBox.Text;
				this.Variables[num] = variable;
				// For a variable with a non-empty share name, every row whose Tag carries the same
				// id is given the new value, not just the selected one.
				if (variable.sharename.Length > 0)
				{
					foreach (ListViewItem listViewItem in this.variableListView.Items)
					{
						int id = Convert.ToInt32(listViewItem.Tag);
						if (value == id)
						{
							listViewItem.SubItems[1].Text = this.valueTextBox.Text;
						}
					}
				}
				// Labels are rebuilt after Variables is updated so they use the new data.
				this.ReBuildBarcodeLabels();
			}
			text = this.valueTextBox.Text;
			// When the checkbox is on, the text is converted by fromASCIIcontrolcharacters before
			// counting, so the hint counts the converted text, not the typed one.
			if (this.asciiControlCheckBox.Checked)
			{
				text = CommonClass.fromASCIIcontrolcharacters(text, true);
			}
			this.variableHintLabel.Text = text.Length.ToString();
		}

		private void OnDateFormatChanged(object sender, EventArgs e)
		{
			// This needs a selected list item, as in the database-field handler.
			int value = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
			int num = this.Variables.FindIndex((CommonClass.Variable item) => item.id == value);
			if (num == -1)
			{
				MessageBox.Show("Internal program error.");
				return;
			}
			CommonClass.Variable variable = this.Variables[num];
			// The stored value is the combo index, not the sample text. It stays meaningful across
			// languages because each branch of DailyItemRefresh lists the formats in the same
			// order.
			variable.datetimetype = this.dateFormatCombo.SelectedIndex;
			this.Variables[num] = variable;
			string text = this.dateFormatCombo.Text;
			// If the sample contains the localized marker, everything from the marker's first
			// occurrence on is dropped, so "text<marker>tail" becomes "text".
			if (text.IndexOf(LocalizedText.StringTable.GetString(5626)) != -1)
			{
				text = text.Substring(0, text.IndexOf(LocalizedText.StringTable.GetString(5626)));
			}
			this.valueTextBox.Text = text;
		}
	}
}
