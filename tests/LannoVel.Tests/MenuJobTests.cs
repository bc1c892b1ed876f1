/*
 * Runs jobs from the main window's menus against the label that File > New opens at start. xUnit
 * builds a new instance for each test, so each test gets its own main window, started in the
 * constructor with the answering timer already running. The timer handles every other visible
 * form: it records the form's type name, types "Edited" into a valueTextBox if the form has one,
 * and presses the setup's accept button or the okButton once; a form still open on a later tick is
 * closed. Private fields and methods are reached by reflection by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace LannoVel.Tests
{
    /// <summary>
    /// Jobs of the main window's menus on the label that File > New opens, as the program joins them.
    /// </summary>
    public class MenuJobTests : IDisposable
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Ticks on the UI thread every 100 ms, including inside modal dialog loops.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Type names of the forms the timer has met, in order; tests look for the dialogs they
        /// expect in this list.
        /// </summary>
        private readonly List<string> seen = new List<string>();
        /// <summary>
        /// Forms whose OK has already been pressed; a form still open on a later tick is closed
        /// instead of being pressed again.
        /// </summary>
        private readonly HashSet<Form> pressed = new HashSet<Form>();
        private readonly mainForm main;

        /// <summary>Starts the main window; the timer confirms label setups and answers the dialogs a job opens.</summary>
        public MenuJobTests()
        {
            timer.Tick += (s, e) =>
            {
                // Loops over a copy, since closing a form changes OpenForms.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (!f.Visible || f is mainForm || f is LabelForm)
                    {
                        continue;
                    }
                    seen.Add(f.GetType().Name);
                    if (f.GetType().GetField("valueTextBox", All)?.GetValue(f) is TextBox value)
                    {
                        value.Text = "Edited";
                    }
                    Button ok = f is LabelSetupForm ? (Button)f.AcceptButton : f.GetType().GetField("okButton", All)?.GetValue(f) as Button;
                    if (ok != null && pressed.Add(f))
                    {
                        // BeginInvoke posts the click, so OK runs after this tick handler returns
                        // rather than inside it.
                        f.BeginInvoke((Action)ok.PerformClick);
                    }
                    else
                    {
                        f.Close();
                    }
                    // Only one form is handled per tick.
                    return;
                }
            };
            timer.Start();
            // Set before the window is created so the background thread may run; Dispose sets it
            // back.
            CommonClass.isExitSoft = false;
            main = new mainForm(new string[0]);
            main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            CommonClass.isExitSoft = true;
            foreach (Form child in main.MdiChildren)
            {
                child.Hide();
            }
            main.Hide();
        }

        private void Click(string itemName)
        {
            ((ToolStripItem)typeof(mainForm).GetField(itemName, All).GetValue(main)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Menu jobs act on whichever label is active.
        /// </summary>
        private LabelForm Label { get { return (LabelForm)main.ActiveMdiChild; } }

        /// <summary>
        /// The label's object list, reached by reflection; adding to it places objects without
        /// using the mouse.
        /// </summary>
        private List<LabelObject> Objects { get { return (List<LabelObject>)typeof(LabelForm).GetField("labelObjects", All).GetValue(Label); } }

        [Fact]
        public void PreviewOfANewLabelOpensOnAnInstalledPrinter()
        {
            Click("menuPreview");
            // Preview gives the new label an installed printer, so its printer name is no longer
            // empty.
            Assert.NotEqual("", Label.ThisPrinterInfo.printername);
            Assert.Contains("PrintPreviewDialog", seen);
        }

        [Fact]
        public void AnUngroupedTextCanBeEditedAgain()
        {
            foreach (int id in new[] { 1, 2 })
            {
                // Two texts placed 15 apart vertically: the first at y 5, the second at y 20.
                LabelObject o = new LabelObject { id = id, ObjectName = "Text-" + id, enable = true, Xposition = 5, Yposition = 5 + 15 * (id - 1), textfont = "DejaVu Sans", fontsize = 12f, charHZoom = 1f, textwidth = 40f, textcolor = Color.Black };
                o.Variables.Add(new CommonClass.Variable { enable = true, id = 1, type = 0, data = "T" + id, sharename = "", serialchars = "", keyboardprompt = "", databasefield = -1 });
                // Lists variable 1 as the object's only data part.
                o.datachild_IDs = "1" + CommonClass.KeyID;
                Objects.Add(o);
            }
            Click("MenuSelectAll");
            Click("MenuGroup");
            // Select all, group, then ungroup leaves two separate objects again, which is the case
            // under test.
            Click("MenuUngroup");

            // A double-click on the first text opens its properties; the timer types and presses OK.
            Control panel = (Control)typeof(LabelForm).GetField("designPanel", All).GetValue(Label);
            using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The canvas is painted once into an off-screen bitmap the size of the panel
                // before the first object's bound is read.
                typeof(LabelForm).GetMethod("PaintLabelCanvas", All).Invoke(Label, new object[] { panel, new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)) });
            }
            Rectangle bound = Objects[0].GetBound();
            System.Collections.ICollection undo = (System.Collections.ICollection)typeof(LabelForm).GetField("undoStack", All).GetValue(Label);
            int undoBefore = undo.Count;
            // A left press with a click count of 2 at the centre of the bound acts as a
            // double-click on the first text.
            typeof(LabelForm).GetMethod("HandleLabelMouseDown", All).Invoke(Label, new object[] { panel, new MouseEventArgs(MouseButtons.Left, 2, bound.X + bound.Width / 2, bound.Y + bound.Height / 2, 0) });
            Application.DoEvents();
            // OK closed the dialog with Yes, so the edit stays on the undo stack.
            Assert.Equal(undoBefore + 1, undo.Count);
            Assert.Equal("Edited", Objects[0].Variables[0].data);
        }
    }
}
