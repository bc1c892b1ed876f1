using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;


namespace LannoVel
{
    public class NetPrinterSettingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The backing fields hold the values passed in by the caller and, after OK, the values
        /// read back from the controls; the controls themselves are not read again after the form
        /// closes.
        /// </summary>
        private string printerName;
        private string printerPort;
        private string printerDpi;
        private int printSpeed;
        private int printDarkness;
        private bool labelHaveGap;
        /// <summary>
        /// One-based: Load shows it as combo index pageDirection - 1 and OK stores index + 1, so 1
        /// selects the first entry.
        /// </summary>
        private int pageDirection;
        /// <summary>
        /// Filled by the caller before the form loads; only the printername of each entry is read,
        /// and only in add mode, to pick the next free serial.
        /// </summary>
        public List<CommonClass.PrinterDriverINFO> printerdriverlist;
        /// <summary>
        /// Must be set before the form loads, because Load reads it once to choose between add mode
        /// and edit mode.
        /// </summary>
        public bool addprinter;
        private IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private Button btnCalibrateStep;
        private Label lblStepValue4;
        private ComboBox cmbStepValue4;
        private Label lblStepValue3;
        private ComboBox cmbStepValue3;
        private Label lblStepValue1;
        private ComboBox cmbStepValue1;
        private Label lblStepValue2;
        private ComboBox cmbStepValue2;
        private Button btnSendFm;
        private Button btnSendU;
        private Button btnLabelParameterMode;
        private Button btnInitialPosition;
        private Label lblStepHint;
        private GroupBox grpPrinter;
        private GroupBox grpStepCalibration;
        private GroupBox grpPositionCalibration;
        private Label lblPrinter6;
        private ComboBox cmbDarkness;
        private Label lblPrinter7;
        private Label lblPrinter8;
        private ComboBox cmbSpeed;
        private CheckBox chkLabelHaveGap;
        private ComboBox cmbPageDirection;
        private Label lblPrinter5;
        private TextBox txtPrinterName;
        private Label lblPrinter4;
        private TextBox txtPort;
        private Label lblPrinter1;
        private Label lblPrinter2;
        private ComboBox cmbDpi;
        private Label lblPrinter3;
        private Button btnChangePort;
        private TabControl tabControl;
        private TabPage tabPrinter;
        private TabPage tabPositionCalibration;
        private TabPage tabStepCalibration;

        public string PrinterName
        {
            get
            {
                return this.printerName;
            }
            set
            {
                this.printerName = value;
            }
        }

        public string PrinterPort
        {
            get
            {
                return this.printerPort;
            }
            set
            {
                this.printerPort = value;
            }
        }

        public string PrinterDPI
        {
            get
            {
                return this.printerDpi;
            }
            set
            {
                this.printerDpi = value;
            }
        }


        public int PrintSpeed
        {
            get
            {
                return this.printSpeed;
            }
            set
            {
                this.printSpeed = value;
            }
        }

        public int PrintDarkness
        {
            get
            {
                return this.printDarkness;
            }
            set
            {
                this.printDarkness = value;
            }
        }

        public bool LabelHaveGap
        {
            get
            {
                return this.labelHaveGap;
            }
            set
            {
                this.labelHaveGap = value;
            }
        }

        public int PageDirection
        {
            get
            {
                return this.pageDirection;
            }
            set
            {
                this.pageDirection = value;
            }
        }


        /// <summary>
        /// The driver list is created before InitializeComponent so it is never null, even if the
        /// caller adds nothing; an empty list gives serial 01.
        /// </summary>
        public NetPrinterSettingForm()
        {

            this.printerdriverlist = new List<CommonClass.PrinterDriverINFO>();           
            this.InitializeComponent();
        }


