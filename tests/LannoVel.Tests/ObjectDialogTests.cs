/*
 * Tests the object property dialogs on their own, away from LabelForm. Each test sets the inputs
 * LabelForm would set, shows the dialog modelessly so its Load runs, and changes controls found by
 * reflection. It then presses OK and reads back the edited object or the dialog's outputs. A
 * dialog that accepts closes with DialogResult.Yes, and each dialog is disposed in a finally block
 * whatever the assertions do.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>
    /// Each object dialog as LabelForm opens it: its inputs set, shown, a control changed, OK
    /// pressed, and the object read back.
    /// </summary>
    public class ObjectDialogTests
    {
        /// <summary>
        /// Reads an instance field of any visibility by name; a wrong name ends in an exception
        /// from GetValue on null.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void Show(Form form)
        {
            // Show is used instead of ShowDialog so the test keeps control, and DoEvents runs Load
            // before any control is changed.
            form.Show();
            Application.DoEvents();
        }

        /// <summary>An RFID object with one fixed part, as a saved label holds it.</summary>
        private static LabelObject RfidObject()
        {
            LabelObject o = new LabelObject();
            o.id = 4;
            o.ObjectName = "RFID-4";
            // One fixed part of type 0 with id 1 and eight characters of data.
            o.Variables.Add(new CommonClass.Variable { id = 1, type = 0, data = "ABCDEFGH", sharename = "", serialchars = "", keyboardprompt = "", databasefield = -1 });
            // datachild_IDs lists the object's part ids (here only 1), each followed by the key
            // separator.
            o.datachild_IDs = "1" + CommonClass.KeyID;
            return o;
        }

        /// <summary>As LabelForm's double-click opens it (LabelForm.TextEffects.cs).</summary>
        private static RFIDPropertyForm OpenRfid(LabelObject o, DataTable table)
        {
            RFIDPropertyForm form = new RFIDPropertyForm();
            // The dialog edits an existing object rather than setting up a new one.
            form.RfidNewSet = false;
            form.LabelObjectList = new List<LabelObject> { o };
            form.RFIDObject = o;
            form.LabelDatabase = table;
            // Record index 1 on a one-row table selects that single row, as the database test
            // shows.
            form.CurrentDatabaseRecordIndex = 1;
            form.RFIDEncodertype = 0;
            // 1000 is the read-ID timeout before the test changes it.
            form.ReadIDTimeout = 1000;
            Show(form);
            return form;
        }

        [Fact]
        public void RfidDialogStoresThePartsAndSettingsOnOk()
        {
            LabelObject o = RfidObject();
            RFIDPropertyForm form = OpenRfid(o, null);
            try
            {
                Field<TextBox>(form, "dataTextBox").Text = "0123456789AB";
                Field<ComboBox>(form, "encoderTypeComboBox").SelectedIndex = 2;
                Field<CheckBox>(form, "readIdOnlyCheckBox").Checked = true;
                Field<NumericUpDown>(form, "readIdTimeoutNumeric").Value = 2500;
                Field<Button>(form, "okButton").PerformClick();

                // OK ends the dialog with Yes.
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal("0123456789AB", Assert.Single(o.Variables).data);
                Assert.Equal(2, o.RFIDEncodertype);
                Assert.True(o.ReadIDOnly);
                Assert.Equal(2500, o.ReadIDTimeout);
                // The part list is unchanged because the single part is edited in place.
                Assert.Equal("1" + CommonClass.KeyID, o.datachild_IDs);
                // The read-ID settings go back to LabelForm through the dialog.
                Assert.Equal(2, form.RFIDEncodertype);
                Assert.Equal(2500, form.ReadIDTimeout);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RfidDatabasePartIsLabelledAsDatabaseAndTakesTheField()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Code");
            table.Columns.Add("Name");
            table.Rows.Add("C1", "N1");
            RFIDPropertyForm form = OpenRfid(RfidObject(), table);
            try
            {
                // Index 3 of typeBox is the database type, and the list caption changes as soon as
                // it is chosen.
                Field<ComboBox>(form, "typeBox").SelectedIndex = 3;
                ListView list = Field<ListView>(form, "variableList");
                Assert.Equal("Database - Type", list.Items[0].Text);
                Field<ComboBox>(form, "databaseFieldBox").SelectedIndex = 1;
                // Field index 1 is the Name column, and with record index 1 on a one-row table the
                // preview shows N1.
                Assert.Equal("N1", Field<TextBox>(form, "dataTextBox").Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RfidDatePartKeepsItsDayOffset()
        {
            LabelObject o = RfidObject();
            RFIDPropertyForm form = OpenRfid(o, null);
            try
            {
                // Index 2 of typeBox is the date type.
                Field<ComboBox>(form, "typeBox").SelectedIndex = 2;
                ComboBox formats = Field<ComboBox>(form, "dateFormatBox");
                // The last format sample is the current month as one hex digit followed by a dot,
                // for example "C." in December.
                Assert.Equal(DateTime.Now.Month.ToString("X") + ".", formats.Items[formats.Items.Count - 1]);
                formats.SelectedIndex = 1;
                // With format 1 and an offset of 3, the stored data is the date three days ahead
                // written as yyyyMMdd.
                Field<NumericUpDown>(form, "dayOffsetBox").Value = 3;
                Field<Button>(form, "okButton").PerformClick();

                CommonClass.Variable v = Assert.Single(o.Variables);
                Assert.Equal(2, v.type);
                Assert.Equal(1, v.datetimetype);
                Assert.Equal(3, v.datetimeoffset);
                Assert.Equal(DateTime.Now.AddDays(3).ToString("yyyyMMdd"), v.data);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void LineDialogStoresARectanglesStyleOnOk()
        {
            // Two-point constructor; the object is set to class 2, the rectangle case this
            // dialog's rectangle controls apply to.
            LabelObject o = new LabelObject(new System.Drawing.Point(0, 0), new System.Drawing.Point(10, 10));
            o.objectclass = 2;
            o.lineWidth = 0.3f;
            LinePropertyForm form = new LinePropertyForm();
            form.LabelObjectList = new List<LabelObject> { o };
            form.LineRectObject = o;
            Show(form);
            try
            {
                // The width changes from 0.3 to 0.5, and the dash style, rectangle class and fill
                // set next must all reach the object.
                Field<NumericUpDown>(form, "lineWidthBox").Value = 0.5m;
                Field<ComboBox>(form, "dashStyleBox").SelectedIndex = 2;
                Field<ComboBox>(form, "rectangleClassBox").SelectedIndex = 1;
                Field<CheckBox>(form, "fillCheckBox").Checked = true;
                Field<Button>(form, "okButton").PerformClick();

                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(0.5f, o.lineWidth);
                Assert.Equal(2, o.lineDashStyle);
                Assert.Equal(1, o.rectangleclass);
                Assert.True(o.fillRectangle);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ImageDialogPlacesANewImageOnOk()
        {
            // A 4-by-4 PNG written to a fixed temp name and deleted in the finally block.
            string file = Path.Combine(Path.GetTempPath(), "lannovel-image-test.png");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4))
            {
                bmp.Save(file);
            }
            // As LabelForm.MouseDownUp.cs creates an image at the click point.
            LabelObject o = new LabelObject();
            o.id = 9;
            o.imagefilepath = null;
            // A new image object holds no path and one byte of image data, as one created at a
            // click does.
            o.imagedata = new byte[] { 1 };
            ImagePropertyForm form = new ImagePropertyForm();
            form.ImageObject = o;
            form.LabelDatabase = null;
            form.CurrentDatabaseRecordIndex = 1;
            form.PrinterDpi = 203;
            form.LabelWidth = 50;
            form.LabelHeight = 30;
            form.ImageXposition = 12.5f;
            form.ImageYposition = 7.25f;
            Show(form);
            try
            {
                // Typing the path is enough, and no file dialog opens.
                Field<TextBox>(form, "pathTextBox").Text = file;
                Field<Button>(form, "okButton").PerformClick();

                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(file, o.imagefilepath);
                // Choosing a file clears the stored bytes, so the image is taken from the path.
                Assert.Null(o.imagedata);
                // The position is the click point passed in, 12.5 by 7.25.
                Assert.Equal(12.5f, o.Xposition);
                Assert.Equal(7.25f, o.Yposition);
                // Scale 1 and threshold 180 are what OK stores for a new image.
                Assert.Equal(1f, o.scale);
                Assert.Equal(180, o.BWvalue);
            }
            finally
            {
                form.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void TableDialogReturnsTheTableOnOk()
        {
            TableForm form = new TableForm();
            // 203 dpi and a 50 by 30 label.
            form.PrinterDpi = 203;
            form.LabelWidth = 50;
            form.LabelHeight = 30;
            Show(form);
            try
            {
                Field<NumericUpDown>(form, "rowBox").Value = 3;
                Field<NumericUpDown>(form, "columnBox").Value = 4;
                Field<Button>(form, "okButton").PerformClick();

                Assert.Equal(DialogResult.Yes, form.DialogResult);
                // The default table is 46 by 26, which is 4 less than the label in each direction,
                // with a line width of 0.3.
                Assert.Equal(46f, form.TableWidth);
                Assert.Equal(26f, form.TableHeight);
                Assert.Equal(3, form.TableRownum);
                Assert.Equal(4, form.TableColumnnum);
                Assert.Equal(0.3f, form.LineWidth);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
