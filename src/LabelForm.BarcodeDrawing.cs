/*
 * Draws one barcode label object onto a GDI+ surface and reports the screen rectangle it covers.
 * The method resolves the object's text, then makes one of three drawable forms depending on the
 * kind string: a ZXing BitMatrix drawn module by module, a bitmap drawn as is, or a BarcodeLib bar
 * pattern. It sizes the barcode and its optional human-readable text, then places both with
 * translate and rotate transforms on the shared Graphics. EAN-13, EAN-8, UPC-A and UPC-E get fixed
 * digit layouts and taller guard bars; other kinds draw their text as one spaced string. At the
 * end it undoes the offsets, resets the transform, returns the rotated bounding box and writes the
 * measured widths back to the label object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BarcodeLib;
using ZXing.Common;
namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Renders li at refpoint with a printer scale factor and returns its bounding box in rect.
        /// The transform of g is left reset on a normal return. On an early return (empty text,
        /// unknown kind, encoder failure) nothing has been translated yet, so no transform is left
        /// pending. Widths measured here are written back to li in millimetres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawBarcode(Graphics g,PointF refpoint,List<LabelObject> datachild,LabelObject li,float printeroffset,out Rectangle rect)
        {
            // Starts empty, so every early return below hands the caller a zero-size rectangle.
            rect = new Rectangle();
            // Any exception not handled by the inner catches ends in the message box at the
            // bottom, and rect keeps whatever it held at that moment.
            try
            {
                // The data is built from the child objects and variables this object refers to.
                // Empty data means nothing is drawn and rect stays empty.
                string data = ResolveVariableValues(datachild, li.datachild_IDs, li.Variables, li.processasciicontrolchar);
                if(string.IsNullOrEmpty(data)){
                    return;
                }
                // The surface's own DPI, so the same method gives screen-sized output on a 96 dpi
                // preview and device-sized output on a printer surface.
                float vga96dpi = g.DpiX;
                // Width of one barcode module in surface pixels. Example: barcodescale 2 on a 96
                // dpi preview with a 203 dpi printer and printeroffset 1 gives 2 × 96 / 203 ≈
                // 0.946 px. On the 203 dpi printer surface itself it gives 2 px.
                float adjustedspc = li.barcodescale * vga96dpi / this.printerInfo.printerdpi*printeroffset;
                // Five modules thick. This is the pen width of the ITF-14 frame and the extra text
                // offset added for that kind.
                float guardlineheight = adjustedspc * 5.0f;
                bool transparent = li.transparent;
                Color barcolor = li.barcodecolor;
                Color bgcolor = Color.White;
                // On a high-DPI surface at scale factor 1, any non-white bar colour is forced to
                // black, so colour is kept only on low-DPI surfaces.
                if (vga96dpi > 179.0f && printeroffset == 1 && barcolor != Color.White)
                {
                    barcolor = Color.Black;
                }
                // ARGB 0 is fully transparent black and -1 (0xFFFFFFFF) is opaque white. Either
                // would leave the bars invisible on the white background, so both fall back to
                // black.
                int barcolorARGB = barcolor.ToArgb();
                if (barcolorARGB == 0 || barcolorARGB == -1)
                {
                    barcolor = Color.Black;
                }
                // Inverted mode swaps the bar and background colours. It also turns transparency
                // off so the swapped background is painted.
                if (li.blackbackground)
                {
                    Color tmpcolor = barcolor;
                    barcolor = bgcolor;
                    bgcolor = tmpcolor;
                    transparent = false;
                }
                // Only one of these gets a value: bitMatrix for kinds drawn here module by module,
                // matriximage for kinds whose bitmap is painted by a helper, or encodingString
                // (filled below) for linear kinds.
                Bitmap matriximage = null;
                BitMatrix bitMatrix = null;
                string encodingString = "";
                string barcodetext;
                // Kinds are matched by substring, in this order, and the first match wins. A kind
                // string containing two of the keys takes the earlier branch.
                if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46682)) != -1)
                {
                    bitMatrix = EncodeQrCode(data, li.qrversion, li.errorcorrection, li.charencoding);
                }
                else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46826)) != -1)
                {
                    // The bitmap builders get the colours and the transparency flag because they
                    // paint the finished pixels themselves. Nothing here recolours their output.
                    matriximage = CreatePdf417Bitmap(data, li, vga96dpi, printeroffset, transparent, barcolor, bgcolor);
                }
                else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46712)) != -1)
                {
                    matriximage = CreateHanXinBitmap(data, (int)li.barcodescale, li.qrversion, li.errorcorrection, li.charencoding, vga96dpi, printeroffset, transparent, barcolor, bgcolor);
                }
                else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46722)) != -1)
                {
                    bitMatrix = EncodeWithZint(data, li.errorcorrection);
                }
                else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46844)) != -1)
                {
                    matriximage = CreateDataMatrixBitmap(data, (int)li.barcodescale, li.errorcorrection, li.datamatrixShape, vga96dpi, printeroffset, transparent, barcolor, bgcolor);
                }
                else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46888)) != -1)
                {
                    bitMatrix = EncodePdf417(data, li.errorcorrection);
                }
                else
                {
                    // When the data contains table entry 115596, that entry and entry 108408 are
                    // stripped from it before linear encoding.
                    if (data.IndexOf(LocalizedText.StringTable.GetString(115596)) != -1)
                    {
                        data = data.Replace(LocalizedText.StringTable.GetString(108408), "").Replace(LocalizedText.StringTable.GetString(115596), "");
                    }
                    // Linear kinds need an exact match of the whole kind string, unlike the
                    // substring tests used above and below. Several kind strings can map to the
                    // same TYPE.
                    Barcode barcode = new Barcode();
                    TYPE type = TYPE.UNSPECIFIED;
                    string kind = li.barcodekind;
                    if (kind == LocalizedText.StringTable.GetString(47360))
                        type = TYPE.UPCA;
                    else if (kind == LocalizedText.StringTable.GetString(47374))
                        type = TYPE.UPCA;
                    else if (kind == LocalizedText.StringTable.GetString(47410))
                        type = TYPE.UPCE;
                    else if (kind == LocalizedText.StringTable.GetString(47424))
                        type = TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                    else if (kind == LocalizedText.StringTable.GetString(47460))
                        type = TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                    else if (kind == LocalizedText.StringTable.GetString(47034))
                        type = TYPE.EAN13;
                    else if (kind == LocalizedText.StringTable.GetString(47496))
                        type = TYPE.JAN13;
                    else if (kind == LocalizedText.StringTable.GetString(47512))
                        type = TYPE.EAN8;
                    else if (kind == LocalizedText.StringTable.GetString(47526))
                        type = TYPE.ITF14;
                    else if (kind == LocalizedText.StringTable.GetString(46478))
                        type = TYPE.Codabar;
                    else if (kind == LocalizedText.StringTable.GetString(47542))
                        type = TYPE.PostNet;
                    else if (kind == LocalizedText.StringTable.GetString(47560))
                        type = TYPE.BOOKLAND;
                    else if (kind == LocalizedText.StringTable.GetString(46514))
                        type = TYPE.CODE11;
                    else if (kind == LocalizedText.StringTable.GetString(46444))
                        type = TYPE.CODE39;
                    else if (kind == LocalizedText.StringTable.GetString(47590))
                        type = TYPE.CODE39Extended;
                    else if (kind == LocalizedText.StringTable.GetString(46496))
                        type = TYPE.CODE93;
                    else if (kind == LocalizedText.StringTable.GetString(47626))
                        type = TYPE.LOGMARS;
                    else if (kind == LocalizedText.StringTable.GetString(47644))
                        type = TYPE.MSI_Mod10;
                    else if (kind == LocalizedText.StringTable.GetString(47654))
                        type = TYPE.Interleaved2of5;
                    else if (kind == LocalizedText.StringTable.GetString(47694))
                        type = TYPE.Industrial2of5;
                    else if (kind == LocalizedText.StringTable.GetString(47732))
                        type = TYPE.Standard2of5;
                    else if (kind == LocalizedText.StringTable.GetString(43970))
                        type = TYPE.CODE128;
                    else if (kind == LocalizedText.StringTable.GetString(47766))
                        type = TYPE.CODE128A;
                    else if (kind == LocalizedText.StringTable.GetString(47790))
                        type = TYPE.CODE128B;
                    else if (kind == LocalizedText.StringTable.GetString(47814))
                        type = TYPE.CODE128C;
                    else if (kind == LocalizedText.StringTable.GetString(47838))
                        type = TYPE.EAN128;
                    else if (kind == LocalizedText.StringTable.GetString(47866))
                        type = TYPE.EAN128A;
                    else if (kind == LocalizedText.StringTable.GetString(47888))
                        type = TYPE.EAN128B;
                    else if (kind == LocalizedText.StringTable.GetString(47910))
                        type = TYPE.EAN128C;
                    else
                        MessageBox.Show(LocalizedText.StringTable.GetString(141154));
                    // An encoder exception, for example on characters or a length the symbology
                    // rejects, abandons the object silently and leaves rect empty.
                    try
                    {
                        // An unrecognised kind has already shown a message and stays UNSPECIFIED.
                        // It skips encoding, which leaves encodingString empty and ends the method
                        // at the length check below.
                        if (type != TYPE.UNSPECIFIED)
                        {
                            // NeedCheckSum follows code39checknum only for kinds containing the
                            // CODE39 key. Every other linear kind takes it from code39startchar.
                            barcode.Widthratio = li.code39widthratio;
                            if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46444)) != -1)
                                barcode.NeedCheckSum = li.code39checknum;
                            else
                                barcode.NeedCheckSum = li.code39startchar;
                            // The library's own caption is turned off because this method draws
                            // the text itself.
                            barcode.IncludeLabel = false;
                            // Upper-casing keeps the data within the character set these two
                            // subsets encode.
                            if (type == TYPE.CODE128A || type == TYPE.EAN128A)
                                data = data.ToUpper();
                            // EncodedValue is read as a string of '1' (bar) and '0' (space)
                            // modules. data is replaced with RawData so that the text drawn later
                            // matches what the encoder actually used.
                            barcode.Encode2String(type, data);
                            encodingString = barcode.EncodedValue;
                            data = barcode.RawData;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // Also catches the UNSPECIFIED case, where Encode2String was never called.
                    if (encodingString.Length == 0)
                    {
                        return;
                    }
                }
                // barcodetext is the display copy that may be reformatted. data stays raw for the
                // fixed-position digit layouts of the EAN and UPC kinds.
                barcodetext = data;
                // For kinds containing the CODE39 key, the text is upper-cased unless the kind
                // also contains entry 141224. With code39startchar set, it is wrapped on both
                // sides in table entry 6088.
                if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46444)) != -1)
                {
                    if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(141224)) == -1)
                        barcodetext = barcodetext.ToUpper();
                    if (li.code39startchar)
                        barcodetext = LocalizedText.StringTable.GetString(6088) + barcodetext + LocalizedText.StringTable.GetString(6088);
                }
                // Optional display template. An empty template changes nothing. Any exception,
                // such as non-numeric text under a numeric format, skips the assignment at the end
                // and leaves barcodetext as it was.
                if (li.textusetemplate)
                {
                    try
                    {
                        string formatted = "";
                        string template = li.texttemplate;
                        if (template.Length > 0)
                        {
                            // A template with the numeric prefix is used as a .NET numeric format
                            // string on the text parsed as a double.
                            if (template.StartsWith(LocalizedText.StringTable.GetString(141244)))
                            {
                                formatted = Convert.ToDouble(barcodetext).ToString(template);
                            }
                            else if (template.IndexOf(LocalizedText.StringTable.GetString(6862)) == -1 && template.IndexOf(LocalizedText.StringTable.GetString(5856)) == -1)
                            {
                                formatted = template + barcodetext;
                            }
                            else
                            {
                                // Walks the template: each one-character placeholder (entry 6862)
                                // consumes the next text character, the rest placeholder (entry
                                // 5856) consumes all remaining text, and any other character is
                                // copied. Example: text 12345 with the template one-char
                                // placeholder, '-', rest placeholder gives 1-2345. Text left over
                                // after the template ends is dropped, and placeholders reached
                                // after the text runs out add nothing.
                                for (int i = 0; i < template.Length; i++)
                                {
                                    string c = template.Substring(i, 1);
                                    if (string.Compare(c, LocalizedText.StringTable.GetString(6862)) == 0)
                                    {
                                        if (barcodetext.Length > 0)
                                        {
                                            formatted += barcodetext.Substring(0, 1);
                                            if (barcodetext.Length > 1)
                                                barcodetext = barcodetext.Substring(1);
                                            else
                                                barcodetext = "";
                                        }
                                    }
                                    else if (string.Compare(c, LocalizedText.StringTable.GetString(5856)) == 0)
                                    {
                                        if (barcodetext.Length > 0)
                                        {
                                            formatted += barcodetext;
                                            barcodetext = "";
                                        }
                                    }
                                    else
                                    {
                                        formatted += c;
                                    }
                                }
                            }
                            barcodetext = formatted;
                        }
                    }
                    catch
                    {
                    }
                }
                // Millimetres to surface pixels. At 96 dpi and scale factor 1 this is about 3.78
                // px per mm.
                float mm2px = vga96dpi / 25.4f * printeroffset;
                PointF p1 = new PointF();
                PointF p2 = new PointF();
                // barcodeheight starts as the mm height converted to pixels. Matrix kinds replace
                // it with their real pixel height.
                float barcodeWidth = 0, barcodeheight, guardlinebtmheight, barcodeX;
                float spc,space_before_text, labelWidth, labelHeight, textheight, textoffset;
                barcodeheight = (float)li.barcodeheight * mm2px;
                guardlinebtmheight = (float)li.guardlineheight * mm2px;
                space_before_text = labelWidth = labelHeight = textheight = textoffset = 0;
                Font drawFont = null;
                spc = (float)li.chargap * mm2px;
                // Pitch multiplier for PostNet: each module advances 2.2 module widths, leaving a
                // gap between its thin bars.
                barcodeX = 2.2f;
                // For kinds containing entry 46274, the size comes from the symbol itself. If
                // neither a matrix nor a bitmap was produced, the width stays 0 and the height
                // stays at the mm-based value.
                if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46274)) != -1)
                {
                    if (bitMatrix != null)
                    {
                        barcodeWidth  = bitMatrix.Width  * adjustedspc;
                        barcodeheight = bitMatrix.Height * adjustedspc;
                    }
                    else if (matriximage != null)
                    {
                        barcodeWidth  = matriximage.Width;
                        barcodeheight = matriximage.Height;
                    }
                }
                else
                {
                    // The linear width is the module count times the module width. Example: 95
                    // modules at 0.946 px ≈ 89.9 px, or 2.2 times that per module for PostNet.
                    char[] charstm = encodingString.ToCharArray();
                    float computewidth = 0;
                    for (int i = 0; i != charstm.Length; i++)
                    {
                        if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47542)) != -1)
                            computewidth += (adjustedspc * barcodeX);
                        else
                            computewidth += adjustedspc;
                    }
                    barcodeWidth = computewidth;
                }
                // textposition 2 draws no text. Of the others, 0 puts the text under the barcode
                // and 1 puts it above.
                if (li.textposition != 2)
                {
                    try
                    {
                        // fontstyle codes 0 to 4 select Regular, Bold, Italic, Bold Italic and
                        // Underline. If CreateFont throws, the default font in Regular style is
                        // used at the same size.
                        if (li.fontstyle == 0)
                            drawFont = CreateFont(li.textfont, li.fontsize * printeroffset, FontStyle.Regular);
                        else if (li.fontstyle == 1)
                            drawFont = CreateFont(li.textfont, li.fontsize * printeroffset, FontStyle.Bold);
                        else if (li.fontstyle == 2)
                            drawFont = CreateFont(li.textfont, li.fontsize * printeroffset, FontStyle.Italic);
                        else if (li.fontstyle == 3)
                            drawFont = CreateFont(li.textfont, li.fontsize * printeroffset, FontStyle.Bold | FontStyle.Italic);
                        else if (li.fontstyle == 4)
                            drawFont = CreateFont(li.textfont, li.fontsize * printeroffset, FontStyle.Underline);
                    }
                    catch
                    { drawFont = CreateFont(CommonClass.defaultfontname, li.fontsize * printeroffset, FontStyle.Regular); }
                    // Measured with the shared textFormat so the size matches the DrawString calls
                    // that use it later.
                    SizeF stringSize = g.MeasureString(barcodetext, drawFont,0,textFormat);
                    float textwidth  = stringSize.Width;
                    textheight = stringSize.Height;
                    // Justified text: the gap is chosen so the text spans exactly the barcode
                    // width. Example: barcode 100 px, text 70 px, 7 characters gives a gap of (100
                    // − 70) / 6 = 5 px. A gap can turn negative when the text is wider than the
                    // barcode.
                    if (li.textalign == 3 /* Both-sides aligning(ends of both sides are adjusted */ && barcodetext.Length > 1)
                    {
                        spc = (barcodeWidth - textwidth) / (barcodetext.Length - 1);
                    }
                    // Despite its name, space_before_text is the full width of the text including
                    // the gaps between characters.
                    float space_of_values = (barcodetext.Length - 1) * spc;
                    space_before_text = textwidth + space_of_values;
                    textoffset = li.textoffset * mm2px;
                    // For the ITF-14 key, the text is pushed further from the bars by the frame
                    // thickness.
                    if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47526)) != -1)
                        textoffset += guardlineheight;
                    // The label is as wide as the wider of the barcode and its text, and as tall
                    // as the barcode, the offset and one text line together.
                    labelWidth = (barcodeWidth > space_before_text) ? barcodeWidth : space_before_text;
                    labelHeight = barcodeheight + textoffset + textheight;
                }
                else
                {
                    labelWidth = barcodeWidth;
                    // Without text, a positive guard-line height still extends the label downward
                    // so the longer guard bars stay inside it.
                    if (guardlinebtmheight > 0)
                        labelHeight = barcodeheight + guardlinebtmheight;
                    else
                        labelHeight = barcodeheight;
                }
                // EAN-13 digits are laid out at fixed module positions within the bars, so the
                // label width is pinned to the barcode width.
                if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47034)) != -1)
                {
                    labelWidth = barcodeWidth; space_before_text = barcodeWidth;
                }
                // The absolute anchor of the object: the caller's reference point plus the
                // object's millimetre position.
                PointF pos = new PointF(refpoint.X + (float)li.Xposition * mm2px, refpoint.Y + (float)li.Yposition * mm2px);
                float cvratio = mm2px / 1.0f;
                // p1 is the barcode's offset and p2 is the text's offset inside the label. With
                // text below, wider text centres the barcode. Otherwise the text follows
                // textalign: 0 left, 1 right, anything else centred. Example: barcode 100 px, text
                // 80 px, right-aligned gives p2.X = 20, centred gives 10.
                if (li.textposition == 0)
                {
                    if (space_before_text > barcodeWidth)
                    {
                        p1 = new PointF((space_before_text - barcodeWidth) / 2, 0f * cvratio);
                        p2 = new PointF(0f * cvratio, barcodeheight + textoffset);
                    }
                    else
                    {
                        p1 = new PointF(0 * cvratio, 0 * cvratio);
                        if(li.textalign == 0 /*Left-align*/)
                            p2 = new PointF(0 * cvratio, barcodeheight + textoffset);
                        else if (li.textalign == 1 /* Right-align */)
                            p2 = new PointF(barcodeWidth - space_before_text, barcodeheight + textoffset);
                        else
                            p2 = new PointF((barcodeWidth - space_before_text) / 2, barcodeheight + textoffset);
                    }
                }
                else if (li.textposition == 1)
                {
                    // With text above, the barcode moves down by the text height plus the offset,
                    // and the text takes the top row.
                    if (space_before_text < barcodeWidth)
                    {
                        p1 = new PointF(0 * cvratio, textheight + textoffset);
                        if (li.textalign == 0)
                            p2 = new PointF(0 * cvratio, 0f * cvratio);
                        else if (li.textalign == 1)
                            p2 = new PointF(barcodeWidth - space_before_text, 0f * cvratio);
                        else
                            p2 = new PointF((barcodeWidth - space_before_text) / 2, 0f * cvratio);
                    }
                    else
                    {
                        p1 = new PointF((space_before_text - barcodeWidth) / 2, textheight + textoffset);
                        p2 = new PointF(0 * cvratio, 0f * cvratio);
                    }
                }
                else
                {
                    // Without text, the barcode sits at the label origin and p2 is not used.
                    p1 = new PointF(0 * cvratio, 0 * cvratio);
                }
                /* display destination */
                g.TranslateTransform(pos.X, pos.Y);
                // The object is rotated about its anchor point. Codes 1 to 3 turn it by 270, 180
                // and 90 degrees, codes 4 to 7 by 315, 225, 135 and 45 degrees, and any other
                // value leaves it unrotated.
                if (li.direction == 1)
                    g.RotateTransform(270f);                
                else if (li.direction == 2)
                    g.RotateTransform(180f);                
                else if (li.direction == 3)
                    g.RotateTransform(90f);                
                else if (li.direction == 4)
                    g.RotateTransform(315f);
                else if (li.direction == 5)
                    g.RotateTransform(225f);
                else if (li.direction == 6)
                    g.RotateTransform(135f);
                else if (li.direction == 7)
                    g.RotateTransform(45f);
                else
                    g.RotateTransform(0);
                // barcodealign 1 centres the label on the anchor and 2 ends it at the anchor. Any
                // other value starts it there. The shift is applied after rotation, so it follows
                // the rotated axis.
                PointF refpoint2 = new PointF();
                if (li.barcodealign == 1)
                    refpoint2.X = -labelWidth / 2;
                if (li.barcodealign == 2)
                    refpoint2.X = -labelWidth;
                refpoint2.Y = 0;
                g.TranslateTransform(refpoint2.X, refpoint2.Y);
                // A single fill covers the whole label, text area included, before any bars are
                // drawn.
                if (!transparent)
                {
                    g.FillRectangle(new SolidBrush(bgcolor),
                        new RectangleF(0,0,labelWidth, labelHeight));
                }
                // Moves to the barcode's origin inside the label. This is undone right after the
                // barcode is drawn so the text is placed relative to the label.
                g.TranslateTransform(p1.X, p1.Y);
                if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46274)) != -1)
                {
                    if (bitMatrix != null)
                    {
                        // One adjustedspc-sized cell per matrix module. Unset cells are painted in
                        // the background colour only when the label is not transparent.
                        for (int y = 0; y < bitMatrix.Height; y++)
                        {
                            for (int x = 0; x < bitMatrix.Width; x++)
                            {
                                float x1 = x * adjustedspc;
                                float y1 = y * adjustedspc;
                                if (bitMatrix[x, y])
                                {
                                    if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(141254)) != -1)
                                    {
                                        // In the dotted style, modules in the three 7×7 corner
                                        // blocks (top-left, top-right, bottom-left) stay square.
                                        // Every other set module is a circle two-thirds of a cell
                                        // wide, anchored at the cell's top-left corner.
                                        if (x < 7 && y < 7 || x >= bitMatrix.Width - 7 && y < 7 || x < 7 && y >= bitMatrix.Height - 7)
                                        {
                                            g.FillRectangle( new SolidBrush(barcolor),new RectangleF(x1, y1, adjustedspc, adjustedspc));
                                        }
                                        else
                                        {
                                            g.FillEllipse( new SolidBrush(barcolor),new RectangleF(x1, y1, adjustedspc / 1.5f, adjustedspc / 1.5f));
                                        }
                                    }
                                    else
                                    {
                                        g.FillRectangle( new SolidBrush(barcolor),new RectangleF(x1, y1, adjustedspc, adjustedspc));
                                    }
                                }
                                else if (!transparent)
                                {
                                    g.FillRectangle(new SolidBrush(bgcolor),new RectangleF(x1, y1, adjustedspc, adjustedspc));
                                }
                            }
                        }
                        // The Zint-encoded kind also draws table entry 141266 in red at p2. The
                        // font size is scaled by barcodescale, the printer factor and 203 over the
                        // printer's dpi.
                        if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(46722)) != -1)
                        {
                            drawFont = new Font(LocalizedText.StringTable.GetString(121954), li.barcodescale * printeroffset * 203 / this.printerInfo.printerdpi, FontStyle.Regular);
                            DrawSpacedString(g, LocalizedText.StringTable.GetString(141266), drawFont, p2, Color.Red, 0f);
                        }
                    }
                    else if (matriximage != null)
                    {
                        // The helper-made bitmap is drawn at its own size; its scale was already
                        // applied when it was built.
                        g.DrawImage(matriximage, new Point(0, 0));
                    }
                }
                else
                {
                    // charleft is the running x position of the next module. charwidth holds the
                    // bar height despite its name.
                    char[] charstm = encodingString.ToCharArray();
                    float charleft = 0;
                    float charwidth = barcodeheight;
                    // The ITF-14 frame's pen is centred on the barcode's edges, so its inner edge
                    // touches the outer bars and its outer half lies beyond them.
                    if(li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47526)) != -1)
                    {
                        using (Pen pen = new Pen(barcolor, guardlineheight))
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            g.DrawRectangle(pen, 0 - guardlineheight / 2, 0 - guardlineheight / 2, barcodeWidth + guardlineheight, barcodeheight + guardlineheight);
                        }
                    }

                    // Keeps the base module width, because the per-module adjustment below changes
                    // adjustedspc. It is restored after the loop so the text layout uses the
                    // unadjusted width.
                    float adjustedspc_for_EAN13 = adjustedspc;
                    for (int i = 0; i < charstm.Length; i++)
                    {
                        // Bar-width adjustment runs only when baradjustvalue is non-zero,
                        // barcodescale is at least 2, and the adjustment is smaller than the
                        // integer scale. The loops count the run of identical modules that
                        // contains module i.
                        if (li.baradjustvalue != 0 && li.barcodescale >= 2 && li.baradjustvalue < (int)li.barcodescale)
                        {
                            int j;
                            int num_of_equal_chars = 1;
                            for (j = i + 1; j < charstm.Length; j++)
                            {
                                if (charstm[j] != charstm[i])
                                    break;
                                num_of_equal_chars++;
                            }
                            for (j = i - 1; j > -1; j--)
                            {
                                if (charstm[j] != charstm[i])
                                    break;
                                num_of_equal_chars++;
                            }

                            // Bars are widened and spaces narrowed, so each run changes by base ×
                            // adjust / scale in total. Example: base 2 px, scale 2, adjust 1, run
                            // of 3: bar modules become 2 × 7/6 ≈ 2.33 px (run 7 px instead of 6),
                            // and space modules become 2 × 5/6 ≈ 1.67 px (run 5 px).
                            if (charstm[i] == '1')
                                adjustedspc = adjustedspc_for_EAN13 * (num_of_equal_chars * li.barcodescale + li.baradjustvalue) / (num_of_equal_chars * li.barcodescale);
                            else
                                adjustedspc = adjustedspc_for_EAN13 * (num_of_equal_chars * li.barcodescale - li.baradjustvalue) / (num_of_equal_chars * li.barcodescale);
                        }
                        // For the EAN-13 key, modules 11, 13, 57, 59, 103 and 105 become taller.
                        // They grow by the guard-line height, or by half a text line when that
                        // height is 0. Example: height 100, text 20, guard 0 gives 110 px.
                        if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47034)) != -1)
                        {
                            switch (i)
                            {
                                case 11:
                                case 13:
                                case 57:
                                case 59:
                                case 103:
                                case 105:
                                    if (guardlinebtmheight == 0) charwidth = barcodeheight + textheight / 2;
                                    else charwidth = barcodeheight + guardlinebtmheight;
                                    break;
                                default:
                                    charwidth = barcodeheight;
                                    break;
                            }//end swicth
                            // With text above, the taller bars are anchored at the barcode bottom
                            // so they extend upward toward the text. Otherwise they start at the
                            // top and extend downward.
                            if (charstm[i] == '1')
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (!transparent)
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                                
                        }
                        else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47512)) != -1)
                        {
                            // For the EAN-8 key, modules 0, 2, 32, 34, 64 and 66 become taller in
                            // the same way as for EAN-13.
                            switch (i)
                            {
                                case 0:
                                case 2:
                                case 32:
                                case 34:
                                case 64:
                                case 66:
                                    if (guardlinebtmheight == 0) charwidth = barcodeheight + textheight / 2;
                                    else charwidth = barcodeheight + guardlinebtmheight;
                                    break;
                                default:
                                    charwidth = barcodeheight;
                                    break;
                            }//end swicth
                            if (charstm[i] == '1')
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle(new SolidBrush(barcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle(new SolidBrush(barcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (!transparent)
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                        }
                        else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47360)) != -1)
                        {
                            // For the UPC-A key, the taller bars are modules 9 to 18, modules 54
                            // to 57, and every module from 94 on.
                            if (i > 8 && i < 19 || i > 53 && i < 58 || i > 93)
                            {
                                if (guardlinebtmheight == 0) charwidth = barcodeheight + textheight / 2;
                                else charwidth = barcodeheight + guardlinebtmheight;
                            }
                            else
                                charwidth = barcodeheight;
                            if (charstm[i] == '1')
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (!transparent)
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                        }
                        else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47410)) != -1)
                        {
                            // For the UPC-E key, modules before 12 and after 54 become taller.
                            if (i < 12 || i > 54)
                            {
                                if (guardlinebtmheight == 0) charwidth = barcodeheight + textheight / 2;
                                else charwidth = barcodeheight + guardlinebtmheight;
                            }
                            else
                                charwidth = barcodeheight;
                            if (charstm[i] == '1')
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(barcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (!transparent)
                            {
                                if (li.textposition == 1)
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, barcodeheight - charwidth, adjustedspc, charwidth));
                                else
                                    g.FillRectangle( new SolidBrush(bgcolor),
                                        new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                        }
                        else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47542)) != -1)
                        {
                            // PostNet: a '1' is a full-height bar and a '0' is a half-height bar
                            // on the lower half. Gaps are never painted, because the whole label
                            // was already filled.
                            if (charstm[i] == '1')
                            {
                                g.FillRectangle( new SolidBrush(barcolor),
                                    new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (charstm[i] == '0')
                            {
                                g.FillRectangle( new SolidBrush(barcolor),
                                    new RectangleF(charleft, charwidth * 0.5f, adjustedspc, charwidth * 0.5f));
                            }
                        }
                        else
                        {
                            // All other linear kinds draw full-height bars for '1' and background
                            // for '0' when the label is not transparent.
                            if (charstm[i] == '1')
                            {
                                g.FillRectangle( new SolidBrush(barcolor),
                                    new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                            else if (!transparent)
                            {
                                g.FillRectangle( new SolidBrush(bgcolor),
                                    new RectangleF(charleft, 0, adjustedspc, charwidth));
                            }
                        }
                        // PostNet advances 2.2 module widths per module. Every other kind advances
                        // by one, possibly adjusted, module width.
                        if(li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47542)) != -1)
                            charleft += adjustedspc * barcodeX;
                        else
                            charleft += adjustedspc;
                    }
                    // Restores the base module width. The fixed digit positions below are computed
                    // from it.
                    adjustedspc = adjustedspc_for_EAN13;
                }
                // Undoes the barcode offset, so the text is placed from the label origin.
                g.TranslateTransform(-p1.X, -p1.Y);
                /* Text-display */
                if (li.textposition != 2)
                {
                    
                    // EAN-13 digits are drawn from the raw data, not barcodetext, so template and
                    // CODE39 formatting do not apply. Digit 0 sits at x 0, digits 1–6 span 42
                    // modules from module 15, and digits 7–12 span 42 modules from module 61. With
                    // text above they sit at y 3 px.
                    if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47034)) != -1)
                    {
                        float fi_posX = 0;
                        float fi_posY = 0;
                        if (li.textposition == 0)
                            fi_posY = (barcodeheight) + textoffset;
                        else if (li.textposition == 1)
                            fi_posY = 3;
                        g.DrawString(data.Substring(0, 1), drawFont, (Brush)new SolidBrush(barcolor),
                            (float)0, fi_posY, textFormat);
                        fi_posX = 15 * adjustedspc;
                        float total_width = 0;
                        char[] fi_leftside = data.Substring(1, 6).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        // The space left over is shared among the 5 gaps between 6 digits.
                        // Example: module 2 px and digits totalling 60 px give (84 − 60) / 5 = 4.8
                        // px.
                        spc = (42 * adjustedspc - total_width) / 5;
                        PointF fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                        fi_posX = 61 * adjustedspc;
                        total_width = 0;
                        fi_leftside = data.Substring(7, 6).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (42 * adjustedspc - total_width) / 5;
                        fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                    }
                    else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47512)) != -1)
                    {
                        float fi_posX = 0;
                        float fi_posY = 0;

                        if (li.textposition == 0)
                            fi_posY = (barcodeheight) + textoffset;
                        else if (li.textposition == 1)
                            fi_posY = 3;
                        fi_posX = 4 * adjustedspc;
                        float total_width = 0;
                        char[] fi_leftside = data.Substring(0, 4).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (28 * adjustedspc - total_width) / 3;
                        PointF fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                        fi_posX = 36 * adjustedspc;
                        total_width = 0;
                        fi_leftside = data.Substring(4, 4).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (28 * adjustedspc - total_width) / 3;
                        fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                    }
                    else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47360)) != -1)
                    {
                        float fi_posX = 0;
                        float fi_posY = 0;

                        if (li.textposition == 0)
                            fi_posY = (barcodeheight) + textoffset;
                        else if (li.textposition == 1)
                            fi_posY = 3;
                        g.DrawString(data.Substring(0, 1), drawFont, (Brush)new SolidBrush(barcolor),
                            (float)0, fi_posY, textFormat);
                        fi_posX = 19 * adjustedspc;
                        float total_width = 0;
                        char[] fi_leftside = data.Substring(1, 5).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (35 * adjustedspc - total_width) / 4;
                        PointF fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                        fi_posX = 59 * adjustedspc;
                        total_width = 0;
                        fi_leftside = data.Substring(6, 5).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (35 * adjustedspc - total_width) / 4;
                        fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                        fi_posX = 104 * adjustedspc;
                        g.DrawString(data.Substring(11, 1), drawFont, (Brush)new SolidBrush(barcolor),
                            (float)fi_posX, fi_posY, textFormat);
                    }
                    else if (li.barcodekind.IndexOf(LocalizedText.StringTable.GetString(47410)) != -1)
                    {
                        float fi_posX = 0;
                        float fi_posY = 0;

                        if (li.textposition == 0)
                            fi_posY = (barcodeheight) + textoffset;
                        else if (li.textposition == 1)
                            fi_posY = 3;
                        g.DrawString(data.Substring(0, 1), drawFont, (Brush)new SolidBrush(barcolor),
                            (float)0, fi_posY, textFormat);
                        fi_posX = 12 * adjustedspc;
                        float total_width = 0;
                        char[] fi_leftside = data.Substring(1, 6).ToCharArray();
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            total_width += csize.Width;
                        }
                        spc = (42 * adjustedspc - total_width) / 5;
                        PointF fi_refpoint = new PointF(fi_posX, fi_posY);
                        foreach (char c in fi_leftside)
                        {
                            SizeF csize = g.MeasureString(c.ToString(), drawFont, 0, textFormat);
                            Brush previewBrush = new SolidBrush(barcolor);
                            g.DrawString(c.ToString(), drawFont, previewBrush, fi_refpoint, textFormat);
                            fi_refpoint.X += csize.Width + spc;
                        }
                        fi_posX = 60 * adjustedspc;
                        g.DrawString(data.Substring(7, 1), drawFont, (Brush)new SolidBrush(barcolor),
                            (float)fi_posX, fi_posY, textFormat);
                    }
                    else
                    {
                        // Every other kind draws the formatted barcodetext at p2 with the gap spc
                        // computed during layout.
                        DrawSpacedString(g, barcodetext, drawFont, p2, barcolor, spc);
                    }                                        
                }
                // Drops the alignment shift. What remains is the anchor translation and the
                // rotation.
                g.TranslateTransform(-refpoint2.X, -refpoint2.Y);
                // The unrotated label box in surface coordinates, with each value rounded to the
                // nearest pixel by adding 0.5.
                rect.X = (int)(pos.X + refpoint2.X + 0.5f);
                rect.Y = (int)(pos.Y + 0.5f);
                rect.Width = (int)(labelWidth + 0.5f);
                rect.Height = (int)(labelHeight + 0.5f);
                // After this step, the transform left on g is the rotation about the anchor
                // combined with whatever transform g had on entry. That combined transform maps
                // the box's four corners to where they were drawn.
                g.TranslateTransform(-pos.X, -pos.Y);
                Point[] rotation = { rect.Location, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom) };
                g.Transform.TransformPoints(rotation);
                // Leaves g with the identity transform for the caller.
                g.ResetTransform();
                // The returned box is built from the first and third transformed corners only,
                // taking the smaller and larger x and y of the two.
                int left = rotation[0].X < rotation[2].X ? rotation[0].X : rotation[2].X;
                int top = rotation[0].Y < rotation[2].Y ? rotation[0].Y : rotation[2].Y;
                int right = rotation[0].X < rotation[2].X ? rotation[2].X : rotation[0].X;
                int bottom = rotation[0].Y < rotation[2].Y ? rotation[2].Y : rotation[0].Y;
                rect = Rectangle.FromLTRB(left, top, right, bottom);
                // Stores the bar width and the full label width back on the object in millimetres.
                li.barcodeWidth = barcodeWidth / mm2px;
                li.barcodetextWidth = labelWidth / mm2px;
            }
            catch (Exception e)
            {
                // Any failure is reported in a message box with ServiceNotification, and the
                // object is left partly drawn.
                MessageBox.Show(e.Message, LocalizedText.StringTable.GetString(141286), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);
            }
        }
    }
}