        /// <summary>
        /// Runs once when the form is first shown, so every property and flag the caller wants
        /// reflected must already be set.
        /// </summary>
        private void NetPrinterSettingForm_Load(object sender,EventArgs e)
        {
               this.cmbStepValue1.SelectedIndex=0;
               this.cmbStepValue2.SelectedIndex=0;
               this.cmbStepValue3.SelectedIndex = 0;
               this.cmbStepValue4.SelectedIndex = 0;

                // Edit mode expects printerPort and printerName to be set by the caller, since the
                // port is modified and the page direction is mapped to an index without null or
                // range checks.
                if (!this.addprinter)
                {
                    this.grpStepCalibration.Enabled = true;
                    this.grpPositionCalibration.Enabled = true;
                    this.btnChangePort.Enabled = true;
                    this.txtPrinterName.Text = this.printerName;
                    this.cmbDpi.SelectedItem = this.printerDpi;
                    this.txtPort.Text = this.printerPort.Replace("TCP://", "").Trim();
                    this.cmbSpeed.Text = this.printSpeed.ToString();
                    this.cmbDarkness.Text = this.printDarkness.ToString();
                    this.chkLabelHaveGap.Checked = this.labelHaveGap;
                    this.cmbPageDirection.SelectedIndex = this.pageDirection - 1;
                    return;
                }

                // In add mode the calibration groups and port change button stay disabled, because
                // their handlers send to the printerPort field, which has no stored printer value
                // yet.
                this.grpStepCalibration.Enabled = false;
                this.grpPositionCalibration.Enabled = false;
                this.btnChangePort.Enabled = false;

                // The new name takes one more than the highest two-digit suffix among
                // "LannoVel_Port" printers. For example, LannoVel_Port03 and LannoVel_Port07 give
                // LannoVel_Port08, and an empty list gives LannoVel_Port01.
                int AvailableSerial = 1;
                // Only the last two characters are read, so LannoVel_Port123 counts as 23, and
                // names whose last two characters do not parse, such as LannoVel_Portab, are
                // skipped by the empty catch.
                if (this.printerdriverlist.Count > 0)
                {
                    for (int i = 0; i < this.printerdriverlist.Count; i++)
                    {
                        string s = this.printerdriverlist[i].printername;
                        if (s.StartsWith("LannoVel_Port"))
                        {
                            string snstr = s.Substring(s.Length - 2);
                            try
                            {
                                int sn = int.Parse(snstr);
                                if (sn >= AvailableSerial)
                                {
                                    AvailableSerial = sn + 1;
                                }

                            }
                            catch { }

                        }
                    }
                }
                // The serial is padded to two digits, so 8 becomes "08"; a serial above 99 would
                // give three digits that a later scan reads only in part.
                this.txtPrinterName.Text = "LannoVel_Port" + AvailableSerial.ToString("00");
                // Add-mode defaults: the second DPI entry, the port text shown, speed 2, darkness
                // 12, gap on and the first page direction.
                this.cmbDpi.SelectedIndex= 1;
                this.txtPort.Text = "LST1002";
                this.cmbSpeed.Text= "2";
            this.cmbDarkness.Text = "12";
                this.chkLabelHaveGap.Checked = true;
                this.cmbPageDirection.SelectedIndex = 0;


            
        }

         

        /// <summary>
        /// Copies every control back into its field; the caller reads the result through the
        /// properties once ShowDialog returns DialogResult.Yes.
        /// </summary>
        private void btnOK_Click(object sender,EventArgs e)
        {
              this.printerName= this.txtPrinterName.Text ;
              this.printerDpi= this.cmbDpi.SelectedItem.ToString() ;
              this.printerPort = this.txtPort.Text ;
            // int.Parse reads the combo text, so speed and darkness are only as numeric as the
            // resource strings loaded into those lists.
            this.printSpeed = int.Parse (this.cmbSpeed.Text );
              this.printDarkness= int.Parse ( this.cmbDarkness.Text );
               this.labelHaveGap= this.chkLabelHaveGap.Checked ;
             this.pageDirection= (this.cmbPageDirection.SelectedIndex+1);

             // Yes rather than OK marks a saved edit, as distinct from No, which
             // btnChangePort_Click uses to ask for a port change.
             this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();

            
        }

       

