/*
 * Round-trip and file-security tests for label files. A label window is built, filled through its
 * private fields by reflection, saved, and opened again into a second window; the result is
 * compared by JSON, by bytes and by window title. While any of this runs, LabelDialogs polls the
 * open forms on a UI timer. It hands each new modal dialog to an optional handler, and closes and
 * records any dialog the handler declines, so an unexpected prompt fails an assertion instead of
 * blocking the test. The password tests first save a protected file through the security dialog,
 * then reopen it, either answering or cancelling the password prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Newtonsoft.Json;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>Answers the modal dialogs a label opens: a handler may act on a form; any other form is closed and noted.</summary>
    internal sealed class LabelDialogs : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer whose Tick runs on the UI thread inside whichever message loop is
        /// pumping, including a modal dialog's own loop, so it can reach a dialog while ShowDialog
        /// is still blocking the code under test.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 150 };
        /// <summary>
        /// Seeded with the forms already open at construction, so only dialogs that appear later
        /// are handled. Each handled form is added here too, so a dialog that stays open is
        /// answered only once.
        /// </summary>
        private readonly HashSet<Form> known = new HashSet<Form>();
        /// <summary>
        /// One entry per declined dialog: type name, caption, then the text of every child control,
        /// so a failed assertion shows what the dialog said.
        /// </summary>
        public readonly List<string> Unexpected = new List<string>();
        /// <summary>
        /// Type names of every new modal form in the order they appeared, whether the handler took
        /// them or not.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        /// <summary>Exceptions the window's own painting raised meanwhile (they would end a dialog's loop).</summary>
        public readonly List<Exception> PaintErrors = new List<Exception>();

        /// <summary>
        /// The handler returns true when it has dealt with the form itself; with no handler, every
        /// new modal dialog is closed and counted as unexpected.
        /// </summary>
        public LabelDialogs(Func<Form, bool> handler = null)
        {
            // Unsubscribed again in Dispose, so this instance stops collecting errors once its
            // using block ends.
            Application.ThreadException += OnThreadException;
            foreach (Form f in Application.OpenForms) known.Add(f);
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because the handler or Close can open or close forms,
                // which would change the collection while it is enumerated.
                List<Form> forms = new List<Form>();
                foreach (Form f in Application.OpenForms) forms.Add(f);
                foreach (Form f in forms)
                {
                    // Hidden and non-modal forms are skipped, so the hidden label windows and a
                    // settings form opened with Show are never touched.
                    if (known.Contains(f) || !f.Visible || !f.Modal) continue;
                    known.Add(f);
                    Seen.Add(f.GetType().Name);
                    if (handler == null || !handler(f))
                    {
                        Unexpected.Add(f.GetType().Name + ": " + f.Text + " " + Texts(f));
                        // Closing the modal form ends its ShowDialog call, so the code that opened
                        // it carries on.
                        f.Close();
                    }
                    // At most one new dialog is handled per tick; a second dialog waits for the
                    // next tick, 150 ms later.
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Depth-first: each descendant's Text followed by a space, then that child's own
        /// descendants; a control with no children gives an empty string.
        /// </summary>
        private static string Texts(Control c)
        {
            string s = "";
            foreach (Control child in c.Controls) s += child.Text + " " + Texts(child);
            return s;
        }

        /// <summary>
        /// Depth-first search of all descendants for the first control that has this Name and is of
        /// type T; returns null when there is none.
        /// </summary>
        public static T Find<T>(Control c, string name) where T : Control
        {
            foreach (Control child in c.Controls)
            {
                // A control with the right name but the wrong type is not a match, and the search
                // continues into its children.
                if (child.Name == name && child is T t) return t;
                T inner = Find<T>(child, name);
                if (inner != null) return inner;
            }
            return null;
        }

        private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            PaintErrors.Add(e.Exception);
        }

        /// <summary>
        /// Dialogs opened after Dispose are no longer answered, so the call that opens them must
        /// run inside the using block.
        /// </summary>
        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            timer.Stop();
            timer.Dispose();
        }
    }

    internal static class LabelHelpers
    {
        /// <summary>
        /// Reads a LabelForm field by name, public or private. An unknown name makes GetField
        /// return null, and the GetValue call then throws NullReferenceException; Set below behaves
        /// the same way.
        /// </summary>
        public static object Get(object o, string field)
        {
            return typeof(LabelForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            typeof(LabelForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        /// <summary>
        /// Returns the first installed printer, or null when none is installed; the save test
        /// asserts non-null before relying on it.
        /// </summary>
        public static string Printer()
        {
            foreach (string p in PrinterSettings.InstalledPrinters) return p;
            return null;
        }

        /// <summary>
        /// A label window on the installed printer, loaded as mainForm shows one, then hidden so
        /// that no painting (barcodes need zint, which the test host doesn't map) runs meanwhile.
        /// </summary>
        public static LabelForm NewLabel()
        {
            LabelForm form = new LabelForm();
            // The printer name and 300 dpi go both into the printer info and into the private
            // currentPrinterDpi field, so the window holds a single dpi value throughout.
            form.ThisPrinterInfo.printername = Printer();
            form.ThisPrinterInfo.printerdpi = 300;
            Set(form, "currentPrinterDpi", 300);
            // Show followed by DoEvents lets the load and show messages run, so the window is set
            // up as a shown one before it is hidden again.
            form.Show();
            Application.DoEvents();
            form.Hide();
            return form;
        }

        /// <summary>
        /// Chooses the label's printer as a user does: in the printer settings' list, the entry
        /// of this name. False when the list has none.
        /// </summary>
        public static bool ChoosePrinter(LabelForm label, string name)
        {
            // The settings form is given the label's own ThisPrinterInfo, so a choice made in it
            // is meant to reach the label.
            PrinterSettingAdvancedForm form = new PrinterSettingAdvancedForm { ThisPrinterInfo = label.ThisPrinterInfo };
            // Show is non-modal and returns at once. Any modal dialog raised while the form loads
            // is closed by this handler-less LabelDialogs before it is disposed.
            using (new LabelDialogs())
            {
                form.Show();
            }
            ComboBox combo = (ComboBox)typeof(PrinterSettingAdvancedForm).GetField("printerComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // Each entry is compared by the name followed by a tab, so name "P1" matches an entry
            // starting "P1\t" but not one starting "P10\t".
            int index = combo.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith(name + "\t"));
            // Setting SelectedIndex selects the entry as a user pick would. When nothing matches,
            // the form closes with no change and false is returned.
            if (index != -1) combo.SelectedIndex = index;
            form.Close();
            return index != -1;
        }

        /// <summary>The program's network-printer file in a fresh data folder, with one printer at 127.0.0.1.</summary>
        public static string NetPrinterFile(string name)
        {
            // A new GUID-named folder for every call; the trailing separator is there because the
            // file path below is built by plain string concatenation.
            string dir = Path.Combine(Path.GetTempPath(), "lv-data-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // ProgramDataPath is global, so every later read of program data in this process uses
            // this folder until it is set again.
            CommonClass.ProgramDataPath = dir;
            // The file name and the field separator both come from the string table. The file gets
            // one line of seven fields, the first being the given name, ending with a newline.
            File.WriteAllText(dir + LocalizedText.StringTable.Get(117422), string.Join(LocalizedText.StringTable.Get(39882), name, "203", "127.0.0.1", "4", "10", "1", "True") + "\n");
            return dir;
        }

        public static List<LabelObject> Objects(LabelForm form)
        {
            return (List<LabelObject>)Get(form, "labelObjects");
        }

        /// <summary>
        /// An enabled variable with id 1, the given type, data and database field, and empty
        /// strings for the optional text fields.
        /// </summary>
        public static CommonClass.Variable Variable(int type, string data, int databasefield)
        {
            CommonClass.Variable v = new CommonClass.Variable();
            v.enable = true;
            v.type = type;
            v.id = 1;
            v.data = data;
            v.sharename = "";
            v.serialchars = "";
            v.keyboardprompt = "";
            v.databasefield = databasefield;
            return v;
        }

        /// <summary>
        /// A text object at (5, 5) holding the one given variable; the group list is an empty list
        /// rather than null.
        /// </summary>
        public static LabelObject TextObject(CommonClass.Variable v)
        {
            LabelObject text = new LabelObject();
            text.id = 1;
            text.ObjectName = "Text1";
            text.enable = true;
            text.groupidlist = new List<int>();
            text.Variables.Add(v);
            text.Xposition = 5f;
            text.Yposition = 5f;
            text.textfont = "DejaVu Sans";
            text.fontsize = 10f;
            text.charHZoom = 1f;
            text.textwidth = 40f;
            text.textcolor = Color.Black;
            return text;
        }

        /// <summary>Paints the label once, as the design panel does; the database variables then hold the current record.</summary>
        public static void Paint(LabelForm form)
        {
            // The private PaintLabelCanvas runs with designPanel as sender, drawing into an
            // off-screen bitmap. Math.Max keeps the bitmap at least 1 x 1, because Bitmap rejects
            // a zero width or height, for example on a panel that was never laid out.
            Control panel = (Control)Get(form, "designPanel");
            MethodInfo paint = typeof(LabelForm).GetMethod("PaintLabelCanvas", BindingFlags.Instance | BindingFlags.NonPublic);
            using (Bitmap bitmap = new Bitmap(Math.Max(1, panel.Width), Math.Max(1, panel.Height)))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                paint.Invoke(form, new object[] { panel, new PaintEventArgs(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height)) });
            }
        }

        /// <summary>
        /// A unique file in the temp folder, "lannovel_" plus 32 hex digits plus the given
        /// extension.
        /// </summary>
        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "lannovel_" + Guid.NewGuid().ToString("N") + extension);
        }
    }

    public class LabelFileTests
    {
        /// <summary>
        /// Builds a fresh list on every call, so the save test can compare the opened objects with
        /// a newly built list rather than with the saved instances.
        /// </summary>
        private static List<LabelObject> OneOfEachKind()
        {
            List<LabelObject> list = new List<LabelObject>();
            LabelObject barcode = LabelHelpers.TextObject(LabelHelpers.Variable(0, "12345678", 0));
            barcode.id = 1; barcode.ObjectName = "Barcode1"; barcode.barcodekind = "Code128"; barcode.barcodeheight = 10.5f;
            barcode.barcodecolor = Color.FromArgb(255, 10, 20, 30); barcode.textposition = 1;
            list.Add(barcode);
            LabelObject text = LabelHelpers.TextObject(LabelHelpers.Variable(0, "first line\r\nsecond line", 0));
            text.id = 2; text.ObjectName = "Text2"; text.fontstyle = 1; text.textcolor = Color.Red;
            text.textoutline_lineColor = Color.FromArgb(128, 1, 2, 3);
            list.Add(text);
            // Lines and rectangles are built from their two end points.
            LabelObject line = new LabelObject(new Point(1, 2), new Point(30, 2));
            line.id = 3; line.ObjectName = "Line3"; line.groupidlist = new List<int> { 4 }; line.lineWidth = 0.5f;
            line.startXposition = 1f; line.endXposition = 30f; line.lineColor = Color.Blue; line.lineDashStyle = 2;
            list.Add(line);
            LabelObject rectangle = new LabelObject(new Point(3, 4), new Point(40, 20));
            rectangle.id = 4; rectangle.ObjectName = "Rectangle4"; rectangle.objectclass = 2; rectangle.groupidlist = new List<int> { 3 };
            rectangle.rectangleclass = 1; rectangle.cornerRadius = 2f; rectangle.fillRectangle = true; rectangle.BackColor = Color.Green;
            list.Add(rectangle);
            LabelObject image = new LabelObject();
            image.id = 5; image.ObjectName = "Image5"; image.groupidlist = new List<int>();
            // These four bytes are not a real picture; the round trip only has to return them
            // unchanged.
            image.imagedata = new byte[] { 1, 2, 3, 250 }; image.scale = 1.5f; image.BWvalue = 120; image.imagekind = 2;
            list.Add(image);
            LabelObject rfid = LabelHelpers.TextObject(LabelHelpers.Variable(0, "E2003412", 0));
            rfid.id = 6; rfid.ObjectName = "RFID6"; rfid.RFIDEncodertype = 1; rfid.RFIDaccessnewpwd = "11112222";
            rfid.ReadIDSave2File_path = "ids.txt";
            list.Add(rfid);
            // Objects made in the program carry every colour (a colour left empty comes back as
            // its ARGB value).
            foreach (LabelObject o in list)
            {
                if (o.ForeColor.IsEmpty) o.ForeColor = Color.Black;
                if (o.BackColor.IsEmpty) o.BackColor = Color.White;
                if (o.lineColor.IsEmpty) o.lineColor = Color.Black;
                if (o.textcolor.IsEmpty) o.textcolor = Color.Black;
                if (o.barcodecolor.IsEmpty) o.barcodecolor = Color.Black;
                if (o.textoutline_lineColor.IsEmpty) o.textoutline_lineColor = Color.Black;
            }
            return list;
        }

        [Fact]
        public void SavedLabelOpensWithEveryValue()
        {
            // The label needs an installed printer name, so the test stops here on a machine that
            // has none.
            Assert.NotNull(LabelHelpers.Printer());
            string path = LabelHelpers.TempFile(".label");
            // A single LabelDialogs covers both the save and the open, so any prompt from either
            // one ends up in Unexpected.
            using (LabelDialogs dialogs = new LabelDialogs())
            {
                LabelForm saved = LabelHelpers.NewLabel();
                LabelForm opened = null;
                try
                {
                    // The objects and the selection are set straight into the private fields,
                    // bypassing the mouse and the menus.
                    LabelHelpers.Set(saved, "labelObjects", OneOfEachKind());
                    LabelHelpers.Set(saved, "selectedIndexes", new List<int> { 1, 3 });
                    saved.LabelWidth = 70.5f; saved.LabelHeight = 33f; saved.LabelColumnNum = 2; saved.LabelColumnGap = 1.5f;
                    saved.LeftOffset = 0.5f; saved.PageStartLocation = 2; saved.LabelShape = 1;
                    saved.ThisPrinterInfo.printSpeed = 6; saved.ThisPrinterInfo.printDarkness = 12; saved.ThisPrinterInfo.pageDirection = 2;
                    LabelHelpers.Set(saved, "printCount", 7);
                    LabelHelpers.Set(saved, "copyCount", 3);
                    LabelHelpers.Set(saved, "currentRecordIndex", 4);
                    LabelHelpers.Set(saved, "MirrorImage", true);
                    CommonClass.Database_INFO db = new CommonClass.Database_INFO { databasetype = 4, databasefilename = "", splitsymboltype = 1, splitsymbolstring = ";", isFirstRowColumn = true };
                    LabelHelpers.Set(saved, "databaseInfo", db);
                    saved.savefilepathname = path;
                    // SaveLabel writes to savefilepathname and sets the window title to the file
                    // name without its extension.
                    saved.SaveLabel();
                    Assert.True(File.Exists(path));
                    Assert.Equal(Path.GetFileNameWithoutExtension(path), saved.Text);

                    // A second, fresh window, so nothing from the saved one can leak into the
                    // comparison.
                    opened = LabelHelpers.NewLabel();
                    opened.OpenLabel(path);

                    Assert.Empty(dialogs.Unexpected);
                    // Comparing JSON checks every serialized member of every object, colours
                    // included, against a newly built list.
                    Assert.Equal(JsonConvert.SerializeObject(OneOfEachKind()), JsonConvert.SerializeObject(LabelHelpers.Objects(opened)));
                    // List equality is compared element by element and in order.
                    Assert.Equal(new List<int> { 1, 3 }, (List<int>)LabelHelpers.Get(opened, "selectedIndexes"));
                    Assert.Equal(7, (int)LabelHelpers.Get(opened, "printCount"));
                    Assert.Equal(Path.GetFileNameWithoutExtension(path), opened.Text);
                    // Saving the opened label again writes the same bytes: every saved value came back.
                    Assert.Equal(File.ReadAllBytes(path), opened.getSaveFileData());
                }
                finally
                {
                    // Cleanup runs even when an assertion fails. opened is still null if its
                    // NewLabel threw, and a window that was already disposed is not closed a
                    // second time.
                    saved.Close();
                    if (opened != null && !opened.IsDisposed) opened.Close();
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void ClosingAnUnchangedLabelKeepsItsPrintAndCopyCounts()
        {
            LabelForm form = LabelHelpers.NewLabel();
            // With isModified false, closing does not stop to ask about saving.
            LabelHelpers.Set(form, "isModified", false);
            LabelHelpers.Set(form, "printCount", 5);
            LabelHelpers.Set(form, "copyCount", 2);
            form.Close();
            // Settings.Default is shared by the whole process, so the counts written when the
            // window closes are visible here.
            Assert.Equal(5, LannoVel.Properties.Settings.Default.printnum);
            Assert.Equal(2, LannoVel.Properties.Settings.Default.copynum);
        }

        [Fact]
        public void SavedBytesOpenAsCloudLabel()
        {
            using (LabelDialogs dialogs = new LabelDialogs())
            {
                LabelForm saved = LabelHelpers.NewLabel();
                LabelForm opened = LabelHelpers.NewLabel();
                try
                {
                    LabelHelpers.Set(saved, "labelObjects", OneOfEachKind());
                    // OpenLabelStream reads the saved bytes straight from memory under the given
                    // name, without any file on disk.
                    opened.OpenLabelStream("cloudlabel__", saved.getSaveFileData());

                    Assert.Empty(dialogs.Unexpected);
                    Assert.Equal(6, LabelHelpers.Objects(opened).Count);
                    Assert.Equal("Barcode1", LabelHelpers.Objects(opened)[0].ObjectName);
                }
                finally
                {
                    saved.Close();
                    opened.Close();
                }
            }
        }

        /// <summary>
        /// Saves a label protected at the given level through the security dialog and returns the
        /// file path; the caller deletes the file.
        /// </summary>
        private static string SaveProtected(int protection, string password)
        {
            string path = LabelHelpers.TempFile(".label");
            using (LabelDialogs dialogs = new LabelDialogs(f =>
            {
                // The settings dialog is recognised by its Name, not by its type. The level picks
                // the radio button "protection" followed by the number, for example protection1
                // for level 1.
                if (f.Name != "FileSecuritySettingForm") return false;
                LabelDialogs.Find<RadioButton>(f, "protection" + protection).Checked = true;
                LabelDialogs.Find<TextBox>(f, "passwordBox").Text = password;
                LabelDialogs.Find<Button>(f, "okButton").PerformClick();
                return true;
            }))
            {
                LabelForm saved = LabelHelpers.NewLabel();
                LabelHelpers.Set(saved, "labelObjects", OneOfEachKind());
                // FileSecurity opens the settings dialog, which the handler answers. It has to run
                // before SaveLabel so that the protection is written into the file.
                saved.FileSecurity();
                saved.savefilepathname = path;
                saved.SaveLabel();
                saved.Close();
                Assert.Empty(dialogs.Unexpected);
            }
            return path;
        }

        private static Func<Form, bool> AnswerPassword(string typed)
        {
            return f =>
            {
                // The password prompt is recognised by its type. A null typed value presses
                // Cancel; any other value is typed in and OK is pressed.
                if (!(f is FileSecurityPWDInputForm)) return false;
                if (typed == null)
                {
                    LabelDialogs.Find<Button>(f, "buttonCancel").PerformClick();
                }
                else
                {
                    LabelDialogs.Find<TextBox>(f, "textPassword").Text = typed;
                    LabelDialogs.Find<Button>(f, "buttonOK").PerformClick();
                }
                return true;
            };
        }

        [Fact]
        public void PasswordToOpenIsAskedWhenTheLabelOpens()
        {
            // Level 1 makes opening the file ask for the password.
            string path = SaveProtected(1, "secret");
            try
            {
                using (LabelDialogs dialogs = new LabelDialogs(AnswerPassword("secret")))
                {
                    LabelForm opened = LabelHelpers.NewLabel();
                    opened.OpenLabel(path);
                    Assert.Contains("FileSecurityPWDInputForm", dialogs.Seen);
                    Assert.Empty(dialogs.Unexpected);
                    Assert.Equal(6, LabelHelpers.Objects(opened).Count);
                    // After the right password the window has full rights, shown as
                    // filepermissions 0.
                    Assert.Equal(0, opened.filepermissions);
                    opened.Close();
                }
                // Cancelling the prompt leaves the new window with no objects and disposes it.
                using (LabelDialogs dialogs = new LabelDialogs(AnswerPassword(null)))
                {
                    LabelForm refused = LabelHelpers.NewLabel();
                    refused.OpenLabel(path);
                    Assert.Contains("FileSecurityPWDInputForm", dialogs.Seen);
                    Assert.Empty(LabelHelpers.Objects(refused));
                    Assert.True(refused.IsDisposed);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadOnlyLabelOpensButIsEditableOnlyWithThePassword()
        {
            // Level 2 lets the file open with no prompt, but read-only.
            string path = SaveProtected(2, "pw");
            try
            {
                LabelForm opened;
                using (LabelDialogs dialogs = new LabelDialogs())
                {
                    opened = LabelHelpers.NewLabel();
                    opened.OpenLabel(path);
                    Assert.Empty(dialogs.Seen);
                    Assert.Equal(6, LabelHelpers.Objects(opened).Count);
                    // A read-only label is shown as filepermissions 1.
                    Assert.Equal(1, opened.filepermissions);
                }
                // A wrong answer (cancel) leaves the label read-only.
                using (LabelDialogs dialogs = new LabelDialogs(AnswerPassword(null)))
                {
                    opened.FileSecurity();
                    // The exact list shows that only the password prompt appeared; the settings
                    // dialog was never reached after the cancel.
                    Assert.Equal(new List<string> { "FileSecurityPWDInputForm" }, dialogs.Seen);
                    Assert.Equal(1, opened.filepermissions);
                }
                // The combined handler answers the password prompt first, and then sets the
                // settings dialog to protection0, which removes the protection.
                Func<Form, bool> password = AnswerPassword("pw");
                using (LabelDialogs dialogs = new LabelDialogs(f =>
                {
                    if (password(f)) return true;
                    if (f.Name != "FileSecuritySettingForm") return false;
                    LabelDialogs.Find<RadioButton>(f, "protection0").Checked = true;
                    LabelDialogs.Find<Button>(f, "okButton").PerformClick();
                    return true;
                }))
                {
                    opened.FileSecurity();
                    Assert.Empty(dialogs.Unexpected);
                    Assert.Equal(0, opened.filepermissions);
                    // Saves the now unprotected label back over the same path.
                    opened.SaveLabel();
                }
                opened.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }
        [Fact]
        public void ForeignXmlLabelIsImportedThroughOpen()
        {
            // A foreign label file with the .Lab extension, written as XML; OpenLabel imports it.
            string path = LabelHelpers.TempFile(".Lab");
            // The variable's data is stored as Base64 of the UTF-8 text "ABC123", and the import
            // is expected to give back the decoded text.
            string data = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("ABC123"));
            File.WriteAllText(path,
                "<Xzptml>" +
                "<PaperDefine top=\"5000\" left=\"3000\" rows=\"1\" columns=\"1\" width=\"0\" height=\"0\" />" +
                "<LabelDefine hplabelwidth=\"0\" orientation=\"0\" />" +
                "<RibbonDefine width=\"0\" height=\"0\" hplabelwidth=\"5000\" />" +
                "<XlsDefine dataBaseLocation=\"$CDRUB\" />" +
                "<PrintSetting><machine active=\"" + LabelHelpers.Printer() + "\" dpi=\"300\" /></PrintSetting>" +
                "<UserVariables><uservariable type=\"Normal\" key=\"7\" shareName=\"\" data=\"" + data + "\" serialType=\"0\" serialStep=\"1\" serialChars=\"\" databaseField=\"\" datetimeType=\"0\" dateTimeOffset=\"0\" /></UserVariables>" +
                "<Canvas fileLocation=\"1&lt;#f#&gt;7&lt;#f#&gt;\"><print_frame>" +
                "<label type=\"barcode\" id=\"1\" rotate=\"0\" direction=\"right\" pX=\"1000\" pY=\"500\">" +
                "<b type=\"1\" height=\"1000\" wr=\"300\" to=\"0\" tp=\"3\" ta=\"0\" tt=\"0\" txt=\"\" tg=\"0\" sc=\"1000\" />" +
                "<fs name=\"DejaVu Sans\" st=\"0\" ht=\"1000\" tc=\"10000\" />" +
                "<RfidPCParameters Chcode=\"0\" />" +
                "</label></print_frame></Canvas></Xzptml>");
            try
            {
                // A message form captioned "Prompt" is closed through CloseForm and counted as
                // handled, so it does not show up in Unexpected.
                using (LabelDialogs dialogs = new LabelDialogs(f => f is Form && f.GetType().Name == "MessageBoxForm" && f.Text == "Prompt" && CloseForm(f)))
                {
                    LabelForm imported = LabelHelpers.NewLabel();
                    imported.OpenLabel(path);
                    Assert.Empty(dialogs.Unexpected);
                    List<LabelObject> objects = LabelHelpers.Objects(imported);
                    Assert.Single(objects);
                    // The import builds its own object name rather than taking it from the XML.
                    Assert.Equal("Barcode_1_1", objects[0].ObjectName);
                    Assert.Equal("Code128", objects[0].barcodekind);
                    Assert.Equal("ABC123", objects[0].Variables[0].data);
                    // Its data ids are listed as the drawing and print code read them.
                    Assert.Equal("7" + CommonClass.KeyID, objects[0].datachild_IDs);
                    // Chcode 0 in the RFID/PC parameters selects encoding 1.
                    Assert.Equal(1, objects[0].charencoding);
                    Assert.Equal(50f, imported.LabelWidth);
                    // The imported label gets no save path.
                    Assert.Equal("", imported.savefilepathname);
                    imported.Close();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FileThatIsNoLabelGetsTheOpenMessage()
        {
            string path = LabelHelpers.TempFile(".label");
            File.WriteAllText(path, "a text file, no label");
            try
            {
                using (LabelDialogs dialogs = new LabelDialogs())
                {
                    LabelForm opened = LabelHelpers.NewLabel();
                    opened.OpenLabel(path);
                    // Text that is not a label produces exactly one dialog, which is closed and
                    // recorded.
                    Assert.Single(dialogs.Unexpected);
                    opened.Close();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Closes the form and returns true, so it can be used inside a boolean handler expression.
        /// </summary>
        private static bool CloseForm(Form f)
        {
            f.Close();
            return true;
        }
    }
}
