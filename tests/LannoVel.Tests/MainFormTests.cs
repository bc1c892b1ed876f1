/*
 * Drives the main window the way Program starts it: created with command-line arguments, shown,
 * and given a message pump so its Load runs, without calling Application.Run. The nested answerer
 * is a timer that confirms the label setup dialog with a chosen width and closes other modal
 * messages, so the start and File > New run unattended. Private fields and methods are reached by
 * reflection by name, so renaming one breaks these tests at run time rather than at compile time.
 * Every window started is recorded and only hidden at the end, and every saved temp file is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LannoVel;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace LannoVel.Tests
{
    /// <summary>
    /// The main window as Program starts it: created with the command line, shown, and its Load
    /// run (Application.Run is left out; closing it would end the process, so it is only hidden).
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Every main window that Start creates; Dispose hides these windows and their label
        /// children rather than closing them.
        /// </summary>
        private readonly List<mainForm> started = new List<mainForm>();

        /// <summary>Confirms each label setup the code opens, with the given label width, and closes other modal messages.</summary>
        private sealed class SetupAnswerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, and a modal dialog pumps its own
            /// message loop, so the timer keeps ticking while the code under test waits in
            /// ShowDialog.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 100 };
            /// <summary>
            /// Holds, in order, the width each setup dialog showed before it was overwritten; tests
            /// count the entries to see how many setups opened.
            /// </summary>
            public readonly List<float> WidthsShown = new List<float>();
            /// <summary>
            /// Captions of the other modal windows that were closed.
            /// </summary>
            public readonly List<string> Messages = new List<string>();

            public SetupAnswerer(float width)
            {
                timer.Tick += (s, e) =>
                {
                    // Only one window is handled per tick, and the return after each action stops
                    // the loop before OpenForms changes under it.
                    foreach (Form f in Application.OpenForms)
                    {
                        // Any visible modal form other than the label setup counts as a message
                        // and is dismissed, so nothing blocks the start.
                        if (f.Visible && f.Modal && !(f is LabelSetupForm))
                        {
                            // A message the code shows on the way (e.g. the printer substitution when a file opens).
                            Messages.Add(f.Text);
                            f.Close();
                            return;
                        }
                        LabelSetupForm setup = f as LabelSetupForm;
                        // A DialogResult still at None means this setup has not been answered yet,
                        // which keeps a later tick from pressing OK a second time before the
                        // dialog closes.
                        if (setup != null && setup.Visible && setup.DialogResult == DialogResult.None)
                        {
                            // Records the width that was offered, then replaces it, so the label
                            // opens with the answerer's width (for example 62.5).
                            WidthsShown.Add(setup.LabelWidth);
                            setup.LabelWidth = width;
                            ((Button)setup.AcceptButton).PerformClick();
                            return;
                        }
                    }
                };
                // The timer starts at once, so the answerer must be created before the code that
                // opens a dialog.
                timer.Start();
            }

            /// <summary>
            /// Once the timer stops, dialogs opened afterwards wait for a user.
            /// </summary>
            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Reads an instance field of any visibility by name; for a wrong name GetField returns
        /// null and the GetValue call throws.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// PerformClick raises the item's Click as a user would; DoEvents then lets posted layout
        /// and activation messages run before the test checks anything.
        /// </summary>
        private static void Click(mainForm form, string itemName)
        {
            Field<ToolStripItem>(form, itemName).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// A false isExitSoft lets the program's background thread run; the DoEvents after Show
        /// lets Load open its first label.
        /// </summary>
        private mainForm Start(params string[] args)
        {
            CommonClass.isExitSoft = false;
            mainForm form = new mainForm(args);
            started.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private readonly List<string> files = new List<string>();

        /// <summary>
        /// Writes the label's save data to a new temp file whose name carries a 32-hex-digit GUID,
        /// so repeated runs never share a file; the path is kept for Dispose to delete.
        /// </summary>
        private string SaveLabelFile(LabelForm label)
        {
            string path = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N") + ".label");
            File.WriteAllBytes(path, label.getSaveFileData());
            files.Add(path);
            return path;
        }

        public void Dispose()
        {
            // Ends the background thread; the windows are hidden, since closing the main window ends the process.
            CommonClass.isExitSoft = true;
            // Each window's label children are hidden before the window itself.
            foreach (mainForm form in started)
            {
                foreach (Form child in form.MdiChildren)
                {
                    child.Hide();
                }
                form.Hide();
            }
            files.ForEach(File.Delete);
        }

        [Fact]
        public void StartOpensNewLabelThroughLabelSetup()
        {
            // 62.5 is a width the new label must end up with, to show that the confirmed value is
            // used.
            using (SetupAnswerer answerer = new SetupAnswerer(62.5f))
            {
                mainForm form = Start();
                // The start asks for the setup of the first label exactly once.
                Assert.Single(answerer.WidthsShown);
                LabelForm label = Assert.IsType<LabelForm>(Assert.Single(form.MdiChildren));
                Assert.Equal(62.5f, label.LabelWidth);
                // New label captions end in a running count: "-%1" for the first label, "-%2" for
                // the second.
                Assert.EndsWith("-%1", label.Text);

                // File > New asks again, starting from the confirmed width.
                Click(form, "MenuNew");
                // The second entry is the width the New setup offered, which equals the 62.5
                // confirmed at start rather than any default.
                Assert.Equal(new[] { 62.5f }, answerer.WidthsShown.GetRange(1, 1).ToArray());
                Assert.Equal(2, form.MdiChildren.Length);
                Assert.EndsWith("-%2", form.ActiveMdiChild.Text);
            }
        }

        [Fact]
        public void CommandLineFileOpensWithoutLabelSetup()
        {
            string path;
            // A first window creates and saves a label, and that path is then the only argument to
            // a second start.
            using (new SetupAnswerer(40f))
            {
                path = SaveLabelFile((LabelForm)Start().ActiveMdiChild);
            }
            using (SetupAnswerer answerer = new SetupAnswerer(40f))
            {
                mainForm form = Start(path);
                // An empty WidthsShown means no setup dialog opened for a file given on the
                // command line.
                Assert.Empty(answerer.WidthsShown);
                LabelForm label = Assert.IsType<LabelForm>(Assert.Single(form.MdiChildren));
                Assert.Equal(path, label.savefilepathname);
                // A label opened from a file takes the file name without ".label" as its caption.
                Assert.Equal(Path.GetFileNameWithoutExtension(path), label.Text);
            }
        }

        [Fact]
        public void CommandLinePrintOfALabelWithADataSourceEndsWithExitCodeZero()
        {
            // On a machine with no printer named "PDF", which the label is bound to, the test
            // returns without asserting.
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains("PDF")) return;
            string rows = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N") + ".txt");
            // Two semicolon-separated rows, matching the split symbol set in the label's database
            // info.
            File.WriteAllLines(rows, new[] { "1;apple", "2;pear" });
            files.Add(rows);
            LabelForm label = LabelHelpers.NewLabel();
            label.ThisPrinterInfo.printername = "PDF";
            LabelHelpers.Objects(label).Add(LabelHelpers.TextObject(LabelHelpers.Variable(CommonClass.VariableType.DataBase, "", 1)));
            LabelHelpers.Set(label, "databaseInfo", new CommonClass.Database_INFO { databasetype = 4, databasefilename = rows, splitsymbolstring = ";" });
            string path = SaveLabelFile(label);
            // The file on disk already holds the label, so the label is marked unmodified before
            // it is closed.
            LabelHelpers.Set(label, "isModified", false);
            label.Close();
            // The program itself, as a user starts it: print two labels and end.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(mainForm).Assembly.Location + "\" \"" + path + "\" /p /n:2") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono resolve paths regardless of letter case or slash style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                // Waits at most 60 seconds, since a message box left open would keep the process
                // running.
                bool ended = program.WaitForExit(60000);
                // The process is killed before the assertion so that a hang does not outlive the
                // test.
                if (!ended) program.Kill();
                Assert.True(ended, "a message box or a hang stopped the print");
                Assert.Equal(0, program.ExitCode);
            }
        }

        [Fact]
        public void CommandLinePreviewShowsTheLabelWithoutError()
        {
            string path;
            using (new SetupAnswerer(40f))
            {
                path = SaveLabelFile((LabelForm)Start().ActiveMdiChild);
            }
            bool previewed = false;
            // Every 200 ms this timer closes any visible print preview and notes that one
            // appeared, which lets the call below return.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                // Loops over a copy of OpenForms, because closing a form removes it from the live
                // collection.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is PrintPreviewDialog && f.Visible) { previewed = true; f.Close(); }
            };
            closer.Start();
            // What the start does for "label /p /v".
            CommonClass.CMDprint = CommonClass.CMDpreview = true;
            try
            {
                // PrintLabelFile is called directly on a main window that is never shown, with
                // both flags set as the command line would set them.
                typeof(mainForm).GetMethod("PrintLabelFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new mainForm(new string[0]), new object[] { path });
            }
            finally
            {
                // The flags are static, so they are reset even when the call throws, which keeps
                // later tests off the print path.
                CommonClass.CMDprint = CommonClass.CMDpreview = false;
                closer.Stop();
                closer.Dispose();
            }
            Assert.True(previewed);
        }

        [Fact]
        public void ToolButtonsSendTheCodesTheLabelPlaces()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                LabelForm label = (LabelForm)form.ActiveMdiChild;
                // Each tool button sets the active label's LabelObjectModel: 31 for text, 11 for
                // barcode, 21 for QR code and 0 for the cursor.
                Click(form, "btnText");
                Assert.Equal(31, label.LabelObjectModel);
                Click(form, "btnBarcode");
                Assert.Equal(11, label.LabelObjectModel);
                Click(form, "btnQrCode");
                Assert.Equal(21, label.LabelObjectModel);
                Click(form, "btnCursor");
                Assert.Equal(0, label.LabelObjectModel);
            }
        }

        [Fact]
        public void WindowMenuLaysOutTheLabels()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                Click(form, "MenuNew");
                Form[] children = form.MdiChildren;
                foreach (Form child in children)
                {
                    // A maximized MDI child fills the client area and is not tiled, so both
                    // children are set to Normal first.
                    child.WindowState = FormWindowState.Normal;
                }
                // Tiled vertically, the two labels sit side by side (different Left, same Top);
                // tiled horizontally, they stack (different Top, same Left).
                Click(form, "menuTileVertical");
                Assert.NotEqual(children[0].Left, children[1].Left);
                Assert.Equal(children[0].Top, children[1].Top);
                Click(form, "MenuTileHorizontal");
                Assert.NotEqual(children[0].Top, children[1].Top);
                Assert.Equal(children[0].Left, children[1].Left);
            }
        }

        [Fact]
        public void ShowRulersItemHidesAndShowsTheRulersOfEveryLabel()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                Click(form, "MenuNew");
                ToolStripMenuItem item = Field<ToolStripMenuItem>(form, "menuShowRulers");
                // Rulers start out shown; the loop clicks twice, first hiding them and then
                // showing them again.
                Assert.True(item.Checked);
                foreach (bool shown in new[] { false, true })
                {
                    Click(form, "menuShowRulers");
                    Assert.Equal(shown, item.Checked);
                    foreach (Form label in form.MdiChildren)
                    {
                        // The design area starts past the ruler band, or at the edge without rulers.
                        Assert.Equal(shown ? 20 : 0, Field<Control>(label, "designPanel2").Left);
                    }
                }
            }
        }

        [Fact]
        public void ActiveLabelToolbarIsMergedIntoTheMainWindow()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                // The shared strip belongs to the main window, and it must hold items and be
                // visible once a label is active.
                ToolStrip shared = Field<ToolStrip>(form, "sharedToolStrip");
                Assert.IsType<LabelForm>(form.ActiveMdiChild);
                Assert.True(shared.Items.Count > 0);
                Assert.True(shared.Visible);
            }
        }

        [Fact]
        public void LanguageSwitchStoresTheChoiceAndReopensSavedLabels()
        {
            // The registry path is made by joining four string-table entries with backslashes.
            string settingsPath = string.Join("\\", LocalizedText.StringTable.Get(180688), LocalizedText.StringTable.Get(180708), LocalizedText.StringTable.Get(180726), LocalizedText.StringTable.Get(180754));
            // The key is created before the start so the language switch has a key to store into
            // and the test can read the value back.
            Registry.CurrentUser.CreateSubKey(settingsPath).Close();
            try
            {
                using (new SetupAnswerer(50f))
                {
                    mainForm form = Start();
                    LabelForm label = (LabelForm)form.ActiveMdiChild;
                    string path = SaveLabelFile(label);
                    label.Close();
                    Application.DoEvents();
                    // Opening the label through OpenLabelFile gives it a save path, which the
                    // switch needs in order to reopen it.
                    form.GetType().GetMethod("OpenLabelFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { path });

                    Click(form, "menuLanguageAlternate");

                    // After the switch the language equals string-table entry 190424, both in
                    // CommonClass and in the stored registry value.
                    Assert.Equal(LocalizedText.StringTable.Get(190424), CommonClass.LannoVelLanguage);
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(settingsPath))
                    {
                        Assert.Equal(LocalizedText.StringTable.Get(190424), key.GetValue(LocalizedText.StringTable.Get(190382)));
                    }
                    // A single label remains, and it is a new LabelForm for the same path, so the
                    // old label was closed and its file reopened.
                    LabelForm reopened = Assert.IsType<LabelForm>(Assert.Single(form.MdiChildren));
                    Assert.NotSame(label, reopened);
                    Assert.Equal(path, reopened.savefilepathname);
                }
            }
            finally
            {
                // Deletes the whole tree under the first path part, where false means no error if
                // it is already gone; the language returns to en-US for later tests.
                Registry.CurrentUser.DeleteSubKeyTree(LocalizedText.StringTable.Get(180688), false);
                CommonClass.LannoVelLanguage = "en-US";
            }
        }

        [Fact]
        public void StartOnAChineseSystemChoosesChinese()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            // Only the formatting culture is set to zh-CN, and the start must choose Chinese from
            // it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                using (new SetupAnswerer(50f))
                {
                    Start();
                }
                Assert.Equal("zh-CN", CommonClass.LannoVelLanguage);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                // The UI culture is restored as well, in case the start changed it.
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                CommonClass.LannoVelLanguage = "en-US";
            }
        }

        [Fact]
        public void RecentFilesMenuListsTheHistoryAndOpensAnEntry()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                string path = SaveLabelFile((LabelForm)form.ActiveMdiChild);
                // Putting the path first in the history makes it the first recent-files entry.
                CommonClass.labelfileshistorylist.Insert(0, path);
                ToolStripMenuItem file = Field<ToolStripMenuItem>(form, "MenuFile");
                // Opening the File drop-down fills the recent-files submenu; the drop-down is
                // closed again before the entry is clicked.
                file.ShowDropDown();
                Application.DoEvents();
                ToolStripMenuItem recent = Field<ToolStripMenuItem>(form, "rcentFilesToolStripMenuItem");
                file.HideDropDown();
                ToolStripItem entry = recent.DropDownItems[0];
                // Each recent-files entry carries its file path in Tag.
                Assert.Equal(path, entry.Tag);
                entry.PerformClick();
                Application.DoEvents();
                Assert.Equal(path, ((LabelForm)form.ActiveMdiChild).savefilepathname);
                // The entry opens the file as a second label, next to the first label, which stays
                // open.
                Assert.Equal(2, form.MdiChildren.Length);
            }
        }

        [Fact]
        public void DroppedLabelFileOpens()
        {
            using (new SetupAnswerer(50f))
            {
                mainForm form = Start();
                string path = SaveLabelFile((LabelForm)form.ActiveMdiChild);
                // A file-drop payload that holds one label path.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
                // The allowed effects are All and the current effect is None, so a changed Effect
                // shows that the enter handler accepted the drop.
                DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                form.GetType().GetMethod("HandleFileDragEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, enter });
                Assert.Equal(DragDropEffects.All, enter.Effect);
                // The same event args that went through DragEnter are passed on to the drop
                // handler.
                form.GetType().GetMethod("HandleFileDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, enter });
                Application.DoEvents();
                Assert.Equal(2, form.MdiChildren.Length);
                Assert.Equal(path, ((LabelForm)form.ActiveMdiChild).savefilepathname);
            }
        }
    }
}
