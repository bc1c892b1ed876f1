/*
 * Builds the label window's design behaviour on the shared label state: labelObjects and the
 * selection, the zoom and panel geometry, and the undo and redo stacks of object lists.
 * InitializeView turns the label's millimetre size into panel pixels and centres both the panel
 * and the scroll bars. Every editing command calls MarkModified before it changes anything, so the
 * undo stack always holds the objects as they were, and then repaints designPanel. Alignment
 * converts pixel differences between object boxes back to millimetres through labelBounds. The
 * picture effects map each pixel's luma to black, white, grey or clear.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace LannoVel
{
    /// <summary>
    /// The design jobs of the label window that the other parts call: view layout and zoom,
    /// scrolling, status, undo/redo, clipboard, grouping, label setup, text style, rotation,
    /// alignment and the picture effects.
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        // Room around the label on the design panel (pixels); RFID markers are drawn left of it.
        private const int ViewMargin = 120;
        // Whether the rulers show (mainForm's Show rulers item) in every label window, and the width of their band (DrawRulers).
        internal static bool ShowRulers = true;
        /// <summary>
        /// InitializeView subtracts this band from the client area and places designPanel2 after
        /// it, so a change to ShowRulers takes effect at the next layout of each window.
        /// </summary>
        private static int RulerBand { get { return ShowRulers ? 20 : 0; } }

        #region View, zoom and scrolling
        /// <summary>
        /// Lays out the design panel: zoom 0 fits the label into the window, any other value is
        /// the zoom in percent. Sets zoomFactor, the panel size, labelBounds and the scroll bars.
        /// </summary>
        private void InitializeView(int zoom)
        {
            // Converts the label's millimetre size to inches (25.4 mm each) and scales it by
            // UnitScale, giving its size at zoom 1.
            float labelPxWidth = labelWidth * UnitScale / 25.4f;
            float labelPxHeight = labelHeight * UnitScale / 25.4f;
            // Clamped to at least 1 so a tiny or minimised window never gives a zero or negative
            // view size.
            int viewWidth = Math.Max(1, this.ClientSize.Width - RulerBand - this.verticalScrollBar.Width);
            int viewHeight = Math.Max(1, this.ClientSize.Height - RulerBand - this.hScrollBar1.Height);
            if (zoom <= 0)
            {
                fitToWindow = true;
                // With a zero-sized label the earlier zoomFactor is kept and only the lower bound
                // below applies.
                if (labelPxWidth > 0 && labelPxHeight > 0)
                {
                    // The smaller of the two ratios fits the label with ViewMargin on every side.
                    // Example: a 1000 x 700 view and a 400 x 200 px label give min(760 / 400, 460
                    // / 200) = 1.9.
                    zoomFactor = Math.Min((viewWidth - 2 * ViewMargin) / labelPxWidth, (viewHeight - 2 * ViewMargin) / labelPxHeight);
                }
                // The window may be smaller than the two margins, which makes the ratio zero or
                // negative; 0.1 is the floor.
                if (zoomFactor < 0.1f)
                {
                    zoomFactor = 0.1f;
                }
            }
            else
            {
                fitToWindow = false;
                zoomFactor = zoom / 100f;
            }
            // The zoom is still recorded when this runs before the panels exist; only the layout
            // is skipped.
            if (designPanel == null || designPanel2 == null)
            {
                return;
            }
            // Adding 0.5 before the cast rounds the pixel size to the nearest whole pixel.
            int labelW = (int)(labelPxWidth * zoomFactor + 0.5f);
            int labelH = (int)(labelPxHeight * zoomFactor + 0.5f);
            designPanel2.SetBounds(RulerBand, RulerBand, viewWidth, viewHeight);
            // The panel is never smaller than the view, so a small label sits centred with empty
            // space around it.
            designPanel.Width = Math.Max(viewWidth, labelW + 2 * ViewMargin);
            designPanel.Height = Math.Max(viewHeight, labelH + 2 * ViewMargin);
            // labelBounds is in panel coordinates; the alignment, centring and pixel-to-mm code
            // below all rely on it.
            labelBounds = new Rectangle((designPanel.Width - labelW) / 2, (designPanel.Height - labelH) / 2, labelW, labelH);

            // The panel is centred when Value is half of Maximum (HandleMouseWheel uses the same rule).
            verticalScrollBar.Minimum = 0;
            // With LargeChange 1 a WinForms scroll bar can reach Maximum itself, so Value runs
            // over the whole panel overflow.
            verticalScrollBar.LargeChange = 1;
            verticalScrollBar.Maximum = designPanel.Height - viewHeight;
            // Example: a 1200 px panel in a 700 px view gives Maximum 500, Value 250 and, below,
            // Top -250, so the middle of the panel shows.
            verticalScrollBar.Value = verticalScrollBar.Maximum / 2;
            verticalScrollBar.Enabled = verticalScrollBar.Maximum > 0;
            hScrollBar1.Minimum = 0;
            hScrollBar1.LargeChange = 1;
            hScrollBar1.Maximum = designPanel.Width - viewWidth;
            hScrollBar1.Value = hScrollBar1.Maximum / 2;
            hScrollBar1.Enabled = hScrollBar1.Maximum > 0;
            // Integer division truncates here and in the scroll handlers in the same way, so an
            // odd overflow such as 501 still centres at Value 250.
            designPanel.Left = -(designPanel.Width - viewWidth) / 2;
            designPanel.Top = -(designPanel.Height - viewHeight) / 2;

            designPanel.Invalidate();
            this.Invalidate(false);
            RefreshStatusDisplay();
        }

        /// <summary>Zoom from mainForm and the mouse wheel: 0 fits the window, 1 zooms in, -1 zooms out.</summary>
        public void SetLabelsize(int step)
        {
            // Zero re-fits on every call, so fitting also follows a window that has been resized.
            if (step == 0)
            {
                InitializeView(0);
                return;
            }
            // Steps go from the rounded current percent, so a fitted zoom of 1.234 becomes 133%
            // when zooming in.
            int percent = (int)(zoomFactor * 100 + 0.5f) + step * 10;
            // The zoom is kept between 10% and 1000%.
            if (percent < 10)
            {
                percent = 10;
            }
            if (percent > 1000)
            {
                percent = 1000;
            }
            InitializeView(percent);
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Offset is how far the thumb sits from the centre. Example: Maximum 500 and NewValue
            // 0 give +250, which moves the panel down to Top 0 so its top edge shows.
            int offset = this.verticalScrollBar.Maximum / 2 - e.NewValue;
            // Uses designPanel2's height, which InitializeView set to the view height, so this
            // matches the centring rule there.
            this.designPanel.Top = -(this.designPanel.Height - this.designPanel2.Height) / 2 + offset;
            base.Invalidate(false);
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int offset = this.hScrollBar1.Maximum / 2 - e.NewValue;
            this.designPanel.Left = -(this.designPanel.Width - this.designPanel2.Width) / 2 + offset;
            base.Invalidate(false);
        }
        #endregion

        #region Status
        /// <summary>Sends the printer, its state, the label size, the zoom and the record to mainForm's status bar.</summary>
        private void RefreshStatusDisplay()
        {
            // Zoom shows rounded to whole percent, the label size in the millimetres the layout is
            // kept in.
            string message = this.printerInfo.printername + " " + this.printerInfo.printerstatus + "  "
                + labelWidth.ToString() + " x " + labelHeight.ToString() + " mm  " + ((int)(zoomFactor * 100 + 0.5f)).ToString() + "%";
            // The record counter only appears when a data table is bound.
            if (this.dataTable != null)
            {
                message += "  " + this.currentRecordIndex.ToString() + "/" + this.dataTable.Rows.Count.ToString();
            }
            ShowChildFormMessage(message);
        }

        /// <summary>Shows the record whose values the database variables display.</summary>
        private void UpdateRecordIndexLabel()
        {
            RefreshStatusDisplay();
        }
        #endregion

        #region Selection helpers
        private static bool IsGrouped(LabelObject labelObject)
        {
            // A group list of one id or none means no group, so an emptied list from degroupObject
            // counts as ungrouped.
            return labelObject.groupidlist != null && labelObject.groupidlist.Count > 1;
        }

        /// <summary>
        /// existword: the selection holds an object outside any group or more than one group, so
        /// there is something to align. existgroup: the selection holds a grouped object.
        /// </summary>
        private void isExisteWordOrGroup(out bool existword, out bool existgroup)
        {
            existword = false;
            existgroup = false;
            // The first grouped object's list serves as the reference group; any later grouped
            // object not in it means a second group.
            List<int> firstGroup = null;
            foreach (LabelObject labelObject in selectedObjects)
            {
                if (IsGrouped(labelObject))
                {
                    existgroup = true;
                    if (firstGroup == null)
                    {
                        firstGroup = labelObject.groupidlist;
                    }
                    else if (!firstGroup.Contains(labelObject.id))
                    {
                        // Example: with A and B grouped and C not, existgroup becomes true from A,
                        // and C sets existword.
                        existword = true;
                    }
                }
                else
                {
                    existword = true;
                }
            }
        }

        /// <summary>Align needs two selected objects, even spacing three.</summary>
        private void GetAlignAndSpaceMenuStatus(out bool bCanAlign, out bool bCanSpace)
        {
            bCanAlign = selectedObjects.Count >= 2;
            bCanSpace = selectedObjects.Count >= 3;
        }

        /// <summary>
        /// After a pick: a grouped object brings the rest of its group into the selection, and
        /// mainForm's cut/copy buttons follow the selection.
        /// </summary>
        private void NewSelectObject()
        {
            // Iterates a copy because adding to selectedObjects while enumerating it would throw.
            List<LabelObject> picked = new List<LabelObject>(selectedObjects);
            foreach (LabelObject labelObject in picked)
            {
                if (IsGrouped(labelObject))
                {
                    foreach (LabelObject member in labelObjects)
                    {
                        // Members already selected are skipped, so a group picked whole is not
                        // added twice.
                        if (labelObject.groupidlist.Contains(member.id) && !selectedObjects.Contains(member))
                        {
                            selectedObjects.Add(member);
                        }
                    }
                }
            }
            // Runs even when nothing was added, so the cut and copy buttons always match the final
            // selection.
            SetCutCopytoolStripButton(selectedObjects.Count > 0);
        }

        /// <summary>Draws the marker of an RFID object beside the label and returns its box.</summary>
        private void DrawReadIdentify(Graphics g, PointF location, float dpi, float zoom, bool readOnly, out Rectangle bounds)
        {
            int width = 80;
            // The box is one line spacing high minus 2 pixels, so stacked markers leave a small
            // gap.
            int height = (int)this.lineSpacing - 2;
            bounds = new Rectangle((int)location.X, (int)location.Y, width, height);
            // The grey fill marks a read-only RFID object; the border is drawn after the fill so
            // it stays on top.
            using (SolidBrush back = new SolidBrush(readOnly ? Color.LightGray : Color.White))
            {
                g.FillRectangle(back, bounds);
            }
            g.DrawRectangle(Pens.Black, bounds);
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                g.DrawString("RFID", font, Brushes.Black, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), textFormat);
            }
        }
        #endregion

        #region Undo and redo
        private List<LabelObject> CopyObjects(List<LabelObject> objects)
        {
            // Builds a new list of Clone results in the same order, so the stack never holds the
            // live labelObjects list.
            List<LabelObject> copy = new List<LabelObject>();
            foreach (LabelObject labelObject in objects)
            {
                copy.Add(labelObject.Clone());
            }
            return copy;
        }

        private void UpdateUndoRedoButtons()
        {
            SetUndotoolStripButton(undoStack.Count > 0);
            SetRedotoolStripButton(redoStack.Count > 0);
        }

        /// <summary>Keeps a copy of the objects before a change; the caller pops it again when the change is cancelled.</summary>
        private void PushUndoState()
        {
            // The same syncLock guards every copy and swap of labelObjects in this file.
            lock (syncLock)
            {
                undoStack.Push(CopyObjects(labelObjects));
            }
            UpdateUndoRedoButtons();
        }

        /// <summary>A change is being made: keeps the undo copy, marks the design modified and drops the redo states.</summary>
        private void MarkModified()
        {
            // The copy must be taken before the caller changes anything, so every caller runs this
            // first.
            PushUndoState();
            isModified = true;
            SetSavetoolStripButton(true);
            // Any new change starts a fresh history, so states undone earlier can no longer be
            // redone.
            redoStack.Clear();
            UpdateUndoRedoButtons();
        }

        /// <summary>
        /// Called when an object is picked for moving or resizing: keeps the undo copy, which
        /// mouse-up pops again when nothing changed. modified also marks the design changed.
        /// </summary>
        private void SetLayerManager(bool modified)
        {
            if (modified)
            {
                MarkModified();
            }
            else
            {
                PushUndoState();
            }
        }

        public void Undo()
        {
            if (undoStack.Count == 0)
            {
                return;
            }
            lock (syncLock)
            {
                // The present state goes to redo first, so Redo can bring it back exactly.
                redoStack.Push(CopyObjects(labelObjects));
                // labelObjects now refers to a different list of objects.
                labelObjects = undoStack.Pop();
            }
            // The selection is cleared because its objects belong to the list that was just
            // replaced.
            selectedObjects.Clear();
            isModified = true;
            SetSavetoolStripButton(true);
            UpdateUndoRedoButtons();
            designPanel.Invalidate();
        }

        public void Redo()
        {
            if (redoStack.Count == 0)
            {
                return;
            }
            lock (syncLock)
            {
                undoStack.Push(CopyObjects(labelObjects));
                labelObjects = redoStack.Pop();
            }
            selectedObjects.Clear();
            isModified = true;
            SetSavetoolStripButton(true);
            UpdateUndoRedoButtons();
            designPanel.Invalidate();
        }
        #endregion

        #region Clipboard, delete, select all, group
        public void CopyObject()
        {
            if (selectedObjects.Count == 0)
            {
                return;
            }
            // The selection goes to the clipboard as JSON text; PasteObject reads the same format
            // back.
            Clipboard.SetText(JsonConvert.SerializeObject(selectedObjects));
            SetPastetoolStripButton(true);
        }

        public void CutObject()
        {
            if (selectedObjects.Count == 0)
            {
                return;
            }
            CopyObject();
            deleteObject();
        }

        /// <summary>Pastes objects copied by CopyObject, 2 mm right and down of the originals, and selects them.</summary>
        public void PasteObject()
        {
            List<LabelObject> pasted;
            try
            {
                // Clipboard text that is not such a JSON list throws and is ignored, so pasting
                // other text does nothing.
                pasted = JsonConvert.DeserializeObject<List<LabelObject>>(Clipboard.GetText());
            }
            catch
            {
                return;
            }
            // Returning before MarkModified means a failed paste leaves no undo entry.
            if (pasted == null || pasted.Count == 0)
            {
                return;
            }
            // Only the pasted objects end up selected.
            MarkModified();
            selectedObjects.Clear();
            // Maps each copied id to its new id so the group lists can be rewritten after all ids
            // are known.
            Dictionary<int, int> newIds = new Dictionary<int, int>();
            lock (syncLock)
            {
                foreach (LabelObject labelObject in pasted)
                {
                    // New ids count up from maxObjectId. Example: ids 3 and 5 pasted with
                    // maxObjectId 9 become 10 and 11.
                    maxObjectId++;
                    newIds[labelObject.id] = maxObjectId;
                    labelObject.id = maxObjectId;
                    // "Text-3" becomes "Text-<new id>"; a name without the id suffix is kept.
                    int dash = labelObject.ObjectName.LastIndexOf('-');
                    if (dash >= 0)
                    {
                        labelObject.ObjectName = labelObject.ObjectName.Substring(0, dash + 1) + maxObjectId.ToString();
                    }
                    // Shifting by 2 mm keeps a copy pasted on the same label from covering its
                    // original exactly.
                    ShiftObject(labelObject, 2f, 2f);
                    labelObjects.Add(labelObject);
                    selectedObjects.Add(labelObject);
                }
                // A pasted group stays a group of the pasted copies.
                foreach (LabelObject labelObject in pasted)
                {
                    if (labelObject.groupidlist != null)
                    {
                        // Ids from outside the paste are dropped and the rest remapped. Example:
                        // [3, 5, 7] with {3: 10, 5: 11} becomes [10, 11].
                        labelObject.groupidlist = labelObject.groupidlist.FindAll(newIds.ContainsKey).ConvertAll(id => newIds[id]);
                    }
                }
            }
            designPanel.Invalidate();
        }

        public void deleteObject()
        {
            if (selectedObjects.Count == 0)
            {
                return;
            }
            // The undo copy is taken before removal, so Undo brings the deleted objects back.
            MarkModified();
            lock (syncLock)
            {
                foreach (LabelObject labelObject in selectedObjects)
                {
                    labelObjects.Remove(labelObject);
                }
            }
            selectedObjects.Clear();
            designPanel.Invalidate();
        }

        public void selectAllObject()
        {
            // Replaces the selection outright, then NewSelectObject updates the cut and copy
            // buttons.
            selectedObjects.Clear();
            selectedObjects.AddRange(labelObjects);
            NewSelectObject();
            designPanel.Invalidate();
        }

        /// <summary>Makes the selected objects one group: each holds the ids of all members.</summary>
        public void groupObject()
        {
            if (selectedObjects.Count < 2)
            {
                return;
            }
            MarkModified();
            // Example: selecting ids 2, 4 and 9 gives each of them the list [2, 4, 9].
            List<int> ids = selectedObjects.ConvertAll(o => o.id);
            foreach (LabelObject labelObject in selectedObjects)
            {
                // Each member gets its own list, so changing one member's list leaves the others
                // as they are.
                labelObject.groupidlist = new List<int>(ids);
            }
            designPanel.Invalidate();
        }

        public void degroupObject()
        {
            // Without a grouped object there is nothing to ungroup and no undo entry is made.
            if (!selectedObjects.Exists(IsGrouped))
            {
                return;
            }
            MarkModified();
            foreach (LabelObject labelObject in selectedObjects)
            {
                // An empty list rather than null, which IsGrouped reads as ungrouped.
                labelObject.groupidlist = new List<int>();
            }
            designPanel.Invalidate();
        }
        #endregion

        #region Label setup
        /// <summary>Opens the label setup dialog on this label's layout and applies what it returns.</summary>
        private void LabelSetup(bool showOpenfileButton)
        {
            // The dialog gets every layout field of this label, so it opens on the current setup.
            LabelSetupForm labelsetup = new LabelSetupForm();
            labelsetup.ShowOpenfileButton = showOpenfileButton;
            labelsetup.ThisPrinterInfo = this.printerInfo;
            labelsetup.LabelShape = this.labelShape;
            labelsetup.LabelWidth = this.labelWidth;
            labelsetup.LabelHeight = this.labelHeight;
            labelsetup.LabelColumnGap = this.labelColumnGap;
            labelsetup.LabelRowGap = this.labelRowGap;
            labelsetup.LabelColumnNum = this.labelColumnCount;
            labelsetup.LabelRowNum = this.labelRowCount;
            labelsetup.LeftOffset = this.leftOffset;
            labelsetup.TopOffset = this.topOffset;
            labelsetup.PageLeftEdges = this.pageLeftEdges;
            labelsetup.PageRightEdges = this.pageRightEdges;
            labelsetup.PageStartLocation = this.pageStartLocation;
            labelsetup.PageLabelOrder = this.pageLabelOrder;
            labelsetup.ShowDialog();
            // Only a Yes result applies the settings; any other close leaves the label unchanged.
            if (labelsetup.DialogResult != DialogResult.Yes)
            {
                return;
            }
            // Called before any field is replaced, so the undo copy of the objects is taken first.
            MarkModified();
            this.printerInfo = labelsetup.ThisPrinterInfo;
            this.labelShape = labelsetup.LabelShape;
            this.labelWidth = labelsetup.LabelWidth;
            this.labelHeight = labelsetup.LabelHeight;
            this.labelColumnGap = labelsetup.LabelColumnGap;
            this.labelRowGap = labelsetup.LabelRowGap;
            this.labelColumnCount = labelsetup.LabelColumnNum;
            this.labelRowCount = labelsetup.LabelRowNum;
            this.leftOffset = labelsetup.LeftOffset;
            this.topOffset = labelsetup.TopOffset;
            this.pageLeftEdges = labelsetup.PageLeftEdges;
            this.pageRightEdges = labelsetup.PageRightEdges;
            this.pageStartLocation = labelsetup.PageStartLocation;
            this.pageLabelOrder = labelsetup.PageLabelOrder;
            // Keeps the view mode: a fitted view is fitted again, otherwise the current zoom is
            // reused, truncated (1.5 gives 150).
            InitializeView(fitToWindow ? 0 : (int)(zoomFactor * 100));
        }
        #endregion

        #region Text style, rotation and alignment
        private static bool IsTextOrBarcode(LabelObject labelObject)
        {
            // Tests the object name as a substring, so names such as "Text-3" or "Barcode-12"
            // match.
            return labelObject.ObjectName.IndexOf("Text") != -1 || labelObject.ObjectName.IndexOf("Barcode") != -1;
        }

        /// <summary>style is 100 + 10 for bold + 1 for italic (OnBoldClick, OnItalicClick).</summary>
        private void SetObjectTextStyle(int style)
        {
            // The result uses the System.Drawing.FontStyle bits, 1 bold and 2 italic. Example: 111
            // gives 1 + 2 = 3, 101 gives 2, 100 gives 0.
            int fontstyle = (style - 100) / 10 + ((style - 100) % 10 == 1 ? 2 : 0);
            // Only text and barcode objects whose style differs are changed; when none are, no
            // undo entry is made.
            List<LabelObject> targets = selectedObjects.FindAll(o => IsTextOrBarcode(o) && o.fontstyle != fontstyle);
            if (targets.Count == 0)
            {
                return;
            }
            MarkModified();
            foreach (LabelObject labelObject in targets)
            {
                labelObject.fontstyle = fontstyle;
            }
            designPanel.Invalidate();
        }

        private void SetObjectTextBlackBack(bool black)
        {
            List<LabelObject> targets = selectedObjects.FindAll(o => IsTextOrBarcode(o) && o.blackbackground != black);
            if (targets.Count == 0)
            {
                return;
            }
            MarkModified();
            foreach (LabelObject labelObject in targets)
            {
                labelObject.blackbackground = black;
            }
            designPanel.Invalidate();
        }

        // direction n is drawn turned by DirectionAngles[n] degrees clockwise (DrawBarcode, DrawImageObject).
        private static readonly int[] DirectionAngles = { 0, 270, 180, 90, 315, 225, 135, 45 };

        private static int TurnDirection(int direction, int degreesClockwise)
        {
            // Out-of-range directions count as 0; adding 360 keeps the sum positive. Example:
            // direction 4 (315) turned 270 gives 585 % 360 = 225, which is direction 5.
            int angle = (DirectionAngles[direction < 0 || direction > 7 ? 0 : direction] + degreesClockwise + 360) % 360;
            // Turns of 90 and 270 always land on another angle in the table, so IndexOf finds a
            // direction.
            return Array.IndexOf(DirectionAngles, angle);
        }

        private static bool IsLineOrRectangleObject(LabelObject labelObject)
        {
            return labelObject.objectclass == 1 || labelObject.objectclass == 2;
        }

        /// <summary>Turns the selected objects a quarter turn (clockwise when clockwise is true); lines and rectangles turn about their centre.</summary>
        private void RotateSelectedObjects(bool clockwise)
        {
            if (selectedObjects.Count == 0)
            {
                return;
            }
            MarkModified();
            foreach (LabelObject labelObject in selectedObjects)
            {
                if (IsLineOrRectangleObject(labelObject))
                {
                    // Lines and rectangles turn about the midpoint of their start and end points;
                    // other objects keep their position and turn only their direction.
                    float cx = (labelObject.startXposition + labelObject.endXposition) / 2;
                    float cy = (labelObject.startYposition + labelObject.endYposition) / 2;
                    // Example: a line from (0, 0) to (10, 0) has its centre at (5, 0) and turns
                    // clockwise to run from (5, -5) to (5, 5).
                    PointF start = TurnPoint(labelObject.startXposition - cx, labelObject.startYposition - cy, clockwise);
                    PointF end = TurnPoint(labelObject.endXposition - cx, labelObject.endYposition - cy, clockwise);
                    labelObject.startXposition = cx + start.X;
                    labelObject.startYposition = cy + start.Y;
                    labelObject.endXposition = cx + end.X;
                    labelObject.endYposition = cy + end.Y;
                    // lineclass 1 and 2 swap (3 - 1 = 2, 3 - 2 = 1) because a quarter turn changes
                    // a line's orientation; other values stay.
                    if (labelObject.lineclass == 1 || labelObject.lineclass == 2)
                    {
                        labelObject.lineclass = 3 - labelObject.lineclass;
                    }
                }
                else
                {
                    // Counter-clockwise is a 270 degree clockwise turn.
                    labelObject.direction = TurnDirection(labelObject.direction, clockwise ? 90 : 270);
                }
            }
        }

        // A quarter turn of a vector on the y-down label surface.
        private static PointF TurnPoint(float x, float y, bool clockwise)
        {
            // With y pointing down, (x, y) to (-y, x) is clockwise on screen: (1, 0), pointing
            // right, becomes (0, 1), pointing down.
            return clockwise ? new PointF(-y, x) : new PointF(y, -x);
        }

        private void SetObjectRotate_left()
        {
            RotateSelectedObjects(false);
        }

        private void SetObjectRotate_right()
        {
            RotateSelectedObjects(true);
        }

        /// <summary>
        /// Turns the whole label a quarter turn: width and height swap, every object moves with
        /// the label and turns with it.
        /// </summary>
        private void RotatePage(bool clockwise)
        {
            float oldWidth = labelWidth;
            float oldHeight = labelHeight;
            lock (syncLock)
            {
                foreach (LabelObject labelObject in labelObjects)
                {
                    // All three point pairs are turned for every object, so both positioned and
                    // start/end-based objects follow the page.
                    PointF p = TurnPagePoint(labelObject.Xposition, labelObject.Yposition, oldWidth, oldHeight, clockwise);
                    labelObject.Xposition = p.X;
                    labelObject.Yposition = p.Y;
                    PointF start = TurnPagePoint(labelObject.startXposition, labelObject.startYposition, oldWidth, oldHeight, clockwise);
                    PointF end = TurnPagePoint(labelObject.endXposition, labelObject.endYposition, oldWidth, oldHeight, clockwise);
                    labelObject.startXposition = start.X;
                    labelObject.startYposition = start.Y;
                    labelObject.endXposition = end.X;
                    labelObject.endYposition = end.Y;
                    if (IsLineOrRectangleObject(labelObject))
                    {
                        // As in RotateSelectedObjects, lineclass 1 and 2 swap and other values
                        // stay.
                        if (labelObject.lineclass == 1 || labelObject.lineclass == 2)
                        {
                            labelObject.lineclass = 3 - labelObject.lineclass;
                        }
                    }
                    else
                    {
                        // Non-line objects also turn their direction, so text and barcodes stay
                        // upright on the turned page.
                        labelObject.direction = TurnDirection(labelObject.direction, clockwise ? 90 : 270);
                    }
                }
            }
            // Width and height swap only after the loop, because TurnPagePoint needs the old size
            // for every object.
            labelWidth = oldHeight;
            labelHeight = oldWidth;
        }

        // (x, y) in a width x height label to its place in the turned height x width label.
        private static PointF TurnPagePoint(float x, float y, float width, float height, bool clockwise)
        {
            // Example: in a 100 x 50 label, (10, 5) turns clockwise to (45, 10) and
            // counter-clockwise to (5, 90) in the 50 x 100 label.
            return clockwise ? new PointF(height - y, x) : new PointF(y, width - x);
        }

        // A print job (isLocked) turns the page and back again; that is no change to the design.
        private void SetPageRotate_left()
        {
            if (!isLocked)
            {
                // When it runs, the undo copy is taken before the rotation.
                MarkModified();
            }
            RotatePage(false);
        }

        private void SetPageRotate_right()
        {
            if (!isLocked)
            {
                MarkModified();
            }
            RotatePage(true);
        }

        // Moves an object by dx, dy mm, as the drag code does.
        private static void ShiftObject(LabelObject labelObject, float dx, float dy)
        {
            // All three position pairs move, so the shift applies the same way to any kind of
            // object.
            labelObject.Xposition += dx;
            labelObject.Yposition += dy;
            labelObject.startXposition += dx;
            labelObject.startYposition += dy;
            labelObject.endXposition += dx;
            labelObject.endYposition += dy;
        }

        // Moves an object by pixels on the panel, converted to mm through the label's size on screen.
        private void ShiftObjectPixels(LabelObject labelObject, int dx, int dy)
        {
            // A zero-sized label on screen would make the conversion divide by zero, so nothing is
            // moved.
            if (labelBounds.Width == 0 || labelBounds.Height == 0)
            {
                return;
            }
            // Pixels are scaled by millimetres per pixel and rounded to 0.01 mm. Example: a 100 mm
            // label 400 px wide turns 10 px into 2.5 mm.
            ShiftObject(labelObject, (float)Math.Round((float)dx / labelBounds.Width * labelWidth, 2), (float)Math.Round((float)dy / labelBounds.Height * labelHeight, 2));
        }

        private Rectangle SelectionUnion()
        {
            // The caller must have at least one selected object; each box comes from GetBound,
            // whose values the callers handle as panel pixels.
            Rectangle union = selectedObjects[0].GetBound();
            foreach (LabelObject labelObject in selectedObjects)
            {
                union = Rectangle.Union(union, labelObject.GetBound());
            }
            return union;
        }

        /// <summary>
        /// Lines the selected objects up on the selection's box: mode 0 left, 1 centre, 2 right,
        /// 3 top, 4 middle, 5 bottom.
        /// </summary>
        private void AlignSelectedObjects(int mode)
        {
            if (selectedObjects.Count < 2)
            {
                return;
            }
            MarkModified();
            Rectangle union = SelectionUnion();
            foreach (LabelObject labelObject in selectedObjects)
            {
                // Only one axis moves per mode; the other shift stays 0.
                Rectangle b = labelObject.GetBound();
                int dx = 0, dy = 0;
                // Example, centre mode: a union at Left 100 and Width 200 has its centre at 200;
                // an object at Left 150 and Width 40 has 170, so dx is 30. Any mode above 4 aligns
                // to the bottom.
                if (mode == 0) dx = union.Left - b.Left;
                else if (mode == 1) dx = (union.Left + union.Width / 2) - (b.Left + b.Width / 2);
                else if (mode == 2) dx = union.Right - b.Right;
                else if (mode == 3) dy = union.Top - b.Top;
                else if (mode == 4) dy = (union.Top + union.Height / 2) - (b.Top + b.Height / 2);
                else dy = union.Bottom - b.Bottom;
                ShiftObjectPixels(labelObject, dx, dy);
            }
            designPanel.Invalidate();
        }

        /// <summary>Spaces the selected objects evenly between the outermost ones, across (horizontal) or down.</summary>
        private void DistributeSelectedObjects(bool horizontal)
        {
            if (selectedObjects.Count < 3)
            {
                return;
            }
            MarkModified();
            List<LabelObject> sorted = new List<LabelObject>(selectedObjects);
            // Objects are put in order of their left or top edge, so the outermost ones stay where
            // they are.
            sorted.Sort((a, b) => horizontal ? a.GetBound().Left.CompareTo(b.GetBound().Left) : a.GetBound().Top.CompareTo(b.GetBound().Top));
            Rectangle first = sorted[0].GetBound();
            Rectangle last = sorted[sorted.Count - 1].GetBound();
            int total = 0;
            foreach (LabelObject labelObject in sorted)
            {
                total += horizontal ? labelObject.GetBound().Width : labelObject.GetBound().Height;
            }
            // The gap is the span minus the objects' total size, shared between the Count - 1
            // spaces. Example: boxes at 0 (20 wide), 50 (10 wide) and 100 (30 wide) give (130 -
            // 60) / 2 = 35.
            float gap = ((horizontal ? last.Right - first.Left : last.Bottom - first.Top) - total) / (float)(sorted.Count - 1);
            // Each object is placed at next. In the example the first stays at 0, the second moves
            // from 50 to 55, and the third stays at 100.
            float next = horizontal ? first.Left : first.Top;
            foreach (LabelObject labelObject in sorted)
            {
                Rectangle b = labelObject.GetBound();
                // The target is kept as a float and each shift rounded alone, so rounding errors
                // do not add up along the row.
                int delta = (int)Math.Round(next - (horizontal ? b.Left : b.Top));
                ShiftObjectPixels(labelObject, horizontal ? delta : 0, horizontal ? 0 : delta);
                next += (horizontal ? b.Width : b.Height) + gap;
            }
            designPanel.Invalidate();
        }

        /// <summary>Centres the selection on the label, across (horizontal) or down.</summary>
        private void CenterSelectionOnLabel(bool horizontal)
        {
            if (selectedObjects.Count == 0)
            {
                return;
            }
            MarkModified();
            Rectangle union = SelectionUnion();
            // Both centres are in panel pixels. Example: a label centre at 400 and a selection
            // centre at 350 give a shift of 50 px.
            int dx = horizontal ? (labelBounds.Left + labelBounds.Width / 2) - (union.Left + union.Width / 2) : 0;
            int dy = horizontal ? 0 : (labelBounds.Top + labelBounds.Height / 2) - (union.Top + union.Height / 2);
            foreach (LabelObject labelObject in selectedObjects)
            {
                ShiftObjectPixels(labelObject, dx, dy);
            }
            designPanel.Invalidate();
        }

        private void SetObjectAlignLeft() { AlignSelectedObjects(0); }
        private void SetObjectAlignHMid() { AlignSelectedObjects(1); }
        private void SetObjectAlignRight() { AlignSelectedObjects(2); }
        private void SetObjectAlignTop() { AlignSelectedObjects(3); }
        private void SetObjectAlignVMid() { AlignSelectedObjects(4); }
        private void SetObjectAlignBottom() { AlignSelectedObjects(5); }
        private void SetObjectAlignH() { DistributeSelectedObjects(true); }
        private void SetObjectAlignV() { DistributeSelectedObjects(false); }
        private void SetObjectAlignPHMid() { CenterSelectionOnLabel(true); }
        private void SetObjectAlignPVMid() { CenterSelectionOnLabel(false); }
        #endregion

        #region Picture effects
        private static int Grey(Color c)
        {
            // The BT.601 luma weights in thousandths, giving 0 to 255. Example: pure red (255, 0,
            // 0) gives 76.
            return (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
        }

        /// <summary>Black and white at threshold bw: darker pixels black, the rest white (or clear when transparent).</summary>
        private Bitmap Change_BW_Image(Bitmap bmp, int bw, bool transparent, float dpi, Color foreColor)
        {
            return Threshold(bmp, bw, transparent, dpi, Color.Black);
        }

        /// <summary>As Change_BW_Image, with the dark pixels in foreColor.</summary>
        private Bitmap Change_BW_Image_Color(Bitmap bmp, int bw, bool transparent, float dpi, Color foreColor)
        {
            // An empty colour falls back to black.
            return Threshold(bmp, bw, transparent, dpi, foreColor.IsEmpty ? Color.Black : foreColor);
        }

        private static Bitmap Threshold(Bitmap bmp, int bw, bool transparent, float dpi, Color dark)
        {
            // Always a new 32-bit ARGB bitmap at the given dpi; the source bitmap is not changed.
            Bitmap result = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
            result.SetResolution(dpi, dpi);
            Color light = transparent ? Color.Transparent : Color.White;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    // Fully transparent source pixels always count as light. Example: with bw 128,
                    // luma 100 becomes the dark colour and 200 the light one.
                    result.SetPixel(x, y, c.A > 0 && Grey(c) < bw ? dark : light);
                }
            }
            return result;
        }

        private Bitmap Change_Grey_Image(Bitmap bmp, bool transparent)
        {
            // Keeps the source's resolution, not a given dpi as the other effects do.
            Bitmap result = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
            result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    int grey = Grey(bmp.GetPixel(x, y));
                    // Near-white pixels (luma 250 or more) become clear only when transparent is
                    // set; every other pixel is written fully opaque grey.
                    result.SetPixel(x, y, transparent && grey >= 250 ? Color.Transparent : Color.FromArgb(grey, grey, grey));
                }
            }
            return result;
        }

        /// <summary>Pixels whose red, green and blue are all at least threshold become clear.</summary>
        private Bitmap SetTransparentBackground(Bitmap bmp, float dpi, int threshold)
        {
            // Always a new ARGB bitmap at the given dpi; the source bitmap is not changed.
            Bitmap result = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
            result.SetResolution(dpi, dpi);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    // All three channels must reach the threshold. Example: with 240, (245, 250,
                    // 241) becomes clear and (239, 255, 255) is kept.
                    result.SetPixel(x, y, c.R >= threshold && c.G >= threshold && c.B >= threshold ? Color.Transparent : c);
                }
            }
            return result;
        }
        #endregion
    }

    /// <summary>The halftone picture effects (imagekind 3 to 7 in DrawImageObject): black dots on white.</summary>
    internal static class HalftoneClass
    {
        // Clustered dot, 4 x 4.
        private static readonly int[,] Cluster4 = { { 12, 5, 6, 13 }, { 4, 0, 1, 7 }, { 11, 3, 2, 8 }, { 15, 10, 9, 14 } };
        // Clustered dot, 8 x 8 (coarser screen).
        private static readonly int[,] Cluster8 = {
            { 24, 10, 12, 26, 35, 47, 49, 37 }, { 8, 0, 2, 14, 45, 59, 61, 51 }, { 22, 6, 4, 16, 43, 57, 63, 53 }, { 30, 20, 18, 28, 33, 41, 55, 39 },
            { 34, 46, 48, 36, 25, 11, 13, 27 }, { 44, 58, 60, 50, 9, 1, 3, 15 }, { 42, 56, 62, 52, 23, 7, 5, 17 }, { 32, 40, 54, 38, 31, 21, 19, 29 } };
        // Line screen, 4 x 4 (diagonal lines).
        private static readonly int[,] Lines4 = { { 0, 4, 8, 12 }, { 4, 8, 12, 0 }, { 8, 12, 0, 4 }, { 12, 0, 4, 8 } };
        // Bayer ordered dither, 4 x 4.
        private static readonly int[,] Bayer4 = { { 0, 8, 2, 10 }, { 12, 4, 14, 6 }, { 3, 11, 1, 9 }, { 15, 7, 13, 5 } };

        /// <summary>
        /// Same luma as LabelForm.Grey, 0 to 255.
        /// </summary>
        private static int Grey(Color c)
        {
            return (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
        }

        /// <summary>
        /// Ordered dithering: each pixel is tested against the cell of the matrix tiled over the
        /// image, so levels must be the number of cells (16 for 4 x 4, 64 for 8 x 8).
        /// </summary>
        private static Bitmap Ordered(Bitmap bmp, int[,] matrix, int levels)
        {
            // The matrix is square; its side sets the tile size.
            int n = matrix.GetLength(0);
            Bitmap result = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
            result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    // Cell value m gives the threshold (2m + 1) * 255 / (2 * levels). Example:
                    // with 16 levels, 0 gives 7 and 15 gives 247.
                    int threshold = (matrix[y % n, x % n] * 2 + 1) * 255 / (2 * levels);
                    // A pixel goes black when its luma is below the cell threshold, so darker
                    // areas fill more cells of each tile. Alpha is ignored and the result is
                    // opaque.
                    result.SetPixel(x, y, Grey(bmp.GetPixel(x, y)) < threshold ? Color.Black : Color.White);
                }
            }
            return result;
        }

        public static Bitmap GetHalftoneImage(Bitmap bmp)
        {
            // Each 4 x 4 cell has its own threshold from 7 to 247.
            return Ordered(bmp, Cluster4, 16);
        }

        public static Bitmap GetHalftoneImage2(Bitmap bmp)
        {
            // The 8 x 8 matrix with 64 levels gives finer grey steps over a larger tile.
            return Ordered(bmp, Cluster8, 64);
        }

        public static Bitmap GetHalftoneImage3(Bitmap bmp)
        {
            return Ordered(bmp, Lines4, 16);
        }

        public static Bitmap GetHalftoneImageBayer(Bitmap bmp)
        {
            return Ordered(bmp, Bayer4, 16);
        }

        /// <summary>Floyd-Steinberg error diffusion.</summary>
        public static Bitmap GetHalftoneImageFloyd(Bitmap bmp)
        {
            // Error diffusion runs in raster order, left to right and top to bottom, and only
            // passes error to pixels not yet visited.
            int w = bmp.Width, h = bmp.Height;
            // Luma is kept in a float buffer because diffused error can push values outside 0 to
            // 255.
            float[,] grey = new float[h, w];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    grey[y, x] = Grey(bmp.GetPixel(x, y));
                }
            }
            Bitmap result = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            result.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    float old = grey[y, x];
                    // Each pixel snaps to black below 128, otherwise white, and the difference is
                    // carried on. Example: luma 100 gives black and an error of 100.
                    float value = old < 128 ? 0 : 255;
                    float error = old - value;
                    result.SetPixel(x, y, value == 0 ? Color.Black : Color.White);
                    // The right neighbour takes 7/16 of the error; in the example that adds 43.75.
                    if (x + 1 < w) grey[y, x + 1] += error * 7 / 16;
                    if (y + 1 < h)
                    {
                        // The row below takes 3/16, 5/16 and 1/16, with the bound checks leaving
                        // out neighbours past the image edges.
                        if (x > 0) grey[y + 1, x - 1] += error * 3 / 16;
                        grey[y + 1, x] += error * 5 / 16;
                        if (x + 1 < w) grey[y + 1, x + 1] += error * 1 / 16;
                    }
                }
            }
            return result;
        }
    }
}
