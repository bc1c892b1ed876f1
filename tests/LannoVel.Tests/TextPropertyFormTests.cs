/*
 * Drives TextPropertyForm the way the label editor does: Open fills the form's properties and
 * shows it, a test edits named controls, then presses OK or cancel and reads the LabelObject it
 * passed in. The form writes to that very object, so the assertions check the object after the
 * button press. A refused or cancelled dialog must leave the earlier values in place. Existing
 * builds the edited-object case with one constant part "Hello", and every test disposes its form
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LannoVel;
using Xunit;
using static LannoVel.Tests.BarcodePropertyFormTests;

namespace LannoVel.Tests
{
    /// <summary>The text dialog as LabelForm opens it: set a control, press OK, read the object back.</summary>
    public class TextPropertyFormTests
    {
        /// <summary>As LabelForm.MouseDownUp.cs (new) and LabelForm.TextEffects.cs (edit) open it.</summary>
        private static TextPropertyForm Open(LabelObject o, bool isNew, DataTable table = null, int record = 1)
        {
            TextPropertyForm prop = new TextPropertyForm();
            prop.TextNewSet = isNew;
            // The list holds only the edited object, so the form sees no other objects on the
            // label.
            prop.LabelObjectList = new List<LabelObject> { o };
            prop.TextObject = o;
            prop.LabelDatabase = table;
            prop.CurrentDatabaseRecordIndex = record;
            prop.RFIDEncodertype = -1;
            // Show runs the form's load handling and DoEvents pumps pending messages, so the
            // controls are filled from the object before a test reads them;
            // EditedTextTakesTheNewSizeAndPosition relies on this when it finds "12" in
            // sizeComboBox.
            prop.Show();
            Application.DoEvents();
            return prop;
        }

        /// <summary>
        /// An object already on the label: font size 12 at (5, 6) with one part, id 1 of type 0,
        /// holding "Hello" and no database field (-1); the edit, refusal, delete and cancel tests
        /// compare against these values.
        /// </summary>
        private static LabelObject Existing()
        {
            LabelObject o = new LabelObject();
            o.id = 2;
            o.ObjectName = "Text-2";
            o.groupidlist = new List<int>();
            o.textfont = "[System Setting font]";
            o.fontsize = 12;
            o.charHZoom = 1;
            o.textwidth = 30;
            o.circularradius = 10;
            o.Xposition = 5;
            o.Yposition = 6;
            o.Variables.Add(new CommonClass.Variable { id = 1, type = 0, data = "Hello", sharename = "", serialchars = "", keyboardprompt = "", databasefield = -1 });
            // Names the same id 1 as the single variable, followed by a semicolon.
            o.datachild_IDs = "1;";
            return o;
        }

        private static void Ok(TextPropertyForm form)
        {
            // Every OK press in these tests goes through this helper, so a test that expects OK to
            // refuse its input still returns and can check the object.
            CloseMessageBoxes(() => Ctl<Button>(form, "okButton").PerformClick());
        }

        [Fact]
        public void NewTextTakesTheTypedTextAndTheDefaultFontOnOk()
        {
            // A new object starts with only an id; the form must create the part and choose font
            // and size itself on OK.
            LabelObject o = new LabelObject { id = 1 };
            TextPropertyForm form = Open(o, true);
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "Lot 42";
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.True(o.enable);
                Assert.Equal("Lot 42", o.Variables[0].data);
                // The default font depends on the typed text, and the default size is 9.
                Assert.Equal(CommonClass.getDefaultFontname("Lot 42"), o.textfont);
                Assert.Equal(9f, o.fontsize);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void EditedTextTakesTheNewSizeAndPosition()
        {
            LabelObject o = Existing();
            TextPropertyForm form = Open(o, false);
            try
            {
                Assert.Equal("12", Ctl<ComboBox>(form, "sizeComboBox").Text);
                Ctl<ComboBox>(form, "sizeComboBox").Text = "20";
                // startCharTextBox feeds Xposition, so only X changes to 7.5 while Y stays 6 and
                // the text stays "Hello".
                Ctl<TextBox>(form, "startCharTextBox").Text = "7.5";
                Ok(form);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(20f, o.fontsize);
                Assert.Equal(7.5f, o.Xposition);
                Assert.Equal(6f, o.Yposition);
                Assert.Equal("Hello", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void EmptyTextIsRefused()
        {
            LabelObject o = Existing();
            TextPropertyForm form = Open(o, false);
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "";
                Ok(form);
                // OK with empty text gives no Yes result and writes nothing back.
                Assert.NotEqual(DialogResult.Yes, form.DialogResult);
                Assert.Equal("Hello", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DatabasePartShowsTheCurrentRecordsCell()
        {
            // Two rows with record index 2 give the second row's 2.25, so the record index counts
            // from 1.
            DataTable table = new DataTable();
            table.Columns.Add("price", typeof(decimal));
            table.Rows.Add(1.5m);
            table.Rows.Add(2.25m);
            LabelObject o = Existing();
            TextPropertyForm form = Open(o, false, table, 2);
            try
            {
                Ctl<ComboBox>(form, "typeComboBox").SelectedIndex = 3;
                // Choosing type 3 fills the text box from the current record's cell, formatted
                // with the current culture like decimal.ToString.
                Assert.Equal(2.25m.ToString(), Ctl<TextBox>(form, "valueTextBox").Text);
                Ok(form);
                Assert.Equal(3, o.Variables[0].type);
                // Field 0 is the table's only column, "price".
                Assert.Equal(0, o.Variables[0].databasefield);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DeletedPartLeavesTheText()
        {
            LabelObject o = Existing();
            TextPropertyForm form = Open(o, false);
            try
            {
                // The added part becomes the selected one, so the typed "World" goes into it
                // rather than into "Hello".
                Ctl<Button>(form, "extraButton").PerformClick();   // add
                Ctl<TextBox>(form, "valueTextBox").Text = "World";
                // The preview joins the parts in order, and moving "World" up reverses them.
                Assert.Equal("HelloWorld", Ctl<TextBox>(form, "FontPreView").Text);
                Ctl<Button>(form, "PropertyButton").PerformClick(); // move up
                Assert.Equal("WorldHello", Ctl<TextBox>(form, "FontPreView").Text);
                // Deleting removes the selected "World" part, so OK writes back only the original
                // part.
                Ctl<Button>(form, "FontInstallButton").PerformClick(); // delete
                Ok(form);
                Assert.Single(o.Variables);
                Assert.Equal("Hello", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void CancelLeavesTheObjectAlone()
        {
            LabelObject o = Existing();
            TextPropertyForm form = Open(o, false);
            try
            {
                Ctl<TextBox>(form, "valueTextBox").Text = "Changed";
                // Cancel gives No and the object keeps "Hello", so edits stay in the controls
                // until OK.
                Ctl<Button>(form, "cancelButton").PerformClick();
                Assert.Equal(DialogResult.No, form.DialogResult);
                Assert.Equal("Hello", o.Variables[0].data);
            }
            finally { form.Dispose(); }
        }
    }
}
