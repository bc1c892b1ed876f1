/*
 * Shows a logged-in user's label files stored on a SQL Server and lets the user upload the active
 * label, open, download, delete and search them. Load makes sure a cloud login exists, showing a
 * login dialog if needed. getUserInfo then copies the user id, name and level from shared
 * CommonClass state, sets a file cap of 50 for level 0 or 200 otherwise, and fills the grid from a
 * stored procedure. Each server action opens its own SqlConnection and calls a stored procedure
 * keyed by user id and, where it needs one, file name. Designer column 0 of the grid holds a
 * "√"/"×" mark per row, which the open and delete buttons read; columns 1 to 3 come from the bound
 * table. searchIndex carries search progress between presses, so repeated searches walk down the
 * rows and wrap to the top.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace LannoVel
{
    public class Cloud_LabelListForm : Form
    {
        /// <summary>
        /// User id copied from CommonClass.CloudUserID by getUserInfo and the Activated handler;
        /// every server call returns early while it is empty.
        /// </summary>
        private string sUserId;
        /// <summary>
        /// User name copied from CommonClass, shown in linkUName and used to decide whether the
        /// user data is usable.
        /// </summary>
        private string suserName;
        /// <summary>
        /// User level copied from CommonClass; 0 gives a cap of 50 files, any other value of 0 or
        /// more gives 200, and a negative value makes getUserInfo stop before loading anything.
        /// </summary>
        private int luserLevel;
        //if the use level is 0, mayHaveSaveFileNumber=50, otherwise mayHaveSaveFileNumber=200;  
        private int mayHaveSaveFileNumber;
        /// <summary>
        /// Saved-file count taken from column 0 of the load result; it is never reset, so it keeps
        /// its earlier value when a load returns no non-null count.
        /// </summary>
        private int labelfilenumber;
        /// <summary>
        /// Owning main window, used for its MDI children, its active label window, new-label
        /// creation and title refresh after login or logout.
        /// </summary>
        private mainForm pmainform;
        /// <summary>
        /// 1-based grid row of the last search hit; the search subtracts 1 again to index the row.
        /// </summary>
        private int dataGridView1searchRow;
        /// <summary>
        /// Index of the first row the next search examines; it starts at 0, moves to one past each
        /// hit and wraps to 0 after the last row.
        /// </summary>
        private int searchIndex;
        /// <summary>
        /// Direction of the next header click on column 0: true makes that click mark every row "×"
        /// and sets it false, false makes the click mark every row "√" and sets it true.
        /// </summary>
        private bool dataGridView1SelectState;

        /// <summary>
        /// Builds the form around the given main window; user fields start empty with level -1, so
        /// nothing is loaded until a valid user is read.
        /// </summary>
        public Cloud_LabelListForm(mainForm mainform)
        {
            sUserId = "";
            suserName = "";
            luserLevel = -1;
            // This 100 stays in effect only while getUserInfo or the Activated handler find no
            // valid user; otherwise they replace it with 50 or 200.
            mayHaveSaveFileNumber = 100;   // default values newuser limited to 50
            dataGridView1searchRow = 1;
            dataGridView1SelectState = true;
            InitializeComponent();
            pmainform = mainform;
        }

        /// <summary>
        /// Load sequence: ensure login, fit the form on screen, load the file list, then warn about
        /// an expiring subscription.
        /// </summary>
        private void Cloud_LabelListForm_Load(object sender, EventArgs e)
        {
            //判断用户是否已经用菜单登录系统，如果已登录则显示用户注册的标签信息，否则显示新的提示
            if (!CommonClass.CloudLogin)
            {
                // The login dialog is modal, so CommonClass.CloudLogin can be checked again as
                // soon as it closes.
                Cloud_LoginForm mlogin = new Cloud_LoginForm();
                mlogin.ShowDialog();
                if (!CommonClass.CloudLogin) //如果还是没登录成功，退出该界面
                {
                    // Closing during Load stops the rest of the handler; the return keeps
                    // getUserInfo from running with no user.
                    this.Close();
                    return;
                }
                else
                {
                    // After a fresh login the main window title is refreshed so it shows the new
                    // user name.
                    pmainform.setFormTitle();  //set title user name                
                }
                
            }

            // Shrinks the form to the primary screen's working area when its designed size is
            // larger; smaller forms are left as they are.
            int iww = Screen.PrimaryScreen.WorkingArea.Width; int ihh = Screen.PrimaryScreen.WorkingArea.Height;
            if (this.Width > iww) { this.Width = iww; } if (this.Height > ihh) { this.Height = ihh; }

            // Runs after the login check, because getUserInfo reads the user id that login stores
            // in CommonClass.
            getUserInfo();   //获取用户名等信息，显示数据
            

            // The renewal warning appears only while defaultysms is positive and fewer than 10
            // days remain, for example 7 days gives the warning and 12 does not.
            if (CommonClass.defaultysms > 0 && CommonClass.remaindaysPro < 10)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("Cloud" + CommonClass.remaindaysPro.ToString() + "天，推荐续费试用，以免影响业务。点击菜单“在线打印 / 已购在线打印模板”，在新窗口底部选择“续费”。", "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Cloud " + CommonClass.remaindaysPro.ToString() + " days, recommended renewal, in order not to affect business. Click Menu Online Print / Bought Online Print template select, click Renew at the bottom of new window.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }       
        }

        /// <summary>
        /// Rebuilds the grid from the server and updates the used/allowed counter; called on load
        /// and again after each save or delete so the list matches the server.
        /// </summary>
        private void getUserInfo()  //获取用户名等信息，显示数据
        {
            #region
            sUserId = CommonClass.CloudUserID;
            suserName = CommonClass.CloudUsername;
            luserLevel = CommonClass.CloudUserLevel;
            // Stops without touching the grid when any user field is missing or the level is
            // negative.
            if (string.IsNullOrEmpty(sUserId) || string.IsNullOrEmpty(suserName) || luserLevel < 0)
                return;
            if (luserLevel == 0)
            {
                linkUName.Text = suserName; mayHaveSaveFileNumber = 50;
            }
            else
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    linkUName.Text = suserName + " [用户]";
                }
                else
                {
                    linkUName.Text = suserName + " [User]";
                }
                mayHaveSaveFileNumber = 200;  
            }
            #endregion

            // The table's sort is declared now and applied later by ToTable, so rows can be added
            // in the order the server returns them.
            DataTable da = new DataTable();
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                da.Columns.Add("条码文件名称", typeof(string)); da.Columns.Add("创建日期", typeof(DateTime));
                da.Columns.Add("选", typeof(string));  da.DefaultView.Sort = "创建日期 DESC";
            }
            else
            {
                da.Columns.Add("Barcode File Name", typeof(string)); da.Columns.Add("Creation date", typeof(DateTime));
                da.Columns.Add("Choose", typeof(string)); da.DefaultView.Sort = "Creation date DESC";
            }
            try
            {
                // The connection string is the result of LSGetDeString applied to
                // CloudConst.LabelSQLCs; each call in this form builds its connection the same
                // way.
                using (SqlConnection msc = new SqlConnection(CommonClass.my_LSGetEn.LSGetDeString(CloudConst.LabelSQLCs)))
                {
                    msc.Open();
                    using (SqlCommand cmd = new SqlCommand("dbo.Cloud_UserBarcodeFileLoad", msc))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                        // @id_top passes the cap (50 or 200), so the procedure receives the number
                        // of files this level may hold.
                        cmd.Parameters.Add(new SqlParameter("@id_top", SqlDbType.Int)).Value = mayHaveSaveFileNumber;
                        using (SqlDataReader mdr = cmd.ExecuteReader())
                        {
                            while (mdr.Read())
                            {
                                // Column 0 holds the user's file count; when several rows carry
                                // it, the last non-null value read wins.
                                if (!mdr.IsDBNull(0))
                                {
                                    labelfilenumber = mdr.GetInt32(0);
                                }
                                // Only rows with a non-null file name become grid rows; the date
                                // is set only when present and is left empty otherwise.
                                if (!mdr.IsDBNull(1))
                                {
                                    DataRow mr = da.NewRow();
                                    mr[0] = mdr.GetString(1);
                                    if (!mdr.IsDBNull(2))
                                    {
                                        DateTime mtime = mdr.GetDateTime(2);
                                        mr[1] = mtime;
                                    }
                                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                    {
                                        mr[2] = "";
                                    }
                                    else
                                    {
                                        mr[2] = "";
                                    }
                                    da.Rows.Add(mr);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // ToTable copies the view in its sort order, so the grid shows the newest creation
            // date first.
            da = da.DefaultView.ToTable();
            // Clearing DataSource first makes the grid drop the old bound columns before binding
            // the new table.
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = da;
            // Indexes start at 1 because designer column 0 (the mark column) comes before the
            // three bound columns: 1 is the name, 2 the date, 3 the choose column.
            dataGridView1.Columns[1].Width = 500;
            dataGridView1.Columns[2].Width = 140;
            dataGridView1.Columns[3].Width = 140;
            
            linkLabelsize.Text = labelfilenumber.ToString() + "/" + mayHaveSaveFileNumber.ToString();  //标签已保存数量
            // Warns when fewer than 10 slots remain; for example 195 of 200 leaves 5, so the note
            // is shown, while 150 of 200 leaves 50 and hides it.
            if ((mayHaveSaveFileNumber - labelfilenumber) < 10)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    linklabelinfo.Text = "条码可用空间已不多，必要时考虑升级用户！";
                }
                else
                {
                    linklabelinfo.Text = "The barcode file space is running low, please to consider to upgrade the user！";
                }
                linklabelinfo.Visible = true;
            }
            else
            {
                linklabelinfo.Text = ""; linklabelinfo.Visible = false;
            }
        }

        /// <summary>
        /// Logs out only after the user answers Yes to the prompt in the current language.
        /// </summary>
        private void linkLabelLogout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)  //退出登录
        {
            if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? CloudConst.PromptExitLogin : CloudConst.PromptExitLoginEn, "", MessageBoxButtons.YesNo,MessageBoxIcon.Information) == DialogResult.Yes)
            {
                logout();
            }
        }
        /// <summary>
        /// Public so other windows can end the session; it resets all shared login state in
        /// CommonClass, sets the try count back to 3 and closes this form.
        /// </summary>
        public void logout()
        {
            CommonClass.CloudLogin = false; CommonClass.CloudUserID = ""; CommonClass.CloudUsername = ""; CommonClass.CloudUserLevel = 0; CommonClass.CloudLogintrytimes = 3;
            CommonClass.CloudUsermsg = "";
            try
            {
                // Removes the file Onlinepsw.dat under ProgramDataPath; any file error is ignored
                // so logout still finishes.
                if (File.Exists(CommonClass.ProgramDataPath + "Onlinepsw.dat"))
                {
                    File.Delete(CommonClass.ProgramDataPath + "Onlinepsw.dat");
                }
            }
            catch { }
            // The title is refreshed before Close so the main window no longer shows the user.
            pmainform.setFormTitle();
            Close();
        }

        /// <summary>
        /// Wired to button1: uploads the active label window's content to the server under its
        /// window title, asking before it overwrites a file of the same name.
        /// </summary>
        private void buttondelete_Click(object sender, EventArgs e)
        {           
            // With no active MDI child the handler does nothing.
            LabelForm m_lbn = (LabelForm)pmainform.ActiveMdiChild;
            if (m_lbn != null)
            {
               
                // The stored name is the window title with "__" appended once (a label opened from
                // the cloud already carries it). The same string is used for the duplicate test and
                // for the save.
                string savenowfilename = m_lbn.Text.EndsWith("__") ? m_lbn.Text : m_lbn.Text + "__";
                if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? CloudConst.Promptd1 + savenowfilename + CloudConst.Promptd2 : CloudConst.Promptd1En + savenowfilename + CloudConst.Promptd3En, "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // The label supplies its serialized bytes; null means nothing to upload and
                    // the handler stops without a message.
                    byte[] barcodestreamdata = m_lbn.getSaveFileData();
                    if (barcodestreamdata == null)  //如果没有保存的数据则返回
                        return;
                    if (string.IsNullOrEmpty(sUserId))
                        return;

                    try
                    {
                        //检查是否已有同名的条码文件，如有则询问是否覆盖保存
                        using (SqlConnection sqlConnectionaa = new SqlConnection(CommonClass.my_LSGetEn.LSGetDeString(CloudConst.LabelSQLCs)))
                        {
                            sqlConnectionaa.Open();

                            // Stays 0 unless the test procedure returns a positive count for this
                            // user and name.
                            int httopindex = 0; //不为0表示有文件名相同的重复,
                            using (SqlCommand cmdaa = new SqlCommand("dbo.Cloud_UserBarcodeFileTest", sqlConnectionaa))
                            {
                                cmdaa.CommandType = CommandType.StoredProcedure;
                                cmdaa.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                                cmdaa.Parameters.Add(new SqlParameter("@Name_file", SqlDbType.NVarChar, 50)).Value = savenowfilename;
                                using (SqlDataReader mdraa = cmdaa.ExecuteReader())
                                {
                                    while (mdraa.Read())
                                    {
                                        if (!mdraa.IsDBNull(0))
                                        {
                                            httopindex = mdraa.GetInt32(0);
                                        }

                                    }
                                }
                            }
                            // A positive count means a file with this name exists; declining the
                            // overwrite prompt leaves the server unchanged.
                            if (httopindex > 0)//如果存在同名的条码文件，则进行覆盖操作
                            {
                                if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? CloudConst.Promptd4 + savenowfilename + CloudConst.Promptd5 : CloudConst.Promptd4En + savenowfilename + CloudConst.Promptd6En, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                                {
                                    return; //如果不覆盖则退出
                                }
                            }
                            //保存
                            using (SqlCommand cmd = new SqlCommand("Cloud_UserBarcodeFileNew", sqlConnectionaa))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                                cmd.Parameters.Add(new SqlParameter("@Name_file", SqlDbType.NVarChar, 50)).Value = savenowfilename;
                                // The bytes are sent as an Image parameter whose size is the array
                                // length, so the whole label is passed in one value.
                                cmd.Parameters.Add(new SqlParameter("@FileStream", SqlDbType.Image, barcodestreamdata.Length, ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Default, barcodestreamdata));
                                cmd.Parameters.Add(new SqlParameter("@Ver_Soft", SqlDbType.NVarChar, 50)).Value = CommonClass.sysmsg;
                                // The note joins the software version and defaultysms with a
                                // full-width semicolon.
                                cmd.Parameters.Add(new SqlParameter("@note", SqlDbType.NVarChar)).Value = CommonClass.softwareversion.ToString() + "；" + CommonClass.defaultysms.ToString();
                                cmd.ExecuteNonQuery();
                                cmd.Dispose();
                            }
                        }

                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show("" + CloudConst.messgeinfo1, "Cloud标签", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("" + CloudConst.messgeinfo1En, "Cloud", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Reloads the list so the new file and the updated counter appear at once.
                        getUserInfo();
                    }
                    catch
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show("" + CloudConst.messgeinfo2, "条码保存", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("" + CloudConst.messgeinfo2En, "Barcode", MessageBoxButtons.OK, MessageBoxIcon.Error);                            
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Toggles the mark in column 0 of each selected row: empty or "×" becomes "√", anything
        /// else becomes "×". Called by the space key and by clicks on column 0.
        /// </summary>
        private void buttondelete_Click_1(object sender, EventArgs e)
        {
            foreach (DataGridViewRow m_row in dataGridView1.SelectedRows)
            {
                object strfile = m_row.Cells[0].Value;
                if (strfile == null)
                {
                    // An empty cell has never been marked, so the first toggle marks it "√".
                    m_row.Cells[0].Value = "√";
                    continue;
                }
                if (string.Compare(strfile.ToString(), "×") == 0)
                {
                    m_row.Cells[0].Value = "√";
                }
                else
                {
                    m_row.Cells[0].Value = "×";
                    // After a row is set to "×", the next header click marks every row "√" instead
                    // of "×".
                    dataGridView1SelectState = false;
                }
            }
        }

        /// <summary>
        /// Space in the grid toggles the marks of the selected rows.
        /// </summary>
        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')  //選中行
            {
                buttondelete_Click_1(null, null);
            }
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            // HitTest gives row -1 for the column header row, which lets one handler tell header
            // clicks from row clicks.
            DataGridView.HitTestInfo hti = dataGridView1.HitTest(e.X, e.Y);
            int iRow = hti.RowIndex; //行
            int iCol = hti.ColumnIndex; //列       
            // A click on the header of column 0 sets the same mark on every row, and the mark used
            // alternates between clicks.
            if (iRow == -1 && iCol == 0) //表头第一个列按鈕全选与全不选
            {
                if (dataGridView1SelectState)
                {
                    for (int i = 0; i < dataGridView1.RowCount; i++)
                    {
                        dataGridView1.Rows[i].Cells[0].Value = "×";
                    }
                    dataGridView1SelectState = false;
                }
                else
                {
                    for (int i = 0; i < dataGridView1.RowCount; i++) 
                    {
                        dataGridView1.Rows[i].Cells[0].Value = "√";
                    }
                    dataGridView1SelectState = true;
                }
            }
            else if (iRow > -1 && iCol == 0 && dataGridView1.SelectedRows.Count > 0)  //选中行  
            {
                // A click on column 0 of a data row toggles the marks of every selected row, not
                // only the clicked one.
                buttondelete_Click_1(null, null);  //选中行
            }
        }

        /// <summary>
        /// Fills each row header with its 1-based position whenever a row's state changes, so
        /// headers read 1, 2, 3 and so on.
        /// </summary>
        private void dataGridView1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The search button forwards to the shared search routine, which Enter in the search box
        /// also calls.
        /// </summary>
        private void buttontop_Click(object sender, EventArgs e) 
        {
            buttontop_Click_1(null, null);
        }

        //searchIndex 表示从哪一行往后搜索，有效搜索后自动+1，到末尾后从第一行重新开始。
        //dataGridView1searchRow 用于标志这次有效搜索的行数。
        private void buttontop_Click_1(object sender, EventArgs e) //搜索
        {
            // An empty key does nothing and leaves the position unchanged.
            if (textBoxsearchkey.TextLength == 0)  //如果没有搜索的关键词则返回
                return;

            // The button stays disabled while the loop runs and is enabled again on every way out.
            buttontop.Enabled = false;
            while (true)
            {
                int icount = -1;
                // Scans rows from searchIndex and every column in each row; Contains is
                // case-sensitive and also checks the mark and date cells as text.
                for (int i = searchIndex; i < dataGridView1.Rows.Count; i++)
                {
                    for (int j = 0; j < dataGridView1.Columns.Count; j++)
                    {
                        object oo = dataGridView1.Rows[i].Cells[j].Value;
                        if (oo != null)
                        {
                            if (oo.ToString().Contains(textBoxsearchkey.Text))
                            {
                                icount = i; searchIndex = i + 1;
                                if (searchIndex == dataGridView1.Rows.Count)
                                {
                                    searchIndex = 0;
                                }
                                // This break leaves only the column loop; the row loop stops
                                // through the icount == i test below.
                                break;
                            }
                        }
                    }
                    // icount equals i only when this row matched, which ends the row scan at the
                    // first hit.
                    if (icount == i)
                        break;
                }
                // Example with 5 rows matching at rows 1 and 3, starting at 0: the first press
                // selects row 1 and sets searchIndex 2, the next selects row 3 and sets 4, the
                // third scans row 4, finds nothing, restarts at 0 and selects row 1 again.
                if (icount > -1)
                {
                    dataGridView1searchRow = icount + 1;  // 1 top row 100
                    // Setting CurrentCell scrolls the hit into view, and with full-row selection
                    // the whole row is highlighted.
                    dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1searchRow - 1].Cells[0];
                    dataGridView1.Rows[dataGridView1searchRow - 1].Selected = true;
                    break;
                }
                else
                {
                    // A miss from row 0 means no row matches anywhere, so the user is told and the
                    // loop ends; a miss that started lower wraps to 0 and scans once more.
                    if (searchIndex == 0)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show(CloudConst.messgeinfo3, CloudConst.warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {

                            MessageBox.Show(CloudConst.messgeinfo3En, CloudConst.warningEn, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;
                    }
                    else //turn to first
                    {
                        searchIndex = 0;
                    }
                }
            }
            buttontop.Enabled = true;
        }

        /// <summary>
        /// Enter runs the search, and Space toggles the marks of the selected grid rows, the same
        /// as Space inside the grid.
        /// </summary>
        private void textBoxsearchkey_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)  //回车鍵
            {
                buttontop_Click_1(null, null);
            }
            if (e.KeyCode == Keys.Space)  //選中行
            {
                buttondelete_Click_1(null, null);
            }
        }

        /// <summary>
        /// Single click on column 3 of a data row downloads each selected row's file, one save
        /// dialog per file.
        /// </summary>
        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)  //download barcode
        {            
            DataGridView.HitTestInfo hti = dataGridView1.HitTest(e.X, e.Y);
            int iRow = hti.RowIndex; //行
            int iCol = hti.ColumnIndex; //列       
            if (iRow >= 0 && iCol == 3 && dataGridView1.SelectedRows.Count > 0)  //选中行   //另存为文件  
            {
                foreach (DataGridViewRow m_row in dataGridView1.SelectedRows)
                {
                    // Cell 1 holds the file name, which is the key the server lookup uses.
                    object strfile = m_row.Cells[1].Value;
                    if (strfile != null)
                    {
                        string filename = strfile.ToString();
                        CloudLabelSaveFileElectronicXls(filename);
                    }
                }                
            }
        }

        /// <summary>
        /// Double click on the name column opens every selected row's file as a label and then
        /// closes this list.
        /// </summary>
        private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)  //open barcode
        {
            DataGridView.HitTestInfo hti = dataGridView1.HitTest(e.X, e.Y);
            int iRow = hti.RowIndex; //行
            int iCol = hti.ColumnIndex; //列       
            if (iRow == -1 && iCol == 0) //表头第一个列按鈕全选与全不选
            {
                // A header double-click on column 0 is already handled by the MouseUp toggle, so
                // it does nothing more here.
                return;
            }
            else if (iRow > -1 && iCol == 1 && dataGridView1.SelectedRows.Count > 0)  //选中行   //双击打开文件  
            {
                foreach (DataGridViewRow m_row in dataGridView1.SelectedRows)
                {
                    object strfile = m_row.Cells[1].Value;
                    if (strfile != null)
                    {
                        string filename = strfile.ToString();
                        CloudLabelOpenFileElectronicXls(filename);
                    }
                }
                // The form closes after the opens even if some failed, because each open shows its
                // own error.
                this.Close();
            }
        }

        //打开所选文件标签
        private void CloudLabelOpenFileElectronicXls(string filename)
        {
            if (string.IsNullOrEmpty(sUserId))
                return;
            try
            {
                byte[] fileStream = null;
                using (SqlConnection msc = new SqlConnection(CommonClass.my_LSGetEn.LSGetDeString(CloudConst.LabelSQLCs)))
                {
                    msc.Open();
                    using (SqlCommand cmd = new SqlCommand("dbo.Cloud_UserBarcodeFileLoadOne", msc))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                        cmd.Parameters.Add(new SqlParameter("@Name_file", SqlDbType.NVarChar, 50)).Value = filename;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Read is called once; HasRows then tells an empty result apart, and
                            // an empty result returns with no message.
                            reader.Read();
                            if (!reader.HasRows)
                            {
                                reader.Close(); msc.Close();
                                return;
                            }
                            else
                            {
                                // GetBytes with a null buffer returns the field's total length,
                                // which sizes the array; the second call copies the bytes into it.
                                fileStream = new byte[Convert.ToInt32(reader.GetBytes(0, 0, null, 0, Int32.MaxValue))];
                                reader.GetBytes(0, 0, fileStream, 0, fileStream.Length);
                                reader.Close();
                            }
                        }
                    }

                }
                if (fileStream != null)
                {
                    LabelForm mb_lbxls; //页面只能打开一个相同名的文档;
                    // Only one window per file name: a match brings the existing window to the
                    // front and the downloaded bytes are dropped.
                    if (pmainform.MdiChildren.Length > 0)
                    {
                        for (Int32 i = 0; i < pmainform.MdiChildren.Length; i++)
                        {
                            LabelForm m_lbxls = (LabelForm)pmainform.MdiChildren[i];
                            //已经有相同的文件名文件，直接显示文件
                            if (string.Compare(m_lbxls.savefilepathname, filename) == 0)
                            {
                                m_lbxls.Activate();
                                return;
                            }
                        }
                    }
                    // CreatNewlabel is expected to make the new label the active MDI child, which
                    // the next line reads before loading the bytes.
                    pmainform.CreatNewlabel(false, filename);
                    mb_lbxls = (LabelForm)pmainform.ActiveMdiChild;
                    if (mb_lbxls != null)
                    {
                        mb_lbxls.OpenLabelStream(filename, fileStream);
                    }
                }
            }
            catch
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show(CloudConst.messgeinfo4, "条码打开", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(CloudConst.messgeinfo4En, "Barcode", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        //另存所选文件标签
        private void CloudLabelSaveFileElectronicXls(string filename)
        {
            if (string.IsNullOrEmpty(sUserId))
                return;
            try
            {
                byte[] fileStream = null;
                using (SqlConnection msc = new SqlConnection(CommonClass.my_LSGetEn.LSGetDeString(CloudConst.LabelSQLCs)))
                {
                    msc.Open();
                    using (SqlCommand cmd = new SqlCommand("dbo.Cloud_UserBarcodeFileLoadOne", msc))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                        cmd.Parameters.Add(new SqlParameter("@Name_file", SqlDbType.NVarChar, 50)).Value = filename;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            reader.Read();
                            if (!reader.HasRows)
                            {
                                reader.Close(); msc.Close();
                                return;
                            }
                            else
                            {
                                fileStream = new byte[Convert.ToInt32(reader.GetBytes(0, 0, null, 0, Int32.MaxValue))];
                                reader.GetBytes(0, 0, fileStream, 0, fileStream.Length);
                                reader.Close();
                            }
                        }
                    }

                }
                if (fileStream != null)
                {
                    // The dialog starts with the server name, and the filter offers .bcl, .xlsx or
                    // any file.
                    saveFileDialog1.FileName = (filename);

                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        saveFileDialog1.Filter = "条码文件(*.bcl)|*.bcl|MS Excel-文档(*.xlsx)|*.xlsx|所有文件(*.*)|*.*";
                    }
                    else
                    {
                        saveFileDialog1.Filter = "Barcode files(*.bcl)|*.bcl|MS Excel Document(*.xlsx)|*.xlsx|All files(*.*)|*.*";
                    }
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        string file_path = saveFileDialog1.FileName;
                        if (file_path.Length > 0)
                        {
                            try
                            {
                                // FileMode.Create replaces any existing file at the path, so the
                                // file ends up holding only the downloaded bytes.
                                using (FileStream fileStream2 = new FileStream(file_path, FileMode.Create))
                                {
                                    fileStream2.Write(fileStream, 0, fileStream.Length);
                                    fileStream2.Flush();
                                }
                            }
                            catch
                            {
                                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                {
                                    MessageBox.Show(CloudConst.messgeinfo2, "文件保存失败", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                }
                                else
                                {
                                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                    {
                                        MessageBox.Show(CloudConst.messgeinfo2, "File save failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    }
                                    else
                                    {
                                        MessageBox.Show(CloudConst.messgeinfo2En, "File save failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show(CloudConst.messgeinfo4, "条码打开", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(CloudConst.messgeinfo4En, "Barcode", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        //删除选中的条码文件
        private void button2_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? CloudConst.Prompt1 : CloudConst.Prompt1En, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            int ifile=0;
            // Walks all rows, not the selection, because the column 0 marks decide what is
            // deleted.
            foreach (DataGridViewRow m_row in dataGridView1.Rows)
            {
                object strfile = m_row.Cells[0].Value;
                if (strfile != null)
                {
                    if (string.Compare(strfile.ToString(), "√") == 0)
                    {
                        object strfile2 = m_row.Cells[1].Value;
                        if (strfile2 != null)
                        {
                            string filename = strfile2.ToString();
                            deleteCloudFileElectronicXls(filename);
                            // The count goes up for each marked row passed to the delete call,
                            // whether the server removed it or not, since that call ignores
                            // errors.
                            ifile++;
                        }
                    }
                }
            }
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                MessageBox.Show(CloudConst.messgeinfo5 + ifile.ToString() + CloudConst.messgeinfo6, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(ifile.ToString() + CloudConst.messgeinfo6En, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Reloading afterwards shows which files actually remain and updates the counter.
            getUserInfo();
        }

        /// <summary>
        /// Removes one named file for the current user on the server; an empty user or name, or any
        /// server error, leaves things unchanged without a message.
        /// </summary>
        private void deleteCloudFileElectronicXls(string filename)
        {
            
            if (string.IsNullOrEmpty(sUserId) || string.IsNullOrEmpty(filename))
                return;
            try
            {
                using (SqlConnection msc = new SqlConnection(CommonClass.my_LSGetEn.LSGetDeString(CloudConst.LabelSQLCs)))
                {
                    msc.Open();
                    using (SqlCommand cmd = new SqlCommand("dbo.Cloud_UserBarcodeFileDel", msc))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@ID_user", SqlDbType.NVarChar, 20)).Value = sUserId;
                        cmd.Parameters.Add(new SqlParameter("@Name_file", SqlDbType.NVarChar, 50)).Value = filename;
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        //打开选中的条码文件
        private void button3_Click(object sender, EventArgs e)
        {
            int ifile = 0;
            foreach (DataGridViewRow m_row in dataGridView1.Rows)
            {
                object strfile = m_row.Cells[0].Value;
                if (strfile != null)
                {
                    if (string.Compare(strfile.ToString(), "√") == 0)
                    {
                        object strfile2 = m_row.Cells[1].Value;
                        if (strfile2 != null)
                        {
                            string filename = strfile2.ToString();
                            CloudLabelOpenFileElectronicXls(filename);
                            ifile++;
                        }
                    }
                }
            }
            if (ifile > 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Opens the user information dialog modally and passes this form to it.
        /// </summary>
        private void linkLabelchangeuser_LinkClicked(object sender, EventArgs e)
        {
            Cloud_UserInfoForm mf = new Cloud_UserInfoForm(this);
            mf.ShowDialog();
        }

        /// <summary>
        /// Runs each time the form gains focus, so a level changed elsewhere updates the name label
        /// and cap at once; it does not reload the grid or the file count.
        /// </summary>
        private void Cloud_LabelListForm_Activated(object sender, EventArgs e)  //refresh user data
        {
            sUserId = CommonClass.CloudUserID;
            suserName = CommonClass.CloudUsername;
            luserLevel = CommonClass.CloudUserLevel;
            if (string.IsNullOrEmpty(sUserId) || string.IsNullOrEmpty(suserName) || luserLevel < 0)
                return;
            if (luserLevel == 0)
            {
                linkUName.Text = suserName; mayHaveSaveFileNumber = 50;
            }
            else
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    linkUName.Text = suserName + " [用户]";
                }
                else
                {
                    linkUName.Text = suserName + " [User]";
                }
                mayHaveSaveFileNumber = 200;
            }          
            //修改刚刚授权成功，旧窗口显示没有授权的问题
            linkLabelsize.Text = labelfilenumber.ToString() + "/" + mayHaveSaveFileNumber.ToString();  //标签已保存数量
        }

        /// <summary>
        /// Opens the payment dialog; a Yes result shows a notice in the current language, and a
        /// logged-in level 0 user is moved to level 1 first.
        /// </summary>
        private void upsoft_btn_login_Click(object sender, LinkLabelLinkClickedEventArgs e)  //upgrade link
        {
            AboutPayForm mflogin = new AboutPayForm() { softvalidatefalse = false };
            mflogin.ShowDialog();

            if (mflogin.DialogResult == DialogResult.Yes)
            {
                if (CommonClass.CloudLogin && CommonClass.CloudUserLevel == 0)
                {
                    // Only the shared level changes here; when this form is activated again, its
                    // Activated handler reads level 1 and shows the cap of 200.
                    CommonClass.CloudUserLevel = 1;
                }
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("" + CloudConst.Prompt2, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("" + CloudConst.Prompt2En, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        /// <summary>
        /// Designer container for non-visual components, disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components only when disposing from code, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Column1 is added before any data binding, which makes it grid column 0
        /// (the mark column), and the grid is read-only with full-row selection. The Load,
        /// Activated, grid and button handlers above are connected here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cloud_LabelListForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linkLabelupgrade = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.linklabelinfo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxsearchkey = new System.Windows.Forms.TextBox();
            this.linkLabelLogout = new System.Windows.Forms.LinkLabel();
            this.buttontop = new System.Windows.Forms.Button();
            this.linkLabelsize = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.linkUName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkLabelupgrade);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.linklabelinfo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxsearchkey);
            this.groupBox1.Controls.Add(this.linkLabelLogout);
            this.groupBox1.Controls.Add(this.buttontop);
            this.groupBox1.Controls.Add(this.linkLabelsize);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.linkUName);
            this.groupBox1.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // linkLabelupgrade
            // 
            resources.ApplyResources(this.linkLabelupgrade, "linkLabelupgrade");
            this.linkLabelupgrade.Name = "linkLabelupgrade";
            this.linkLabelupgrade.TabStop = true;
            this.linkLabelupgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.upsoft_btn_login_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // linklabelinfo
            // 
            resources.ApplyResources(this.linklabelinfo, "linklabelinfo");
            this.linklabelinfo.ForeColor = System.Drawing.Color.Blue;
            this.linklabelinfo.Name = "linklabelinfo";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxsearchkey
            // 
            resources.ApplyResources(this.textBoxsearchkey, "textBoxsearchkey");
            this.textBoxsearchkey.Name = "textBoxsearchkey";
            this.textBoxsearchkey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxsearchkey_KeyDown);
            // 
            // linkLabelLogout
            // 
            resources.ApplyResources(this.linkLabelLogout, "linkLabelLogout");
            this.linkLabelLogout.Name = "linkLabelLogout";
            this.linkLabelLogout.TabStop = true;
            this.linkLabelLogout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLogout_LinkClicked);
            // 
            // buttontop
            // 
            resources.ApplyResources(this.buttontop, "buttontop");
            this.buttontop.Name = "buttontop";
            this.buttontop.UseVisualStyleBackColor = true;
            this.buttontop.Click += new System.EventHandler(this.buttontop_Click);
            // 
            // linkLabelsize
            // 
            resources.ApplyResources(this.linkLabelsize, "linkLabelsize");
            this.linkLabelsize.Name = "linkLabelsize";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // linkUName
            // 
            resources.ApplyResources(this.linkUName, "linkUName");
            this.linkUName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkUName.ForeColor = System.Drawing.Color.Blue;
            this.linkUName.Name = "linkUName";
            this.linkUName.Click += new System.EventHandler(this.linkLabelchangeuser_LinkClicked);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridView1_RowStateChanged);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttondelete_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // Cloud_LabelListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.groupBox1);
            this.MinimizeBox = false;
            this.Name = "Cloud_LabelListForm";
            this.Activated += new System.EventHandler(this.Cloud_LabelListForm_Activated);
            this.Load += new System.EventHandler(this.Cloud_LabelListForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label linklabelinfo;
        private System.Windows.Forms.LinkLabel linkLabelLogout;
        private System.Windows.Forms.Label linkLabelsize;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label linkUName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxsearchkey;
        private System.Windows.Forms.Button buttontop;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabelupgrade;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
