/*
 * Paints the label preview canvas on each Paint event. It fills the label background in its chosen
 * shape, then, under syncLock, refreshes the text of each object's date/time and database
 * variables and flags counter or OCX variables. It draws every label object by the prefix of its
 * name and stores each object's on-screen bounds or points back on the object, so later
 * hit-testing and selection work in the current zoom. It then draws selection frames or the drag
 * preview, and sets the font, align, rotate, cut/copy and paste toolbar states to match the
 * selection and the clipboard.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Data;

namespace LannoVel
{
    /// <summary>
    /// Label预览界面
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Works in screen pixels: labelBounds is the label's pixel rectangle, and object sizes in
        /// millimetres are scaled by DpiX / 25.4 and zoomFactor. Object bounds are computed here,
        /// so a selection drawn later in the same pass uses the fresh values.
        /// </summary>
        private void PaintLabelCanvas(object sender, PaintEventArgs e)
        {
            // labelShape 0 gives a rounded label, 1 a plain rectangle, and any other value an
            // ellipse. All three are filled white.
            if (labelShape == 0)
            {
                // Ratio is the label's shorter side in pixels. The corner radius steps up with it
                // from 1 to 7. For example, a 120-pixel shorter side falls under 150 and gives
                // radius 4, and 400 pixels gives 7.
                int Ratio = labelBounds.Width > labelBounds.Height ? labelBounds.Height : labelBounds.Width;
                int radius = 3;
                if (Ratio < 10)
                    radius = 1;
                else if (Ratio < 50)
                    radius = 2;
                else if (Ratio < 100)
                    radius = 3;
                else if (Ratio < 150)
                    radius = 4;
                else if (Ratio < 200)
                    radius = 5;
                else if (Ratio < 300)
                    radius = 6;
                else
                    radius = 7;
                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    // The radius step is multiplied by zoomFactor, so corners grow with the zoom
                    // as the label does.
                    CommonClass.FillRoundRectangle(e.Graphics, sb, labelBounds, radius * zoomFactor);
                }
            }
            else if (labelShape == 1)
            {
                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    e.Graphics.FillRectangle(sb, labelBounds);
                }
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    e.Graphics.FillEllipse(sb, labelBounds);
                }
            }
            // Cleared on each paint and set again below only when a counter or OCX variable is
            // present. After the loop it reflects only this pass.
            SkipLabelCache = false;
            // Variable data is rewritten while syncLock is held, so other code that takes the same
            // lock never sees a half-updated set of values.
            lock (syncLock)
            {
                foreach (LabelObject innerlabelobject in labelObjects)
                {
                    for (int i = 0; i < innerlabelobject.Variables.Count; i++)
                    {
                        CommonClass.Variable innervariable = innerlabelobject.Variables[i];
                        // Date/time variables are rebuilt from the current clock on every paint,
                        // so the preview keeps following the time.
                        if (innervariable.type == CommonClass.VariableType.DateTime)
                        {
                            DateTime currDateTime = DateTime.Now;
                            // The offset is in whole days and may be negative. A value of 0 keeps
                            // today.
                            if (innervariable.datetimeoffset != 0)
                            {
                                currDateTime = currDateTime.AddDays(innervariable.datetimeoffset);
                            }
                            if (innervariable.datetimetype == CommonClass.DateTimeType.DateTime)
                            {
                                // Chinese UI languages get year/month/day markers between the
                                // fields. Other languages get a dash-separated date followed by a
                                // localized string from the string table.
                                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                {
                                    innervariable.data = currDateTime.Year.ToString("0000") + "年" + currDateTime.Month.ToString("00") + "月" + currDateTime.Day.ToString("00") + "日";
                                }
                                else
                                {
                                    innervariable.data = currDateTime.Year.ToString("0000") + "-" + currDateTime.Month.ToString("00") + "-" + currDateTime.Day.ToString("00") + LocalizedText.StringTable.GetString(45636);
                                }
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.DateTimeNoSign)
                            {
                                innervariable.data = currDateTime.Year.ToString("0000") + currDateTime.Month.ToString("00") + currDateTime.Day.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.DateTimeNoSign2)
                            {
                                // Takes characters 2 and 3 of the zero-padded four-digit year,
                                // which are its last two digits.
                                innervariable.data = currDateTime.Year.ToString("0000").Substring(2, 2) + currDateTime.Month.ToString("00") + currDateTime.Day.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.DateTimeWithSign)
                            {
                                innervariable.data = currDateTime.Year.ToString("0000") + "-" + currDateTime.Month.ToString("00") + "-" + currDateTime.Day.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Year)
                            {
                                innervariable.data = currDateTime.Year.ToString("0000");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Year2)
                            {
                                innervariable.data = currDateTime.Year.ToString("0000").Substring(2, 2);
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Year3)
                            {
                                // Keeps only the last digit of the four-digit year.
                                innervariable.data = currDateTime.Year.ToString("0000").Substring(3, 1);
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Month)
                            {
                                innervariable.data = currDateTime.Month.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Month2)
                            {
                                // An empty format string gives the number without padding. Day 5
                                // prints "05" under Day but "5" under Day2, and Month2, Hour2,
                                // Minute2 and Second2 work the same way.
                                innervariable.data = currDateTime.Month.ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Day)
                            {
                                innervariable.data = currDateTime.Day.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Day2)
                            {
                                innervariable.data = currDateTime.Day.ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Time)
                            {
                                innervariable.data = currDateTime.Hour.ToString("00") + ":" + currDateTime.Minute.ToString("00") + ":" + currDateTime.Second.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Hour)
                            {
                                innervariable.data = currDateTime.Hour.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Hour2)
                            {
                                innervariable.data = currDateTime.Hour.ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Minute)
                            {
                                innervariable.data = currDateTime.Minute.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Minute2)
                            {
                                innervariable.data = currDateTime.Minute.ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Second)
                            {
                                innervariable.data = currDateTime.Second.ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Second2)
                            {
                                innervariable.data = currDateTime.Second.ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Weekofyear)
                            {
                                // Week number comes from CommonClass.GetWeekOfYear, which receives
                                // the variable's day offset instead of currDateTime. It is padded
                                // to two digits here and left unpadded for Weekofyear2.
                                innervariable.data = CommonClass.GetWeekOfYear(innervariable.datetimeoffset).ToString("00");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Weekofyear2)
                            {
                                innervariable.data = CommonClass.GetWeekOfYear(innervariable.datetimeoffset).ToString("");
                            }
                            else if (innervariable.datetimetype == CommonClass.DateTimeType.Month_EN)
                            {
                                // "MMM" with the invariant culture gives the three-letter English
                                // month abbreviation, whatever the UI language is.
                                innervariable.data = currDateTime.ToString("MMM", CultureInfo.InvariantCulture);
                            }

                        }
                        else if (innervariable.type == CommonClass.VariableType.DataBase)
                        {
                            // Database variables read from dataTable only when it exists and has
                            // rows. Otherwise the variable keeps its previous data.
                            if (dataTable != null)
                            {
                                if (dataTable.Rows.Count > 0)
                                {
                                    // currentRecordIndex is 1-based. Values below 1 become 1, and
                                    // values past the last row wrap back to 1. With 5 rows, index
                                    // 6 becomes 1.
                                    if (this.currentRecordIndex < 1)
                                        this.currentRecordIndex = 1;
                                    if (this.currentRecordIndex > dataTable.Rows.Count)
                                        this.currentRecordIndex = 1;
                                    // An out-of-range column index is reset to column 0 and stored
                                    // on the variable, so the correction persists once the
                                    // variable is written back.
                                    if (innervariable.databasefield < 0 || innervariable.databasefield > dataTable.Columns.Count - 1)
                                        innervariable.databasefield = 0;
                                    // The 1-based record index is turned into a 0-based row index
                                    // here.
                                    if (dataTable.Rows[this.currentRecordIndex - 1][innervariable.databasefield] != null)
                                    {
                                        innervariable.data = dataTable.Rows[this.currentRecordIndex - 1][innervariable.databasefield].ToString();
                                    }
                                    // Runs once per database variable, after the index may have
                                    // been clamped, so the record label shows the index actually
                                    // used.
                                    UpdateRecordIndexLabel();
                                }
                            }
                        }
                        else if (innervariable.type == CommonClass.VariableType.Counter || innervariable.type == CommonClass.VariableType.OCX)
                        {
                            // Counter and OCX variables turn on SkipLabelCache for this pass.
                            // FixedData keeps the data of the last such variable met in the loop.
                            SkipLabelCache = true;
                            FixedData = innervariable.data;
                        }
                        // The modified variable is written back into the list at the same index,
                        // so the changes above reach the object's stored variables.
                        innerlabelobject.Variables[i] = innervariable;
                    }
                }
            }
            // Counts only RFID objects. The count places them in columns of ten beside
            // the label.
            int sendreadidskipindex = 0;
            // Objects are dispatched on the prefix of ObjectName, and a name matching none of the
            // prefixes is not drawn. Each draw happens outside syncLock, and the lock is taken
            // only to store the resulting bounds or points.
            for (int i = 0; i < labelObjects.Count; i++)
            {
                if (labelObjects[i].ObjectName.StartsWith("Barcode"))
                {
                    Rectangle bounds;
                    bounds = new Rectangle();
                    // Draw helpers receive the label's top-left pixel as their origin, plus the
                    // whole object list and the current object, and return the pixel bounds they
                    // covered through an out parameter.
                    DrawBarcode(e.Graphics, new PointF(labelBounds.Left, labelBounds.Top), labelObjects, labelObjects[i], zoomFactor, out bounds);
                    lock (syncLock)
                        labelObjects[i].SetBound(bounds);
                }
                else if (labelObjects[i].ObjectName.StartsWith("Text"))
                {
                    Rectangle bounds;
                    bounds = new Rectangle();
                    // texttype selects the text layout. STYLE0 goes to DrawLabelText, STYLE1 to
                    // DrawWrappedText, and STYLE2 to DrawCircularText. Any other value draws
                    // nothing and stores the empty Rectangle as the bounds.
                    if (labelObjects[i].texttype == (int)CommonClass.PrintTextGroupStyle.STYLE0)
                    {
                        DrawLabelText(e.Graphics, new PointF(labelBounds.Left, labelBounds.Top), labelObjects, labelObjects[i], zoomFactor, out bounds);
                    }
                    else if (labelObjects[i].texttype == (int)CommonClass.PrintTextGroupStyle.STYLE1)
                    {
                        DrawWrappedText(e.Graphics, new PointF(labelBounds.Left, labelBounds.Top), labelObjects, labelObjects[i], zoomFactor, out bounds);
                    }
                    else if (labelObjects[i].texttype == (int)CommonClass.PrintTextGroupStyle.STYLE2)
                    {
                        DrawCircularText(e.Graphics, new PointF(labelBounds.Left, labelBounds.Top), labelObjects, labelObjects[i], zoomFactor, out bounds);
                    }
                    lock (syncLock)
                        labelObjects[i].SetBound(bounds);
                }
                else if (labelObjects[i].ObjectName.StartsWith("Line"))
                {
                    // Millimetres are converted to pixels as mm × DpiX / 25.4 × zoomFactor, then
                    // offset by the label origin. At 96 dpi and zoom 1, 10 mm is about 37.8 px.
                    // DpiX is used for both axes and for the pen width.
                    float startX = labelBounds.Left + labelObjects[i].startXposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float startY = labelBounds.Top + labelObjects[i].startYposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float endX = labelBounds.Left + labelObjects[i].endXposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float endY = labelBounds.Top + labelObjects[i].endYposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float pw = labelObjects[i].lineWidth * e.Graphics.DpiX / 25.4f * zoomFactor;
                    using (Pen pen = new Pen(labelObjects[i].lineColor, pw))
                    {
                        // A dash style that matches none of these branches leaves the pen at its
                        // default Solid style.
                        if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_SOLID)
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        }
                        else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASH)
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        }
                        else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASHDOT)
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        }
                        else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASHDOTDOT)
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        }
                        else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DOT)
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        }
                        e.Graphics.DrawLine(pen, new PointF(startX, startY), new PointF(endX, endY));
                    }
                    lock (syncLock)
                    {
                        // Adding 0.5 before the int cast rounds the stored pixel points to the
                        // nearest pixel for non-negative values. For example, 37.8 becomes 38.
                        labelObjects[i].StartPoint = new Point((int)(startX + 0.5f), (int)(startY + 0.5f));
                        labelObjects[i].EndPoint = new Point((int)(endX + 0.5f), (int)(endY + 0.5f));
                        labelObjects[i].LineWidth = (int)(pw + 0.5f);
                    }
                }
                else if (labelObjects[i].ObjectName.StartsWith("Rectangle"))
                {
                    float startX = labelBounds.Left + labelObjects[i].startXposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float startY = labelBounds.Top + labelObjects[i].startYposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float endX = labelBounds.Left + labelObjects[i].endXposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float endY = labelBounds.Top + labelObjects[i].endYposition * e.Graphics.DpiX / 25.4f * zoomFactor;
                    float pw = labelObjects[i].lineWidth * e.Graphics.DpiX / 25.4f * zoomFactor;
                    // Start and end are swapped where needed so (startX, startY) is the top-left
                    // corner. RectangleF.FromLTRB and the width and height below then stay
                    // non-negative, whichever way the object was drawn.
                    if (startX > endX)
                    {
                        float temp = startX;
                        startX = endX;
                        endX = temp;
                    }
                    if (startY > endY)
                    {
                        float temp = startY;
                        startY = endY;
                        endY = temp;
                    }
                    RectangleF bounds = RectangleF.FromLTRB(startX, startY, endX, endY);
                    // Unlike the line branch, any dash style not matched here falls through to
                    // Dot.
                    System.Drawing.Drawing2D.DashStyle dashStyle;
                    if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_SOLID)
                    {
                        dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASH)
                    {
                        dashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    }
                    else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASHDOT)
                    {
                        dashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    }
                    else if (labelObjects[i].lineDashStyle == CommonClass.DashStyle.DASH_STYLE_DASHDOTDOT)
                    {
                        dashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    }
                    else
                    {
                        dashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    }
                    // Filled shapes use lineColor as the fill colour and ignore the dash style and
                    // pen width.
                    if (labelObjects[i].fillRectangle)
                    {
                        // rectangleclass 0 is a square-cornered rectangle, 1 is rounded with a
                        // corner radius in millimetres scaled like the other sizes, and any other
                        // value is an ellipse inscribed in the bounds.
                        if (labelObjects[i].rectangleclass == 0)
                        {
                            using (SolidBrush brush = new SolidBrush(labelObjects[i].lineColor))
                            {
                                e.Graphics.FillRectangle(brush, bounds);
                            }
                        }
                        else if (labelObjects[i].rectangleclass == 1)
                        {
                            float cornerRadius = labelObjects[i].cornerRadius * e.Graphics.DpiX / 25.4f * zoomFactor;
                            using (SolidBrush brush = new SolidBrush(labelObjects[i].lineColor))
                            {
                                CommonClass.FillRoundRectangle(e.Graphics, brush, bounds, cornerRadius);
                            }
                        }
                        else
                        {
                            using (SolidBrush brush = new SolidBrush(labelObjects[i].lineColor))
                            {
                                e.Graphics.FillEllipse(brush, bounds);
                            }
                        }
                    }
                    else
                    {
                        if (labelObjects[i].rectangleclass == 0)
                        {
                            using (Pen pen = new Pen(labelObjects[i].lineColor, pw))
                            {
                                pen.DashStyle = dashStyle;
                                // The outline passes width and height with 1 added, so the frame
                                // reaches endX and endY inclusively.
                                e.Graphics.DrawRectangle(pen, startX, startY, endX - startX + 1, endY - startY + 1);
                            }
                        }
                        else if (labelObjects[i].rectangleclass == 1)
                        {
                            float cornerRadius = labelObjects[i].cornerRadius * e.Graphics.DpiX / 25.4f * zoomFactor;
                            using (Pen pen = new Pen(labelObjects[i].lineColor, pw))
                            {
                                pen.DashStyle = dashStyle;
                                CommonClass.DrawRoundRectangle(e.Graphics, pen, bounds, cornerRadius);
                            }
                        }
                        else
                        {
                            using (Pen pen = new Pen(labelObjects[i].lineColor, pw))
                            {
                                pen.DashStyle = dashStyle;
                                e.Graphics.DrawEllipse(pen, bounds);
                            }
                        }
                    }

                    // The stored points are the normalized corners after the swap above, not the
                    // object's original start and end order.
                    lock (syncLock)
                    {
                        labelObjects[i].StartPoint = new Point((int)(startX + 0.5f), (int)(startY + 0.5f));
                        labelObjects[i].EndPoint = new Point((int)(endX + 0.5f), (int)(endY + 0.5f));
                        labelObjects[i].LineWidth = (int)(pw + 0.5f);
                    }
                }
                else if (labelObjects[i].ObjectName.StartsWith("Image"))
                {
                    Rectangle bounds;
                    bounds = new Rectangle();
                    DrawImageObject(e.Graphics, new PointF(labelBounds.Left, labelBounds.Top), labelObjects[i], e.Graphics.DpiX, zoomFactor, out bounds);
                    lock (syncLock)
                        labelObjects[i].SetBound(bounds);
                }
                else if (labelObjects[i].ObjectName.StartsWith("RFID"))
                {
                    Rectangle bounds;
                    bounds = new Rectangle();
                    // With 0-based RFID slot index n, column inx = n / 10 + 1 and row iny = n %
                    // 10. The 12th RFID object (n = 11) gets inx 2 and iny 1, so it is drawn 180
                    // px left of the label and 10 + lineSpacing px below its top.
                    int inx = sendreadidskipindex / 10 + 1;
                    int iny = sendreadidskipindex % 10;

                    // The marker is placed in absolute pixels left of the label. Only the DPI and
                    // zoom passed to DrawReadIdentify can affect its size.
                    DrawReadIdentify(e.Graphics, new PointF(labelBounds.Left - 90 * inx, labelBounds.Top + 10 + this.lineSpacing * iny), e.Graphics.DpiX, zoomFactor, labelObjects[i].ReadIDOnly, out bounds);

                    lock (syncLock)
                        labelObjects[i].SetBound(bounds);
                    // Incremented only after an RFID object has been drawn, so the next
                    // one takes the next slot.
                    sendreadidskipindex++;

                }
            }
            // This holds the number of RFID objects drawn, not the total number of label
            // objects.
            this.drawnObjectCount = sendreadidskipindex;
            // With a selection, each selected object's frame is drawn from the bounds stored
            // earlier in this same paint.
            if (selectedObjects.Count > 0)
            {
                Boolean existvariable = false;
                foreach (LabelObject selectedobject in selectedObjects)
                {
                    Rectangle bounds = selectedobject.GetBound();
                    selectedobject.DrawBound(e.Graphics, bounds);
                    // IndexOf matches "Text" or "Barcode" anywhere in the name, not just as a
                    // prefix. If any selected object matches, the font controls are refreshed with
                    // the whole selection. Otherwise they are refreshed with null.
                    if (selectedobject.ObjectName.IndexOf("Text") != -1 || selectedobject.ObjectName.IndexOf("Barcode") != -1)
                    {
                        existvariable = true;
                    }
                }
                if (existvariable)
                    RefreshFontControls(selectedObjects);
                else
                    RefreshFontControls(null);
                // Align buttons are enabled only when more than one object is selected and
                // isExisteWordOrGroup reports a word object through existword.
                if (selectedObjects.Count > 1)
                {
                    Boolean existword = false;
                    Boolean existgroup = false;
                    isExisteWordOrGroup(out existword, out existgroup);
                    if (existword)
                    {
                        SetAlignButtonsEnabled(true);
                    }
                    else
                    {
                        SetAlignButtonsEnabled(false);
                    }
                }
                else
                {
                    SetAlignButtonsEnabled(false);
                }
                // Object and page rotation and cut/copy are enabled whenever at least one object
                // is selected.
                SetObjectRotateButtonsEnabled(true);
                SetPageRotateButtonsEnabled(true);
                SetCutCopytoolStripButton(true);
            }
            else
            {
                // With no selection, the font, align, rotate and cut/copy controls are disabled.
                // Then, if exactly one anchor point is held, a dash-dot preview of the shape being
                // dragged is drawn from that anchor to cursorPoint.
                RefreshFontControls(null);
                SetAlignButtonsEnabled(false);
                SetObjectRotateButtonsEnabled(false);
                SetPageRotateButtonsEnabled(false);
                SetCutCopytoolStripButton(false);
                // In mode 41 the preview line snaps to the dominant axis. From anchor (10,10) to
                // cursor (50,20), dx 40 beats dy 10, so the line ends at (50,10) and is
                // horizontal. If dy is larger or equal, the line keeps the anchor's X and is
                // vertical.
                if (selectedIndex == 41 && this.anchorPoints.Count == 1)
                {
                    using (Pen selectpen = new Pen(Color.Blue, 2.0F))
                    {
                        int minX, maxY;
                        if (Math.Abs(cursorPoint.X - this.anchorPoints[0].X) > Math.Abs(cursorPoint.Y - this.anchorPoints[0].Y))
                        {
                            minX = cursorPoint.X;
                            maxY = this.anchorPoints[0].Y;
                        }
                        else
                        {
                            minX = this.anchorPoints[0].X;
                            maxY = this.cursorPoint.Y;
                        }
                        Point p = new Point(minX, maxY);
                        selectpen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        e.Graphics.DrawLine(selectpen, this.anchorPoints[0], p);
                    }
                }
                else if (selectedIndex == 51 && this.anchorPoints.Count == 1)
                {
                    using (Pen selectpen = new Pen(Color.Blue, 2.0F))
                    {
                        selectpen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        e.Graphics.DrawLine(selectpen, this.anchorPoints[0], cursorPoint);
                    }
                }
                else if (selectedIndex == 61 && this.anchorPoints.Count == 1)
                {
                    using (Pen selectpen = new Pen(Color.Blue, 2.0F))
                    {
                        int anchorX = this.anchorPoints[0].X;
                        int anchorY = this.anchorPoints[0].Y;
                        int minX1 = anchorX < cursorPoint.X ? anchorX : cursorPoint.X;
                        int minY1 = anchorY < cursorPoint.Y ? anchorY : cursorPoint.Y;
                        int maxX1 = anchorX < cursorPoint.X ? cursorPoint.X : anchorX;
                        int maxY1 = anchorY < cursorPoint.Y ? cursorPoint.Y : anchorY;
                        selectpen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        e.Graphics.DrawRectangle(selectpen, minX1, minY1, maxX1 - minX1 + 1, maxY1 - minY1 + 1);
                    }
                }
                else if (this.anchorPoints.Count == 1)
                {
                    using (Pen selectpen = new Pen(Color.Gray, 1.0F))
                    {
                        int anchorX = this.anchorPoints[0].X;
                        int anchorY = this.anchorPoints[0].Y;
                        int minX1 = anchorX < cursorPoint.X ? anchorX : cursorPoint.X;
                        int minY1 = anchorY < cursorPoint.Y ? anchorY : cursorPoint.Y;
                        int maxX1 = anchorX < cursorPoint.X ? cursorPoint.X : anchorX;
                        int maxY1 = anchorY < cursorPoint.Y ? cursorPoint.Y : anchorY;
                        selectpen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        e.Graphics.DrawRectangle(selectpen, minX1, minY1, maxX1 - minX1 + 1, maxY1 - minY1 + 1);
                    }
                }
            }
            // Paste is enabled when the clipboard holds audio, text or an image. Clipboard access
            // can throw, for example when another process has the clipboard open, and any such
            // exception is swallowed, so the paste button keeps its previous state and painting
            // completes.
            try
            {
                if (Clipboard.ContainsAudio() || Clipboard.ContainsText() || Clipboard.ContainsImage())
                {
                    SetPastetoolStripButton(true);
                }
                else
                {
                    SetPastetoolStripButton(false);
                }
            }
            catch
            {
            }
        }
    }
}
