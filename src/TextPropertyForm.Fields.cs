/*
 * Backs the text-object property dialog. On load it copies the target LabelObject and its data
 * parts into the controls, and the user can then reorder, add, delete and edit those parts. The
 * parts live in the variables list, while itemsListView holds one row per part in display order,
 * and each row's Tag carries that part's id. Every handler maps a row back to its part by this id,
 * never by position. The preview box is rebuilt from the rows' text after each change in order or
 * content, and the public properties must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace LannoVel
{
	// The form's constructor, fields, public settings and the handlers InitializeComponent wires
	// that no other part defines.
	public partial class TextPropertyForm : Form
	{
		/// <summary>
		/// Only builds the controls; every value is filled in later by OnFormLoad, so the public
		/// properties must be assigned before the form is shown.
		/// </summary>
		public TextPropertyForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer's component container only when called with disposing true, then
		/// lets the base Form release its controls and handle.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label PosY1Label;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label PrefixLabel;
		private System.Windows.Forms.Button MeasureChangeButton;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ColumnHeader firstColumnHeader;
		private System.Windows.Forms.ColumnHeader secondColumnHeader;
		private System.Windows.Forms.GroupBox GroupFontName;
		private System.Windows.Forms.TextBox FontPreView;
		private System.Windows.Forms.Button FontButton;
		private System.Windows.Forms.Button PropertyButton;
		private System.Windows.Forms.Button FontInstallButton;
		private System.Windows.Forms.Button extraButton;
		private System.Windows.Forms.GroupBox TextInsertGroup;
		private System.Windows.Forms.Label hintLabel;
		private System.Windows.Forms.Label PosY1Combo;
		private System.Windows.Forms.Label PosX1Combo;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckBox enableCheckBox;
		private System.Windows.Forms.Button pickButton;
		private System.Windows.Forms.TextBox pickTextBox;
		private System.Windows.Forms.CheckBox extraCheckBox;
		private System.Windows.Forms.ComboBox textColorComboBox;
		private System.Windows.Forms.Label textColorLabel;
		private System.Windows.Forms.ComboBox styleComboBox;
		private System.Windows.Forms.Label styleLabel;
		private System.Windows.Forms.CheckBox flagCheckBox;
		private System.Windows.Forms.ComboBox sizeComboBox;
		private System.Windows.Forms.ComboBox alignComboBox;
		private System.Windows.Forms.Label alignLabel;
		private System.Windows.Forms.Label sizeLabel;
		private System.Windows.Forms.ComboBox fontModeComboBox;
		private System.Windows.Forms.Label fontModeLabel;
		private System.Windows.Forms.GroupBox backgroundGroupBox;
		private System.Windows.Forms.NumericUpDown repeatNumeric;
		private System.Windows.Forms.ComboBox patternComboBox;
		private System.Windows.Forms.Label LowLabel;
		private System.Windows.Forms.ComboBox row2Combo;
		private System.Windows.Forms.Label BboLabel;
		private System.Windows.Forms.Label TopLabel;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.NumericUpDown limitNumeric;
		private System.Windows.Forms.Label limitLabel;
		private System.Windows.Forms.ComboBox caseComboBox;
		private System.Windows.Forms.Label caseLabel;
		private System.Windows.Forms.ComboBox directionComboBox;
		private System.Windows.Forms.Label directionLabel;
		private System.Windows.Forms.ComboBox wrapComboBox;
		private System.Windows.Forms.Label wrapLabel;
		private System.Windows.Forms.ComboBox trimComboBox;
		private System.Windows.Forms.Label trimLabel;
		private System.Windows.Forms.Label lengthLabel;
		private System.Windows.Forms.TextBox lengthTextBox;
		private System.Windows.Forms.Label lengthUnitLabel;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.Label startUnitLabel;
		private System.Windows.Forms.TextBox startTextBox;
		private System.Windows.Forms.Label countLabel;
		private System.Windows.Forms.TextBox countTextBox;
		private System.Windows.Forms.Label countUnitLabel;
		private System.Windows.Forms.ComboBox textTypeComboBox;
		private System.Windows.Forms.Label textTypeLabel;
		private System.Windows.Forms.ComboBox widthBeyondComboBox;
		private System.Windows.Forms.Label widthBeyondLabel;
		private System.Windows.Forms.Label widthLabel;
		private System.Windows.Forms.TextBox widthTextBox;
		private System.Windows.Forms.Label widthUnitLabel;
		private System.Windows.Forms.Label charGapLabel;
		private System.Windows.Forms.TextBox charGapTextBox;
		private System.Windows.Forms.ComboBox lineGapComboBox;
		private System.Windows.Forms.Label lineGapModeLabel;
		private System.Windows.Forms.NumericUpDown lineGapNumeric;
		private System.Windows.Forms.Label lineGapLabel;
		private System.Windows.Forms.Label lineGapValueLabel;
		private System.Windows.Forms.TextBox lineGapTextBox;
		private System.Windows.Forms.Label lineGapUnitLabel;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox codeGroupBox;
		private System.Windows.Forms.Label codeHintLabel;
		private System.Windows.Forms.ComboBox codeComboBox;
		private System.Windows.Forms.Label codeLabel;
		private System.Windows.Forms.GroupBox controlCharGroupBox;
		private System.Windows.Forms.Button controlCharButton;
		private System.Windows.Forms.CheckBox asciiControlCheckBox;
		private System.Windows.Forms.CheckBox escapeCheckBox;
		private System.Windows.Forms.CheckBox hexCheckBox;
		private System.Windows.Forms.CheckBox keepCheckBox;
		private System.Windows.Forms.GroupBox delimiterGroupBox;
		private System.Windows.Forms.Label startCharLabel;
		private System.Windows.Forms.TextBox startCharTextBox;
		private System.Windows.Forms.Label endCharLabel;
		private System.Windows.Forms.TextBox endCharTextBox;
		private System.Windows.Forms.Label startCharHintLabel;
		private System.Windows.Forms.Label endCharHintLabel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ColorDialog colorDialog1;
		// The form has no control of its own for these; they only follow the font controls.
		private CheckBox ckTextBold = new CheckBox();
		private Label fontStyleOption = new Label();

		/// <summary>
		/// True for a text being created: OnFormLoad then fills fixed defaults instead of reading
		/// TextObject, and copies the flag into firstfont.
		/// </summary>
		public bool TextNewSet { get; set; }

		/// <summary>
		/// Only read on load, to collect the distinct share names offered in shareNameComboBox; may
		/// be null.
		/// </summary>
		public List<LabelObject> LabelObjectList { get; set; }

		/// <summary>
		/// OnFormLoad reads this object without a null check, so it must be set even when
		/// TextNewSet is true.
		/// </summary>
		public LabelObject TextObject { get; set; }

		/// <summary>
		/// Read once on load into dataTable, just as CurrentDatabaseRecordIndex is read into
		/// currentRecordNumber.
		/// </summary>
		public DataTable LabelDatabase { get; set; }

		public int CurrentDatabaseRecordIndex { get; set; }

		// A new text takes the default font for its data and is enabled on OK.
		private bool firstfont;

		private int currentRecordNumber;

		/// <summary>The next free id among this object's parts.</summary>
		private int GetNextVariableId()
		{
			// Takes one more than the largest id, so ids stay unique even after deletions leave
			// gaps: ids 1, 4 and 2 give 5, and an empty list gives 1. Ids below 1 never raise the
			// maximum.
			int max = 0;
			foreach (CommonClass.Variable v in variables)
			{
				if (v.id > max)
					max = v.id;
			}
			return max + 1;
		}

		/// <summary>Shows the whole text, the parts joined in list order.</summary>
		private void UpdatePreview()
		{
			// Joins the second column of each row, which holds the part's data, in the rows'
			// current order. A moved row therefore changes the preview even though the variables
			// list keeps its own order.
			string s = "";
			foreach (ListViewItem item in itemsListView.Items)
			{
				s += item.SubItems[1].Text;
			}
			FontPreView.Text = s;
		}

		/// <summary>
		/// Formats with the invariant culture, so a size of 9.5 always shows as "9.5" and never
		/// with a comma separator.
		/// </summary>
		private static string Num(float f)
		{
			return f.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A negative index leaves the current selection alone, and an index past the end picks the
		/// last item: index 7 in a five-item box selects 4. On an empty box it sets -1, which
		/// clears the selection.
		/// </summary>
		private static void SelectIndex(ComboBox combo, int index)
		{
			if (index > -1)
				combo.SelectedIndex = index < combo.Items.Count ? index : combo.Items.Count - 1;
		}

		/// <summary>
		/// NumericUpDown throws when Value is set outside Minimum..Maximum, so a stored value out
		/// of range is skipped and the box keeps what it had.
		/// </summary>
		private static void SetValue(NumericUpDown box, decimal value)
		{
			if (value >= box.Minimum && value <= box.Maximum)
				box.Value = value;
		}

		private void AddListItem(CommonClass.Variable v)
		{
			// The first column shows the type's name from typeComboBox by index, or stays empty
			// for a type with no entry there. The Tag keeps the id, and every handler uses it to
			// find the part again after rows are moved.
			ListViewItem item = new ListViewItem(v.type >= 0 && v.type < typeComboBox.Items.Count ? typeComboBox.Items[v.type].ToString() : "");
			item.SubItems.Add(v.data);
			item.Tag = v.id;
			itemsListView.Items.Add(item);
		}

		private CommonClass.Variable NewVariable(string data)
		{
			// A fresh part gets plain type 0, a new unique id, step 1 and database field -1; the
			// selection handler never selects a field for -1.
			CommonClass.Variable v = new CommonClass.Variable();
			v.type = 0;
			v.id = GetNextVariableId();
			v.sharename = "";
			v.data = data;
			v.serialstep = 1;
			v.serialchars = LocalizedText.StringTable.GetString(0x3ea);
			v.databasefield = -1;
			v.keyboardprompt = "";
			return v;
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Copies the caller's settings into the working fields.
			dataTable = LabelDatabase;
			currentRecordNumber = CurrentDatabaseRecordIndex;
			firstfont = TextNewSet;

			// Index 0 is the system-setting entry and the installed font families follow it. A
			// saved font name that is not installed falls back to index 0 further down.
			fontModeComboBox.Items.Add("[System Setting font]");
			foreach (FontFamily family in FontFamily.Families)
			{
				fontModeComboBox.Items.Add(family.Name);
			}
			// If enumerating printers throws, loading carries on with the printers added so far,
			// possibly none.
			try
			{
				foreach (string printer in PrinterSettings.InstalledPrinters)
				{
					codeComboBox.Items.Add(printer);
				}
			}
			catch (Exception)
			{
			}
			// Collects each share name once across every label object, skipping objects with no
			// parts and parts with no share name.
			if (LabelObjectList != null)
			{
				foreach (LabelObject lo in LabelObjectList)
				{
					if (lo.Variables == null)
						continue;
					foreach (CommonClass.Variable v in lo.Variables)
					{
						if (!string.IsNullOrEmpty(v.sharename) && !shareNameComboBox.Items.Contains(v.sharename))
							shareNameComboBox.Items.Add(v.sharename);
					}
				}
			}

			// The dialog edits a copy; the object takes it only on OK.
			variables = TextObject.Variables != null ? new List<CommonClass.Variable>(TextObject.Variables) : new List<CommonClass.Variable>();
			// An object with no parts gets one default part, so the list always has at least one
			// row; the delete handler keeps it that way.
			if (variables.Count == 0)
			{
				variables.Add(NewVariable(LocalizedText.StringTable.GetString(1002)));
			}
			// datachild_IDs lists part ids in display order, separated by semicolons: "3;1;2"
			// shows part 3 first. Empty entries and non-numbers are dropped, and when nothing
			// parses, the parts appear in their own list order.
			List<int> order = new List<int>();
			foreach (string idstr in (TextObject.datachild_IDs ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int id;
				if (int.TryParse(idstr, out id))
					order.Add(id);
			}
			if (order.Count == 0)
			{
				foreach (CommonClass.Variable v in variables)
					order.Add(v.id);
			}
			// Ids with no matching part are skipped. A part whose id is absent from a non-empty
			// order string gets no row.
			foreach (int id in order)
			{
				int index = variables.FindIndex(v => v.id == id);
				if (index > -1)
					AddListItem(variables[index]);
			}

			// A new text gets fixed starting values and the first entry of every option list, and
			// both color swatches start black.
			if (TextNewSet)
			{
				fontModeComboBox.SelectedIndex = 0;
				sizeComboBox.Text = "9";
				charGapTextBox.Text = "0";
				lineGapTextBox.Text = "0";
				widthTextBox.Text = "50";
				lengthTextBox.Text = "20";
				startTextBox.Text = "180";
				countTextBox.Text = "0";
				startCharTextBox.Text = "0";
				endCharTextBox.Text = "0";
				SelectIndex(styleComboBox, 0);
				SelectIndex(directionComboBox, 0);
				SelectIndex(textTypeComboBox, 0);
				SelectIndex(lineGapComboBox, 0);
				SelectIndex(widthBeyondComboBox, 0);
				SelectIndex(alignComboBox, 0);
				SelectIndex(caseComboBox, 0);
				SelectIndex(wrapComboBox, 0);
				SelectIndex(trimComboBox, 0);
				SelectIndex(patternComboBox, 0);
				textColorComboBox.BackColor = Color.Black;
				row2Combo.BackColor = Color.Black;
			}
			else
			{
				// For an existing text each control takes the stored value. SelectIndex and
				// SetValue absorb stored indexes and numbers the controls cannot hold.
				int font = fontModeComboBox.Items.IndexOf(TextObject.textfont);
				fontModeComboBox.SelectedIndex = font > -1 ? font : 0;
				sizeComboBox.Text = Num(TextObject.fontsize);
				charGapTextBox.Text = Num(TextObject.chargap);
				lineGapTextBox.Text = Num(TextObject.linegap);
				widthTextBox.Text = Num(TextObject.textwidth);
				lengthTextBox.Text = Num(TextObject.circularradius);
				startTextBox.Text = TextObject.textradian.ToString();
				countTextBox.Text = TextObject.textstartangle.ToString();
				startCharTextBox.Text = Num(TextObject.Xposition);
				endCharTextBox.Text = Num(TextObject.Yposition);
				SelectIndex(styleComboBox, TextObject.fontstyle);
				SelectIndex(directionComboBox, TextObject.direction);
				SelectIndex(textTypeComboBox, TextObject.texttype);
				SelectIndex(lineGapComboBox, TextObject.linegapindex);
				SelectIndex(widthBeyondComboBox, TextObject.textwidthbeyound);
				SelectIndex(alignComboBox, TextObject.texttextalign);
				SelectIndex(caseComboBox, TextObject.texttextvalign);
				SelectIndex(wrapComboBox, TextObject.rewindingdirection);
				SelectIndex(trimComboBox, TextObject.literaldirection);
				SelectIndex(patternComboBox, TextObject.textoutline_lineStyle);
				SetValue(lineGapNumeric, (decimal)TextObject.charHZoom);
				SetValue(limitNumeric, TextObject.textmaxline);
				SetValue(repeatNumeric, TextObject.textoutline_lineWidth);
				flagCheckBox.Checked = TextObject.blackbackground;
				enableCheckBox.Checked = TextObject.textusetemplate;
				pickTextBox.Text = TextObject.texttemplate;
				asciiControlCheckBox.Checked = TextObject.processasciicontrolchar;
				keepCheckBox.Checked = TextObject.transparent;
				escapeCheckBox.Checked = TextObject.disallowprint;
				hexCheckBox.Checked = TextObject.disallowdrag;
				extraCheckBox.Checked = TextObject.textoutline;
				textColorComboBox.BackColor = TextObject.textcolor;
				row2Combo.BackColor = TextObject.textoutline_lineColor;
				// The saved printer is selected only if it is still installed; otherwise the
				// fallback below picks the first printer.
				if (!string.IsNullOrEmpty(TextObject.Specifiedprintername))
				{
					int p = codeComboBox.Items.IndexOf(TextObject.Specifiedprintername);
					if (p > -1)
						codeComboBox.SelectedIndex = p;
				}
			}
			if (codeComboBox.SelectedIndex == -1 && codeComboBox.Items.Count > 0)
				codeComboBox.SelectedIndex = 0;
			// Called directly because the template controls' enabled state must match the checkbox
			// even when loading never changed Checked and so raised no event.
			OnEnableCheckedChanged(this, EventArgs.Empty);
			// Selects the first row, so a part is ready for editing as soon as the dialog opens.
			if (itemsListView.Items.Count > 0)
				itemsListView.Items[0].Selected = true;
			UpdatePreview();
		}

		private void OnFormShown(object sender, EventArgs e)
		{
			// Focus is set here rather than in Load because a control cannot take focus before its
			// form is visible.
			valueTextBox.Focus();
		}

		/// <summary>Loads the selected part into the editors.</summary>
		private void OnItemsListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// The event also fires when the old row is deselected, before the new one is selected;
			// that call finds nothing selected and is ignored.
			if (itemsListView.SelectedItems.Count == 0)
				return;
			int id = Convert.ToInt32(itemsListView.SelectedItems[0].Tag);
			int index = variables.FindIndex(v => v.id == id);
			if (index == -1)
				return;
			CommonClass.Variable variable = variables[index];
			valueTextBox.Text = variable.data;
			shareNameComboBox.Text = variable.sharename;
			SetValue(dayOffsetNumeric, variable.datetimeoffset);
			// A type outside typeComboBox's range leaves the shown type unchanged. The date format
			// is restored only for type 2 parts and the database field only for type 3 parts, each
			// only when the stored index fits its list.
			if (variable.type >= 0 && variable.type < typeComboBox.Items.Count)
				typeComboBox.SelectedIndex = variable.type;
			if (variable.type == 2 && variable.datetimetype > -1 && variable.datetimetype < dateFormatComboBox.Items.Count)
				dateFormatComboBox.SelectedIndex = variable.datetimetype;
			else if (variable.type == 3 && variable.databasefield > -1 && variable.databasefield < fieldComboBox.Items.Count)
				fieldComboBox.SelectedIndex = variable.databasefield;
		}

		// Move down
		private void OnFontButtonClick(object sender, EventArgs e)
		{
			// Only rows above the last can move down. The row itself is removed and reinserted one
			// place lower with its Tag intact, so the variables list is untouched and only the row
			// order, and with it the preview, changes.
			if (itemsListView.SelectedItems.Count > 0 && itemsListView.SelectedItems[0].Index < itemsListView.Items.Count - 1)
			{
				ListViewItem item = itemsListView.SelectedItems[0];
				int index = item.Index;
				itemsListView.Items.RemoveAt(index);
				itemsListView.Items.Insert(index + 1, item);
				UpdatePreview();
			}
			itemsListView.Focus();
		}

		// Move up
		private void OnPropertyButtonClick(object sender, EventArgs e)
		{
			// Mirrors the move-down handler; the first row cannot move up.
			if (itemsListView.SelectedItems.Count > 0 && itemsListView.SelectedItems[0].Index > 0)
			{
				ListViewItem item = itemsListView.SelectedItems[0];
				int index = item.Index;
				itemsListView.Items.RemoveAt(index);
				itemsListView.Items.Insert(index - 1, item);
				UpdatePreview();
			}
			itemsListView.Focus();
		}

		// Delete: the last part stays; a shared part leaves its share.
		private void OnFontInstallButtonClick(object sender, EventArgs e)
		{
			// Nothing happens while only one row is left, so the text never ends up with no parts.
			if (itemsListView.SelectedItems.Count > 0 && itemsListView.Items.Count > 1)
			{
				int id = Convert.ToInt32(itemsListView.SelectedItems[0].Tag);
				int position = itemsListView.SelectedItems[0].Index;
				itemsListView.SelectedItems[0].Remove();
				// Selects the row that took the removed row's place, or the new last row: deleting
				// index 2 of three rows selects index 1.
				itemsListView.Items[Math.Min(position, itemsListView.Items.Count - 1)].Selected = true;
				int index = variables.FindIndex(v => v.id == id);
				if (index > -1)
				{
					CommonClass.Variable v = variables[index];
					// A shared part is counted down instead of removed: with sharetimes 3 it stays
					// with 2, and the decremented count is written back into the list. When the
					// count reaches 0, or the part has no share name, the part is removed and its
					// share name leaves the combo.
					if (v.sharename.Length > 0 && --v.sharetimes > 0)
					{
						variables[index] = v;
					}
					else
					{
						if (v.sharename.Length > 0)
							shareNameComboBox.Items.Remove(v.sharename);
						variables.RemoveAt(index);
					}
				}
				UpdatePreview();
			}
			itemsListView.Focus();
		}

		// Add
		private void OnExtraButtonClick(object sender, EventArgs e)
		{
			// The new part is appended to both the parts and the rows and then selected, so it is
			// the one being edited.
			CommonClass.Variable v = NewVariable(LocalizedText.StringTable.GetString(1002));
			variables.Add(v);
			AddListItem(v);
			itemsListView.Items[itemsListView.Items.Count - 1].Selected = true;
			UpdatePreview();
			itemsListView.Focus();
		}

		private void OnDayOffsetChanged(object sender, EventArgs e)
		{
			// Stores the offset in the selected part and writes the part back into the list.
			if (itemsListView.SelectedItems.Count == 0)
				return;
			int id = Convert.ToInt32(itemsListView.SelectedItems[0].Tag);
			int index = variables.FindIndex(v => v.id == id);
			if (index == -1)
				return;
			CommonClass.Variable variable = variables[index];
			variable.datetimeoffset = (int)dayOffsetNumeric.Value;
			variables[index] = variable;
			// Rebuilding the date format list can lose its selection, so the part's format index
			// is saved first and restored when it still fits the new list.
			if (variable.type == 2)
			{
				int format = variable.datetimetype;
				PopulateDateFormats();
				if (format > -1 && format < dateFormatComboBox.Items.Count)
					dateFormatComboBox.SelectedIndex = format;
			}
		}

		private void OnShareNameKeyPress(object sender, KeyPressEventArgs e)
		{
			// Only Enter applies the share name. Marking the key handled keeps the combo from
			// processing it further.
			if (e.KeyChar == (char)Keys.Return)
			{
				UpdateShareVariables();
				e.Handled = true;
			}
		}

		private void OnEnableCheckedChanged(object sender, EventArgs e)
		{
			// The template box and its pick button can be used only while the template checkbox is
			// checked.
			pickTextBox.Enabled = enableCheckBox.Checked;
			pickButton.Enabled = enableCheckBox.Checked;
		}

		/// <summary>Starts the text template from the current text.</summary>
		private void OnPickButtonClick(object sender, EventArgs e)
		{
			pickTextBox.Text = FontPreView.Text;
		}

		private void PickBackColor(object sender, MouseEventArgs e)
		{
			// The dialog opens on the current swatch color, and Cancel leaves the swatch
			// unchanged.
			colorDialog1.Color = row2Combo.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				row2Combo.BackColor = colorDialog1.Color;
			}
		}

		/// <summary>Shows the whole text after its control characters are converted.</summary>
		private void OnControlCharButtonClick(object sender, EventArgs e)
		{
			MessageBox.Show(CommonClass.fromASCIIcontrolcharacters(FontPreView.Text, true));
		}

		/// <summary>
		/// Each numeric text box below filters its keystrokes through the same helper,
		/// CommonClass.TextBoxOnlyInputNum.
		/// </summary>
		private void OnStartKeyPress(object sender, KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnCountKeyPress(object sender, KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnCharGapKeyPress(object sender, KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnStartCharKeyPress(object sender, KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnEndCharKeyPress(object sender, KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}
	}
}
