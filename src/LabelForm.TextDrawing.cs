/*
 * Renders label text objects onto a GDI+ Graphics in three ways: straight multi-line text, text
 * fitted to a set width, and single characters placed around a circle. Each method resolves the
 * object's text through ResolveVariableValues and turns millimetre positions and gaps into device
 * pixels using DpiX / 25.4 times the magnification. It builds a font from the object's style code
 * through CreateFont, then translates and rotates the Graphics about the object's position before
 * drawing lines through DrawTextObject or glyphs directly. On normal completion each method resets
 * the Graphics transform and returns the occupied page-space box through its out parameter.
 * DrawWrappedText and DrawCircularText can also write values back to the LabelObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Web;
using System.Net.Sockets;
using System.Drawing.Printing;
using System.Media;
using System.Security.Cryptography;

using static LannoVel.mainForm;
using Newtonsoft.Json;

namespace LannoVel
{
    public partial class LabelForm : Form,mainForm.IMergeToolStrip
    {
        /// <summary>
        /// 使用GDI引擎打印普通文字
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawLabelText(Graphics graphics, PointF startPoint, List<LabelObject> objects, LabelObject curObj, float labelMagnify, out Rectangle bounds)
        {
            // Draws one text object without width fitting: optional template formatting, splitting
            // into lines, measuring the block, an optional background fill, drawing each line,
            // then reporting the rotated box. bounds is set to an empty rectangle first, so an
            // empty text or a caught exception leaves it zero-sized.
            Rectangle rect = new System.Drawing.Rectangle();
            bounds = rect;
            try
            {
                // ResolveVariableValues builds the final text from the object's data-source IDs
                // and variables; a null or empty result draws nothing and leaves the transform
                // untouched.
                string text = ResolveVariableValues(objects, curObj.datachild_IDs, curObj.Variables, curObj.processasciicontrolchar);
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }
                if (curObj.textusetemplate)
                {
                    // Any failure during formatting, such as non-numeric text under the numeric
                    // template, is swallowed by the empty catch, and the unformatted text is
                    // drawn.
                    try
                    {
                        string formatted = "";
                        string texttemplate = curObj.texttemplate;
                        
                        
                        // An empty template leaves the text unchanged.
                        if (texttemplate.Length > 0)
                        {
                            if (texttemplate.StartsWith(LocalizedText.StringTable.GetString(141244)))
                            {
                                formatted = Convert.ToDouble(text).ToString(texttemplate);
                            }
                            else if ((texttemplate.IndexOf(LocalizedText.StringTable.GetString(6862)) == -1) && (texttemplate.IndexOf(LocalizedText.StringTable.GetString(5856)) == -1))
                            {
                                // A template with neither placeholder marker acts as a plain
                                // prefix: a template of "No." with text "15" gives "No.15".
                                formatted = texttemplate + text;
                            }
                            else
                            {
                                // Walks the template one character at a time. Literal characters
                                // are copied, the single marker takes the next character off text,
                                // and the rest marker appends whatever text remains. Markers that
                                // find no text left add nothing, and text left over when the
                                // template ends is dropped. A template of single marker, dash,
                                // rest marker applied to "1234" gives "1-234".
                                for (int i = 0; i < texttemplate.Length; i++)
                                {
                                    string templateChar = texttemplate.Substring(i, 1);
                                    if (string.Compare(templateChar, LocalizedText.StringTable.GetString(6862)) == 0)//替换单个字符
                                    {
                                        if (text.Length > 0)
                                        {
                                            formatted = formatted + text.Substring(0, 1);
                                            if (text.Length > 1)
                                            {
                                                text = text.Substring(1);
                                            }
                                            else
                                            {
                                                text = "";
                                            }
                                        }
                                    }
                                    else if (string.Compare(templateChar, LocalizedText.StringTable.GetString(5856)) == 0)//从这里开始替换，后面所有字符都替换
                                    {
                                        if (text.Length > 0)
                                        {
                                            formatted = formatted + text;
                                            text = "";
                                        }
                                    }
                                    else
                                    {
                                        formatted = formatted + templateChar;
                                    }
                                }
                            }
                            // text is replaced only after the whole template is processed, so an
                            // exception partway through keeps the original text.
                            text = formatted;
                        }
                    }
                    catch
                    {
                    }
                }
                float pixelsPerMm;
                float totalWidth;
                float totalHeight;
                Font font = null;
                float weight;
                float lineGap;
                float gapWidth;
                float fontSize;
                // Device pixels per millimetre: DpiX / 25.4 scaled by labelMagnify. At 203 DPI and
                // magnify 1 this is about 7.99 px/mm, so an Xposition of 10 mm lands about 80 px
                // right of startPoint. The horizontal resolution is also used for vertical
                // positions and gaps.
                pixelsPerMm = graphics.DpiX / 25.4f * labelMagnify;
                PointF origin = new PointF(startPoint.X + (curObj.Xposition * pixelsPerMm), startPoint.Y + (curObj.Yposition * pixelsPerMm));
                totalWidth = 0f;
                totalHeight = 0f;
                font = null;
                // weight is the extra spacing between characters in pixels. It is passed to
                // DrawTextObject and also counted into each line's measured width.
                weight = curObj.chargap * pixelsPerMm;
                lineGap = curObj.linegap * pixelsPerMm;
                gapWidth = 0f;
                // The font size is the object's point size scaled only by the magnification.
                fontSize = curObj.fontsize * labelMagnify;
                try
                {
                    // fontstyle codes 0 to 4 map to Regular, Bold, Italic, Bold Italic and
                    // Underline. Any other code leaves font null. If CreateFont throws, the
                    // class's default font name in Regular style is used instead.
                    if (curObj.fontstyle == 0)
                    {
                        font = CreateFont(curObj.textfont, fontSize, FontStyle.Regular);
                    }
                    else if (curObj.fontstyle == 1)
                    {
                        font = CreateFont(curObj.textfont, fontSize, FontStyle.Bold);
                    }
                    else if (curObj.fontstyle == 2)
                    {
                        font = CreateFont(curObj.textfont, fontSize, FontStyle.Italic);
                    }
                    else if (curObj.fontstyle == 3)
                    {
                        font = CreateFont(curObj.textfont, fontSize, FontStyle.Bold | FontStyle.Italic);
                    }
                    else if (curObj.fontstyle == 4)
                    {
                        font = CreateFont(curObj.textfont, fontSize, FontStyle.Underline);
                    }
                }
                catch
                {
                    font = CreateFont(CommonClass.defaultfontname, fontSize, FontStyle.Regular);
                }
                // Converts one line-separator form from the string table into the form the split
                // below uses, so both produce line breaks.
                text = text.Replace(LocalizedText.StringTable.GetString(108408), LocalizedText.StringTable.GetString(115596));
                string[] strArray;
                // Split keeps empty entries, so consecutive separators yield blank lines that
                // still take vertical space in both measuring and drawing.
                if (text.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
                {
                    strArray = text.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None);
                }
                else
                {
                    strArray = new string[1];
                    strArray[0] = text;
                }
                for (int j = 0; j < strArray.Length; j++)
                {
                    string line = strArray[j];
                    if (line.Length == 0)
                    {
                        // An empty line is measured as a placeholder string so that it still
                        // contributes a line height.
                        line = LocalizedText.StringTable.GetString(5626);
                    }
                    SizeF size = graphics.MeasureString(line, font, 0, textFormat);
                    float width = size.Width;
                    float height = size.Height;
                    // Character spacing adds (length − 1) gaps. A 5-character line with a 0.5 mm
                    // gap at 8 px/mm gets 4 × 4 = 16 px extra. totalWidth keeps the widest line
                    // including its gaps.
                    gapWidth = (line.Length - 1) * weight;
                    totalWidth = totalWidth > (width + gapWidth) ? totalWidth : (width + gapWidth);
                    // linegapindex selects the line pitch: 0 single, 1 one-and-a-half, 2 double,
                    // and 3 line height plus linegap. Other values add no height. Heights are
                    // summed over lines, so three 20 px lines at index 1 give 90 px.
                    if (curObj.linegapindex == 0)
                    {
                        totalHeight += height;
                    }
                    else if (curObj.linegapindex == 1)
                    {
                        totalHeight += height * 1.5f;
                    }
                    else if (curObj.linegapindex == 2)
                    {
                        totalHeight += height * 2f;
                    }
                    else if (curObj.linegapindex == 3)
                    {
                        totalHeight += height + lineGap;
                    }
                }
                // Moves the origin to the object's position, then rotates about it. Direction
                // codes 1 to 7 give 270, 180, 90, 315, 225, 135 and 45 degrees, and any other code
                // gives none. GDI+ angles turn clockwise on a y-down surface, so 270 makes the
                // text read upwards.
                graphics.TranslateTransform(origin.X, origin.Y);
                if (curObj.direction == 1)
                {
                    graphics.RotateTransform(270f);
                }
                else if (curObj.direction == 2)
                {
                    graphics.RotateTransform(180f);
                }
                else if (curObj.direction == 3)
                {
                    graphics.RotateTransform(90f);
                }
                else if (curObj.direction == 4)
                {
                    graphics.RotateTransform(315f);
                }
                else if (curObj.direction == 5)
                {
                    graphics.RotateTransform(225f);
                }
                else if (curObj.direction == 6)
                {
                    graphics.RotateTransform(135f);
                }
                else if (curObj.direction == 7)
                {
                    graphics.RotateTransform(45f);
                }
                else
                {
                    graphics.RotateTransform(0f);
                }
                PointF offset = new System.Drawing.PointF();
                // The alignment offset is applied after rotation, so the anchor stays at the
                // object's position and the block shifts along its own rotated axes. Horizontal
                // offsets use the zoomed width: centring a 200 px block at charHZoom 0.5 moves it
                // 50 px left. texttextvalign 1 centres the block vertically and 2 puts its bottom
                // at the anchor.
                if (curObj.texttextalign == 1)//如果居中，0居左，1居中，2居右
                {
                    offset.X = ((-totalWidth * curObj.charHZoom) / 2f);
                }
                if (curObj.texttextalign == 2)
                {
                    offset.X = (-totalWidth * curObj.charHZoom);
                }
                if (curObj.texttextvalign == 1)
                {
                    offset.Y = -totalHeight / 2f;
                }
                if (curObj.texttextvalign == 2)
                {
                    offset.Y = -totalHeight;
                }
                graphics.TranslateTransform(offset.X, offset.Y);
                // charHZoom scales only X. The background and the lines below are given in
                // unzoomed units and are squeezed or stretched horizontally by this scale.
                graphics.ScaleTransform(curObj.charHZoom, 1f);
                Color textcolor = curObj.textcolor;
                Color white = Color.White;
                // With blackbackground the block is filled in the text colour and the text is
                // later drawn in white. Otherwise a non-transparent object gets a white fill, and
                // a transparent one gets no fill.
                if (curObj.blackbackground)
                {
                    graphics.FillRectangle(new SolidBrush(textcolor), new RectangleF(0f, 0f, totalWidth, totalHeight));
                }
                else if (!curObj.transparent)
                {
                    graphics.FillRectangle(new SolidBrush(white), new RectangleF(0f, 0f, totalWidth, totalHeight));
                }
                float lineTop = 0f;
                for (int k = 0; k < strArray.Length; k++)
                {
                    string lineText = strArray[k];
                    // Blank lines are skipped, but k still advances, so the lines after them keep
                    // their slot.
                    if (lineText.Length != 0)
                    {
                        SizeF lineSize = graphics.MeasureString(lineText, font, 0, textFormat);
                        float lineWidth = lineSize.Width;
                        float lineHeight = lineSize.Height;
                        // lineTop is the line index times this line's own pitch. With index 3, 20
                        // px lines and a 4 px gap, the third line (k = 2) sits at 48 px.
                        if (curObj.linegapindex == 0)
                        {
                            lineTop = lineHeight * k;
                        }
                        else if (curObj.linegapindex == 1)
                        {
                            lineTop = (lineHeight * 1.5f) * k;
                        }
                        else if (curObj.linegapindex == 2)
                        {
                            lineTop = (lineHeight * 2f) * k;
                        }
                        else if (curObj.linegapindex == 3)
                        {
                            lineTop = (lineHeight + lineGap) * k;
                        }
                        if (curObj.blackbackground)//背景黑色，文字白色
                        {
                            // DrawTextObject receives the line, its top-left in the rotated and
                            // zoomed space, the colour and the pixel character gap.
                            DrawTextObject(curObj, labelMagnify, graphics, lineText, font, new PointF(0f, lineTop), white, weight);
                        }
                        else
                        {
                            DrawTextObject(curObj, labelMagnify, graphics, lineText, font, new PointF(0f, lineTop), textcolor, weight);
                        }
                    }
                }
                // The zoom and the alignment offset are undone in reverse order, leaving only the
                // origin translation and rotation for the corner mapping below.
                graphics.ScaleTransform(1f / curObj.charHZoom, 1f);
                graphics.TranslateTransform(-offset.X, -offset.Y);
                // rect is the drawn block in page space before rotation: origin plus alignment
                // offset, with the zoomed width and the total height. Adding 0.5 before truncating
                // rounds each value to the nearest pixel for non-negative values.
                rect.X = (int)(origin.X + offset.X + 0.5f);
                rect.Y = (int)(origin.Y + offset.Y + 0.5f);
                rect.Width = (int)((totalWidth * curObj.charHZoom) + 0.5f);
                rect.Height = (int)(totalHeight + 0.5f);
                // Translating back by −origin turns the current matrix into a rotation about the
                // object's position. TransformPoints then moves rect's corners to where the
                // rotated block actually lies.
                graphics.TranslateTransform(-origin.X, -origin.Y);
                System.Drawing.Point[] dest = new System.Drawing.Point[] { rect.Location, new System.Drawing.Point(rect.Right, rect.Top), new System.Drawing.Point(rect.Right, rect.Bottom), new System.Drawing.Point(rect.Left, rect.Bottom) };
                graphics.Transform.TransformPoints(dest);
                graphics.ResetTransform();
                // The box is the min and max of the first and third corners, which are opposite
                // corners of the block. For the right-angle directions these two corners fully
                // span the rotated rectangle.
                int left = dest[0].X < dest[2].X ? dest[0].X : dest[2].X;
                int top = dest[0].Y < dest[2].Y ? dest[0].Y : dest[2].Y;
                int right = dest[0].X > dest[2].X ? dest[0].X : dest[2].X;
                int bottom = dest[0].Y > dest[2].Y ? dest[0].Y : dest[2].Y;
                bounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
            }
            catch (Exception exception)
            {
                // Any exception while drawing is shown in a message box that starts with the
                // object's name. bounds keeps its empty value.
                MessageBox.Show(curObj.ObjectName + LocalizedText.StringTable.GetString(6662) + exception.Message);
            }
        }

        /// <summary>
        /// 使用GDI引擎打印普通文字
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawWrappedText(Graphics graphics, PointF startPoint, List<LabelObject> objects, LabelObject curObj, float labelMagnify, out Rectangle bounds)
        {
            // Draws text fitted to the object's textwidth, with the policy chosen by
            // textwidthbeyound. 0 re-wraps lines and shrinks the font until the line count fits
            // textmaxline. 2 shrinks the font until each line fits. Any other value keeps the font
            // and squeezes horizontally by storing a zoom in curObj.charHZoom. The method then
            // measures the block height, fills the background and draws each line aligned within
            // the block width.
            Rectangle rect = new System.Drawing.Rectangle();
            bounds = rect;
            string text = ResolveVariableValues(objects, curObj.datachild_IDs, curObj.Variables, curObj.processasciicontrolchar);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            float dpiX = graphics.DpiX;
            // Same pixel-per-millimetre conversion as DrawLabelText, using DpiX for both axes.
            float pixelsPerMm = dpiX / 25.4f * labelMagnify;
            PointF origin = new PointF(startPoint.X + (curObj.Xposition * pixelsPerMm), startPoint.Y + (curObj.Yposition * pixelsPerMm));
            float totalWidth = 0f;
            float totalHeight = 0f;
            Font font = null;
            float charGap = curObj.chargap * pixelsPerMm;
            float lineGap = curObj.linegap * pixelsPerMm;
            float gapWidth = 0f;
            // maxWidth is the object's fixed width in pixels; 40 mm at 8 px/mm gives 320 px.
            float maxWidth = curObj.textwidth * pixelsPerMm;
            try
            {
                // Initial font at the object's size, using the same 0 to 4 style codes. Unknown
                // codes leave font null, and a CreateFont failure falls back to the default font
                // name.
                if (curObj.fontstyle == 0)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Regular);
                }
                else if (curObj.fontstyle == 1)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Bold);
                }
                else if (curObj.fontstyle == 2)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Italic);
                }
                else if (curObj.fontstyle == 3)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Bold | FontStyle.Italic);
                }
                else if (curObj.fontstyle == 4)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Underline);
                }
            }
            catch
            {
                font = CreateFont(CommonClass.defaultfontname, curObj.fontsize * labelMagnify, FontStyle.Regular);
            }
            // After this every mode below splits on a single separator string.
            text = text.Replace(LocalizedText.StringTable.GetString(108408), LocalizedText.StringTable.GetString(115596));//替换换行符
            string[] strArray;
            // Each pass re-splits the unchanged source text and breaks every line into chunks that
            // fit the width, then rejoins them. The pass stops once the line count is within
            // textmaxline. If the count is still too high, the font shrinks by 0.2 pt and the pass
            // repeats.
            if (curObj.textwidthbeyound == 0)//自动缩减文字
            {
                // fontsize starts at the unmagnified object size; the magnification is applied
                // each time a smaller font is created.
                float fontsize = curObj.fontsize;
                while (true)
                {
                    totalWidth = 0f;
                    totalHeight = 0f;
                    gapWidth = 0f;
                    string wrapped = text;
                    if (wrapped.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
                    {
                        strArray = wrapped.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None);
                    }
                    else
                    {
                        strArray = new string[1];
                        strArray[0] = wrapped;
                    }
                    // Finds the first non-empty line and measures its first character. That width
                    // is subtracted from maxWidth as a margin when breaking chunks. If every line
                    // is empty, index 0 is used and a placeholder character from the string table
                    // is measured instead.
                    int firstIndex = 0;
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (strArray[i].Length > 0)
                        {
                            firstIndex = i;
                            break;
                        }
                    }
                    string firstChar = strArray[firstIndex].Length > 0 ? strArray[firstIndex].Substring(0, 1) : "";
                    if (string.IsNullOrEmpty(firstChar))
                    {
                        firstChar = LocalizedText.StringTable.GetString(3958);
                    }
                    SizeF firstCharSize = graphics.MeasureString(firstChar, font, 0, textFormat);
                    for (int j = 0; j < strArray.Length; j++)
                    {
                        float partWidth = 0f;
                        string lineText = strArray[j];
                        string wrappedLine = "";
                        int start = 0;
                        if (lineText.Length == 0)
                        {
                            // In this mode the placeholder replaces an empty line in the
                            // re-wrapped text, so it is drawn rather than skipped.
                            lineText = LocalizedText.StringTable.GetString(5626);
                        }
                        // Grows a chunk from start one character at a time and measures it with
                        // its gap allowance. When the chunk passes maxWidth minus the margin, or
                        // the line ends, the chunk including the character that crossed the limit
                        // is emitted and the next chunk starts after it. With a 100 px limit and
                        // chunks measuring 90 then 105 px, the 105 px chunk is emitted, and the
                        // one-character margin offsets that overshoot.
                        for (int k = 1; k <= lineText.Length; k++)
                        {
                            string part = lineText.Substring(start, k - start);
                            SizeF partSize = graphics.MeasureString(part, font, 0, textFormat);
                            partWidth = partSize.Width;
                            float partHeight = partSize.Height;
                            gapWidth = (part.Length - 1) * charGap;
                            totalWidth = totalWidth > (partWidth + gapWidth) ? totalWidth : (partWidth + gapWidth);
                            if ((totalWidth > (maxWidth - firstCharSize.Width)) || (k == lineText.Length))
                            {
                                totalWidth = 0f;
                                start = k;
                                if (k < lineText.Length)
                                {
                                    wrappedLine = wrappedLine + part + LocalizedText.StringTable.GetString(115596);
                                }
                                else
                                {
                                    wrappedLine += part;
                                }
                            }
                        }
                        // The wrapped line may now contain separators, so one source line can
                        // become several.
                        strArray[j] = wrappedLine;
                    }
                    // In this mode the block width is fixed at maxWidth, so the background and
                    // alignment span the whole object width.
                    totalWidth = maxWidth;
                    wrapped = "";
                    for (int n = 0; n < strArray.Length; n++)
                    {
                        if (n < (strArray.Length - 1))
                        {
                            wrapped = wrapped + strArray[n] + LocalizedText.StringTable.GetString(115596);
                        }
                        else
                        {
                            wrapped += strArray[n];
                        }
                    }
                    // Splitting the rejoined text counts all wrapped lines. A textmaxline of 0 or
                    // less means no limit. A textmaxline of 3 with text that wraps to 4 lines
                    // triggers another pass at a 0.2 pt smaller font.
                    if ((curObj.textmaxline <= 0) || (wrapped.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None).Length <= curObj.textmaxline))
                    {
                        text = wrapped;
                        break;
                    }
                    fontsize -= 0.2f;
                    try
                    {
                        if (curObj.fontstyle == 0)
                        {
                            font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Regular);
                        }
                        else if (curObj.fontstyle == 1)
                        {
                            font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Bold);
                        }
                        else if (curObj.fontstyle == 2)
                        {
                            font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Italic);
                        }
                        else if (curObj.fontstyle == 3)
                        {
                            font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Bold | FontStyle.Italic);
                        }
                        else if (curObj.fontstyle == 4)
                        {
                            font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Underline);
                        }
                    }
                    catch
                    {
                        font = CreateFont(CommonClass.defaultfontname, fontsize * labelMagnify, FontStyle.Regular);
                    }
                    // Once fontsize reaches 2 the loop ends without assigning wrapped to text. The
                    // unwrapped source text is then drawn with the smallest font created; from 10
                    // pt this takes 40 passes.
                    if (fontsize <= 2f)//最小是2号
                    {
                        break;
                    }
                }
            }
            else if (curObj.textwidthbeyound == 2)//缩减至width完整显示
            {
                // Mode 2 fits each line separately by shrinking the font in 0.5 pt steps until the
                // measured width plus gaps is within maxWidth, stopping at 2 pt.
                if (text.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
                {
                    strArray = text.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None);
                }
                else
                {
                    strArray = new string[1];
                    strArray[0] = text;
                }
                for (int i = 0; i < strArray.Length; i++)
                {
                    // The fontsize counter restarts from the object's size for every line, while
                    // font keeps whatever size the previous line left it at.
                    float fontsize = curObj.fontsize;
                    string lineText = strArray[i];
                    if (lineText.Length == 0)
                    {
                        lineText = LocalizedText.StringTable.GetString(5626);
                    }
                    float lineWidth = 0f;
                    bool reachedMinSize = false;
                    while (true)
                    {
                        SizeF size = graphics.MeasureString(lineText, font, 0, textFormat);
                        float width = size.Width;
                        float height = size.Height;
                        gapWidth = (lineText.Length - 1) * charGap;
                        lineWidth = width + gapWidth;
                        if (lineWidth <= maxWidth)
                        {
                            break;
                        }
                        fontsize -= 0.5f;
                        try
                        {
                            if (curObj.fontstyle == 0)
                            {
                                font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Regular);
                            }
                            else if (curObj.fontstyle == 1)
                            {
                                font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Bold);
                            }
                            else if (curObj.fontstyle == 2)
                            {
                                font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Italic);
                            }
                            else if (curObj.fontstyle == 3)
                            {
                                font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Bold | FontStyle.Italic);
                            }
                            else if (curObj.fontstyle == 4)
                            {
                                font = CreateFont(curObj.textfont, fontsize * labelMagnify, FontStyle.Underline);
                            }
                        }
                        catch
                        {
                            font = CreateFont(CommonClass.defaultfontname, fontsize * labelMagnify, FontStyle.Regular);
                        }
                        if (fontsize <= 2f)//最小是2号
                        {
                            reachedMinSize = true;
                            break;
                        }
                    }
                    // A line that still overflows at the minimum size does not widen totalWidth.
                    // Otherwise totalWidth keeps the widest fitted line, which becomes the block
                    // width used for alignment and the background.
                    if (!reachedMinSize && totalWidth < lineWidth)
                    {
                        totalWidth = lineWidth;
                    }
                }
            }
            else//不自动缩减文字
            {
                // Any other textwidthbeyound value keeps the font and measures the widest line
                // including its gaps.
                if (text.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
                {
                    strArray = text.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None);
                }
                else
                {
                    strArray = new string[1];
                    strArray[0] = text;
                }
                for (int i = 0; i < strArray.Length; i++)
                {
                    string lineText = strArray[i];
                    if (lineText.Length == 0)
                    {
                        lineText = LocalizedText.StringTable.GetString(5626);
                    }
                    SizeF size = graphics.MeasureString(lineText, font, 0, textFormat);
                    float width = size.Width;
                    float height = size.Height;
                    gapWidth = (lineText.Length - 1) * charGap;
                    totalWidth = totalWidth > (width + gapWidth) ? totalWidth : (width + gapWidth);
                }
                if (totalWidth > maxWidth)//压扁
                {
                    // With a widest line of 400 px and maxWidth 320, charHZoom becomes 0.8. The
                    // value is written to the object and remains there after this call.
                    curObj.charHZoom = maxWidth / totalWidth;
                }
                else
                {
                    curObj.charHZoom = 1;
                }
                // The block width becomes maxWidth in unzoomed units, so the background fill is
                // also scaled by the zoom.
                totalWidth = maxWidth;
            }

            // Re-splits the final text (wrapped in mode 0, the source text otherwise) to find the
            // block height. The line at index 0 sits at 0, and each later non-empty line advances
            // by its own pitch, so blank lines add no height here.
            if (text.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
            {
                strArray = text.Split(new string[] { LocalizedText.StringTable.GetString(115596) }, StringSplitOptions.None);
            }
            else
            {
                strArray = new string[1];
                strArray[0] = text;
            }
            float lineTop = 0f;
            for (int j = 0; j < strArray.Length; j++)
            {
                string lineText = strArray[j];
                if (lineText.Length != 0)
                {
                    SizeF lineSize = graphics.MeasureString(lineText, font, 0, textFormat);
                    float lineWidth = lineSize.Width;
                    float lineHeight = lineSize.Height;
                    if (j == 0)
                    {
                        lineTop = 0f;
                    }
                    else if (curObj.linegapindex == 0)
                    {
                        lineTop += lineHeight;
                    }
                    else if (curObj.linegapindex == 1)
                    {
                        lineTop += lineHeight * 1.5f;
                    }
                    else if (curObj.linegapindex == 2)
                    {
                        lineTop += lineHeight * 2f;
                    }
                    else if (curObj.linegapindex == 3)
                    {
                        lineTop += lineHeight + lineGap;
                    }
                    // totalHeight ends at the bottom of the lowest line. Two 20 px lines at pitch
                    // 1.5 give 30 + 20 = 50 px, not the 60 px DrawLabelText would sum.
                    if (lineTop + lineHeight > totalHeight)
                    {
                        totalHeight = lineTop + lineHeight;
                    }
                }
            }
            // Same direction codes and angles as DrawLabelText. Here no block offset is
            // translated; alignment is applied per line, and the vertical shift is applied to the
            // background and each line separately.
            graphics.TranslateTransform(origin.X, origin.Y);
            if (curObj.direction == 1)
            {
                graphics.RotateTransform(270f);
            }
            else if (curObj.direction == 2)
            {
                graphics.RotateTransform(180f);
            }
            else if (curObj.direction == 3)
            {
                graphics.RotateTransform(90f);
            }
            else if (curObj.direction == 4)
            {
                graphics.RotateTransform(315f);
            }
            else if (curObj.direction == 5)
            {
                graphics.RotateTransform(225f);
            }
            else if (curObj.direction == 6)
            {
                graphics.RotateTransform(135f);
            }
            else if (curObj.direction == 7)
            {
                graphics.RotateTransform(45f);
            }
            else
            {
                graphics.RotateTransform(0f);
            }
            // The inverse scale after drawing needs a non-zero factor, so a zero zoom is raised to
            // 0.1 and stored on the object. In modes 0 and 2 the zoom is whatever value the object
            // already holds.
            if (curObj.charHZoom == 0f)
            {
                curObj.charHZoom = 0.1f;
            }
            graphics.ScaleTransform(curObj.charHZoom, 1f);
            Color textcolor = curObj.textcolor;
            Color white = Color.White;
            // When DpiX exceeds 179 and the magnification is exactly 1, any text colour other than
            // white is replaced by black. This colour is also used for the filled background.
            if ((dpiX > 179f) && (labelMagnify == 1f) && (textcolor != Color.White))
            {
                textcolor = Color.Black;
            }
            // Vertical alignment moves the background up by half or all of totalHeight, matching
            // the shift applied to each line below.
            float backgroundTop = curObj.texttextvalign == 1 ? -totalHeight / 2f : (curObj.texttextvalign == 2 ? -totalHeight : 0f);
            if (curObj.blackbackground)
            {
                graphics.FillRectangle(new SolidBrush(textcolor), new RectangleF(0f, backgroundTop, totalWidth, totalHeight));
            }
            else if (!curObj.transparent)
            {
                graphics.FillRectangle(new SolidBrush(white), new RectangleF(0f, backgroundTop, totalWidth, totalHeight));
            }
            lineTop = 0f;
            for (int k = 0; k < strArray.Length; k++)
            {
                string lineText = strArray[k];
                if (lineText.Length != 0)
                {
                    SizeF lineSize = graphics.MeasureString(lineText, font, 0, textFormat);
                    float width = lineSize.Width;
                    float height = lineSize.Height;
                    if (k == 0)
                    {
                        lineTop = 0f;
                    }
                    else if (curObj.linegapindex == 0)
                    {
                        lineTop += height;
                    }
                    else if (curObj.linegapindex == 1)
                    {
                        lineTop += height * 1.5f;
                    }
                    else if (curObj.linegapindex == 2)
                    {
                        lineTop += height * 2f;
                    }
                    else if (curObj.linegapindex == 3)
                    {
                        lineTop += height + lineGap;
                    }
                    PointF linePoint;
                    // Horizontal placement uses each line's measured width without the gap
                    // allowance. Centring a 200 px line in a totalWidth of 320 starts it at 60 px.
                    if (curObj.texttextalign == 0)//左右基准线
                    {
                        linePoint = new PointF(0f, lineTop);
                    }
                    else if (curObj.texttextalign == 1)//中
                    {
                        linePoint = new PointF((totalWidth - width) / 2f, lineTop);
                    }
                    else//右
                    {
                        linePoint = new PointF(totalWidth - width, lineTop);
                    }
                    if (curObj.texttextvalign == 1)
                    {
                        linePoint.Y += -totalHeight / 2f;
                    }
                    if (curObj.texttextvalign == 2)
                    {
                        linePoint.Y += -totalHeight;
                    }
                    if (curObj.blackbackground)
                    {
                        // strArray[k] is non-empty here, so it is passed directly, with the pixel
                        // character gap.
                        DrawTextObject(curObj, labelMagnify, graphics, strArray[k], font, linePoint, white, charGap);
                    }
                    else
                    {
                        DrawTextObject(curObj, labelMagnify, graphics, strArray[k], font, linePoint, textcolor, charGap);
                    }
                }
            }
            // Only the zoom is undone; the origin translation and rotation remain for the corner
            // mapping.
            graphics.ScaleTransform(1f / curObj.charHZoom, 1f);
            // rect.Y follows the vertical alignment, and a texttextvalign outside 0 to 2 leaves Y
            // at 0.
            rect.X = (int)(((float)origin.X) + 0.5f);
            switch (curObj.texttextvalign)
            {
                case 0:
                    rect.Y = (int)(((float)origin.Y) + 0.5f);
                    break;
                case 1:
                    rect.Y = (int)((((float)origin.Y) - (((float)totalHeight) / 2f)) + 0.5f);
                    break;
                case 2:
                    rect.Y = (int)((((float)origin.Y) - ((float)totalHeight)) + 0.5f);
                    break;
            }
            // Only mode 0 multiplies the reported width by charHZoom. The other modes report
            // totalWidth unzoomed: maxWidth for the squeeze mode and the widest fitted line for
            // mode 2.
            if (curObj.textwidthbeyound == 0)
            {
                rect.Width = (int)((totalWidth * curObj.charHZoom) + 0.5f);
            }
            else
            {
                rect.Width = (int)((totalWidth) + 0.5f);
            }
            rect.Height = (int)((totalHeight) + 0.5f);
            // As in DrawLabelText, translating back by −origin leaves a rotation about the
            // object's position for mapping the corners.
            graphics.TranslateTransform(-origin.X, -origin.Y);
            System.Drawing.Point[] dest = new System.Drawing.Point[] { 
                rect.Location, 
                new System.Drawing.Point(rect.Right, rect.Top), 
                new System.Drawing.Point(rect.Right, rect.Bottom), 
                new System.Drawing.Point(rect.Left, rect.Bottom) };
            graphics.Transform.TransformPoints(dest);
            graphics.ResetTransform();
            // The opposite corners 0 and 2 give the box's min and max, which span the whole
            // rectangle for the right-angle directions.
            int left = dest[0].X < dest[2].X ? dest[0].X : dest[2].X;
            int top = dest[0].Y < dest[2].Y ? dest[0].Y : dest[2].Y;
            int right = dest[0].X > dest[2].X ? dest[0].X : dest[2].X;
            int bottom = dest[0].Y > dest[2].Y ? dest[0].Y : dest[2].Y;
            bounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// 使用GDI引擎打印普通文字，弧形
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawCircularText(Graphics graphics, PointF startPoint, List<LabelObject> objects, LabelObject curObj, float labelMagnify, out Rectangle bounds)
        {
            // Places each character of the text around a circle of circularradius millimetres,
            // inside a square box whose side is the diameter. The Graphics is moved to the box
            // centre and rotated by the direction and then by the start angle. It is then advanced
            // a fixed step per character, and each glyph is drawn centred at a point radiusOffset
            // out from the centre.
            Rectangle rect = new System.Drawing.Rectangle();
            bounds = rect;
            string text = ResolveVariableValues(objects, curObj.datachild_IDs, curObj.Variables, curObj.processasciicontrolchar);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            float dpiX = graphics.DpiX;
            float pixelsPerMm = dpiX / 25.4f * labelMagnify;
            PointF origin = new PointF(startPoint.X + (curObj.Xposition * pixelsPerMm), startPoint.Y + (curObj.Yposition * pixelsPerMm));

            Font font = null;
            float boxWidth;
            // The box side is the diameter in pixels; a radius of 10 mm at 8 px/mm gives 160 px.
            float boxHeight = boxWidth = (curObj.circularradius * 2) * pixelsPerMm;
            try
            {
                if (curObj.fontstyle == 0)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Regular);
                }
                else if (curObj.fontstyle == 1)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Bold);
                }
                else if (curObj.fontstyle == 2)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Italic);
                }
                else if (curObj.fontstyle == 3)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Bold | FontStyle.Italic);
                }
                else if (curObj.fontstyle == 4)
                {
                    font = CreateFont(curObj.textfont, curObj.fontsize * labelMagnify, FontStyle.Underline);
                }
            }
            catch
            {
                font = CreateFont(CommonClass.defaultfontname, curObj.fontsize * labelMagnify, FontStyle.Regular);
            }
            // The whole text is measured only to get a glyph height for the radius offset.
            SizeF textSize = graphics.MeasureString(text, font, 0, textFormat);
            float textHeight = textSize.Height;
            // centerOffset is half the rounded box side; a 160 px box gives 80 px.
            Point centerOffset = new Point((int)(boxWidth + 0.5) / 2, (int)(boxHeight + 0.5) / 2);          //文字中心与圆心偏移
            // Glyph centres sit half a text height inside the circle's edge, so the glyphs stay
            // within the box. A 160 px box with 24 px text gives (int)(136.5) / 2 = 68 px.
            int radiusOffset = (int)((boxWidth - textHeight) + 0.5) / 2;  //圆弧半径与文字高度差二分之一  图片中心与圆弧字体中间位置偏差距离
            // Xposition and Yposition locate the box's top-left corner, and every rotation below
            // happens about the box centre.
            graphics.TranslateTransform(origin.X + centerOffset.X, origin.Y + centerOffset.Y);          //焦点到 标签打印图片区域中心，系统制造了一个新的坐标系
            if (curObj.direction == 1)
            {
                graphics.RotateTransform(270f);
            }
            else if (curObj.direction == 2)
            {
                graphics.RotateTransform(180f);
            }
            else if (curObj.direction == 3)
            {
                graphics.RotateTransform(90f);
            }
            else if (curObj.direction == 4)
            {
                graphics.RotateTransform(315f);
            }
            else if (curObj.direction == 5)
            {
                graphics.RotateTransform(225f);
            }
            else if (curObj.direction == 6)
            {
                graphics.RotateTransform(135f);
            }
            else if (curObj.direction == 7)
            {
                graphics.RotateTransform(45f);
            }
            else
            {
                graphics.RotateTransform(0f);
            }
            Color textcolor = curObj.textcolor;
            Color white = Color.White;
            // Same rule as DrawWrappedText: above 179 DPI at magnification 1, non-white text is
            // drawn black.
            if ((dpiX > 179f) && (labelMagnify == 1f) && (textcolor != Color.White))
            {
                textcolor = Color.Black;
            }
            if (curObj.blackbackground)
            {
                // The rectangle is given relative to the centre, so the background turns with the
                // direction rotation.
                graphics.FillRectangle(new SolidBrush(textcolor), new RectangleF(0 - centerOffset.X, 0 - centerOffset.Y, boxWidth, boxHeight));        //创建一个快矩形区域，计算时基于新的坐标系
            }
            else if (!curObj.transparent)
            {
                graphics.FillRectangle(new SolidBrush(white), new RectangleF(0 - centerOffset.X, 0 - centerOffset.Y, boxWidth, boxHeight));
            }

            // Brush for plain glyphs: the text colour, or white when the background is filled.
            // Outlined glyphs take their colours from the arguments to DrawOutlinedCharacter
            // instead.
            SolidBrush drawBrush = new SolidBrush(textcolor);
            if (curObj.blackbackground)
            {
                drawBrush = new SolidBrush(white);
            }

            // Centring on both axes puts each glyph's centre at the drawing point, so it straddles
            // the rotated radius line.
            StringFormat centerFormat = new StringFormat();
            centerFormat.Alignment = StringAlignment.Center;
            centerFormat.LineAlignment = StringAlignment.Center;

            // changData marks the first character, which is turned to textstartangle instead of by
            // the step.
            bool changData = true;

            //文字旋转角度，一个字符需要的角度,360/字数
            if ((curObj.textradian % 360) == 0)
            {
                // Any multiple of 360, including 0, becomes a full circle, and the value is
                // written back to the object.
                curObj.textradian = 360;
            }
            float stepAngle;
            // A full circle divides by the character count so the last glyph does not land on the
            // first. An arc divides by count − 1 so that the first and last glyphs sit at its two
            // ends. Four characters step 90 degrees over 360 and 60 degrees over 180. A single
            // character on an arc gives an infinite step that is never applied.
            if (curObj.textradian == 360)
            {
                stepAngle = curObj.textradian * 1f / text.Length;
            }
            else
            {
                stepAngle = curObj.textradian * 1f / (text.Length - 1);
            }
            for (int index = 0; index < text.Length; index++)
            {
                char chr;
                // rewindingdirection 0 takes the characters in order; any other value walks the
                // string from the end.
                if (curObj.rewindingdirection == 0)
                {
                    chr = text[index];
                }
                else
                {
                    chr = text[(text.Length - 1) - index];
                }
                // Rotations accumulate on the Graphics, so character n is turned by textstartangle
                // plus n × stepAngle beyond the direction rotation.
                if (changData)
                {
                    graphics.RotateTransform((float)curObj.textstartangle);     //角度开始绘制的字符
                    changData = false;
                }
                else
                {
                    graphics.RotateTransform(stepAngle);                       //间隔角度设置
                }
                // Moves the glyph out to the radius along the rotated up axis. Every per-glyph
                // transform is undone in reverse order afterwards, so only the accumulated
                // rotation carries on to the next character.
                graphics.TranslateTransform(0, -radiusOffset);                      //将文字标签的中心还原到 打印区域的 中心坐标系统上
                //如果是按照逆时针方向绘制
                if (curObj.literaldirection == 1)
                {
                    // literaldirection 1 turns each glyph 180 degrees about its own centre.
                    graphics.RotateTransform(180);
                }
                // charHZoom widens or narrows each glyph about its centre without changing the
                // spacing around the circle.
                graphics.ScaleTransform(curObj.charHZoom, 1);
                // With textoutline the glyph goes to DrawOutlinedCharacter with the outline
                // colour, width and style, filled with textcolor. Otherwise it is drawn with
                // drawBrush.
                if (curObj.textoutline)
                {
                    DrawOutlinedCharacter(graphics, labelMagnify, chr.ToString(), font, curObj.textoutline_lineColor, textcolor, curObj.textoutline_lineWidth, curObj.textoutline_lineStyle, new PointF(0, 0));
                }
                else
                {
                    graphics.DrawString(chr.ToString(), font, drawBrush, 0, 0, centerFormat);
                }
                graphics.ScaleTransform(1 / curObj.charHZoom, 1);
                if (curObj.literaldirection == 1)
                {
                    graphics.RotateTransform(-180);
                }
                graphics.TranslateTransform(0, radiusOffset);
            }
            drawBrush.Dispose();

            // The reported box is the full square at the object's position, however much of the
            // circle the text covers.
            rect.X = (int)(((float)origin.X) + 0.5f);
            rect.Y = (int)(((float)origin.Y) + 0.5f);
            rect.Width = (int)(boxWidth + 0.5f);          //直径 为矩形边距，图片矩形边距
            rect.Height = (int)(boxHeight + 0.5f);         //直径 为矩形边距，图片矩形边距
            graphics.TranslateTransform(-(origin.X + centerOffset.X), -(origin.Y + centerOffset.Y));
            // The corners are used without passing them through the transform, so bounds equals
            // the square itself. A right-angle turn about the centre maps the square onto itself.
            System.Drawing.Point[] dest = new System.Drawing.Point[] { 
                rect.Location, 
                new System.Drawing.Point(rect.Right, rect.Top), 
                new System.Drawing.Point(rect.Right, rect.Bottom), 
                new System.Drawing.Point(rect.Left, rect.Bottom) };

            graphics.ResetTransform();
            // The min and max of opposite corners 0 and 2 rebuild the same square as rect.
            int left = dest[0].X < dest[2].X ? dest[0].X : dest[2].X;
            int top = dest[0].Y < dest[2].Y ? dest[0].Y : dest[2].Y;
            int right = dest[0].X > dest[2].X ? dest[0].X : dest[2].X;
            int bottom = dest[0].Y > dest[2].Y ? dest[0].Y : dest[2].Y;
            bounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);

        }

    }
}
