/*
 * Checks that a label's database variable shows the current record for each kind of source: Excel
 * files written with NPOI, delimited text, a MySQL table and an ODBC data source. Each test
 * attaches a source to a LabelForm, either directly or through the program's own dialogs, then
 * moves to a record, paints, and reads the variable's data. Dialogs run inside a LabelDialogs
 * scope whose handler returns true for a form it answered, and the tests expect its Unexpected
 * list to be empty. Records count from 1, so record 3 is the third data row. The MySQL and ODBC
 * tests return without asserting when their server or data source is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using MySql.Data.MySqlClient;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace LannoVel.Tests
{
    public class LabelDataTests
    {
        /// <summary>
        /// Saves a label whose text variable reads column 2 of the source, opens it (the saved
        /// source is loaded again), and returns the variable's value at record 1 and, after
        /// navigation, at record 3.
        /// </summary>
        private static string[] RecordsShown(CommonClass.Database_INFO db, CommonClass.Database_ODBC odbc)
        {
            // Two forms are used so that the value read comes from the source the opened form
            // loaded from the file, not from what the saved form holds in memory.
            string path = LabelHelpers.TempFile(".label");
            using (LabelDialogs dialogs = new LabelDialogs())
            {
                LabelForm saved = LabelHelpers.NewLabel();
                LabelForm opened = LabelHelpers.NewLabel();
                try
                {
                    // The column argument 1 counts from zero: in the line "1;apple;x" it picks
                    // apple.
                    LabelHelpers.Objects(saved).Add(LabelHelpers.TextObject(LabelHelpers.Variable(CommonClass.VariableType.DataBase, "", 1)));
                    LabelHelpers.Set(saved, "databaseInfo", db);
                    LabelHelpers.Set(saved, "odbcInfo", odbc);
                    saved.savefilepathname = path;
                    saved.SaveLabel();

                    opened.OpenLabel(path);
                    // The variable's data is read only after painting, which is where these tests
                    // expect the record's value to have been filled in.
                    LabelHelpers.Paint(opened);
                    string first = LabelHelpers.Objects(opened)[0].Variables[0].data;
                    opened.GotoRecord(3);
                    LabelHelpers.Paint(opened);
                    string third = LabelHelpers.Objects(opened)[0].Variables[0].data;
                    // Checked inside the using block, before the LabelDialogs scope ends.
                    Assert.Empty(dialogs.Unexpected);
                    return new string[] { first, third };
                }
                finally
                {
                    // The finally closes both forms and deletes the label file even when an
                    // assertion fails.
                    saved.Close();
                    opened.Close();
                    File.Delete(path);
                }
            }
        }

        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void ExcelColumnShowsCurrentRecord(string extension)
        {
            string file = LabelHelpers.TempFile(extension);
            // An .xls file needs the HSSF workbook and an .xlsx file the XSSF one; the sheet
            // content is the same in both.
            IWorkbook workbook = extension == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("data");
            string[][] rows = { new[] { "id", "name" }, new[] { "1", "apple" }, new[] { "2", "pear" }, new[] { "3", "plum" } };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < 2; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (FileStream stream = File.Create(file)) workbook.Write(stream);
            try
            {
                // isFirstRowColumn true makes "id" and "name" the headings, so record 1 is apple
                // and record 3 is plum.
                CommonClass.Database_INFO db = new CommonClass.Database_INFO { databasetype = 0, databasefilename = file, sheetselectedindex = 0, isFirstRowColumn = true, splitsymbolstring = "" };
                Assert.Equal(new[] { "apple", "plum" }, RecordsShown(db, new CommonClass.Database_ODBC()));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TextFileColumnShowsCurrentRecord()
        {
            string file = LabelHelpers.TempFile(".txt");
            File.WriteAllLines(file, new[] { "1;apple;x", "2;pear;y", "3;plum;z" });
            try
            {
                // There is no header row here, so record 1 is the first line; splitsymboltype 0
                // splits on the typed ";".
                CommonClass.Database_INFO db = new CommonClass.Database_INFO { databasetype = 4, databasefilename = file, isFirstRowColumn = false, splitsymboltype = 0, splitsymbolstring = ";" };
                Assert.Equal(new[] { "apple", "plum" }, RecordsShown(db, new CommonClass.Database_ODBC()));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TabSeparatedFileSplitsOnTabs()
        {
            string file = LabelHelpers.TempFile(".txt");
            File.WriteAllLines(file, new[] { "id\tname", "1\tapple;red", "2\tpear", "3\tplum" });
            try
            {
                // splitsymboltype 1 splits on tabs and leaves the typed ";" unused, so "apple;red"
                // stays one field.
                CommonClass.Database_INFO db = new CommonClass.Database_INFO { databasetype = 4, databasefilename = file, isFirstRowColumn = true, splitsymboltype = 1, splitsymbolstring = ";" };
                Assert.Equal(new[] { "apple;red", "plum" }, RecordsShown(db, new CommonClass.Database_ODBC()));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingSourceFailsIntoItsMessage()
        {
            string file = LabelHelpers.TempFile(".mdb");
            // An empty file with the .mdb extension cannot be opened as a database. Exactly one
            // unexpected message mentioning "Access database" must appear, and dataTable stays
            // null.
            File.WriteAllBytes(file, new byte[0]);
            LabelForm form = LabelHelpers.NewLabel();
            using (LabelDialogs dialogs = new LabelDialogs())
            {
                LabelHelpers.Set(form, "databaseInfo", new CommonClass.Database_INFO { databasetype = 1, databasefilename = file });
                form.SetDataBase();
                Assert.Contains("Access database", Assert.Single(dialogs.Unexpected));
                Assert.Null(LabelHelpers.Get(form, "dataTable"));
            }
            form.Close();
            File.Delete(file);
        }

        [Fact]
        public void OperatorInputIsAskedAtPrintTime()
        {
            LabelForm form = LabelHelpers.NewLabel();
            // Both objects carry a variable of type 6 with the share name "lot".
            CommonClass.Variable keyboard = LabelHelpers.Variable(6, "", 0);
            keyboard.sharename = "lot";
            List<LabelObject> labels = new List<LabelObject> { LabelHelpers.TextObject(keyboard), LabelHelpers.TextObject(keyboard) };
            string prompt = null;
            // The handler stands in for the operator: it notes the prompt name, types LOT-42 and
            // accepts. Any other form is left to LabelDialogs.
            using (LabelDialogs dialogs = new LabelDialogs(f =>
            {
                if (!(f is ExtinputForm input)) return false;
                prompt = input.VariableName;
                input.InputData = "LOT-42";
                input.AcceptButton.PerformClick();
                return true;
            }))
            {
                // PromptForInputs is private, so it is invoked through reflection with the list of
                // objects to be printed.
                typeof(LabelForm).GetMethod("PromptForInputs", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { labels });
                // One question for both objects sharing the name.
                Assert.Equal(new List<string> { "ExtinputForm" }, dialogs.Seen);
            }
            Assert.Equal("lot", prompt);
            // Both objects get the answer, although only one question was asked.
            Assert.Equal("LOT-42", labels[0].Variables[0].data);
            Assert.Equal("LOT-42", labels[1].Variables[0].data);
            // An accepted answer leaves cancelprint false.
            Assert.False((bool)LabelHelpers.Get(form, "cancelprint"));
            form.Close();
        }

        /// <summary>
        /// Needs MariaDB/MySQL on 127.0.0.1:3306 with database "lannovel" and user "lannovel"
        /// (password "lannovel") allowed all on it; false when no server answers. Fills the
        /// table labeldata with the names apple, pear and plum.
        /// </summary>
        private static bool MakeLabelDataTable()
        {
            // A TCP probe with a one-second limit comes first, so a missing server returns false
            // quickly. Failures after the probe, such as a rejected login, throw instead of
            // returning false.
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync("127.0.0.1", 3306).Wait(1000)) return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            using (MySqlConnection connection = new MySqlConnection("SERVER=127.0.0.1;DATABASE=lannovel;UID=lannovel;PASSWORD=lannovel"))
            {
                connection.Open();
                // The table is dropped and recreated on each run, so it always holds exactly the
                // ids 1 to 3.
                foreach (string sql in new[] { "DROP TABLE IF EXISTS labeldata", "CREATE TABLE labeldata (id INT, name VARCHAR(20))" })
                {
                    new MySqlCommand(sql, connection).ExecuteNonQuery();
                }
                // One parameterized command is reused, with only the parameter values changed for
                // each row.
                MySqlCommand insert = new MySqlCommand("INSERT INTO labeldata VALUES (@id, @name)", connection);
                insert.Parameters.Add("@id", MySqlDbType.Int32);
                insert.Parameters.Add("@name", MySqlDbType.VarChar);
                string[] names = { "apple", "pear", "plum" };
                for (int i = 0; i < names.Length; i++)
                {
                    insert.Parameters["@id"].Value = i + 1;
                    insert.Parameters["@name"].Value = names[i];
                    insert.ExecuteNonQuery();
                }
            }
            return true;
        }

        [Fact]
        public void MySqlTableChosenThroughSqlSettingShowsCurrentRecord()
        {
            // Without a server the test returns early and counts as passed.
            if (!MakeLabelDataTable()) return;
            SQLSettingForm setting = new SQLSettingForm();
            // The form is opened with these connection settings and must list and select the
            // lannovel database by itself.
            setting.LabelDatabaseODBC = new CommonClass.Database_ODBC { datasourcename = "127.0.0.1@lannovel", loginname = "lannovel@lannovel", loginpass = "lannovel" };
            CommonClass.Database_ODBC odbc;
            using (LabelDialogs dialogs = new LabelDialogs())
            {
                setting.Show();
                Application.DoEvents();
                // cbDatabase and BtnSQLOK are private fields of the form, reached through
                // reflection.
                ComboBox databases = (ComboBox)typeof(SQLSettingForm).GetField("cbDatabase", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(setting);
                Assert.Contains("lannovel", databases.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal("lannovel", databases.Text);
                ((Button)typeof(SQLSettingForm).GetField("BtnSQLOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(setting)).PerformClick();
                // OK answers DialogResult.Yes; the settings read back afterwards must keep the
                // data source and password as given.
                Assert.Equal(DialogResult.Yes, setting.DialogResult);
                Assert.Empty(dialogs.Unexpected);
                odbc = setting.LabelDatabaseODBC;
            }
            Assert.Equal("127.0.0.1@lannovel", odbc.datasourcename);
            Assert.Equal("lannovel", odbc.loginpass);
            // The table is set here rather than through the dialog; databasetype 3 then reads it
            // with these settings.
            odbc.selectedtablename = "labeldata";

            Assert.Equal(new[] { "apple", "plum" }, RecordsShown(new CommonClass.Database_INFO { databasetype = 3, databasefilename = "" }, odbc));
        }

        /// <summary>
        /// Needs the ODBC data source "lannovel" (unixODBC, MariaDB driver; .ci/run registers it)
        /// on the MySQL test database; returns at once where either is absent.
        /// </summary>
        [Fact]
        public void OdbcTableChosenThroughDsnShowsEachRecord()
        {
            // Skipped unless the MySQL table was made and /etc/odbc.ini has a [lannovel] section.
            if (!MakeLabelDataTable() || !File.Exists("/etc/odbc.ini") || !File.ReadAllText("/etc/odbc.ini").Contains("[lannovel]")) return;
            LabelForm form = LabelHelpers.NewLabel();
            LabelHelpers.Objects(form).Add(LabelHelpers.TextObject(LabelHelpers.Variable(CommonClass.VariableType.DataBase, "", 1)));
            using (LabelDialogs dialogs = new LabelDialogs(f =>
            {
                if (f.Name != "DataSourceForm") return false;
                // In the data source dialog, the first combo box picks the source kind, index 2
                // here. The four values go to the third through sixth text boxes, in Controls
                // order.
                f.Controls.OfType<ComboBox>().First().SelectedIndex = 2;
                string[] typed = { "lannovel", "lannovel", "lannovel", "labeldata" };    // DSN, user, password, table
                List<TextBox> boxes = f.Controls.OfType<TextBox>().ToList();
                for (int i = 0; i < typed.Length; i++) boxes[2 + i].Text = typed[i];
                ((Button)f.AcceptButton).PerformClick();
                return true;
            }))
            {
                form.SetDataBase();
                Assert.Empty(dialogs.Unexpected);
            }
            List<string> shown = new List<string>();
            // Records 1 to 3 are shown in turn, so all three names must appear in order.
            for (int record = 1; record <= 3; record++)
            {
                form.GotoRecord(record);
                LabelHelpers.Paint(form);
                shown.Add(LabelHelpers.Objects(form)[0].Variables[0].data);
            }
            Assert.Equal(new[] { "apple", "pear", "plum" }, shown);
            // Any question raised on closing is answered No.
            using (new LabelDialogs(f => Answer(f, "No")))
            {
                form.Close();
            }
        }
        /// <summary>
        /// Looks only at direct children, not inside nested containers.
        /// </summary>
        private static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) return t;
            }
            return null;
        }

        [Fact]
        public void ChosenTextFileThenChosenRecordIsShown()
        {
            // Comma-separated lines with no header row.
            string file = LabelHelpers.TempFile(".txt");
            File.WriteAllLines(file, new[] { "1,apple", "2,pear", "3,plum" });
            LabelForm form = LabelHelpers.NewLabel();
            try
            {
                LabelHelpers.Objects(form).Add(LabelHelpers.TextObject(LabelHelpers.Variable(CommonClass.VariableType.DataBase, "", 1)));
                using (LabelDialogs dialogs = new LabelDialogs(f =>
                {
                    if (f.Name != "DataSourceForm") return false;
                    List<ComboBox> combos = f.Controls.OfType<ComboBox>().ToList();
                    combos[0].SelectedIndex = 4;            // text file
                    f.Controls.OfType<TextBox>().First().Text = file;
                    combos[1].SelectedIndex = 0;            // the separator typed beside it
                    f.Controls.OfType<TextBox>().ElementAt(1).Text = ",";
                    f.Controls.OfType<CheckBox>().First().Checked = false;
                    ((Button)f.AcceptButton).PerformClick();
                    return true;
                }))
                {
                    form.SetDataBase();
                    Assert.Empty(dialogs.Unexpected);
                }
                // All three lines become rows, so none was taken as headings.
                Assert.Equal(3, ((System.Data.DataTable)LabelHelpers.Get(form, "dataTable")).Rows.Count);

                using (LabelDialogs dialogs = new LabelDialogs(f =>
                {
                    // The record chooser is recognised by a DataGridView among its direct
                    // controls; grid row 1 is the second record, pear.
                    DataGridView grid = FindControl<DataGridView>(f);
                    if (grid == null) return false;
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    ((Button)f.AcceptButton).PerformClick();
                    return true;
                }))
                {
                    form.SelectRecord();
                    Assert.Empty(dialogs.Unexpected);
                }
                LabelHelpers.Paint(form);
                Assert.Equal("pear", LabelHelpers.Objects(form)[0].Variables[0].data);
            }
            finally
            {
                // The chosen source changed the label: its save question is answered No.
                using (LabelDialogs dialogs = new LabelDialogs(f => Answer(f, "No")))
                {
                    form.Close();
                }
                File.Delete(file);
            }
        }

        /// <summary>
        /// Mnemonic markers are removed first, so a button labelled "&amp;No" matches "No". False
        /// tells the caller that no such button was found.
        /// </summary>
        private static bool Answer(Form f, string text)
        {
            foreach (Button b in f.Controls.OfType<Button>())
            {
                if (b.Text.Replace("&", "") == text)
                {
                    b.PerformClick();
                    return true;
                }
            }
            return false;
        }
    }
}