        /// <summary>
        /// The button also has DialogResult.Cancel set in InitializeComponent and is the form's
        /// CancelButton, so Escape ends the dialog the same way.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {


            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

 

        /// <summary>
        /// Sends one step calibration command after the user confirms; it uses the printerPort
        /// field, not the text box, so an unsaved edit to txtPort does not change the target.
        /// </summary>
        private void btnCalibrateStep_Click(object sender, EventArgs e)
        {

            string msg = "";
            if (CommonClass.LannoVelLanguage.StartsWith("tw"))
            {
                msg = "您確認是指采用8点/毫米打印头的打印机吗？如果采用其他打印头,校准效果将会不正常。";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                msg = "Are you sure the calibration printer's print head is 8 dots/mm? If not, it will calibrate abnormally.";
            }
            if (System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? msg : "您確認打印机的打印头为8点/毫米吗？如果采用其他打印头,校准效果将会不正常。", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                // Each step combo holds two entries, so SelectedIndex is 0 or 1: num is 161 or
                // 160, num2 137 or 136, num3 163 or 162, and num4 is 131 or 128 because its index
                // is scaled by 3.
                int num = 161 - this.cmbStepValue1.SelectedIndex;
                int num2 = 137 - this.cmbStepValue2.SelectedIndex;
                int num3 = 163 - this.cmbStepValue3.SelectedIndex;

                int num4 = 131;
                num4 -= (this.cmbStepValue4.SelectedIndex * 3);
                // Every computed value stays below 256, so the byte casts keep it unchanged; the
                // rest of the sequence is fixed.
                byte[] dataarray = new byte[]
				{

					144,
					232,
					6,
					252,
					(byte)num,
					(byte)num4,
					132,
					(byte)num2,
					139,
					(byte)num3,
					254,
					253
				};

                bool SendStatus = PrinterClass.SendBytestoPrinterByNet(this.printerPort.Replace("TCP://", "").Trim(), dataarray);
                
                // Unlike the other send handlers, this one also reports success, with the message
                // chosen by the "tw", "en" or default language branch.
                if (SendStatus)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("tw"))
                    {
                        System.Windows.Forms.MessageBox.Show("發送指令執行完畢", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        System.Windows.Forms.MessageBox.Show("Send split step calibration command success.", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("发送指令执行完毕", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("tw"))
                    {
                        System.Windows.Forms.MessageBox.Show("啟動位置校準時失敗,請檢查打印机是否聯網?網線是否接憅?打印机的IP地址是否有誤？", "Failed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        System.Windows.Forms.MessageBox.Show("Perform split level calibration failed,please check printer connected or not? Is the network cable plugged in? Is the printer's IP address wrong?", "Failed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("启动位置校准时失败,请检查打印机是否联网?网线是否接触?打印机的IP地址是否有误？", "失敗", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
            }
             


        }

        /// <summary>
        /// Sends a fixed four-byte sequence only after the user answers Yes; only a failed send is
        /// reported, and with the same message whatever the language.
        /// </summary>
        private void btnInitialPosition_Click(object sender, EventArgs e)
        {
            string msg = "";
             
            if (CommonClass.LannoVelLanguage.StartsWith("tw"))
            {
                msg="注意!该功跑将激活点阵打印模組的初始位置校准功能。如果打印机必须要原位打印才能对准标籤,纸定要进行该功能。如果打印机可以依据黒标激活而自行移到校准位置，则不必要进行该功能。确认后，该指令将被执行!";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                msg="Attention please! do it will trigger the initial position calibration of the dot matrix printing module. If the printer must be printed in place to align the tag and the paper must be calibrated. Otherwise it is not necessary or not recommended to do.";
            }


            if (System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? msg : "注意!該功跑將激活點陣打印模組的初始位置校准功能。如果打印机必须要原位打印才能对准标籤,纸定要进行該功能。否则無必要或不建议進行該功能。", "Question", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {

                byte[] dataarray = new byte[]{

                            94,
                            64,
                            13,
                            10

                        };

                bool SendStatus = PrinterClass.SendBytestoPrinterByNet(this.printerPort.Replace("TCP://", "").Trim(), dataarray);

                if (!SendStatus)
                {
                    System.Windows.Forms.MessageBox.Show("啟動位置校準時失敗,請檢查打印机是否聯網?網線是否接憅?打印机的IP地址是否有誤？", "失敗", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }

            }

        }

        /// <summary>
        /// Same pattern as btnInitialPosition_Click with a different fixed sequence: confirm, send
        /// to the stored port, and report only a failure.
        /// </summary>
        private void btnLabelParameterMode_Click(object sender,EventArgs e)
        {

            string msg = "";
            if (CommonClass.LannoVelLanguage.StartsWith("tw"))
            {
                msg = "如果经过点阵初始位置校准之后，打印的内容还是偏离标籤或纸定的位置，请参考各个参数进行人工校准。确认请继续进行該操作";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                msg = "If after initial position calibration of the lattice the printed content is still out of the label or paper's position, please refer to various parameters for manual calibration. Confirm please continue to do this operation";
            }

            if (System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? msg : "如果经过点阵初始位置校准之后，打印的内容还是偏离標籤或纸定的位置，请参考各个参数进行人工校准。确认请继续进行該操作", "询问", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
            {
                byte[] dataarray = new byte[]{

                            77,
                            68,
                            13,
                            10
                };

                bool SendStatus = PrinterClass.SendBytestoPrinterByNet(this.printerPort.Replace("TCP://", "").Trim(), dataarray);

                if (!SendStatus)
                {
                    System.Windows.Forms.MessageBox.Show("啟動位置校準時失敗,請檢查打印机是否聯網?網線是否接憅?打印机的IP地址是否有誤？", "失敗", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }

            }


        }

        /// <summary>
        /// Sends its fixed sequence at once with no confirmation, reporting only a failed send.
        /// </summary>
        private void btnSendU_Click(object sender,EventArgs e)
        {

            byte[] dataarray = new byte[]{


							85,
							13,
							10
						};


            bool SendStatus = PrinterClass.SendBytestoPrinterByNet(this.printerPort.Replace("TCP://", "").Trim(), dataarray);
            
            if (!SendStatus)
            {
                System.Windows.Forms.MessageBox.Show("啟動位置校準時失敗,請檢查打印机是否聯網?網線是否接憅?打印机的IP地址是否有誤？", "失敗", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }


        }

        /// <summary>
        /// Like btnSendU_Click, sends without asking and shows a message only when the send fails.
        /// </summary>
        private void btnSendFm_Click(object sender, EventArgs e)
        {
            byte[] dataarray = new byte[]{

            70,
            77,
            13,
            10};

            bool SendStatus = PrinterClass.SendBytestoPrinterByNet(this.printerPort.Replace("TCP://", "").Trim(), dataarray);

            if (!SendStatus)
            {
                System.Windows.Forms.MessageBox.Show("啟動位置校準時失敗,請檢查打印机是否聯網?網線是否接憅?打印机的IP地址是否有誤？", "失敗", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Does not change the port itself: on Yes it closes the dialog with DialogResult.No, and
        /// the caller must treat that result as a request to change the port of printerName.
        /// </summary>
        private void btnChangePort_Click(object sender, EventArgs e)
        {

            string msg = "";
            if (CommonClass.LannoVelLanguage.StartsWith("tw"))
            {
                msg = "确认要把打印机 " + this.printerName + " 的端口名修改吗?";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                msg = "Are you sure the printer's port name of printer " + this.printerName + " change?";
            }

            if (System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? msg : "确认要把打印机 " + this.printerName + " 的端口名修改吗?", "询问", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
            {
               
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                Close();
            }

        }

        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base form free
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab pages and controls and takes their text, positions and list items from
        /// the form's resources; each step combo gets two items, cmbDpi three, cmbSpeed eight and
        /// cmbDarkness twenty-one. It also wires every click handler and the Load handler and makes
        /// btnOK the AcceptButton, so Enter runs btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NetPrinterSettingForm));
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.btnCalibrateStep = new Button();
            this.lblStepValue4 = new Label();
            this.cmbStepValue4 = new ComboBox();
            this.lblStepValue3 = new Label();
            this.cmbStepValue3 = new ComboBox();
            this.lblStepValue1 = new Label();
            this.cmbStepValue1 = new ComboBox();
            this.lblStepValue2 = new Label();
            this.cmbStepValue2 = new ComboBox();
            this.btnSendFm = new Button();
            this.btnSendU = new Button();
            this.btnLabelParameterMode = new Button();
            this.btnInitialPosition = new Button();
            this.lblStepHint = new Label();
            this.grpPrinter = new GroupBox();
            this.txtPort = new TextBox();
            this.btnChangePort = new Button();
            this.lblPrinter1 = new Label();
            this.lblPrinter2 = new Label();
            this.cmbDpi = new ComboBox();
            this.lblPrinter3 = new Label();
            this.txtPrinterName = new TextBox();
            this.lblPrinter4 = new Label();
            this.cmbPageDirection = new ComboBox();
            this.lblPrinter5 = new Label();
            this.cmbSpeed = new ComboBox();
            this.cmbDarkness = new ComboBox();
            this.chkLabelHaveGap = new CheckBox();
            this.lblPrinter6 = new Label();
            this.lblPrinter7 = new Label();
            this.lblPrinter8 = new Label();
            this.grpStepCalibration = new GroupBox();
            this.grpPositionCalibration = new GroupBox();
            this.tabControl = new TabControl();
            this.tabPrinter = new TabPage();
            this.tabPositionCalibration = new TabPage();
            this.tabStepCalibration = new TabPage();
            this.grpPrinter.SuspendLayout();
            this.grpStepCalibration.SuspendLayout();
            this.grpPositionCalibration.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPrinter.SuspendLayout();
            this.tabPositionCalibration.SuspendLayout();
            this.tabStepCalibration.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            resources.ApplyResources(this.btnCalibrateStep, "btnCalibrateStep");
            this.btnCalibrateStep.Name = "btnCalibrateStep";
            this.btnCalibrateStep.UseVisualStyleBackColor = true;
            this.btnCalibrateStep.Click += new EventHandler(this.btnCalibrateStep_Click);

            resources.ApplyResources(this.lblStepValue4, "lblStepValue4");
            this.lblStepValue4.Name = "lblStepValue4";

            resources.ApplyResources(this.cmbStepValue4, "cmbStepValue4");
            this.cmbStepValue4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStepValue4.FormattingEnabled = true;
            this.cmbStepValue4.Items.AddRange(new object[] {
                resources.GetString("cmbStepValue4.Items"),
                resources.GetString("cmbStepValue4.Items1")});
            this.cmbStepValue4.Name = "cmbStepValue4";

            resources.ApplyResources(this.lblStepValue3, "lblStepValue3");
            this.lblStepValue3.Name = "lblStepValue3";

            resources.ApplyResources(this.cmbStepValue3, "cmbStepValue3");
            this.cmbStepValue3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStepValue3.FormattingEnabled = true;
            this.cmbStepValue3.Items.AddRange(new object[] {
                resources.GetString("cmbStepValue3.Items"),
                resources.GetString("cmbStepValue3.Items1")});
            this.cmbStepValue3.Name = "cmbStepValue3";

            resources.ApplyResources(this.lblStepValue1, "lblStepValue1");
            this.lblStepValue1.Name = "lblStepValue1";

            resources.ApplyResources(this.cmbStepValue1, "cmbStepValue1");
            this.cmbStepValue1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStepValue1.FormattingEnabled = true;
            this.cmbStepValue1.Items.AddRange(new object[] {
                resources.GetString("cmbStepValue1.Items"),
                resources.GetString("cmbStepValue1.Items1")});
            this.cmbStepValue1.Name = "cmbStepValue1";

            resources.ApplyResources(this.lblStepValue2, "lblStepValue2");
            this.lblStepValue2.Name = "lblStepValue2";

            resources.ApplyResources(this.cmbStepValue2, "cmbStepValue2");
            this.cmbStepValue2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStepValue2.FormattingEnabled = true;
            this.cmbStepValue2.Items.AddRange(new object[] {
                resources.GetString("cmbStepValue2.Items"),
                resources.GetString("cmbStepValue2.Items1")});
            this.cmbStepValue2.Name = "cmbStepValue2";

            resources.ApplyResources(this.btnSendFm, "btnSendFm");
            this.btnSendFm.Name = "btnSendFm";
            this.btnSendFm.UseVisualStyleBackColor = true;
            this.btnSendFm.Click += new EventHandler(this.btnSendFm_Click);

            resources.ApplyResources(this.btnSendU, "btnSendU");
            this.btnSendU.Name = "btnSendU";
            this.btnSendU.UseVisualStyleBackColor = true;
            this.btnSendU.Click += new EventHandler(this.btnSendU_Click);

            resources.ApplyResources(this.btnLabelParameterMode, "btnLabelParameterMode");
            this.btnLabelParameterMode.Name = "btnLabelParameterMode";
            this.btnLabelParameterMode.UseVisualStyleBackColor = true;
            this.btnLabelParameterMode.Click += new EventHandler(this.btnLabelParameterMode_Click);

            resources.ApplyResources(this.btnInitialPosition, "btnInitialPosition");
            this.btnInitialPosition.Name = "btnInitialPosition";
            this.btnInitialPosition.UseVisualStyleBackColor = true;
            this.btnInitialPosition.Click += new EventHandler(this.btnInitialPosition_Click);

            resources.ApplyResources(this.lblStepHint, "lblStepHint");
            this.lblStepHint.ForeColor = System.Drawing.Color.Blue;
            this.lblStepHint.Name = "lblStepHint";

            resources.ApplyResources(this.grpPrinter, "grpPrinter");
            this.grpPrinter.Controls.Add(this.txtPort);
            this.grpPrinter.Controls.Add(this.btnChangePort);
            this.grpPrinter.Controls.Add(this.lblPrinter1);
            this.grpPrinter.Controls.Add(this.lblPrinter2);
            this.grpPrinter.Controls.Add(this.btnCancel);
            this.grpPrinter.Controls.Add(this.cmbDpi);
            this.grpPrinter.Controls.Add(this.btnOK);
            this.grpPrinter.Controls.Add(this.lblPrinter3);
            this.grpPrinter.Controls.Add(this.txtPrinterName);
            this.grpPrinter.Controls.Add(this.lblPrinter4);
            this.grpPrinter.Controls.Add(this.cmbPageDirection);
            this.grpPrinter.Controls.Add(this.lblPrinter5);
            this.grpPrinter.Controls.Add(this.cmbSpeed);
            this.grpPrinter.Controls.Add(this.cmbDarkness);
            this.grpPrinter.Controls.Add(this.chkLabelHaveGap);
            this.grpPrinter.Controls.Add(this.lblPrinter6);
            this.grpPrinter.Controls.Add(this.lblPrinter7);
            this.grpPrinter.Controls.Add(this.lblPrinter8);
            this.grpPrinter.Name = "grpPrinter";
            this.grpPrinter.TabStop = false;

            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.Name = "txtPort";

            resources.ApplyResources(this.btnChangePort, "btnChangePort");
            this.btnChangePort.Name = "btnChangePort";
            this.btnChangePort.UseVisualStyleBackColor = true;
            this.btnChangePort.Click += new EventHandler(this.btnChangePort_Click);

            resources.ApplyResources(this.lblPrinter1, "lblPrinter1");
            this.lblPrinter1.Name = "lblPrinter1";

            resources.ApplyResources(this.lblPrinter2, "lblPrinter2");
            this.lblPrinter2.Name = "lblPrinter2";

            resources.ApplyResources(this.cmbDpi, "cmbDpi");
            this.cmbDpi.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDpi.FormattingEnabled = true;
            this.cmbDpi.Items.AddRange(new object[] {
                resources.GetString("cmbDpi.Items"),
                resources.GetString("cmbDpi.Items1"),
                resources.GetString("cmbDpi.Items2")});
            this.cmbDpi.Name = "cmbDpi";

            resources.ApplyResources(this.lblPrinter3, "lblPrinter3");
            this.lblPrinter3.Name = "lblPrinter3";

            resources.ApplyResources(this.txtPrinterName, "txtPrinterName");
            this.txtPrinterName.Name = "txtPrinterName";

            resources.ApplyResources(this.lblPrinter4, "lblPrinter4");
            this.lblPrinter4.Name = "lblPrinter4";

            resources.ApplyResources(this.cmbPageDirection, "cmbPageDirection");
            this.cmbPageDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPageDirection.FormattingEnabled = true;
            this.cmbPageDirection.Items.AddRange(new object[] {
                resources.GetString("cmbPageDirection.Items"),
                resources.GetString("cmbPageDirection.Items1")});
            this.cmbPageDirection.Name = "cmbPageDirection";

            resources.ApplyResources(this.lblPrinter5, "lblPrinter5");
            this.lblPrinter5.Name = "lblPrinter5";

            resources.ApplyResources(this.cmbSpeed, "cmbSpeed");
            this.cmbSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSpeed.FormattingEnabled = true;
            this.cmbSpeed.Items.AddRange(new object[] {
                resources.GetString("cmbSpeed.Items"),
                resources.GetString("cmbSpeed.Items1"),
                resources.GetString("cmbSpeed.Items2"),
                resources.GetString("cmbSpeed.Items3"),
                resources.GetString("cmbSpeed.Items4"),
                resources.GetString("cmbSpeed.Items5"),
                resources.GetString("cmbSpeed.Items6"),
                resources.GetString("cmbSpeed.Items7")});
            this.cmbSpeed.Name = "cmbSpeed";

            resources.ApplyResources(this.cmbDarkness, "cmbDarkness");
            this.cmbDarkness.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDarkness.FormattingEnabled = true;
            this.cmbDarkness.Items.AddRange(new object[] {
                resources.GetString("cmbDarkness.Items"),
                resources.GetString("cmbDarkness.Items1"),
                resources.GetString("cmbDarkness.Items2"),
                resources.GetString("cmbDarkness.Items3"),
                resources.GetString("cmbDarkness.Items4"),
                resources.GetString("cmbDarkness.Items5"),
                resources.GetString("cmbDarkness.Items6"),
                resources.GetString("cmbDarkness.Items7"),
                resources.GetString("cmbDarkness.Items8"),
                resources.GetString("cmbDarkness.Items9"),
                resources.GetString("cmbDarkness.Items10"),
                resources.GetString("cmbDarkness.Items11"),
                resources.GetString("cmbDarkness.Items12"),
                resources.GetString("cmbDarkness.Items13"),
                resources.GetString("cmbDarkness.Items14"),
                resources.GetString("cmbDarkness.Items15"),
                resources.GetString("cmbDarkness.Items16"),
                resources.GetString("cmbDarkness.Items17"),
                resources.GetString("cmbDarkness.Items18"),
                resources.GetString("cmbDarkness.Items19"),
                resources.GetString("cmbDarkness.Items20")});
            this.cmbDarkness.Name = "cmbDarkness";

            resources.ApplyResources(this.chkLabelHaveGap, "chkLabelHaveGap");
            this.chkLabelHaveGap.Checked = true;
            this.chkLabelHaveGap.CheckState = CheckState.Checked;
            this.chkLabelHaveGap.Name = "chkLabelHaveGap";
            this.chkLabelHaveGap.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.lblPrinter6, "lblPrinter6");
            this.lblPrinter6.Name = "lblPrinter6";

            resources.ApplyResources(this.lblPrinter7, "lblPrinter7");
            this.lblPrinter7.Name = "lblPrinter7";

            resources.ApplyResources(this.lblPrinter8, "lblPrinter8");
            this.lblPrinter8.Name = "lblPrinter8";

            resources.ApplyResources(this.grpStepCalibration, "grpStepCalibration");
            this.grpStepCalibration.Controls.Add(this.lblStepHint);
            this.grpStepCalibration.Controls.Add(this.btnCalibrateStep);
            this.grpStepCalibration.Controls.Add(this.cmbStepValue2);
            this.grpStepCalibration.Controls.Add(this.lblStepValue2);
            this.grpStepCalibration.Controls.Add(this.lblStepValue4);
            this.grpStepCalibration.Controls.Add(this.cmbStepValue1);
            this.grpStepCalibration.Controls.Add(this.cmbStepValue4);
            this.grpStepCalibration.Controls.Add(this.lblStepValue1);
            this.grpStepCalibration.Controls.Add(this.lblStepValue3);
            this.grpStepCalibration.Controls.Add(this.cmbStepValue3);
            this.grpStepCalibration.Name = "grpStepCalibration";
            this.grpStepCalibration.TabStop = false;

            resources.ApplyResources(this.grpPositionCalibration, "grpPositionCalibration");
            this.grpPositionCalibration.Controls.Add(this.btnSendFm);
            this.grpPositionCalibration.Controls.Add(this.btnInitialPosition);
            this.grpPositionCalibration.Controls.Add(this.btnSendU);
            this.grpPositionCalibration.Controls.Add(this.btnLabelParameterMode);
            this.grpPositionCalibration.Name = "grpPositionCalibration";
            this.grpPositionCalibration.TabStop = false;

            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPrinter);
            this.tabControl.Controls.Add(this.tabPositionCalibration);
            this.tabControl.Controls.Add(this.tabStepCalibration);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;

            resources.ApplyResources(this.tabPrinter, "tabPrinter");
            this.tabPrinter.Controls.Add(this.grpPrinter);
            this.tabPrinter.Name = "tabPrinter";
            this.tabPrinter.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.tabPositionCalibration, "tabPositionCalibration");
            this.tabPositionCalibration.Controls.Add(this.grpPositionCalibration);
            this.tabPositionCalibration.Name = "tabPositionCalibration";
            this.tabPositionCalibration.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.tabStepCalibration, "tabStepCalibration");
            this.tabStepCalibration.Controls.Add(this.grpStepCalibration);
            this.tabStepCalibration.Name = "tabStepCalibration";
            this.tabStepCalibration.UseVisualStyleBackColor = true;

            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetPrinterSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.NetPrinterSettingForm_Load);
            this.grpPrinter.ResumeLayout(false);
            this.grpPrinter.PerformLayout();
            this.grpStepCalibration.ResumeLayout(false);
            this.grpStepCalibration.PerformLayout();
            this.grpPositionCalibration.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPrinter.ResumeLayout(false);
            this.tabPositionCalibration.ResumeLayout(false);
            this.tabStepCalibration.ResumeLayout(false);
            this.ResumeLayout(false);
        }


    }

    
}
