/*
 * Design tests that drive a shown label window as input would. They call its private mouse
 * handlers by reflection with made-up MouseEventArgs at panel points mapped from millimetres,
 * click its tool-strip buttons, call its public edit methods, and paint the canvas into bitmaps.
 * Tools that open a property dialog are run inside WithDialog, whose timer fills the dialog in and
 * presses its button while the modal loop runs. Drawn barcodes are checked by decoding the painted
 * bitmap with ZXing. The tests paint the window before they read an object's GetBound.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>
    /// The design jobs of the label window, as mainForm opens it (CreatNewlabel) and the mouse,
    /// the tool strip and the menus drive it.
    /// </summary>
    public class LabelFormDesignTests
    {
        /// <summary>
        /// Public and non-public instance members, so private fields and handlers can be reached by
        /// name.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static object Get(LabelForm form, string name)
        {
            return typeof(LabelForm).GetField(name, All).GetValue(form);
        }

        private static void Set(LabelForm form, string name, object value)
        {
            typeof(LabelForm).GetField(name, All).SetValue(form, value);
        }

        /// <summary>
        /// Invoke wraps any exception from the called method in TargetInvocationException. The
        /// inner exception is rethrown with its original stack so assertions see the real error.
        /// The plain throw after it is never reached, but the compiler needs it because it cannot
        /// tell that Throw does not return.
        /// </summary>
        private static object Call(LabelForm form, string name, params object[] args)
        {
            try
            {
                return typeof(LabelForm).GetMethod(name, All).Invoke(form, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static List<LabelObject> Objects(LabelForm form) { return (List<LabelObject>)Get(form, "labelObjects"); }
        private static List<LabelObject> Selected(LabelForm form) { return (List<LabelObject>)Get(form, "selectedObjects"); }
        private static Control Panel(LabelForm form) { return (Control)Get(form, "designPanel"); }
        private static Rectangle LabelBounds(LabelForm form) { return (Rectangle)Get(form, "labelBounds"); }

        /// <summary>A 60 x 40 mm label window as mainForm.CreatNewlabel makes and shows it.</summary>
        internal static LabelForm NewWindow()
        {
            // A 96 dpi window with a fresh PrinterInfo, label shape 1, 60 x 40 mm and one column
            // and row. DoEvents lets it lay out, and unlike the file tests it stays visible.
            LabelForm form = new LabelForm();
            form.GraphicsDpi = 96f;
            form.ThisPrinterInfo = new PrinterInfo();
            form.LabelShape = 1;
            form.LabelWidth = 60f;
            form.LabelHeight = 40f;
            form.LabelColumnNum = 1;
            form.LabelRowNum = 1;
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>The point on the panel that is x, y mm on the label.</summary>
        internal static Point At(LabelForm form, float x, float y)
        {
            // Maps millimetres through labelBounds, assuming the 60 x 40 mm label NewWindow makes.
            // For example, with bounds left 100 and width 600, x = 15 gives 100 + 15 / 60 * 600 =
            // 250; the int cast truncates.
            Rectangle b = LabelBounds(form);
            return new Point(b.Left + (int)(x / 60f * b.Width), b.Top + (int)(y / 40f * b.Height));
        }

        private static MouseEventArgs Mouse(Point p, MouseButtons button = MouseButtons.Left)
        {
            // A single click with no wheel delta.
            return new MouseEventArgs(button, 1, p.X, p.Y, 0);
        }

        internal static void Down(LabelForm form, Point p) { Call(form, "HandleCanvasMouseDown", Panel(form), Mouse(p)); }
        private static void Up(LabelForm form, Point p) { Call(form, "HandleCanvasMouseUp", Panel(form), Mouse(p)); }

        /// <summary>A move with the button held (the panel holds the capture) or a hover.</summary>
        private static void Move(LabelForm form, Point p, bool pressed)
        {
            // Capture is set as a held button would set it and cleared for a hover, and the button
            // in the event args matches.
            Panel(form).Capture = pressed;
            Call(form, "HandleCanvasMouseMove", Panel(form), Mouse(p, pressed ? MouseButtons.Left : MouseButtons.None));
        }

        /// <summary>A press, a drag and a release, as the mouse makes them.</summary>
        private static void Drag(LabelForm form, Point from, Point to)
        {
            // A hover to the start point, a press, a move halfway, a move to the end, then a
            // release; capture is dropped afterwards so the next gesture starts clean.
            Move(form, from, false);
            Down(form, from);
            Move(form, new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2), true);
            Move(form, to, true);
            Up(form, to);
            Panel(form).Capture = false;
        }

        /// <summary>Paints the design panel once, as Windows does.</summary>
        private static void Paint(LabelForm form)
        {
            PaintToBitmap(form).Dispose();
        }

        private static Bitmap PaintToBitmap(LabelForm form)
        {
            Control panel = Panel(form);
            // The bitmap matches the panel's current size.
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // A white clear, so anything the canvas leaves undrawn counts as light for the
                // brightness checks and the decoder.
                g.Clear(Color.White);
                Call(form, "PaintLabelCanvas", panel, new PaintEventArgs(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height)));
            }
            return bitmap;
        }

        /// <summary>What a barcode reader makes of the picture.</summary>
        internal static string Read(Bitmap picture, ZXing.BarcodeFormat format)
        {
            // The reader is limited to the one expected format, and TryHarder makes it search more
            // thoroughly; null means nothing was decoded.
            ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
            reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { format };
            reader.Options.TryHarder = true;
            ZXing.Result result = reader.Decode(picture);
            return result == null ? null : result.Text;
        }

        /// <summary>Answers the modal dialog the window opens: act fills it in, then the button named ok is pressed.</summary>
        internal static void WithDialog<T>(Action<T> act, string ok, Action run) where T : Form
        {
            // Polls every 100 ms for a visible form of type T. The timer stops at the first one
            // found, so only one dialog is answered per call.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (f is T dialog && f.Visible)
                    {
                        timer.Stop();
                        act(dialog);
                        // The OK button is clicked inside
                        // BarcodePropertyFormTests.CloseMessageBoxes.
                        BarcodePropertyFormTests.CloseMessageBoxes(() => BarcodePropertyFormTests.Ctl<Button>(dialog, ok).PerformClick());
                        if (dialog.DialogResult == DialogResult.None) dialog.Close();   // a refused OK leaves it open
                        return;
                    }
                }
            };
            timer.Start();
            // run performs the action that opens the dialog. The timer is stopped and disposed
            // even if run throws or no dialog ever appears.
            try { run(); } finally { timer.Stop(); timer.Dispose(); }
        }

        private static CommonClass.Variable Fixed(int id, string data)
        {
            // A fixed-text variable (type 0) with no database field, shown as -1.
            return new CommonClass.Variable { enable = true, id = id, type = 0, data = data, sharename = "", serialchars = "", keyboardprompt = "", databasefield = -1 };
        }

        /// <summary>A text object as the text tool leaves it.</summary>
        private static LabelObject Text(int id, float x, float y, string data)
        {
            LabelObject o = new LabelObject();
            o.id = id;
            o.ObjectName = "Text-" + id;
            o.enable = true;
            o.groupidlist = new List<int>();
            o.Variables.Add(Fixed(1, data));
            // Lists variable id 1 followed by KeyID, matching the id that Fixed(1, ...) gives the
            // variable.
            o.datachild_IDs = "1" + CommonClass.KeyID;
            o.Xposition = x;
            o.Yposition = y;
            o.textfont = "DejaVu Sans";
            o.fontsize = 12f;
            o.charHZoom = 1f;
            o.textwidth = 40f;
            o.textcolor = Color.Black;
            return o;
        }

        private static LabelForm WindowWith(params LabelObject[] objects)
        {
            LabelForm form = NewWindow();
            Objects(form).AddRange(objects);
            // maxObjectId starts at the object count, so the next object made in the window gets
            // the following id; the copy test expects id 2 after one object.
            Set(form, "maxObjectId", objects.Length);
            // Painted once, so the objects have drawn bounds before a test hit-tests them.
            Paint(form);
            return form;
        }

        [Fact]
        public void TextToolPlacesTextThatIsDrawnWhereClicked()
        {
            LabelForm form = NewWindow();
            try
            {
                // With this tool model set, the click opens the text dialog and places a text
                // object where it was clicked.
                form.LabelObjectModel = 31;
                WithDialog<TextPropertyForm>(d => BarcodePropertyFormTests.Ctl<TextBox>(d, "valueTextBox").Text = "Lot 42", "okButton",
                    () => Down(form, At(form, 15, 10)));
                LabelObject text = Assert.Single(Objects(form));
                Assert.Equal("Text-1", text.ObjectName);
                Assert.Equal(15f, text.Xposition, 0);
                Assert.Equal(10f, text.Yposition, 0);
                // After the object is placed, the window is back to model 0.
                Assert.Equal(0, form.LabelObjectModel);
                Paint(form);
                Assert.True(text.GetBound().Width > 0, "the text is drawn");
                Assert.True(text.GetBound().Contains(At(form, 16, 11)));
                // The drag starts inside the text and goes 10 mm right and 5 mm down, so the
                // position moves from (15, 10) to (25, 15).
                Drag(form, At(form, 16, 11), At(form, 26, 16));
                Assert.Equal(25f, text.Xposition, 0);
                Assert.Equal(15f, text.Yposition, 0);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void WrappedTextOnABlackGroundAlignedToTheBottomIsDrawnOnItsGround()
        {
            LabelObject text = Text(1, 5, 20, "Lot 42");
            // Wrapped text (type 1) on a black ground, aligned to the bottom (valign 2).
            text.texttype = 1;
            text.blackbackground = true;
            text.texttextvalign = 2;
            LabelForm form = WindowWith(text);
            try
            {
                Rectangle box = text.GetBound();
                int dark = 0;
                using (Bitmap picture = PaintToBitmap(form))
                {
                    for (int x = box.Left; x < box.Right; x++)
                        for (int y = box.Top; y < box.Bottom; y++)
                            if (picture.GetPixel(x, y).GetBrightness() < 0.5f)
                                dark++;
                }
                // More than 70 % of the pixels in the bounds must be dark; a 100 x 20 box, for
                // example, needs over 1400 dark pixels.
                Assert.True(dark > box.Width * box.Height * 0.7, dark + " of " + box.Width * box.Height + " pixels are the ground");
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void LinearBarcodeToolPlacesABarcodeThatIsDrawn()
        {
            LabelForm form = NewWindow();
            try
            {
                // Model 11 opens the barcode dialog and places a linear barcode, which must decode
                // as Code 128.
                form.LabelObjectModel = 11;
                WithDialog<BarcodePropertyForm>(d => BarcodePropertyFormTests.Ctl<TextBox>(d, "valueTextBox").Text = "ABC123", "OKButton",
                    () => Down(form, At(form, 5, 5)));
                LabelObject barcode = Assert.Single(Objects(form));
                Assert.StartsWith("Barcode1-", barcode.ObjectName);
                using (Bitmap picture = PaintToBitmap(form))
                {
                    Assert.True(barcode.GetBound().Width > 0, "the bars are drawn");
                    Assert.Equal("ABC123", Read(picture, ZXing.BarcodeFormat.CODE_128));
                }
                Rectangle r = barcode.GetBound();
                // Drags from the bar centre 10 mm to the right, measured in pixels as At(10, 0).X
                // minus At(0, 0).X, so Xposition goes from 5 to 15.
                Drag(form, new Point(r.Left + r.Width / 2, r.Top + r.Height / 2), new Point(r.Left + r.Width / 2 + At(form, 10, 0).X - At(form, 0, 0).X, r.Top + r.Height / 2));
                Assert.Equal(15f, barcode.Xposition, 0);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void MatrixBarcodeToolPlacesACodeThatIsDrawn()
        {
            LabelForm form = NewWindow();
            try
            {
                // Model 21 places a two-dimensional code; this one is named "Barcode2-..." and
                // must decode as QR.
                form.LabelObjectModel = 21;
                WithDialog<BarcodePropertyForm>(d => BarcodePropertyFormTests.Ctl<TextBox>(d, "valueTextBox").Text = "https://example.org", "OKButton",
                    () => Down(form, At(form, 5, 5)));
                LabelObject code = Assert.Single(Objects(form));
                Assert.StartsWith("Barcode2-", code.ObjectName);
                using (Bitmap picture = PaintToBitmap(form))
                {
                    Assert.Equal("https://example.org", Read(picture, ZXing.BarcodeFormat.QR_CODE));
                }
            }
            finally { form.Dispose(); }
        }

        [Theory]
        [InlineData(46712)] // Han Xin
        [InlineData(46722)] // Grid Matrix
        public void HanXinAndGridMatrixArePlacedAndDrawnEveryTime(int kind)
        {
            LabelForm form = NewWindow();
            try
            {
                // Five symbols are placed, each 11 mm further right (x = 2, 13, 24, 35, 46), and
                // all of them must still be drawn after each new one is added.
                for (int i = 0; i < 5; i++)
                {
                    form.LabelObjectModel = 21;
                    WithDialog<BarcodePropertyForm>(d =>
                    {
                        ComboBox types = BarcodePropertyFormTests.Ctl<ComboBox>(d, "barcodeTypeCombo");
                        // The symbol type is chosen by its localized name, found with FindString.
                        types.SelectedIndex = types.FindString(LocalizedText.StringTable.GetString(kind));
                        BarcodePropertyFormTests.Ctl<TextBox>(d, "valueTextBox").Text = "LannoVel " + i;
                    }, "OKButton", () => Down(form, At(form, 2 + 11 * i, 5)));
                    Assert.Equal(i + 1, Objects(form).Count);
                    Paint(form);
                    Assert.All(Objects(form), o => Assert.True(o.GetBound().Width > 10, "the symbol is drawn"));
                }
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void LineToolDrawsAHorizontalLineAlongTheDrag()
        {
            LabelForm form = NewWindow();
            try
            {
                // With model 41 the drag draws the line without any dialog.
                form.LabelObjectModel = 41;
                Drag(form, At(form, 5, 10), At(form, 40, 12));
                LabelObject line = Assert.Single(Objects(form));
                Assert.StartsWith("Line1-", line.ObjectName);
                Assert.Equal(1, line.lineclass);
                // The end point is 2 mm lower than the start, but the line keeps one Y, so it
                // stays horizontal.
                Assert.Equal(line.startYposition, line.endYposition);
                Assert.Equal(40f, line.endXposition, 0);
                Paint(form);
                Assert.True(line.GetBound().Width > 0, "the line is drawn");
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void RectangleToolDrawsTheDraggedBox()
        {
            LabelForm form = NewWindow();
            try
            {
                form.LabelObjectModel = 61;
                // Dragged from the lower right to the upper left. The box must still cover 10-30
                // mm by 20-30 mm, so (20, 25) lies inside it and (35, 25) outside.
                Drag(form, At(form, 30, 30), At(form, 10, 20));
                LabelObject box = Assert.Single(Objects(form));
                Assert.StartsWith("Rectangle-", box.ObjectName);
                Paint(form);
                Rectangle b = box.GetBound();
                Assert.True(b.Contains(At(form, 20, 25)));
                Assert.False(b.Contains(At(form, 35, 25)));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void BoxToolDrawsAFreeLine()
        {
            LabelForm form = NewWindow();
            try
            {
                // Model 51 gives a line named "Line3-..." whose end point follows the drag freely
                // in both axes.
                form.LabelObjectModel = 51;
                Drag(form, At(form, 5, 5), At(form, 30, 20));
                LabelObject line = Assert.Single(Objects(form));
                Assert.StartsWith("Line3-", line.ObjectName);
                Assert.Equal(30f, line.endXposition, 0);
                Assert.Equal(20f, line.endYposition, 0);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ImageToolPlacesThePictureThatIsDrawn()
        {
            // A 40 x 20 all-black PNG written to the temp folder and deleted in the finally block.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lannovel-design-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bmp = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Black);
                bmp.Save(file);
            }
            LabelForm form = NewWindow();
            try
            {
                form.LabelObjectModel = 71;
                WithDialog<ImagePropertyForm>(d => BarcodePropertyFormTests.Ctl<TextBox>(d, "pathTextBox").Text = file, "okButton",
                    () => Down(form, At(form, 10, 10)));
                LabelObject image = Assert.Single(Objects(form));
                Assert.StartsWith("Image-", image.ObjectName);
                Paint(form);
                // The point 2 px inside the click must lie within the picture's bounds.
                Assert.True(image.GetBound().Contains(At(form, 10, 10) + new Size(2, 2)), "the picture is drawn at the click");
            }
            finally
            {
                form.Dispose();
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void TableToolDrawsTheFrameAndTheDividingLines()
        {
            LabelForm form = NewWindow();
            try
            {
                // A 3 x 2 table gives 4 objects: one frame rectangle, rows - 1 = 2 "Line1-" lines
                // and columns - 1 = 1 "Line2-" line.
                form.LabelObjectModel = 81;
                WithDialog<TableForm>(d =>
                {
                    BarcodePropertyFormTests.Ctl<NumericUpDown>(d, "rowBox").Value = 3;
                    BarcodePropertyFormTests.Ctl<NumericUpDown>(d, "columnBox").Value = 2;
                }, "okButton", () => Down(form, At(form, 10, 10)));
                List<LabelObject> table = Objects(form);
                Assert.Equal(4, table.Count);
                Assert.StartsWith("Rectangle-", table[0].ObjectName);
                Assert.Equal(2, table.FindAll(o => o.ObjectName.StartsWith("Line1-")).Count);
                Assert.Single(table.FindAll(o => o.ObjectName.StartsWith("Line2-")));
                Paint(form);
                Assert.True(table[0].GetBound().Width > 0, "the frame is drawn");
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DoubleClickOnARectangleOpensTheLineDialog()
        {
            LabelForm form = NewWindow();
            try
            {
                form.LabelObjectModel = 61;
                Drag(form, At(form, 10, 10), At(form, 30, 30));
                LabelObject box = Assert.Single(Objects(form));
                Paint(form);
                bool opened = false;
                WithDialog<LinePropertyForm>(d => opened = true, "cancelButton",
                    () => Call(form, "HandleLabelMouseDown", Panel(form), Mouse(box.GetBound().Location)));
                Assert.True(opened);
                // Cancel leaves the undo stack as it was before the double-click.
                Assert.Single((System.Collections.ICollection)Get(form, "undoStack"));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ClickSelectsAndEmptyClickClearsTheSelection()
        {
            // Two texts far apart: A at (5, 5) mm and B at (30, 25) mm.
            LabelObject a = Text(1, 5, 5, "A");
            LabelObject b = Text(2, 30, 25, "B");
            LabelForm form = WindowWith(a, b);
            try
            {
                Point onB = new Point(b.GetBound().Left + b.GetBound().Width / 2, b.GetBound().Top + b.GetBound().Height / 2);
                Down(form, onB);
                Up(form, onB);
                Assert.Same(b, Assert.Single(Selected(form)));
                // (55, 2) mm lies on neither text.
                Down(form, At(form, 55, 2));
                Up(form, At(form, 55, 2));
                Assert.Empty(Selected(form));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DraggingABoxSelectsTheObjectsItTouches()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelObject b = Text(2, 30, 25, "B");
            LabelForm form = WindowWith(a, b);
            try
            {
                // The box from (1, 1) to (20, 20) mm covers A but not B.
                Drag(form, At(form, 1, 1), At(form, 20, 20));
                Assert.Same(a, Assert.Single(Selected(form)));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DraggingAnObjectMovesItAndUndoRedoFollow()
        {
            LabelObject a = Text(1, 5, 5, "Move me");
            LabelForm form = WindowWith(a);
            try
            {
                Rectangle r = a.GetBound();
                Point from = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                // The target is the centre of the text moved by 10 mm right and 5 mm down,
                // converted to pixels.
                Point to = new Point(from.X + (At(form, 10, 0).X - At(form, 0, 0).X), from.Y + (At(form, 0, 5).Y - At(form, 0, 0).Y));
                Drag(form, from, to);
                LabelObject moved = Assert.Single(Objects(form));
                Assert.Equal(15f, moved.Xposition, 0);
                Assert.Equal(10f, moved.Yposition, 0);
                Assert.True((bool)Get(form, "isModified"));

                form.Undo();
                // The undo result is compared to one decimal place, because the drag works in
                // whole pixels.
                Assert.Equal(5f, Assert.Single(Objects(form)).Xposition, 1);
                form.Redo();
                Assert.Equal(15f, Assert.Single(Objects(form)).Xposition, 0);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ClickWithoutMovingLeavesNothingToUndo()
        {
            LabelObject a = Text(1, 5, 5, "Still");
            LabelForm form = WindowWith(a);
            try
            {
                Rectangle r = a.GetBound();
                Point on = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                // A press and release on the same point with no move in between must not create an
                // undo entry or mark the label modified.
                Move(form, on, false);
                Down(form, on);
                Up(form, on);
                Assert.Empty((System.Collections.ICollection)Get(form, "undoStack"));
                Assert.False((bool)Get(form, "isModified"));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void CopyAndPasteAddsASelectedCopyWithANewId()
        {
            LabelObject a = Text(1, 5, 5, "Copy me");
            LabelForm form = WindowWith(a);
            try
            {
                Selected(form).Add(a);
                form.CopyObject();
                form.PasteObject();
                Assert.Equal(2, Objects(form).Count);
                LabelObject copy = Objects(form)[1];
                // The paste takes the next id and builds the name from it, giving "Text-2".
                Assert.Equal(2, copy.id);
                Assert.Equal("Text-2", copy.ObjectName);
                Assert.Equal("Copy me", copy.Variables[0].data);
                // The copy is placed 2 mm to the right of the original, at 5 + 2 = 7.
                Assert.Equal(7f, copy.Xposition, 1);
                Assert.Same(copy, Assert.Single(Selected(form)));

                // The pasted copy is the current selection, so cutting removes the copy and leaves
                // the original; Undo brings the copy back.
                form.CutObject();
                Assert.Same(a, Assert.Single(Objects(form)));
                form.Undo();
                Assert.Equal(2, Objects(form).Count);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void GroupedObjectsArePickedTogetherUntilUngrouped()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelObject b = Text(2, 30, 25, "B");
            LabelForm form = WindowWith(a, b);
            try
            {
                // All objects are selected and grouped; the selection is then cleared, so the
                // click alone has to bring in the whole group.
                form.selectAllObject();
                form.groupObject();
                Selected(form).Clear();
                Rectangle r = a.GetBound();
                Point onA = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                Down(form, onA);
                Up(form, onA);
                Assert.Equal(2, Selected(form).Count);

                // After ungrouping, the same click picks only A.
                form.degroupObject();
                Selected(form).Clear();
                Down(form, onA);
                Up(form, onA);
                Assert.Same(a, Assert.Single(Selected(form)));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DeleteRemovesTheSelection()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelObject b = Text(2, 30, 25, "B");
            LabelForm form = WindowWith(a, b);
            try
            {
                Selected(form).Add(b);
                form.deleteObject();
                Assert.Same(a, Assert.Single(Objects(form)));
                Assert.Empty(Selected(form));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void RotateRightButtonTurnsTheObjectClockwise()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelForm form = WindowWith(a);
            try
            {
                Selected(form).Add(a);
                // Painted before the button is clicked, so the selection has drawn bounds.
                Paint(form);
                ((ToolStripButton)Get(form, "objectRotateRightButton")).PerformClick();
                // direction 3 is drawn turned 90 degrees clockwise.
                Assert.Equal(3, a.direction);
                ((ToolStripButton)Get(form, "objectRotateLeftButton")).PerformClick();
                Assert.Equal(0, a.direction);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void RotatingTheLabelSwapsItsSidesAndCarriesTheObjects()
        {
            LabelObject a = Text(1, 5, 10, "A");
            LabelForm form = WindowWith(a);
            try
            {
                Selected(form).Add(a);
                Paint(form);
                ((ToolStripButton)Get(form, "rotatePageRightButton")).PerformClick();
                // 60 x 40 becomes 40 x 60. The object at (5, 10) goes to x = old height - y = 40 -
                // 10 = 30 and y = old x = 5, and turns to direction 3.
                Assert.Equal(40f, (float)Get(form, "labelWidth"));
                Assert.Equal(60f, (float)Get(form, "labelHeight"));
                Assert.Equal(30f, a.Xposition, 2);
                Assert.Equal(5f, a.Yposition, 2);
                Assert.Equal(3, a.direction);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void BoldButtonMakesTheSelectedTextBold()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelForm form = WindowWith(a);
            try
            {
                Selected(form).Add(a);
                Paint(form);
                ((ToolStripButton)Get(form, "boldButton")).PerformClick();
                // Bold gives fontstyle 1; italic then adds 2, giving 3.
                Assert.Equal(1, a.fontstyle);
                ((ToolStripButton)Get(form, "italicButton")).PerformClick();
                Assert.Equal(3, a.fontstyle);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void AlignLeftButtonLinesTheSelectionUp()
        {
            LabelObject a = Text(1, 5, 5, "A");
            LabelObject b = Text(2, 30, 25, "B");
            LabelForm form = WindowWith(a, b);
            try
            {
                Selected(form).Add(a);
                Selected(form).Add(b);
                Paint(form);
                ((ToolStripButton)Get(form, "alignLeftButton")).PerformClick();
                // B moves to the left edge of A, at x = 5, and A stays where it was.
                Assert.Equal(5f, b.Xposition, 0);
                Assert.Equal(5f, a.Xposition, 2);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ZoomInAndFitChangeTheLabelOnScreen()
        {
            LabelForm form = NewWindow();
            try
            {
                // The width the label has when fitted to the window.
                int fitted = LabelBounds(form).Width;
                float zoom = (float)Get(form, "zoomFactor");
                form.SetLabelsize(1);
                // One zoom-in step raises zoomFactor by 10 percentage points after rounding, for
                // example from 1.00 to 1.10; SetLabelsize(0) brings back the fitted width.
                Assert.Equal((int)(zoom * 100 + 0.5f) + 10, (int)((float)Get(form, "zoomFactor") * 100 + 0.5f));
                Assert.True(LabelBounds(form).Width > fitted);
                form.SetLabelsize(0);
                Assert.Equal(fitted, LabelBounds(form).Width);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ScrollBarMovesTheDesignPanel()
        {
            LabelForm form = NewWindow();
            try
            {
                // Three zoom steps make the label larger than the view, so the scroll bar gets a
                // range.
                form.SetLabelsize(1);
                form.SetLabelsize(1);
                form.SetLabelsize(1);
                VScrollBar bar = (VScrollBar)Get(form, "verticalScrollBar");
                Assert.True(bar.Maximum > 0);
                int top = Panel(form).Top;
                // A scroll by 10 moves the panel's Top up by exactly 10 pixels.
                Call(form, "vScrollBar1_Scroll", bar, new ScrollEventArgs(ScrollEventType.SmallIncrement, bar.Value, bar.Value + 10));
                Assert.Equal(top - 10, Panel(form).Top);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ObjectIsFoundOnItsBodyAndNotBesideIt()
        {
            LabelObject a = Text(1, 5, 5, "Hit");
            LabelForm form = WindowWith(a);
            try
            {
                Rectangle r = a.GetBound();
                List<LabelObject> all = Objects(form);
                // The centre of the object finds it; a point 40 px beyond its bottom-right corner
                // finds nothing.
                Assert.Same(a, Call(form, "FindObjectNear", all, r.Left + r.Width / 2, r.Top + r.Height / 2));
                Assert.Null(Call(form, "FindObjectNear", all, r.Right + 40, r.Bottom + 40));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void Pdf417SymbolReadsBackAsItsData()
        {
            LabelForm form = NewWindow();
            try
            {
                LabelObject pdf = new LabelObject { id = 1, barcodescale = 2, barcodeheight = 10, errorcorrection = 2 };
                // As DrawBarcode passes it (bar colour, then background), at 600 dpi so each module is a few pixels wide.
                using (Bitmap symbol = (Bitmap)Call(form, "CreatePdf417Bitmap", "PDF417 Lot 42", pdf, 600f, 1f, false, Color.Black, Color.White))
                using (Bitmap picture = new Bitmap(symbol.Width + 40, symbol.Height + 40))
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    // A 20 px white margin on every side gives the reader a quiet zone around the
                    // symbol.
                    g.DrawImage(symbol, 20, 20, symbol.Width, symbol.Height);
                    Assert.Equal("PDF417 Lot 42", Read(picture, ZXing.BarcodeFormat.PDF_417));
                }
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void ExpressionInAVariableIsWorkedOut()
        {
            LabelForm form = NewWindow();
            try
            {
                List<CommonClass.Variable> variables = new List<CommonClass.Variable> { Fixed(1, "A(<6*7>)B") };
                // The part written as (<6*7>) is worked out to 42, so "A(<6*7>)B" becomes "A42B".
                object value = Call(form, "ResolveVariableValues", new List<LabelObject>(), "1" + CommonClass.KeyID, variables, false);
                Assert.Equal("A42B", value);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void FixedLengthPadsAndCutsFromTheLeft()
        {
            LabelForm form = NewWindow();
            try
            {
                CommonClass.Variable shortOne = Fixed(1, "7");
                shortOne.fixedlength = 4;
                CommonClass.Variable longOne = Fixed(2, "123456");
                longOne.fixedlength = 4;
                List<CommonClass.Variable> variables = new List<CommonClass.Variable> { shortOne, longOne };
                // With fixed length 4, "7" is padded on the left to "0007" and "123456" keeps its
                // last four characters, "3456".
                Assert.Equal("0007", Call(form, "ResolveVariableValues", new List<LabelObject>(), "1" + CommonClass.KeyID, variables, false));
                Assert.Equal("3456", Call(form, "ResolveVariableValues", new List<LabelObject>(), "2" + CommonClass.KeyID, variables, false));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void DateVariableShowsTodayWhenPainted()
        {
            LabelObject a = Text(1, 5, 5, "");
            CommonClass.Variable date = a.Variables[0];
            date.type = CommonClass.VariableType.DateTime;
            date.datetimetype = CommonClass.DateTimeType.Year;
            // The changed variable is written back into the list, so the object holds the date
            // settings.
            a.Variables[0] = date;
            LabelForm form = WindowWith(a);
            try
            {
                // The paint done by WindowWith has already filled the variable with the current
                // year as four digits.
                Assert.Equal(DateTime.Now.Year.ToString("0000"), a.Variables[0].data);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void SerialVariableCountsOnKeepingItsWidth()
        {
            LabelObject a = Text(1, 5, 5, "A0099");
            CommonClass.Variable serial = a.Variables[0];
            serial.type = 1;
            serial.serialstep = 1;
            a.Variables[0] = serial;
            LabelForm form = WindowWith(a);
            try
            {
                Call(form, "IncrementSerials", Objects(form));
                // A step of 1 carries 0099 over to 0100 and keeps the five-character width and the
                // leading letter.
                Assert.Equal("A0100", a.Variables[0].data);
            }
            finally { form.Dispose(); }
        }
    }
}
