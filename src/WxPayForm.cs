/*
 * A modal payment dialog that creates a native order when it loads and draws the returned code_url
 * as a QR code, cell by cell, in a panel. It then polls the order every two seconds until
 * trade_state is SUCCESS, and closes with DialogResult.Yes. Form_Load stores out_trade_no for
 * timer_Tick, and stores m_bitMatrix and m_matrixModule for pictureBox1_Paint. Errors close the
 * dialog with No, the cancel button closes it plainly, and the jhForm link is a second path to
 * Yes. After a Yes, callers read merchantid and transactionid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZXing.Common;
using ZXing.QrCode;

namespace LannoVel
{
    public class WxPayForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set from the query response when polling succeeds, or to "PASSWORD" and "" on the jhForm
        /// path. Otherwise both stay empty.
        /// </summary>
        public string merchantid;
        public string transactionid;
        /// <summary>
        /// Price in whole yuan. It is shown on label4 and multiplied by 100 for the order amount.
        /// </summary>
        public int softfee;
        public int softyears;
        /// <summary>
        /// Assigned once in Form_Load. Every later status query uses it.
        /// </summary>
        private string out_trade_no;
        /// <summary>
        /// Null until encoding succeeds, and Paint draws nothing while it is null.
        /// </summary>
        private BitMatrix m_bitMatrix;
        /// <summary>
        /// Side length in pixels of one QR cell. It stays 1 until Form_Load sizes the code to the
        /// panel.
        /// </summary>
        private float m_matrixModule;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WxPayForm()
        {
            merchantid = "";
            transactionid = "";
            softfee = 179;
            softyears = 1;
            out_trade_no = "";
            m_matrixModule = 1;
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Form_Load(object sender, System.EventArgs e)
        {
            // Shrinks the form to the primary screen's working area, so the QR code and buttons
            // stay reachable on small displays.
            int width = Screen.PrimaryScreen.WorkingArea.Width;
            int height = Screen.PrimaryScreen.WorkingArea.Height;
            if (this.Width > width)
            {
                this.Width = width;
            }
            if (this.Height > height)
            {
                this.Height = height;
            }
            label3.Text = CommonClass.sysmsg;
            label2.Text = "Contoso微信支付 " + CommonClass.softwareversion + ".";
            label4.Text = "Fabrikam微信支付 " + this.softfee + "元(1年有效)";
            try
            {
                int minutes = 30;

                // Expiry is server time plus 30 minutes, written as yyyy-MM-dd HH:mm:ss with
                // "+08:00" appended as text. For example, 13:45:07 becomes 14:15:07+08:00,
                // whatever time zone myTime is in.
                DateTime myTime = CommonClass.GetNowTimeFromServer();
                DateTime myTime1 = myTime.AddMinutes(minutes);
                string time_expire = myTime1.Year.ToString("0000") + "-" + myTime1.Month.ToString("00") + "-" + myTime1.Day.ToString("00") + " " + myTime1.Hour.ToString("00") + ":" + myTime1.Minute.ToString("00") + ":" + myTime1.Second.ToString("00") + "+08:00";

                // The order number is local clock ticks followed by a random number from 0 to 998,
                // so it is all digits but of varying length.
                out_trade_no = System.DateTime.Now.Ticks.ToString() + new Random().Next(999).ToString();
                string json = WeChatPayMain.Native_CreateOrder("Contoso微信支付 " + this.softyears.ToString() + "年", out_trade_no, time_expire, "http://notify.example/WeChatPayNotifyUrl.php", this.softfee * 100);

                // JObject.Parse throws on a reply that is not a JSON object, and the outer catch
                // closes the dialog with No.
                Newtonsoft.Json.Linq.JObject myData = Newtonsoft.Json.Linq.JObject.Parse(json);
                if (myData != null && myData.GetValue("code_url") != null)
                {
                    string allMessage = myData.GetValue("code_url").ToString();
                    // An empty code_url only shows the message. The dialog stays open with no
                    // timer running, so nothing is polled.
                    if (!String.IsNullOrEmpty(allMessage))
                    {
                        this.m_bitMatrix = MakeBarcode(allMessage, 0, 0,0);
                        if (this.m_bitMatrix != null)
                        {
                            // Makes the code 70% of the panel width. For a 300-pixel panel and a
                            // 25-cell matrix, 0.7 * 300 / 25 gives 8.4 pixels per cell.
                            this.m_matrixModule = 0.7f * this.pictureBox1.Width / this.m_bitMatrix.Width;
                            this.pictureBox1.Invalidate();

                            // Polling begins only after a QR code exists. If encoding fails, the
                            // timer never starts.
                            this.timer1.Interval = 2000;
                            this.timer1.Start();
                        }
                        else
                        {
                            this.label1.Text = "生成二维码失败，未能联接微信平台。";
                            // Centres the error label horizontally within the form's width.
                            this.label1.Location = new System.Drawing.Point(Convert.ToInt32(this.Width - label1.Width) / 2, this.label1.Location.Y);
                            label1.Visible = true;
                        }
                    }
                    else
                    {
                        this.label1.Text = "未能建立二微码返回数据 " + json;
                        this.label1.Location = new System.Drawing.Point(Convert.ToInt32(this.Width - label1.Width) / 2, this.label1.Location.Y);
                        label1.Visible = true;
                    }
                }
                else
                {
                    this.label1.Text = "微信平台返回JObject数据为空 " + json;
                    this.label1.Location = new System.Drawing.Point(Convert.ToInt32(this.Width - label1.Width) / 2, this.label1.Location.Y);
                    label1.Visible = true;

                    MessageBox.Show(this.label1.Text + " 请截图给管理员查询原因。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = System.Windows.Forms.DialogResult.No;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("生成微信二维码出现错误:" + ex.Message + " 请截图给管理员查询原因。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                this.Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cancelbutton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private BitMatrix MakeBarcode(string output, int qrversion, int ec,int chartype)
        {
            while (true)
            {
                try
                {
                    ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
                    writer.Format = ZXing.BarcodeFormat.QR_CODE;
                    QrCodeEncodingOptions info = new QrCodeEncodingOptions();
                    if (qrversion > 0)
                    {
                        info.QrVersion = qrversion;
                    }
                    if (chartype == 1)
                        info.CharacterSet = "UTF-8";
                    else
                        info.CharacterSet = "ISO-8859-1";

                    info.DisableECI = true;
                    if (ec == 0)
                        info.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                    else if (ec == 1)
                        info.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
                    else if (ec == 2)
                        info.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                    else if (ec == 3)
                        info.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                    // No margin, and a 1 by 1 size, keep the matrix at one element per module, so
                    // Form_Load and Paint can do all the scaling.
                    info.Margin = 0;
                    info.Width = 1;
                    info.Height = 1;
                    writer.Options = info;
                    BitMatrix mac = writer.Encode(output);
                    return mac;
                }
                catch (Exception se)
                {
                    // On "Data too big" the version is raised by one and encoding is retried.
                    // Above 40 it gives up and returns null. Any other error also returns null
                    // after showing a message.
                    if (se.Message.IndexOf("Data too big") != -1)
                    {
                        qrversion++;
                        if (qrversion > 40)
                        {
                            qrversion = 40;
                            MessageBox.Show("生成二维码" + se.Message);
                            return null;
                        }
                        continue;
                    }
                    MessageBox.Show("生成二维码失败!详细原因:" + se.Message);
                    return null;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.m_bitMatrix != null)
            {
                using (SolidBrush bkBrush = new SolidBrush(Color.Transparent))
                {
                    e.Graphics.FillRectangle(bkBrush, new Rectangle(0, 0, this.pictureBox1.Width, this.pictureBox1.Height));
                }
                // The offsets centre the code in the panel. With 25 cells of 8.4 pixels the code
                // is 210 wide, so fx = (300 - 210) / 2 = 45.
                float fx = (this.pictureBox1.Width - this.m_matrixModule * this.m_bitMatrix.Width) / 2;
                float fy = (this.pictureBox1.Height - this.m_matrixModule * this.m_bitMatrix.Height) / 2;
                for (int y = 0; y < this.m_bitMatrix.Height; y++)
                {
                    for (int x = 0; x < this.m_bitMatrix.Width; x++)
                    {
                        float x0 = x * this.m_matrixModule;
                        float y0 = y * this.m_matrixModule;
                        // Only set cells are painted black, so clear cells show the panel's own
                        // background.
                        if (this.m_bitMatrix[x, y])
                        {
                            e.Graphics.FillRectangle(new SolidBrush(Color.Black),
                                new RectangleF(fx + x0, fy + y0, this.m_matrixModule, this.m_matrixModule));
                        }
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void timer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                string json = WeChatPayMain.Native_QueryOrder(out_trade_no);
                Newtonsoft.Json.Linq.JObject myData = Newtonsoft.Json.Linq.JObject.Parse(json);
                // The state is upper-cased before comparing, so any casing of SUCCESS matches. Any
                // other state waits for the next tick. A missing trade_state makes ToString throw,
                // and the catch below treats that like any query failure.
                if (myData != null && String.Compare(myData.GetValue("trade_state").ToString().ToUpper(), "SUCCESS") == 0)
                {
                    // Failures to read these two values are ignored, so payment still counts as
                    // done even if one or both values stay empty.
                    try
                    {
                        merchantid = myData.GetValue("mch_id").ToString();
                        transactionid = myData.GetValue("transaction_id").ToString();
                    }
                    catch
                    {
                    }
                    this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    this.Close();
                }
            }
            catch (Exception se)
            {
                // The timer is stopped before the message box, so no further tick can run while
                // the modal box is open.
                timer1.Stop();
                MessageBox.Show("查询订单状态出现错误:" + se.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                this.Close();
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WXPayForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, whether paid, cancelled, failed or via jhForm, so no query
            // fires once the dialog is gone.
            timer1.Stop();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // jhForm receives the same term and fee. A Yes there closes this dialog with Yes and
            // merchantid set to "PASSWORD", which lets the caller tell this path apart from a paid
            // order.
            jhForm delForm = new jhForm();
            delForm.softyears = this.softyears;
            delForm.softfee = this.softfee;
            delForm.ShowDialog();
            if (delForm.DialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                this.merchantid = "PASSWORD";
                this.transactionid = "";
                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pictureBox1 is a Panel whose whole image comes from pictureBox1_Paint. timer1 is created
        /// in components, so it is disposed with the form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WxPayForm));
            this.cancelbutton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelbutton
            // 
            resources.ApplyResources(this.cancelbutton, "cancelbutton");
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.Click += new System.EventHandler(this.cancelbutton_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.ForeColor = System.Drawing.Color.Blue;
            this.linkLabel2.Name = "linkLabel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::LannoVel.Properties.Resources.WXPay;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.LinkColor = System.Drawing.Color.DimGray;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // WXPayForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "WxPayForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WXPayForm_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelbutton;
        private System.Windows.Forms.Panel pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label linkLabel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
