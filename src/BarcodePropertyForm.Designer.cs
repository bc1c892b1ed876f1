using System;
using System.Windows.Forms;
using System.Drawing;

namespace LannoVel
{
    public partial class BarcodePropertyForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Day offset spans -9999 to 9999; scale starts at 1.00, minimum and step 0.1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::LannoVel.BarcodePropertyForm));
            this.valueLabel = new global::System.Windows.Forms.Label();
            this.valueTextBox = new global::System.Windows.Forms.TextBox();
            this.barcodeTypeLabel = new global::System.Windows.Forms.Label();
            this.barcodeTypeCombo = new global::System.Windows.Forms.ComboBox();
            this.dataLabel = new global::System.Windows.Forms.Label();
            this.dataCombo = new global::System.Windows.Forms.ComboBox();
            this.inputLabel = new global::System.Windows.Forms.Label();
            this.inputTextBox = new global::System.Windows.Forms.TextBox();
            this.inputCaptionLabel = new global::System.Windows.Forms.Label();
            this.OKButton = new global::System.Windows.Forms.Button();
            this.cancelButton = new global::System.Windows.Forms.Button();
            this.typeCombo = new global::System.Windows.Forms.ComboBox();
            this.typeLabel = new global::System.Windows.Forms.Label();
            this.checkOption = new global::System.Windows.Forms.CheckBox();
            this.subtypeCombo = new global::System.Windows.Forms.ComboBox();
            this.subtypeLabel = new global::System.Windows.Forms.Label();
            this.optionCombo = new global::System.Windows.Forms.ComboBox();
            this.optionLabel = new global::System.Windows.Forms.Label();
            this.TypeComboBox = new global::System.Windows.Forms.ComboBox();
            this.variableTypeLabel = new global::System.Windows.Forms.Label();
            this.childOptionsButton = new global::System.Windows.Forms.Button();
            this.DatabaseFieldComboBox = new global::System.Windows.Forms.ComboBox();
            this.fieldLabel = new global::System.Windows.Forms.Label();
            this.tabControl = new global::System.Windows.Forms.TabControl();
            this.variablesTabPage = new global::System.Windows.Forms.TabPage();
            this.variableListView = new global::System.Windows.Forms.ListView();
            this.nameColumnHeader = new global::System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new global::System.Windows.Forms.ColumnHeader();
            this.previewGroupBox = new global::System.Windows.Forms.GroupBox();
            this.previewTextBox = new global::System.Windows.Forms.TextBox();
            this.moveDownButton = new global::System.Windows.Forms.Button();
            this.moveUpButton = new global::System.Windows.Forms.Button();
            this.deleteButton = new global::System.Windows.Forms.Button();
            this.addButton = new global::System.Windows.Forms.Button();
            this.variableGroupBox = new global::System.Windows.Forms.GroupBox();
            this.dayOffsetHintLabel = new global::System.Windows.Forms.Label();
            this.dayOffsetLabel = new global::System.Windows.Forms.Label();
            this.dayOffsetUpDown = new global::System.Windows.Forms.NumericUpDown();
            this.offsetCaptionLabel = new global::System.Windows.Forms.Label();
            this.dateFormatCombo = new global::System.Windows.Forms.ComboBox();
            this.shareNameLabel = new global::System.Windows.Forms.Label();
            this.ShareNameComboBox = new global::System.Windows.Forms.ComboBox();
            this.variableHintLabel = new global::System.Windows.Forms.Label();
            this.barcodeTabPage = new global::System.Windows.Forms.TabPage();
            this.serialGroupBox = new global::System.Windows.Forms.GroupBox();
            this.serialTextBox = new global::System.Windows.Forms.TextBox();
            this.serialLabel = new global::System.Windows.Forms.Label();
            this.serialHintLabel = new global::System.Windows.Forms.Label();
            this.serialButton = new global::System.Windows.Forms.Button();
            this.prefixTextBox = new global::System.Windows.Forms.TextBox();
            this.serialCheckBox = new global::System.Windows.Forms.CheckBox();
            this.serialModeCombo = new global::System.Windows.Forms.ComboBox();
            this.serialModeLabel = new global::System.Windows.Forms.Label();
            this.stepTextBox = new global::System.Windows.Forms.TextBox();
            this.stepLabel = new global::System.Windows.Forms.Label();
            this.serialCaptionLabel = new global::System.Windows.Forms.Label();
            this.modeCombo = new global::System.Windows.Forms.ComboBox();
            this.serialTypeLabel = new global::System.Windows.Forms.Label();
            this.printGroupBox = new global::System.Windows.Forms.GroupBox();
            this.checkOptionExtra = new global::System.Windows.Forms.CheckBox();
            this.printButton = new global::System.Windows.Forms.Button();
            this.pitchLabel = new global::System.Windows.Forms.Label();
            this.pitchCombo = new global::System.Windows.Forms.ComboBox();
            this.heightLabel = new global::System.Windows.Forms.Label();
            this.sizeCombo = new global::System.Windows.Forms.ComboBox();
            this.sizeLabel = new global::System.Windows.Forms.Label();
            this.heightCombo = new global::System.Windows.Forms.ComboBox();
            this.extraLabel = new global::System.Windows.Forms.Label();
            this.itemCombo = new global::System.Windows.Forms.ComboBox();
            this.modeLabel = new global::System.Windows.Forms.Label();
            this.extraCombo = new global::System.Windows.Forms.ComboBox();
            this.inputGroupBox = new global::System.Windows.Forms.GroupBox();
            this.warningLabel = new global::System.Windows.Forms.Label();
            this.textTabPage = new global::System.Windows.Forms.TabPage();
            this.colorCombo = new global::System.Windows.Forms.ComboBox();
            this.scaleUpDown = new global::System.Windows.Forms.NumericUpDown();
            this.scaleLabel = new global::System.Windows.Forms.Label();
            this.colorLabel = new global::System.Windows.Forms.Label();
            this.spacingLabel = new global::System.Windows.Forms.Label();
            this.spacingTextBox = new global::System.Windows.Forms.TextBox();
            this.fontSizeLabel = new global::System.Windows.Forms.Label();
            this.boldCheckBox = new global::System.Windows.Forms.CheckBox();
            this.fontSizeCombo = new global::System.Windows.Forms.ComboBox();
            this.alignCombo = new global::System.Windows.Forms.ComboBox();
            this.alignLabel = new global::System.Windows.Forms.Label();
            this.fontLabel = new global::System.Windows.Forms.Label();
            this.fontCombo = new global::System.Windows.Forms.ComboBox();
            this.fontNameLabel = new global::System.Windows.Forms.Label();
            this.advancedTabPage = new global::System.Windows.Forms.TabPage();
            this.encodingGroupBox = new global::System.Windows.Forms.GroupBox();
            this.encodingCombo = new global::System.Windows.Forms.ComboBox();
            this.encodingLabel = new global::System.Windows.Forms.Label();
            this.versionGroupBox = new global::System.Windows.Forms.GroupBox();
            this.versionHintLabel = new global::System.Windows.Forms.Label();
            this.versionCombo = new global::System.Windows.Forms.ComboBox();
            this.versionLabel = new global::System.Windows.Forms.Label();
            this.controlCharGroupBox = new global::System.Windows.Forms.GroupBox();
            this.controlCharButton = new global::System.Windows.Forms.Button();
            this.asciiControlCheckBox = new global::System.Windows.Forms.CheckBox();
            this.controlCheckBox1 = new global::System.Windows.Forms.CheckBox();
            this.controlCheckBox2 = new global::System.Windows.Forms.CheckBox();
            this.controlCheckBox3 = new global::System.Windows.Forms.CheckBox();
            this.marginGroupBox = new global::System.Windows.Forms.GroupBox();
            this.marginXLabel = new global::System.Windows.Forms.Label();
            this.marginXTextBox = new global::System.Windows.Forms.TextBox();
            this.marginYLabel = new global::System.Windows.Forms.Label();
            this.marginYTextBox = new global::System.Windows.Forms.TextBox();
            this.marginXUnitLabel = new global::System.Windows.Forms.Label();
            this.marginYUnitLabel = new global::System.Windows.Forms.Label();
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.colorDialog = new global::System.Windows.Forms.ColorDialog();
            this.tabControl.SuspendLayout();
            this.variablesTabPage.SuspendLayout();
            this.previewGroupBox.SuspendLayout();
            this.variableGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetUpDown)).BeginInit();
            this.barcodeTabPage.SuspendLayout();
            this.serialGroupBox.SuspendLayout();
            this.printGroupBox.SuspendLayout();
            this.inputGroupBox.SuspendLayout();
            this.textTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleUpDown)).BeginInit();
            this.advancedTabPage.SuspendLayout();
            this.encodingGroupBox.SuspendLayout();
            this.versionGroupBox.SuspendLayout();
            this.controlCharGroupBox.SuspendLayout();
            this.marginGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // valueLabel
            // 
            resources.ApplyResources(this.valueLabel, LocalizedText.StringTable.Get(35868));
            this.valueLabel.ForeColor = System.Drawing.Color.Black;
            this.valueLabel.Name = LocalizedText.StringTable.Get(35868);
            this.toolTip1.SetToolTip(this.valueLabel, resources.GetString(LocalizedText.StringTable.Get(60206)));
            // 
            // valueTextBox
            // 
            resources.ApplyResources(this.valueTextBox, LocalizedText.StringTable.Get(60238));
            this.valueTextBox.Name = LocalizedText.StringTable.Get(60238);
            this.toolTip1.SetToolTip(this.valueTextBox, resources.GetString(LocalizedText.StringTable.Get(60276)));
            this.valueTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            this.valueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValueTextBoxKeyPress);
            this.valueTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ComboBoxPreviewKeyDown);
            // 
            // barcodeTypeLabel
            // 
            resources.ApplyResources(this.barcodeTypeLabel, LocalizedText.StringTable.Get(36066));
            this.barcodeTypeLabel.Name = LocalizedText.StringTable.Get(36066);
            this.toolTip1.SetToolTip(this.barcodeTypeLabel, resources.GetString(LocalizedText.StringTable.Get(60330)));
            // 
            // barcodeTypeCombo
            // 
            resources.ApplyResources(this.barcodeTypeCombo, LocalizedText.StringTable.Get(60362));
            this.barcodeTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.barcodeTypeCombo.FormattingEnabled = true;
            this.barcodeTypeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(60406)),
            resources.GetString(LocalizedText.StringTable.Get(60462)),
            resources.GetString(LocalizedText.StringTable.Get(60520)),
            resources.GetString(LocalizedText.StringTable.Get(60578)),
            resources.GetString(LocalizedText.StringTable.Get(60636)),
            resources.GetString(LocalizedText.StringTable.Get(60694)),
            resources.GetString(LocalizedText.StringTable.Get(60752)),
            resources.GetString(LocalizedText.StringTable.Get(60810)),
            resources.GetString(LocalizedText.StringTable.Get(60868)),
            resources.GetString(LocalizedText.StringTable.Get(60926)),
            resources.GetString(LocalizedText.StringTable.Get(60984)),
            resources.GetString(LocalizedText.StringTable.Get(61044)),
            resources.GetString(LocalizedText.StringTable.Get(61104)),
            resources.GetString(LocalizedText.StringTable.Get(61164)),
            resources.GetString(LocalizedText.StringTable.Get(61224)),
            resources.GetString(LocalizedText.StringTable.Get(61284)),
            resources.GetString(LocalizedText.StringTable.Get(61344)),
            resources.GetString(LocalizedText.StringTable.Get(61404)),
            resources.GetString(LocalizedText.StringTable.Get(61464)),
            resources.GetString(LocalizedText.StringTable.Get(61524)),
            resources.GetString(LocalizedText.StringTable.Get(61584)),
            resources.GetString(LocalizedText.StringTable.Get(61644)),
            resources.GetString(LocalizedText.StringTable.Get(61704)),
            resources.GetString(LocalizedText.StringTable.Get(61764)),
            resources.GetString(LocalizedText.StringTable.Get(61824)),
            resources.GetString(LocalizedText.StringTable.Get(61884)),
            resources.GetString(LocalizedText.StringTable.Get(61944)),
            resources.GetString(LocalizedText.StringTable.Get(62004)),
            resources.GetString(LocalizedText.StringTable.Get(62064)),
            resources.GetString(LocalizedText.StringTable.Get(62124)),
            resources.GetString(LocalizedText.StringTable.Get(62184))});
            this.barcodeTypeCombo.Name = LocalizedText.StringTable.Get(60362);
            this.toolTip1.SetToolTip(this.barcodeTypeCombo, resources.GetString(LocalizedText.StringTable.Get(62244)));
            this.barcodeTypeCombo.SelectedIndexChanged += new System.EventHandler(this.OnBarcodeTypeChanged);
            // 
            // dataLabel
            // 
            resources.ApplyResources(this.dataLabel, LocalizedText.StringTable.Get(41412));
            this.dataLabel.Name = LocalizedText.StringTable.Get(41412);
            this.toolTip1.SetToolTip(this.dataLabel, resources.GetString(LocalizedText.StringTable.Get(62304)));
            // 
            // dataCombo
            // 
            resources.ApplyResources(this.dataCombo, LocalizedText.StringTable.Get(62336));
            this.dataCombo.FormattingEnabled = true;
            this.dataCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(62382)),
            resources.GetString(LocalizedText.StringTable.Get(62440)),
            resources.GetString(LocalizedText.StringTable.Get(62500)),
            resources.GetString(LocalizedText.StringTable.Get(62560)),
            resources.GetString(LocalizedText.StringTable.Get(62620)),
            resources.GetString(LocalizedText.StringTable.Get(62680)),
            resources.GetString(LocalizedText.StringTable.Get(62740)),
            resources.GetString(LocalizedText.StringTable.Get(62800)),
            resources.GetString(LocalizedText.StringTable.Get(62860)),
            resources.GetString(LocalizedText.StringTable.Get(62920)),
            resources.GetString(LocalizedText.StringTable.Get(62980)),
            resources.GetString(LocalizedText.StringTable.Get(63042)),
            resources.GetString(LocalizedText.StringTable.Get(63104)),
            resources.GetString(LocalizedText.StringTable.Get(63166)),
            resources.GetString(LocalizedText.StringTable.Get(63228)),
            resources.GetString(LocalizedText.StringTable.Get(63290)),
            resources.GetString(LocalizedText.StringTable.Get(63352)),
            resources.GetString(LocalizedText.StringTable.Get(63414)),
            resources.GetString(LocalizedText.StringTable.Get(63476)),
            resources.GetString(LocalizedText.StringTable.Get(63538)),
            resources.GetString(LocalizedText.StringTable.Get(63600)),
            resources.GetString(LocalizedText.StringTable.Get(63662)),
            resources.GetString(LocalizedText.StringTable.Get(63724)),
            resources.GetString(LocalizedText.StringTable.Get(63786)),
            resources.GetString(LocalizedText.StringTable.Get(63848)),
            resources.GetString(LocalizedText.StringTable.Get(63910)),
            resources.GetString(LocalizedText.StringTable.Get(63972)),
            resources.GetString(LocalizedText.StringTable.Get(64034)),
            resources.GetString(LocalizedText.StringTable.Get(64096)),
            resources.GetString(LocalizedText.StringTable.Get(64158)),
            resources.GetString(LocalizedText.StringTable.Get(64220)),
            resources.GetString(LocalizedText.StringTable.Get(64282)),
            resources.GetString(LocalizedText.StringTable.Get(64344)),
            resources.GetString(LocalizedText.StringTable.Get(64406)),
            resources.GetString(LocalizedText.StringTable.Get(64468)),
            resources.GetString(LocalizedText.StringTable.Get(64530)),
            resources.GetString(LocalizedText.StringTable.Get(64592)),
            resources.GetString(LocalizedText.StringTable.Get(64654)),
            resources.GetString(LocalizedText.StringTable.Get(64716)),
            resources.GetString(LocalizedText.StringTable.Get(64778)),
            resources.GetString(LocalizedText.StringTable.Get(64840)),
            resources.GetString(LocalizedText.StringTable.Get(64902)),
            resources.GetString(LocalizedText.StringTable.Get(64964)),
            resources.GetString(LocalizedText.StringTable.Get(65026)),
            resources.GetString(LocalizedText.StringTable.Get(65088)),
            resources.GetString(LocalizedText.StringTable.Get(65150)),
            resources.GetString(LocalizedText.StringTable.Get(65212)),
            resources.GetString(LocalizedText.StringTable.Get(65274)),
            resources.GetString(LocalizedText.StringTable.Get(65336)),
            resources.GetString(LocalizedText.StringTable.Get(65398)),
            resources.GetString(LocalizedText.StringTable.Get(65460)),
            resources.GetString(LocalizedText.StringTable.Get(65522)),
            resources.GetString(LocalizedText.StringTable.Get(65584)),
            resources.GetString(LocalizedText.StringTable.Get(65646)),
            resources.GetString(LocalizedText.StringTable.Get(65708)),
            resources.GetString(LocalizedText.StringTable.Get(65770)),
            resources.GetString(LocalizedText.StringTable.Get(65832)),
            resources.GetString(LocalizedText.StringTable.Get(65894)),
            resources.GetString(LocalizedText.StringTable.Get(65956)),
            resources.GetString(LocalizedText.StringTable.Get(66018)),
            resources.GetString(LocalizedText.StringTable.Get(66080)),
            resources.GetString(LocalizedText.StringTable.Get(66142)),
            resources.GetString(LocalizedText.StringTable.Get(66204)),
            resources.GetString(LocalizedText.StringTable.Get(66266)),
            resources.GetString(LocalizedText.StringTable.Get(66328)),
            resources.GetString(LocalizedText.StringTable.Get(66390)),
            resources.GetString(LocalizedText.StringTable.Get(66452)),
            resources.GetString(LocalizedText.StringTable.Get(66514)),
            resources.GetString(LocalizedText.StringTable.Get(66576)),
            resources.GetString(LocalizedText.StringTable.Get(66638)),
            resources.GetString(LocalizedText.StringTable.Get(66700)),
            resources.GetString(LocalizedText.StringTable.Get(66762)),
            resources.GetString(LocalizedText.StringTable.Get(66824)),
            resources.GetString(LocalizedText.StringTable.Get(66886)),
            resources.GetString(LocalizedText.StringTable.Get(66948)),
            resources.GetString(LocalizedText.StringTable.Get(67010)),
            resources.GetString(LocalizedText.StringTable.Get(67072)),
            resources.GetString(LocalizedText.StringTable.Get(67134)),
            resources.GetString(LocalizedText.StringTable.Get(67196)),
            resources.GetString(LocalizedText.StringTable.Get(67258)),
            resources.GetString(LocalizedText.StringTable.Get(67320)),
            resources.GetString(LocalizedText.StringTable.Get(67382)),
            resources.GetString(LocalizedText.StringTable.Get(67444)),
            resources.GetString(LocalizedText.StringTable.Get(67506)),
            resources.GetString(LocalizedText.StringTable.Get(67568)),
            resources.GetString(LocalizedText.StringTable.Get(67630)),
            resources.GetString(LocalizedText.StringTable.Get(67692)),
            resources.GetString(LocalizedText.StringTable.Get(67754)),
            resources.GetString(LocalizedText.StringTable.Get(67816)),
            resources.GetString(LocalizedText.StringTable.Get(67878)),
            resources.GetString(LocalizedText.StringTable.Get(67940)),
            resources.GetString(LocalizedText.StringTable.Get(68002)),
            resources.GetString(LocalizedText.StringTable.Get(68064)),
            resources.GetString(LocalizedText.StringTable.Get(68126)),
            resources.GetString(LocalizedText.StringTable.Get(68188)),
            resources.GetString(LocalizedText.StringTable.Get(68250)),
            resources.GetString(LocalizedText.StringTable.Get(68312)),
            resources.GetString(LocalizedText.StringTable.Get(68374)),
            resources.GetString(LocalizedText.StringTable.Get(68436)),
            resources.GetString(LocalizedText.StringTable.Get(68498)),
            resources.GetString(LocalizedText.StringTable.Get(68560)),
            resources.GetString(LocalizedText.StringTable.Get(68624)),
            resources.GetString(LocalizedText.StringTable.Get(68688)),
            resources.GetString(LocalizedText.StringTable.Get(68752)),
            resources.GetString(LocalizedText.StringTable.Get(68816)),
            resources.GetString(LocalizedText.StringTable.Get(68880)),
            resources.GetString(LocalizedText.StringTable.Get(68944)),
            resources.GetString(LocalizedText.StringTable.Get(69008)),
            resources.GetString(LocalizedText.StringTable.Get(69072)),
            resources.GetString(LocalizedText.StringTable.Get(69136)),
            resources.GetString(LocalizedText.StringTable.Get(69200)),
            resources.GetString(LocalizedText.StringTable.Get(69264)),
            resources.GetString(LocalizedText.StringTable.Get(69328)),
            resources.GetString(LocalizedText.StringTable.Get(69392)),
            resources.GetString(LocalizedText.StringTable.Get(69456)),
            resources.GetString(LocalizedText.StringTable.Get(69520)),
            resources.GetString(LocalizedText.StringTable.Get(69584)),
            resources.GetString(LocalizedText.StringTable.Get(69648)),
            resources.GetString(LocalizedText.StringTable.Get(69712)),
            resources.GetString(LocalizedText.StringTable.Get(69776)),
            resources.GetString(LocalizedText.StringTable.Get(69840)),
            resources.GetString(LocalizedText.StringTable.Get(69904)),
            resources.GetString(LocalizedText.StringTable.Get(69968)),
            resources.GetString(LocalizedText.StringTable.Get(70032)),
            resources.GetString(LocalizedText.StringTable.Get(70096)),
            resources.GetString(LocalizedText.StringTable.Get(70160)),
            resources.GetString(LocalizedText.StringTable.Get(70224)),
            resources.GetString(LocalizedText.StringTable.Get(70288)),
            resources.GetString(LocalizedText.StringTable.Get(70352)),
            resources.GetString(LocalizedText.StringTable.Get(70416)),
            resources.GetString(LocalizedText.StringTable.Get(70480)),
            resources.GetString(LocalizedText.StringTable.Get(70544)),
            resources.GetString(LocalizedText.StringTable.Get(70608)),
            resources.GetString(LocalizedText.StringTable.Get(70672)),
            resources.GetString(LocalizedText.StringTable.Get(70736)),
            resources.GetString(LocalizedText.StringTable.Get(70800)),
            resources.GetString(LocalizedText.StringTable.Get(70864)),
            resources.GetString(LocalizedText.StringTable.Get(70928)),
            resources.GetString(LocalizedText.StringTable.Get(70992)),
            resources.GetString(LocalizedText.StringTable.Get(71056)),
            resources.GetString(LocalizedText.StringTable.Get(71120)),
            resources.GetString(LocalizedText.StringTable.Get(71184)),
            resources.GetString(LocalizedText.StringTable.Get(71248)),
            resources.GetString(LocalizedText.StringTable.Get(71312)),
            resources.GetString(LocalizedText.StringTable.Get(71376)),
            resources.GetString(LocalizedText.StringTable.Get(71440)),
            resources.GetString(LocalizedText.StringTable.Get(71504)),
            resources.GetString(LocalizedText.StringTable.Get(71568)),
            resources.GetString(LocalizedText.StringTable.Get(71632)),
            resources.GetString(LocalizedText.StringTable.Get(71696)),
            resources.GetString(LocalizedText.StringTable.Get(71760)),
            resources.GetString(LocalizedText.StringTable.Get(71824)),
            resources.GetString(LocalizedText.StringTable.Get(71888)),
            resources.GetString(LocalizedText.StringTable.Get(71952)),
            resources.GetString(LocalizedText.StringTable.Get(72016)),
            resources.GetString(LocalizedText.StringTable.Get(72080)),
            resources.GetString(LocalizedText.StringTable.Get(72144)),
            resources.GetString(LocalizedText.StringTable.Get(72208)),
            resources.GetString(LocalizedText.StringTable.Get(72272))});
            this.dataCombo.Name = LocalizedText.StringTable.Get(62336);
            this.toolTip1.SetToolTip(this.dataCombo, resources.GetString(LocalizedText.StringTable.Get(72336)));
            this.dataCombo.SelectedIndexChanged += new System.EventHandler(this.OnDataComboSelectedIndexChanged);
            this.dataCombo.TextChanged += new System.EventHandler(this.OnDataComboTextChanged);
            // 
            // inputLabel
            // 
            resources.ApplyResources(this.inputLabel, LocalizedText.StringTable.Get(72398));
            this.inputLabel.Name = LocalizedText.StringTable.Get(72398);
            this.toolTip1.SetToolTip(this.inputLabel, resources.GetString(LocalizedText.StringTable.Get(72442)));
            // 
            // inputTextBox
            // 
            resources.ApplyResources(this.inputTextBox, LocalizedText.StringTable.Get(72502));
            this.inputTextBox.Name = LocalizedText.StringTable.Get(72502);
            this.toolTip1.SetToolTip(this.inputTextBox, resources.GetString(LocalizedText.StringTable.Get(72548)));
            this.inputTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTextBoxKeyPress);
            // 
            // inputCaptionLabel
            // 
            resources.ApplyResources(this.inputCaptionLabel, LocalizedText.StringTable.Get(72610));
            this.inputCaptionLabel.Name = LocalizedText.StringTable.Get(72610);
            this.toolTip1.SetToolTip(this.inputCaptionLabel, resources.GetString(LocalizedText.StringTable.Get(72654)));
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, LocalizedText.StringTable.Get(72714));
            this.OKButton.Name = LocalizedText.StringTable.Get(72714);
            this.toolTip1.SetToolTip(this.OKButton, resources.GetString(LocalizedText.StringTable.Get(72734)));
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.ApplyBarcodeSettings);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, LocalizedText.StringTable.Get(72770));
            this.cancelButton.Name = LocalizedText.StringTable.Get(72770);
            this.toolTip1.SetToolTip(this.cancelButton, resources.GetString(LocalizedText.StringTable.Get(72798)));
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // typeCombo
            // 
            resources.ApplyResources(this.typeCombo, LocalizedText.StringTable.Get(72842));
            this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeCombo.FormattingEnabled = true;
            this.typeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(72904)),
            resources.GetString(LocalizedText.StringTable.Get(72978)),
            resources.GetString(LocalizedText.StringTable.Get(73054)),
            resources.GetString(LocalizedText.StringTable.Get(73130))});
            this.typeCombo.Name = LocalizedText.StringTable.Get(72842);
            this.toolTip1.SetToolTip(this.typeCombo, resources.GetString(LocalizedText.StringTable.Get(73206)));
            // 
            // typeLabel
            // 
            resources.ApplyResources(this.typeLabel, LocalizedText.StringTable.Get(73284));
            this.typeLabel.Name = LocalizedText.StringTable.Get(73284);
            this.toolTip1.SetToolTip(this.typeLabel, resources.GetString(LocalizedText.StringTable.Get(73340)));
            // 
            // checkOption
            // 
            resources.ApplyResources(this.checkOption, LocalizedText.StringTable.Get(73412));
            this.checkOption.Checked = true;
            this.checkOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkOption.Name = LocalizedText.StringTable.Get(73412);
            this.toolTip1.SetToolTip(this.checkOption, resources.GetString(LocalizedText.StringTable.Get(73464)));
            this.checkOption.UseVisualStyleBackColor = true;
            // 
            // subtypeCombo
            // 
            resources.ApplyResources(this.subtypeCombo, LocalizedText.StringTable.Get(73532));
            this.subtypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subtypeCombo.FormattingEnabled = true;
            this.subtypeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(73586)),
            resources.GetString(LocalizedText.StringTable.Get(73652))});
            this.subtypeCombo.Name = LocalizedText.StringTable.Get(73532);
            this.toolTip1.SetToolTip(this.subtypeCombo, resources.GetString(LocalizedText.StringTable.Get(73720)));
            // 
            // subtypeLabel
            // 
            resources.ApplyResources(this.subtypeLabel, LocalizedText.StringTable.Get(73790));
            this.subtypeLabel.Name = LocalizedText.StringTable.Get(73790);
            this.toolTip1.SetToolTip(this.subtypeLabel, resources.GetString(LocalizedText.StringTable.Get(73838)));
            // 
            // optionCombo
            // 
            resources.ApplyResources(this.optionCombo, LocalizedText.StringTable.Get(73902));
            this.optionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionCombo.FormattingEnabled = true;
            this.optionCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(73942)),
            resources.GetString(LocalizedText.StringTable.Get(73994)),
            resources.GetString(LocalizedText.StringTable.Get(74048)),
            resources.GetString(LocalizedText.StringTable.Get(74102)),
            resources.GetString(LocalizedText.StringTable.Get(74156)),
            resources.GetString(LocalizedText.StringTable.Get(74210)),
            resources.GetString(LocalizedText.StringTable.Get(74264)),
            resources.GetString(LocalizedText.StringTable.Get(74318))});
            this.optionCombo.Name = LocalizedText.StringTable.Get(73902);
            this.toolTip1.SetToolTip(this.optionCombo, resources.GetString(LocalizedText.StringTable.Get(74372)));
            // 
            // optionLabel
            // 
            resources.ApplyResources(this.optionLabel, LocalizedText.StringTable.Get(74428));
            this.optionLabel.Name = LocalizedText.StringTable.Get(74428);
            this.toolTip1.SetToolTip(this.optionLabel, resources.GetString(LocalizedText.StringTable.Get(74444)));
            // 
            // TypeComboBox
            // 
            resources.ApplyResources(this.TypeComboBox, LocalizedText.StringTable.Get(74476));
            this.TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeComboBox.FormattingEnabled = true;
            this.TypeComboBox.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(74514)),
            resources.GetString(LocalizedText.StringTable.Get(74564)),
            resources.GetString(LocalizedText.StringTable.Get(74616)),
            resources.GetString(LocalizedText.StringTable.Get(74668)),
            resources.GetString(LocalizedText.StringTable.Get(74720)),
            resources.GetString(LocalizedText.StringTable.Get(74772)),
            resources.GetString(LocalizedText.StringTable.Get(74824)),
            resources.GetString(LocalizedText.StringTable.Get(74876)),
            resources.GetString(LocalizedText.StringTable.Get(74928)),
            resources.GetString(LocalizedText.StringTable.Get(74980))});
            this.TypeComboBox.Name = LocalizedText.StringTable.Get(74476);
            this.toolTip1.SetToolTip(this.TypeComboBox, resources.GetString(LocalizedText.StringTable.Get(75032)));
            this.TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplyVariableChanges);
            // 
            // variableTypeLabel
            // 
            resources.ApplyResources(this.variableTypeLabel, LocalizedText.StringTable.Get(75086));
            this.variableTypeLabel.Name = LocalizedText.StringTable.Get(75086);
            this.toolTip1.SetToolTip(this.variableTypeLabel, resources.GetString(LocalizedText.StringTable.Get(75102)));
            // 
            // childOptionsButton
            // 
            resources.ApplyResources(this.childOptionsButton, LocalizedText.StringTable.Get(75134));
            this.childOptionsButton.Name = LocalizedText.StringTable.Get(75134);
            this.toolTip1.SetToolTip(this.childOptionsButton, resources.GetString(LocalizedText.StringTable.Get(75184)));
            this.childOptionsButton.UseVisualStyleBackColor = true;
            this.childOptionsButton.Click += new System.EventHandler(this.OnEditChildOptionsClicked);
            // 
            // DatabaseFieldComboBox
            // 
            resources.ApplyResources(this.DatabaseFieldComboBox, LocalizedText.StringTable.Get(75250));
            this.DatabaseFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DatabaseFieldComboBox.FormattingEnabled = true;
            this.DatabaseFieldComboBox.Name = LocalizedText.StringTable.Get(75250);
            this.toolTip1.SetToolTip(this.DatabaseFieldComboBox, resources.GetString(LocalizedText.StringTable.Get(75300)));
            this.DatabaseFieldComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDatabaseFieldChanged);
            // 
            // fieldLabel
            // 
            resources.ApplyResources(this.fieldLabel, LocalizedText.StringTable.Get(75366));
            this.fieldLabel.Name = LocalizedText.StringTable.Get(75366);
            this.toolTip1.SetToolTip(this.fieldLabel, resources.GetString(LocalizedText.StringTable.Get(75398)));
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, LocalizedText.StringTable.Get(75446));
            this.tabControl.Controls.Add(this.variablesTabPage);
            this.tabControl.Controls.Add(this.barcodeTabPage);
            this.tabControl.Controls.Add(this.textTabPage);
            this.tabControl.Controls.Add(this.advancedTabPage);
            this.tabControl.Name = LocalizedText.StringTable.Get(75446);
            this.tabControl.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabControl, resources.GetString(LocalizedText.StringTable.Get(75472)));
            // 
            // variablesTabPage
            // 
            resources.ApplyResources(this.variablesTabPage, LocalizedText.StringTable.Get(75514));
            this.variablesTabPage.Controls.Add(this.variableListView);
            this.variablesTabPage.Controls.Add(this.previewGroupBox);
            this.variablesTabPage.Controls.Add(this.moveDownButton);
            this.variablesTabPage.Controls.Add(this.moveUpButton);
            this.variablesTabPage.Controls.Add(this.deleteButton);
            this.variablesTabPage.Controls.Add(this.addButton);
            this.variablesTabPage.Controls.Add(this.variableGroupBox);
            this.variablesTabPage.Controls.Add(this.variableHintLabel);
            this.variablesTabPage.Name = LocalizedText.StringTable.Get(75514);
            this.toolTip1.SetToolTip(this.variablesTabPage, resources.GetString(LocalizedText.StringTable.Get(75534)));
            this.variablesTabPage.UseVisualStyleBackColor = true;
            // 
            // variableListView
            // 
            resources.ApplyResources(this.variableListView, LocalizedText.StringTable.Get(75570));
            this.variableListView.AutoArrange = false;
            this.variableListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader});
            this.variableListView.FullRowSelect = true;
            this.variableListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.variableListView.HideSelection = false;
            this.variableListView.MultiSelect = false;
            this.variableListView.Name = LocalizedText.StringTable.Get(75570);
            this.variableListView.ShowGroups = false;
            this.toolTip1.SetToolTip(this.variableListView, resources.GetString(LocalizedText.StringTable.Get(75610)));
            this.variableListView.UseCompatibleStateImageBehavior = false;
            this.variableListView.View = System.Windows.Forms.View.Details;
            this.variableListView.SelectedIndexChanged += new System.EventHandler(this.OnVariableSelectionChanged);
            this.variableListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, LocalizedText.StringTable.Get(75666));
            // 
            // valueColumnHeader
            // 
            resources.ApplyResources(this.valueColumnHeader, LocalizedText.StringTable.Get(75696));
            // 
            // previewGroupBox
            // 
            resources.ApplyResources(this.previewGroupBox, LocalizedText.StringTable.Get(75726));
            this.previewGroupBox.Controls.Add(this.previewTextBox);
            this.previewGroupBox.Name = LocalizedText.StringTable.Get(75726);
            this.previewGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.previewGroupBox, resources.GetString(LocalizedText.StringTable.Get(75748)));
            // 
            // previewTextBox
            // 
            resources.ApplyResources(this.previewTextBox, LocalizedText.StringTable.Get(75786));
            this.previewTextBox.BackColor = System.Drawing.Color.White;
            this.previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.previewTextBox.ForeColor = System.Drawing.Color.Black;
            this.previewTextBox.Name = LocalizedText.StringTable.Get(75786);
            this.previewTextBox.ReadOnly = true;
            this.toolTip1.SetToolTip(this.previewTextBox, resources.GetString(LocalizedText.StringTable.Get(75820)));
            // 
            // moveDownButton
            // 
            resources.ApplyResources(this.moveDownButton, LocalizedText.StringTable.Get(75870));
            this.moveDownButton.Name = LocalizedText.StringTable.Get(75870);
            this.toolTip1.SetToolTip(this.moveDownButton, resources.GetString(LocalizedText.StringTable.Get(75916)));
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.MoveSelectedDown);
            // 
            // moveUpButton
            // 
            resources.ApplyResources(this.moveUpButton, LocalizedText.StringTable.Get(75978));
            this.moveUpButton.Name = LocalizedText.StringTable.Get(75978);
            this.toolTip1.SetToolTip(this.moveUpButton, resources.GetString(LocalizedText.StringTable.Get(76020)));
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.MoveSelectedUp);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, LocalizedText.StringTable.Get(76078));
            this.deleteButton.Name = LocalizedText.StringTable.Get(76078);
            this.toolTip1.SetToolTip(this.deleteButton, resources.GetString(LocalizedText.StringTable.Get(76122)));
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, LocalizedText.StringTable.Get(76182));
            this.addButton.Name = LocalizedText.StringTable.Get(76182);
            this.toolTip1.SetToolTip(this.addButton, resources.GetString(LocalizedText.StringTable.Get(76226)));
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.OnAddClick);
            // 
            // variableGroupBox
            // 
            resources.ApplyResources(this.variableGroupBox, LocalizedText.StringTable.Get(76286));
            this.variableGroupBox.Controls.Add(this.dayOffsetHintLabel);
            this.variableGroupBox.Controls.Add(this.dayOffsetLabel);
            this.variableGroupBox.Controls.Add(this.dayOffsetUpDown);
            this.variableGroupBox.Controls.Add(this.offsetCaptionLabel);
            this.variableGroupBox.Controls.Add(this.dateFormatCombo);
            this.variableGroupBox.Controls.Add(this.shareNameLabel);
            this.variableGroupBox.Controls.Add(this.ShareNameComboBox);
            this.variableGroupBox.Controls.Add(this.variableTypeLabel);
            this.variableGroupBox.Controls.Add(this.TypeComboBox);
            this.variableGroupBox.Controls.Add(this.fieldLabel);
            this.variableGroupBox.Controls.Add(this.DatabaseFieldComboBox);
            this.variableGroupBox.Controls.Add(this.valueLabel);
            this.variableGroupBox.Controls.Add(this.valueTextBox);
            this.variableGroupBox.Controls.Add(this.childOptionsButton);
            this.variableGroupBox.Name = LocalizedText.StringTable.Get(76286);
            this.variableGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.variableGroupBox, resources.GetString(LocalizedText.StringTable.Get(76308)));
            // 
            // dayOffsetHintLabel
            // 
            resources.ApplyResources(this.dayOffsetHintLabel, LocalizedText.StringTable.Get(76346));
            this.dayOffsetHintLabel.Name = LocalizedText.StringTable.Get(76346);
            this.toolTip1.SetToolTip(this.dayOffsetHintLabel, resources.GetString(LocalizedText.StringTable.Get(76390)));
            // 
            // dayOffsetLabel
            // 
            resources.ApplyResources(this.dayOffsetLabel, LocalizedText.StringTable.Get(76450));
            this.dayOffsetLabel.Name = LocalizedText.StringTable.Get(76450);
            this.toolTip1.SetToolTip(this.dayOffsetLabel, resources.GetString(LocalizedText.StringTable.Get(76486)));
            // 
            // dayOffsetUpDown
            // 
            resources.ApplyResources(this.dayOffsetUpDown, LocalizedText.StringTable.Get(76538));
            this.dayOffsetUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.dayOffsetUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.dayOffsetUpDown.Name = LocalizedText.StringTable.Get(76538);
            this.toolTip1.SetToolTip(this.dayOffsetUpDown, resources.GetString(LocalizedText.StringTable.Get(76588)));
            this.dayOffsetUpDown.ValueChanged += new System.EventHandler(this.OnDayOffsetChanged);
            // 
            // offsetCaptionLabel
            // 
            resources.ApplyResources(this.offsetCaptionLabel, LocalizedText.StringTable.Get(76654));
            this.offsetCaptionLabel.Name = LocalizedText.StringTable.Get(76654);
            this.toolTip1.SetToolTip(this.offsetCaptionLabel, resources.GetString(LocalizedText.StringTable.Get(76690)));
            // 
            // dateFormatCombo
            // 
            resources.ApplyResources(this.dateFormatCombo, LocalizedText.StringTable.Get(76742));
            this.dateFormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateFormatCombo.FormattingEnabled = true;
            this.dateFormatCombo.Name = LocalizedText.StringTable.Get(76742);
            this.toolTip1.SetToolTip(this.dateFormatCombo, resources.GetString(LocalizedText.StringTable.Get(76780)));
            this.dateFormatCombo.SelectedIndexChanged += new System.EventHandler(this.OnDateFormatChanged);
            // 
            // shareNameLabel
            // 
            resources.ApplyResources(this.shareNameLabel, LocalizedText.StringTable.Get(76834));
            this.shareNameLabel.Name = LocalizedText.StringTable.Get(76834);
            this.toolTip1.SetToolTip(this.shareNameLabel, resources.GetString(LocalizedText.StringTable.Get(76850)));
            // 
            // ShareNameComboBox
            // 
            resources.ApplyResources(this.ShareNameComboBox, LocalizedText.StringTable.Get(76882));
            this.ShareNameComboBox.FormattingEnabled = true;
            this.ShareNameComboBox.Name = LocalizedText.StringTable.Get(76882);
            this.toolTip1.SetToolTip(this.ShareNameComboBox, resources.GetString(LocalizedText.StringTable.Get(76930)));
            this.ShareNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnShareReassigned);
            this.ShareNameComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ShareNameComboBoxKeyPress);
            this.ShareNameComboBox.Leave += new System.EventHandler(this.OnShareNameChanged);
            // 
            // variableHintLabel
            // 
            resources.ApplyResources(this.variableHintLabel, LocalizedText.StringTable.Get(76994));
            this.variableHintLabel.Name = LocalizedText.StringTable.Get(76994);
            this.toolTip1.SetToolTip(this.variableHintLabel, resources.GetString(LocalizedText.StringTable.Get(77010)));
            // 
            // barcodeTabPage
            // 
            resources.ApplyResources(this.barcodeTabPage, LocalizedText.StringTable.Get(77042));
            this.barcodeTabPage.Controls.Add(this.serialGroupBox);
            this.barcodeTabPage.Controls.Add(this.printGroupBox);
            this.barcodeTabPage.Controls.Add(this.inputGroupBox);
            this.barcodeTabPage.Controls.Add(this.barcodeTypeLabel);
            this.barcodeTabPage.Controls.Add(this.barcodeTypeCombo);
            this.barcodeTabPage.Name = LocalizedText.StringTable.Get(77042);
            this.toolTip1.SetToolTip(this.barcodeTabPage, resources.GetString(LocalizedText.StringTable.Get(77062)));
            this.barcodeTabPage.UseVisualStyleBackColor = true;
            // 
            // serialGroupBox
            // 
            resources.ApplyResources(this.serialGroupBox, LocalizedText.StringTable.Get(77098));
            this.serialGroupBox.Controls.Add(this.serialTextBox);
            this.serialGroupBox.Controls.Add(this.serialLabel);
            this.serialGroupBox.Controls.Add(this.serialHintLabel);
            this.serialGroupBox.Controls.Add(this.serialButton);
            this.serialGroupBox.Controls.Add(this.prefixTextBox);
            this.serialGroupBox.Controls.Add(this.serialCheckBox);
            this.serialGroupBox.Controls.Add(this.serialModeCombo);
            this.serialGroupBox.Controls.Add(this.serialModeLabel);
            this.serialGroupBox.Controls.Add(this.stepTextBox);
            this.serialGroupBox.Controls.Add(this.stepLabel);
            this.serialGroupBox.Controls.Add(this.serialCaptionLabel);
            this.serialGroupBox.Controls.Add(this.modeCombo);
            this.serialGroupBox.Controls.Add(this.serialTypeLabel);
            this.serialGroupBox.Name = LocalizedText.StringTable.Get(77098);
            this.serialGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.serialGroupBox, resources.GetString(LocalizedText.StringTable.Get(77120)));
            // 
            // serialTextBox
            // 
            resources.ApplyResources(this.serialTextBox, LocalizedText.StringTable.Get(77158));
            this.serialTextBox.Name = LocalizedText.StringTable.Get(77158);
            this.toolTip1.SetToolTip(this.serialTextBox, resources.GetString(LocalizedText.StringTable.Get(77196)));
            this.serialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SerialTextBoxKeyPress);
            // 
            // serialLabel
            // 
            resources.ApplyResources(this.serialLabel, LocalizedText.StringTable.Get(77250));
            this.serialLabel.Name = LocalizedText.StringTable.Get(77250);
            this.toolTip1.SetToolTip(this.serialLabel, resources.GetString(LocalizedText.StringTable.Get(77286)));
            // 
            // serialHintLabel
            // 
            resources.ApplyResources(this.serialHintLabel, LocalizedText.StringTable.Get(77338));
            this.serialHintLabel.Name = LocalizedText.StringTable.Get(77338);
            this.toolTip1.SetToolTip(this.serialHintLabel, resources.GetString(LocalizedText.StringTable.Get(77374)));
            // 
            // serialButton
            // 
            resources.ApplyResources(this.serialButton, LocalizedText.StringTable.Get(77426));
            this.serialButton.Name = LocalizedText.StringTable.Get(77426);
            this.toolTip1.SetToolTip(this.serialButton, resources.GetString(LocalizedText.StringTable.Get(77476)));
            this.serialButton.UseVisualStyleBackColor = true;
            this.serialButton.Click += new System.EventHandler(this.OnSerialButtonClick);
            // 
            // prefixTextBox
            // 
            resources.ApplyResources(this.prefixTextBox, LocalizedText.StringTable.Get(77542));
            this.prefixTextBox.Name = LocalizedText.StringTable.Get(77542);
            this.toolTip1.SetToolTip(this.prefixTextBox, resources.GetString(LocalizedText.StringTable.Get(77586)));
            // 
            // serialCheckBox
            // 
            resources.ApplyResources(this.serialCheckBox, LocalizedText.StringTable.Get(77646));
            this.serialCheckBox.Name = LocalizedText.StringTable.Get(77646);
            this.toolTip1.SetToolTip(this.serialCheckBox, resources.GetString(LocalizedText.StringTable.Get(77692)));
            this.serialCheckBox.UseVisualStyleBackColor = true;
            // 
            // serialModeCombo
            // 
            resources.ApplyResources(this.serialModeCombo, LocalizedText.StringTable.Get(77754));
            this.serialModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.serialModeCombo.FormattingEnabled = true;
            this.serialModeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(77794)),
            resources.GetString(LocalizedText.StringTable.Get(77846)),
            resources.GetString(LocalizedText.StringTable.Get(77900)),
            resources.GetString(LocalizedText.StringTable.Get(77954))});
            this.serialModeCombo.Name = LocalizedText.StringTable.Get(77754);
            this.toolTip1.SetToolTip(this.serialModeCombo, resources.GetString(LocalizedText.StringTable.Get(78008)));
            // 
            // serialModeLabel
            // 
            resources.ApplyResources(this.serialModeLabel, LocalizedText.StringTable.Get(78064));
            this.serialModeLabel.Name = LocalizedText.StringTable.Get(78064);
            this.toolTip1.SetToolTip(this.serialModeLabel, resources.GetString(LocalizedText.StringTable.Get(78082)));
            // 
            // stepTextBox
            // 
            resources.ApplyResources(this.stepTextBox, LocalizedText.StringTable.Get(78116));
            this.stepTextBox.Name = LocalizedText.StringTable.Get(78116);
            this.toolTip1.SetToolTip(this.stepTextBox, resources.GetString(LocalizedText.StringTable.Get(78156)));
            this.stepTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StepTextBoxKeyPress);
            // 
            // stepLabel
            // 
            resources.ApplyResources(this.stepLabel, LocalizedText.StringTable.Get(78212));
            this.stepLabel.Name = LocalizedText.StringTable.Get(78212);
            this.toolTip1.SetToolTip(this.stepLabel, resources.GetString(LocalizedText.StringTable.Get(78230)));
            // 
            // serialCaptionLabel
            // 
            resources.ApplyResources(this.serialCaptionLabel, LocalizedText.StringTable.Get(78264));
            this.serialCaptionLabel.Name = LocalizedText.StringTable.Get(78264);
            this.toolTip1.SetToolTip(this.serialCaptionLabel, resources.GetString(LocalizedText.StringTable.Get(78280)));
            // 
            // modeCombo
            // 
            resources.ApplyResources(this.modeCombo, LocalizedText.StringTable.Get(78312));
            this.modeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeCombo.FormattingEnabled = true;
            this.modeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(78358)),
            resources.GetString(LocalizedText.StringTable.Get(78416)),
            resources.GetString(LocalizedText.StringTable.Get(78476))});
            this.modeCombo.Name = LocalizedText.StringTable.Get(78312);
            this.toolTip1.SetToolTip(this.modeCombo, resources.GetString(LocalizedText.StringTable.Get(78536)));
            // 
            // serialTypeLabel
            // 
            resources.ApplyResources(this.serialTypeLabel, LocalizedText.StringTable.Get(78598));
            this.serialTypeLabel.Name = LocalizedText.StringTable.Get(78598);
            this.toolTip1.SetToolTip(this.serialTypeLabel, resources.GetString(LocalizedText.StringTable.Get(78614)));
            // 
            // printGroupBox
            // 
            resources.ApplyResources(this.printGroupBox, LocalizedText.StringTable.Get(78646));
            this.printGroupBox.Controls.Add(this.checkOptionExtra);
            this.printGroupBox.Controls.Add(this.printButton);
            this.printGroupBox.Controls.Add(this.pitchLabel);
            this.printGroupBox.Controls.Add(this.pitchCombo);
            this.printGroupBox.Controls.Add(this.heightLabel);
            this.printGroupBox.Controls.Add(this.sizeCombo);
            this.printGroupBox.Controls.Add(this.sizeLabel);
            this.printGroupBox.Controls.Add(this.heightCombo);
            this.printGroupBox.Controls.Add(this.extraLabel);
            this.printGroupBox.Controls.Add(this.itemCombo);
            this.printGroupBox.Controls.Add(this.modeLabel);
            this.printGroupBox.Controls.Add(this.extraCombo);
            this.printGroupBox.Controls.Add(this.checkOption);
            this.printGroupBox.Controls.Add(this.typeLabel);
            this.printGroupBox.Controls.Add(this.typeCombo);
            this.printGroupBox.Name = LocalizedText.StringTable.Get(78646);
            this.printGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.printGroupBox, resources.GetString(LocalizedText.StringTable.Get(78668)));
            // 
            // checkOptionExtra
            // 
            resources.ApplyResources(this.checkOptionExtra, LocalizedText.StringTable.Get(78706));
            this.checkOptionExtra.Name = LocalizedText.StringTable.Get(78706);
            this.toolTip1.SetToolTip(this.checkOptionExtra, resources.GetString(LocalizedText.StringTable.Get(78756)));
            this.checkOptionExtra.UseVisualStyleBackColor = true;
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, LocalizedText.StringTable.Get(78822));
            this.printButton.Name = LocalizedText.StringTable.Get(78822);
            this.toolTip1.SetToolTip(this.printButton, resources.GetString(LocalizedText.StringTable.Get(78858)));
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.OnPrintButtonClick);
            // 
            // pitchLabel
            // 
            resources.ApplyResources(this.pitchLabel, LocalizedText.StringTable.Get(78910));
            this.pitchLabel.Name = LocalizedText.StringTable.Get(78910);
            this.toolTip1.SetToolTip(this.pitchLabel, resources.GetString(LocalizedText.StringTable.Get(78956)));
            // 
            // pitchCombo
            // 
            resources.ApplyResources(this.pitchCombo, LocalizedText.StringTable.Get(79018));
            this.pitchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pitchCombo.FormattingEnabled = true;
            this.pitchCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(79070)),
            resources.GetString(LocalizedText.StringTable.Get(79134)),
            resources.GetString(LocalizedText.StringTable.Get(79200)),
            resources.GetString(LocalizedText.StringTable.Get(79266)),
            resources.GetString(LocalizedText.StringTable.Get(79332)),
            resources.GetString(LocalizedText.StringTable.Get(79398)),
            resources.GetString(LocalizedText.StringTable.Get(79464)),
            resources.GetString(LocalizedText.StringTable.Get(79530)),
            resources.GetString(LocalizedText.StringTable.Get(79596)),
            resources.GetString(LocalizedText.StringTable.Get(79662)),
            resources.GetString(LocalizedText.StringTable.Get(79728)),
            resources.GetString(LocalizedText.StringTable.Get(79796)),
            resources.GetString(LocalizedText.StringTable.Get(79864)),
            resources.GetString(LocalizedText.StringTable.Get(79932)),
            resources.GetString(LocalizedText.StringTable.Get(80000)),
            resources.GetString(LocalizedText.StringTable.Get(80068)),
            resources.GetString(LocalizedText.StringTable.Get(80136)),
            resources.GetString(LocalizedText.StringTable.Get(80204)),
            resources.GetString(LocalizedText.StringTable.Get(80272)),
            resources.GetString(LocalizedText.StringTable.Get(80340)),
            resources.GetString(LocalizedText.StringTable.Get(80408)),
            resources.GetString(LocalizedText.StringTable.Get(80476)),
            resources.GetString(LocalizedText.StringTable.Get(80544)),
            resources.GetString(LocalizedText.StringTable.Get(80612)),
            resources.GetString(LocalizedText.StringTable.Get(80680)),
            resources.GetString(LocalizedText.StringTable.Get(80748)),
            resources.GetString(LocalizedText.StringTable.Get(80816)),
            resources.GetString(LocalizedText.StringTable.Get(80884)),
            resources.GetString(LocalizedText.StringTable.Get(80952)),
            resources.GetString(LocalizedText.StringTable.Get(81020)),
            resources.GetString(LocalizedText.StringTable.Get(81088)),
            resources.GetString(LocalizedText.StringTable.Get(81156)),
            resources.GetString(LocalizedText.StringTable.Get(81224))});
            this.pitchCombo.Name = LocalizedText.StringTable.Get(79018);
            this.toolTip1.SetToolTip(this.pitchCombo, resources.GetString(LocalizedText.StringTable.Get(81292)));
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, LocalizedText.StringTable.Get(81360));
            this.heightLabel.Name = LocalizedText.StringTable.Get(81360);
            this.toolTip1.SetToolTip(this.heightLabel, resources.GetString(LocalizedText.StringTable.Get(81404)));
            // 
            // sizeCombo
            // 
            resources.ApplyResources(this.sizeCombo, LocalizedText.StringTable.Get(81464));
            this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeCombo.FormattingEnabled = true;
            this.sizeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(81514)),
            resources.GetString(LocalizedText.StringTable.Get(81576)),
            resources.GetString(LocalizedText.StringTable.Get(81640)),
            resources.GetString(LocalizedText.StringTable.Get(81704)),
            resources.GetString(LocalizedText.StringTable.Get(81768)),
            resources.GetString(LocalizedText.StringTable.Get(81832)),
            resources.GetString(LocalizedText.StringTable.Get(81896)),
            resources.GetString(LocalizedText.StringTable.Get(81960)),
            resources.GetString(LocalizedText.StringTable.Get(82024)),
            resources.GetString(LocalizedText.StringTable.Get(82088)),
            resources.GetString(LocalizedText.StringTable.Get(82152)),
            resources.GetString(LocalizedText.StringTable.Get(82218)),
            resources.GetString(LocalizedText.StringTable.Get(82284)),
            resources.GetString(LocalizedText.StringTable.Get(82350)),
            resources.GetString(LocalizedText.StringTable.Get(82416)),
            resources.GetString(LocalizedText.StringTable.Get(82482)),
            resources.GetString(LocalizedText.StringTable.Get(82548)),
            resources.GetString(LocalizedText.StringTable.Get(82614)),
            resources.GetString(LocalizedText.StringTable.Get(82680)),
            resources.GetString(LocalizedText.StringTable.Get(82746)),
            resources.GetString(LocalizedText.StringTable.Get(82812)),
            resources.GetString(LocalizedText.StringTable.Get(82878)),
            resources.GetString(LocalizedText.StringTable.Get(82944)),
            resources.GetString(LocalizedText.StringTable.Get(83010)),
            resources.GetString(LocalizedText.StringTable.Get(83076)),
            resources.GetString(LocalizedText.StringTable.Get(83142)),
            resources.GetString(LocalizedText.StringTable.Get(83208)),
            resources.GetString(LocalizedText.StringTable.Get(83274)),
            resources.GetString(LocalizedText.StringTable.Get(83340)),
            resources.GetString(LocalizedText.StringTable.Get(83406)),
            resources.GetString(LocalizedText.StringTable.Get(83472))});
            this.sizeCombo.Name = LocalizedText.StringTable.Get(81464);
            this.toolTip1.SetToolTip(this.sizeCombo, resources.GetString(LocalizedText.StringTable.Get(83538)));
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, LocalizedText.StringTable.Get(83604));
            this.sizeLabel.Name = LocalizedText.StringTable.Get(83604);
            this.toolTip1.SetToolTip(this.sizeLabel, resources.GetString(LocalizedText.StringTable.Get(83642)));
            // 
            // heightCombo
            // 
            resources.ApplyResources(this.heightCombo, LocalizedText.StringTable.Get(83696));
            this.heightCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.heightCombo.FormattingEnabled = true;
            this.heightCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(83740)),
            resources.GetString(LocalizedText.StringTable.Get(83796)),
            resources.GetString(LocalizedText.StringTable.Get(83854)),
            resources.GetString(LocalizedText.StringTable.Get(83912)),
            resources.GetString(LocalizedText.StringTable.Get(83970)),
            resources.GetString(LocalizedText.StringTable.Get(84028)),
            resources.GetString(LocalizedText.StringTable.Get(84086)),
            resources.GetString(LocalizedText.StringTable.Get(84144)),
            resources.GetString(LocalizedText.StringTable.Get(84202)),
            resources.GetString(LocalizedText.StringTable.Get(84260)),
            resources.GetString(LocalizedText.StringTable.Get(84318)),
            resources.GetString(LocalizedText.StringTable.Get(84378)),
            resources.GetString(LocalizedText.StringTable.Get(84438)),
            resources.GetString(LocalizedText.StringTable.Get(84498)),
            resources.GetString(LocalizedText.StringTable.Get(84558)),
            resources.GetString(LocalizedText.StringTable.Get(84618)),
            resources.GetString(LocalizedText.StringTable.Get(84678)),
            resources.GetString(LocalizedText.StringTable.Get(84738)),
            resources.GetString(LocalizedText.StringTable.Get(84798)),
            resources.GetString(LocalizedText.StringTable.Get(84858)),
            resources.GetString(LocalizedText.StringTable.Get(84918)),
            resources.GetString(LocalizedText.StringTable.Get(84978)),
            resources.GetString(LocalizedText.StringTable.Get(85038)),
            resources.GetString(LocalizedText.StringTable.Get(85098)),
            resources.GetString(LocalizedText.StringTable.Get(85158)),
            resources.GetString(LocalizedText.StringTable.Get(85218)),
            resources.GetString(LocalizedText.StringTable.Get(85278)),
            resources.GetString(LocalizedText.StringTable.Get(85338)),
            resources.GetString(LocalizedText.StringTable.Get(85398)),
            resources.GetString(LocalizedText.StringTable.Get(85458)),
            resources.GetString(LocalizedText.StringTable.Get(85518)),
            resources.GetString(LocalizedText.StringTable.Get(85578)),
            resources.GetString(LocalizedText.StringTable.Get(85638)),
            resources.GetString(LocalizedText.StringTable.Get(85698)),
            resources.GetString(LocalizedText.StringTable.Get(85758)),
            resources.GetString(LocalizedText.StringTable.Get(85818)),
            resources.GetString(LocalizedText.StringTable.Get(85878)),
            resources.GetString(LocalizedText.StringTable.Get(85938)),
            resources.GetString(LocalizedText.StringTable.Get(85998)),
            resources.GetString(LocalizedText.StringTable.Get(86058)),
            resources.GetString(LocalizedText.StringTable.Get(86118)),
            resources.GetString(LocalizedText.StringTable.Get(86178)),
            resources.GetString(LocalizedText.StringTable.Get(86238)),
            resources.GetString(LocalizedText.StringTable.Get(86298)),
            resources.GetString(LocalizedText.StringTable.Get(86358)),
            resources.GetString(LocalizedText.StringTable.Get(86418)),
            resources.GetString(LocalizedText.StringTable.Get(86478)),
            resources.GetString(LocalizedText.StringTable.Get(86538)),
            resources.GetString(LocalizedText.StringTable.Get(86598)),
            resources.GetString(LocalizedText.StringTable.Get(86658)),
            resources.GetString(LocalizedText.StringTable.Get(86718)),
            resources.GetString(LocalizedText.StringTable.Get(86778)),
            resources.GetString(LocalizedText.StringTable.Get(86838)),
            resources.GetString(LocalizedText.StringTable.Get(86898)),
            resources.GetString(LocalizedText.StringTable.Get(86958)),
            resources.GetString(LocalizedText.StringTable.Get(87018)),
            resources.GetString(LocalizedText.StringTable.Get(87078)),
            resources.GetString(LocalizedText.StringTable.Get(87138)),
            resources.GetString(LocalizedText.StringTable.Get(87198)),
            resources.GetString(LocalizedText.StringTable.Get(87258)),
            resources.GetString(LocalizedText.StringTable.Get(87318)),
            resources.GetString(LocalizedText.StringTable.Get(87378)),
            resources.GetString(LocalizedText.StringTable.Get(87438)),
            resources.GetString(LocalizedText.StringTable.Get(87498)),
            resources.GetString(LocalizedText.StringTable.Get(87558)),
            resources.GetString(LocalizedText.StringTable.Get(87618)),
            resources.GetString(LocalizedText.StringTable.Get(87678)),
            resources.GetString(LocalizedText.StringTable.Get(87738)),
            resources.GetString(LocalizedText.StringTable.Get(87798)),
            resources.GetString(LocalizedText.StringTable.Get(87858)),
            resources.GetString(LocalizedText.StringTable.Get(87918)),
            resources.GetString(LocalizedText.StringTable.Get(87978)),
            resources.GetString(LocalizedText.StringTable.Get(88038)),
            resources.GetString(LocalizedText.StringTable.Get(88098)),
            resources.GetString(LocalizedText.StringTable.Get(88158)),
            resources.GetString(LocalizedText.StringTable.Get(88218)),
            resources.GetString(LocalizedText.StringTable.Get(88278)),
            resources.GetString(LocalizedText.StringTable.Get(88338)),
            resources.GetString(LocalizedText.StringTable.Get(88398)),
            resources.GetString(LocalizedText.StringTable.Get(88458)),
            resources.GetString(LocalizedText.StringTable.Get(88518)),
            resources.GetString(LocalizedText.StringTable.Get(88578)),
            resources.GetString(LocalizedText.StringTable.Get(88638)),
            resources.GetString(LocalizedText.StringTable.Get(88698)),
            resources.GetString(LocalizedText.StringTable.Get(88758)),
            resources.GetString(LocalizedText.StringTable.Get(88818)),
            resources.GetString(LocalizedText.StringTable.Get(88878)),
            resources.GetString(LocalizedText.StringTable.Get(88938)),
            resources.GetString(LocalizedText.StringTable.Get(88998))});
            this.heightCombo.Name = LocalizedText.StringTable.Get(83696);
            this.toolTip1.SetToolTip(this.heightCombo, resources.GetString(LocalizedText.StringTable.Get(89058)));
            // 
            // extraLabel
            // 
            resources.ApplyResources(this.extraLabel, LocalizedText.StringTable.Get(89118));
            this.extraLabel.Name = LocalizedText.StringTable.Get(89118);
            this.toolTip1.SetToolTip(this.extraLabel, resources.GetString(LocalizedText.StringTable.Get(89152)));
            // 
            // itemCombo
            // 
            resources.ApplyResources(this.itemCombo, LocalizedText.StringTable.Get(89202));
            this.itemCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.itemCombo.FormattingEnabled = true;
            this.itemCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(89242)),
            resources.GetString(LocalizedText.StringTable.Get(89294)),
            resources.GetString(LocalizedText.StringTable.Get(89348)),
            resources.GetString(LocalizedText.StringTable.Get(89402)),
            resources.GetString(LocalizedText.StringTable.Get(89456)),
            resources.GetString(LocalizedText.StringTable.Get(89510)),
            resources.GetString(LocalizedText.StringTable.Get(89564)),
            resources.GetString(LocalizedText.StringTable.Get(89618)),
            resources.GetString(LocalizedText.StringTable.Get(89672)),
            resources.GetString(LocalizedText.StringTable.Get(89726)),
            resources.GetString(LocalizedText.StringTable.Get(89780)),
            resources.GetString(LocalizedText.StringTable.Get(89836)),
            resources.GetString(LocalizedText.StringTable.Get(89892)),
            resources.GetString(LocalizedText.StringTable.Get(89948)),
            resources.GetString(LocalizedText.StringTable.Get(90004)),
            resources.GetString(LocalizedText.StringTable.Get(90060)),
            resources.GetString(LocalizedText.StringTable.Get(90116)),
            resources.GetString(LocalizedText.StringTable.Get(90172)),
            resources.GetString(LocalizedText.StringTable.Get(90228)),
            resources.GetString(LocalizedText.StringTable.Get(90284)),
            resources.GetString(LocalizedText.StringTable.Get(90340)),
            resources.GetString(LocalizedText.StringTable.Get(90396)),
            resources.GetString(LocalizedText.StringTable.Get(90452)),
            resources.GetString(LocalizedText.StringTable.Get(90508)),
            resources.GetString(LocalizedText.StringTable.Get(90564)),
            resources.GetString(LocalizedText.StringTable.Get(90620)),
            resources.GetString(LocalizedText.StringTable.Get(90676)),
            resources.GetString(LocalizedText.StringTable.Get(90732)),
            resources.GetString(LocalizedText.StringTable.Get(90788)),
            resources.GetString(LocalizedText.StringTable.Get(90844)),
            resources.GetString(LocalizedText.StringTable.Get(90900)),
            resources.GetString(LocalizedText.StringTable.Get(90956)),
            resources.GetString(LocalizedText.StringTable.Get(91012)),
            resources.GetString(LocalizedText.StringTable.Get(91068)),
            resources.GetString(LocalizedText.StringTable.Get(91124)),
            resources.GetString(LocalizedText.StringTable.Get(91180)),
            resources.GetString(LocalizedText.StringTable.Get(91236)),
            resources.GetString(LocalizedText.StringTable.Get(91292)),
            resources.GetString(LocalizedText.StringTable.Get(91348)),
            resources.GetString(LocalizedText.StringTable.Get(91404)),
            resources.GetString(LocalizedText.StringTable.Get(91460))});
            this.itemCombo.Name = LocalizedText.StringTable.Get(89202);
            this.toolTip1.SetToolTip(this.itemCombo, resources.GetString(LocalizedText.StringTable.Get(91516)));
            // 
            // modeLabel
            // 
            resources.ApplyResources(this.modeLabel, LocalizedText.StringTable.Get(91572));
            this.modeLabel.Name = LocalizedText.StringTable.Get(91572);
            this.toolTip1.SetToolTip(this.modeLabel, resources.GetString(LocalizedText.StringTable.Get(91612)));
            // 
            // extraCombo
            // 
            resources.ApplyResources(this.extraCombo, LocalizedText.StringTable.Get(91668));
            this.extraCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.extraCombo.FormattingEnabled = true;
            this.extraCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(91714)),
            resources.GetString(LocalizedText.StringTable.Get(91772))});
            this.extraCombo.Name = LocalizedText.StringTable.Get(91668);
            this.toolTip1.SetToolTip(this.extraCombo, resources.GetString(LocalizedText.StringTable.Get(91832)));
            // 
            // inputGroupBox
            // 
            resources.ApplyResources(this.inputGroupBox, LocalizedText.StringTable.Get(91894));
            this.inputGroupBox.Controls.Add(this.dataLabel);
            this.inputGroupBox.Controls.Add(this.optionCombo);
            this.inputGroupBox.Controls.Add(this.dataCombo);
            this.inputGroupBox.Controls.Add(this.inputLabel);
            this.inputGroupBox.Controls.Add(this.optionLabel);
            this.inputGroupBox.Controls.Add(this.inputTextBox);
            this.inputGroupBox.Controls.Add(this.subtypeCombo);
            this.inputGroupBox.Controls.Add(this.inputCaptionLabel);
            this.inputGroupBox.Controls.Add(this.subtypeLabel);
            this.inputGroupBox.Controls.Add(this.warningLabel);
            this.inputGroupBox.Name = LocalizedText.StringTable.Get(91894);
            this.inputGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.inputGroupBox, resources.GetString(LocalizedText.StringTable.Get(91916)));
            // 
            // warningLabel
            // 
            resources.ApplyResources(this.warningLabel, LocalizedText.StringTable.Get(91954));
            this.warningLabel.ForeColor = System.Drawing.Color.Red;
            this.warningLabel.Name = LocalizedText.StringTable.Get(91954);
            this.toolTip1.SetToolTip(this.warningLabel, resources.GetString(LocalizedText.StringTable.Get(91994)));
            // 
            // textTabPage
            // 
            resources.ApplyResources(this.textTabPage, LocalizedText.StringTable.Get(92050));
            this.textTabPage.Controls.Add(this.colorCombo);
            this.textTabPage.Controls.Add(this.scaleUpDown);
            this.textTabPage.Controls.Add(this.scaleLabel);
            this.textTabPage.Controls.Add(this.colorLabel);
            this.textTabPage.Controls.Add(this.spacingLabel);
            this.textTabPage.Controls.Add(this.spacingTextBox);
            this.textTabPage.Controls.Add(this.fontSizeLabel);
            this.textTabPage.Controls.Add(this.boldCheckBox);
            this.textTabPage.Controls.Add(this.fontSizeCombo);
            this.textTabPage.Controls.Add(this.alignCombo);
            this.textTabPage.Controls.Add(this.alignLabel);
            this.textTabPage.Controls.Add(this.fontLabel);
            this.textTabPage.Controls.Add(this.fontCombo);
            this.textTabPage.Controls.Add(this.fontNameLabel);
            this.textTabPage.Name = LocalizedText.StringTable.Get(92050);
            this.toolTip1.SetToolTip(this.textTabPage, resources.GetString(LocalizedText.StringTable.Get(92070)));
            this.textTabPage.UseVisualStyleBackColor = true;
            // 
            // colorCombo
            // 
            resources.ApplyResources(this.colorCombo, LocalizedText.StringTable.Get(92106));
            this.colorCombo.BackColor = System.Drawing.Color.Black;
            this.colorCombo.ForeColor = System.Drawing.Color.Black;
            this.colorCombo.FormattingEnabled = true;
            this.colorCombo.Name = LocalizedText.StringTable.Get(92106);
            this.toolTip1.SetToolTip(this.colorCombo, resources.GetString(LocalizedText.StringTable.Get(92138)));
            this.colorCombo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnColorComboMouseDown);
            // 
            // scaleUpDown
            // 
            resources.ApplyResources(this.scaleUpDown, LocalizedText.StringTable.Get(92186));
            this.scaleUpDown.DecimalPlaces = 2;
            this.scaleUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.scaleUpDown.Name = LocalizedText.StringTable.Get(92186);
            this.toolTip1.SetToolTip(this.scaleUpDown, resources.GetString(LocalizedText.StringTable.Get(92236)));
            this.scaleUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // scaleLabel
            // 
            resources.ApplyResources(this.scaleLabel, LocalizedText.StringTable.Get(92302));
            this.scaleLabel.Name = LocalizedText.StringTable.Get(92302);
            this.toolTip1.SetToolTip(this.scaleLabel, resources.GetString(LocalizedText.StringTable.Get(92320)));
            // 
            // colorLabel
            // 
            resources.ApplyResources(this.colorLabel, LocalizedText.StringTable.Get(92354));
            this.colorLabel.Name = LocalizedText.StringTable.Get(92354);
            this.toolTip1.SetToolTip(this.colorLabel, resources.GetString(LocalizedText.StringTable.Get(92388)));
            // 
            // spacingLabel
            // 
            resources.ApplyResources(this.spacingLabel, LocalizedText.StringTable.Get(92438));
            this.spacingLabel.Name = LocalizedText.StringTable.Get(92438);
            this.toolTip1.SetToolTip(this.spacingLabel, resources.GetString(LocalizedText.StringTable.Get(92470)));
            // 
            // spacingTextBox
            // 
            resources.ApplyResources(this.spacingTextBox, LocalizedText.StringTable.Get(92518));
            this.spacingTextBox.Name = LocalizedText.StringTable.Get(92518);
            this.toolTip1.SetToolTip(this.spacingTextBox, resources.GetString(LocalizedText.StringTable.Get(92552)));
            // 
            // fontSizeLabel
            // 
            resources.ApplyResources(this.fontSizeLabel, LocalizedText.StringTable.Get(92602));
            this.fontSizeLabel.Name = LocalizedText.StringTable.Get(92602);
            this.toolTip1.SetToolTip(this.fontSizeLabel, resources.GetString(LocalizedText.StringTable.Get(92632)));
            // 
            // boldCheckBox
            // 
            resources.ApplyResources(this.boldCheckBox, LocalizedText.StringTable.Get(92678));
            this.boldCheckBox.Name = LocalizedText.StringTable.Get(92678);
            this.toolTip1.SetToolTip(this.boldCheckBox, resources.GetString(LocalizedText.StringTable.Get(92730)));
            this.boldCheckBox.UseVisualStyleBackColor = true;
            // 
            // fontSizeCombo
            // 
            resources.ApplyResources(this.fontSizeCombo, LocalizedText.StringTable.Get(92798));
            this.fontSizeCombo.FormattingEnabled = true;
            this.fontSizeCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(92836)),
            resources.GetString(LocalizedText.StringTable.Get(92886)),
            resources.GetString(LocalizedText.StringTable.Get(92938)),
            resources.GetString(LocalizedText.StringTable.Get(92990)),
            resources.GetString(LocalizedText.StringTable.Get(93042)),
            resources.GetString(LocalizedText.StringTable.Get(93094)),
            resources.GetString(LocalizedText.StringTable.Get(93146)),
            resources.GetString(LocalizedText.StringTable.Get(93198)),
            resources.GetString(LocalizedText.StringTable.Get(93250)),
            resources.GetString(LocalizedText.StringTable.Get(93302)),
            resources.GetString(LocalizedText.StringTable.Get(93354)),
            resources.GetString(LocalizedText.StringTable.Get(93408)),
            resources.GetString(LocalizedText.StringTable.Get(93462)),
            resources.GetString(LocalizedText.StringTable.Get(93516)),
            resources.GetString(LocalizedText.StringTable.Get(93570)),
            resources.GetString(LocalizedText.StringTable.Get(93624)),
            resources.GetString(LocalizedText.StringTable.Get(93678)),
            resources.GetString(LocalizedText.StringTable.Get(93732)),
            resources.GetString(LocalizedText.StringTable.Get(93786)),
            resources.GetString(LocalizedText.StringTable.Get(93840)),
            resources.GetString(LocalizedText.StringTable.Get(93894)),
            resources.GetString(LocalizedText.StringTable.Get(93948)),
            resources.GetString(LocalizedText.StringTable.Get(94002)),
            resources.GetString(LocalizedText.StringTable.Get(94056)),
            resources.GetString(LocalizedText.StringTable.Get(94110)),
            resources.GetString(LocalizedText.StringTable.Get(94164)),
            resources.GetString(LocalizedText.StringTable.Get(94218)),
            resources.GetString(LocalizedText.StringTable.Get(94272)),
            resources.GetString(LocalizedText.StringTable.Get(94326)),
            resources.GetString(LocalizedText.StringTable.Get(94380)),
            resources.GetString(LocalizedText.StringTable.Get(94434)),
            resources.GetString(LocalizedText.StringTable.Get(94488)),
            resources.GetString(LocalizedText.StringTable.Get(94542)),
            resources.GetString(LocalizedText.StringTable.Get(94596)),
            resources.GetString(LocalizedText.StringTable.Get(94650)),
            resources.GetString(LocalizedText.StringTable.Get(94704)),
            resources.GetString(LocalizedText.StringTable.Get(94758)),
            resources.GetString(LocalizedText.StringTable.Get(94812)),
            resources.GetString(LocalizedText.StringTable.Get(94866)),
            resources.GetString(LocalizedText.StringTable.Get(94920)),
            resources.GetString(LocalizedText.StringTable.Get(94974)),
            resources.GetString(LocalizedText.StringTable.Get(95028)),
            resources.GetString(LocalizedText.StringTable.Get(95082))});
            this.fontSizeCombo.Name = LocalizedText.StringTable.Get(92798);
            this.toolTip1.SetToolTip(this.fontSizeCombo, resources.GetString(LocalizedText.StringTable.Get(95136)));
            // 
            // alignCombo
            // 
            resources.ApplyResources(this.alignCombo, LocalizedText.StringTable.Get(95190));
            this.alignCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignCombo.FormattingEnabled = true;
            this.alignCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(95230)),
            resources.GetString(LocalizedText.StringTable.Get(95282)),
            resources.GetString(LocalizedText.StringTable.Get(95336)),
            resources.GetString(LocalizedText.StringTable.Get(95390))});
            this.alignCombo.Name = LocalizedText.StringTable.Get(95190);
            this.toolTip1.SetToolTip(this.alignCombo, resources.GetString(LocalizedText.StringTable.Get(95444)));
            // 
            // alignLabel
            // 
            resources.ApplyResources(this.alignLabel, LocalizedText.StringTable.Get(95500));
            this.alignLabel.Name = LocalizedText.StringTable.Get(95500);
            this.toolTip1.SetToolTip(this.alignLabel, resources.GetString(LocalizedText.StringTable.Get(95532)));
            // 
            // fontLabel
            // 
            resources.ApplyResources(this.fontLabel, LocalizedText.StringTable.Get(95580));
            this.fontLabel.Name = LocalizedText.StringTable.Get(95580);
            this.toolTip1.SetToolTip(this.fontLabel, resources.GetString(LocalizedText.StringTable.Get(95614)));
            // 
            // fontCombo
            // 
            resources.ApplyResources(this.fontCombo, LocalizedText.StringTable.Get(95664));
            this.fontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontCombo.FormattingEnabled = true;
            this.fontCombo.Name = LocalizedText.StringTable.Get(95664);
            this.toolTip1.SetToolTip(this.fontCombo, resources.GetString(LocalizedText.StringTable.Get(95702)));
            this.fontCombo.SelectedIndexChanged += new System.EventHandler(this.OnFontComboChanged);
            // 
            // fontNameLabel
            // 
            resources.ApplyResources(this.fontNameLabel, LocalizedText.StringTable.Get(95756));
            this.fontNameLabel.Name = LocalizedText.StringTable.Get(95756);
            this.toolTip1.SetToolTip(this.fontNameLabel, resources.GetString(LocalizedText.StringTable.Get(95774)));
            // 
            // advancedTabPage
            // 
            resources.ApplyResources(this.advancedTabPage, LocalizedText.StringTable.Get(95808));
            this.advancedTabPage.Controls.Add(this.encodingGroupBox);
            this.advancedTabPage.Controls.Add(this.versionGroupBox);
            this.advancedTabPage.Controls.Add(this.controlCharGroupBox);
            this.advancedTabPage.Controls.Add(this.marginGroupBox);
            this.advancedTabPage.Name = LocalizedText.StringTable.Get(95808);
            this.toolTip1.SetToolTip(this.advancedTabPage, resources.GetString(LocalizedText.StringTable.Get(95828)));
            this.advancedTabPage.UseVisualStyleBackColor = true;
            // 
            // encodingGroupBox
            // 
            resources.ApplyResources(this.encodingGroupBox, LocalizedText.StringTable.Get(95864));
            this.encodingGroupBox.Controls.Add(this.encodingCombo);
            this.encodingGroupBox.Controls.Add(this.encodingLabel);
            this.encodingGroupBox.Name = LocalizedText.StringTable.Get(95864);
            this.encodingGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.encodingGroupBox, resources.GetString(LocalizedText.StringTable.Get(95886)));
            // 
            // encodingCombo
            // 
            resources.ApplyResources(this.encodingCombo, LocalizedText.StringTable.Get(95924));
            this.encodingCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encodingCombo.FormattingEnabled = true;
            this.encodingCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(95970)),
            resources.GetString(LocalizedText.StringTable.Get(96028)),
            resources.GetString(LocalizedText.StringTable.Get(96088))});
            this.encodingCombo.Name = LocalizedText.StringTable.Get(95924);
            this.toolTip1.SetToolTip(this.encodingCombo, resources.GetString(LocalizedText.StringTable.Get(96148)));
            // 
            // encodingLabel
            // 
            resources.ApplyResources(this.encodingLabel, LocalizedText.StringTable.Get(96210));
            this.encodingLabel.Name = LocalizedText.StringTable.Get(96210);
            this.toolTip1.SetToolTip(this.encodingLabel, resources.GetString(LocalizedText.StringTable.Get(96228)));
            // 
            // versionGroupBox
            // 
            resources.ApplyResources(this.versionGroupBox, LocalizedText.StringTable.Get(96262));
            this.versionGroupBox.Controls.Add(this.versionHintLabel);
            this.versionGroupBox.Controls.Add(this.versionCombo);
            this.versionGroupBox.Controls.Add(this.versionLabel);
            this.versionGroupBox.Name = LocalizedText.StringTable.Get(96262);
            this.versionGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.versionGroupBox, resources.GetString(LocalizedText.StringTable.Get(96312)));
            // 
            // versionHintLabel
            // 
            resources.ApplyResources(this.versionHintLabel, LocalizedText.StringTable.Get(96378));
            this.versionHintLabel.ForeColor = System.Drawing.Color.Blue;
            this.versionHintLabel.Name = LocalizedText.StringTable.Get(96378);
            this.toolTip1.SetToolTip(this.versionHintLabel, resources.GetString(LocalizedText.StringTable.Get(96396)));
            // 
            // versionCombo
            // 
            resources.ApplyResources(this.versionCombo, LocalizedText.StringTable.Get(96430));
            this.versionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.versionCombo.FormattingEnabled = true;
            this.versionCombo.Items.AddRange(new object[] {
            resources.GetString(LocalizedText.StringTable.Get(96474))});
            this.versionCombo.Name = LocalizedText.StringTable.Get(96430);
            this.toolTip1.SetToolTip(this.versionCombo, resources.GetString(LocalizedText.StringTable.Get(96530)));
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, LocalizedText.StringTable.Get(96590));
            this.versionLabel.Name = LocalizedText.StringTable.Get(96590);
            this.toolTip1.SetToolTip(this.versionLabel, resources.GetString(LocalizedText.StringTable.Get(96608)));
            // 
            // controlCharGroupBox
            // 
            resources.ApplyResources(this.controlCharGroupBox, LocalizedText.StringTable.Get(96642));
            this.controlCharGroupBox.Controls.Add(this.controlCharButton);
            this.controlCharGroupBox.Controls.Add(this.asciiControlCheckBox);
            this.controlCharGroupBox.Controls.Add(this.controlCheckBox1);
            this.controlCharGroupBox.Controls.Add(this.controlCheckBox2);
            this.controlCharGroupBox.Controls.Add(this.controlCheckBox3);
            this.controlCharGroupBox.Name = LocalizedText.StringTable.Get(96642);
            this.controlCharGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.controlCharGroupBox, resources.GetString(LocalizedText.StringTable.Get(96664)));
            // 
            // controlCharButton
            // 
            resources.ApplyResources(this.controlCharButton, LocalizedText.StringTable.Get(96702));
            this.controlCharButton.Name = LocalizedText.StringTable.Get(96702);
            this.toolTip1.SetToolTip(this.controlCharButton, resources.GetString(LocalizedText.StringTable.Get(96768)));
            this.controlCharButton.UseVisualStyleBackColor = true;
            this.controlCharButton.Click += new System.EventHandler(this.OnControlCharButtonClick);
            // 
            // asciiControlCheckBox
            // 
            resources.ApplyResources(this.asciiControlCheckBox, LocalizedText.StringTable.Get(96850));
            this.asciiControlCheckBox.Checked = true;
            this.asciiControlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.asciiControlCheckBox.Name = LocalizedText.StringTable.Get(96850);
            this.toolTip1.SetToolTip(this.asciiControlCheckBox, resources.GetString(LocalizedText.StringTable.Get(96918)));
            this.asciiControlCheckBox.UseVisualStyleBackColor = true;
            // 
            // controlCheckBox1
            // 
            resources.ApplyResources(this.controlCheckBox1, LocalizedText.StringTable.Get(97002));
            this.controlCheckBox1.Name = LocalizedText.StringTable.Get(97002);
            this.toolTip1.SetToolTip(this.controlCheckBox1, resources.GetString(LocalizedText.StringTable.Get(97048)));
            this.controlCheckBox1.UseVisualStyleBackColor = true;
            // 
            // controlCheckBox2
            // 
            resources.ApplyResources(this.controlCheckBox2, LocalizedText.StringTable.Get(97110));
            this.controlCheckBox2.Name = LocalizedText.StringTable.Get(97110);
            this.toolTip1.SetToolTip(this.controlCheckBox2, resources.GetString(LocalizedText.StringTable.Get(97158)));
            this.controlCheckBox2.UseVisualStyleBackColor = true;
            // 
            // controlCheckBox3
            // 
            resources.ApplyResources(this.controlCheckBox3, LocalizedText.StringTable.Get(97222));
            this.controlCheckBox3.Checked = true;
            this.controlCheckBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.controlCheckBox3.Name = LocalizedText.StringTable.Get(97222);
            this.toolTip1.SetToolTip(this.controlCheckBox3, resources.GetString(LocalizedText.StringTable.Get(97266)));
            this.controlCheckBox3.UseVisualStyleBackColor = true;
            // 
            // marginGroupBox
            // 
            resources.ApplyResources(this.marginGroupBox, LocalizedText.StringTable.Get(97326));
            this.marginGroupBox.Controls.Add(this.marginXLabel);
            this.marginGroupBox.Controls.Add(this.marginXTextBox);
            this.marginGroupBox.Controls.Add(this.marginYLabel);
            this.marginGroupBox.Controls.Add(this.marginYTextBox);
            this.marginGroupBox.Controls.Add(this.marginXUnitLabel);
            this.marginGroupBox.Controls.Add(this.marginYUnitLabel);
            this.marginGroupBox.Name = LocalizedText.StringTable.Get(97326);
            this.marginGroupBox.TabStop = false;
            this.toolTip1.SetToolTip(this.marginGroupBox, resources.GetString(LocalizedText.StringTable.Get(97348)));
            // 
            // marginXLabel
            // 
            resources.ApplyResources(this.marginXLabel, LocalizedText.StringTable.Get(97386));
            this.marginXLabel.Name = LocalizedText.StringTable.Get(97386);
            this.toolTip1.SetToolTip(this.marginXLabel, resources.GetString(LocalizedText.StringTable.Get(97404)));
            // 
            // marginXTextBox
            // 
            resources.ApplyResources(this.marginXTextBox, LocalizedText.StringTable.Get(97438));
            this.marginXTextBox.Name = LocalizedText.StringTable.Get(97438);
            this.toolTip1.SetToolTip(this.marginXTextBox, resources.GetString(LocalizedText.StringTable.Get(97476)));
            // 
            // marginYLabel
            // 
            resources.ApplyResources(this.marginYLabel, LocalizedText.StringTable.Get(97530));
            this.marginYLabel.Name = LocalizedText.StringTable.Get(97530);
            this.toolTip1.SetToolTip(this.marginYLabel, resources.GetString(LocalizedText.StringTable.Get(97548)));
            // 
            // marginYTextBox
            // 
            resources.ApplyResources(this.marginYTextBox, LocalizedText.StringTable.Get(97582));
            this.marginYTextBox.Name = LocalizedText.StringTable.Get(97582);
            this.toolTip1.SetToolTip(this.marginYTextBox, resources.GetString(LocalizedText.StringTable.Get(97620)));
            // 
            // marginXUnitLabel
            // 
            resources.ApplyResources(this.marginXUnitLabel, LocalizedText.StringTable.Get(97674));
            this.marginXUnitLabel.Name = LocalizedText.StringTable.Get(97674);
            this.toolTip1.SetToolTip(this.marginXUnitLabel, resources.GetString(LocalizedText.StringTable.Get(97692)));
            // 
            // marginYUnitLabel
            // 
            resources.ApplyResources(this.marginYUnitLabel, LocalizedText.StringTable.Get(97726));
            this.marginYUnitLabel.Name = LocalizedText.StringTable.Get(97726);
            this.toolTip1.SetToolTip(this.marginYUnitLabel, resources.GetString(LocalizedText.StringTable.Get(97744)));
            // 
            // BarcodePropertyForm
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, LocalizedText.StringTable.Get(36082));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = LocalizedText.StringTable.Get(97778);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString(LocalizedText.StringTable.Get(97820)));
            this.Load += new System.EventHandler(this.BarcodePropertyForm_Load);
            this.Shown += new System.EventHandler(this.BarcodePropertyForm_Shown);
            this.tabControl.ResumeLayout(false);
            this.variablesTabPage.ResumeLayout(false);
            this.variablesTabPage.PerformLayout();
            this.previewGroupBox.ResumeLayout(false);
            this.previewGroupBox.PerformLayout();
            this.variableGroupBox.ResumeLayout(false);
            this.variableGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetUpDown)).EndInit();
            this.barcodeTabPage.ResumeLayout(false);
            this.barcodeTabPage.PerformLayout();
            this.serialGroupBox.ResumeLayout(false);
            this.serialGroupBox.PerformLayout();
            this.printGroupBox.ResumeLayout(false);
            this.printGroupBox.PerformLayout();
            this.inputGroupBox.ResumeLayout(false);
            this.inputGroupBox.PerformLayout();
            this.textTabPage.ResumeLayout(false);
            this.textTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleUpDown)).EndInit();
            this.advancedTabPage.ResumeLayout(false);
            this.encodingGroupBox.ResumeLayout(false);
            this.encodingGroupBox.PerformLayout();
            this.versionGroupBox.ResumeLayout(false);
            this.versionGroupBox.PerformLayout();
            this.controlCharGroupBox.ResumeLayout(false);
            this.controlCharGroupBox.PerformLayout();
            this.marginGroupBox.ResumeLayout(false);
            this.marginGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
