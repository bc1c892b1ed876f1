/*
 * Shows date and time format choices and keeps the selected list item's variable in sync with the
 * form's controls. PopulateDateFormats fills dateFormatComboBox with sample renderings of the
 * current moment, shifted by a day offset, and picks the labels by interface language. When a
 * format is chosen, OnDateFormatChanged records its position in the variable and copies the sample
 * text into valueTextBox. OnValueTextChanged then stores that text as the variable's data, mirrors
 * it into the list view and refreshes the preview. OnDatabaseFieldChanged records the chosen field
 * and shows that field's value from the current record.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class TextPropertyForm : Form
	{
		/// <summary>
		/// Rebuilds the format list: the offset from dayOffsetNumeric shifts DateTime.Now by whole
		/// days, and each entry shows that moment in one layout. DateTime.Now is read once, so
		/// every entry shows the same instant. Each of the three language branches adds 21 entries
		/// in matching positions. Position matters because OnDateFormatChanged stores SelectedIndex
		/// as the variable's datetimetype, so an entry added, removed or moved in one branch
		/// changes what a stored index selects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PopulateDateFormats()
		{
			int num = int.Parse(this.dayOffsetNumeric.Value.ToString());
			DateTime dateTime = DateTime.Now;
			// A zero offset leaves the current date as it is; a negative offset moves it into the
			// past.
			if (num != 0)
			{
				dateTime = dateTime.AddDays((double)num);
			}
			// Clearing first keeps repeated calls, such as after a new offset, from stacking
			// duplicate entries.
			this.dateFormatComboBox.Items.Clear();
			// The language is matched by prefix, so any language string starting with the
			// looked-up text takes this branch. The first branch that matches returns, so the
			// remaining branches are skipped.
			if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
			{
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(45186) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45192) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45198));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				// Substring(2, 2) keeps the third and fourth characters of the formatted year; for
				// a four-character year such as 2024 this gives 24. A year text shorter than four
				// characters would throw here.
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(1514) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(1514) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + LocalizedText.StringTable.GetString(45204));
				// Substring(3, 1) keeps only the fourth character of the year, e.g. 4 for 2024.
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(3, 1) + LocalizedText.StringTable.GetString(45222));
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45240));
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("") + LocalizedText.StringTable.GetString(45258));
				this.dateFormatComboBox.Items.Add(dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45280));
				this.dateFormatComboBox.Items.Add(dateTime.Day.ToString("") + LocalizedText.StringTable.GetString(45298));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45320));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString("") + LocalizedText.StringTable.GetString(45338));
				this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45360));
				this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString("") + LocalizedText.StringTable.GetString(45378));
				this.dateFormatComboBox.Items.Add(dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45400));
				this.dateFormatComboBox.Items.Add(dateTime.Second.ToString("") + LocalizedText.StringTable.GetString(45418));
				// GetWeekOfYear receives the day offset, not the shifted date, so the week is
				// worked out inside CommonClass from that offset.
				this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45440));
				this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString("") + LocalizedText.StringTable.GetString(45464));
				// The "X" format writes the month as uppercase hexadecimal, one digit per month:
				// October is A and December is C.
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("X") + LocalizedText.StringTable.GetString(45492));
				return;
			}
			// This branch repeats the first branch's layouts. Only the hour, week and hex-month
			// labels come from different table entries.
			if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
			{
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(45186) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45192) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45198));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(1514) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(1514) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + LocalizedText.StringTable.GetString(45204));
				this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(3, 1) + LocalizedText.StringTable.GetString(45222));
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45240));
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("") + LocalizedText.StringTable.GetString(45258));
				this.dateFormatComboBox.Items.Add(dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45280));
				this.dateFormatComboBox.Items.Add(dateTime.Day.ToString("") + LocalizedText.StringTable.GetString(45298));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45518));
				this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString("") + LocalizedText.StringTable.GetString(45536));
				this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45360));
				this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString("") + LocalizedText.StringTable.GetString(45378));
				this.dateFormatComboBox.Items.Add(dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45400));
				this.dateFormatComboBox.Items.Add(dateTime.Second.ToString("") + LocalizedText.StringTable.GetString(45418));
				this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45558));
				this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString("") + LocalizedText.StringTable.GetString(45582));
				this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("X") + LocalizedText.StringTable.GetString(45610));
				return;
			}
			// This is the fallback for any other language. The first entry joins the date parts
			// with the separator also used in the fourth entry, followed by an extra trailing
			// label, and the unit labels come from a separate group of table entries.
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(1514) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(1514) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45636));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(1514) + dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(1514) + dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(2, 2) + LocalizedText.StringTable.GetString(45672));
			this.dateFormatComboBox.Items.Add(dateTime.Year.ToString(LocalizedText.StringTable.GetString(45174)).Substring(3, 1) + LocalizedText.StringTable.GetString(45706));
			this.dateFormatComboBox.Items.Add(dateTime.Month.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45740));
			this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("") + LocalizedText.StringTable.GetString(45776));
			this.dateFormatComboBox.Items.Add(dateTime.Day.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45816));
			this.dateFormatComboBox.Items.Add(dateTime.Day.ToString("") + LocalizedText.StringTable.GetString(45848));
			this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(6662) + dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)));
			this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45884));
			this.dateFormatComboBox.Items.Add(dateTime.Hour.ToString("") + LocalizedText.StringTable.GetString(45918));
			this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(45956));
			this.dateFormatComboBox.Items.Add(dateTime.Minute.ToString("") + LocalizedText.StringTable.GetString(45996));
			this.dateFormatComboBox.Items.Add(dateTime.Second.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(46040));
			this.dateFormatComboBox.Items.Add(dateTime.Second.ToString("") + LocalizedText.StringTable.GetString(46080));
			this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(46124));
			this.dateFormatComboBox.Items.Add(CommonClass.GetWeekOfYear(num).ToString("") + LocalizedText.StringTable.GetString(46174));
			this.dateFormatComboBox.Items.Add(dateTime.Month.ToString("X") + LocalizedText.StringTable.GetString(46228));
		}

		/// <summary>
		/// Runs when the database field selection changes and needs a selected list item. Its Tag
		/// is read as the variable ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDatabaseFieldChanged(object a, EventArgs b)
		{
			TextPropertyForm.FieldMappingMatcher matcher = new TextPropertyForm.FieldMappingMatcher();
			matcher.thisVariableID = Convert.ToInt32(this.itemsListView.SelectedItems[0].Tag);
			// FindIndex returns -1 when no variable carries the selected item's ID; the handler
			// then shows a message and changes nothing.
			int num = this.variables.FindIndex(new Predicate<CommonClass.Variable>(matcher.HasVariableId));
			if (num == -1)
			{
				MessageBox.Show(LocalizedText.StringTable.GetString(44212));
				return;
			}
			CommonClass.Variable variable = this.variables[num];
			// A SelectedIndex of -1 is stored as is, recording that no field is chosen.
			variable.databasefield = this.fieldComboBox.SelectedIndex;
			this.variables[num] = variable;
			// A value is shown only when a field is chosen and the table has rows; otherwise
			// valueTextBox keeps its current text.
			if (this.fieldComboBox.SelectedIndex > -1 && this.dataTable.Rows.Count > 0)
			{
				// currentRecordNumber counts from 1, so record 1 reads row 0. The column is picked
				// by the field's position in fieldComboBox, so the combo must list the columns in
				// table order.
				object obj = this.dataTable.Rows[this.currentRecordNumber - 1][this.fieldComboBox.SelectedIndex];
				// A database null shows as an empty box instead of text.
				if (obj != DBNull.Value)
				{
					this.valueTextBox.Text = obj.ToString();
					return;
				}
				this.valueTextBox.Text = "";
			}
		}

		/// <summary>
		/// Runs whenever valueTextBox changes. With a list item selected, it cleans the text,
		/// writes it into that item's second column and into the matching variable's data, and then
		/// refreshes the preview. The length update at the end runs even with nothing selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnValueTextChanged(object a, EventArgs b)
		{
			if (this.itemsListView.SelectedItems.Count > 0)
			{
				TextPropertyForm.TextValueMatcher matcher = new TextPropertyForm.TextValueMatcher();
				// The two Replace calls turn one table string into the other and then back again.
				// When neither string contains the other, every occurrence of either one ends up
				// as the first string.
				string text = this.valueTextBox.Text.Replace(LocalizedText.StringTable.GetString(108408), LocalizedText.StringTable.GetString(115596));
				text = text.Replace(LocalizedText.StringTable.GetString(115596), LocalizedText.StringTable.GetString(108408));
				// Assigning the cleaned text back changes the box's own contents from inside its
				// change handler.
				this.valueTextBox.Text = text;
				this.itemsListView.SelectedItems[0].SubItems[1].Text = this.valueTextBox.Text;
				matcher.thisVariableID = Convert.ToInt32(this.itemsListView.SelectedItems[0].Tag);
				int num = this.variables.FindIndex(new Predicate<CommonClass.Variable>(matcher.HasVariableId));
				if (num == -1)
				{
					MessageBox.Show(LocalizedText.StringTable.GetString(46286));
					return;
				}
				CommonClass.Variable variable = this.variables[num];
				variable.data = this.valueTextBox.Text;
				this.variables[num] = variable;
				// A non-empty sharename makes the loop copy the text into every list item whose
				// Tag equals this variable's ID, not only the selected one.
				if (variable.sharename.Length > 0)
				{
					foreach (ListViewItem listViewItem in this.itemsListView.Items)
					{
						int num2 = Convert.ToInt32(listViewItem.Tag);
						if (matcher.thisVariableID == num2)
						{
							listViewItem.SubItems[1].Text = this.valueTextBox.Text;
						}
					}
				}
				// The preview is redrawn only after the variable's data has been updated.
				this.UpdatePreview();
			}
			string text2 = this.valueTextBox.Text;
			if (this.asciiControlCheckBox.Checked)
			{
				// With the checkbox on, the text first goes through
				// CommonClass.fromASCIIcontrolcharacters, so the count below is the length of the
				// converted text, not of the raw box contents.
				text2 = CommonClass.fromASCIIcontrolcharacters(text2, true);
			}
			// The character count is written into PosX1Combo as text.
			this.PosX1Combo.Text = text2.Length.ToString();
		}

		/// <summary>
		/// Runs when a format is picked and needs a selected list item. The stored value is the
		/// list position, so it relies on PopulateDateFormats adding entries in the same order
		/// every time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDateFormatChanged(object a, EventArgs b)
		{
			TextPropertyForm.DateTimeTypeMatcher matcher = new TextPropertyForm.DateTimeTypeMatcher();
			matcher.thisVariableID = Convert.ToInt32(this.itemsListView.SelectedItems[0].Tag);
			int num = this.variables.FindIndex(new Predicate<CommonClass.Variable>(matcher.HasVariableId));
			if (num == -1)
			{
				MessageBox.Show(LocalizedText.StringTable.GetString(44212));
				return;
			}
			CommonClass.Variable variable = this.variables[num];
			variable.datetimetype = this.dateFormatComboBox.SelectedIndex;
			this.variables[num] = variable;
			string text = this.dateFormatComboBox.Text;
			// If the marker string appears in the entry, only the text before its first occurrence
			// is kept. If it does not appear, the whole entry text is used.
			if (text.IndexOf(LocalizedText.StringTable.GetString(5626)) != -1)
			{
				text = text.Substring(0, text.IndexOf(LocalizedText.StringTable.GetString(5626)));
			}
			// Setting valueTextBox.Text hands the sample to the same path as typed input, where
			// OnValueTextChanged saves it as the variable's data.
			this.valueTextBox.Text = text;
		}
	}
}
