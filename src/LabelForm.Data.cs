/*
 * Loads the label's records from one of five kinds of source into dataTable and moves the 1-based
 * currentRecordIndex that the database variables show. SetDataBase either reloads the saved source
 * or asks for a new one through DataSourceForm, then calls LoadDataSource, which switches on
 * databasetype to the Excel, Access, ODBC, MySQL or text reader. The Excel and text readers gather
 * rows of strings and pass them to MakeDataTable. SelectRecord, GotoRecord and MoveRecord only
 * change currentRecordIndex, keep it within the rows, and repaint designPanel. databaseInfo and
 * odbcInfo are the saved settings that every loader reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NPOI.SS.UserModel;

namespace LannoVel
{
    /// <summary>
    /// The label's data source. databaseInfo.databasetype: 0 Excel sheet, 1 Access table, 2 ODBC
    /// data source, 3 MySQL table (odbcInfo as SQLSettingForm writes it), 4 text file. The rows
    /// go into dataTable; currentRecordIndex (1-based) is the record the database variables show.
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// With a saved source not yet loaded (a label being opened) the source is loaded again;
        /// otherwise the user chooses a source. The rows replace dataTable and record 1 is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDataBase()
        {
            // Reload only when no columns are loaded yet but settings are saved. For example, a
            // label opened with a saved Excel file name and a null dataTable skips the dialog and
            // keeps its saved record index.
            bool reload = (this.dataTable == null || this.dataTable.Columns.Count == 0) && this.HasDataSource();
            if (!reload)
            {
                using (DataSourceForm dataSourceForm = new DataSourceForm())
                {
                    dataSourceForm.DatabaseInfo = this.databaseInfo;
                    // OdbcInfo's setter reads typeBox, so DatabaseInfo must be assigned first for
                    // the ODBC user and password boxes to be filled.
                    dataSourceForm.OdbcInfo = this.odbcInfo;
                    // Only the OK button gives Yes; Cancel gives No and closing the window gives
                    // Cancel, and both leave every setting and the loaded rows as they were.
                    if (dataSourceForm.ShowDialog() != DialogResult.Yes)
                    {
                        return;
                    }
                    // The new settings are kept from here on. If the load below returns null, they
                    // stay saved while dataTable keeps its earlier rows.
                    this.databaseInfo = dataSourceForm.DatabaseInfo;
                    this.odbcInfo = dataSourceForm.OdbcInfo;
                }
            }
            DataTable table = this.LoadDataSource();
            if (table == null)
            {
                return;
            }
            this.dataTable = table;
            // Only a newly chosen source resets to record 1 and marks the label changed. A reload
            // keeps the index stored with the label and does not mark it as changed.
            if (!reload)
            {
                this.currentRecordIndex = 1;
                this.isModified = true;
                this.SetSavetoolStripButton(true);
            }
            // An index outside the rows goes back to 1, not to the last record. For example, a
            // saved index of 12 with 10 rows becomes 1.
            if (this.currentRecordIndex < 1 || this.currentRecordIndex > this.dataTable.Rows.Count)
            {
                this.currentRecordIndex = 1;
            }
            // The record toolbar buttons are enabled only when the source has at least one row.
            this.SetDatabasetoolStripButton(this.dataTable.Rows.Count > 0);
            this.designPanel?.Invalidate();
        }

        /// <summary>
        /// Lists the data source's records and makes the chosen one the current record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectRecord()
        {
            if (this.dataTable == null || this.dataTable.Rows.Count == 0)
            {
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? "没有数据库记录，请先设置数据库。" : "There are no records: set a data source first.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (Form recordForm = new Form())
            {
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.MultiSelect = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                // The grid is bound to the loaded table itself and is read-only, so the dialog
                // cannot change the records.
                grid.DataSource = this.dataTable;
                grid.RowStateChanged += delegate (object sender, DataGridViewRowStateChangedEventArgs e)
                {
                    // Row headers show 1-based numbers, the same numbering as currentRecordIndex.
                    e.Row.HeaderCell.Value = (e.Row.Index + 1).ToString();
                };
                grid.CellDoubleClick += delegate (object sender, DataGridViewCellEventArgs e)
                {
                    // RowIndex is -1 for the column header, so only a double-click on a record
                    // closes the dialog with Yes.
                    if (e.RowIndex >= 0)
                    {
                        recordForm.DialogResult = DialogResult.Yes;
                    }
                };
                Button okButton = new Button();
                okButton.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "确定" : "OK";
                okButton.Dock = DockStyle.Bottom;
                okButton.DialogResult = DialogResult.Yes;
                recordForm.Controls.Add(grid);
                recordForm.Controls.Add(okButton);
                recordForm.AcceptButton = okButton;
                recordForm.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "选择记录" : "Select record";
                recordForm.ClientSize = new Size(600, 400);
                recordForm.StartPosition = FormStartPosition.CenterParent;
                recordForm.ShowInTaskbar = false;
                recordForm.Shown += delegate
                {
                    // This runs once the dialog is shown and the bound grid has its rows. It
                    // selects the current record so that OK without a click keeps it.
                    int row = this.currentRecordIndex - 1;
                    if (row >= 0 && row < grid.Rows.Count)
                    {
                        grid.CurrentCell = grid.Rows[row].Cells[0];
                    }
                };
                // The form has no cancel button, so closing the window gives Cancel and nothing
                // changes.
                if (recordForm.ShowDialog() != DialogResult.Yes || grid.CurrentRow == null)
                {
                    return;
                }
                // databaseselectedrowindex is 0-based while the record index is 1-based; picking
                // the third row stores 2 and shows record 3.
                this.databaseInfo.databaseselectedrowindex = grid.CurrentRow.Index;
                this.GotoRecord(grid.CurrentRow.Index + 1);
            }
        }

        /// <summary>
        /// Shows record recordIndex (1-based, kept within the records) in the database variables.
        /// </summary>
        public void GotoRecord(int recordIndex)
        {
            if (this.dataTable == null || this.dataTable.Rows.Count == 0)
            {
                return;
            }
            // The index is clamped into 1..Rows.Count. With 5 rows, 7 becomes 5 and 0 becomes 1.
            // With no rows, nothing changes.
            if (recordIndex > this.dataTable.Rows.Count)
            {
                recordIndex = this.dataTable.Rows.Count;
            }
            if (recordIndex < 1)
            {
                recordIndex = 1;
            }
            this.currentRecordIndex = recordIndex;
            this.designPanel?.Invalidate();
        }

        /// <summary>
        /// Moves the current record by offset records (-1 previous, 1 next).
        /// </summary>
        public void MoveRecord(int offset)
        {
            // GotoRecord clamps the result, so stepping past either end stays on the first or last
            // record.
            this.GotoRecord(this.currentRecordIndex + offset);
        }

        /// <summary>
        /// Opens (once) the window that posts each read id to ReadIDPost2URL_URL (mode 1).
        /// </summary>
        private void ShowReadIdList()
        {
            // A new window is made only when none exists or the previous one was closed and
            // disposed; an open window is left as it is.
            if (this.listDataForm == null || this.listDataForm.IsDisposed)
            {
                this.listDataForm = new ExtinputListForm(1);
                this.listDataForm.Show();
            }
        }

        /// <summary>
        /// Tells whether a saved source can be reloaded. ODBC and MySQL (types 2 and 3) need a data
        /// source name, and the file-based kinds need a file name.
        /// </summary>
        private bool HasDataSource()
        {
            if (this.databaseInfo.databasetype == 2 || this.databaseInfo.databasetype == 3)
            {
                return !string.IsNullOrEmpty(this.odbcInfo.datasourcename);
            }
            return !string.IsNullOrEmpty(this.databaseInfo.databasefilename);
        }

        /// <summary>
        /// Reads the source databaseInfo/odbcInfo name into a new table; null (after a message)
        /// when it can't be read.
        /// </summary>
        private DataTable LoadDataSource()
        {
            try
            {
                // The cases follow the order of typeBox in DataSourceForm. Any type other than 0
                // to 3 is read as a text file.
                switch (this.databaseInfo.databasetype)
                {
                    case 0:
                        return LabelForm.ReadExcelSheet(this.databaseInfo.databasefilename, this.databaseInfo.sheetselectedindex, this.databaseInfo.isFirstRowColumn);
                    case 1:
                        // Where OleDb is missing (Mono) the builder throws first, before a connection is made whose finalizer would throw again.
                        using (OleDbConnection connection = new OleDbConnection(new OleDbConnectionStringBuilder("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.databaseInfo.databasefilename).ConnectionString))
                        {
                            connection.Open();
                            string tablename = this.odbcInfo.selectedtablename;
                            // With no table name, the first schema row of type "TABLE" is used. If
                            // the file has no such table, Rows[0] throws and the catch below shows
                            // the message.
                            if (string.IsNullOrEmpty(tablename))
                            {
                                DataTable tables = connection.GetSchema("Tables", new string[] { null, null, null, "TABLE" });
                                tablename = tables.Rows[0]["TABLE_NAME"].ToString();
                            }
                            DataTable table = new DataTable(tablename);
                            // Closing brackets in the name are doubled so the whole name stays one
                            // bracketed identifier.
                            new OleDbDataAdapter("SELECT * FROM [" + tablename.Replace("]", "]]") + "]", connection).Fill(table);
                            return table;
                        }
                    case 2:
                        // The DSN, user and password come from the boxes DataSourceForm fills for
                        // type 2.
                        using (OdbcConnection connection = new OdbcConnection("DSN=" + this.odbcInfo.datasourcename + ";UID=" + this.odbcInfo.loginname + ";PWD=" + this.odbcInfo.loginpass))
                        {
                            connection.Open();
                            DataTable table = new DataTable(this.odbcInfo.selectedtablename);
                            // Here the table name goes into the query exactly as typed.
                            new OdbcDataAdapter("SELECT * FROM " + this.odbcInfo.selectedtablename, connection).Fill(table);
                            return table;
                        }
                    case 3:
                        using (MySqlConnection connection = new MySqlConnection(LabelForm.MySqlConnectionString(this.odbcInfo)))
                        {
                            connection.Open();
                            DataTable table = new DataTable(this.odbcInfo.selectedtablename);
                            // Backticks in the name are doubled so it stays one quoted MySQL
                            // identifier.
                            new MySqlDataAdapter("SELECT * FROM `" + this.odbcInfo.selectedtablename.Replace("`", "``") + "`", connection).Fill(table);
                            return table;
                        }
                    default:
                        return LabelForm.ReadTextFile(this.databaseInfo.databasefilename, this.databaseInfo.splitsymboltype, this.databaseInfo.splitsymbolstring, this.databaseInfo.isFirstRowColumn);
                }
            }
            catch (Exception ex)
            {
                string[] titles = CommonClass.LannoVelLanguage.StartsWith("zh")
                    ? new string[] { "Excel数据库", "Access数据库", "ODBC数据源", "MySQL数据库", "文本数据库" }
                    : new string[] { "Excel database", "Access database", "ODBC data source", "MySQL database", "Text database" };
                // The title index follows the switch: types 0 to 3 have their own title, and
                // anything else is read as text and gets the text title.
                int type = (this.databaseInfo.databasetype >= 0 && this.databaseInfo.databasetype < 4) ? this.databaseInfo.databasetype : 4;
                // Every failure shows its message here and returns null, which SetDataBase takes
                // as "keep what is loaded".
                MessageBox.Show(ex.Message, titles[type], MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
        }

        /// <summary>
        /// odbcInfo as SQLSettingForm writes it: datasourcename "address@database", loginname
        /// "user@password", loginpass the database chosen from the server's list.
        /// </summary>
        internal static string MySqlConnectionString(CommonClass.Database_ODBC odbc)
        {
            // Empty parts are dropped, so "dbhost@shop" gives Server dbhost and Database shop, but
            // "@shop" gives a single part that becomes the server.
            string[] source = (odbc.datasourcename ?? "").Split(new string[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
            string[] login = (odbc.loginname ?? "").Split(new string[] { "@" }, StringSplitOptions.RemoveEmptyEntries);
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = source.Length > 0 ? source[0] : "localhost";
            // A non-empty loginpass, the database picked from the server's list, wins over the
            // database named in datasourcename.
            builder.Database = !string.IsNullOrEmpty(odbc.loginpass) ? odbc.loginpass : (source.Length > 1 ? source[1] : "");
            builder.UserID = login.Length > 0 ? login[0] : "";
            builder.Password = login.Length > 1 ? login[1] : "";
            // The connector returns zero dates such as 0000-00-00 as DateTime.MinValue instead of
            // throwing while the table is filled.
            builder.ConvertZeroDateTime = true;
            builder.CharacterSet = "utf8mb4";
            return builder.ConnectionString;
        }

        /// <summary>
        /// Sheet sheetindex (0-based; below 0 means the first) of an .xls or .xlsx file, each cell
        /// as the text Excel shows. With firstRowColumn the first row names the columns.
        /// </summary>
        internal static DataTable ReadExcelSheet(string filename, int sheetindex, bool firstRowColumn)
        {
            // FileShare.ReadWrite lets the file be read while another program, such as Excel
            // itself, holds it open for writing.
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // WorkbookFactory detects the .xls or .xlsx format from the content. GetSheetAt
                // throws for a sheet the file lacks, and LoadDataSource reports it.
                IWorkbook workbook = WorkbookFactory.Create(stream);
                ISheet sheet = workbook.GetSheetAt(sheetindex < 0 ? 0 : sheetindex);
                DataFormatter formatter = new DataFormatter();
                List<string[]> rows = new List<string[]>();
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    // Missing or empty rows are skipped, so record numbers count non-empty rows
                    // rather than sheet rows.
                    if (row == null || row.LastCellNum <= 0)
                    {
                        continue;
                    }
                    // In NPOI, LastCellNum is one past the last cell index, so this array covers
                    // cells 0 to LastCellNum-1.
                    string[] values = new string[row.LastCellNum];
                    for (int c = 0; c < values.Length; c++)
                    {
                        ICell cell = row.GetCell(c);
                        // A missing cell becomes "". Formulas are evaluated, and values come back
                        // formatted as the sheet shows them, for example a date in its cell
                        // format.
                        values[c] = (cell == null) ? "" : formatter.FormatCellValue(cell, workbook.GetCreationHelper().CreateFormulaEvaluator());
                    }
                    rows.Add(values);
                }
                DataTable table = LabelForm.MakeDataTable(rows, firstRowColumn);
                table.TableName = sheet.SheetName;
                return table;
            }
        }

        /// <summary>
        /// A text file, one record a line, split by splitsymbolstring (splitsymboltype 0), a tab
        /// (1) or a space (2).
        /// </summary>
        internal static DataTable ReadTextFile(string filename, int splitsymboltype, string splitsymbolstring, bool firstRowColumn)
        {
            string separator;
            if (splitsymboltype == 1)
            {
                separator = "\t";
            }
            else if (splitsymboltype == 2)
            {
                separator = " ";
            }
            else
            {
                // Type 0 with an empty separator, or any type other than 1 and 2, splits on the
                // typed string, with a comma by default.
                separator = string.IsNullOrEmpty(splitsymbolstring) ? "," : splitsymbolstring;
            }
            List<string[]> rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(filename, CommonClass.softwareencoding))
            {
                // Empty lines are skipped and do not become records.
                if (line.Length > 0)
                {
                    // StringSplitOptions.None keeps empty fields, so "a,,b" gives three values
                    // with the middle one "".
                    rows.Add(line.Split(new string[] { separator }, StringSplitOptions.None));
                }
            }
            DataTable table = LabelForm.MakeDataTable(rows, firstRowColumn);
            table.TableName = Path.GetFileNameWithoutExtension(filename);
            return table;
        }

        /// <summary>
        /// Builds a table of string columns named Column1 to ColumnN, where N is the widest row.
        /// Captions come from the header row when firstRowColumn is set, and that header row is
        /// left out of the records. An empty list gives a table with no columns and no rows.
        /// </summary>
        private static DataTable MakeDataTable(List<string[]> rows, bool firstRowColumn)
        {
            DataTable table = new DataTable();
            int columns = 0;
            foreach (string[] values in rows)
            {
                columns = Math.Max(columns, values.Length);
            }
            for (int c = 0; c < columns; c++)
            {
                DataColumn column = table.Columns.Add("Column" + (c + 1), typeof(string));
                // Only the caption takes the header text; the names stay ColumnN. For example, the
                // header "Name","Qty" above a row of three values gives captions Name, Qty and
                // Column3.
                if (firstRowColumn && rows.Count > 0 && c < rows[0].Length && rows[0][c].Length > 0)
                {
                    column.Caption = rows[0][c];
                }
            }
            for (int r = firstRowColumn ? 1 : 0; r < rows.Count; r++)
            {
                // A row shorter than the column count leaves its last columns DBNull.
                table.Rows.Add(rows[r]);
            }
            return table;
        }

        /// <summary>
        /// Chooses the data source: its kind, then the file (Excel, Access, text), the DSN
        /// (ODBC) or the server (MySQL, through SQLSettingForm), and the sheet or table.
        /// </summary>
        private sealed class DataSourceForm : Form
        {
            private readonly ComboBox typeBox = new ComboBox();
            private readonly TextBox fileBox = new TextBox();
            private readonly NumericUpDown sheetBox = new NumericUpDown();
            private readonly CheckBox firstRowBox = new CheckBox();
            private readonly ComboBox splitBox = new ComboBox();
            private readonly TextBox splitStringBox = new TextBox();
            private readonly TextBox dsnBox = new TextBox();
            private readonly TextBox userBox = new TextBox();
            private readonly TextBox passBox = new TextBox();
            private readonly TextBox tableBox = new TextBox();
            /// <summary>
            /// Holds the MySQL settings from SQLSettingForm. For ODBC it is overwritten from the
            /// text boxes when OdbcInfo is read, and for any other kind it is passed back
            /// unchanged.
            /// </summary>
            private CommonClass.Database_ODBC odbc;

            public DataSourceForm()
            {
                bool zh = CommonClass.LannoVelLanguage.StartsWith("zh");
                this.typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
                // The item order is the databasetype number, from 0 Excel to 4 text, as
                // LoadDataSource switches on it.
                this.typeBox.Items.AddRange(zh
                    ? new object[] { "Excel文件", "Access文件", "ODBC数据源", "MySQL数据库", "文本文件" }
                    : new object[] { "Excel file", "Access file", "ODBC data source", "MySQL database", "Text file" });
                this.splitBox.DropDownStyle = ComboBoxStyle.DropDownList;
                // The item order is the splitsymboltype ReadTextFile expects: 0 typed separator, 1
                // tab, 2 space.
                this.splitBox.Items.AddRange(zh ? new object[] { "分隔符", "Tab", "空格" } : new object[] { "Separator", "Tab", "Space" });
                // The sheet is shown 1-based here. DatabaseInfo subtracts 1 to store the 0-based
                // index ReadExcelSheet takes.
                this.sheetBox.Minimum = 1;
                this.sheetBox.Maximum = 255;
                this.firstRowBox.Text = zh ? "第一行为字段名" : "First row holds the field names";
                this.passBox.UseSystemPasswordChar = true;
                Button browseButton = new Button();
                browseButton.Text = "...";
                browseButton.Click += delegate
                {
                    using (OpenFileDialog openFileDialog = new OpenFileDialog())
                    {
                        openFileDialog.Filter = "Excel (*.xls;*.xlsx)|*.xls;*.xlsx|Access (*.mdb;*.accdb)|*.mdb;*.accdb|Text (*.txt;*.csv)|*.txt;*.csv|*.*|*.*";
                        // FilterIndex is 1-based: Access picks the second filter, text the third,
                        // and every other kind the Excel filter.
                        openFileDialog.FilterIndex = (this.typeBox.SelectedIndex == 1) ? 2 : ((this.typeBox.SelectedIndex == 4) ? 3 : 1);
                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.fileBox.Text = openFileDialog.FileName;
                        }
                    }
                };
                Button serverButton = new Button();
                serverButton.Text = zh ? "MySQL设置..." : "MySQL settings...";
                serverButton.Click += delegate
                {
                    SQLSettingForm sqlSettingForm = new SQLSettingForm();
                    sqlSettingForm.LabelDatabaseODBC = this.odbc;
                    if (sqlSettingForm.ShowDialog() == DialogResult.Yes)
                    {
                        // A confirmed MySQL setup replaces odbc, shows its "address@database" text
                        // and switches the kind to MySQL (3).
                        this.odbc = sqlSettingForm.LabelDatabaseODBC;
                        this.dsnBox.Text = this.odbc.datasourcename;
                        this.typeBox.SelectedIndex = 3;
                    }
                };
                Button okButton = new Button();
                okButton.Text = zh ? "确定" : "OK";
                okButton.Name = "okButton";
                okButton.Click += delegate
                {
                    // Yes is the only result SetDataBase accepts; Cancel returns No through its
                    // DialogResult.
                    this.DialogResult = DialogResult.Yes;
                    this.Close();
                };
                Button cancelButton = new Button();
                cancelButton.Text = zh ? "取消" : "Cancel";
                cancelButton.DialogResult = DialogResult.No;

                object[,] rows = new object[,]
                {
                    { zh ? "类型:" : "Kind:", this.typeBox, null },
                    { zh ? "文件:" : "File:", this.fileBox, browseButton },
                    { zh ? "工作表:" : "Sheet:", this.sheetBox, null },
                    { "", this.firstRowBox, null },
                    { zh ? "分隔:" : "Split:", this.splitBox, this.splitStringBox },
                    { zh ? "数据源:" : "Source:", this.dsnBox, serverButton },
                    { zh ? "用户:" : "User:", this.userBox, null },
                    { zh ? "密码:" : "Password:", this.passBox, null },
                    { zh ? "表:" : "Table:", this.tableBox, null },
                };
                // Each row of the array is a label, an input and an optional extra control, laid
                // out 30 pixels apart. Labels sit 3 pixels lower than the inputs so their text
                // lines up.
                for (int i = 0; i < rows.GetLength(0); i++)
                {
                    Label label = new Label();
                    label.Text = (string)rows[i, 0];
                    label.Location = new Point(12, 15 + i * 30);
                    label.Size = new Size(80, 20);
                    this.Controls.Add(label);
                    Control control = (Control)rows[i, 1];
                    control.Location = new Point(96, 12 + i * 30);
                    control.Size = new Size(240, 22);
                    this.Controls.Add(control);
                    if (rows[i, 2] != null)
                    {
                        Control extra = (Control)rows[i, 2];
                        extra.Location = new Point(342, 11 + i * 30);
                        extra.Size = new Size(110, 24);
                        this.Controls.Add(extra);
                    }
                }
                okButton.Location = new Point(296, 12 + rows.GetLength(0) * 30);
                okButton.Size = new Size(75, 25);
                cancelButton.Location = new Point(377, 12 + rows.GetLength(0) * 30);
                cancelButton.Size = new Size(75, 25);
                this.Controls.Add(okButton);
                this.Controls.Add(cancelButton);
                this.AcceptButton = okButton;
                this.CancelButton = cancelButton;
                // The height leaves room for the button row below the last line: with 9 rows the
                // buttons sit at 282 and the client area is 320 high.
                this.ClientSize = new Size(464, 50 + rows.GetLength(0) * 30);
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Name = "DataSourceForm";
                this.Text = zh ? "设置数据库" : "Data source";
            }

            public CommonClass.Database_INFO DatabaseInfo
            {
                get
                {
                    // Built from a default Database_INFO, so any field this form does not edit,
                    // such as databaseselectedrowindex, comes back at its default.
                    CommonClass.Database_INFO info = default(CommonClass.Database_INFO);
                    info.databasetype = this.typeBox.SelectedIndex < 0 ? 0 : this.typeBox.SelectedIndex;
                    info.databasefilename = this.fileBox.Text;
                    // Stores the box value minus 1, so the 1-based box value 1 becomes 0-based
                    // index 0.
                    info.sheetselectedindex = (int)this.sheetBox.Value - 1;
                    info.isFirstRowColumn = this.firstRowBox.Checked;
                    info.splitsymboltype = this.splitBox.SelectedIndex < 0 ? 0 : this.splitBox.SelectedIndex;
                    info.splitsymbolstring = this.splitStringBox.Text;
                    return info;
                }
                set
                {
                    this.typeBox.SelectedIndex = (value.databasetype >= 0 && value.databasetype < this.typeBox.Items.Count) ? value.databasetype : 0;
                    this.fileBox.Text = value.databasefilename;
                    // A negative index shows as sheet 1. The box only takes 1 to 255, so saved
                    // indexes from 0 to 254 fit.
                    this.sheetBox.Value = Math.Max(0, value.sheetselectedindex) + 1;
                    this.firstRowBox.Checked = value.isFirstRowColumn;
                    this.splitBox.SelectedIndex = (value.splitsymboltype >= 0 && value.splitsymboltype < this.splitBox.Items.Count) ? value.splitsymboltype : 0;
                    this.splitStringBox.Text = value.splitsymbolstring;
                }
            }

            /// <summary>
            /// ODBC: DSN, user, password, table. MySQL: the settings SQLSettingForm wrote, and the table.
            /// </summary>
            public CommonClass.Database_ODBC OdbcInfo
            {
                get
                {
                    // Only ODBC takes its DSN, user and password from the boxes. For MySQL, odbc
                    // keeps the values SQLSettingForm wrote, and its loginname holds
                    // "user@password".
                    if (this.typeBox.SelectedIndex == 2)
                    {
                        this.odbc.datasourcename = this.dsnBox.Text;
                        this.odbc.loginname = this.userBox.Text;
                        this.odbc.loginpass = this.passBox.Text;
                    }
                    // The table name always comes from tableBox, for every kind of source.
                    this.odbc.selectedtablename = this.tableBox.Text;
                    return this.odbc;
                }
                set
                {
                    this.odbc = value;
                    this.dsnBox.Text = value.datasourcename;
                    this.tableBox.Text = value.selectedtablename;
                    // The user and password boxes are filled only for ODBC, which is why typeBox
                    // must already be set when this runs.
                    if (this.typeBox.SelectedIndex == 2)
                    {
                        this.userBox.Text = value.loginname;
                        this.passBox.Text = value.loginpass;
                    }
                }
            }
        }
    }
}
