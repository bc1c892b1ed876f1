/*
 * Holds the barcode properties dialog's controls, its public settings and most of its event
 * handlers. The caller sets the public properties first. The Load handler then copies the barcode
 * object's parts into a private list and its settings into the controls. Each list view row links
 * back to its part through the id stored in the row's Tag. The handlers edit that list and the
 * controls, and ReBuildBarcodeLabels joins the listed parts into the preview whenever the parts
 * change. BarcodeObject must be set before the form loads, because Load reads it directly.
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
    public partial class BarcodePropertyForm : Form
    {
        /// <summary>
        /// InitializeComponent creates every control declared below, so it must run before any
        /// handler or Load touches them.
        /// </summary>
        public BarcodePropertyForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The component container is released only on a disposing call; a finalizer call leaves
        /// managed objects alone.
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
        private System.Windows.Forms.Label valueLabel;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.Label barcodeTypeLabel;
        private System.Windows.Forms.ComboBox barcodeTypeCombo;
        private System.Windows.Forms.Label dataLabel;
        private System.Windows.Forms.ComboBox dataCombo;
        private System.Windows.Forms.Label inputLabel;
        private System.Windows.Forms.TextBox inputTextBox;
        private System.Windows.Forms.Label inputCaptionLabel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox typeCombo;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.CheckBox checkOption;
        private System.Windows.Forms.ComboBox subtypeCombo;
        private System.Windows.Forms.Label subtypeLabel;
        private System.Windows.Forms.ComboBox optionCombo;
        private System.Windows.Forms.Label optionLabel;
        private System.Windows.Forms.ComboBox TypeComboBox;
        private System.Windows.Forms.Label variableTypeLabel;
        private System.Windows.Forms.Button childOptionsButton;
        private System.Windows.Forms.ComboBox DatabaseFieldComboBox;
        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage variablesTabPage;
        private System.Windows.Forms.ListView variableListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private System.Windows.Forms.GroupBox previewGroupBox;
        private System.Windows.Forms.TextBox previewTextBox;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.GroupBox variableGroupBox;
        private System.Windows.Forms.Label dayOffsetHintLabel;
        private System.Windows.Forms.Label dayOffsetLabel;
        private System.Windows.Forms.NumericUpDown dayOffsetUpDown;
        private System.Windows.Forms.Label offsetCaptionLabel;
        private System.Windows.Forms.ComboBox dateFormatCombo;
        private System.Windows.Forms.Label shareNameLabel;
        private System.Windows.Forms.ComboBox ShareNameComboBox;
        private System.Windows.Forms.Label variableHintLabel;
        private System.Windows.Forms.TabPage barcodeTabPage;
        private System.Windows.Forms.GroupBox serialGroupBox;
        private System.Windows.Forms.TextBox serialTextBox;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.Label serialHintLabel;
        private System.Windows.Forms.Button serialButton;
        private System.Windows.Forms.TextBox prefixTextBox;
        private System.Windows.Forms.CheckBox serialCheckBox;
        private System.Windows.Forms.ComboBox serialModeCombo;
        private System.Windows.Forms.Label serialModeLabel;
        private System.Windows.Forms.TextBox stepTextBox;
        private System.Windows.Forms.Label stepLabel;
        private System.Windows.Forms.Label serialCaptionLabel;
        private System.Windows.Forms.ComboBox modeCombo;
        private System.Windows.Forms.Label serialTypeLabel;
        private System.Windows.Forms.GroupBox printGroupBox;
        private System.Windows.Forms.CheckBox checkOptionExtra;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Label pitchLabel;
        private System.Windows.Forms.ComboBox pitchCombo;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.ComboBox sizeCombo;
        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.ComboBox heightCombo;
        private System.Windows.Forms.Label extraLabel;
        private System.Windows.Forms.ComboBox itemCombo;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.ComboBox extraCombo;
        private System.Windows.Forms.GroupBox inputGroupBox;
        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.TabPage textTabPage;
        private System.Windows.Forms.ComboBox colorCombo;
        private System.Windows.Forms.NumericUpDown scaleUpDown;
        private System.Windows.Forms.Label scaleLabel;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.Label spacingLabel;
        private System.Windows.Forms.TextBox spacingTextBox;
        private System.Windows.Forms.Label fontSizeLabel;
        private System.Windows.Forms.CheckBox boldCheckBox;
        private System.Windows.Forms.ComboBox fontSizeCombo;
        private System.Windows.Forms.ComboBox alignCombo;
        private System.Windows.Forms.Label alignLabel;
        private System.Windows.Forms.Label fontLabel;
        private System.Windows.Forms.ComboBox fontCombo;
        private System.Windows.Forms.Label fontNameLabel;
        private System.Windows.Forms.TabPage advancedTabPage;
        private System.Windows.Forms.GroupBox encodingGroupBox;
        private System.Windows.Forms.ComboBox encodingCombo;
        private System.Windows.Forms.Label encodingLabel;
        private System.Windows.Forms.GroupBox versionGroupBox;
        private System.Windows.Forms.Label versionHintLabel;
        private System.Windows.Forms.ComboBox versionCombo;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.GroupBox controlCharGroupBox;
        private System.Windows.Forms.Button controlCharButton;
        private System.Windows.Forms.CheckBox asciiControlCheckBox;
        private System.Windows.Forms.CheckBox controlCheckBox1;
        private System.Windows.Forms.CheckBox controlCheckBox2;
        private System.Windows.Forms.CheckBox controlCheckBox3;
        private System.Windows.Forms.GroupBox marginGroupBox;
        private System.Windows.Forms.Label marginXLabel;
        private System.Windows.Forms.TextBox marginXTextBox;
        private System.Windows.Forms.Label marginYLabel;
        private System.Windows.Forms.TextBox marginYTextBox;
        private System.Windows.Forms.Label marginXUnitLabel;
        private System.Windows.Forms.Label marginYUnitLabel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ColorDialog colorDialog;
        // The form has no control of its own for this setting; it keeps the object's value.
        private System.Windows.Forms.CheckBox blackbackground = new System.Windows.Forms.CheckBox();

        // Stands in for the maker's caption strings (LSLanguage), which are not in the sources.
        private static class LSLanguage
        {
            public static readonly string New8 = "LannoVel";
            public static readonly string New9 = "LannoVel";
        }

        public int PrinterDpi { get; set; }

        /// <summary>
        /// True for a barcode that has just been placed. Load then fills plain default sizes
        /// instead of reading them from BarcodeObject.
        /// </summary>
        public bool BarcodeNewSet { get; set; }

        /// <summary>
        /// Every object on the label. Load collects the share names already used in their parts. It
        /// may be null, and objects without parts are skipped.
        /// </summary>
        public List<LabelObject> LabelObjectList { get; set; }

        /// <summary>
        /// The object being edited. Load reads its parts, their order and all its settings from
        /// here.
        /// </summary>
        public LabelObject BarcodeObject { get; set; }

        public DataTable LabelDatabase { get; set; }

        public int CurrentDatabaseRecordIndex { get; set; }

        public int RFIDEncodertype = -1;

        // 1 = placed with the linear barcode tool, 2 = with the 2-D barcode tool.
        public int barcodekind { get; set; }

        /// <summary>
        /// The working list of parts. Each part has an id from GetNextVariableId, and the list view
        /// rows carry that id in their Tag.
        /// </summary>
        private List<CommonClass.Variable> Variables = new List<CommonClass.Variable>();
        private DataTable dataTable;
        private int currentRowIndex;
        /// <summary>
        /// Taken from BarcodeObject's errorcorrection, qrversion and datamatrixShape.
        /// OnBarcodeTypeChanged reselects typeCombo, itemCombo and pitchCombo from these after
        /// refilling the lists, capped at each list's end.
        /// </summary>
        private int savedTypeIndex;
        private int savedItemIndex;
        private int savedOptionIndex;
        private bool ChangeWidthHeight;
        /// <summary>
        /// Taken from BarcodeObject.baradjustvalue for an existing object; a new barcode leaves it
        /// at 0.
        /// </summary>
        private int barwidthadjustnum;

        /// <summary>The next free id among this object's parts.</summary>
        private int GetNextVariableId()
        {
            // Starting from 0 means an empty list gives id 1, and ids 1, 4 and 2 give 5. Gaps left
            // by removed parts are not filled, so a new id never clashes with a current one.
            int max = 0;
            foreach (CommonClass.Variable v in Variables)
            {
                if (v.id > max)
                    max = v.id;
            }
            return max + 1;
        }

        /// <summary>Shows the whole data, the parts joined in list order.</summary>
        private void ReBuildBarcodeLabels()
        {
            // Joins column 1, the part's data, in list view order rather than Variables order:
            // rows "AB" then "12" give "AB12". A list with no rows gives an empty preview.
            string s = "";
            foreach (ListViewItem item in variableListView.Items)
            {
                s += item.SubItems[1].Text;
            }
            previewTextBox.Text = s;
        }

        /// <summary>The 2-D kinds, by the same keys the label drawing uses.</summary>
        private static bool IsMatrixKind(string kind)
        {
            // Substring tests against the same six keys that pick the 2-D branches in
            // OnBarcodeTypeChanged; a kind whose text contains any of them counts as 2-D.
            return kind.IndexOf(LocalizedText.StringTable.GetString(46682)) != -1
                || kind.IndexOf(LocalizedText.StringTable.GetString(46826)) != -1
                || kind.IndexOf(LocalizedText.StringTable.GetString(46712)) != -1
                || kind.IndexOf(LocalizedText.StringTable.GetString(46722)) != -1
                || kind.IndexOf(LocalizedText.StringTable.GetString(46844)) != -1
                || kind.IndexOf(LocalizedText.StringTable.GetString(46888)) != -1;
        }

        private static string Num(float f)
        {
            // The invariant culture writes 0.5f as "0.5" in every locale, which matches the
            // invariant parse in OnDataComboTextChanged.
            return f.ToString(CultureInfo.InvariantCulture);
        }

        private static void SelectIndex(ComboBox combo, int index)
        {
            // An index past the end takes the last item: 7 in a five-item list selects 4. An empty
            // list gives -1, which clears the selection.
            combo.SelectedIndex = index < combo.Items.Count ? index : combo.Items.Count - 1;
        }

        private void AddListItem(CommonClass.Variable v)
        {
            // The first column names the part's type by its TypeComboBox entry, or is empty when
            // the type is outside that list.
            ListViewItem item = new ListViewItem(v.type >= 0 && v.type < TypeComboBox.Items.Count ? TypeComboBox.Items[v.type].ToString() : "");
            item.SubItems.Add(v.data);
            // The handlers find the part in Variables again through this id, never through the
            // row's position.
            item.Tag = v.id;
            variableListView.Items.Add(item);
        }

        private void BarcodePropertyForm_Load(object sender, EventArgs e)
        {
            // The table and row index are copied once here, so later changes to the properties do
            // not reach an open form.
            dataTable = LabelDatabase;
            currentRowIndex = CurrentDatabaseRecordIndex;
            ChangeWidthHeight = BarcodeNewSet;

            // Index 0 is a placeholder ahead of the installed families, and it is the fallback
            // choice when the object's font is not found.
            fontCombo.Items.Add("[System Setting font]");
            foreach (FontFamily family in FontFamily.Families)
            {
                fontCombo.Items.Add(family.Name);
            }
            try
            {
                // If enumerating the printers throws, the catch keeps the printers already added
                // and leaves the list at that point.
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    versionCombo.Items.Add(printer);
                }
            }
            catch (Exception)
            {
            }
            // Share names already used on the label.
            if (LabelObjectList != null)
            {
                foreach (LabelObject lo in LabelObjectList)
                {
                    if (lo.Variables == null)
                        continue;
                    foreach (CommonClass.Variable v in lo.Variables)
                    {
                        // Empty names are skipped and each name is listed once, so two objects
                        // that both use "A" give one entry.
                        if (!string.IsNullOrEmpty(v.sharename) && !ShareNameComboBox.Items.Contains(v.sharename))
                            ShareNameComboBox.Items.Add(v.sharename);
                    }
                }
            }

            // The dialog edits a copy; the object takes it only on OK.
            if (BarcodeObject.Variables != null)
                Variables = new List<CommonClass.Variable>(BarcodeObject.Variables);
            // With no parts, one default part is made so that the list always has a row. It has
            // step 1, no database field and the next free id.
            if (Variables.Count == 0)
            {
                CommonClass.Variable v = new CommonClass.Variable();
                v.type = 0;
                v.id = GetNextVariableId();
                v.sharename = "";
                // A part for the 2-D tool (barcodekind 2) starts as letters; a part for any other
                // tool starts as digits.
                v.data = barcodekind == 2 ? "ABCDEFGH" : "12345678";
                v.serialstep = 1;
                v.serialchars = LocalizedText.StringTable.GetString(0x3ea);
                v.databasefield = -1;
                v.keyboardprompt = "";
                Variables.Add(v);
            }
            // datachild_IDs gives the parts' order; without it the list order is used.
            List<int> order = new List<int>();
            // A null datachild_IDs counts as empty. For example, "3;x;1" gives the order 3, 1,
            // because the non-numeric entry is dropped.
            foreach (string idstr in (BarcodeObject.datachild_IDs ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(idstr, out id))
                    order.Add(id);
            }
            if (order.Count == 0)
            {
                foreach (CommonClass.Variable v in Variables)
                    order.Add(v.id);
            }
            // Only ids found in Variables get a row. A part left out of datachild_IDs is not
            // listed, and an id repeated there is listed twice.
            foreach (int id in order)
            {
                int index = Variables.FindIndex(v => v.id == id);
                if (index > -1)
                    AddListItem(Variables[index]);
            }

            // Barcode settings
            savedTypeIndex = BarcodeObject.errorcorrection;
            // These indices and the one above are read before the type is chosen below, because
            // OnBarcodeTypeChanged reselects its lists from them.
            savedItemIndex = BarcodeObject.qrversion;
            savedOptionIndex = BarcodeObject.datamatrixShape;
            string kind = BarcodeObject.barcodekind;
            // An object without a kind gets its tool's default: key 46682 for the 2-D tool, 43970
            // otherwise.
            if (string.IsNullOrEmpty(kind))
                kind = LocalizedText.StringTable.GetString(barcodekind == 2 ? 46682 : 43970);
            // FindString matches the start of an item's text without regard to case. With no
            // match, the first type is taken.
            int kindIndex = barcodeTypeCombo.FindString(kind);
            barcodeTypeCombo.SelectedIndex = kindIndex > -1 ? kindIndex : 0;

            if (BarcodeNewSet)
            {
                // A new barcode starts from plain sizes: bar width 2 dots, 10 mm high, 9 pt text.
                dataCombo.Text = "2";
                inputTextBox.Text = "10";
                stepTextBox.Text = "0";
                serialTextBox.Text = "0";
                fontSizeCombo.Text = "9";
                spacingTextBox.Text = "0";
                marginXTextBox.Text = "0";
                marginYTextBox.Text = "0";
                // Combos still without a selection get their first item, so none of these opens
                // blank.
                foreach (ComboBox combo in new ComboBox[] { heightCombo, sizeCombo, optionCombo, serialModeCombo, extraCombo, alignCombo })
                {
                    if (combo.SelectedIndex == -1 && combo.Items.Count > 0)
                        combo.SelectedIndex = 0;
                }
            }
            else
            {
                // Sizes are shown as invariant text, so a bar scale of 2.5 reads "2.5".
                dataCombo.Text = Num(BarcodeObject.barcodescale);
                inputTextBox.Text = Num(BarcodeObject.barcodeheight);
                stepTextBox.Text = Num(BarcodeObject.textoffset);
                serialTextBox.Text = Num(BarcodeObject.guardlineheight);
                fontSizeCombo.Text = Num(BarcodeObject.fontsize);
                spacingTextBox.Text = Num(BarcodeObject.chargap);
                marginXTextBox.Text = Num(BarcodeObject.Xposition);
                marginYTextBox.Text = Num(BarcodeObject.Yposition);
                // NumericUpDown.Value throws outside Minimum..Maximum, so a zoom that is out of
                // range leaves the control's current value.
                if (BarcodeObject.charHZoom >= (float)scaleUpDown.Minimum && BarcodeObject.charHZoom <= (float)scaleUpDown.Maximum)
                    scaleUpDown.Value = (decimal)BarcodeObject.charHZoom;
                // The width ratio is matched by its text. A ratio that is not listed leaves the
                // choice to the fallback further down.
                int ratio = subtypeCombo.Items.IndexOf(BarcodeObject.code39widthratio.ToString());
                if (ratio > -1)
                    subtypeCombo.SelectedIndex = ratio;
                SelectIndex(heightCombo, BarcodeObject.pdf417_rows);
                SelectIndex(sizeCombo, BarcodeObject.pdf417_columns);
                SelectIndex(optionCombo, BarcodeObject.direction);
                SelectIndex(modeCombo, BarcodeObject.textposition);
                SelectIndex(serialModeCombo, BarcodeObject.textalign);
                SelectIndex(extraCombo, BarcodeObject.charencoding);
                SelectIndex(alignCombo, BarcodeObject.barcodealign);
                checkOption.Checked = BarcodeObject.code39startchar;
                checkOptionExtra.Checked = BarcodeObject.code39checknum;
                serialCheckBox.Checked = BarcodeObject.textusetemplate;
                prefixTextBox.Text = BarcodeObject.texttemplate;
                // The back color of colorCombo stores the chosen barcode color;
                // OnColorComboMouseDown is what changes it.
                colorCombo.BackColor = BarcodeObject.barcodecolor;
                // IndexOf gives -1 for a font that is not installed, and the fallback below turns
                // that into index 0.
                if (!string.IsNullOrEmpty(BarcodeObject.textfont))
                    fontCombo.SelectedIndex = fontCombo.Items.IndexOf(BarcodeObject.textfont);
                // The box is checked only when the style is exactly Bold, so bold italic shows
                // unchecked.
                boldCheckBox.Checked = BarcodeObject.fontstyle == (int)FontStyle.Bold;
                blackbackground.Checked = BarcodeObject.blackbackground;
                controlCheckBox3.Checked = BarcodeObject.transparent;
                controlCheckBox1.Checked = BarcodeObject.disallowprint;
                controlCheckBox2.Checked = BarcodeObject.disallowdrag;
                asciiControlCheckBox.Checked = BarcodeObject.processasciicontrolchar;
                barwidthadjustnum = BarcodeObject.baradjustvalue;
                // A printer that is no longer installed is not found here and falls back to the
                // first printer below.
                if (!string.IsNullOrEmpty(BarcodeObject.Specifiedprintername))
                {
                    int p = versionCombo.Items.IndexOf(BarcodeObject.Specifiedprintername);
                    if (p > -1)
                        versionCombo.SelectedIndex = p;
                }
            }
            // These fallbacks run for new and existing objects alike, after every value read
            // above.
            if (versionCombo.SelectedIndex == -1 && versionCombo.Items.Count > 0)
                versionCombo.SelectedIndex = 0;
            if (subtypeCombo.SelectedIndex == -1 && subtypeCombo.Items.Count > 0)
                subtypeCombo.SelectedIndex = 0;
            if (fontCombo.SelectedIndex == -1 && fontCombo.Items.Count > 0)
                fontCombo.SelectedIndex = 0;
            // Selecting the first row means a part is selected when the dialog opens; the preview
            // is then built from all rows.
            if (variableListView.Items.Count > 0)
                variableListView.Items[0].Selected = true;
            ReBuildBarcodeLabels();
        }

        private void BarcodePropertyForm_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown rather than Load, because a control can take focus only once
            // the form is visible.
            valueTextBox.Focus();
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // A new part starts as "ABCDEFGH" whatever barcodekind is, and gets the next free id.
            CommonClass.Variable v = new CommonClass.Variable();
            v.type = 0;
            v.id = GetNextVariableId();
            v.sharename = "";
            v.data = "ABCDEFGH";
            v.serialstep = 1;
            v.serialchars = LocalizedText.StringTable.GetString(0x3ea);
            v.databasefield = -1;
            v.keyboardprompt = "";
            Variables.Add(v);
            AddListItem(v);
            // The new row is always last, so selecting it there puts the new part in the editors.
            variableListView.Items[variableListView.Items.Count - 1].Selected = true;
            ReBuildBarcodeLabels();
            variableListView.Focus();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // This button closes the form with DialogResult.No rather than Cancel.
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>Loads the selected part into the editors.</summary>
        private void OnVariableSelectionChanged(object sender, EventArgs e)
        {
            // ListView also raises this event while no row is selected, between one row being
            // deselected and the next being selected, so an empty selection is ignored.
            if (variableListView.SelectedItems.Count == 0)
                return;
            int id = Convert.ToInt32(variableListView.SelectedItems[0].Tag);
            int index = Variables.FindIndex(v => v.id == id);
            if (index == -1)
                return;
            CommonClass.Variable variable = Variables[index];
            valueTextBox.Text = variable.data;
            ShareNameComboBox.Text = variable.sharename;
            // The range checks keep the NumericUpDown and combo setters from throwing on stored
            // values outside their controls. Out-of-range values leave the editor unchanged.
            if (variable.datetimeoffset >= dayOffsetUpDown.Minimum && variable.datetimeoffset <= dayOffsetUpDown.Maximum)
                dayOffsetUpDown.Value = variable.datetimeoffset;
            if (variable.type >= 0 && variable.type < TypeComboBox.Items.Count)
                TypeComboBox.SelectedIndex = variable.type;
            // The date format applies only to type 2 parts and the database field only to type 3
            // parts; other types leave both combos as they were.
            if (variable.type == 2 && variable.datetimetype > -1 && variable.datetimetype < dateFormatCombo.Items.Count)
                dateFormatCombo.SelectedIndex = variable.datetimetype;
            else if (variable.type == 3 && variable.databasefield > -1 && variable.databasefield < DatabaseFieldComboBox.Items.Count)
                DatabaseFieldComboBox.SelectedIndex = variable.databasefield;
        }

        private void OnDayOffsetChanged(object sender, EventArgs e)
        {
            if (variableListView.SelectedItems.Count == 0)
                return;
            // The part is found by the selected row's Tag id, in the same way as in
            // OnVariableSelectionChanged.
            int id = Convert.ToInt32(variableListView.SelectedItems[0].Tag);
            int index = Variables.FindIndex(v => v.id == id);
            if (index == -1)
                return;
            CommonClass.Variable variable = Variables[index];
            variable.datetimeoffset = (int)dayOffsetUpDown.Value;
            // The edited element is stored back at its index, so the list keeps the new offset.
            Variables[index] = variable;
            if (variable.type == 2)
            {
                // The part's format index is read before DailyItemRefresh and reselected
                // afterwards, but only when it still fits the list.
                int format = variable.datetimetype;
                DailyItemRefresh();
                if (format > -1 && format < dateFormatCombo.Items.Count)
                    dateFormatCombo.SelectedIndex = format;
            }
        }

        private void ShareNameComboBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the typed share name, and Handled keeps the key from reaching the
            // combo box.
            if (e.KeyChar == (char)Keys.Return)
            {
                ApplyShareName();
                e.Handled = true;
            }
        }

        private void OnFontComboChanged(object sender, EventArgs e)
        {
            try
            {
                // The label previews the chosen font at its current size. Any exception while
                // building the font leaves the previous font in place.
                fontNameLabel.Font = new Font(fontCombo.Text, fontNameLabel.Font.Size);
            }
            catch (Exception)
            {
            }
        }

        private void OnColorComboMouseDown(object sender, MouseEventArgs e)
        {
            // The dialog opens on the current color, and Cancel keeps that color.
            colorDialog.Color = colorCombo.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                colorCombo.BackColor = colorDialog.Color;
            }
        }

        /// <summary>Shows the whole data after its control characters are converted.</summary>
        private void OnControlCharButtonClick(object sender, EventArgs e)
        {
            MessageBox.Show(CommonClass.fromASCIIcontrolcharacters(previewTextBox.Text, true));
        }

        /// <summary>Starts the text template from the current data.</summary>
        private void OnSerialButtonClick(object sender, EventArgs e)
        {
            prefixTextBox.Text = previewTextBox.Text;
            serialCheckBox.Checked = true;
        }

        private void OnPrintButtonClick(object sender, EventArgs e)
        {
            // This button only rebuilds the preview from the rows.
            ReBuildBarcodeLabels();
        }

        private void OnDataComboSelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking from the list and typing go through the same check.
            OnDataComboTextChanged(sender, e);
        }

        /// <summary>The red warning shows while the bar width is not a number.</summary>
        private void OnDataComboTextChanged(object sender, EventArgs e)
        {
            float width;
            // The invariant Float parse hides the warning for "2" or "0.5" and shows it for "0,5",
            // "" or "abc".
            warningLabel.Visible = !float.TryParse(dataCombo.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out width);
        }

        private void InputTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // The three numeric boxes share one key filter in CommonClass.
            CommonClass.TextBoxOnlyInputNum(sender, e);
        }

        private void SerialTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            CommonClass.TextBoxOnlyInputNum(sender, e);
        }

        private void StepTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            CommonClass.TextBoxOnlyInputNum(sender, e);
        }
    }
}
