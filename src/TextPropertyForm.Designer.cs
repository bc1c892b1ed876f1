using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace LannoVel
{
    public partial class TextPropertyForm : Form
    {
        /// <summary>
        /// Decimal flag words hold scale and sign: {1,0,0,65536} is 0.1; sign bit gives -9999.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextPropertyForm));
            this.PosY1Label = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.PrefixLabel = new System.Windows.Forms.Label();
            this.MeasureChangeButton = new System.Windows.Forms.Button();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.itemsListView = new System.Windows.Forms.ListView();
            this.firstColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.secondColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.GroupFontName = new System.Windows.Forms.GroupBox();
            this.FontPreView = new System.Windows.Forms.TextBox();
            this.FontButton = new System.Windows.Forms.Button();
            this.PropertyButton = new System.Windows.Forms.Button();
            this.FontInstallButton = new System.Windows.Forms.Button();
            this.extraButton = new System.Windows.Forms.Button();
            this.TextInsertGroup = new System.Windows.Forms.GroupBox();
            this.hintLabel = new System.Windows.Forms.Label();
            this.offsetLabel = new System.Windows.Forms.Label();
            this.dayOffsetNumeric = new System.Windows.Forms.NumericUpDown();
            this.spinLabel = new System.Windows.Forms.Label();
            this.dateFormatComboBox = new System.Windows.Forms.ComboBox();
            this.PosY1Combo = new System.Windows.Forms.Label();
            this.shareNameComboBox = new System.Windows.Forms.ComboBox();
            this.PosX1Combo = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.pickButton = new System.Windows.Forms.Button();
            this.pickTextBox = new System.Windows.Forms.TextBox();
            this.extraCheckBox = new System.Windows.Forms.CheckBox();
            this.textColorComboBox = new System.Windows.Forms.ComboBox();
            this.textColorLabel = new System.Windows.Forms.Label();
            this.styleComboBox = new System.Windows.Forms.ComboBox();
            this.styleLabel = new System.Windows.Forms.Label();
            this.flagCheckBox = new System.Windows.Forms.CheckBox();
            this.sizeComboBox = new System.Windows.Forms.ComboBox();
            this.alignComboBox = new System.Windows.Forms.ComboBox();
            this.alignLabel = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.fontModeComboBox = new System.Windows.Forms.ComboBox();
            this.fontModeLabel = new System.Windows.Forms.Label();
            this.backgroundGroupBox = new System.Windows.Forms.GroupBox();
            this.repeatNumeric = new System.Windows.Forms.NumericUpDown();
            this.patternComboBox = new System.Windows.Forms.ComboBox();
            this.LowLabel = new System.Windows.Forms.Label();
            this.row2Combo = new System.Windows.Forms.ComboBox();
            this.BboLabel = new System.Windows.Forms.Label();
            this.TopLabel = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.limitNumeric = new System.Windows.Forms.NumericUpDown();
            this.limitLabel = new System.Windows.Forms.Label();
            this.caseComboBox = new System.Windows.Forms.ComboBox();
            this.caseLabel = new System.Windows.Forms.Label();
            this.directionComboBox = new System.Windows.Forms.ComboBox();
            this.directionLabel = new System.Windows.Forms.Label();
            this.wrapComboBox = new System.Windows.Forms.ComboBox();
            this.wrapLabel = new System.Windows.Forms.Label();
            this.trimComboBox = new System.Windows.Forms.ComboBox();
            this.trimLabel = new System.Windows.Forms.Label();
            this.lengthLabel = new System.Windows.Forms.Label();
            this.lengthTextBox = new System.Windows.Forms.TextBox();
            this.lengthUnitLabel = new System.Windows.Forms.Label();
            this.startLabel = new System.Windows.Forms.Label();
            this.startUnitLabel = new System.Windows.Forms.Label();
            this.startTextBox = new System.Windows.Forms.TextBox();
            this.countLabel = new System.Windows.Forms.Label();
            this.countTextBox = new System.Windows.Forms.TextBox();
            this.countUnitLabel = new System.Windows.Forms.Label();
            this.textTypeComboBox = new System.Windows.Forms.ComboBox();
            this.textTypeLabel = new System.Windows.Forms.Label();
            this.widthBeyondComboBox = new System.Windows.Forms.ComboBox();
            this.widthBeyondLabel = new System.Windows.Forms.Label();
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthTextBox = new System.Windows.Forms.TextBox();
            this.widthUnitLabel = new System.Windows.Forms.Label();
            this.charGapLabel = new System.Windows.Forms.Label();
            this.charGapTextBox = new System.Windows.Forms.TextBox();
            this.lineGapComboBox = new System.Windows.Forms.ComboBox();
            this.lineGapModeLabel = new System.Windows.Forms.Label();
            this.lineGapNumeric = new System.Windows.Forms.NumericUpDown();
            this.lineGapLabel = new System.Windows.Forms.Label();
            this.lineGapValueLabel = new System.Windows.Forms.Label();
            this.lineGapTextBox = new System.Windows.Forms.TextBox();
            this.lineGapUnitLabel = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.codeGroupBox = new System.Windows.Forms.GroupBox();
            this.codeHintLabel = new System.Windows.Forms.Label();
            this.codeComboBox = new System.Windows.Forms.ComboBox();
            this.codeLabel = new System.Windows.Forms.Label();
            this.controlCharGroupBox = new System.Windows.Forms.GroupBox();
            this.controlCharButton = new System.Windows.Forms.Button();
            this.asciiControlCheckBox = new System.Windows.Forms.CheckBox();
            this.escapeCheckBox = new System.Windows.Forms.CheckBox();
            this.hexCheckBox = new System.Windows.Forms.CheckBox();
            this.keepCheckBox = new System.Windows.Forms.CheckBox();
            this.delimiterGroupBox = new System.Windows.Forms.GroupBox();
            this.startCharLabel = new System.Windows.Forms.Label();
            this.startCharTextBox = new System.Windows.Forms.TextBox();
            this.endCharLabel = new System.Windows.Forms.Label();
            this.endCharTextBox = new System.Windows.Forms.TextBox();
            this.startCharHintLabel = new System.Windows.Forms.Label();
            this.endCharHintLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.GroupFontName.SuspendLayout();
            this.TextInsertGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumeric)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.backgroundGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repeatNumeric)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.limitNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineGapNumeric)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.codeGroupBox.SuspendLayout();
            this.controlCharGroupBox.SuspendLayout();
            this.delimiterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PosY1Label
            // 
            resources.ApplyResources(this.PosY1Label, "PosY1Label");
            this.PosY1Label.Name = "PosY1Label";
            this.toolTip.SetToolTip(this.PosY1Label, resources.GetString("PosY1Label.ToolTip"));
            // 
            // valueTextBox
            // 
            resources.ApplyResources(this.valueTextBox, "PosText1");
            this.valueTextBox.Name = "PosText1";
            this.toolTip.SetToolTip(this.valueTextBox, resources.GetString("PosText1.ToolTip"));
            this.valueTextBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);
            this.valueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.toolTip.SetToolTip(this.okButton, resources.GetString("okButton.ToolTip"));
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.ValidateAndSaveText);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "CancelButton");
            this.cancelButton.Name = "CancelButton";
            this.toolTip.SetToolTip(this.cancelButton, resources.GetString("CancelButton.ToolTip"));
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // typeComboBox
            // 
            resources.ApplyResources(this.typeComboBox, "PrefixCombo");
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Items.AddRange(new object[] {
            resources.GetString("PrefixCombo.Items"),
            resources.GetString("PrefixCombo.Items1"),
            resources.GetString("PrefixCombo.Items2"),
            resources.GetString("PrefixCombo.Items3"),
            resources.GetString("PrefixCombo.Items4"),
            resources.GetString("PrefixCombo.Items5"),
            resources.GetString("PrefixCombo.Items6"),
            resources.GetString("PrefixCombo.Items7"),
            resources.GetString("PrefixCombo.Items8"),
            resources.GetString("PrefixCombo.Items9")});
            this.typeComboBox.Name = "PrefixCombo";
            this.toolTip.SetToolTip(this.typeComboBox, resources.GetString("PrefixCombo.ToolTip"));
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.TypeComboBoxSelectedIndexChanged);
            // 
            // PrefixLabel
            // 
            resources.ApplyResources(this.PrefixLabel, "PrefixLabel");
            this.PrefixLabel.Name = "PrefixLabel";
            this.toolTip.SetToolTip(this.PrefixLabel, resources.GetString("PrefixLabel.ToolTip"));
            // 
            // MeasureChangeButton
            // 
            resources.ApplyResources(this.MeasureChangeButton, "MeasureChangeButton");
            this.MeasureChangeButton.Name = "MeasureChangeButton";
            this.toolTip.SetToolTip(this.MeasureChangeButton, resources.GetString("MeasureChangeButton.ToolTip"));
            this.MeasureChangeButton.UseVisualStyleBackColor = true;
            this.MeasureChangeButton.Click += new System.EventHandler(this.EditDataChildOptions);
            // 
            // fieldComboBox
            // 
            resources.ApplyResources(this.fieldComboBox, "MeasureCombo");
            this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Name = "MeasureCombo";
            this.toolTip.SetToolTip(this.fieldComboBox, resources.GetString("MeasureCombo.ToolTip"));
            this.fieldComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDatabaseFieldChanged);
            // 
            // fieldLabel
            // 
            resources.ApplyResources(this.fieldLabel, "SuffixLabel");
            this.fieldLabel.Name = "SuffixLabel";
            this.toolTip.SetToolTip(this.fieldLabel, resources.GetString("SuffixLabel.ToolTip"));
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.itemsListView);
            this.tabPage1.Controls.Add(this.GroupFontName);
            this.tabPage1.Controls.Add(this.FontButton);
            this.tabPage1.Controls.Add(this.PropertyButton);
            this.tabPage1.Controls.Add(this.FontInstallButton);
            this.tabPage1.Controls.Add(this.extraButton);
            this.tabPage1.Controls.Add(this.TextInsertGroup);
            this.tabPage1.Controls.Add(this.PosX1Combo);
            this.tabPage1.Name = "tabPage1";
            this.toolTip.SetToolTip(this.tabPage1, resources.GetString("tabPage1.ToolTip"));
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // itemsListView
            // 
            resources.ApplyResources(this.itemsListView, "HistgroramListView");
            this.itemsListView.AutoArrange = false;
            this.itemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.firstColumnHeader,
            this.secondColumnHeader});
            this.itemsListView.FullRowSelect = true;
            this.itemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.itemsListView.HideSelection = false;
            this.itemsListView.MultiSelect = false;
            this.itemsListView.Name = "HistgroramListView";
            this.itemsListView.ShowGroups = false;
            this.toolTip.SetToolTip(this.itemsListView, resources.GetString("HistgroramListView.ToolTip"));
            this.itemsListView.UseCompatibleStateImageBehavior = false;
            this.itemsListView.View = System.Windows.Forms.View.Details;
            this.itemsListView.SelectedIndexChanged += new System.EventHandler(this.OnItemsListViewSelectedIndexChanged);
            this.itemsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListViewMouseDown);
            // 
            // firstColumnHeader
            // 
            resources.ApplyResources(this.firstColumnHeader, "H2s0zgpXZQwCqlkDUhr");
            // 
            // secondColumnHeader
            // 
            resources.ApplyResources(this.secondColumnHeader, "k3q0q9PqRn8OrqGd8Cs");
            // 
            // GroupFontName
            // 
            resources.ApplyResources(this.GroupFontName, "GroupFontName");
            this.GroupFontName.Controls.Add(this.FontPreView);
            this.GroupFontName.Name = "GroupFontName";
            this.GroupFontName.TabStop = false;
            this.toolTip.SetToolTip(this.GroupFontName, resources.GetString("GroupFontName.ToolTip"));
            // 
            // FontPreView
            // 
            resources.ApplyResources(this.FontPreView, "FontPreView");
            this.FontPreView.BackColor = System.Drawing.Color.White;
            this.FontPreView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FontPreView.ForeColor = System.Drawing.Color.Black;
            this.FontPreView.Name = "FontPreView";
            this.FontPreView.ReadOnly = true;
            this.toolTip.SetToolTip(this.FontPreView, resources.GetString("FontPreView.ToolTip"));
            // 
            // FontButton
            // 
            resources.ApplyResources(this.FontButton, "FontButton");
            this.FontButton.Name = "FontButton";
            this.toolTip.SetToolTip(this.FontButton, resources.GetString("FontButton.ToolTip"));
            this.FontButton.UseVisualStyleBackColor = true;
            this.FontButton.Click += new System.EventHandler(this.OnFontButtonClick);
            // 
            // PropertyButton
            // 
            resources.ApplyResources(this.PropertyButton, "PropertyButton");
            this.PropertyButton.Name = "PropertyButton";
            this.toolTip.SetToolTip(this.PropertyButton, resources.GetString("PropertyButton.ToolTip"));
            this.PropertyButton.UseVisualStyleBackColor = true;
            this.PropertyButton.Click += new System.EventHandler(this.OnPropertyButtonClick);
            // 
            // FontInstallButton
            // 
            resources.ApplyResources(this.FontInstallButton, "FontInstallButton");
            this.FontInstallButton.Name = "FontInstallButton";
            this.toolTip.SetToolTip(this.FontInstallButton, resources.GetString("FontInstallButton.ToolTip"));
            this.FontInstallButton.UseVisualStyleBackColor = true;
            this.FontInstallButton.Click += new System.EventHandler(this.OnFontInstallButtonClick);
            // 
            // extraButton
            // 
            resources.ApplyResources(this.extraButton, "extraButton");
            this.extraButton.Name = "extraButton";
            this.toolTip.SetToolTip(this.extraButton, resources.GetString("extraButton.ToolTip"));
            this.extraButton.UseVisualStyleBackColor = true;
            this.extraButton.Click += new System.EventHandler(this.OnExtraButtonClick);
            // 
            // TextInsertGroup
            // 
            resources.ApplyResources(this.TextInsertGroup, "TextInsertGroup");
            this.TextInsertGroup.Controls.Add(this.hintLabel);
            this.TextInsertGroup.Controls.Add(this.offsetLabel);
            this.TextInsertGroup.Controls.Add(this.dayOffsetNumeric);
            this.TextInsertGroup.Controls.Add(this.spinLabel);
            this.TextInsertGroup.Controls.Add(this.dateFormatComboBox);
            this.TextInsertGroup.Controls.Add(this.PosY1Combo);
            this.TextInsertGroup.Controls.Add(this.shareNameComboBox);
            this.TextInsertGroup.Controls.Add(this.PrefixLabel);
            this.TextInsertGroup.Controls.Add(this.typeComboBox);
            this.TextInsertGroup.Controls.Add(this.fieldLabel);
            this.TextInsertGroup.Controls.Add(this.fieldComboBox);
            this.TextInsertGroup.Controls.Add(this.PosY1Label);
            this.TextInsertGroup.Controls.Add(this.valueTextBox);
            this.TextInsertGroup.Controls.Add(this.MeasureChangeButton);
            this.TextInsertGroup.Name = "TextInsertGroup";
            this.TextInsertGroup.TabStop = false;
            this.toolTip.SetToolTip(this.TextInsertGroup, resources.GetString("TextInsertGroup.ToolTip"));
            // 
            // hintLabel
            // 
            resources.ApplyResources(this.hintLabel, "hintLabel");
            this.hintLabel.Name = "hintLabel";
            this.toolTip.SetToolTip(this.hintLabel, resources.GetString("hintLabel.ToolTip"));
            // 
            // offsetLabel
            // 
            resources.ApplyResources(this.offsetLabel, "offsetLabel");
            this.offsetLabel.Name = "offsetLabel";
            this.toolTip.SetToolTip(this.offsetLabel, resources.GetString("offsetLabel.ToolTip"));
            // 
            // dayOffsetNumeric
            // 
            resources.ApplyResources(this.dayOffsetNumeric, "PosX1NumericUpDown");
            this.dayOffsetNumeric.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.dayOffsetNumeric.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.dayOffsetNumeric.Name = "PosX1NumericUpDown";
            this.toolTip.SetToolTip(this.dayOffsetNumeric, resources.GetString("PosX1NumericUpDown.ToolTip"));
            this.dayOffsetNumeric.ValueChanged += new System.EventHandler(this.OnDayOffsetChanged);
            // 
            // spinLabel
            // 
            resources.ApplyResources(this.spinLabel, "PosX1Label");
            this.spinLabel.Name = "PosX1Label";
            this.toolTip.SetToolTip(this.spinLabel, resources.GetString("PosX1Label.ToolTip"));
            // 
            // dateFormatComboBox
            // 
            resources.ApplyResources(this.dateFormatComboBox, "OptionCombo");
            this.dateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateFormatComboBox.FormattingEnabled = true;
            this.dateFormatComboBox.Name = "OptionCombo";
            this.toolTip.SetToolTip(this.dateFormatComboBox, resources.GetString("OptionCombo.ToolTip"));
            this.dateFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDateFormatChanged);
            // 
            // PosY1Combo
            // 
            resources.ApplyResources(this.PosY1Combo, "PosY1Combo");
            this.PosY1Combo.Name = "PosY1Combo";
            this.toolTip.SetToolTip(this.PosY1Combo, resources.GetString("PosY1Combo.ToolTip"));
            // 
            // shareNameComboBox
            // 
            resources.ApplyResources(this.shareNameComboBox, "JustifyCombo");
            this.shareNameComboBox.FormattingEnabled = true;
            this.shareNameComboBox.Name = "JustifyCombo";
            this.toolTip.SetToolTip(this.shareNameComboBox, resources.GetString("JustifyCombo.ToolTip"));
            this.shareNameComboBox.SelectedIndexChanged += new System.EventHandler(this.ReleaseShareOnDeselect);
            this.shareNameComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnShareNameKeyPress);
            this.shareNameComboBox.Leave += new System.EventHandler(this.HandleApplyShare);
            // 
            // PosX1Combo
            // 
            resources.ApplyResources(this.PosX1Combo, "PosX1Combo");
            this.PosX1Combo.Name = "PosX1Combo";
            this.toolTip.SetToolTip(this.PosX1Combo, resources.GetString("PosX1Combo.ToolTip"));
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.enableCheckBox);
            this.tabPage2.Controls.Add(this.pickButton);
            this.tabPage2.Controls.Add(this.pickTextBox);
            this.tabPage2.Controls.Add(this.extraCheckBox);
            this.tabPage2.Controls.Add(this.textColorComboBox);
            this.tabPage2.Controls.Add(this.textColorLabel);
            this.tabPage2.Controls.Add(this.styleComboBox);
            this.tabPage2.Controls.Add(this.styleLabel);
            this.tabPage2.Controls.Add(this.flagCheckBox);
            this.tabPage2.Controls.Add(this.sizeComboBox);
            this.tabPage2.Controls.Add(this.alignComboBox);
            this.tabPage2.Controls.Add(this.alignLabel);
            this.tabPage2.Controls.Add(this.sizeLabel);
            this.tabPage2.Controls.Add(this.fontModeComboBox);
            this.tabPage2.Controls.Add(this.fontModeLabel);
            this.tabPage2.Controls.Add(this.backgroundGroupBox);
            this.tabPage2.Name = "tabPage2";
            this.toolTip.SetToolTip(this.tabPage2, resources.GetString("tabPage2.ToolTip"));
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // enableCheckBox
            // 
            resources.ApplyResources(this.enableCheckBox, "cXR0NEalnAeQawpsixU");
            this.enableCheckBox.Name = "cXR0NEalnAeQawpsixU";
            this.toolTip.SetToolTip(this.enableCheckBox, resources.GetString("cXR0NEalnAeQawpsixU.ToolTip"));
            this.enableCheckBox.UseVisualStyleBackColor = true;
            this.enableCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableCheckedChanged);
            // 
            // pickButton
            // 
            resources.ApplyResources(this.pickButton, "KKDCWscy8X5hTESVcdl");
            this.pickButton.Name = "KKDCWscy8X5hTESVcdl";
            this.toolTip.SetToolTip(this.pickButton, resources.GetString("KKDCWscy8X5hTESVcdl.ToolTip"));
            this.pickButton.UseVisualStyleBackColor = true;
            this.pickButton.Click += new System.EventHandler(this.OnPickButtonClick);
            // 
            // pickTextBox
            // 
            resources.ApplyResources(this.pickTextBox, "VzsB0QH7La3q9clMLOe");
            this.pickTextBox.Name = "VzsB0QH7La3q9clMLOe";
            this.toolTip.SetToolTip(this.pickTextBox, resources.GetString("VzsB0QH7La3q9clMLOe.ToolTip"));
            // 
            // extraCheckBox
            // 
            resources.ApplyResources(this.extraCheckBox, "FYq0fHhpplK6epCbwtF");
            this.extraCheckBox.Name = "FYq0fHhpplK6epCbwtF";
            this.toolTip.SetToolTip(this.extraCheckBox, resources.GetString("FYq0fHhpplK6epCbwtF.ToolTip"));
            this.extraCheckBox.UseVisualStyleBackColor = true;
            // 
            // textColorComboBox
            // 
            resources.ApplyResources(this.textColorComboBox, "K5q0jeSSBnQ6EsOWMm4");
            this.textColorComboBox.BackColor = System.Drawing.Color.Black;
            this.textColorComboBox.ForeColor = System.Drawing.Color.Black;
            this.textColorComboBox.FormattingEnabled = true;
            this.textColorComboBox.Name = "K5q0jeSSBnQ6EsOWMm4";
            this.toolTip.SetToolTip(this.textColorComboBox, resources.GetString("K5q0jeSSBnQ6EsOWMm4.ToolTip"));
            this.textColorComboBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickTextColor);
            // 
            // textColorLabel
            // 
            resources.ApplyResources(this.textColorLabel, "anQ0W8KHgLU2fw4I4Cn");
            this.textColorLabel.Name = "anQ0W8KHgLU2fw4I4Cn";
            this.toolTip.SetToolTip(this.textColorLabel, resources.GetString("anQ0W8KHgLU2fw4I4Cn.ToolTip"));
            // 
            // styleComboBox
            // 
            resources.ApplyResources(this.styleComboBox, "vswH6DLa8sWctQOV9yu");
            this.styleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleComboBox.FormattingEnabled = true;
            this.styleComboBox.Items.AddRange(new object[] {
            resources.GetString("vswH6DLa8sWctQOV9yu.Items"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items1"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items2"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items3"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items4"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items5"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items6"),
            resources.GetString("vswH6DLa8sWctQOV9yu.Items7")});
            this.styleComboBox.Name = "vswH6DLa8sWctQOV9yu";
            this.toolTip.SetToolTip(this.styleComboBox, resources.GetString("vswH6DLa8sWctQOV9yu.ToolTip"));
            // 
            // styleLabel
            // 
            resources.ApplyResources(this.styleLabel, "TnBggaq2mVwMeVTQsc1");
            this.styleLabel.Name = "TnBggaq2mVwMeVTQsc1";
            this.toolTip.SetToolTip(this.styleLabel, resources.GetString("TnBggaq2mVwMeVTQsc1.ToolTip"));
            // 
            // flagCheckBox
            // 
            resources.ApplyResources(this.flagCheckBox, "LFmQeUvCwswsTNOclAA");
            this.flagCheckBox.Name = "LFmQeUvCwswsTNOclAA";
            this.toolTip.SetToolTip(this.flagCheckBox, resources.GetString("LFmQeUvCwswsTNOclAA.ToolTip"));
            this.flagCheckBox.UseVisualStyleBackColor = true;
            // 
            // sizeComboBox
            // 
            resources.ApplyResources(this.sizeComboBox, "FRzZNF9FuXRbSnglCML");
            this.sizeComboBox.FormattingEnabled = true;
            this.sizeComboBox.Items.AddRange(new object[] {
            resources.GetString("FRzZNF9FuXRbSnglCML.Items"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items1"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items2"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items3"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items4"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items5"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items6"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items7"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items8"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items9"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items10"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items11"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items12"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items13"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items14"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items15"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items16"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items17"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items18"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items19"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items20"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items21"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items22"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items23"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items24"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items25"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items26"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items27"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items28"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items29"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items30"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items31"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items32"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items33"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items34"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items35"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items36"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items37"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items38"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items39"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items40"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items41"),
            resources.GetString("FRzZNF9FuXRbSnglCML.Items42")});
            this.sizeComboBox.Name = "FRzZNF9FuXRbSnglCML";
            this.toolTip.SetToolTip(this.sizeComboBox, resources.GetString("FRzZNF9FuXRbSnglCML.ToolTip"));
            // 
            // alignComboBox
            // 
            resources.ApplyResources(this.alignComboBox, "dhkIaYA50BJfwtknpUE");
            this.alignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignComboBox.FormattingEnabled = true;
            this.alignComboBox.Items.AddRange(new object[] {
            resources.GetString("dhkIaYA50BJfwtknpUE.Items"),
            resources.GetString("dhkIaYA50BJfwtknpUE.Items1"),
            resources.GetString("dhkIaYA50BJfwtknpUE.Items2"),
            resources.GetString("dhkIaYA50BJfwtknpUE.Items3")});
            this.alignComboBox.Name = "dhkIaYA50BJfwtknpUE";
            this.toolTip.SetToolTip(this.alignComboBox, resources.GetString("dhkIaYA50BJfwtknpUE.ToolTip"));
            // 
            // alignLabel
            // 
            resources.ApplyResources(this.alignLabel, "oVUgogj44H5zafNfbWl");
            this.alignLabel.Name = "oVUgogj44H5zafNfbWl";
            this.toolTip.SetToolTip(this.alignLabel, resources.GetString("oVUgogj44H5zafNfbWl.ToolTip"));
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, "YPjnJUEGfpmR9rhZgAj");
            this.sizeLabel.Name = "YPjnJUEGfpmR9rhZgAj";
            this.toolTip.SetToolTip(this.sizeLabel, resources.GetString("YPjnJUEGfpmR9rhZgAj.ToolTip"));
            // 
            // fontModeComboBox
            // 
            resources.ApplyResources(this.fontModeComboBox, "BlFs1l93dby1m9qrCoy");
            this.fontModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontModeComboBox.FormattingEnabled = true;
            this.fontModeComboBox.Name = "BlFs1l93dby1m9qrCoy";
            this.toolTip.SetToolTip(this.fontModeComboBox, resources.GetString("BlFs1l93dby1m9qrCoy.ToolTip"));
            this.fontModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ShowFontControls);
            // 
            // fontModeLabel
            // 
            resources.ApplyResources(this.fontModeLabel, "gixmgwjfMirMK3YymHf");
            this.fontModeLabel.Name = "gixmgwjfMirMK3YymHf";
            this.toolTip.SetToolTip(this.fontModeLabel, resources.GetString("gixmgwjfMirMK3YymHf.ToolTip"));
            // 
            // backgroundGroupBox
            // 
            resources.ApplyResources(this.backgroundGroupBox, "VtPekfc3ZDhbhHMV306");
            this.backgroundGroupBox.Controls.Add(this.repeatNumeric);
            this.backgroundGroupBox.Controls.Add(this.patternComboBox);
            this.backgroundGroupBox.Controls.Add(this.LowLabel);
            this.backgroundGroupBox.Controls.Add(this.row2Combo);
            this.backgroundGroupBox.Controls.Add(this.BboLabel);
            this.backgroundGroupBox.Controls.Add(this.TopLabel);
            this.backgroundGroupBox.Name = "VtPekfc3ZDhbhHMV306";
            this.backgroundGroupBox.TabStop = false;
            this.toolTip.SetToolTip(this.backgroundGroupBox, resources.GetString("VtPekfc3ZDhbhHMV306.ToolTip"));
            // 
            // repeatNumeric
            // 
            resources.ApplyResources(this.repeatNumeric, "Ed8sM5WdgSEj4vXGkUc");
            this.repeatNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repeatNumeric.Name = "Ed8sM5WdgSEj4vXGkUc";
            this.toolTip.SetToolTip(this.repeatNumeric, resources.GetString("Ed8sM5WdgSEj4vXGkUc.ToolTip"));
            this.repeatNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // patternComboBox
            // 
            resources.ApplyResources(this.patternComboBox, "kzGTMtJn3lRQtMzYUAJ");
            this.patternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.patternComboBox.FormattingEnabled = true;
            this.patternComboBox.Items.AddRange(new object[] {
            resources.GetString("kzGTMtJn3lRQtMzYUAJ.Items"),
            resources.GetString("kzGTMtJn3lRQtMzYUAJ.Items1"),
            resources.GetString("kzGTMtJn3lRQtMzYUAJ.Items2"),
            resources.GetString("kzGTMtJn3lRQtMzYUAJ.Items3"),
            resources.GetString("kzGTMtJn3lRQtMzYUAJ.Items4")});
            this.patternComboBox.Name = "kzGTMtJn3lRQtMzYUAJ";
            this.toolTip.SetToolTip(this.patternComboBox, resources.GetString("kzGTMtJn3lRQtMzYUAJ.ToolTip"));
            // 
            // LowLabel
            // 
            resources.ApplyResources(this.LowLabel, "LowLabel");
            this.LowLabel.Name = "LowLabel";
            this.toolTip.SetToolTip(this.LowLabel, resources.GetString("LowLabel.ToolTip"));
            // 
            // row2Combo
            // 
            resources.ApplyResources(this.row2Combo, "row2Combo");
            this.row2Combo.BackColor = System.Drawing.Color.Black;
            this.row2Combo.ForeColor = System.Drawing.Color.Black;
            this.row2Combo.FormattingEnabled = true;
            this.row2Combo.Name = "row2Combo";
            this.toolTip.SetToolTip(this.row2Combo, resources.GetString("row2Combo.ToolTip"));
            this.row2Combo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PickBackColor);
            // 
            // BboLabel
            // 
            resources.ApplyResources(this.BboLabel, "BboLabel");
            this.BboLabel.Name = "BboLabel";
            this.toolTip.SetToolTip(this.BboLabel, resources.GetString("BboLabel.ToolTip"));
            // 
            // TopLabel
            // 
            resources.ApplyResources(this.TopLabel, "TopLabel");
            this.TopLabel.Name = "TopLabel";
            this.toolTip.SetToolTip(this.TopLabel, resources.GetString("TopLabel.ToolTip"));
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.limitNumeric);
            this.tabPage4.Controls.Add(this.limitLabel);
            this.tabPage4.Controls.Add(this.caseComboBox);
            this.tabPage4.Controls.Add(this.caseLabel);
            this.tabPage4.Controls.Add(this.directionComboBox);
            this.tabPage4.Controls.Add(this.directionLabel);
            this.tabPage4.Controls.Add(this.wrapComboBox);
            this.tabPage4.Controls.Add(this.wrapLabel);
            this.tabPage4.Controls.Add(this.trimComboBox);
            this.tabPage4.Controls.Add(this.trimLabel);
            this.tabPage4.Controls.Add(this.lengthLabel);
            this.tabPage4.Controls.Add(this.lengthTextBox);
            this.tabPage4.Controls.Add(this.lengthUnitLabel);
            this.tabPage4.Controls.Add(this.startLabel);
            this.tabPage4.Controls.Add(this.startUnitLabel);
            this.tabPage4.Controls.Add(this.startTextBox);
            this.tabPage4.Controls.Add(this.countLabel);
            this.tabPage4.Controls.Add(this.countTextBox);
            this.tabPage4.Controls.Add(this.countUnitLabel);
            this.tabPage4.Controls.Add(this.textTypeComboBox);
            this.tabPage4.Controls.Add(this.textTypeLabel);
            this.tabPage4.Controls.Add(this.widthBeyondComboBox);
            this.tabPage4.Controls.Add(this.widthBeyondLabel);
            this.tabPage4.Controls.Add(this.widthLabel);
            this.tabPage4.Controls.Add(this.widthTextBox);
            this.tabPage4.Controls.Add(this.widthUnitLabel);
            this.tabPage4.Controls.Add(this.charGapLabel);
            this.tabPage4.Controls.Add(this.charGapTextBox);
            this.tabPage4.Controls.Add(this.lineGapComboBox);
            this.tabPage4.Controls.Add(this.lineGapModeLabel);
            this.tabPage4.Controls.Add(this.lineGapNumeric);
            this.tabPage4.Controls.Add(this.lineGapLabel);
            this.tabPage4.Controls.Add(this.lineGapValueLabel);
            this.tabPage4.Controls.Add(this.lineGapTextBox);
            this.tabPage4.Controls.Add(this.lineGapUnitLabel);
            this.tabPage4.Name = "tabPage4";
            this.toolTip.SetToolTip(this.tabPage4, resources.GetString("tabPage4.ToolTip"));
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // limitNumeric
            // 
            resources.ApplyResources(this.limitNumeric, "UegPzw3suRzBZz1uuxt");
            this.limitNumeric.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.limitNumeric.Name = "UegPzw3suRzBZz1uuxt";
            this.toolTip.SetToolTip(this.limitNumeric, resources.GetString("UegPzw3suRzBZz1uuxt.ToolTip"));
            // 
            // limitLabel
            // 
            resources.ApplyResources(this.limitLabel, "UmRppHBVKkFLaSwpF3K");
            this.limitLabel.Name = "UmRppHBVKkFLaSwpF3K";
            this.toolTip.SetToolTip(this.limitLabel, resources.GetString("UmRppHBVKkFLaSwpF3K.ToolTip"));
            // 
            // caseComboBox
            // 
            resources.ApplyResources(this.caseComboBox, "lGq6DISJnDJSegDpPwA");
            this.caseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.caseComboBox.FormattingEnabled = true;
            this.caseComboBox.Items.AddRange(new object[] {
            resources.GetString("lGq6DISJnDJSegDpPwA.Items"),
            resources.GetString("lGq6DISJnDJSegDpPwA.Items1"),
            resources.GetString("lGq6DISJnDJSegDpPwA.Items2")});
            this.caseComboBox.Name = "lGq6DISJnDJSegDpPwA";
            this.toolTip.SetToolTip(this.caseComboBox, resources.GetString("lGq6DISJnDJSegDpPwA.ToolTip"));
            // 
            // caseLabel
            // 
            resources.ApplyResources(this.caseLabel, "eVnaJQnXQDfpCtQ5STe");
            this.caseLabel.Name = "eVnaJQnXQDfpCtQ5STe";
            this.toolTip.SetToolTip(this.caseLabel, resources.GetString("eVnaJQnXQDfpCtQ5STe.ToolTip"));
            // 
            // directionComboBox
            // 
            resources.ApplyResources(this.directionComboBox, "N1b87bI9PlB2C6VlPsB");
            this.directionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.directionComboBox.FormattingEnabled = true;
            this.directionComboBox.Items.AddRange(new object[] {
            resources.GetString("N1b87bI9PlB2C6VlPsB.Items"),
            resources.GetString("N1b87bI9PlB2C6VlPsB.Items1"),
            resources.GetString("N1b87bI9PlB2C6VlPsB.Items2")});
            this.directionComboBox.Name = "N1b87bI9PlB2C6VlPsB";
            this.toolTip.SetToolTip(this.directionComboBox, resources.GetString("N1b87bI9PlB2C6VlPsB.ToolTip"));
            // 
            // directionLabel
            // 
            resources.ApplyResources(this.directionLabel, "eKgigY6ytH7aUqfeXQm");
            this.directionLabel.Name = "eKgigY6ytH7aUqfeXQm";
            this.toolTip.SetToolTip(this.directionLabel, resources.GetString("eKgigY6ytH7aUqfeXQm.ToolTip"));
            // 
            // wrapComboBox
            // 
            resources.ApplyResources(this.wrapComboBox, "O7gui4jpULLOwQjcXZc");
            this.wrapComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wrapComboBox.FormattingEnabled = true;
            this.wrapComboBox.Items.AddRange(new object[] {
            resources.GetString("O7gui4jpULLOwQjcXZc.Items"),
            resources.GetString("O7gui4jpULLOwQjcXZc.Items1")});
            this.wrapComboBox.Name = "O7gui4jpULLOwQjcXZc";
            this.toolTip.SetToolTip(this.wrapComboBox, resources.GetString("O7gui4jpULLOwQjcXZc.ToolTip"));
            // 
            // wrapLabel
            // 
            resources.ApplyResources(this.wrapLabel, "b1X0YaraPkSsv5aaF3s");
            this.wrapLabel.Name = "b1X0YaraPkSsv5aaF3s";
            this.toolTip.SetToolTip(this.wrapLabel, resources.GetString("b1X0YaraPkSsv5aaF3s.ToolTip"));
            // 
            // trimComboBox
            // 
            resources.ApplyResources(this.trimComboBox, "Iao4xQuvWL6vJ6V9dsU");
            this.trimComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.trimComboBox.FormattingEnabled = true;
            this.trimComboBox.Items.AddRange(new object[] {
            resources.GetString("Iao4xQuvWL6vJ6V9dsU.Items"),
            resources.GetString("Iao4xQuvWL6vJ6V9dsU.Items1")});
            this.trimComboBox.Name = "Iao4xQuvWL6vJ6V9dsU";
            this.toolTip.SetToolTip(this.trimComboBox, resources.GetString("Iao4xQuvWL6vJ6V9dsU.ToolTip"));
            // 
            // trimLabel
            // 
            resources.ApplyResources(this.trimLabel, "Lv3FhGDsWLR3uL1TYWY");
            this.trimLabel.Name = "Lv3FhGDsWLR3uL1TYWY";
            this.toolTip.SetToolTip(this.trimLabel, resources.GetString("Lv3FhGDsWLR3uL1TYWY.ToolTip"));
            // 
            // lengthLabel
            // 
            resources.ApplyResources(this.lengthLabel, "lXU79ae6W0QgyYFE2pw");
            this.lengthLabel.Name = "lXU79ae6W0QgyYFE2pw";
            this.toolTip.SetToolTip(this.lengthLabel, resources.GetString("lXU79ae6W0QgyYFE2pw.ToolTip"));
            // 
            // lengthTextBox
            // 
            resources.ApplyResources(this.lengthTextBox, "ZlBSwenRCkDeCXDK7Do");
            this.lengthTextBox.Name = "ZlBSwenRCkDeCXDK7Do";
            this.toolTip.SetToolTip(this.lengthTextBox, resources.GetString("ZlBSwenRCkDeCXDK7Do.ToolTip"));
            this.lengthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
            // 
            // lengthUnitLabel
            // 
            resources.ApplyResources(this.lengthUnitLabel, "bOl19y4DBDKaj2iwuFf");
            this.lengthUnitLabel.Name = "bOl19y4DBDKaj2iwuFf";
            this.toolTip.SetToolTip(this.lengthUnitLabel, resources.GetString("bOl19y4DBDKaj2iwuFf.ToolTip"));
            // 
            // startLabel
            // 
            resources.ApplyResources(this.startLabel, "vhWE5QPSv0QFIHT5oJ2Hz");
            this.startLabel.Name = "vhWE5QPSv0QFIHT5oJ2Hz";
            this.toolTip.SetToolTip(this.startLabel, resources.GetString("vhWE5QPSv0QFIHT5oJ2Hz.ToolTip"));
            // 
            // startUnitLabel
            // 
            resources.ApplyResources(this.startUnitLabel, "startUnitLabel");
            this.startUnitLabel.Name = "startUnitLabel";
            this.toolTip.SetToolTip(this.startUnitLabel, resources.GetString("startUnitLabel.ToolTip"));
            // 
            // startTextBox
            // 
            resources.ApplyResources(this.startTextBox, "GMLkADWuJ7T57w8rJL1Rr");
            this.startTextBox.Name = "GMLkADWuJ7T57w8rJL1Rr";
            this.toolTip.SetToolTip(this.startTextBox, resources.GetString("GMLkADWuJ7T57w8rJL1Rr.ToolTip"));
            this.startTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnStartKeyPress);
            // 
            // countLabel
            // 
            resources.ApplyResources(this.countLabel, "ENrbO4oP0HoV8TwhOYPox");
            this.countLabel.Name = "ENrbO4oP0HoV8TwhOYPox";
            this.toolTip.SetToolTip(this.countLabel, resources.GetString("ENrbO4oP0HoV8TwhOYPox.ToolTip"));
            // 
            // countTextBox
            // 
            resources.ApplyResources(this.countTextBox, "AzpMcYWx9sOlM3Cihbz2x");
            this.countTextBox.Name = "AzpMcYWx9sOlM3Cihbz2x";
            this.toolTip.SetToolTip(this.countTextBox, resources.GetString("AzpMcYWx9sOlM3Cihbz2x.ToolTip"));
            this.countTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCountKeyPress);
            // 
            // countUnitLabel
            // 
            resources.ApplyResources(this.countUnitLabel, "zSKPdP0QKTTgN08xuuxdg");
            this.countUnitLabel.Name = "zSKPdP0QKTTgN08xuuxdg";
            this.toolTip.SetToolTip(this.countUnitLabel, resources.GetString("zSKPdP0QKTTgN08xuuxdg.ToolTip"));
            // 
            // textTypeComboBox
            // 
            resources.ApplyResources(this.textTypeComboBox, "JQ0gCOFDarVhuW8HW3wyc");
            this.textTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textTypeComboBox.FormattingEnabled = true;
            this.textTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("JQ0gCOFDarVhuW8HW3wyc.Items"),
            resources.GetString("JQ0gCOFDarVhuW8HW3wyc.Items1"),
            resources.GetString("JQ0gCOFDarVhuW8HW3wyc.Items2")});
            this.textTypeComboBox.Name = "JQ0gCOFDarVhuW8HW3wyc";
            this.toolTip.SetToolTip(this.textTypeComboBox, resources.GetString("JQ0gCOFDarVhuW8HW3wyc.ToolTip"));
            this.textTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.UpdateTextTypeVisibility);
            // 
            // textTypeLabel
            // 
            resources.ApplyResources(this.textTypeLabel, "cqoPTyScM24t9QKbsvzV7");
            this.textTypeLabel.Name = "cqoPTyScM24t9QKbsvzV7";
            this.toolTip.SetToolTip(this.textTypeLabel, resources.GetString("cqoPTyScM24t9QKbsvzV7.ToolTip"));
            // 
            // widthBeyondComboBox
            // 
            resources.ApplyResources(this.widthBeyondComboBox, "HhC2aNL1B2hGmWXIOx9");
            this.widthBeyondComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.widthBeyondComboBox.FormattingEnabled = true;
            this.widthBeyondComboBox.Items.AddRange(new object[] {
            resources.GetString("HhC2aNL1B2hGmWXIOx9.Items"),
            resources.GetString("HhC2aNL1B2hGmWXIOx9.Items1"),
            resources.GetString("HhC2aNL1B2hGmWXIOx9.Items2")});
            this.widthBeyondComboBox.Name = "HhC2aNL1B2hGmWXIOx9";
            this.toolTip.SetToolTip(this.widthBeyondComboBox, resources.GetString("HhC2aNL1B2hGmWXIOx9.ToolTip"));
            this.widthBeyondComboBox.SelectedIndexChanged += new System.EventHandler(this.UpdateWidthBeyondVisibility);
            // 
            // widthBeyondLabel
            // 
            resources.ApplyResources(this.widthBeyondLabel, "XWh0YPJN1Jh1j7FTNypq");
            this.widthBeyondLabel.Name = "XWh0YPJN1Jh1j7FTNypq";
            this.toolTip.SetToolTip(this.widthBeyondLabel, resources.GetString("XWh0YPJN1Jh1j7FTNypq.ToolTip"));
            // 
            // widthLabel
            // 
            resources.ApplyResources(this.widthLabel, "jSJu3PoGmvPIvFpvBqc");
            this.widthLabel.Name = "jSJu3PoGmvPIvFpvBqc";
            this.toolTip.SetToolTip(this.widthLabel, resources.GetString("jSJu3PoGmvPIvFpvBqc.ToolTip"));
            // 
            // widthTextBox
            // 
            resources.ApplyResources(this.widthTextBox, "q4WtLOXntrAaJqWHkOeRD");
            this.widthTextBox.Name = "q4WtLOXntrAaJqWHkOeRD";
            this.toolTip.SetToolTip(this.widthTextBox, resources.GetString("q4WtLOXntrAaJqWHkOeRD.ToolTip"));
            this.widthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnIntegerKeyPress);
            // 
            // widthUnitLabel
            // 
            resources.ApplyResources(this.widthUnitLabel, "nMXDUrWvBqMLyhqKNFOdL");
            this.widthUnitLabel.Name = "nMXDUrWvBqMLyhqKNFOdL";
            this.toolTip.SetToolTip(this.widthUnitLabel, resources.GetString("nMXDUrWvBqMLyhqKNFOdL.ToolTip"));
            // 
            // charGapLabel
            // 
            resources.ApplyResources(this.charGapLabel, "charGapLabel");
            this.charGapLabel.Name = "charGapLabel";
            this.toolTip.SetToolTip(this.charGapLabel, resources.GetString("charGapLabel.ToolTip"));
            // 
            // charGapTextBox
            // 
            resources.ApplyResources(this.charGapTextBox, "CqlyakyFpykUAy3glcsH");
            this.charGapTextBox.Name = "CqlyakyFpykUAy3glcsH";
            this.toolTip.SetToolTip(this.charGapTextBox, resources.GetString("CqlyakyFpykUAy3glcsH.ToolTip"));
            this.charGapTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCharGapKeyPress);
            // 
            // lineGapComboBox
            // 
            resources.ApplyResources(this.lineGapComboBox, "OyIL0oGXBbyshvDkVuk6");
            this.lineGapComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineGapComboBox.FormattingEnabled = true;
            this.lineGapComboBox.Items.AddRange(new object[] {
            resources.GetString("OyIL0oGXBbyshvDkVuk6.Items"),
            resources.GetString("OyIL0oGXBbyshvDkVuk6.Items1"),
            resources.GetString("OyIL0oGXBbyshvDkVuk6.Items2"),
            resources.GetString("OyIL0oGXBbyshvDkVuk6.Items3")});
            this.lineGapComboBox.Name = "OyIL0oGXBbyshvDkVuk6";
            this.toolTip.SetToolTip(this.lineGapComboBox, resources.GetString("OyIL0oGXBbyshvDkVuk6.ToolTip"));
            this.lineGapComboBox.SelectedIndexChanged += new System.EventHandler(this.UpdateLineGapVisibility);
            // 
            // lineGapModeLabel
            // 
            resources.ApplyResources(this.lineGapModeLabel, "iDpLR9Jgcb35lUowUln7");
            this.lineGapModeLabel.Name = "iDpLR9Jgcb35lUowUln7";
            this.toolTip.SetToolTip(this.lineGapModeLabel, resources.GetString("iDpLR9JgcbColumnUln.ToolTip"));
            // 
            // lineGapNumeric
            // 
            resources.ApplyResources(this.lineGapNumeric, "PCVXuTySDNK8tdrNfjEg");
            this.lineGapNumeric.DecimalPlaces = 2;
            this.lineGapNumeric.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.lineGapNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.lineGapNumeric.Name = "PCVXuTySDNK8tdrNfjEg";
            this.toolTip.SetToolTip(this.lineGapNumeric, resources.GetString("PCVXuTySDNK8tdrNfjEg.ToolTip"));
            this.lineGapNumeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // lineGapLabel
            // 
            resources.ApplyResources(this.lineGapLabel, "VR5e8UhaSGs4PpsvxiW6r");
            this.lineGapLabel.Name = "VR5e8UhaSGs4PpsvxiW6r";
            this.toolTip.SetToolTip(this.lineGapLabel, resources.GetString("VR5e8UhaSGs4PpsvxiW6r.ToolTip"));
            // 
            // lineGapValueLabel
            // 
            resources.ApplyResources(this.lineGapValueLabel, "tEywQx8NPLdxZPEMs0IP");
            this.lineGapValueLabel.Name = "tEywQx8NPLdxZPEMs0IP";
            this.toolTip.SetToolTip(this.lineGapValueLabel, resources.GetString("tEywQx8NPLdxZPEMs0IP.ToolTip"));
            // 
            // lineGapTextBox
            // 
            resources.ApplyResources(this.lineGapTextBox, "Ou8RMenXiggU5FiWEKv");
            this.lineGapTextBox.Name = "Ou8RMenXiggU5FiWEKv";
            this.toolTip.SetToolTip(this.lineGapTextBox, resources.GetString("Ou8RMenXiggU5FiWEKv.ToolTip"));
            this.lineGapTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDecimalKeyPress);
            // 
            // lineGapUnitLabel
            // 
            resources.ApplyResources(this.lineGapUnitLabel, "KVfEcJ3JkMxbkiEKJZ");
            this.lineGapUnitLabel.Name = "KVfEcJ3JkMxbkiEKJZ";
            this.toolTip.SetToolTip(this.lineGapUnitLabel, resources.GetString("KVfEcJ3JkMxbkiEKJZ.ToolTip"));
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.codeGroupBox);
            this.tabPage3.Controls.Add(this.controlCharGroupBox);
            this.tabPage3.Controls.Add(this.delimiterGroupBox);
            this.tabPage3.Name = "tabPage3";
            this.toolTip.SetToolTip(this.tabPage3, resources.GetString("tabPage3.ToolTip"));
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // codeGroupBox
            // 
            resources.ApplyResources(this.codeGroupBox, "qWkSsOuuWxEOJCWwnsQ");
            this.codeGroupBox.Controls.Add(this.codeHintLabel);
            this.codeGroupBox.Controls.Add(this.codeComboBox);
            this.codeGroupBox.Controls.Add(this.codeLabel);
            this.codeGroupBox.Name = "qWkSsOuuWxEOJCWwnsQ";
            this.codeGroupBox.TabStop = false;
            this.toolTip.SetToolTip(this.codeGroupBox, resources.GetString("qWkSsOuuWxEOJCWwnsQ.ToolTip"));
            // 
            // codeHintLabel
            // 
            resources.ApplyResources(this.codeHintLabel, "TpgHoQgApIGMGvVqXV7");
            this.codeHintLabel.ForeColor = System.Drawing.Color.Blue;
            this.codeHintLabel.Name = "TpgHoQgApIGMGvVqXV7";
            this.toolTip.SetToolTip(this.codeHintLabel, resources.GetString("TpgHoQgApIGMGvVqXV7.ToolTip"));
            // 
            // codeComboBox
            // 
            resources.ApplyResources(this.codeComboBox, "TbsQgVOTo15FTibSsJK");
            this.codeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.codeComboBox.FormattingEnabled = true;
            this.codeComboBox.Items.AddRange(new object[] {
            resources.GetString("TbsQgVOTo15FTibSsJK.Items")});
            this.codeComboBox.Name = "TbsQgVOTo15FTibSsJK";
            this.toolTip.SetToolTip(this.codeComboBox, resources.GetString("TbsQgVOTo15FTibSsJK.ToolTip"));
            // 
            // codeLabel
            // 
            resources.ApplyResources(this.codeLabel, "KPhogbo4Drekw48ALDb0");
            this.codeLabel.Name = "KPhogbo4Drekw48ALDb0";
            this.toolTip.SetToolTip(this.codeLabel, resources.GetString("KPhogbo4Drekw48ALDb0.ToolTip"));
            // 
            // controlCharGroupBox
            // 
            resources.ApplyResources(this.controlCharGroupBox, "gEKWAWYCATDCBRUAjUkh");
            this.controlCharGroupBox.Controls.Add(this.controlCharButton);
            this.controlCharGroupBox.Controls.Add(this.asciiControlCheckBox);
            this.controlCharGroupBox.Controls.Add(this.escapeCheckBox);
            this.controlCharGroupBox.Controls.Add(this.hexCheckBox);
            this.controlCharGroupBox.Controls.Add(this.keepCheckBox);
            this.controlCharGroupBox.Name = "gEKWAWYCATDCBRUAjUkh";
            this.controlCharGroupBox.TabStop = false;
            this.toolTip.SetToolTip(this.controlCharGroupBox, resources.GetString("gEKWAWYCATDCBRUAjUkh.ToolTip"));
            // 
            // controlCharButton
            // 
            resources.ApplyResources(this.controlCharButton, "a4ULFEM6LWrGygQDyzmk");
            this.controlCharButton.Name = "a4ULFEM6LWrGygQDyzmk";
            this.toolTip.SetToolTip(this.controlCharButton, resources.GetString("a4ULFEM6LWrGygQDyzmk.ToolTip"));
            this.controlCharButton.UseVisualStyleBackColor = true;
            this.controlCharButton.Click += new System.EventHandler(this.OnControlCharButtonClick);
            // 
            // asciiControlCheckBox
            // 
            resources.ApplyResources(this.asciiControlCheckBox, "cb2cRNKGB9GPMisHdpOv");
            this.asciiControlCheckBox.Checked = true;
            this.asciiControlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.asciiControlCheckBox.Name = "cb2cRNKGB9GPMisHdpOv";
            this.toolTip.SetToolTip(this.asciiControlCheckBox, resources.GetString("cb2cRNKGB9GPMisHdpOv.ToolTip"));
            this.asciiControlCheckBox.UseVisualStyleBackColor = true;
            // 
            // escapeCheckBox
            // 
            resources.ApplyResources(this.escapeCheckBox, "a8vpIHkKsC7PpVuqeGY5");
            this.escapeCheckBox.Name = "a8vpIHkKsC7PpVuqeGY5";
            this.toolTip.SetToolTip(this.escapeCheckBox, resources.GetString("a8vpIHkKsC7PpVuqeGY5.ToolTip"));
            this.escapeCheckBox.UseVisualStyleBackColor = true;
            // 
            // hexCheckBox
            // 
            resources.ApplyResources(this.hexCheckBox, "jRnpWpYgIQqHnhGIOkq7");
            this.hexCheckBox.Name = "jRnpWpYgIQqHnhGIOkq7";
            this.toolTip.SetToolTip(this.hexCheckBox, resources.GetString("jRnpWpYgIQqHnhGIOkq7.ToolTip"));
            this.hexCheckBox.UseVisualStyleBackColor = true;
            // 
            // keepCheckBox
            // 
            resources.ApplyResources(this.keepCheckBox, "PM8pDwDfyCYfXuttHVSR");
            this.keepCheckBox.Checked = true;
            this.keepCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.keepCheckBox.Name = "PM8pDwDfyCYfXuttHVSR";
            this.toolTip.SetToolTip(this.keepCheckBox, resources.GetString("PM8pDwDfyCYfXuttHVSR.ToolTip"));
            this.keepCheckBox.UseVisualStyleBackColor = true;
            // 
            // delimiterGroupBox
            // 
            resources.ApplyResources(this.delimiterGroupBox, "oOZFIGoazpUhHNGgiFtY");
            this.delimiterGroupBox.Controls.Add(this.startCharLabel);
            this.delimiterGroupBox.Controls.Add(this.startCharTextBox);
            this.delimiterGroupBox.Controls.Add(this.endCharLabel);
            this.delimiterGroupBox.Controls.Add(this.endCharTextBox);
            this.delimiterGroupBox.Controls.Add(this.startCharHintLabel);
            this.delimiterGroupBox.Controls.Add(this.endCharHintLabel);
            this.delimiterGroupBox.Name = "oOZFIGoazpUhHNGgiFtY";
            this.delimiterGroupBox.TabStop = false;
            this.toolTip.SetToolTip(this.delimiterGroupBox, resources.GetString("oOZFIGoazpUhHNGgiFtY.ToolTip"));
            // 
            // startCharLabel
            // 
            resources.ApplyResources(this.startCharLabel, "JCuoxBqeveI3wDOUODP4");
            this.startCharLabel.Name = "JCuoxBqeveI3wDOUODP4";
            this.toolTip.SetToolTip(this.startCharLabel, resources.GetString("JCuoxBqeveI3wDOUODP4.ToolTip"));
            // 
            // startCharTextBox
            // 
            resources.ApplyResources(this.startCharTextBox, "tL8AXoX6u1X27E9NhUuR");
            this.startCharTextBox.Name = "tL8AXoX6u1X27E9NhUuR";
            this.toolTip.SetToolTip(this.startCharTextBox, resources.GetString("tL8AXoX6u1X27E9NhUuR.ToolTip"));
            this.startCharTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnStartCharKeyPress);
            // 
            // endCharLabel
            // 
            resources.ApplyResources(this.endCharLabel, "aOmp1KmAdXeadEj4NTZe");
            this.endCharLabel.Name = "aOmp1KmAdXeadEj4NTZe";
            this.toolTip.SetToolTip(this.endCharLabel, resources.GetString("aOmp1KmAdXeadEj4NTZe.ToolTip"));
            // 
            // endCharTextBox
            // 
            resources.ApplyResources(this.endCharTextBox, "QxucBHRrJCHM5DE7mZCe");
            this.endCharTextBox.Name = "QxucBHRrJCHM5DE7mZCe";
            this.toolTip.SetToolTip(this.endCharTextBox, resources.GetString("QxucBHRrJCHM5DE7mZCe.ToolTip"));
            this.endCharTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnEndCharKeyPress);
            // 
            // startCharHintLabel
            // 
            resources.ApplyResources(this.startCharHintLabel, "dBOpBhYyyCiF9EuWtkeI");
            this.startCharHintLabel.Name = "dBOpBhYyyCiF9EuWtkeI";
            this.toolTip.SetToolTip(this.startCharHintLabel, resources.GetString("dBOpBhYyyCiF9EuWtkeI.ToolTip"));
            // 
            // endCharHintLabel
            // 
            resources.ApplyResources(this.endCharHintLabel, "knZKANF0rOA6SCEEUBdj");
            this.endCharHintLabel.Name = "knZKANF0rOA6SCEEUBdj";
            this.toolTip.SetToolTip(this.endCharHintLabel, resources.GetString("knZKANF0rOA6SCEEUBdj.ToolTip"));
            // 
            // TextPropertyForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.GroupFontName.ResumeLayout(false);
            this.GroupFontName.PerformLayout();
            this.TextInsertGroup.ResumeLayout(false);
            this.TextInsertGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayOffsetNumeric)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.backgroundGroupBox.ResumeLayout(false);
            this.backgroundGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repeatNumeric)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.limitNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineGapNumeric)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.codeGroupBox.ResumeLayout(false);
            this.codeGroupBox.PerformLayout();
            this.controlCharGroupBox.ResumeLayout(false);
            this.controlCharGroupBox.PerformLayout();
            this.delimiterGroupBox.ResumeLayout(false);
            this.delimiterGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
