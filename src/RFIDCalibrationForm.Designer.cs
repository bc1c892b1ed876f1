#pragma warning disable 1591

namespace LannoVel
{
    public partial class RFIDCalibrationForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Stops InitializeComponent from being inlined, so it stays a separate method on the call
        /// stack.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RFIDCalibrationForm));
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.calibrationTab = new System.Windows.Forms.TabPage();
            this.grpConfigurazioneReader = new System.Windows.Forms.GroupBox();
            this.autoCutCheckBox = new System.Windows.Forms.CheckBox();
            this.mediaTypeCombo = new System.Windows.Forms.ComboBox();
            this.comLabel = new System.Windows.Forms.Label();
            this.baudComboBox = new System.Windows.Forms.ComboBox();
            this.parityComboBox = new System.Windows.Forms.ComboBox();
            this.serialSettingsLabel = new System.Windows.Forms.Label();
            this.calibrateButton = new System.Windows.Forms.Button();
            this.offsetLabel = new System.Windows.Forms.Label();
            this.calibrateButton2 = new System.Windows.Forms.Button();
            this.ModeUpDown = new System.Windows.Forms.NumericUpDown();
            this.offsetUnitLabel = new System.Windows.Forms.Label();
            this.PositionYUpDown = new System.Windows.Forms.NumericUpDown();
            this.gapLabel = new System.Windows.Forms.Label();
            this.PositionXUpDown = new System.Windows.Forms.NumericUpDown();
            this.applyButton2 = new System.Windows.Forms.Button();
            this.lengthLabel = new System.Windows.Forms.Label();
            this.speedLabel = new System.Windows.Forms.Label();
            this.dpiLabel = new System.Windows.Forms.Label();
            this.widthLabel = new System.Windows.Forms.Label();
            this.heightLabel = new System.Windows.Forms.Label();
            this.sensorLabel = new System.Windows.Forms.Label();
            this.unitLabel = new System.Windows.Forms.Label();
            this.printerTab = new System.Windows.Forms.TabPage();
            this.printerGroup = new System.Windows.Forms.GroupBox();
            this.backupPrinterCombo = new System.Windows.Forms.ComboBox();
            this.printerNameLabel = new System.Windows.Forms.Label();
            this.driverLabel = new System.Windows.Forms.Label();
            this.calibrationModeCombo = new System.Windows.Forms.ComboBox();
            this.driverComboBox = new System.Windows.Forms.ComboBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.portLabel = new System.Windows.Forms.Label();
            this.testPrintButton = new System.Windows.Forms.Button();
            this.portInfoLabel = new System.Windows.Forms.Label();
            this.modelLabel = new System.Windows.Forms.Label();
            this.connectLabel = new System.Windows.Forms.Label();
            this.hostLabel = new System.Windows.Forms.Label();
            this.serialLabel = new System.Windows.Forms.Label();
            this.rfidTab = new System.Windows.Forms.TabPage();
            this.loadFileButton = new System.Windows.Forms.Button();
            this.footerLabel = new System.Windows.Forms.Label();
            this.labelTextBox = new System.Windows.Forms.TextBox();
            this.readTagButton = new System.Windows.Forms.Button();
            this.writeTagButton = new System.Windows.Forms.Button();
            this.tagLabel = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.actionsGroup = new System.Windows.Forms.GroupBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.autoCutLabel = new System.Windows.Forms.Label();
            this.clearButton = new System.Windows.Forms.Button();
            this.previewLabel = new System.Windows.Forms.Label();
            this.browseButton = new System.Windows.Forms.Button();
            this.labelPreviewBox = new System.Windows.Forms.PictureBox();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.ipLabel = new System.Windows.Forms.Label();
            this.copiesTextBox = new System.Windows.Forms.TextBox();
            this.portNameLabel = new System.Windows.Forms.Label();
            this.connectButton2 = new System.Windows.Forms.Button();
            this.outputTextBox = new System.Windows.Forms.TextBox();
            this.hostNameLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.noteLabel = new System.Windows.Forms.Label();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.countLabel = new System.Windows.Forms.Label();
            this.tagCountLabel = new System.Windows.Forms.Label();
            this.signalLabel = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.connectButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openDialog = new System.Windows.Forms.OpenFileDialog();
            this.mainTabs.SuspendLayout();
            this.calibrationTab.SuspendLayout();
            this.grpConfigurazioneReader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionXUpDown)).BeginInit();
            this.printerTab.SuspendLayout();
            this.printerGroup.SuspendLayout();
            this.rfidTab.SuspendLayout();
            this.actionsGroup.SuspendLayout();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPreviewBox)).BeginInit();
            this.statusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTabs
            // 
            resources.ApplyResources(this.mainTabs, "tabControl1");
            this.mainTabs.Controls.Add(this.calibrationTab);
            this.mainTabs.Controls.Add(this.printerTab);
            this.mainTabs.Controls.Add(this.rfidTab);
            this.mainTabs.Name = "tabControl1";
            this.mainTabs.SelectedIndex = 0;
            // 
            // calibrationTab
            // 
            resources.ApplyResources(this.calibrationTab, "tabPage1");
            this.calibrationTab.Controls.Add(this.grpConfigurazioneReader);
            this.calibrationTab.Name = "tabPage1";
            this.calibrationTab.UseVisualStyleBackColor = true;
            // 
            // grpConfigurazioneReader
            // 
            resources.ApplyResources(this.grpConfigurazioneReader, "grpConfigurazioneReader");
            this.grpConfigurazioneReader.Controls.Add(this.autoCutCheckBox);
            this.grpConfigurazioneReader.Controls.Add(this.mediaTypeCombo);
            this.grpConfigurazioneReader.Controls.Add(this.comLabel);
            this.grpConfigurazioneReader.Controls.Add(this.baudComboBox);
            this.grpConfigurazioneReader.Controls.Add(this.parityComboBox);
            this.grpConfigurazioneReader.Controls.Add(this.serialSettingsLabel);
            this.grpConfigurazioneReader.Controls.Add(this.calibrateButton);
            this.grpConfigurazioneReader.Controls.Add(this.offsetLabel);
            this.grpConfigurazioneReader.Controls.Add(this.calibrateButton2);
            this.grpConfigurazioneReader.Controls.Add(this.ModeUpDown);
            this.grpConfigurazioneReader.Controls.Add(this.offsetUnitLabel);
            this.grpConfigurazioneReader.Controls.Add(this.PositionYUpDown);
            this.grpConfigurazioneReader.Controls.Add(this.gapLabel);
            this.grpConfigurazioneReader.Controls.Add(this.PositionXUpDown);
            this.grpConfigurazioneReader.Controls.Add(this.applyButton2);
            this.grpConfigurazioneReader.Controls.Add(this.lengthLabel);
            this.grpConfigurazioneReader.Controls.Add(this.speedLabel);
            this.grpConfigurazioneReader.Controls.Add(this.dpiLabel);
            this.grpConfigurazioneReader.Controls.Add(this.widthLabel);
            this.grpConfigurazioneReader.Controls.Add(this.heightLabel);
            this.grpConfigurazioneReader.Controls.Add(this.sensorLabel);
            this.grpConfigurazioneReader.Controls.Add(this.unitLabel);
            this.grpConfigurazioneReader.Name = "grpConfigurazioneReader";
            this.grpConfigurazioneReader.TabStop = false;
            // 
            // autoCutCheckBox
            // 
            resources.ApplyResources(this.autoCutCheckBox, "checkBox_EnableRFID");
            this.autoCutCheckBox.Name = "checkBox_EnableRFID";
            this.autoCutCheckBox.UseVisualStyleBackColor = true;
            // 
            // mediaTypeCombo
            // 
            resources.ApplyResources(this.mediaTypeCombo, "cmbUARTNumBits");
            this.mediaTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mediaTypeCombo.FormattingEnabled = true;
            this.mediaTypeCombo.Items.AddRange(new object[] {
            resources.GetString("cmbUARTNumBits.Items"),
            resources.GetString("cmbUARTNumBits.Items1"),
            resources.GetString("cmbUARTNumBits.Items2"),
            resources.GetString("cmbUARTNumBits.Items3"),
            resources.GetString("cmbUARTNumBits.Items4"),
            resources.GetString("cmbUARTNumBits.Items5"),
            resources.GetString("cmbUARTNumBits.Items6"),
            resources.GetString("cmbUARTNumBits.Items7"),
            resources.GetString("cmbUARTNumBits.Items8"),
            resources.GetString("cmbUARTNumBits.Items9")});
            this.mediaTypeCombo.Name = "cmbUARTNumBits";
            // 
            // comLabel
            // 
            resources.ApplyResources(this.comLabel, "labelSerialComStopBits");
            this.comLabel.Name = "labelSerialComStopBits";
            // 
            // baudComboBox
            // 
            resources.ApplyResources(this.baudComboBox, "cmbUARTStopBits");
            this.baudComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudComboBox.FormattingEnabled = true;
            this.baudComboBox.Name = "cmbUARTStopBits";
            this.baudComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPrinterSelectionChanged);
            // 
            // parityComboBox
            // 
            resources.ApplyResources(this.parityComboBox, "cmbUARTBaudrate");
            this.parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityComboBox.FormattingEnabled = true;
            this.parityComboBox.Items.AddRange(new object[] {
            resources.GetString("cmbUARTBaudrate.Items"),
            resources.GetString("cmbUARTBaudrate.Items1")});
            this.parityComboBox.Name = "cmbUARTBaudrate";
            // 
            // serialSettingsLabel
            // 
            resources.ApplyResources(this.serialSettingsLabel, "labelSerialComBaudRate");
            this.serialSettingsLabel.Name = "labelSerialComBaudRate";
            // 
            // calibrateButton
            // 
            resources.ApplyResources(this.calibrateButton, "rSApplyUARTSettingsButton");
            this.calibrateButton.Name = "rSApplyUARTSettingsButton";
            this.calibrateButton.UseVisualStyleBackColor = true;
            this.calibrateButton.Click += new System.EventHandler(this.TestPrintClick);
            // 
            // offsetLabel
            // 
            resources.ApplyResources(this.offsetLabel, "labelSerialComNumBits");
            this.offsetLabel.Name = "labelSerialComNumBits";
            // 
            // calibrateButton2
            // 
            resources.ApplyResources(this.calibrateButton2, "rSPortButton");
            this.calibrateButton2.Name = "rSPortButton";
            this.calibrateButton2.UseVisualStyleBackColor = true;
            this.calibrateButton2.Click += new System.EventHandler(this.CalibrateClick);
            // 
            // ModeUpDown
            // 
            resources.ApplyResources(this.ModeUpDown, "rsPortCombo");
            this.ModeUpDown.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.ModeUpDown.Name = "rsPortCombo";
            this.ModeUpDown.ValueChanged += new System.EventHandler(this.LoadPositionFromSettings);
            // 
            // offsetUnitLabel
            // 
            resources.ApplyResources(this.offsetUnitLabel, "labelSerialComPort");
            this.offsetUnitLabel.Name = "labelSerialComPort";
            // 
            // PositionYUpDown
            // 
            resources.ApplyResources(this.PositionYUpDown, "rsBaudCombo");
            this.PositionYUpDown.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.PositionYUpDown.Name = "rsBaudCombo";
            // 
            // gapLabel
            // 
            resources.ApplyResources(this.gapLabel, "labelSerialComParity");
            this.gapLabel.Name = "labelSerialComParity";
            // 
            // PositionXUpDown
            // 
            resources.ApplyResources(this.PositionXUpDown, "PositionXUpDown");
            this.PositionXUpDown.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.PositionXUpDown.Name = "PositionXUpDown";
            // 
            // applyButton2
            // 
            resources.ApplyResources(this.applyButton2, "applyButton2");
            this.applyButton2.Name = "applyButton2";
            this.applyButton2.UseVisualStyleBackColor = true;
            this.applyButton2.Click += new System.EventHandler(this.UpdateControlsEnabled);
            // 
            // lengthLabel
            // 
            resources.ApplyResources(this.lengthLabel, "labelSerialComBaudRate1");
            this.lengthLabel.Name = "labelSerialComBaudRate1";
            // 
            // speedLabel
            // 
            resources.ApplyResources(this.speedLabel, "labelSerialComBaudRate2");
            this.speedLabel.Name = "labelSerialComBaudRate2";
            // 
            // dpiLabel
            // 
            resources.ApplyResources(this.dpiLabel, "labelSerialComBaudRate3");
            this.dpiLabel.Name = "labelSerialComBaudRate3";
            // 
            // widthLabel
            // 
            resources.ApplyResources(this.widthLabel, "labelSerialComBaudRate4");
            this.widthLabel.Name = "labelSerialComBaudRate4";
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, "labelSerialComBaudRate5");
            this.heightLabel.Name = "labelSerialComBaudRate5";
            // 
            // sensorLabel
            // 
            resources.ApplyResources(this.sensorLabel, "labelSerialComBaudRate6");
            this.sensorLabel.Name = "labelSerialComBaudRate6";
            // 
            // unitLabel
            // 
            resources.ApplyResources(this.unitLabel, "unitLabel");
            this.unitLabel.Name = "unitLabel";
            // 
            // printerTab
            // 
            resources.ApplyResources(this.printerTab, "tabPage2");
            this.printerTab.Controls.Add(this.printerGroup);
            this.printerTab.Name = "tabPage2";
            this.printerTab.UseVisualStyleBackColor = true;
            // 
            // printerGroup
            // 
            resources.ApplyResources(this.printerGroup, "groupBox3");
            this.printerGroup.Controls.Add(this.backupPrinterCombo);
            this.printerGroup.Controls.Add(this.printerNameLabel);
            this.printerGroup.Controls.Add(this.driverLabel);
            this.printerGroup.Controls.Add(this.calibrationModeCombo);
            this.printerGroup.Controls.Add(this.driverComboBox);
            this.printerGroup.Controls.Add(this.applyButton);
            this.printerGroup.Controls.Add(this.portLabel);
            this.printerGroup.Controls.Add(this.testPrintButton);
            this.printerGroup.Controls.Add(this.portInfoLabel);
            this.printerGroup.Controls.Add(this.modelLabel);
            this.printerGroup.Controls.Add(this.connectLabel);
            this.printerGroup.Controls.Add(this.hostLabel);
            this.printerGroup.Controls.Add(this.serialLabel);
            this.printerGroup.Name = "groupBox3";
            this.printerGroup.TabStop = false;
            // 
            // backupPrinterCombo
            // 
            resources.ApplyResources(this.backupPrinterCombo, "cmbRFMaxPowerValue");
            this.backupPrinterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.backupPrinterCombo.FormattingEnabled = true;
            this.backupPrinterCombo.Name = "cmbRFMaxPowerValue";
            this.backupPrinterCombo.SelectedIndexChanged += new System.EventHandler(this.OnPrinterIndexChanged);
            // 
            // printerNameLabel
            // 
            resources.ApplyResources(this.printerNameLabel, "comboBoxRFIDRegion");
            this.printerNameLabel.Name = "comboBoxRFIDRegion";
            // 
            // driverLabel
            // 
            resources.ApplyResources(this.driverLabel, "label2");
            this.driverLabel.Name = "label2";
            // 
            // calibrationModeCombo
            // 
            resources.ApplyResources(this.calibrationModeCombo, "cmbRFReadSession");
            this.calibrationModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calibrationModeCombo.FormattingEnabled = true;
            this.calibrationModeCombo.Items.AddRange(new object[] {
            resources.GetString("cmbRFReadSession.Items"),
            resources.GetString("cmbRFReadSession.Items1"),
            resources.GetString("cmbRFReadSession.Items2"),
            resources.GetString("cmbRFReadSession.Items3")});
            this.calibrationModeCombo.Name = "cmbRFReadSession";
            // 
            // driverComboBox
            // 
            resources.ApplyResources(this.driverComboBox, "cmbLinkProfile");
            this.driverComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.driverComboBox.FormattingEnabled = true;
            this.driverComboBox.Items.AddRange(new object[] {
            resources.GetString("cmbLinkProfile.Items"),
            resources.GetString("cmbLinkProfile.Items1"),
            resources.GetString("cmbLinkProfile.Items2"),
            resources.GetString("cmbLinkProfile.Items3")});
            this.driverComboBox.Name = "cmbLinkProfile";
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "button2");
            this.applyButton.Name = "button2";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.ApplyClick);
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "label1");
            this.portLabel.Name = "label1";
            // 
            // testPrintButton
            // 
            resources.ApplyResources(this.testPrintButton, "testPrintButton");
            this.testPrintButton.Name = "testPrintButton";
            this.testPrintButton.UseVisualStyleBackColor = true;
            this.testPrintButton.Click += new System.EventHandler(this.UpdateButtonStates);
            // 
            // portInfoLabel
            // 
            resources.ApplyResources(this.portInfoLabel, "portInfoLabel");
            this.portInfoLabel.Name = "portInfoLabel";
            // 
            // modelLabel
            // 
            resources.ApplyResources(this.modelLabel, "modelLabel");
            this.modelLabel.Name = "modelLabel";
            // 
            // connectLabel
            // 
            resources.ApplyResources(this.connectLabel, "connectLabel");
            this.connectLabel.Name = "connectLabel";
            // 
            // hostLabel
            // 
            resources.ApplyResources(this.hostLabel, "hostLabel");
            this.hostLabel.Name = "hostLabel";
            // 
            // serialLabel
            // 
            resources.ApplyResources(this.serialLabel, "serialLabel");
            this.serialLabel.Name = "serialLabel";
            // 
            // rfidTab
            // 
            resources.ApplyResources(this.rfidTab, "tabPage3");
            this.rfidTab.Controls.Add(this.loadFileButton);
            this.rfidTab.Controls.Add(this.footerLabel);
            this.rfidTab.Controls.Add(this.labelTextBox);
            this.rfidTab.Controls.Add(this.readTagButton);
            this.rfidTab.Controls.Add(this.writeTagButton);
            this.rfidTab.Controls.Add(this.tagLabel);
            this.rfidTab.Name = "tabPage3";
            this.rfidTab.UseVisualStyleBackColor = true;
            // 
            // loadFileButton
            // 
            resources.ApplyResources(this.loadFileButton, "btnIVSourceChange");
            this.loadFileButton.Name = "btnIVSourceChange";
            this.loadFileButton.UseVisualStyleBackColor = true;
            this.loadFileButton.Click += new System.EventHandler(this.LoadAndSendFile);
            // 
            // footerLabel
            // 
            resources.ApplyResources(this.footerLabel, "labelSourceImage");
            this.footerLabel.ForeColor = System.Drawing.Color.Blue;
            this.footerLabel.Name = "labelSourceImage";
            // 
            // labelTextBox
            // 
            resources.ApplyResources(this.labelTextBox, "buttonSourceImage");
            this.labelTextBox.Name = "buttonSourceImage";
            // 
            // readTagButton
            // 
            resources.ApplyResources(this.readTagButton, "btnROIVChange");
            this.readTagButton.Name = "btnROIVChange";
            this.readTagButton.UseVisualStyleBackColor = true;
            this.readTagButton.Click += new System.EventHandler(this.SendCalibrationCommand);
            // 
            // writeTagButton
            // 
            resources.ApplyResources(this.writeTagButton, "btnDeleteROIV");
            this.writeTagButton.Name = "btnDeleteROIV";
            this.writeTagButton.UseVisualStyleBackColor = true;
            this.writeTagButton.Click += new System.EventHandler(this.PrintTextLabel);
            // 
            // tagLabel
            // 
            resources.ApplyResources(this.tagLabel, "label6");
            this.tagLabel.Name = "label6";
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "buttonReadRFIDTag");
            this.resetButton.Name = "buttonReadRFIDTag";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.OnResetClick);
            // 
            // actionsGroup
            // 
            resources.ApplyResources(this.actionsGroup, "groupBox2");
            this.actionsGroup.Controls.Add(this.previewPanel);
            this.actionsGroup.Controls.Add(this.statusPanel);
            this.actionsGroup.Name = "groupBox2";
            this.actionsGroup.TabStop = false;
            // 
            // previewPanel
            // 
            resources.ApplyResources(this.previewPanel, "panel1");
            this.previewPanel.Controls.Add(this.autoCutLabel);
            this.previewPanel.Controls.Add(this.clearButton);
            this.previewPanel.Controls.Add(this.previewLabel);
            this.previewPanel.Controls.Add(this.browseButton);
            this.previewPanel.Controls.Add(this.labelPreviewBox);
            this.previewPanel.Name = "panel1";
            // 
            // autoCutLabel
            // 
            resources.ApplyResources(this.autoCutLabel, "label3");
            this.autoCutLabel.Name = "label3";
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "buttonSelectROIV");
            this.clearButton.Name = "buttonSelectROIV";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.SaveTextToFile);
            // 
            // previewLabel
            // 
            resources.ApplyResources(this.previewLabel, "labelROIV");
            this.previewLabel.Name = "labelROIV";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "buttonSelectIV");
            this.browseButton.Name = "buttonSelectIV";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.SaveCalibrationImage);
            // 
            // labelPreviewBox
            // 
            resources.ApplyResources(this.labelPreviewBox, "pictureIVBox");
            this.labelPreviewBox.BackColor = System.Drawing.Color.LightSteelBlue;
            this.labelPreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPreviewBox.Name = "pictureIVBox";
            this.labelPreviewBox.TabStop = false;
            this.labelPreviewBox.Click += new System.EventHandler(this.OpenCalibrationPreview);
            // 
            // statusPanel
            // 
            resources.ApplyResources(this.statusPanel, "panel2");
            this.statusPanel.Controls.Add(this.cancelButton);
            this.statusPanel.Controls.Add(this.ipLabel);
            this.statusPanel.Controls.Add(this.copiesTextBox);
            this.statusPanel.Controls.Add(this.portNameLabel);
            this.statusPanel.Controls.Add(this.connectButton2);
            this.statusPanel.Controls.Add(this.outputTextBox);
            this.statusPanel.Controls.Add(this.hostNameLabel);
            this.statusPanel.Controls.Add(this.messageLabel);
            this.statusPanel.Controls.Add(this.noteLabel);
            this.statusPanel.Controls.Add(this.previewPictureBox);
            this.statusPanel.Controls.Add(this.statusLabel);
            this.statusPanel.Controls.Add(this.countLabel);
            this.statusPanel.Controls.Add(this.tagCountLabel);
            this.statusPanel.Controls.Add(this.signalLabel);
            this.statusPanel.Controls.Add(this.errorLabel);
            this.statusPanel.Name = "panel2";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "btnApplyAR");
            this.cancelButton.Name = "btnApplyAR";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnPrintClicked);
            // 
            // ipLabel
            // 
            resources.ApplyResources(this.ipLabel, "label7");
            this.ipLabel.Name = "label7";
            // 
            // copiesTextBox
            // 
            resources.ApplyResources(this.copiesTextBox, "txtArgument");
            this.copiesTextBox.Name = "txtArgument";
            // 
            // portNameLabel
            // 
            resources.ApplyResources(this.portNameLabel, "label5");
            this.portNameLabel.Name = "label5";
            // 
            // connectButton2
            // 
            resources.ApplyResources(this.connectButton2, "btnRFIDFindARDialog");
            this.connectButton2.Name = "btnRFIDFindARDialog";
            this.connectButton2.UseVisualStyleBackColor = true;
            this.connectButton2.Click += new System.EventHandler(this.SaveClick);
            // 
            // outputTextBox
            // 
            resources.ApplyResources(this.outputTextBox, "txtFIN");
            this.outputTextBox.Name = "txtFIN";
            this.outputTextBox.ReadOnly = true;
            // 
            // hostNameLabel
            // 
            resources.ApplyResources(this.hostNameLabel, "label9");
            this.hostNameLabel.Name = "label9";
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "label8");
            this.messageLabel.Name = "label8";
            // 
            // noteLabel
            // 
            resources.ApplyResources(this.noteLabel, "noteLabel");
            this.noteLabel.Name = "noteLabel";
            // 
            // previewPictureBox
            // 
            resources.ApplyResources(this.previewPictureBox, "pictureBox1");
            this.previewPictureBox.BackColor = System.Drawing.Color.White;
            this.previewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPictureBox.Name = "pictureBox1";
            this.previewPictureBox.TabStop = false;
            this.previewPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PreviewLevelOnMouseMove);
            this.previewPictureBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnPreviewMouseDown);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "label15");
            this.statusLabel.Name = "label15";
            // 
            // countLabel
            // 
            resources.ApplyResources(this.countLabel, "label14");
            this.countLabel.Name = "label14";
            // 
            // tagCountLabel
            // 
            resources.ApplyResources(this.tagCountLabel, "label13");
            this.tagCountLabel.Name = "label13";
            // 
            // signalLabel
            // 
            resources.ApplyResources(this.signalLabel, "label10");
            this.signalLabel.Name = "label10";
            // 
            // errorLabel
            // 
            resources.ApplyResources(this.errorLabel, "labelCamera");
            this.errorLabel.BackColor = System.Drawing.Color.Transparent;
            this.errorLabel.ForeColor = System.Drawing.Color.Blue;
            this.errorLabel.Name = "labelCamera";
            // 
            // connectButton
            // 
            resources.ApplyResources(this.connectButton, "connectButton");
            this.connectButton.Name = "connectButton";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new System.EventHandler(this.OnPrintClick);
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog1");
            // 
            // openDialog
            // 
            this.openDialog.FileName = "openFileDialog1.FileName";
            resources.ApplyResources(this.openDialog, "openFileDialog1");
            // 
            // RFIDCalibrationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.actionsGroup);
            this.Controls.Add(this.connectButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "RFIDCalibrationForm";
            this.Load += new System.EventHandler(this.FitToScreen);
            this.mainTabs.ResumeLayout(false);
            this.calibrationTab.ResumeLayout(false);
            this.grpConfigurazioneReader.ResumeLayout(false);
            this.grpConfigurazioneReader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionXUpDown)).EndInit();
            this.printerTab.ResumeLayout(false);
            this.printerGroup.ResumeLayout(false);
            this.printerGroup.PerformLayout();
            this.rfidTab.ResumeLayout(false);
            this.rfidTab.PerformLayout();
            this.actionsGroup.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            this.previewPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPreviewBox)).EndInit();
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Each control's Name and resource key are the strings in InitializeComponent, not the
        /// field names. Renaming a field leaves its .resx entries as they are. Changing a key means
        /// editing the .resx to match.
        /// </summary>
        private System.Windows.Forms.TabControl mainTabs;
        private System.Windows.Forms.TabPage calibrationTab;
        private System.Windows.Forms.GroupBox grpConfigurazioneReader;
        private System.Windows.Forms.CheckBox autoCutCheckBox;
        private System.Windows.Forms.ComboBox mediaTypeCombo;
        private System.Windows.Forms.Label comLabel;
        private System.Windows.Forms.ComboBox baudComboBox;
        private System.Windows.Forms.ComboBox parityComboBox;
        private System.Windows.Forms.Label serialSettingsLabel;
        /// <summary>
        /// Click handlers are bound in InitializeComponent and do not follow the field names. This
        /// button runs TestPrintClick, and testPrintButton runs UpdateButtonStates.
        /// </summary>
        private System.Windows.Forms.Button calibrateButton;
        private System.Windows.Forms.Label offsetLabel;
        private System.Windows.Forms.Button calibrateButton2;
        /// <summary>
        /// Public, so code outside the form can read or set it. Its range is 0 to 2. Every value
        /// change runs LoadPositionFromSettings, including changes made from code.
        /// </summary>
        public System.Windows.Forms.NumericUpDown ModeUpDown;
        private System.Windows.Forms.Label offsetUnitLabel;
        /// <summary>
        /// Range 0 to 33, the same as PositionXUpDown. Values outside it are clamped by the
        /// control.
        /// </summary>
        public System.Windows.Forms.NumericUpDown PositionYUpDown;
        private System.Windows.Forms.Label gapLabel;
        public System.Windows.Forms.NumericUpDown PositionXUpDown;
        private System.Windows.Forms.Button applyButton2;
        private System.Windows.Forms.Label lengthLabel;
        private System.Windows.Forms.Label speedLabel;
        private System.Windows.Forms.Label dpiLabel;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.Label sensorLabel;
        private System.Windows.Forms.Label unitLabel;
        private System.Windows.Forms.TabPage printerTab;
        private System.Windows.Forms.GroupBox printerGroup;
        private System.Windows.Forms.ComboBox backupPrinterCombo;
        private System.Windows.Forms.Label printerNameLabel;
        private System.Windows.Forms.Label driverLabel;
        private System.Windows.Forms.ComboBox calibrationModeCombo;
        private System.Windows.Forms.ComboBox driverComboBox;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.Button testPrintButton;
        private System.Windows.Forms.Label portInfoLabel;
        private System.Windows.Forms.Label modelLabel;
        private System.Windows.Forms.Label connectLabel;
        private System.Windows.Forms.Label hostLabel;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.TabPage rfidTab;
        private System.Windows.Forms.Button loadFileButton;
        private System.Windows.Forms.Label footerLabel;
        private System.Windows.Forms.TextBox labelTextBox;
        private System.Windows.Forms.Button readTagButton;
        private System.Windows.Forms.Button writeTagButton;
        private System.Windows.Forms.Label tagLabel;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.GroupBox actionsGroup;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.Label autoCutLabel;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Label previewLabel;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.PictureBox labelPreviewBox;
        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label ipLabel;
        private System.Windows.Forms.TextBox copiesTextBox;
        private System.Windows.Forms.Label portNameLabel;
        private System.Windows.Forms.Button connectButton2;
        private System.Windows.Forms.TextBox outputTextBox;
        private System.Windows.Forms.Label hostNameLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label noteLabel;
        /// <summary>
        /// A double click raises MouseClick first, so PreviewLevelOnMouseMove runs before
        /// OnPreviewMouseDown.
        /// </summary>
        private System.Windows.Forms.PictureBox previewPictureBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.Label tagCountLabel;
        private System.Windows.Forms.Label signalLabel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openDialog;
    }
}
