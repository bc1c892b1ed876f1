/*
 * Drives BarcodePropertyForm the way its callers fill it in, then reads back the LabelObject it
 * was handed to see what OK or Cancel wrote into it. Private controls are reached by field name
 * through reflection. OK is always pressed under CloseMessageBoxes, so a refused value closes its
 * message box instead of blocking the test. Expected kind names come from the string table through
 * Kind rather than from literals, so the assertions follow the table's text. Every test disposes
 * its form in a finally block, so a failed assertion leaves no window open for the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>The barcode dialog as LabelForm opens it: set a control, press OK, read the object back.</summary>
    public class BarcodePropertyFormTests
    {
        /// <summary>
        /// Looks the field up by exact name among instance fields, public or not. A wrong name
        /// makes GetField return null and the call throw NullReferenceException, and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        internal static T Ctl<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>Closes any message box the dialog shows, so error paths run without a user.</summary>
        internal static void CloseMessageBoxes(Action act)
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread and only while a
            // message loop is pumping. That is the case while a modal message box is open inside
            // act, so about 100 ms after such a box appears it is closed and act can return.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The open forms are copied into a list first, since closing one changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    // Only forms whose type name contains "MessageBox", in any letter case, are
                    // closed; the dialog under test and other windows stay open.
                    if (f.GetType().Name.IndexOf("MessageBox", StringComparison.OrdinalIgnoreCase) != -1)
                        f.Close();
                }
            };
            timer.Start();
            // The finally stops and disposes the timer even when act throws, so it cannot go on
            // closing boxes raised by a later test.
            try { act(); } finally { timer.Stop(); timer.Dispose(); }
        }

        private static string Kind(int id)
        {
            return LocalizedText.StringTable.GetString(id);
        }

        /// <summary>As LabelForm.MouseDownUp.cs places a new barcode with the linear tool.</summary>
        private static BarcodePropertyForm OpenNew(LabelObject o, int kind)
        {
            // Every property is set before Show, so the form has them when it appears. DoEvents
            // then lets it handle the messages Show queued before the test touches its controls.
            BarcodePropertyForm prop = new BarcodePropertyForm();
            prop.PrinterDpi = 203;
            prop.BarcodeNewSet = true;
            prop.LabelObjectList = new List<LabelObject>();
            prop.BarcodeObject = o;
            prop.LabelDatabase = null;
            prop.CurrentDatabaseRecordIndex = 1;
            // The form is given the new barcode's kind as a number, while the LabelObject stores a
            // name: kind 1 is expected back as Kind(43970) after OK.
            prop.barcodekind = kind;
            prop.RFIDEncodertype = -1;
            prop.Show();
            Application.DoEvents();
            return prop;
        }

        /// <summary>As LabelForm.TextEffects.cs opens an existing barcode on double-click.</summary>
        private static BarcodePropertyForm OpenEdit(LabelObject o, List<LabelObject> all)
        {
            // Unlike OpenNew, BarcodeNewSet is false and no kind number is given, so the kind
            // comes from the object. The full object list is passed, which the shared-value test
            // relies on to reach the other object.
            BarcodePropertyForm prop = new BarcodePropertyForm();
            prop.PrinterDpi = 203;
            prop.BarcodeNewSet = false;
            prop.LabelObjectList = all;
            prop.BarcodeObject = o;
            prop.LabelDatabase = null;
            prop.CurrentDatabaseRecordIndex = 1;
            prop.RFIDEncodertype = -1;
            prop.Show();
            Application.DoEvents();
            return prop;
        }

        /// <summary>
        /// Builds a saved-looking barcode with one fixed-data part whose id is 1. datachild_IDs
        /// lists the part ids in order, each followed by a semicolon, so one part gives "1;".
        /// </summary>
        private static LabelObject Existing(string kind, string data)
        {
            LabelObject o = new LabelObject();
            o.id = 3;
            o.ObjectName = "Barcode1-3";
            o.groupidlist = new List<int>();
            o.barcodekind = kind;
            o.barcodescale = 2;
            o.barcodeheight = 10;
            o.fontsize = 9;
            o.charHZoom = 1;
            o.code39widthratio = 73586;
            o.Variables.Add(new CommonClass.Variable { id = 1, type = 0, data = data, sharename = "", serialchars = "", keyboardprompt = "", databasefield = -1 });
            o.datachild_IDs = "1;";
            return o;
        }

        private static void Ok(BarcodePropertyForm form)
        {
            // A refusal shows a message box from inside the click, so the click runs under
            // CloseMessageBoxes to get control back.
            CloseMessageBoxes(() => Ctl<Button>(form, "OKButton").PerformClick());
        }

        /// <summary>
        /// A new barcode takes the typed data as its single part and picks up defaults: height 10,
        /// scale 2, and the font CommonClass suggests for that data. OK answers with
        /// DialogResult.Yes, not DialogResult.OK.
        /// </summary>
        [Fact]
        public void NewLinearBarcodeTakesTheTypedDataOnOk()
        {
            LabelObject o = new LabelObject { id = 1 };
            BarcodePropertyForm form = OpenNew(o, 1);
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "ABC123";
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(Kind(43970), o.barcodekind);
                Assert.Single(o.Variables);
                Assert.Equal("ABC123", o.Variables[0].data);
                Assert.Equal(o.Variables[0].id + ";", o.datachild_IDs);
                Assert.True(o.enable);
                Assert.Equal(10f, o.barcodeheight);
                Assert.Equal(2f, o.barcodescale);
                Assert.Equal(CommonClass.getDefaultFontname("ABC123"), o.textfont);
            }
            finally { form.Dispose(); }
        }

        /// <summary>
        /// For an edited barcode of kind 46682, OK stores the kind name followed by a space and the
        /// text of string 46274, rather than keeping the name as given.
        /// </summary>
        [Fact]
        public void EditedQrCodeKeepsItsKindAndTakesTheNewData()
        {
            LabelObject o = Existing(Kind(46682), "old");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "https://127.0.0.1/x";
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(Kind(46682) + " " + Kind(46274), o.barcodekind);
                Assert.Equal("https://127.0.0.1/x", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        /// <summary>
        /// The data is left as Existing set it, so this only checks that OK accepts each kind and
        /// appends the same suffix as the edit test.
        /// </summary>
        [Theory]
        [InlineData(46844)] // DataMatrix
        [InlineData(46826)] // PDF417
        public void TwoDimensionalKindsCanBeSaved(int kind)
        {
            LabelObject o = Existing(Kind(kind), "HELLO 2D");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(Kind(kind) + " " + Kind(46274), o.barcodekind);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DataMatrixTooLongForTheChosenSizeIsRefused()
        {
            // Sixty digits are more than a 10x10 symbol holds, so OK must refuse. The variable
            // keeps the same data, showing that nothing is written back on a refusal.
            LabelObject o = Existing(Kind(46844), new string('7', 60));
            o.datamatrixShape = 3; // 10x10
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                Ok(form);
                Assert.NotEqual(DialogResult.Yes, form.DialogResult);
                Assert.Equal(new string('7', 60), o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void Ean13WithLettersIsRefused()
        {
            // Twelve characters with a letter in the last place; OK must not answer Yes.
            LabelObject o = Existing(Kind(47034), "12345678901A");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                Ok(form);
                Assert.NotEqual(DialogResult.Yes, form.DialogResult);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void AddedPartIsJoinedIntoTheData()
        {
            LabelObject o = Existing(Kind(43970), "AB");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                // addButton starts a second part, and the text typed afterwards goes to that part.
                // The preview shows all parts joined in order, "AB" then "CD".
                Ctl<Button>(form, "addButton").PerformClick();
                Ctl<TextBox>(form, "valueTextBox").Text = "CD";
                Assert.Equal("ABCD", Ctl<TextBox>(form, "previewTextBox").Text);
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(2, o.Variables.Count);
                Assert.Equal("CD", o.Variables[1].data);
                // The new part's id is appended after the existing "1;", keeping the parts' order
                // in datachild_IDs.
                Assert.Equal("1;" + o.Variables[1].id + ";", o.datachild_IDs);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void SharedPartPassesItsValueToTheOtherObject()
        {
            LabelObject o = Existing(Kind(43970), "AB");
            // Both objects' first parts share the name "S" with sharetimes 1. The other object's
            // part has id 5, so the test can tell whether that part was replaced or only given the
            // new value.
            o.Variables[0] = new CommonClass.Variable { id = 1, type = 0, data = "AB", sharename = "S", sharetimes = 1, serialchars = "", keyboardprompt = "" };
            LabelObject other = Existing(Kind(43970), "AB");
            other.id = 9;
            other.Variables[0] = new CommonClass.Variable { id = 5, type = 0, data = "AB", sharename = "S", sharetimes = 1, serialchars = "", keyboardprompt = "" };
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o, other });
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "NEW";
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal("NEW", other.Variables[0].data);
                // The other object's part keeps id 5: OK copies the value into it rather than
                // substituting this object's part.
                Assert.Equal(5, other.Variables[0].id);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DatePartListsTheMonthAsThePrintWritesIt()
        {
            LabelObject o = Existing(Kind(43970), "AB");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                // Type index 2 is the one stored as type 2, as the assertion after OK checks.
                Ctl<ComboBox>(form, "TypeComboBox").SelectedIndex = 2;
                ComboBox formats = Ctl<ComboBox>(form, "dateFormatCombo");
                Assert.Equal(21, formats.Items.Count);
                // The last of the 21 formats starts with the month in hexadecimal, so October to
                // December show as A, B and C; in October, for example, the entry begins with "A".
                Assert.StartsWith(DateTime.Now.Month.ToString("X"), formats.Items[20].ToString());
                // Format index 1 is stored as datetimetype 1 on OK.
                formats.SelectedIndex = 1;
                Ok(form);
                Assert.Equal(2, o.Variables[0].type);
                Assert.Equal(1, o.Variables[0].datetimetype);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DatabasePartShowsTheCurrentRecordsCell()
        {
            // One integer column holding 41 and 42. CurrentDatabaseRecordIndex counts from 1, so
            // record 2 is the row holding 42.
            DataTable table = new DataTable();
            table.Columns.Add("n", typeof(int));
            table.Rows.Add(41);
            table.Rows.Add(42);
            LabelObject o = Existing(Kind(43970), "AB");
            BarcodePropertyForm form = new BarcodePropertyForm();
            form.BarcodeNewSet = false;
            form.LabelObjectList = new List<LabelObject> { o };
            form.BarcodeObject = o;
            form.LabelDatabase = table;
            form.CurrentDatabaseRecordIndex = 2;
            form.RFIDEncodertype = -1;
            form.Show();
            Application.DoEvents();
            try
            {
                // Choosing type index 3 fills the value box from the current record's cell in the
                // first column, which OK stores as databasefield 0.
                Ctl<ComboBox>(form, "TypeComboBox").SelectedIndex = 3;
                Assert.Equal("42", Ctl<TextBox>(form, "valueTextBox").Text);
                Ok(form);
                Assert.Equal(3, o.Variables[0].type);
                Assert.Equal(0, o.Variables[0].databasefield);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void CancelLeavesTheObjectAlone()
        {
            LabelObject o = Existing(Kind(43970), "AB");
            BarcodePropertyForm form = OpenEdit(o, new List<LabelObject> { o });
            try
            {
                // The text is changed before Cancel so the test can see it was not written back:
                // Cancel answers DialogResult.No and the data stays "AB".
                Ctl<TextBox>(form, "valueTextBox").Text = "CHANGED";
                Ctl<Button>(form, "cancelButton").PerformClick();
                Assert.Equal(DialogResult.No, form.DialogResult);
                Assert.Equal("AB", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }
    }

    /// <summary>
    /// Gives the non-generic FormCollection a typed sequence for CloseMessageBoxes. The sequence is
    /// lazy and reads Application.OpenForms as it goes, which is why the caller copies it into a
    /// list before closing any form.
    /// </summary>
    internal static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms)
                yield return f;
        }
    }
}
