/*
 * Collects strings passed in from any thread and shows them in one of two modes chosen by the
 * constructor argument. Mode 0 puts each string at the top of a list box. Mode 1 appends it to a
 * static BindingList shown in a grid, and a background thread started on Load polls each entry
 * through CommonClass.GetUrl and records a status for it. The poller writes its results back on
 * the form's thread through SetQueueData. Save writes the active mode's entries to a text file,
 * Clear empties them after confirmation, and closing the form sets a flag that stops the polling
 * loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace LannoVel
{
    public class ExtinputListForm : Form
    {
        /// <summary>
        /// 0 selects the list box view and 1 selects the grid with background polling; other values
        /// match neither branch in any handler.
        /// </summary>
        private int FormStyle;
        /// <summary>
        /// Static like the list it guards, so every instance of this form shares the same lock.
        /// </summary>
        static object lockobj = new object();
        
        /// <summary>
        /// Static, so entries survive closing and reopening the form, and every mode-1 instance
        /// shows the same queue; an empty PostStatus means the entry has not been polled yet.
        /// </summary>
        static BindingList<Post2UrlData> QueueDataList = new BindingList<Post2UrlData>();

        /// <summary>
        /// Created at most once per instance, only in mode 1, in Load.
        /// </summary>
        Thread ReadDataPostToURLThread;
        /// <summary>
        /// Set in FormClosed; the polling loop checks it before each pass and SetQueueData checks
        /// it before marshalling.
        /// </summary>
        bool FormisClosed;

        private IContainer components = null;
        private ListBox listBox1;
        private Button btn_save;
        private Button btn_clear;
        private SaveFileDialog saveFileDialog1;
        private DataGridView dataGridView1;
        private Label label1;

        /// <summary>
        /// 设置委托
        /// </summary>
        private delegate void ListDataCallback(string data);

        public ExtinputListForm(int fstyle)
        {
            InitializeComponent();
            FormStyle = fstyle;
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            if (FormStyle == 0)
            {
                if (listBox1.Items.Count == 0)
                {
                    MessageBox.Show( LanguageClass.NotListData);
                    return;
                }
            }
            else if (FormStyle == 1)
            {
                if (QueueDataList.Count == 0)
                {
                    MessageBox.Show(LanguageClass.NotListData);
                    return;
                }
            }
            // Year is padded to four digits and month and day to two, so saved names sort by date.
            this.saveFileDialog1.FileName = "PostData_"+DateTime.Now.Year.ToString("0000")+DateTime.Now.Month.ToString("00")+ DateTime.Now.Day.ToString("00") +".txt";
            DialogResult result = this.saveFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                string filePath = this.saveFileDialog1.FileName;
                if (filePath.Length != 0)
                {
                    try
                    {
                        // false overwrites an existing file rather than appending; any exception
                        // from opening or writing is shown in a message box.
                        StreamWriter fsw = new StreamWriter(filePath, false, Encoding.Default);
                        if (FormStyle == 0)
                        {
                            for (int i = 0; i < listBox1.Items.Count; i++)
                            {
                                fsw.WriteLine(listBox1.Items[i].ToString());
                            }
                        }
                        else if (FormStyle == 1)
                        {
                            for (int i = 0; i < QueueDataList.Count; i++)
                            {
                                Post2UrlData data = QueueDataList[i];
                                // Each mode-1 line is the posted text, then "->", then its current
                                // status.
                                fsw.WriteLine(data.PostData + "->" + data.PostStatus);
                            }
                        }
                        fsw.Flush();
                        fsw.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        private void btn_clear_Click(object sender, EventArgs e)
        {
            DialogResult clearresult;
            // The prompt language follows the prefix of CommonClass.LannoVelLanguage: "zh" gives
            // simplified Chinese, "tw" traditional Chinese, and anything else English.
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                clearresult = MessageBox.Show("是否要清除数据？", "清除提醒",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("tw"))
            {
                clearresult = MessageBox.Show("是否要清除數據？", "清除提醒",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            else
            {
                clearresult = MessageBox.Show("Do you want to clear the data?", "Clear the prompt",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            if (clearresult == DialogResult.Yes)
            {
                if (FormStyle == 0)
                {
                    listBox1.Items.Clear();
                }
                else if (FormStyle == 1)
                {
                    // Held so the clear cannot interleave with an add or a write-back made under
                    // the same lock.
                    lock (lockobj)
                    {
                        QueueDataList.Clear();
                    }
                }
            }
        }

        private void ExtinputListForm_Load(object sender, EventArgs e)
        {
            if (FormStyle == 0)
            {
                listBox1.Visible = true;
                dataGridView1.Visible = false;
                this.listBox1.Items.Clear();
            }
            else if (FormStyle == 1)
            {
                listBox1.Visible = false;
                dataGridView1.Visible = true;
                dataGridView1.DataSource = QueueDataList;
                dataGridView1.Columns[0].Width = 280;
                dataGridView1.Columns[0].HeaderText = LanguageClass.PostData;
                dataGridView1.Columns[1].Width = 100;
                dataGridView1.Columns[1].HeaderText = LanguageClass.PostStatus;
                // The null check stops a second Load on the same instance from starting another
                // poller.
                if (ReadDataPostToURLThread == null)
                {
                    ReadDataPostToURLThread = new Thread(ReadDataPostToURL);
                    ReadDataPostToURLThread.Start();
                }
            }
        }

        /// <summary>
        /// Runs on the background thread. Each pass first polls every entry whose status is empty;
        /// only a pass that finds none retries entries whose status contains "wait". A response
        /// that contains ReadIDPost2URL_Result, ignoring case, stores that marker; otherwise the
        /// entry is marked as waiting. Any exception ends the loop after its message is shown.
        /// </summary>
        private void ReadDataPostToURL()
        {
            try
            {
                while (!FormisClosed)
                {
                    int findnum = 0;
                    for (int i = 0; i < QueueDataList.Count; i++)
                    { 
                        Post2UrlData data= QueueDataList[i];
                        // A non-empty status means the entry has been polled at least once, so the
                        // retry phase handles it instead.
                        if (string.Compare(data.PostStatus, "")!=0)
                        { 
                            continue;
                        }
                        string postdata = data.PostData;
                        // The entry's text replaces each occurrence of the ReadIDPost2URL_Data
                        // placeholder in the URL template.
                        string readresult = CommonClass.GetUrl(CommonClass.ReadIDPost2URL_URL.Replace(CommonClass.ReadIDPost2URL_Data, postdata));
                        // The response and the marker are compared in lower case.
                        if (readresult.ToLower().IndexOf(CommonClass.ReadIDPost2URL_Result.ToLower()) != -1)
                        {
                            data.PostStatus = CommonClass.ReadIDPost2URL_Result;
                        }
                        else
                        {
                            // A bare "wait" marks the first miss; the retry phase adds a counter.
                            data.PostStatus = "wait";
                        }
                        findnum++;
                        SetQueueData(i, data);
                    }
                    // Retries happen only in passes with no fresh entries, so new input is always
                    // polled before old misses.
                    if (findnum == 0)
                    {
                        int waitindex = 2;
                        for (int i = 0; i < QueueDataList.Count; i++)
                        {
                            Post2UrlData data = QueueDataList[i];
                            if (data.PostStatus.IndexOf("wait") != -1)
                            {
                                // Trace: "wait5" leaves "5", waitindex becomes 6, and another miss
                                // stores "wait6".
                                string sstemp = data.PostStatus.Replace("wait", "");
                                if (sstemp.Length > 0)
                                {
                                    try
                                    {
                                        waitindex = int.Parse(sstemp) + 1;
                                        // An entry at "wait1000" gives 1001 here and is skipped on
                                        // every later pass, which caps the retries.
                                        if (waitindex > 1000)
                                        {
                                            continue;
                                        }
                                    }
                                    catch
                                    { }
                                }
                                string postdata = data.PostData;
                                string readresult = CommonClass.GetUrl(CommonClass.ReadIDPost2URL_URL.Replace(CommonClass.ReadIDPost2URL_Data, postdata));
                                if (readresult.ToLower().IndexOf(CommonClass.ReadIDPost2URL_Result.ToLower()) != -1)
                                {
                                    data.PostStatus = CommonClass.ReadIDPost2URL_Result;
                                }
                                else
                                {
                                    data.PostStatus = "wait" + waitindex.ToString();
                                }
                                SetQueueData(i, data);
                            }
                        }
                    }
                    // Three seconds between passes; a close is seen only after this pause ends.
                    Thread.Sleep(3000);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes an entry back into the bound list on the form's thread, which owns the grid.
        /// </summary>
        private void SetQueueData(int index, Post2UrlData data)
        {
            if (this.InvokeRequired)
            {
                // The poller's call is re-issued synchronously on the form's thread, so the poller
                // waits for the write; once the form has closed, the write is dropped.
                if (!FormisClosed)
                {
                    this.Invoke(new Action<int, Post2UrlData>(SetQueueData), index, data);
                }
                return;
            }
            lock (lockobj)
            {
                // Assigning by index raises the list's item-changed notification, which refreshes
                // that grid row.
                QueueDataList[index] = data;
            }
        }

        /// <summary>
        /// Can be called from any thread; off the form's thread it re-invokes itself through
        /// Invoke. Mode 0 inserts at the top so the newest string shows first. Mode 1 appends with
        /// an empty status, which queues the entry for the poller's first phase. Exceptions,
        /// including those from Invoke, are swallowed.
        /// </summary>
        public void ShowListData(string data)
        {
            try
            {
                if (this.InvokeRequired == false)
                {
                    if (FormStyle == 0)
                    {
                        listBox1.Items.Insert(0, data);
                    }
                    else if (FormStyle == 1)
                    {
                        lock (lockobj)
                        {
                            QueueDataList.Add(new Post2UrlData() { PostData=data,PostStatus=""});
                        }
                    }
                }
                else
                {
                    ListDataCallback t = new ListDataCallback(ShowListData);
                    this.Invoke(t, new object[] { data });
                }
            }
            catch(Exception)
            { 
            }
        }

        private void ExtinputListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormisClosed = true;
        }

        private void ExtinputListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In mode 1 any queued entry, finished or not, triggers the prompt; any answer but Yes
            // cancels the close, so FormisClosed stays false and polling continues.
            if (FormStyle == 1)
            {
                if (QueueDataList.Count > 0)
                {
                    DialogResult clearresult;
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        clearresult = MessageBox.Show("数据未读取完毕，是否关闭窗口？", "关闭提醒",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("tw"))
                    {
                        clearresult = MessageBox.Show("數據未讀取完畢，是否關閉窗口？", "關閉提醒",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        clearresult = MessageBox.Show("Data is not read completely, whether to close the window?", "Close the prompt",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                    if (clearresult != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        private void dataGridView1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Numbers the rows from 1 in the row header each time a row's state changes.
            e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from the form's resources; the grid is read-only and
        /// single-select, and users cannot add or delete rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExtinputListForm));
            this.listBox1 = new ListBox();
            this.btn_save = new Button();
            this.btn_clear = new Button();
            this.saveFileDialog1 = new SaveFileDialog();
            this.dataGridView1 = new DataGridView();
            this.label1 = new Label();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.Name = "listBox1";
            // 
            // btn_save
            // 
            resources.ApplyResources(this.btn_save, "btn_save");
            this.btn_save.Name = "btn_save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            // 
            // btn_clear
            // 
            resources.ApplyResources(this.btn_clear, "btn_clear");
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new EventHandler(this.btn_clear_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "PostData";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.GridColor = Color.White;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.dataGridView1_RowStateChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ExtinputListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btn_clear);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ExtinputListForm";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.ExtinputListForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.ExtinputListForm_FormClosed);
            this.Load += new EventHandler(this.ExtinputListForm_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
