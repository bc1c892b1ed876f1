/*
 * Edits the type of one text variable from a list view and a type combo box. A type change
 * relabels the selected row and finds the matching Variable in the variables list by the row's Tag
 * id. It then stores the new type and value back into that list and shows only the controls that
 * type uses: date offset and format, database field, or neither. RFIDEncodertype decides whether
 * types 4 and 5 are allowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static LannoVel.CommonClass;
using StringTable;

namespace LannoVel
{
	public partial class TextPropertyForm : Form
	{
		/// <summary>
		/// Variables edited by this form, matched to list view rows through each row's Tag, which
		/// holds the variable id.
		/// </summary>
		private List<Variable> variables;

		/// <summary>
		/// Supplies the column captions offered in fieldComboBox when type 3 is chosen; may be
		/// null.
		/// </summary>
		private DataTable dataTable;

		/// <summary>
		/// Encoder kind checked before types 4 and 5 are accepted; -1 rejects both, 0 or 4 allows
		/// only type 5, and any other value allows only type 4.
		/// </summary>
		public int RFIDEncodertype;

		private TextBox valueTextBox;

		private ComboBox typeComboBox;

		private ComboBox fieldComboBox;

		private Label fieldLabel;

		private ComboBox shareNameComboBox;

		private ListView itemsListView;

		private ComboBox dateFormatComboBox;

		private Label offsetLabel;

		private NumericUpDown dayOffsetNumeric;

		private Label spinLabel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListViewMouseDown(object sender, MouseEventArgs e)
		{
			// A click on empty space with nothing selected reselects the focused item, so handlers
			// that read SelectedItems[0] still find a row.
			if (itemsListView.SelectedItems.Count == 0 && itemsListView.FocusedItem != null && itemsListView.GetItemAt(e.X, e.Y) == null)
			{
				itemsListView.FocusedItem.Selected = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (itemsListView.SelectedItems.Count > 0)
			{
				VariableFinder finder = new VariableFinder();
				// Each type index sets the row's first column to one of two looked-up strings,
				// chosen by whether LannoVelLanguage starts with the string under key 23192;
				// indexes 6 and 8 share a label.
				if (typeComboBox.SelectedIndex == 0)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44090) : StringLookup.GetString(44076));
				}
				else if (typeComboBox.SelectedIndex == 1)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44106) : StringLookup.GetString(44098));
				}
				else if (typeComboBox.SelectedIndex == 2)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44128) : StringLookup.GetString(44116));
				}
				else if (typeComboBox.SelectedIndex == 3)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44144) : StringLookup.GetString(44136));
				}
				else if (typeComboBox.SelectedIndex == 4)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44154) : StringLookup.GetString(44154));
				}
				else if (typeComboBox.SelectedIndex == 5)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44164) : StringLookup.GetString(44164));
				}
				else if (typeComboBox.SelectedIndex == 6 || typeComboBox.SelectedIndex == 8)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44184) : StringLookup.GetString(44174));
				}
				else if (typeComboBox.SelectedIndex == 7)
				{
					itemsListView.SelectedItems[0].SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44204) : StringLookup.GetString(44192));
				}
				// The selected row's Tag gives the id that HasVariableId matches when FindIndex
				// searches the list.
				finder.thisVariableID = Convert.ToInt32(itemsListView.SelectedItems[0].Tag);
				int num = variables.FindIndex(finder.HasVariableId);
				if (num == -1)
				{
					MessageBox.Show(StringLookup.GetString(44212));
					return;
				}
				Variable value = variables[num];
				value.type = typeComboBox.SelectedIndex;
				// Resets the layout to the default for every type; only type 2 shrinks the text
				// box to 36 to make room for the offset controls.
				valueTextBox.Height = 55;
				spinLabel.Visible = false;
				offsetLabel.Visible = false;
				dayOffsetNumeric.Visible = false;
				if (typeComboBox.SelectedIndex == 2)
				{
					valueTextBox.Height = 36;
					spinLabel.Visible = true;
					offsetLabel.Visible = true;
					dayOffsetNumeric.Visible = true;
					fieldLabel.Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44266) : StringLookup.GetString(44248));
					fieldLabel.Visible = true;
					fieldComboBox.Visible = false;
					dateFormatComboBox.Visible = true;
					// A zero offset leaves the numeric control at whatever it already shows.
					if (value.datetimeoffset != 0)
					{
						dayOffsetNumeric.Value = value.datetimeoffset;
					}
					PopulateDateFormats();
					if (dateFormatComboBox.SelectedIndex == -1)
					{
						dateFormatComboBox.SelectedIndex = 0;
					}
				}
				else if (typeComboBox.SelectedIndex == 3)
				{
					fieldLabel.Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44306) : StringLookup.GetString(44280));
					fieldLabel.Visible = true;
					fieldComboBox.Visible = true;
					dateFormatComboBox.Visible = false;
					// Refills the field list from the table's column captions and selects the
					// first one, so the stored databasefield becomes 0 whenever columns exist;
					// otherwise the combo and databasefield keep their earlier values.
					if (dataTable != null && dataTable.Columns.Count > 0)
					{
						fieldComboBox.Items.Clear();
						for (int i = 0; i < dataTable.Columns.Count; i++)
						{
							fieldComboBox.Items.Add(dataTable.Columns[i].Caption);
						}
						fieldComboBox.SelectedIndex = 0;
						value.databasefield = fieldComboBox.SelectedIndex;
					}
				}
				else
				{
					fieldLabel.Visible = false;
					fieldComboBox.Visible = false;
					dateFormatComboBox.Visible = false;
				}
				if (typeComboBox.SelectedIndex == 4)
				{
					if (RFIDEncodertype == -1)
					{
						// Setting the index back to 0 raises this handler again, and that nested
						// call stores type 0; the return here keeps this call from writing type 4
						// into the list.
						typeComboBox.SelectedIndex = 0;
						MessageBox.Show(LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44400) : StringLookup.GetString(44322), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					// For example, an RFIDEncodertype of 4 rejects type 4 here but passes the type
					// 5 check below.
					if (RFIDEncodertype == 0 || RFIDEncodertype == 4)
					{
						typeComboBox.SelectedIndex = 0;
						MessageBox.Show(LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44572) : StringLookup.GetString(44450), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					// Swaps in a type-specific default only while the text still equals the string
					// under key 1002, so text the user typed is kept.
					if (valueTextBox.Text == StringLookup.GetString(1002))
					{
						valueTextBox.Text = StringLookup.GetString(44646);
					}
				}
				else if (typeComboBox.SelectedIndex == 5)
				{
					if (RFIDEncodertype == -1)
					{
						typeComboBox.SelectedIndex = 0;
						MessageBox.Show(LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44400) : StringLookup.GetString(44322), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					// The reverse of the type 4 rule: type 5 is accepted only when RFIDEncodertype
					// is 0 or 4.
					if (RFIDEncodertype != 0 && RFIDEncodertype != 4)
					{
						typeComboBox.SelectedIndex = 0;
						MessageBox.Show(LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44830) : StringLookup.GetString(44708), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					if (valueTextBox.Text == StringLookup.GetString(1002))
					{
						valueTextBox.Text = StringLookup.GetString(44902);
					}
				}
				else if (typeComboBox.SelectedIndex == 7 && valueTextBox.Text == StringLookup.GetString(1002))
				{
					valueTextBox.Text = StringLookup.GetString(5666);
				}
				// Copies the possibly replaced text into the variable before it is stored.
				value.data = valueTextBox.Text;
				// Writes the edited copy back into the list; if Variable is a value type, changes
				// made to value would otherwise be lost.
				variables[num] = value;
				// With a share name, every row whose Tag holds the same id is given the new type
				// label, so duplicate rows for one variable stay consistent.
				if (value.sharename.Length > 0)
				{
					foreach (ListViewItem item in itemsListView.Items)
					{
						int num2 = Convert.ToInt32(item.Tag);
						if (finder.thisVariableID != num2)
						{
							continue;
						}
						if (typeComboBox.SelectedIndex == 0)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44090) : StringLookup.GetString(44076));
						}
						else if (typeComboBox.SelectedIndex == 1)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44106) : StringLookup.GetString(44098));
						}
						else if (typeComboBox.SelectedIndex == 2)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44128) : StringLookup.GetString(44116));
						}
						else if (typeComboBox.SelectedIndex == 3)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44144) : StringLookup.GetString(44136));
						}
						else if (typeComboBox.SelectedIndex == 4)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44154) : StringLookup.GetString(44154));
						}
						else if (typeComboBox.SelectedIndex == 5)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44164) : StringLookup.GetString(44164));
						}
						else if (typeComboBox.SelectedIndex == 6 || typeComboBox.SelectedIndex == 8)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44184) : StringLookup.GetString(44174));
						}
						else if (typeComboBox.SelectedIndex == 7)
						{
							item.SubItems[0].Text = (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)) ? StringLookup.GetString(44204) : StringLookup.GetString(44192));
						}
					}
				}
				else if (typeComboBox.SelectedIndex == 8)
				{
					if (LannoVelLanguage.StartsWith(StringLookup.GetString(23192)))
					{
						MessageBox.Show(StringLookup.GetString(44954), StringLookup.GetString(23236), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else if (LannoVelLanguage.StartsWith(StringLookup.GetString(38406)))
					{
						MessageBox.Show(StringLookup.GetString(44998), StringLookup.GetString(23236), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						MessageBox.Show(StringLookup.GetString(45042), StringLookup.GetString(40534), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					shareNameComboBox.Focus();
					return;
				}
			}
		}
	}
}
