/*
 * Shows a modal trial-or-renewal dialog where the user picks a one- or three-term licence,
 * confirms or pays through another dialog, and then has the licence extended both locally and on
 * the server. The Load handler localises the text. The two term buttons set mTimeries and call
 * jlaxsj, which checks connectivity and cloud login, refreshes the account through getUpdatePass,
 * and then opens either the jhForm confirmation or the WxPayForm payment dialog. A confirmed
 * purchase goes through jlsoftwareinstall, which updates CommonClass counters, rewrites the local
 * cek file via lscek, and records the install with a stored procedure. Non-cash payments then
 * start a worker thread that records a profit-sharing entry and polls WeChatPayMain until it
 * reports success.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;
using System.ServiceProcess;
using System.Runtime.CompilerServices;
using System.Threading;
using Label = System.Windows.Forms.Label;
using Button = System.Windows.Forms.Button;

namespace LannoVel
{
    /// <summary>
    /// Callers read DialogResult, which becomes Yes only after jlsoftwareinstall has run for a
    /// confirmed or paid purchase; closing any other way leaves it unset.
    /// </summary>
    public class AboutPayForm : Form
    {
        /// <summary>
        /// Connection string for every SqlConnection in this form, fetched once in the constructor.
        /// </summary>
        private string serverconn;
        /// <summary>
        /// SoftSymbol through softpassword are filled by getUpdatePass from reader columns 2, 0, 1,
        /// 3, 4, 5, 6, 7, 8, 9, 10 and 11 in field order; NULL columns keep the constructor
        /// defaults, and several of these values are sent back by jlsoftwareinstall.
        /// </summary>
        private string SoftSymbol;
        private string xAuthor;
        private string softcompanysymbol;
        private string telephone;
        private string cellphone;
        private string weixin;
        private int softyears;
        /// <summary>
        /// Starts at 1 so that, when the database leaves both columns NULL, softpassword -
        /// softyears is 1 - 0 = 1 and the install-limit check in getUpdatePass passes.
        /// </summary>
        private int softpassword;
        private int softvalidation;
        private int limitation;
        private DateTime softstartdate;
        private DateTime softenddate;
        private IContainer components;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;
        private RichTextBox richTextBox1;
        private Button button2;
        private Button button3;
        private Button button1;
        private Label label6;
        private Label label7;
        /// <summary>
        /// Set by the caller before the form is shown: true keeps the trial wording and enables the
        /// already-granted check in jlaxsj; false switches every caption to renewal text.
        /// </summary>
        public bool softvalidatefalse = true;
        /// <summary>
        /// Becomes true once WxPayForm returns No; from then on both term buttons bypass the
        /// payment dialog and go to jhForm.
        /// </summary>
        private bool click = false;
        private int mTimeries = 1;
        /// <summary>
        /// computerIP and computerLocation are split out of CommonClass.computerIPandLocation in
        /// jlsoftwareinstall and reused by the profit-sharing insert; both stay empty when the
        /// separator is absent.
        /// </summary>
        string computerIP = "";
        string computerLocation = "";
        /// <summary>
        /// Snapshot of CommonClass.sysmsg taken at construction and sent with both the install and
        /// the profit-sharing records.
        /// </summary>
        string Systemmessage = "";
	
		/// <summary>
		/// Gets serverconn from CommonClass.my_LSGetEn, resets the account fields, and copies
		/// sysmsg before the controls are built; both dates start at the current time until
		/// getUpdatePass supplies real ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public AboutPayForm()
        {
            serverconn = CommonClass.my_LSGetEn.LSGetDeString("14c01d071b02155b3d191905001b0c0d16013410000a1d0942401e16101a0a0a15060239181c031204410b110b190c181b0c70180d020c171712260c0b00081f043420202f53150a120f0e3e0f1b1c0239181c031204410b110b190c181b0c70100c1b410c0c03143318271d1a323b3e1f2a1e033e2b3c1b0f021b1c101409083015212329282f3e2d253f3336");
            SoftSymbol = "";
            xAuthor = "";
            softcompanysymbol = "";
            telephone = "";
            cellphone = "";
            weixin = "";
            softyears = 0;
            softpassword = 1;
            limitation = 0;
            softstartdate = System.DateTime.Now;
            softenddate = System.DateTime.Now;
            Systemmessage = CommonClass.sysmsg;
            InitializeComponent();
        }

		/// <summary>
		/// Load handler: first clamps the form to the primary screen's working area, then chooses
		/// captions by softvalidatefalse and the language prefix, checking zh-CN, then zh-TW, with
		/// English for everything else.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jlfwqzzq(object sender, EventArgs e)
        {
            int sswidth = Screen.PrimaryScreen.WorkingArea.Width;
            int ssheight = Screen.PrimaryScreen.WorkingArea.Height;
            // For example, a 1400-pixel-wide form on a 1366-pixel working area shrinks to 1366;
            // forms that already fit keep their designed size.
            if (this.Width > sswidth)
            {
                this.Width=sswidth;
            }
            if (this.Height > ssheight)
            {
                this.Height=ssheight;
            }
            if (softvalidatefalse)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh-CN"))
                {
                    // Agent ids above 10 get only the prompt; lower ids also get the notice about
                    // the integrated plug-in and printing software.
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "请选择试用时长（选择后点击确定）";
                    }
                    else
                    {
                        label5.Text = "请选择试用时长（选择后点击确定）"
                            + "\r\n\r\n特别注意：\r\n插件软件与打印软件合二为一，不需要单独下载和安装，直接点击打印即可集成打印和签名，无需再启动打印软件，请尊重知识产权，禁止侵权！";
                    }
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh-TW"))
                {
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "請選擇試用時長（選擇後點擊確定）";
                    }
                    else
                    {
                        label5.Text = "請選擇試用時長（選擇後點擊確定）"
                            + "\r\n\r\n特別注意：\r\n插件軟體與列印軟體合二爲一，不需要單獨下載和安裝，直接點選列印即可集成列印和簽名，無需再啟動列印軟體，請尊重智慧財產權，禁止侵權！";
                    }
                }
                else 
                {
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "Please select the trial time (click OK after selection)";
                    }
                    else
                    {
                        label5.Text = "Please select the trial time (click OK after selection)"
                            + "\r\n\r\nPlease note:\r\n\"Plug-in software\" and \"printing software\" are integrated into one. There is no need to download and install them separately. Just click Print to integrate printing and signing. There is no need to start the printing software. Please respect intellectual property rights and prohibit infringement.";
                    }
                }
            }
            else
            {
                // Renewal mode also retitles the form and replaces the term and payment captions;
                // both agent branches set the same prompt.
                if (CommonClass.LannoVelLanguage.StartsWith("zh-CN"))
                {
                    this.Text = "软件续费";
                    label1.Text = "续费时长:";
                    label3.Text = "请扫码支付";
                    label4.Text = "（支付成功后续费自动生效）";
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "请选择续费时长（选择后点击确定）";
                    }
                    else
                    {
                        label5.Text = "请选择续费时长（选择后点击确定）";
                    }
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh-TW"))
                {
                    this.Text = "軟體續費";
                    label1.Text = "續費時長:";
                    label3.Text = "請掃碼支付";
                    label4.Text = "（支付成功後續費自動生效）";
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "請選擇續費時長（選擇後点击確定）";
                    }
                    else
                    {
                        label5.Text = "請選擇續費時長（選擇後点击確定）";
                    }
                }
                else 
                {
                    this.Text = "Software renewal";
                    label1.Text = "Renewal Time:";
                    label3.Text = "Please use WeChat";
                    label4.Text = "to scan the QR code and pay (renewal takes effect after payment)";
                    if (CommonClass.softagentid > 10)
                    {
                        label5.Text = "Please select the renewal price (click OK after selection)";
                    }
                    else
                    {
                        label5.Text = "Please select the renewal price (click OK after selection)";
                    }
                }
            }
            // These two labels are set in every mode: the system message and a version line built
            // from CommonClass.softwareversion.
            label7.Text = CommonClass.sysmsg;
            label6.Text = "LannoVel V" + CommonClass.softwareversion + " --- 交流QQ:10000001";
        }

		/// <summary>
		/// Handler for button2: one term at fee 79. mTimeries is set before jlaxsj so that a later
		/// profit-sharing thread reports the matching term.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jhjjSoft(object sender, EventArgs e)
        {
            mTimeries = 1;
            jlaxsj(1, 79);
        }

		/// <summary>
		/// Handler for button1: three terms at fee 179, otherwise the same flow as the one-term
		/// button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void hnfzStandardSoft(object sender, EventArgs e)
        {
            mTimeries = 3;
            jlaxsj(3, 179);
        }

		/// <summary>
		/// Handler for button3: closes without setting DialogResult, so the caller sees no
		/// purchase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void qxqbjSoft(object sender, EventArgs e)
        {
            Close();
        }

		/// <summary>
		/// Dispatches a term choice. When online, it requires a cloud login, refuses a second
		/// trial, refreshes the account, and then routes by agent id. When offline, it goes
		/// straight to jhForm; jlsoftwareinstall then skips the database and only updates local
		/// state and the cek file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jlaxsj(int tyxs, int softfee)
        {
            if (CommonClass.computerOnline)
            {
                // Cloud_LoginForm must set CommonClass.CloudLogin for the flow to continue; if the
                // login is cancelled or fails, the method simply ends with this form still open.
                if (!CommonClass.CloudLogin)
                {
                    Cloud_LoginForm aboutsoftware = new Cloud_LoginForm();
                    aboutsoftware.ShowDialog();
                }
                if (CommonClass.CloudLogin)
                {
                    // jlsoftwareinstall sets defaultysms to 1, so in trial mode a second grant is
                    // refused: the message reports remaindaysPro and the form closes without
                    // DialogResult Yes.
                    if (CommonClass.defaultysms==1 && softvalidatefalse)
                    {
                        string messtr;
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-CN"))
                        {
                            messtr = "当天您已经试用了" + CommonClass.remaindaysPro.ToString() + "次试用插件，试用结束！\r\n如需购买或续费，请联系您的\"代理商\"，谢谢合作，合作共赢！";
                            // When CloudUserLogged is not 1, the note shows CloudUserLogged + 1
                            // machines; a value of 2, for example, displays 3.
                            if (CommonClass.CloudUserLogged != 1)
                            {
                                messtr = messtr + "\r\n\r\n（\"云账户\"已在" + (CommonClass.CloudUserLogged + 1).ToString() + "台机试用，如需在本机试用，请使用新的\"云账户\"！）";
                            }
                        }
                        else
                        {
                            messtr = "Today you have used the trial version " + CommonClass.remaindaysPro.ToString() + " times, and the trial will end soon!\r\nIf you need to purchase or renew, please contact your \"agent\", thank you for your cooperation, and win-win cooperation!";
                            if (CommonClass.CloudUserLogged != 1)
                            {
                                messtr = messtr + "\r\n\r\n(Trial \"Cloud account\" has been in " + (CommonClass.CloudUserLogged + 1).ToString() + " machines. If you need to use it on this machine, please use a new \"cloud account\"!)";
                            }
                        }
                        MessageBox.Show(messtr, "Restart", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        return;
                    }
                    else
                    {
                        // getUpdatePass may clear the login and close this form when the install
                        // limit is reached; the CloudLogin check below stops the purchase in that
                        // case.
                        getUpdatePass();
                        if (!CommonClass.CloudLogin)
                        {
                            return;
                        }
                        // Agent ids above 10 take the jhForm confirmation path; all other ids go
                        // through the WeChat payment dialog.
                        if (CommonClass.softagentid > 10)
                        {
                            jlaxsjDetail(tyxs, softfee);
                        }
                        else
                        {
                            jlaxsjAgency(tyxs, softfee);
                        }
                    }
                }
            }
            else 
            {
                jlaxsjDetail(tyxs, softfee);
            }
        }

		/// <summary>
		/// Reloads the logged-in account's fields by CloudUserID, reading columns by position, and
		/// then applies the install-limit rule, which can log the user out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void getUpdatePass()
        {
            using (SqlConnection conn = new SqlConnection(serverconn))
            {
                conn.Open();
                using (SqlCommand comm = new SqlCommand("lssfexeSelectUserCloudaccountUserid", conn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add(new SqlParameter("@userid", SqlDbType.NVarChar, 20)).Value = CommonClass.CloudUserID;
                    using (SqlDataReader dr = comm.ExecuteReader())
                    {
                        // Only the first row is used; when no row comes back, every field keeps
                        // its earlier value.
                        if (dr.Read())
                        {
                            if (!dr.IsDBNull(0))
                                xAuthor = (string)dr.GetString(0);
                            if (!dr.IsDBNull(1))
                                softcompanysymbol = (string)dr.GetString(1);
                            if (!dr.IsDBNull(2))
                                SoftSymbol = (string)dr.GetString(2);
                            if (!dr.IsDBNull(3))
                                softvalidation = dr.GetInt32(3);
                            if (!dr.IsDBNull(4))
                                softstartdate = dr.GetDateTime(4);
                            if (!dr.IsDBNull(5))
                                softenddate = dr.GetDateTime(5);
                            if (!dr.IsDBNull(6))
                                limitation = dr.GetInt32(6);
                            if (!dr.IsDBNull(7))
                                telephone = (string)dr.GetString(7);
                            if (!dr.IsDBNull(8))
                                cellphone = (string)dr.GetString(8);
                            if (!dr.IsDBNull(9))
                                weixin = (string)dr.GetString(9);
                            if (!dr.IsDBNull(10))
                                softyears = dr.GetInt32(10);
                            if (!dr.IsDBNull(11))
                                softpassword = dr.GetInt32(11);
                        }
                    }
                }
            }
            // A positive limitation becomes the shared remaining count and triggers the install
            // check; zero or a negative value resets remaindaysPro to 0 and skips the check.
            if (limitation>0)
            {
                CommonClass.remaindaysPro = limitation;
                // Example: softpassword 5 with softyears 5 gives 0, so the account counts as
                // exhausted; softpassword 6 would give 1 and pass.
                if (softpassword-softyears<=0)
                {
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh-CN")? "管理员账户("+ xAuthor + "): 已安装（使用）次数超限,如需继续在本机安装（使用），请联系管理员（"+ softpassword + "次所扣代金券，请充值后联系管理员赠送）！" : "Administrator account(" + xAuthor + "): The number of installations (usage) exceeds the limit. Please contact the system administrator to share account! (" + softpassword + "), the administrator's voucher has been deducted the number of rechargeable contact administrator donation)！", "Tips",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    // Clears all shared login state and resets CloudLogintrytimes to 3, so
                    // jlaxsj's CloudLogin check ends the flow and the next attempt needs a fresh
                    // login.
                    CommonClass.CloudLogin = false;
                    CommonClass.CloudUserID = "";
                    CommonClass.CloudUsername = "";
                    CommonClass.CloudUserLevel = 0;
                    CommonClass.CloudLogintrytimes = 3;
                    CommonClass.CloudUsermsg = "";
                    try
                    {
                        // The local cek file is removed as well; any failure here is ignored so
                        // the logout still completes.
                        if (File.Exists(CommonClass.ProgramDataPath + "cek"))
                        {
                            File.Delete(CommonClass.ProgramDataPath + "cek");
                        }
                    }
                    catch
                    {
                    }
                    Close();
                    return;
                }
            }
            else 
            {
                CommonClass.remaindaysPro = 0;
            }
        }

		/// <summary>
		/// Confirmation path: only a Yes from jhForm installs, recording "cash" as both merchant
		/// and transaction id so no profit sharing follows, and then closes this form with Yes; any
		/// other result leaves the form open.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jlaxsjDetail(int tyxs, int softfee)
        {
            jhForm aboutsoftware = new jhForm();
            aboutsoftware.softyears = tyxs;
            aboutsoftware.softfee = softfee;
            aboutsoftware.ShowDialog();
            if (aboutsoftware.DialogResult == DialogResult.Yes)
            {
                jlsoftwareinstall(tyxs, softfee, "cash", "cash");
                this.DialogResult = DialogResult.Yes;
                Close();
            }
        }

		/// <summary>
		/// WeChat path: shows WxPayForm with the term and fee, unless an earlier No already
		/// switched this form to the jhForm path through the click flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jlaxsjAgency(int tyxs, int softfee)
        {
            int SoftFeeY = softfee;
            if (click)
            {
                jlaxsjDetail(tyxs, SoftFeeY);
                return;
            }
            // Both term buttons are disabled while the payment dialog is open and re-enabled
            // whatever its result.
            button2.Enabled = false;
            button1.Enabled = false;
            WxPayForm wxmessage = new WxPayForm();
            wxmessage.softfee = SoftFeeY;
            wxmessage.softyears = tyxs;
            wxmessage.ShowDialog();
            button2.Enabled = true;
            button1.Enabled = true;
            if (wxmessage.DialogResult == DialogResult.Yes)
            {
                string mch_id = wxmessage.merchantid;
                string transactionid = wxmessage.transactionid;
                jlsoftwareinstall(tyxs, SoftFeeY, mch_id, transactionid);
                // Only transaction ids other than "cash" start profit sharing. It runs on its own
                // thread because its poll loop can sleep for up to ten minutes, and this lets the
                // form close at once.
                if (string.Compare(transactionid, "cash") != 0)
                {
                    Thread aThread = new Thread(delegate ()
                    {
                        wxpay_Native_ProfitSharing(transactionid, SoftFeeY);
                    });
                    aThread.Start();
                }
                this.DialogResult = DialogResult.Yes;
                Close();
            }
            else if (wxmessage.DialogResult == DialogResult.No)
            {//其他付款
                // No means another payment method was chosen; the form stays open, and the next
                // term click goes to jhForm.
                click = true;
            }
        }

		/// <summary>
		/// Applies a purchased term: it raises the shared remaining count, marks the trial as
		/// granted, rewrites the cek file, and, when online, records the install with the payment
		/// ids through a stored procedure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void jlsoftwareinstall(int tyxs, int softfee, string mch_id, string transactionid)
        {
            // Adds tyxs multiples of allowdaysPro; with tyxs 3 and allowdaysPro 30, for example,
            // remaindaysPro grows by 90.
            CommonClass.remaindaysPro += tyxs * CommonClass.allowdaysPro;
            CommonClass.defaultysms = 1;
            CommonClass.printerdrivernamepre = "";

			// The cek file is rewritten before any network call, so it reflects the new count even
			// when offline or when the database call fails.
			lscek();
            if (CommonClass.computerOnline)
            {
                try
                {
                    if(!string.IsNullOrEmpty(CommonClass.computerIPandLocation) && CommonClass.computerIPandLocation.IndexOf("%split%") != -1)
                    {
                        string[] ipandloca = CommonClass.computerIPandLocation.Split(new string[]{ "%split%" }, StringSplitOptions.None);
                        computerIP = ipandloca[0];
                        computerLocation = ipandloca[1];
                    }
                    // Database errors are swallowed; the shared counters and the cek file have
                    // already been updated by this point.
                    using (SqlConnection conn = new SqlConnection(serverconn))
                    {
                        conn.Open();
                        using (SqlCommand comm = new SqlCommand("lssfeyeSoftInstallJiahao", conn))
                        {
                            comm.CommandType = CommandType.StoredProcedure;
                            comm.Parameters.Add(new SqlParameter("@SoftSymbol", SqlDbType.NVarChar, CommonClass.computerSymbol.Length)).Value = CommonClass.computerSymbol;
                            comm.Parameters.Add(new SqlParameter("@userid", SqlDbType.NVarChar, 50)).Value = CommonClass.CloudUserID;
                            comm.Parameters.Add(new SqlParameter("@softcompanysymbol", SqlDbType.NVarChar, 50)).Value = softcompanysymbol;
                            comm.Parameters.Add(new SqlParameter("@xAuthor", SqlDbType.NVarChar, 50)).Value = SoftSymbol;
                            comm.Parameters.Add(new SqlParameter("@softvalidation", SqlDbType.Int)).Value = CommonClass.defaultysms;
                            comm.Parameters.Add(new SqlParameter("@limitation", SqlDbType.Int)).Value = CommonClass.remaindaysPro;
                            comm.Parameters.Add(new SqlParameter("@weixin", SqlDbType.NVarChar, 30)).Value = weixin;
                            comm.Parameters.Add(new SqlParameter("@computerip", SqlDbType.NVarChar)).Value = telephone;
                            comm.Parameters.Add(new SqlParameter("@remarks", SqlDbType.NVarChar)).Value = CommonClass.softwareversion.ToString() + ";;;" + CommonClass.defaultysms.ToString();
                            comm.Parameters.Add(new SqlParameter("@mch_id", SqlDbType.NVarChar, 50)).Value = mch_id;
                            comm.Parameters.Add(new SqlParameter("@transactionid", SqlDbType.NVarChar, 50)).Value = transactionid;
                            comm.Parameters.Add(new SqlParameter("@countryip", SqlDbType.NVarChar, 20)).Value = computerIP;
                            comm.Parameters.Add(new SqlParameter("@cocodelocation", SqlDbType.NVarChar, 50)).Value = computerLocation;
                            comm.Parameters.Add(new SqlParameter("@Systemmessage", SqlDbType.NVarChar, 50)).Value = Systemmessage;
                            comm.ExecuteNonQuery();
                            // CloudUsername takes the company symbol only after the procedure has
                            // executed without throwing.
                            CommonClass.CloudUsername = softcompanysymbol;
                        }
                    }
                }
                catch
                {
                }
            }
        }

		/// <summary>
		/// Builds a string from the jhsymbol value of the computer symbol, today's date twice and
		/// remaindaysPro, passes it through LSGetEnString twice, and writes the UTF-8 bytes to
		/// ProgramDataPath + "cek".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void lscek()
        {
            try
            {
                var z4 = lsfacilitate.GetComputerSymbol.jhsymbol(1, CommonClass.computerSymbol);
                // InvariantInfo keeps the yy/MM/dd separator a slash under any user culture, so
                // the stored text does not vary by locale.
                string satr = CommonClass.my_LSGetEn.LSGetEnString("50271a05153c3e3114181e065030091a1a110e0745" + z4 + "011b0e021405020412020f371b041e503f0c3d0c021a0e070f4345" + System.DateTime.Now.ToString("yy/MM/dd", DateTimeFormatInfo.InvariantInfo) + "4345" + CommonClass.remaindaysPro.ToString() + "4345" + System.DateTime.Now.ToString("yy/MM/dd", DateTimeFormatInfo.InvariantInfo));
                string xk = CommonClass.my_LSGetEn.LSGetEnString(satr);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(xk);
                // FileMode.Create replaces any existing cek file instead of appending to it.
                using (FileStream fs = new FileStream(CommonClass.ProgramDataPath + "cek",FileMode.Create))
                {
                    fs.Write(data,0,data.Length);
                }
            }
            catch(Exception)
            {
                // The failure is logged and shown in the user's language but not rethrown, so
                // jlsoftwareinstall carries on with the database record.
                CommonClass.saveToDebugFile("AboutPayForm: cek write error");
                if (CommonClass.LannoVelLanguage.StartsWith("zh-CN"))
                {
                     MessageBox.Show("0004-已推广用户数统计功能异常"
                                + "！\r\n\r\n已推广用户数统计功能经常异常,请\"关机\"，重启计算机，然后重新打开标签软件框，就可以恢复正常了,点击缓解，等待联网进行更新修复！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh-TW"))
                {
                    MessageBox.Show("0004-已推廣用戶數統計功能異常"
                                + "！\r\n\r\n已推廣用戶數統計功能經常異常,請「關機」，重啟計算機，然後重新打開標簽軟體欄，就可以恢復正常了,點擊緩解，等待聯網進行更新修復！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else 
                {
                     MessageBox.Show("0004-The popularized user statistics function is abnormal"
                                + "! \r\n\r\nThe popularized user statistics function is often abnormal. Please \"shut down\" and restart the computer. Then reopen the LannoVel to restore it to normal. Click to mitigate and wait for online update repair!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

		/// <summary>
		/// Runs on a worker thread: it records a profit-sharing row under a new bill number ("LS" +
		/// ticks + a random 0 to 998), then polls WeChatPayMain with the same transaction id, bill
		/// number and amount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void wxpay_Native_ProfitSharing(string tr_id, int xf)
        {
            //自动划账
            string mch_billno = "LS" + System.DateTime.Now.Ticks.ToString() + new Random().Next(999).ToString();
            // Amount in hundredths of the fee; for xf 79: 7900 * 0.99 = 7821, * 0.29 = 2268.09, +
            // 0.5 = 2268.59, truncated to 2268. For xf 179 the result is 5139.
            int xfx = (int)(xf * 100 * 0.99f * 0.29f + 0.5f);
            try
            {
                // If this insert fails, the error is ignored and polling still goes ahead.
                using (SqlConnection conn = new SqlConnection(serverconn))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("lssfexeInsertProfitsharingAll", conn))
                    {
                        comm.CommandType = CommandType.StoredProcedure;
                        comm.Parameters.Add(new SqlParameter("@transactionid", SqlDbType.NVarChar, 64)).Value = tr_id;
                        comm.Parameters.Add(new SqlParameter("@mch_billno", SqlDbType.NVarChar, 64)).Value = mch_billno;
                        comm.Parameters.Add(new SqlParameter("@amount", SqlDbType.Int)).Value = xfx;
                        comm.Parameters.Add(new SqlParameter("@receiver", SqlDbType.NVarChar, 100)).Value = "Type:" + mTimeries.ToString() + ";OpenId:二维码识别;ChannelId:二维码识别;Rate:二维码激活比例";
                        comm.Parameters.Add(new SqlParameter("@softfee", SqlDbType.Int)).Value = (xf * 100);
                        comm.Parameters.Add(new SqlParameter("@computerip", SqlDbType.NVarChar, 20)).Value = computerIP;
                        comm.Parameters.Add(new SqlParameter("@computerlocation", SqlDbType.NVarChar, 50)).Value = computerLocation;
                        comm.Parameters.Add(new SqlParameter("@Systemmessage", SqlDbType.NVarChar, 50)).Value = Systemmessage;
                        comm.Parameters.Add(new SqlParameter("@remarks", SqlDbType.NVarChar, 100)).Value = "LannoVel V" + CommonClass.softwareversion;
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
            }
            // At most ten attempts, each one after a 60-second sleep, so the thread can run for
            // about ten minutes; a reply containing SUCCESS ends the loop early.
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(60000);
                string str = WeChatPayMain.Native_ProfitSharing(tr_id, mch_billno, xfx);
                if (str.IndexOf("SUCCESS") != -1)
                {
                    break;
                }
                else
                {
                    // A reply containing PROCESSING or the timeout text deletes the recorded row
                    // for this bill; the loop then carries on with the same bill number.
                    if (str.IndexOf("PROCESSING") != -1 || str.IndexOf("通讯超时") != -1)
                    {
                        try
                        {
                            using (SqlConnection conn = new SqlConnection(serverconn))
                            {
                                conn.Open();
                                using (SqlCommand comm = new SqlCommand("lssfexeDeleteProfitsharingtransactionid", conn))
                                {
                                    comm.CommandType = CommandType.StoredProcedure;
                                    comm.Parameters.Add(new SqlParameter("@transactionid", SqlDbType.NVarChar, 64)).Value = tr_id;
                                    comm.Parameters.Add(new SqlParameter("@mch_billno", SqlDbType.NVarChar, 64)).Value = mch_billno;
                                    comm.ExecuteNonQuery();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Standard designer disposal: releases the container's components when disposing, then
		/// lets Form release its own resources.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// Creates the labels, text box and buttons from the form's resources; wires button2,
		/// button1 and button3 to the one-term, three-term and close handlers; and hooks Load to
		/// jlfwqzzq, so the captions are replaced once the form loads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutPayForm));
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.richTextBox1 = new RichTextBox();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button1 = new Button();
            this.label6 = new Label();
            this.label7 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.jhjjSoft);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.qxqbjSoft);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.hnfzStandardSoft);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // LannoVelPrintersetForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "LannoVelPrintersetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.jlfwqzzq);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
