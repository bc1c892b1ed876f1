/*
 * Handles the label designer's mouse input and turns the variable data of label objects into drawn
 * text. A mouse-down on an object pushes an undo snapshot and opens the property dialog that
 * matches the object's name. The snapshot is kept if the dialog returns Yes and popped otherwise;
 * a click on empty space opens the label setup instead. The wheel either zooms or scrolls and
 * repositions the design panel. Variable resolution joins the data of the variables whose ids are
 * listed in a text, fixing lengths and evaluating marked expressions as JavaScript. The drawing
 * helpers render text plainly, with per-character spacing, as an outlined path or as an enlarged
 * dot pattern, using fonts built by CreateFont.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MSScriptControl;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
#pragma warning disable 0618
namespace LannoVel
{
    /// <summary>
    ///  基本标签窗体类
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Opens the editor for the object under the pointer. Nothing happens while the label is
        /// locked or when filepermissions is 1. The undo snapshot is pushed before the dialog
        /// opens. A Yes result keeps it and clears the redo history, and any other result pops it
        /// again. The type is picked by substring search of ObjectName in a fixed order, and the
        /// first matching word wins. For example, a name containing both "Rectangle" and "Line"
        /// takes the rectangle branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleLabelMouseDown(object sender, MouseEventArgs e)
        {
            if (this.isLocked)
            {
                return;
            }
            if (this.filepermissions == 1)
            {
                return;
            }
            // The previous selection is dropped on every click that gets past the lock and
            // permission checks, whether or not an object is hit.
            this.selectedObjects.Clear();
            LabelObject labelObject = this.FindObjectNear(this.labelObjects, e.X, e.Y);
            if (labelObject != null)
            {
                this.PushUndoState();
                string objectName = labelObject.ObjectName;
                if (objectName.IndexOf("Barcode") != -1)
                {

                    BarcodePropertyForm barcodeForm = new BarcodePropertyForm();

                    barcodeForm.PrinterDpi = this.printerInfo.printerdpi;

                    barcodeForm.BarcodeNewSet = false;
                    barcodeForm.LabelObjectList = this.labelObjects;
                    barcodeForm.BarcodeObject = labelObject;
                    barcodeForm.LabelDatabase = this.dataTable;
                    barcodeForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                    barcodeForm.RFIDEncodertype = this.rfidEncoderType;

                    barcodeForm.ShowDialog();

                    // A Yes result keeps the snapshot and invalidates redo. Any other result
                    // removes the snapshot, so a cancelled dialog leaves no undo step.
                    if (barcodeForm.DialogResult == DialogResult.Yes)
                        this.redoStack.Clear();
                    else this.undoStack.Pop();
                }
                else if (objectName.IndexOf("Text") != -1)
                {
                    #region ***         加载文本属性窗体***
                    TextPropertyForm textForm = new TextPropertyForm();
                    textForm.TextNewSet = false;
                    textForm.LabelObjectList = this.labelObjects;
                    textForm.TextObject = labelObject;
                    textForm.LabelDatabase = this.dataTable;
                    textForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                    textForm.RFIDEncodertype = this.rfidEncoderType;
                    textForm.ShowDialog();

                    if (textForm.DialogResult == DialogResult.Yes)
                        this.redoStack.Clear();
                    else this.undoStack.Pop();
                    #endregion
                }
                else if (objectName.IndexOf("Rectangle") != -1)
                {
                    #region***          单个线框属性设置***
                    LinePropertyForm rectangleForm = new LinePropertyForm();
                    rectangleForm.LabelObjectList = this.labelObjects;
                    rectangleForm.LineRectObject = labelObject;
                    rectangleForm.ShowDialog();
                    if (rectangleForm.DialogResult == DialogResult.Yes)
                    {
                        this.redoStack.Clear();
                        // The selection index is reset after an accepted edit.
                        this.selectedIndex = 0;
                    }
                    else this.undoStack.Pop();
                    #endregion
                }
                else if (objectName.IndexOf("Line") != -1)
                {
                    #region***          单个横线模板属性设置***
                    LinePropertyForm lineForm = new LinePropertyForm();
                    lineForm.LabelObjectList = this.labelObjects;
                    lineForm.LineRectObject = labelObject;
                    lineForm.ShowDialog();
                    if (lineForm.DialogResult == DialogResult.Yes)
                    {
                        this.redoStack.Clear();
                        this.selectedIndex = 0;
                        // After Yes, colour, width, style, fill, class and corner radius are
                        // copied from the dialog's LineRectObject back onto the drawn object.
                        labelObject.ForeColor = lineForm.LineRectObject.lineColor;
                        // Width is lineWidth × UnitScale / 25.4 × zoomFactor, rounded to nearest
                        // by adding 0.5 before truncating. For example, if lineWidth × UnitScale
                        // is 63.5 at zoom 1, that gives 2.5, plus 0.5 is 3.
                        labelObject.LineWidth = (int)(lineForm.LineRectObject.lineWidth * this.UnitScale / 25.4f * this.zoomFactor + 0.5f);
                        // Codes 0–4 map to Solid, Dash, DashDot, DashDotDot and Dot; any other
                        // code leaves LineStyle as it was.
                        if (lineForm.LineRectObject.lineDashStyle == 0)
                        {
                            labelObject.LineStyle = DashStyle.Solid;
                        }
                        else if (lineForm.LineRectObject.lineDashStyle == 1)
                        {
                            labelObject.LineStyle = DashStyle.Dash;
                        }
                        else if (lineForm.LineRectObject.lineDashStyle == 2)
                        {
                            labelObject.LineStyle = DashStyle.DashDot;
                        }
                        else if (lineForm.LineRectObject.lineDashStyle == 3)
                        {
                            labelObject.LineStyle = DashStyle.DashDotDot;
                        }
                        else if (lineForm.LineRectObject.lineDashStyle == 4)
                        {
                            labelObject.LineStyle = DashStyle.Dot;
                        }
                        labelObject.fillRectangle = lineForm.LineRectObject.fillRectangle;
                        labelObject.rectangleclass = lineForm.LineRectObject.rectangleclass;
                        // The corner radius uses the same scaling and round-to-nearest as the
                        // width.
                        labelObject.CornerRadius = (int)(lineForm.LineRectObject.cornerRadius * this.UnitScale / 25.4f * this.zoomFactor + 0.5f);
                    }
                    else this.undoStack.Pop();
                    #endregion
                }
                else if (objectName.IndexOf("Image") != -1)
                {
                    #region ***          加载图像属性窗体***
                    ImagePropertyForm imageForm = new ImagePropertyForm();
                    imageForm.LabelObjectList = this.labelObjects;
                    imageForm.ImageObject = labelObject;
                    imageForm.LabelDatabase = this.dataTable;
                    imageForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;

                    // The image dialog also receives the printer resolution and the label's width
                    // and height.
                    imageForm.PrinterDpi = this.printerInfo.printerdpi;
                    imageForm.LabelWidth = this.labelWidth;
                    imageForm.LabelHeight = this.labelHeight;

                    // Unlike the other dialogs, this one is shown with the form as its owner.
                    imageForm.ShowDialog(this);
                    if (imageForm.DialogResult == DialogResult.Yes)
                        this.redoStack.Clear();
                    else this.undoStack.Pop();
                    #endregion
                }
                else if (objectName.IndexOf("RFID") != -1)
                {
                    #region ***          RFID属性窗体***
                    // EditRfidObject's boolean result drives the same keep-or-pop undo handling as
                    // the dialog results above.
                    if (EditRfidObject(labelObject, false))
                    {
                        this.redoStack.Clear();
                    }
                    else this.undoStack.Pop();
                    #endregion
                }
                // The panel is repainted so accepted or rolled-back changes show, and the return
                // skips the label setup below.
                this.designPanel.Invalidate();
                return;
            }
            // A click with no object near the pointer opens the label-wide setup instead.
            this.LabelSetup(false);
        }
        /// <summary>
        /// With exactly Ctrl or exactly Shift held, the wheel zooms one step in or out. Otherwise
        /// it moves the vertical bar by 20 per event, clamped to 0..Maximum, and shifts the design
        /// panel to match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseWheel(object sender, MouseEventArgs e)
        {
            // The equality tests match only when that one modifier is held alone; Ctrl+Shift
            // together falls through to scrolling.
            if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)  //按下Ctrl+鼠标滚轮进行缩放操作
            {
                // A positive Delta zooms in; zero or a negative Delta zooms out.
                if (e.Delta > 0)
                {
                    this.SetLabelsize(1);
                }
                else
                {
                    this.SetLabelsize(-1);
                }
            }
            else
            {
                // A negative Delta scrolls down by raising Value.
                if (e.Delta < 0)
                {
                    int step = 20;
                    int newValue = this.verticalScrollBar.Value + step;
                    if (newValue > this.verticalScrollBar.Maximum)
                    {
                        this.verticalScrollBar.Value = this.verticalScrollBar.Maximum;
                    }
                    else
                    {
                        this.verticalScrollBar.Value = newValue;
                    }
                }
                else
                {
                    int step = 20;
                    int newValue = this.verticalScrollBar.Value - step;
                    // Clamping is needed because setting a ScrollBar Value below its range throws.
                    if (newValue < 0)
                    {
                        this.verticalScrollBar.Value = 0;
                    }
                    else
                    {
                        this.verticalScrollBar.Value = newValue;
                    }
                }
                // The bar's midpoint is the neutral position. With Maximum 200 and Value 100 the
                // offset is 0 and the panel sits centred in designPanel2. A Value of 120 gives −20
                // and moves the panel 20 pixels up.
                int offset = this.verticalScrollBar.Maximum / 2 - this.verticalScrollBar.Value;
                this.designPanel.Top = -(this.designPanel.Height - this.designPanel2.Height) / 2 + offset;
                // Invalidate(false) repaints this form without also invalidating its child
                // controls.
                base.Invalidate(false);
            }
        }
        /// <summary>
        /// Gives keyboard focus to the design panel when the attached event fires.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FocusDesignPanel(object sender, EventArgs e)
        {
            this.designPanel.Focus();
        }
        /// <summary>
        /// Builds the string shown for an object from its variables. text is a sequence of variable
        /// ids separated by CommonClass.KeyID; each id's data is looked up and appended. Ids with
        /// no matching variable are skipped, and a token that is not an integer makes int.Parse
        /// throw. containsRfid reports whether any resolved variable has the RFID type. When
        /// convertControlChars is true, the joined result goes through fromASCIIcontrolcharacters
        /// once at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolveVariableText(List<LabelObject> objects, string text, List<CommonClass.Variable> variables, out
        bool containsRfid, bool convertControlChars)
        {
            string result = "";
            containsRfid = false;
            // Empty entries are removed, so an empty text or one holding only separators yields an
            // empty result.
            string[] ids = text.Split(new string[] { CommonClass.KeyID }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < ids.Length; index++)
            {
                int thisVariableID = int.Parse(ids[index]);
                int variableIndex = variables.FindIndex(delegate (CommonClass.Variable varia)
                {
                    return varia.id == thisVariableID;
                });
                if (variableIndex > -1)
                {
                    string data = variables[variableIndex].data;
                    int fixedlength = variables[variableIndex].fixedlength;
                    // A positive fixedlength forces the width. Longer data keeps its rightmost
                    // characters ("12345" with length 3 becomes "345"), and shorter data is
                    // left-padded with zeros ("7" becomes "007"). Zero or a negative length leaves
                    // the data unchanged.
                    if (fixedlength > 0)
                    {
                        if (data.Length > fixedlength)
                        {
                            data = data.Substring(data.Length - fixedlength, fixedlength);
                        }
                        else if (data.Length < fixedlength)
                        {
                            int padCount = fixedlength - data.Length;
                            for (int i = 0; i < padCount; i++)
                            {
                                data = "0" + data;
                            }
                        }
                    }
                    // Evaluation starts only when both markers occur somewhere in data. Splitting
                    // on them discards the markers and evaluates every piece, including literal
                    // text outside them.
                    if (data.IndexOf("(<") != -1 && data.IndexOf(">)") != -1)
                    {
                        string evaluated = string.Empty;
                        foreach (string part in data.Split(new string[] { "(<", ">)" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Before evaluation, each shared variable name from every object's
                            // variables, in list order, is replaced by that variable's data. Later
                            // replacements also act on text inserted by earlier ones.
                            string expression = part;
                            try
                            {
                                foreach (LabelObject obj in objects)
                                {
                                    foreach (CommonClass.Variable variable in obj.Variables)
                                    {
                                        if (variable.sharename.Length > 0)
                                        {
                                            expression = expression.Replace(variable.sharename, variable.data);
                                        }
                                    }
                                }
                                // A new JavaScript ScriptControl is built for every piece, so no
                                // script state carries from one piece to the next.
                                ScriptControl script = new ScriptControl();
                                script.Language = "JavaScript";
                                script.UseSafeSubset = true;
                                object value = script.Eval(expression);
                                evaluated += value.ToString();
                            }
                            catch
                            {
                                // If evaluation throws, the piece is kept as text after name
                                // substitution. For example, "Lot(<2*3>)" splits into "Lot" and
                                // "2*3", and if "Lot" fails to evaluate the result is "Lot6".
                                evaluated += expression;
                            }
                        }
                        data = evaluated;
                    }
                    // The flag is only ever set to true inside the loop, so one RFID variable
                    // anywhere among the ids makes it true.
                    if (variables[variableIndex].type == (int)CommonClass.VariableType.RFID)
                    {
                        containsRfid = true;
                    }

                    result += data;
                }
            }
            return convertControlChars ? CommonClass.fromASCIIcontrolcharacters(result, false) : result;
        }
        /// <summary>
        /// Resolves text the same way as ResolveVariableText: id lookup, fixed length,
        /// marked-expression evaluation and optional control-character conversion. It does not
        /// report RFID variables. The two bodies repeat the same steps, so a change to one needs
        /// the same change in the other to keep their outputs equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ResolveVariableValues(List<LabelObject> objects, string text, List<CommonClass.Variable> variables, bool convertControlChars)
        {
            string result = "";
            string[] ids = text.Split(new string[] { CommonClass.KeyID }, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < ids.Length; index++)
            {
                int thisVariableID = int.Parse(ids[index]);
                int variableIndex = variables.FindIndex(delegate (CommonClass.Variable varia)
                {
                    return varia.id == thisVariableID;
                });
                if (variableIndex > -1)
                {
                    string data = variables[variableIndex].data;
                    int fixedlength = variables[variableIndex].fixedlength;
                    if (fixedlength > 0)
                    {
                        if (data.Length > fixedlength)
                        {
                            data = data.Substring(data.Length - fixedlength, fixedlength);
                        }
                        else if (data.Length < fixedlength)
                        {
                            int padCount = fixedlength - data.Length;
                            for (int i = 0; i < padCount; i++)
                            {
                                data = "0" + data;
                            }
                        }
                    }
                    if (data.IndexOf("(<") != -1 && data.IndexOf(">)") != -1)
                    {
                        string evaluated = string.Empty;
                        foreach (string part in data.Split(new string[] { "(<", ">)" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string expression = part;
                            try
                            {
                                foreach (LabelObject obj in objects)
                                {
                                    foreach (CommonClass.Variable variable in obj.Variables)
                                    {
                                        if (variable.sharename.Length > 0)
                                        {
                                            expression = expression.Replace(variable.sharename, variable.data);
                                        }
                                    }
                                }
                                ScriptControl script = new ScriptControl();
                                script.Language = "JavaScript";
                                script.UseSafeSubset = true;
                                object value = script.Eval(expression);
                                evaluated += value.ToString();
                            }
                            catch
                            {
                                evaluated += expression;
                            }
                        }
                        data = evaluated;
                    }
                    result += data;
                }
            }
            return convertControlChars ? CommonClass.fromASCIIcontrolcharacters(result, false) : result;
        }
        /// <summary>
        /// Draws text as a filled glyph path with an outline on top. Pen width converts lineWidth
        /// from printer dots to the target's pixels and applies scale. For example, lineWidth 2 at
        /// scale 1 on a 96 dpi surface with a 192 dpi printer gives 1 pixel. The fill is painted
        /// before the outline so the stroke stays visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawOutlinedCharacter(Graphics graphics, float scale, string text, Font font, Color lineColor, Color fillColor, int lineWidth, int lineStyle, PointF location)
        {
            GraphicsPath path = new GraphicsPath();
            Pen pen = new Pen(lineColor);
            pen.Width = scale * lineWidth * graphics.DpiX / this.printerInfo.printerdpi;
            // Style codes 0–4 match those used for lines; any other value keeps the pen's default
            // solid style.
            if (lineStyle == 0)
            {
                pen.DashStyle = DashStyle.Solid;
            }
            else if (lineStyle == 1)
            {
                pen.DashStyle = DashStyle.Dash;
            }
            else if (lineStyle == 2)
            {
                pen.DashStyle = DashStyle.DashDot;
            }
            else if (lineStyle == 3)
            {
                pen.DashStyle = DashStyle.DashDotDot;
            }
            else if (lineStyle == 4)
            {
                pen.DashStyle = DashStyle.Dot;
            }
            // AddString takes the em size in drawing units, so points are converted to pixels at
            // the target's horizontal dpi. For example, 12 pt at 96 dpi gives 12 × 96 / 72 = 16.
            float emSize = graphics.DpiX * font.SizeInPoints / 72;
            path.AddString(text, font.FontFamily, (int)font.Style, emSize, location, new StringFormat());
            graphics.FillPath(new SolidBrush(fillColor), path);
            graphics.DrawPath(pen, path);
            path.Dispose();
            pen.Dispose();
        }
        /// <summary>
        /// Draws text in one call when spacing is 0, and otherwise one character at a time. The gap
        /// makes the total span equal the whole string's measured width plus spacing per interval.
        /// This absorbs the difference between measuring the string whole and measuring each
        /// character alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawSpacedString(Graphics graphics, string text, Font font, PointF location, Color color, float spacing)
        {
            PointF position = location;
            if (spacing == 0f)
            {
                Brush brush = new SolidBrush(color);
                graphics.DrawString(text, font, brush, position, this.textFormat);
            }
            else
            {
                SizeF size = graphics.MeasureString(text, font, 0, this.textFormat);
                // For example, a whole string 100 wide with spacing 5 and 4 characters gives a
                // target span of 100 + 5 × 3 = 115.
                float totalWidth = size.Width + spacing * (text.Length - 1);
                float charsWidth = 0f;
                char[] chars = text.ToCharArray();
                foreach (char character in chars)
                {
                    SizeF charSize = graphics.MeasureString(character.ToString(), font, 0, this.textFormat);
                    charsWidth += charSize.Width;
                }
                // Continuing the example, if the four single-character widths sum to 112, gap =
                // (115 − 112) / 3 = 1, so each character advances by its own width plus 1. The gap
                // can come out negative.
                float gap = (totalWidth - charsWidth) / (text.Length - 1);
                foreach (char character in chars)
                {
                    float charWidth = 0f;
                    charWidth = graphics.MeasureString(character.ToString(), font, 0, this.textFormat).Width;
                    Brush brush = new SolidBrush(color);
                    graphics.DrawString(character.ToString(), font, brush, position, this.textFormat);
                    // The next character starts after this one's measured width plus the shared
                    // gap.
                    position.X += charWidth + gap;
                }
            }
        }
        /// <summary>
        /// Works like DrawSpacedString, with the same spacing arithmetic. When the object has
        /// textoutline set, each run (the whole string or each character) goes through
        /// DrawOutlinedCharacter, with color as the fill and the object's outline width and style.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawTextObject(LabelObject labelObject, float scale, Graphics graphics, string text, Font font, PointF location,
        Color color, float spacing)
        {
            PointF position = location;
            if (spacing == 0f)
            {
                if (labelObject.textoutline)
                {
                    Color outlineColor = labelObject.textoutline_lineColor;
                    // Above 179 dpi at scale 1, any outline colour other than white is replaced by
                    // black; white outlines and scaled drawing keep the chosen colour.
                    if (graphics.DpiX > 179f && scale == 1f && outlineColor != Color.White)
                    {
                        outlineColor = Color.Black;
                    }
                    this.DrawOutlinedCharacter(graphics, scale, text, font, outlineColor, color, labelObject.textoutline_lineWidth, labelObject.textoutline_lineStyle, position);
                }
                else
                {
                    Brush brush = new SolidBrush(color);
                    graphics.DrawString(text, font, brush, position, this.textFormat);
                }
            }
            else
            {
                SizeF size = graphics.MeasureString(text, font, 0, this.textFormat);
                float totalWidth = size.Width + spacing * (text.Length - 1);
                float charsWidth = 0f;
                char[] chars = text.ToCharArray();
                foreach (char character in chars)
                {
                    SizeF charSize = graphics.MeasureString(character.ToString(), font, 0, this.textFormat);
                    charsWidth += charSize.Width;
                }
                // The gap follows the same rule as DrawSpacedString: the whole-string width plus
                // spacing × (length − 1), shared out over the intervals.
                float gap = (totalWidth - charsWidth) / (text.Length - 1);
                foreach (char character in chars)
                {
                    float charWidth = 0f;
                    charWidth = graphics.MeasureString(character.ToString(), font, 0, this.textFormat).Width;
                    if (labelObject.textoutline)
                    {
                        Color outlineColor = labelObject.textoutline_lineColor;
                        if (graphics.DpiX > 179f && scale == 1f && outlineColor != Color.White)
                        {
                            outlineColor = Color.Black;
                        }
                        this.DrawOutlinedCharacter(graphics, scale, character.ToString(), font, outlineColor, color, labelObject.textoutline_lineWidth,
                        labelObject.textoutline_lineStyle, position);
                    }
                    else
                    {
                        Brush brush = new SolidBrush(color);
                        graphics.DrawString(character.ToString(), font, brush, position, this.textFormat);
                    }
                    position.X += charWidth + gap;
                }
            }
        }
        /// <summary>
        /// Draws one character as an enlarged dot pattern. It finds a small font size at which the
        /// character is at least 12 pixels wide, or 24 for a CJK ideograph, and renders it on a
        /// white bitmap. Each dark pixel of that sample is then painted as a block on a bitmap the
        /// size of the character in the real font. White is made transparent before the result is
        /// drawn at location.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawStippledCharacter(Graphics graphics, char character, Font font, Brush brush, PointF location)
        {
            string text = character.ToString();
            int targetSize = 12;
            // The pattern matches a single character in U+4E00–U+9FA5, the main CJK unified
            // ideograph block.
            const string chinesePattern = @"^[\u4e00-\u9fa5]$";
            if (Regex.IsMatch(text, chinesePattern))  //中文字符为24点
            {
                targetSize = 24;
            }
            float fontSize = 1;
            Font sampleFont = new Font(font.Name, fontSize, font.Style);
            SizeF sampleSize;
            // The size climbs from 1 in steps of 0.1 until the measured width reaches the target.
            // For example, with a target of 12 the loop stops at the first size measuring 12 or
            // more.
            while (true)
            {
                sampleSize = graphics.MeasureString(text, sampleFont, 0, this.textFormat);
                if (!(targetSize > sampleSize.Width))
                    break;
                fontSize += .1f;
                sampleFont = new Font(font.Name, fontSize, font.Style);
            }
            Bitmap sampleBitmap = new Bitmap((int)(sampleSize.Width + .5f), (int)(sampleSize.Height + .5f), PixelFormat.Format32bppArgb);
            sampleBitmap.SetResolution(graphics.DpiX, graphics.DpiY);
            Graphics sampleGraphics = Graphics.FromImage(sampleBitmap);
            sampleGraphics.Clear(Color.White);
            // A pixel page unit makes drawing coordinates match bitmap pixels.
            sampleGraphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            sampleGraphics.DrawString(text, sampleFont, brush, new PointF(0, 0), this.textFormat);
            sampleGraphics.Dispose();
            SizeF size = graphics.MeasureString(text, font, 0, this.textFormat);
            Bitmap bitmap = new Bitmap((int)(size.Width + .5f), (int)(size.Height + .5f), PixelFormat.Format32bppArgb);
            bitmap.SetResolution(graphics.DpiX, graphics.DpiY);
            // This is the block size per sample pixel. For example, a 48-pixel-wide real glyph
            // over a 12-pixel sample gives scaleX 4, so each dark sample pixel becomes a block 4
            // wide.
            float scaleX = bitmap.Width / sampleSize.Width;
            float scaleY = bitmap.Height / sampleSize.Height;
            Graphics bitmapGraphics = Graphics.FromImage(bitmap);
            bitmapGraphics.Clear(Color.White);
            bitmapGraphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            BitmapData data = sampleBitmap.LockBits(new Rectangle(0, 0, sampleBitmap.Width, sampleBitmap.Height), ImageLockMode.ReadOnly, sampleBitmap.PixelFormat);
            unsafe
            {
                // In Format32bppArgb each pixel's bytes run blue, green, red, alpha, so pointer[2]
                // is red and pointer[0] is blue.
                byte* pointer = (byte*)data.Scan0.ToPointer();
                for (int y = 0; y < data.Height; y++)
                {
                    for (int x = 0; x < data.Width; x++)
                    {
                        // The weights 38 + 75 + 15 sum to 128 and the shift divides by 128, giving
                        // a 0–255 brightness. Addition binds tighter than >>, so the whole sum is
                        // shifted: white gives 255 and black gives 0.
                        int gray = pointer[2] * 38 + pointer[1] * 75 + pointer[0] * 15 >> 7;
                        if (gray < 200)  //比200更加亮的为背景色，其它点打印为前景色
                        {
                            bitmapGraphics.FillRectangle(brush, x * scaleX, y * scaleY, scaleX, scaleY);
                        }
                        pointer += 4;
                    }
                    // Skips any padding between the Width × 4 pixel bytes and the row stride.
                    pointer += data.Stride - data.Width * 4;
                }
            }
            sampleBitmap.UnlockBits(data);
            bitmapGraphics.Dispose();
            // The enlarged bitmap's white background becomes transparent, so only the blocks cover
            // what lies beneath.
            bitmap.MakeTransparent(Color.White);
            bitmap.SetResolution(graphics.DpiX, graphics.DpiY);
            graphics.DrawImage(bitmap, location);
        }
        /// <summary>
        /// Builds a font at size × fontDpiScale. A name ending in ".ttf" has every ".ttf" removed
        /// and is compared, case-sensitively, with the first family name of each private font
        /// collection. The first match is used, and null is returned if none matches. Any other
        /// name goes straight to the Font constructor as a family name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Font CreateFont(string fontName, float size, FontStyle style)
        {
            Font font = null;
            size *= this.fontDpiScale;
            if (fontName.EndsWith(".ttf"))
            {
                foreach (System.Drawing.Text.PrivateFontCollection collection in CommonClass.myfontlist)
                {
                    if (string.Compare(collection.Families[0].Name, fontName.Replace(".ttf", "")) == 0)
                    {
                        font = new System.Drawing.Font(collection.Families[0], size, style);
                        break;
                    }
                }
            }
            else
            {
                font = new System.Drawing.Font(fontName, size, style);
            }
            return font;
        }
    }
}
