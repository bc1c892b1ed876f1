using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


namespace LannoVel
{
    public partial class PrinterSettingAdvancedForm : Form
    {
        /// <summary>
        /// Each control's name is also its resource key; keep them matching.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSettingAdvancedForm));
            this.printerComboBox = new System.Windows.Forms.ComboBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.aboutLabel15 = new System.Windows.Forms.Label();
            this.aboutLabel16 = new System.Windows.Forms.Label();
            this.aboutLabel17 = new System.Windows.Forms.Label();
            this.aboutTextBox6 = new System.Windows.Forms.TextBox();
            this.aboutLabel18 = new System.Windows.Forms.Label();
            this.aboutButton6 = new System.Windows.Forms.Button();
            this.aboutLabel12 = new System.Windows.Forms.Label();
            this.aboutButton5 = new System.Windows.Forms.Button();
            this.densityComboBox = new System.Windows.Forms.ComboBox();
            this.aboutLabel13 = new System.Windows.Forms.Label();
            this.aboutLabel14 = new System.Windows.Forms.Label();
            this.aboutButton3 = new System.Windows.Forms.Button();
            this.aboutButton4 = new System.Windows.Forms.Button();
            this.aboutLabel8 = new System.Windows.Forms.Label();
            this.aboutLabel9 = new System.Windows.Forms.Label();
            this.aboutLabel10 = new System.Windows.Forms.Label();
            this.aboutTextBox5 = new System.Windows.Forms.TextBox();
            this.aboutLabel11 = new System.Windows.Forms.Label();
            this.aboutButton2 = new System.Windows.Forms.Button();
            this.advancedLabel31 = new System.Windows.Forms.Label();
            this.advancedLabel30 = new System.Windows.Forms.Label();
            this.mediaTypeCombo = new System.Windows.Forms.ComboBox();
            this.advancedLabel27 = new System.Windows.Forms.Label();
            this.advancedLabel28 = new System.Windows.Forms.Label();
            this.advancedLabel29 = new System.Windows.Forms.Label();
            this.advancedButton8 = new System.Windows.Forms.Button();
            this.advancedLabel20 = new System.Windows.Forms.Label();
            this.advancedLabel21 = new System.Windows.Forms.Label();
            this.advancedLabel22 = new System.Windows.Forms.Label();
            this.advancedTextBox6 = new System.Windows.Forms.TextBox();
            this.advancedLabel23 = new System.Windows.Forms.Label();
            this.advancedButton6 = new System.Windows.Forms.Button();
            this.advancedLabel24 = new System.Windows.Forms.Label();
            this.advancedLabel25 = new System.Windows.Forms.Label();
            this.advancedTextBox7 = new System.Windows.Forms.TextBox();
            this.advancedLabel26 = new System.Windows.Forms.Label();
            this.advancedButton7 = new System.Windows.Forms.Button();
            this.advancedLabel14 = new System.Windows.Forms.Label();
            this.advancedLabel17 = new System.Windows.Forms.Label();
            this.advancedLabel18 = new System.Windows.Forms.Label();
            this.advancedTextBox5 = new System.Windows.Forms.TextBox();
            this.advancedLabel19 = new System.Windows.Forms.Label();
            this.advancedButton5 = new System.Windows.Forms.Button();
            this.advancedLabel12 = new System.Windows.Forms.Label();
            this.advancedLabel13 = new System.Windows.Forms.Label();
            this.advancedLabel15 = new System.Windows.Forms.Label();
            this.advancedTextBox4 = new System.Windows.Forms.TextBox();
            this.advancedLabel16 = new System.Windows.Forms.Label();
            this.advancedButton4 = new System.Windows.Forms.Button();
            this.advancedLabel7 = new System.Windows.Forms.Label();
            this.advancedLabel8 = new System.Windows.Forms.Label();
            this.advancedLabel9 = new System.Windows.Forms.Label();
            this.advancedLabel10 = new System.Windows.Forms.Label();
            this.advancedTextBox3 = new System.Windows.Forms.TextBox();
            this.advancedLabel11 = new System.Windows.Forms.Label();
            this.advancedButton3 = new System.Windows.Forms.Button();
            this.advancedLabel2 = new System.Windows.Forms.Label();
            this.advancedLabel3 = new System.Windows.Forms.Label();
            this.advancedLabel4 = new System.Windows.Forms.Label();
            this.advancedLabel5 = new System.Windows.Forms.Label();
            this.advancedTextBox2 = new System.Windows.Forms.TextBox();
            this.advancedLabel6 = new System.Windows.Forms.Label();
            this.advancedButton2 = new System.Windows.Forms.Button();
            this.generalLabel1 = new System.Windows.Forms.Label();
            this.generalLabel2 = new System.Windows.Forms.Label();
            this.generalLabel3 = new System.Windows.Forms.Label();
            this.generalTextBox1 = new System.Windows.Forms.TextBox();
            this.generalLabel4 = new System.Windows.Forms.Label();
            this.generalButton1 = new System.Windows.Forms.Button();
            this.generalLabel5 = new System.Windows.Forms.Label();
            this.generalLabel6 = new System.Windows.Forms.Label();
            this.generalLabel7 = new System.Windows.Forms.Label();
            this.generalTextBox2 = new System.Windows.Forms.TextBox();
            this.generalLabel8 = new System.Windows.Forms.Label();
            this.generalLabel9 = new System.Windows.Forms.Label();
            this.generalLabel10 = new System.Windows.Forms.Label();
            this.generalButton2 = new System.Windows.Forms.Button();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.aboutLabel1 = new System.Windows.Forms.Label();
            this.aboutLabel2 = new System.Windows.Forms.Label();
            this.aboutButton1 = new System.Windows.Forms.Button();
            this.aboutGroupBox = new System.Windows.Forms.GroupBox();
            this.aboutLabel19 = new System.Windows.Forms.Label();
            this.aboutTextBox7 = new System.Windows.Forms.TextBox();
            this.aboutLabel3 = new System.Windows.Forms.Label();
            this.aboutTextBox1 = new System.Windows.Forms.TextBox();
            this.aboutLabel4 = new System.Windows.Forms.Label();
            this.aboutTextBox2 = new System.Windows.Forms.TextBox();
            this.aboutLabel5 = new System.Windows.Forms.Label();
            this.aboutTextBox3 = new System.Windows.Forms.TextBox();
            this.aboutLabel6 = new System.Windows.Forms.Label();
            this.aboutTextBox4 = new System.Windows.Forms.TextBox();
            this.aboutLabel7 = new System.Windows.Forms.Label();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.advancedButton1 = new System.Windows.Forms.Button();
            this.advancedTextBox1 = new System.Windows.Forms.TextBox();
            this.advancedLabel1 = new System.Windows.Forms.Label();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.settingsTabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.aboutGroupBox.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.SuspendLayout();
            // 
            // printerComboBox
            // 
            this.printerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.printerComboBox, StringTable.StringLookup.Get(96430));
            this.printerComboBox.Name = StringTable.StringLookup.Get(96430);
            this.printerComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplySelectedPrinter);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, StringTable.StringLookup.Get(41412));
            this.titleLabel.Name = StringTable.StringLookup.Get(41412);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, StringTable.StringLookup.Get(204238));
            this.statusLabel.ForeColor = System.Drawing.Color.Red;
            this.statusLabel.Name = StringTable.StringLookup.Get(204238);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, StringTable.StringLookup.Get(214738));
            this.closeButton.Name = StringTable.StringLookup.Get(214738);
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.SendLengthCommand);
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Controls.Add(this.tabPageGeneral);
            this.settingsTabControl.Controls.Add(this.tabPageAbout);
            this.settingsTabControl.Controls.Add(this.tabPageAdvanced);
            resources.ApplyResources(this.settingsTabControl, StringTable.StringLookup.Get(75446));
            this.settingsTabControl.Name = StringTable.StringLookup.Get(75446);
            this.settingsTabControl.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.aboutLabel15);
            this.tabPageGeneral.Controls.Add(this.aboutLabel16);
            this.tabPageGeneral.Controls.Add(this.aboutLabel17);
            this.tabPageGeneral.Controls.Add(this.aboutTextBox6);
            this.tabPageGeneral.Controls.Add(this.aboutLabel18);
            this.tabPageGeneral.Controls.Add(this.aboutButton6);
            this.tabPageGeneral.Controls.Add(this.aboutLabel12);
            this.tabPageGeneral.Controls.Add(this.aboutButton5);
            this.tabPageGeneral.Controls.Add(this.densityComboBox);
            this.tabPageGeneral.Controls.Add(this.aboutLabel13);
            this.tabPageGeneral.Controls.Add(this.aboutLabel14);
            this.tabPageGeneral.Controls.Add(this.aboutButton3);
            this.tabPageGeneral.Controls.Add(this.aboutButton4);
            this.tabPageGeneral.Controls.Add(this.aboutLabel8);
            this.tabPageGeneral.Controls.Add(this.aboutLabel9);
            this.tabPageGeneral.Controls.Add(this.aboutLabel10);
            this.tabPageGeneral.Controls.Add(this.aboutTextBox5);
            this.tabPageGeneral.Controls.Add(this.aboutLabel11);
            this.tabPageGeneral.Controls.Add(this.aboutButton2);
            this.tabPageGeneral.Controls.Add(this.advancedLabel31);
            this.tabPageGeneral.Controls.Add(this.advancedLabel30);
            this.tabPageGeneral.Controls.Add(this.mediaTypeCombo);
            this.tabPageGeneral.Controls.Add(this.advancedLabel27);
            this.tabPageGeneral.Controls.Add(this.advancedLabel28);
            this.tabPageGeneral.Controls.Add(this.advancedLabel29);
            this.tabPageGeneral.Controls.Add(this.advancedButton8);
            this.tabPageGeneral.Controls.Add(this.advancedLabel20);
            this.tabPageGeneral.Controls.Add(this.advancedLabel21);
            this.tabPageGeneral.Controls.Add(this.advancedLabel22);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox6);
            this.tabPageGeneral.Controls.Add(this.advancedLabel23);
            this.tabPageGeneral.Controls.Add(this.advancedButton6);
            this.tabPageGeneral.Controls.Add(this.advancedLabel24);
            this.tabPageGeneral.Controls.Add(this.advancedLabel25);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox7);
            this.tabPageGeneral.Controls.Add(this.advancedLabel26);
            this.tabPageGeneral.Controls.Add(this.advancedButton7);
            this.tabPageGeneral.Controls.Add(this.advancedLabel14);
            this.tabPageGeneral.Controls.Add(this.advancedLabel17);
            this.tabPageGeneral.Controls.Add(this.advancedLabel18);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox5);
            this.tabPageGeneral.Controls.Add(this.advancedLabel19);
            this.tabPageGeneral.Controls.Add(this.advancedButton5);
            this.tabPageGeneral.Controls.Add(this.advancedLabel12);
            this.tabPageGeneral.Controls.Add(this.advancedLabel13);
            this.tabPageGeneral.Controls.Add(this.advancedLabel15);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox4);
            this.tabPageGeneral.Controls.Add(this.advancedLabel16);
            this.tabPageGeneral.Controls.Add(this.advancedButton4);
            this.tabPageGeneral.Controls.Add(this.advancedLabel7);
            this.tabPageGeneral.Controls.Add(this.advancedLabel8);
            this.tabPageGeneral.Controls.Add(this.advancedLabel9);
            this.tabPageGeneral.Controls.Add(this.advancedLabel10);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox3);
            this.tabPageGeneral.Controls.Add(this.advancedLabel11);
            this.tabPageGeneral.Controls.Add(this.advancedButton3);
            this.tabPageGeneral.Controls.Add(this.advancedLabel2);
            this.tabPageGeneral.Controls.Add(this.advancedLabel3);
            this.tabPageGeneral.Controls.Add(this.advancedLabel4);
            this.tabPageGeneral.Controls.Add(this.advancedLabel5);
            this.tabPageGeneral.Controls.Add(this.advancedTextBox2);
            this.tabPageGeneral.Controls.Add(this.advancedLabel6);
            this.tabPageGeneral.Controls.Add(this.advancedButton2);
            this.tabPageGeneral.Controls.Add(this.generalLabel1);
            this.tabPageGeneral.Controls.Add(this.generalLabel2);
            this.tabPageGeneral.Controls.Add(this.generalLabel3);
            this.tabPageGeneral.Controls.Add(this.generalTextBox1);
            this.tabPageGeneral.Controls.Add(this.generalLabel4);
            this.tabPageGeneral.Controls.Add(this.generalButton1);
            this.tabPageGeneral.Controls.Add(this.generalLabel5);
            this.tabPageGeneral.Controls.Add(this.generalLabel6);
            this.tabPageGeneral.Controls.Add(this.generalLabel7);
            this.tabPageGeneral.Controls.Add(this.generalTextBox2);
            this.tabPageGeneral.Controls.Add(this.generalLabel8);
            this.tabPageGeneral.Controls.Add(this.generalLabel9);
            this.tabPageGeneral.Controls.Add(this.generalLabel10);
            this.tabPageGeneral.Controls.Add(this.generalButton2);
            this.tabPageGeneral.Controls.Add(this.closeButton);
            resources.ApplyResources(this.tabPageGeneral, StringTable.StringLookup.Get(75514));
            this.tabPageGeneral.Name = StringTable.StringLookup.Get(75514);
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // aboutLabel15
            // 
            resources.ApplyResources(this.aboutLabel15, StringTable.StringLookup.Get(214788));
            this.aboutLabel15.Name = StringTable.StringLookup.Get(214788);
            // 
            // aboutLabel16
            // 
            resources.ApplyResources(this.aboutLabel16, StringTable.StringLookup.Get(214806));
            this.aboutLabel16.Name = StringTable.StringLookup.Get(214806);
            // 
            // aboutLabel17
            // 
            resources.ApplyResources(this.aboutLabel17, StringTable.StringLookup.Get(214824));
            this.aboutLabel17.ForeColor = System.Drawing.Color.Blue;
            this.aboutLabel17.Name = StringTable.StringLookup.Get(214824);
            // 
            // aboutTextBox6
            // 
            resources.ApplyResources(this.aboutTextBox6, StringTable.StringLookup.Get(214842));
            this.aboutTextBox6.Name = StringTable.StringLookup.Get(214842);
            // 
            // aboutLabel18
            // 
            resources.ApplyResources(this.aboutLabel18, StringTable.StringLookup.Get(214894));
            this.aboutLabel18.Name = StringTable.StringLookup.Get(214894);
            // 
            // aboutButton6
            // 
            resources.ApplyResources(this.aboutButton6, StringTable.StringLookup.Get(214912));
            this.aboutButton6.Name = StringTable.StringLookup.Get(214912);
            this.aboutButton6.UseVisualStyleBackColor = true;
            this.aboutButton6.Click += new System.EventHandler(this.SendValueToPrinter);
            // 
            // aboutLabel12
            // 
            resources.ApplyResources(this.aboutLabel12, StringTable.StringLookup.Get(214962));
            this.aboutLabel12.ForeColor = System.Drawing.Color.Blue;
            this.aboutLabel12.Name = StringTable.StringLookup.Get(214962);
            // 
            // aboutButton5
            // 
            resources.ApplyResources(this.aboutButton5, StringTable.StringLookup.Get(214980));
            this.aboutButton5.Name = StringTable.StringLookup.Get(214980);
            this.aboutButton5.UseVisualStyleBackColor = true;
            this.aboutButton5.Click += new System.EventHandler(this.OnSendClicked);
            // 
            // densityComboBox
            // 
            this.densityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.densityComboBox.FormattingEnabled = true;
            this.densityComboBox.Items.AddRange(new object[] {
            resources.GetString(StringTable.StringLookup.Get(215030)),
            resources.GetString(StringTable.StringLookup.Get(215096))});
            resources.ApplyResources(this.densityComboBox, StringTable.StringLookup.Get(215164));
            this.densityComboBox.Name = StringTable.StringLookup.Get(215164);
            // 
            // aboutLabel13
            // 
            resources.ApplyResources(this.aboutLabel13, StringTable.StringLookup.Get(215218));
            this.aboutLabel13.Name = StringTable.StringLookup.Get(215218);
            // 
            // aboutLabel14
            // 
            resources.ApplyResources(this.aboutLabel14, StringTable.StringLookup.Get(215236));
            this.aboutLabel14.Name = StringTable.StringLookup.Get(215236);
            // 
            // aboutButton3
            // 
            resources.ApplyResources(this.aboutButton3, StringTable.StringLookup.Get(41474));
            this.aboutButton3.Name = StringTable.StringLookup.Get(41474);
            this.aboutButton3.UseVisualStyleBackColor = true;
            this.aboutButton3.Click += new System.EventHandler(this.OnRefreshClicked);
            // 
            // aboutButton4
            // 
            resources.ApplyResources(this.aboutButton4, StringTable.StringLookup.Get(41456));
            this.aboutButton4.Name = StringTable.StringLookup.Get(41456);
            this.aboutButton4.UseVisualStyleBackColor = true;
            this.aboutButton4.Click += new System.EventHandler(this.OnResetClicked);
            // 
            // aboutLabel8
            // 
            resources.ApplyResources(this.aboutLabel8, StringTable.StringLookup.Get(215254));
            this.aboutLabel8.Name = StringTable.StringLookup.Get(215254);
            // 
            // aboutLabel9
            // 
            resources.ApplyResources(this.aboutLabel9, StringTable.StringLookup.Get(215272));
            this.aboutLabel9.ForeColor = System.Drawing.Color.Blue;
            this.aboutLabel9.Name = StringTable.StringLookup.Get(215272);
            // 
            // aboutLabel10
            // 
            resources.ApplyResources(this.aboutLabel10, StringTable.StringLookup.Get(215290));
            this.aboutLabel10.Name = StringTable.StringLookup.Get(215290);
            // 
            // aboutTextBox5
            // 
            resources.ApplyResources(this.aboutTextBox5, StringTable.StringLookup.Get(215308));
            this.aboutTextBox5.Name = StringTable.StringLookup.Get(215308);
            // 
            // aboutLabel11
            // 
            resources.ApplyResources(this.aboutLabel11, StringTable.StringLookup.Get(215360));
            this.aboutLabel11.Name = StringTable.StringLookup.Get(215360);
            // 
            // aboutButton2
            // 
            resources.ApplyResources(this.aboutButton2, StringTable.StringLookup.Get(215378));
            this.aboutButton2.Name = StringTable.StringLookup.Get(215378);
            this.aboutButton2.UseVisualStyleBackColor = true;
            this.aboutButton2.Click += new System.EventHandler(this.ApplyHeight);
            // 
            // advancedLabel31
            // 
            resources.ApplyResources(this.advancedLabel31, StringTable.StringLookup.Get(215428));
            this.advancedLabel31.Name = StringTable.StringLookup.Get(215428);
            // 
            // advancedLabel30
            // 
            this.advancedLabel30.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.advancedLabel30, StringTable.StringLookup.Get(215446));
            this.advancedLabel30.Name = StringTable.StringLookup.Get(215446);
            // 
            // mediaTypeCombo
            // 
            this.mediaTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mediaTypeCombo.FormattingEnabled = true;
            this.mediaTypeCombo.Items.AddRange(new object[] {
            resources.GetString(StringTable.StringLookup.Get(215464)),
            resources.GetString(StringTable.StringLookup.Get(215530))});
            resources.ApplyResources(this.mediaTypeCombo, StringTable.StringLookup.Get(215598));
            this.mediaTypeCombo.Name = StringTable.StringLookup.Get(215598);
            // 
            // advancedLabel27
            // 
            resources.ApplyResources(this.advancedLabel27, StringTable.StringLookup.Get(215652));
            this.advancedLabel27.Name = StringTable.StringLookup.Get(215652);
            // 
            // advancedLabel28
            // 
            this.advancedLabel28.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.advancedLabel28, StringTable.StringLookup.Get(215670));
            this.advancedLabel28.Name = StringTable.StringLookup.Get(215670);
            // 
            // advancedLabel29
            // 
            resources.ApplyResources(this.advancedLabel29, StringTable.StringLookup.Get(215688));
            this.advancedLabel29.Name = StringTable.StringLookup.Get(215688);
            // 
            // advancedButton8
            // 
            resources.ApplyResources(this.advancedButton8, StringTable.StringLookup.Get(215706));
            this.advancedButton8.Name = StringTable.StringLookup.Get(215706);
            this.advancedButton8.UseVisualStyleBackColor = true;
            this.advancedButton8.Click += new System.EventHandler(this.OnSendModeClick);
            // 
            // advancedLabel20
            // 
            resources.ApplyResources(this.advancedLabel20, StringTable.StringLookup.Get(215756));
            this.advancedLabel20.Name = StringTable.StringLookup.Get(215756);
            // 
            // advancedLabel21
            // 
            resources.ApplyResources(this.advancedLabel21, StringTable.StringLookup.Get(215774));
            this.advancedLabel21.Name = StringTable.StringLookup.Get(215774);
            // 
            // advancedLabel22
            // 
            resources.ApplyResources(this.advancedLabel22, StringTable.StringLookup.Get(215792));
            this.advancedLabel22.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel22.Name = StringTable.StringLookup.Get(215792);
            // 
            // advancedTextBox6
            // 
            resources.ApplyResources(this.advancedTextBox6, StringTable.StringLookup.Get(215810));
            this.advancedTextBox6.Name = StringTable.StringLookup.Get(215810);
            // 
            // advancedLabel23
            // 
            resources.ApplyResources(this.advancedLabel23, StringTable.StringLookup.Get(215862));
            this.advancedLabel23.Name = StringTable.StringLookup.Get(215862);
            // 
            // advancedButton6
            // 
            resources.ApplyResources(this.advancedButton6, StringTable.StringLookup.Get(215880));
            this.advancedButton6.Name = StringTable.StringLookup.Get(215880);
            this.advancedButton6.UseVisualStyleBackColor = true;
            this.advancedButton6.Click += new System.EventHandler(this.OnSetVariableClick);
            // 
            // advancedLabel24
            // 
            resources.ApplyResources(this.advancedLabel24, StringTable.StringLookup.Get(178678));
            this.advancedLabel24.Name = StringTable.StringLookup.Get(178678);
            // 
            // advancedLabel25
            // 
            resources.ApplyResources(this.advancedLabel25, StringTable.StringLookup.Get(215930));
            this.advancedLabel25.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel25.Name = StringTable.StringLookup.Get(215930);
            // 
            // advancedTextBox7
            // 
            resources.ApplyResources(this.advancedTextBox7, StringTable.StringLookup.Get(215948));
            this.advancedTextBox7.Name = StringTable.StringLookup.Get(215948);
            // 
            // advancedLabel26
            // 
            resources.ApplyResources(this.advancedLabel26, StringTable.StringLookup.Get(216000));
            this.advancedLabel26.Name = StringTable.StringLookup.Get(216000);
            // 
            // advancedButton7
            // 
            resources.ApplyResources(this.advancedButton7, StringTable.StringLookup.Get(216018));
            this.advancedButton7.Name = StringTable.StringLookup.Get(216018);
            this.advancedButton7.UseVisualStyleBackColor = true;
            this.advancedButton7.Click += new System.EventHandler(this.SaveSpeedWithVariable);
            // 
            // advancedLabel14
            // 
            resources.ApplyResources(this.advancedLabel14, StringTable.StringLookup.Get(177434));
            this.advancedLabel14.Name = StringTable.StringLookup.Get(177434);
            // 
            // advancedLabel17
            // 
            resources.ApplyResources(this.advancedLabel17, StringTable.StringLookup.Get(137682));
            this.advancedLabel17.Name = StringTable.StringLookup.Get(137682);
            // 
            // advancedLabel18
            // 
            resources.ApplyResources(this.advancedLabel18, StringTable.StringLookup.Get(178660));
            this.advancedLabel18.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel18.Name = StringTable.StringLookup.Get(178660);
            // 
            // advancedTextBox5
            // 
            resources.ApplyResources(this.advancedTextBox5, StringTable.StringLookup.Get(216068));
            this.advancedTextBox5.Name = StringTable.StringLookup.Get(216068);
            // 
            // advancedLabel19
            // 
            resources.ApplyResources(this.advancedLabel19, StringTable.StringLookup.Get(137700));
            this.advancedLabel19.Name = StringTable.StringLookup.Get(137700);
            // 
            // advancedButton5
            // 
            resources.ApplyResources(this.advancedButton5, StringTable.StringLookup.Get(216120));
            this.advancedButton5.Name = StringTable.StringLookup.Get(216120);
            this.advancedButton5.UseVisualStyleBackColor = true;
            this.advancedButton5.Click += new System.EventHandler(this.SavePosition);
            // 
            // advancedLabel12
            // 
            resources.ApplyResources(this.advancedLabel12, StringTable.StringLookup.Get(137926));
            this.advancedLabel12.Name = StringTable.StringLookup.Get(137926);
            // 
            // advancedLabel13
            // 
            resources.ApplyResources(this.advancedLabel13, StringTable.StringLookup.Get(137852));
            this.advancedLabel13.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel13.Name = StringTable.StringLookup.Get(137852);
            // 
            // advancedLabel15
            // 
            resources.ApplyResources(this.advancedLabel15, StringTable.StringLookup.Get(177638));
            this.advancedLabel15.Name = StringTable.StringLookup.Get(177638);
            // 
            // advancedTextBox4
            // 
            resources.ApplyResources(this.advancedTextBox4, StringTable.StringLookup.Get(216170));
            this.advancedTextBox4.Name = StringTable.StringLookup.Get(216170);
            // 
            // advancedLabel16
            // 
            resources.ApplyResources(this.advancedLabel16, StringTable.StringLookup.Get(177498));
            this.advancedLabel16.Name = StringTable.StringLookup.Get(177498);
            // 
            // advancedButton4
            // 
            resources.ApplyResources(this.advancedButton4, StringTable.StringLookup.Get(216222));
            this.advancedButton4.Name = StringTable.StringLookup.Get(216222);
            this.advancedButton4.UseVisualStyleBackColor = true;
            this.advancedButton4.Click += new System.EventHandler(this.ApplyWidth);
            // 
            // advancedLabel7
            // 
            resources.ApplyResources(this.advancedLabel7, StringTable.StringLookup.Get(97386));
            this.advancedLabel7.Name = StringTable.StringLookup.Get(97386);
            // 
            // advancedLabel8
            // 
            resources.ApplyResources(this.advancedLabel8, StringTable.StringLookup.Get(97530));
            this.advancedLabel8.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel8.Name = StringTable.StringLookup.Get(97530);
            // 
            // advancedLabel9
            // 
            resources.ApplyResources(this.advancedLabel9, StringTable.StringLookup.Get(97674));
            this.advancedLabel9.Name = StringTable.StringLookup.Get(97674);
            // 
            // advancedLabel10
            // 
            resources.ApplyResources(this.advancedLabel10, StringTable.StringLookup.Get(97726));
            this.advancedLabel10.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel10.Name = StringTable.StringLookup.Get(97726);
            // 
            // advancedTextBox3
            // 
            resources.ApplyResources(this.advancedTextBox3, StringTable.StringLookup.Get(216272));
            this.advancedTextBox3.Name = StringTable.StringLookup.Get(216272);
            // 
            // advancedLabel11
            // 
            resources.ApplyResources(this.advancedLabel11, StringTable.StringLookup.Get(137718));
            this.advancedLabel11.Name = StringTable.StringLookup.Get(137718);
            // 
            // advancedButton3
            // 
            resources.ApplyResources(this.advancedButton3, StringTable.StringLookup.Get(216324));
            this.advancedButton3.Name = StringTable.StringLookup.Get(216324);
            this.advancedButton3.UseVisualStyleBackColor = true;
            this.advancedButton3.Click += new System.EventHandler(this.SaveMillimetre);
            // 
            // advancedLabel2
            // 
            resources.ApplyResources(this.advancedLabel2, StringTable.StringLookup.Get(137620));
            this.advancedLabel2.Name = StringTable.StringLookup.Get(137620);
            // 
            // advancedLabel3
            // 
            resources.ApplyResources(this.advancedLabel3, StringTable.StringLookup.Get(92302));
            this.advancedLabel3.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel3.Name = StringTable.StringLookup.Get(92302);
            // 
            // advancedLabel4
            // 
            resources.ApplyResources(this.advancedLabel4, StringTable.StringLookup.Get(96590));
            this.advancedLabel4.Name = StringTable.StringLookup.Get(96590);
            // 
            // advancedLabel5
            // 
            resources.ApplyResources(this.advancedLabel5, StringTable.StringLookup.Get(96378));
            this.advancedLabel5.ForeColor = System.Drawing.Color.Blue;
            this.advancedLabel5.Name = StringTable.StringLookup.Get(96378);
            // 
            // advancedTextBox2
            // 
            resources.ApplyResources(this.advancedTextBox2, StringTable.StringLookup.Get(216374));
            this.advancedTextBox2.Name = StringTable.StringLookup.Get(216374);
            // 
            // advancedLabel6
            // 
            resources.ApplyResources(this.advancedLabel6, StringTable.StringLookup.Get(96210));
            this.advancedLabel6.Name = StringTable.StringLookup.Get(96210);
            // 
            // advancedButton2
            // 
            resources.ApplyResources(this.advancedButton2, StringTable.StringLookup.Get(216426));
            this.advancedButton2.Name = StringTable.StringLookup.Get(216426);
            this.advancedButton2.UseVisualStyleBackColor = true;
            this.advancedButton2.Click += new System.EventHandler(this.ApplyOffset);
            // 
            // generalLabel1
            // 
            resources.ApplyResources(this.generalLabel1, StringTable.StringLookup.Get(95756));
            this.generalLabel1.ForeColor = System.Drawing.Color.Blue;
            this.generalLabel1.Name = StringTable.StringLookup.Get(95756);
            // 
            // generalLabel2
            // 
            resources.ApplyResources(this.generalLabel2, StringTable.StringLookup.Get(78264));
            this.generalLabel2.Name = StringTable.StringLookup.Get(78264);
            // 
            // generalLabel3
            // 
            resources.ApplyResources(this.generalLabel3, StringTable.StringLookup.Get(78212));
            this.generalLabel3.ForeColor = System.Drawing.Color.Blue;
            this.generalLabel3.Name = StringTable.StringLookup.Get(78212);
            // 
            // generalTextBox1
            // 
            resources.ApplyResources(this.generalTextBox1, StringTable.StringLookup.Get(216476));
            this.generalTextBox1.Name = StringTable.StringLookup.Get(216476);
            // 
            // generalLabel4
            // 
            resources.ApplyResources(this.generalLabel4, StringTable.StringLookup.Get(78064));
            this.generalLabel4.Name = StringTable.StringLookup.Get(78064);
            // 
            // generalButton1
            // 
            resources.ApplyResources(this.generalButton1, StringTable.StringLookup.Get(216528));
            this.generalButton1.Name = StringTable.StringLookup.Get(216528);
            this.generalButton1.UseVisualStyleBackColor = true;
            this.generalButton1.Click += new System.EventHandler(this.ApplyHours);
            // 
            // generalLabel5
            // 
            resources.ApplyResources(this.generalLabel5, StringTable.StringLookup.Get(74428));
            this.generalLabel5.Name = StringTable.StringLookup.Get(74428);
            // 
            // generalLabel6
            // 
            resources.ApplyResources(this.generalLabel6, StringTable.StringLookup.Get(78598));
            this.generalLabel6.ForeColor = System.Drawing.Color.Blue;
            this.generalLabel6.Name = StringTable.StringLookup.Get(78598);
            // 
            // generalLabel7
            // 
            resources.ApplyResources(this.generalLabel7, StringTable.StringLookup.Get(76834));
            this.generalLabel7.Name = StringTable.StringLookup.Get(76834);
            // 
            // generalTextBox2
            // 
            resources.ApplyResources(this.generalTextBox2, StringTable.StringLookup.Get(216578));
            this.generalTextBox2.Name = StringTable.StringLookup.Get(216578);
            // 
            // generalLabel8
            // 
            resources.ApplyResources(this.generalLabel8, StringTable.StringLookup.Get(76994));
            this.generalLabel8.Name = StringTable.StringLookup.Get(76994);
            // 
            // generalLabel9
            // 
            resources.ApplyResources(this.generalLabel9, StringTable.StringLookup.Get(36066));
            this.generalLabel9.ForeColor = System.Drawing.Color.Blue;
            this.generalLabel9.Name = StringTable.StringLookup.Get(36066);
            // 
            // generalLabel10
            // 
            resources.ApplyResources(this.generalLabel10, StringTable.StringLookup.Get(35868));
            this.generalLabel10.Name = StringTable.StringLookup.Get(35868);
            // 
            // generalButton2
            // 
            resources.ApplyResources(this.generalButton2, StringTable.StringLookup.Get(216630));
            this.generalButton2.Name = StringTable.StringLookup.Get(216630);
            this.generalButton2.UseVisualStyleBackColor = true;
            this.generalButton2.Click += new System.EventHandler(this.PrintTestLabel);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.aboutLabel1);
            this.tabPageAbout.Controls.Add(this.aboutLabel2);
            this.tabPageAbout.Controls.Add(this.aboutButton1);
            this.tabPageAbout.Controls.Add(this.aboutGroupBox);
            this.tabPageAbout.Controls.Add(this.aboutLabel7);
            resources.ApplyResources(this.tabPageAbout, StringTable.StringLookup.Get(92050));
            this.tabPageAbout.Name = StringTable.StringLookup.Get(92050);
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // aboutLabel1
            // 
            resources.ApplyResources(this.aboutLabel1, StringTable.StringLookup.Get(216668));
            this.aboutLabel1.ForeColor = System.Drawing.Color.Blue;
            this.aboutLabel1.Name = StringTable.StringLookup.Get(216668);
            // 
            // aboutLabel2
            // 
            resources.ApplyResources(this.aboutLabel2, StringTable.StringLookup.Get(216686));
            this.aboutLabel2.Name = StringTable.StringLookup.Get(216686);
            // 
            // aboutButton1
            // 
            resources.ApplyResources(this.aboutButton1, StringTable.StringLookup.Get(216704));
            this.aboutButton1.Name = StringTable.StringLookup.Get(216704);
            this.aboutButton1.UseVisualStyleBackColor = true;
            this.aboutButton1.Click += new System.EventHandler(this.OnSendValuesClick);
            // 
            // aboutGroupBox
            // 
            this.aboutGroupBox.Controls.Add(this.aboutLabel19);
            this.aboutGroupBox.Controls.Add(this.aboutTextBox7);
            this.aboutGroupBox.Controls.Add(this.aboutLabel3);
            this.aboutGroupBox.Controls.Add(this.aboutTextBox1);
            this.aboutGroupBox.Controls.Add(this.aboutLabel4);
            this.aboutGroupBox.Controls.Add(this.aboutTextBox2);
            this.aboutGroupBox.Controls.Add(this.aboutLabel5);
            this.aboutGroupBox.Controls.Add(this.aboutTextBox3);
            this.aboutGroupBox.Controls.Add(this.aboutLabel6);
            this.aboutGroupBox.Controls.Add(this.aboutTextBox4);
            resources.ApplyResources(this.aboutGroupBox, StringTable.StringLookup.Get(76286));
            this.aboutGroupBox.Name = StringTable.StringLookup.Get(76286);
            this.aboutGroupBox.TabStop = false;
            // 
            // aboutLabel19
            // 
            resources.ApplyResources(this.aboutLabel19, StringTable.StringLookup.Get(216754));
            this.aboutLabel19.Name = StringTable.StringLookup.Get(216754);
            // 
            // aboutTextBox7
            // 
            resources.ApplyResources(this.aboutTextBox7, StringTable.StringLookup.Get(216772));
            this.aboutTextBox7.Name = StringTable.StringLookup.Get(216772);
            this.aboutTextBox7.ReadOnly = true;
            // 
            // aboutLabel3
            // 
            resources.ApplyResources(this.aboutLabel3, StringTable.StringLookup.Get(216830));
            this.aboutLabel3.Name = StringTable.StringLookup.Get(216830);
            // 
            // aboutTextBox1
            // 
            resources.ApplyResources(this.aboutTextBox1, StringTable.StringLookup.Get(216848));
            this.aboutTextBox1.Name = StringTable.StringLookup.Get(216848);
            this.aboutTextBox1.ReadOnly = true;
            // 
            // aboutLabel4
            // 
            resources.ApplyResources(this.aboutLabel4, StringTable.StringLookup.Get(216906));
            this.aboutLabel4.Name = StringTable.StringLookup.Get(216906);
            // 
            // aboutTextBox2
            // 
            resources.ApplyResources(this.aboutTextBox2, StringTable.StringLookup.Get(216924));
            this.aboutTextBox2.Name = StringTable.StringLookup.Get(216924);
            // 
            // aboutLabel5
            // 
            resources.ApplyResources(this.aboutLabel5, StringTable.StringLookup.Get(216982));
            this.aboutLabel5.Name = StringTable.StringLookup.Get(216982);
            // 
            // aboutTextBox3
            // 
            resources.ApplyResources(this.aboutTextBox3, StringTable.StringLookup.Get(217000));
            this.aboutTextBox3.Name = StringTable.StringLookup.Get(217000);
            // 
            // aboutLabel6
            // 
            resources.ApplyResources(this.aboutLabel6, StringTable.StringLookup.Get(217058));
            this.aboutLabel6.Name = StringTable.StringLookup.Get(217058);
            // 
            // aboutTextBox4
            // 
            resources.ApplyResources(this.aboutTextBox4, StringTable.StringLookup.Get(217076));
            this.aboutTextBox4.Name = StringTable.StringLookup.Get(217076);
            // 
            // aboutLabel7
            // 
            resources.ApplyResources(this.aboutLabel7, StringTable.StringLookup.Get(217134));
            this.aboutLabel7.Name = StringTable.StringLookup.Get(217134);
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.advancedButton1);
            this.tabPageAdvanced.Controls.Add(this.advancedTextBox1);
            this.tabPageAdvanced.Controls.Add(this.advancedLabel1);
            resources.ApplyResources(this.tabPageAdvanced, StringTable.StringLookup.Get(77042));
            this.tabPageAdvanced.Name = StringTable.StringLookup.Get(77042);
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // advancedButton1
            // 
            resources.ApplyResources(this.advancedButton1, StringTable.StringLookup.Get(217152));
            this.advancedButton1.Name = StringTable.StringLookup.Get(217152);
            this.advancedButton1.UseVisualStyleBackColor = true;
            this.advancedButton1.Click += new System.EventHandler(this.SendRawCommand);
            // 
            // advancedTextBox1
            // 
            resources.ApplyResources(this.advancedTextBox1, StringTable.StringLookup.Get(217192));
            this.advancedTextBox1.Name = StringTable.StringLookup.Get(217192);
            // 
            // advancedLabel1
            // 
            resources.ApplyResources(this.advancedLabel1, StringTable.StringLookup.Get(75086));
            this.advancedLabel1.Name = StringTable.StringLookup.Get(75086);
            // 
            // statusTimer
            // 
            this.statusTimer.Tick += new System.EventHandler(this.OnStatusTimerTick);
            // 
            // PrinterSettingAdvancedForm
            // 
            resources.ApplyResources(this, StringTable.StringLookup.Get(36082));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsTabControl);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.printerComboBox);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = StringTable.StringLookup.Get(217234);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.settingsTabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.aboutGroupBox.ResumeLayout(false);
            this.aboutGroupBox.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            this.tabPageAdvanced.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
