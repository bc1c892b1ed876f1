/*
 * Shows a dialog that edits MySQL connection settings held in a CommonClass.Database_ODBC value,
 * which the caller sets through LabelDatabaseODBC before showing it. Each of the three string
 * fields packs the settings in its own way: datasourcename holds "address@name", loginname holds
 * "user@password", and loginpass holds the chosen database name. On Load the packed strings are
 * split into the text boxes and the working fields. When all four parts are present, the form
 * connects and lists the server's databases in the combo box. Pressing OK re-packs the values,
 * sets DialogResult.Yes and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace LannoVel
{
    /// <summary>
    /// Edits a copy of a Database_ODBC (a struct): the caller reads LabelDatabaseODBC back after
    /// the dialog closes with DialogResult.Yes.
    /// </summary>
    public class SQLSettingForm : Form
    {
        /// <summary>
        /// Filled by the caller before Load runs; Load reads its three fields and only a successful
        /// OK overwrites them.
        /// </summary>
        CommonClass.Database_ODBC SQLDatabaseODBC;
        /// <summary>
        /// These four fields feed connectMysqlDatabase. Load sets them from stored values, and
        /// SQLSetting resets them from the text boxes.
        /// </summary>
        string sql_address;
        string sql_name;
        string login_name;
        string login_pass;
        /// <summary>
        /// The database name to preselect after the list is fetched; empty means the last listed
        /// entry is picked.
        /// </summary>
        string login_db;

        public CommonClass.Database_ODBC LabelDatabaseODBC
        {
            get { return SQLDatabaseODBC; }
            set { SQLDatabaseODBC = value; }
        }

        IContainer components;
        GroupBox gbData;
        TextBox TbLoginUser;
        Label lbLoginUser;
        TextBox TbLoginPass;
        Label lbLoginPass;
        Button BtnSQLCancel;
        Button BtnSQLOK;
        TextBox TbDataName;
        Label lbDataName;
        TextBox TbAddress;
        Label lbAddress;
        Label label3;
        Button BtnRefreshDatabase;
        ComboBox cbDatabase;
        Label labelColorEx;

        public SQLSettingForm()
        {
            this.InitializeComponent();

            this.sql_address = "";
            this.sql_name = "";
            this.login_name = "";
            this.login_pass = "";
            this.login_db = "";
        }

        private void SQLSettingForm_Load(object sender, EventArgs e)
        {
            // Example: "localhost@mysql" splits into ["localhost","mysql"]. RemoveEmptyEntries
            // makes "a@" one part and "a@b@c" three parts, so either leaves sql_address and
            // sql_name empty and the boxes untouched.
            if (!string.IsNullOrEmpty(SQLDatabaseODBC.datasourcename))
            {
                string[] str_2 = SQLDatabaseODBC.datasourcename.Split(new string[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
                if (str_2.Length == 2)
                {
                    TbAddress.Text = str_2[0];
                    TbDataName.Text = str_2[1];
                    sql_address = str_2[0];
                    sql_name = str_2[1];
                }
            }
            else
            {
                // With no stored source, defaults are filled, but the login stays empty, so no
                // automatic connection happens.
                TbAddress.Text = "localhost";
                TbDataName.Text = "mysql";
                sql_address = "localhost";
                sql_name = "mysql";
            }

            if (!string.IsNullOrEmpty(SQLDatabaseODBC.loginname))
            {
                // Same split as above; a password that itself contains "@" yields three parts and
                // nothing is loaded.
                string[] str_2 = SQLDatabaseODBC.loginname.Split(new string[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
                if (str_2.Length == 2)
                {
                    TbLoginUser.Text = str_2[0];
                    TbLoginPass.Text = str_2[1];
                    login_name = str_2[0];
                    login_pass = str_2[1];
                }
            }
            else
            {
                TbLoginUser.Text = "";
                TbLoginPass.Text = "";
                login_name = "";
                login_pass = "";
            }

            if(!string.IsNullOrEmpty(SQLDatabaseODBC.loginpass))
            {
                // Despite the field name, this value is the database chosen in cbDatabase at OK,
                // not a password.
                login_db = SQLDatabaseODBC.loginpass;
            }
            else
            {
                login_db = "";
            }

            // Auto-connect needs all four parts taken from stored values; a first open with
            // defaults only shows an empty list.
            if(!string.IsNullOrEmpty(sql_address)&& !string.IsNullOrEmpty(sql_name) && !string.IsNullOrEmpty(login_name) && !string.IsNullOrEmpty(login_pass))
            {
                connectMysqlDatabase();
            }
        }

        /// <summary>
        /// Checks the boxes in order (address, name, user, password) and focuses the first empty
        /// one, returning false. Only when all are filled are the working fields overwritten, which
        /// connectMysqlDatabase then uses.
        /// </summary>
        bool SQLSetting()
        {
            try
            {
                if (TbAddress.TextLength == 0)
                {
                    TbAddress.Focus();
                    return false;
                }
                if (TbDataName.TextLength == 0)
                {
                    TbDataName.Focus();
                    return false;
                }
                if (TbLoginUser.TextLength == 0)
                {
                    TbLoginUser.Focus();
                    return false;
                }
                if (TbLoginPass.TextLength == 0)
                {
                    TbLoginPass.Focus();
                    return false;
                }
                sql_address = TbAddress.Text;
                sql_name = TbDataName.Text;
                login_name = TbLoginUser.Text;
                login_pass = TbLoginPass.Text;
                return true;
            }
            catch (Exception ex)
            {
                // The language setting is matched by prefix; anything other than the two listed
                // prefixes gets the English text.
                if (CommonClass.LannoVelLanguage.StartsWith("正體中文"))
                {
                    MessageBox.Show("產生ODBC設定[Sql]錯誤:" + ex.Message, "SQL-設定", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("生成ODBC設置[Sql]錯誤:" + ex.Message, "輸入SQL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Generate ODBC setting [Sql] error:" + ex.Message, "Input SQL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                TbAddress.Focus();
                return false;
            }
        }

        private void BtnRefreshDatabase_Click(object sender, EventArgs e)
        {
            // SQLSetting must run first so the connection uses the edited box text rather than the
            // values from Load.
            if (!SQLSetting()) return;
            connectMysqlDatabase();
        }

        private void BtnSQLOK_Click(object sender, EventArgs e)
        {
            if (!SQLSetting()) return;
            // cbDatabase is a DropDownList, so -1 means the list was never filled or nothing was
            // picked.
            if (this.cbDatabase.SelectedIndex == -1)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("正體中文"))
                {
                    MessageBox.Show("沒有選擇資料庫名稱", "SQL-設定", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("未选择数据库名称", "输入SQL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("No selected database name", "Input SQL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                // The packing here mirrors the splits in SQLSettingForm_Load, so the next open
                // restores these values.
                SQLDatabaseODBC.datasourcename = TbAddress.Text + "@" + TbDataName.Text;
                SQLDatabaseODBC.loginname = TbLoginUser.Text + "@" + TbLoginPass.Text;
                SQLDatabaseODBC.loginpass = cbDatabase.Text;
                // The caller is expected to read LabelDatabaseODBC only on Yes; Cancel sets No and
                // leaves the fields as loaded.
                DialogResult = DialogResult.Yes;
                Close();
            }
        }

        private void BtnSQLCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        void connectMysqlDatabase()
        {
            try
            {
                // The connection string is built from the working fields, not the boxes. It asks
                // for utf8mb4 and for zero dates to be converted.
                MySqlConnection mysql_conn = new MySqlConnection("SERVER=" + sql_address + ";" +
                    "DATABASE=" + sql_name + ";" +
                    "UID=" + login_name + ";" +
                    "PASSWORD=" + login_pass + ";" +
                    "Convert Zero Datetime=True;CHARSET='utf8mb4'");
                // "show databases" returns one row per database, with the name in column 0.
                MySqlCommand mysql_cmd = new MySqlCommand("show databases", mysql_conn);

                mysql_conn.Open();
                MySqlDataReader mysql_reader = mysql_cmd.ExecuteReader();

                // Clearing here prevents duplicates on repeated refreshes; a failure before this
                // line keeps the old items.
                cbDatabase.Items.Clear();
                while (mysql_reader.Read())
                {
                    cbDatabase.Items.Add(mysql_reader[0].ToString());
                }
                mysql_reader.Close();
                mysql_conn.Close();

                // A stored name is applied through Text; otherwise the last listed database is
                // selected.
                if (cbDatabase.Items.Count > 0)
                {
                    if (string.IsNullOrEmpty(login_db))
                        cbDatabase.SelectedIndex = cbDatabase.Items.Count - 1;
                    else
                        cbDatabase.Text = login_db;
                }
            }
            catch (Exception ex)
            {
                // Any failure in connecting, querying or reading lands here. The message language
                // is picked by the same prefix test as in SQLSetting.
                if (CommonClass.LannoVelLanguage.StartsWith("正體中文"))
                {
                    MessageBox.Show("取得SQL資料庫清單錯誤:" + ex.Message + "\r\n請檢查IP位址、帳號、密碼或SQL服務是否運行!", "SQL-連接資料庫", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                }
                else if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("取得SQL数据库清单错误:" + ex.Message + "\r\n请检查IP位址、帐号、密码或SQL服务是否运行!", "SQL-连接数据库", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                }
                else
                {
                    MessageBox.Show("Get SQL database list error:" + ex.Message + "\r\nPlease check IP address, account number, password or whether SQL service is running!", "SQL-Connect database", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only set by designer code, so it may be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Control text and layout come from the form's resources. This method also wires Load and
        /// the three button Click handlers, so renaming a handler needs the matching change here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLSettingForm));
            this.gbData = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelColorEx = new System.Windows.Forms.Label();
            this.BtnRefreshDatabase = new System.Windows.Forms.Button();
            this.cbDatabase = new System.Windows.Forms.ComboBox();
            this.TbDataName = new System.Windows.Forms.TextBox();
            this.lbDataName = new System.Windows.Forms.Label();
            this.TbAddress = new System.Windows.Forms.TextBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.TbLoginPass = new System.Windows.Forms.TextBox();
            this.lbLoginPass = new System.Windows.Forms.Label();
            this.TbLoginUser = new System.Windows.Forms.TextBox();
            this.lbLoginUser = new System.Windows.Forms.Label();
            this.BtnSQLCancel = new System.Windows.Forms.Button();
            this.BtnSQLOK = new System.Windows.Forms.Button();
            this.gbData.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbData
            // 
            resources.ApplyResources(this.gbData, "gbData");
            this.gbData.Controls.Add(this.label3);
            this.gbData.Controls.Add(this.labelColorEx);
            this.gbData.Controls.Add(this.BtnRefreshDatabase);
            this.gbData.Controls.Add(this.cbDatabase);
            this.gbData.Controls.Add(this.TbDataName);
            this.gbData.Controls.Add(this.lbDataName);
            this.gbData.Controls.Add(this.TbAddress);
            this.gbData.Controls.Add(this.lbAddress);
            this.gbData.Controls.Add(this.TbLoginPass);
            this.gbData.Controls.Add(this.lbLoginPass);
            this.gbData.Controls.Add(this.TbLoginUser);
            this.gbData.Controls.Add(this.lbLoginUser);
            this.gbData.Name = "gbData";
            this.gbData.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Name = "label3";
            // 
            // labelColorEx
            // 
            resources.ApplyResources(this.labelColorEx, "labelColorEx");
            this.labelColorEx.Name = "labelColorEx";
            // 
            // BtnRefreshDatabase
            // 
            resources.ApplyResources(this.BtnRefreshDatabase, "BtnRefreshDatabase");
            this.BtnRefreshDatabase.Name = "BtnRefreshDatabase";
            this.BtnRefreshDatabase.UseVisualStyleBackColor = true;
            this.BtnRefreshDatabase.Click += new System.EventHandler(this.BtnRefreshDatabase_Click);
            // 
            // cbDatabase
            // 
            resources.ApplyResources(this.cbDatabase, "cbDatabase");
            this.cbDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDatabase.FormattingEnabled = true;
            this.cbDatabase.Name = "cbDatabase";
            // 
            // TbDataName
            // 
            resources.ApplyResources(this.TbDataName, "TbDataName");
            this.TbDataName.Name = "TbDataName";
            // 
            // lbDataName
            // 
            resources.ApplyResources(this.lbDataName, "lbDataName");
            this.lbDataName.Name = "lbDataName";
            // 
            // TbAddress
            // 
            resources.ApplyResources(this.TbAddress, "TbAddress");
            this.TbAddress.Name = "TbAddress";
            // 
            // lbAddress
            // 
            resources.ApplyResources(this.lbAddress, "lbAddress");
            this.lbAddress.Name = "lbAddress";
            // 
            // TbLoginPass
            // 
            resources.ApplyResources(this.TbLoginPass, "TbLoginPass");
            this.TbLoginPass.Name = "TbLoginPass";
            // 
            // lbLoginPass
            // 
            resources.ApplyResources(this.lbLoginPass, "lbLoginPass");
            this.lbLoginPass.Name = "lbLoginPass";
            // 
            // TbLoginUser
            // 
            resources.ApplyResources(this.TbLoginUser, "TbLoginUser");
            this.TbLoginUser.Name = "TbLoginUser";
            // 
            // lbLoginUser
            // 
            resources.ApplyResources(this.lbLoginUser, "lbLoginUser");
            this.lbLoginUser.Name = "lbLoginUser";
            // 
            // BtnSQLCancel
            // 
            resources.ApplyResources(this.BtnSQLCancel, "BtnSQLCancel");
            this.BtnSQLCancel.Name = "BtnSQLCancel";
            this.BtnSQLCancel.UseVisualStyleBackColor = true;
            this.BtnSQLCancel.Click += new System.EventHandler(this.BtnSQLCancel_Click);
            // 
            // BtnSQLOK
            // 
            resources.ApplyResources(this.BtnSQLOK, "BtnSQLOK");
            this.BtnSQLOK.Name = "BtnSQLOK";
            this.BtnSQLOK.UseVisualStyleBackColor = true;
            this.BtnSQLOK.Click += new System.EventHandler(this.BtnSQLOK_Click);
            // 
            // SQLSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbData);
            this.Controls.Add(this.BtnSQLCancel);
            this.Controls.Add(this.BtnSQLOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SQLSettingForm";
            this.Load += new System.EventHandler(this.SQLSettingForm_Load);
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
