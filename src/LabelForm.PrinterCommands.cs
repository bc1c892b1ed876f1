/*
 * Turns one label of a sheet into printer command bytes, walking the label's objects in list order
 * and branching on how each object's name starts: barcode, text, line, rectangle, image or RFID.
 * Each branch converts millimetre positions to printer dots, joins string-table pieces with the
 * numbers into command text and appends the encoded bytes to one buffer; image bitmaps alone go in
 * as raw bytes. Data that ResolveVariableText flags as variable is sent as a numbered record
 * marker instead of literal text. Form state shared between calls, such as currentCopyIndex,
 * currentprintnum and RFIDDatomicity, is read and advanced, and IncrementSerials runs when a copy
 * group completes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Strings = LannoVel.LocalizedText.StringTable;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Builds the command bytes for the label in sheet cell (x, y), emitting objects in list
        /// order. Positions are in millimetres and are turned into printer dots with dpi / 25.4.
        /// Each call also moves the copy-group state, the print counters and the serials on by one
        /// label, so it must be made exactly once per printed label, in print order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] BuildLabelCommands(List<LabelObject> lebjects, int x, int y, Encoding encoding)
        {
            // Holds every command of this label in emit order and becomes the returned array only
            // at the end. An object left early with continue, such as an image whose file is
            // missing or RFID byte data that fails the hex check, adds nothing, while commands
            // already added by earlier objects stay in place.
            List<byte> tmpbytebuffer = new List<byte>();
            // Scratch string for one object's command text, shared by every object kind, not only
            // barcodes. It is declared outside the loop, so a branch has to assign it before
            // appending to it; the RFID branch does this by setting it to empty first.
            string barcode_barcodestr = "";
            // Becomes true once the loop reaches an RFID object that is not skipped by the hex
            // check. It is read only after the loop, so printednum_RFID moves by at most one per
            // label.
            bool hasRFID = false;

            //本次标签偏移位置
            float printxoffset = leftOffset + horizontalOffset + (labelWidth + labelColumnGap) * x;
            // Together with the line above, this is the millimetre position of cell (x, y): a
            // column step is one label width plus the column gap, and a row step one label height
            // plus the row gap. With leftOffset 2, horizontalOffset 0, labelWidth 40,
            // labelColumnGap 3 and x 2, X is 2 + 43 * 2 = 88 mm. horizontalOffset shifts X only; Y
            // has no matching extra term.
            float printyoffset = topOffset + (labelHeight + labelRowGap) * y;
            // pageStartLocation 1 mirrors the column order, 2 mirrors the row order and 3 mirrors
            // both. 0, or any value outside 1 to 3, keeps the order computed above.
            if (pageStartLocation != 0)
            {
                // The mirrored index counts from the far end of the sheet, so it relies on x lying
                // in 0 to labelColumnCount - 1 and y in 0 to labelRowCount - 1; the counts come
                // from the form, not from the arguments.
                if (pageStartLocation == 1)
                {
                    // With 3 columns, x = 0 prints in column 2 and x = 2 in column 0.
                    printxoffset = leftOffset + horizontalOffset + (labelWidth + labelColumnGap) * (labelColumnCount - x - 1);
                    // Rows keep their order in this case, so Y equals the unmirrored value.
                    printyoffset = topOffset + (labelHeight + labelRowGap) * y;
                }
                else if (pageStartLocation == 2)
                {
                    printxoffset = leftOffset + horizontalOffset + (labelWidth + labelColumnGap) * x;
                    // Mirrors rows only: with 4 rows, y = 0 prints in row 3 and y = 3 in row 0,
                    // while columns keep the order x gives.
                    printyoffset = topOffset + (labelHeight + labelRowGap) * (labelRowCount - y - 1);
                }
                else if (pageStartLocation == 3)
                {
                    // Both axes mirrored: on a 3-column, 4-row sheet, cell (0, 0) prints in column
                    // 2, row 3, and cell (2, 3) in column 0, row 0.
                    printxoffset = leftOffset + horizontalOffset + (labelWidth + labelColumnGap) * (labelColumnCount - x - 1);
                    printyoffset = topOffset + (labelHeight + labelRowGap) * (labelRowCount - y - 1);
                }
            }
            // Converts millimetres to dots. At 203 dpi, 85 mm becomes 85 * 203 / 25.4 ≈ 679.3. It
            // stays a float so that each object rounds its own sum once.
            PointF printleftoffset = new PointF(printxoffset * printerInfo.printerdpi / 25.4f, printyoffset * printerInfo.printerdpi / 25.4f);

            //每组的第一张标签先处理变量
            if (currentCopyIndex == 0)
            {
                // Variables are resolved only on the first label of a copy group, so every copy in
                // the group prints the same values. The group is reset at the end of this method
                // once copyCount labels are done.
                ResolveVariables(lebjects);
            }

            //文本循环标记的编号
            int recidnum = 1;

            // Shared by encoder types 1 to 3 so their setup command goes out once per label.
            bool RFIDrelatedtolabel = false;
            // Numbers chunked RFID writes across all RFID objects of this label. It restarts at 1
            // for every label.
            RFIDDatomicity = 1;
            // Objects are handled strictly in list order, so that order decides the order commands
            // reach the printer, the numbering of record markers and the numbering of chunked RFID
            // writes. The kind is picked with a case-sensitive StartsWith on ObjectName; a name
            // that starts with none of the six prefixes emits nothing, and the loop moves on.
            for (int i = 0; i < lebjects.Count; i++)
            {
                // Set by ResolveVariableText. When true, the data is replaced by a record marker
                // and the command uses the marker delimiters instead of the literal-data ones.
                bool variablesubstitution = false;
                //打印条码
                if (lebjects[i].ObjectName.StartsWith("barcode"))
                {
                    // Each recognised designer kind name maps to a printer kind code. An unmatched
                    // name falls to the final else, whose code differs from this starting value.
                    // string.Compare is case-sensitive, so the names must match exactly.
                    string barcode_barcodekind = Strings.GetString(5666);

                    #region 条码的品种
                    // 转换部分条码代码
                    if (string.Compare(lebjects[i].barcodekind, Strings.GetString(43970)) == 0)
                    {
                        // The first designer name maps to the code the variable already holds, so
                        // this assignment leaves the value unchanged.
                        barcode_barcodekind = Strings.GetString(5666);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47766)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162182);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47790)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162190);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47814)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162198);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(162206)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162250);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47034)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162258);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47512)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162268);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(46444)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(5758);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47590)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162278);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(46496)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(6034);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47654)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(5712);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47360)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162286);
                    }
                    else if (string.Compare(lebjects[i].barcodekind, Strings.GetString(47410)) == 0)
                    {
                        barcode_barcodekind = Strings.GetString(162296);
                    }
                    else
                    {
                        // Each comparison above needs an exact match, while the command branches
                        // below choose a format by substring search on barcodekind. The
                        // two-dimensional branches below never read barcode_barcodekind, so for
                        // them the code chosen here is not sent.
                        barcode_barcodekind = Strings.GetString(162306);
                    }
                    #endregion

                    // Builds the object's data from its child IDs and Variables and reports
                    // through the out flag whether the data is variable. That flag decides, for
                    // the whole object, whether the commands below carry a record marker or this
                    // text, and it also switches the strings placed around the data.
                    string barcode_data = ResolveVariableText(lebjects, lebjects[i].datachild_IDs, lebjects[i].Variables, out variablesubstitution, lebjects[i].processasciicontrolchar);
                    // Both of the first two strings are replaced by the third before the data goes
                    // into a command.
                    barcode_data = barcode_data.Replace(Strings.GetString(108408), Strings.GetString(162314)).Replace(Strings.GetString(115596), Strings.GetString(162314));

                    // Converts bar height from millimetres to dots, rounded to nearest: 10 mm at
                    // 300 dpi is 118.1, giving 118.
                    int barcode_height = (int)(lebjects[i].barcodeheight * printerInfo.printerdpi / 25.4f + 0.5f);

                    // Point sizes map to printer font ids 1 to 5. Above 24 points, font 4 at
                    // double scale is used instead of a larger id.
                    int barcode_textfontid = 1;
                    // The scale goes into both scale fields of the readable-text command and also
                    // multiplies the run-length estimate below.
                    int barcode_humantextscale = 1;
                    //字体大小设置
                    if (lebjects[i].fontsize <= 6)
                    {
                        barcode_textfontid = 1;
                    }
                    else if (lebjects[i].fontsize <= 8)
                    {
                        barcode_textfontid = 2;
                    }
                    else if (lebjects[i].fontsize <= 12)
                    {
                        // Each band includes its upper bound: 10 points gives font 3, 12 points
                        // still gives font 3, and 6.5 points gives font 2.
                        barcode_textfontid = 3;
                    }
                    else if (lebjects[i].fontsize <= 16)
                    {
                        barcode_textfontid = 4;
                    }
                    else if (lebjects[i].fontsize <= 24)
                    {
                        barcode_textfontid = 5;
                    }
                    else
                    {
                        barcode_textfontid = 4;
                        // Every size above 24 points, whether 30 or 72, gets this same font 4 at
                        // double scale, so larger designer sizes do not print larger readable
                        // text.
                        barcode_humantextscale = 2;
                    }

                    // Estimated run length of the readable text in dots: per-character width times
                    // the count, plus one gap between each pair, times the scale. At 203 dpi with
                    // font 3 and 10 characters this is 10 * 12 + 9 * 2 = 138. Empty data gives
                    // minus one gap.
                    int barcode_humantextheight = 0;//打印可识别码所占的高度
                    // Only 203 and 300 dpi have their own tables. Every other resolution uses the
                    // last one.
                    if (printerInfo.printerdpi == 203)
                    {
                        // At 203 dpi font 5 has its own width of 32 dots and a gap of 3; fonts 1
                        // to 4 grow by 2 dots per id, giving 8, 10, 12 and 14, all with a gap of
                        // 2.
                        if (barcode_textfontid == 5)
                        {
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * 32 + (barcode_data.Length - 1) * 3);
                        }
                        else
                        {
                            // Font 2 with 5 characters gives 5 * 10 + 4 * 2 = 58 dots; font 4 at
                            // scale 2 with the same 5 characters gives 2 * (5 * 14 + 4 * 2) = 156.
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * (8 + 2 * (barcode_textfontid - 1)) + (barcode_data.Length - 1) * 2);
                        }
                    }
                    else if (printerInfo.printerdpi == 300)
                    {
                        if (barcode_textfontid == 5)
                        {
                            // At 300 dpi font 5 is 48 dots per character with a gap of 3, so 4
                            // characters take 4 * 48 + 3 * 3 = 201 dots.
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * 48 + (barcode_data.Length - 1) * 3);
                        }
                        else
                        {
                            // Fonts 1 to 4 are 12, 16, 20 and 24 dots wide, with a gap of 2 for
                            // fonts 1 and 2 and 3 for fonts 3 and 4. Font 4 at scale 2 with 6
                            // characters gives 2 * (6 * 24 + 5 * 3) = 318.
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * (12 + 4 * (barcode_textfontid - 1)) + (barcode_data.Length - 1) * (barcode_textfontid <= 2 ? 2 : 3));
                        }
                    }
                    else
                    {
                        if (barcode_textfontid == 5)
                        {
                            // Any other dpi uses the largest figures: font 5 is 76 dots per
                            // character with a gap of 6.
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * 76 + (barcode_data.Length - 1) * 6);
                        }
                        else
                        {
                            // Fonts 1 to 4 are 24, 32, 40 and 48 dots wide with a gap of 4 or 6,
                            // so a 400-dpi and a 600-dpi printer get the same estimate.
                            barcode_humantextheight = barcode_humantextscale * (barcode_data.Length * (24 + 8 * (barcode_textfontid - 1)) + (barcode_data.Length - 1) * (barcode_textfontid <= 2 ? 4 : 6));
                        }
                    }

                    // Where used for centring, the bound is scaled by dpi / UnitScale /
                    // zoomFactor, unlike Xposition and Yposition, which use dpi / 25.4.
                    Rectangle barcodebound = lebjects[i].GetBound();
                    // The label offset and the object's own millimetre position are added as
                    // floats and rounded once, to the nearest dot. With a label offset of 679.3
                    // dots and Xposition 5 mm at 203 dpi, about 39.96 dots, X is (int)(719.26 +
                    // 0.5) = 719.
                    Point barcodestartposition = new Point((int)(printleftoffset.X + lebjects[i].Xposition * printerInfo.printerdpi / 25.4f + 0.5f),
                        (int)(printleftoffset.Y + lebjects[i].Yposition * printerInfo.printerdpi / 25.4f + 0.5f));

                    //条码偏离检查
                    if (barcodestartposition.X < 1)
                    {
                        // Clamping keeps both coordinates at 1 or more when the offsets or the
                        // position push the object past the top-left edge.
                        barcodestartposition.X = 1;
                    }
                    if (barcodestartposition.Y < 1)
                    {
                        barcodestartposition.Y = 1;
                    }

                    // Starts as the designer's direction; the swap and the range check below
                    // rewrite it before any placement or command reads it, so the readable-text
                    // placement and the command always use the same number.
                    int directionnum = lebjects[i].direction;

                    #region 条码方向
                    // For kinds whose name lacks the first marker or contains the second,
                    // directions 1 and 3 are swapped. Other kinds keep the designer's number.
                    if (lebjects[i].barcodekind.IndexOf(Strings.GetString(162334)) == -1 || lebjects[i].barcodekind.IndexOf(Strings.GetString(46826)) != -1)
                    {
                        if (lebjects[i].direction == 3)
                        {
                            directionnum = 1;
                        }
                        else if (lebjects[i].direction == 1)
                        {
                            directionnum = 3;
                        }
                    }

                    // Values above 3 fall back to 0. Negative values pass through unchanged.
                    if (directionnum > 3)
                    {
                        directionnum = 0;
                    }
                    #endregion

                    #region 条码可识别码起始位置
                    // Stays at (0, 0) when directionnum is negative, because none of the four
                    // cases below matches; a readable-text command would then carry 0, 0 as its
                    // position.
                    Point barcodehumantextstartposition = new Point(0, 0);
                    // The readable text sits beyond the bars along the barcode's depth, at barcode
                    // height plus textoffset, and is centred along its length. For direction 0, a
                    // 400-dot bound and a 138-dot run start the text 131 dots right of the
                    // barcode's X. A run longer than the bound gives a negative centring offset,
                    // so the text starts before the bars.
                    if (directionnum == 0)
                    {
                        // The centring term uses integer division, which truncates toward zero: a
                        // spare of 263 dots gives 131, and a spare of -15 gives -7.
                        barcodehumantextstartposition = new Point(barcodestartposition.X + ((int)(barcodebound.Width * printerInfo.printerdpi / UnitScale / zoomFactor + 0.5f) - barcode_humantextheight) / 2,
                            barcodestartposition.Y + barcode_height + (int)(lebjects[i].textoffset * printerInfo.printerdpi / 25.4f + 0.5f));
                    }
                    else if (directionnum == 3)
                    {
                        // Direction 3 moves X by bar height plus textoffset, both in dots, and
                        // subtracts half the spare height from Y: a 400-dot bound height and a
                        // 138-dot run give Y minus 131.
                        barcodehumantextstartposition = new Point(barcodestartposition.X + barcode_height + (int)(lebjects[i].textoffset * printerInfo.printerdpi / 25.4f + 0.5f),
                            barcodestartposition.Y - ((int)(barcodebound.Height * printerInfo.printerdpi / UnitScale / zoomFactor + 0.5f) - barcode_humantextheight) / 2);
                    }
                    else if (directionnum == 1)
                    {
                        // Directions 1 and 2 mirror the offsets of 3 and 0, subtracting instead of
                        // adding.
                        barcodehumantextstartposition = new Point(barcodestartposition.X - barcode_height - (int)(lebjects[i].textoffset * printerInfo.printerdpi / 25.4f + 0.5f),
                           barcodestartposition.Y + ((int)(barcodebound.Height * printerInfo.printerdpi / UnitScale / zoomFactor + 0.5f) - barcode_humantextheight) / 2);
                    }
                    else if (directionnum == 2)
                    {
                        // Direction 2 subtracts both terms, so the text lands on the opposite side
                        // from direction 0 along each axis.
                        barcodehumantextstartposition = new Point(barcodestartposition.X - ((int)(barcodebound.Width * printerInfo.printerdpi / UnitScale / zoomFactor + 0.5f) - barcode_humantextheight) / 2,
                            barcodestartposition.Y - barcode_height - (int)(lebjects[i].textoffset * printerInfo.printerdpi / 25.4f + 0.5f));
                    }
                    #endregion

                    //打印条码之前加入循环标记
                    if (variablesubstitution)
                    {
                        // Emits a record marker before the command, numbered from 1 on each label
                        // in object order. The data field then carries the same marker text
                        // without its closing brace, and the number moves on so the next variable
                        // field gets its own.
                        tmpbytebuffer.AddRange(encoding.GetBytes("{RecID" + recidnum.ToString() + "}"));
                        barcode_data = "{RecID" + recidnum.ToString();
                        recidnum++;
                    }

                    // Rounds the bar multiplier to nearest: 1.4 gives 1, 1.5 gives 2, and anything
                    // below 0.5 gives 0.
                    int barcode_barwidthzoom = (int)(lebjects[i].barcodescale + 0.5f);
                    // These kinds get a separate readable-text command, which only textposition 2
                    // suppresses. The placement computed above does not depend on textposition.
                    if (lebjects[i].barcodekind.IndexOf(Strings.GetString(162380)) != -1 || lebjects[i].barcodekind.IndexOf(Strings.GetString(46496)) != -1)
                    {
                        // The marker form and the literal form differ only in the strings around
                        // barcode_data. The marker form closes with the same string that also ends
                        // line, box and image commands, while the literal form wraps the data in
                        // its own opening and closing strings.
                        if (variablesubstitution)
                        {
                            #region 条码打印命令
                            // Fields, in order: start X, start Y, direction, the printer kind
                            // code, the bar multiplier twice, bar height in dots, then the marker.
                            // Sending the same multiplier in both width fields gives these kinds a
                            // 1:1 ratio, unlike the code39 and fixed-ratio branches below.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                   + Strings.GetString(6168) + barcodestartposition.Y
                                                   + Strings.GetString(6168) + directionnum
                                                   + Strings.GetString(6168) + barcode_barcodekind
                                                   + Strings.GetString(6168) + barcode_barwidthzoom
                                                   + Strings.GetString(6168) + barcode_barwidthzoom
                                                   + Strings.GetString(6168) + barcode_height
                                                   + Strings.GetString(162400) + barcode_data + Strings.GetString(108408);
                            if (lebjects[i].textposition != 2)
                            {
                                // The readable line is a separate text command at
                                // barcodehumantextstartposition with the same direction, the font
                                // id and the scale twice, followed by the same marker as the bars,
                                // so both carry identical content.
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162400) + barcode_data + Strings.GetString(108408);
                            }
                            #endregion
                        }
                        else
                        {
                            #region 条码打印命令
                            // Literal form of the same pair of commands; field order and values
                            // match the marker form above.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                   + Strings.GetString(6168) + barcodestartposition.Y
                                                   + Strings.GetString(6168) + directionnum
                                                   + Strings.GetString(6168) + barcode_barcodekind
                                                   + Strings.GetString(6168) + barcode_barwidthzoom
                                                   + Strings.GetString(6168) + barcode_barwidthzoom
                                                   + Strings.GetString(6168) + barcode_height
                                                   + Strings.GetString(162410) + barcode_data + Strings.GetString(162422);
                            if (lebjects[i].textposition != 2)
                            {
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162410) + barcode_data + Strings.GetString(162422);
                            }
                            #endregion
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(47034)) != -1 || lebjects[i].barcodekind.IndexOf(Strings.GetString(47512)) != -1 ||
                              lebjects[i].barcodekind.IndexOf(Strings.GetString(47360)) != -1 || lebjects[i].barcodekind.IndexOf(Strings.GetString(47410)) != -1)
                    {
                        // These four kinds never get a separate readable-text command.
                        if (variablesubstitution)
                        {
                            #region 条码打印命令
                            // These kinds put a different string before the data than the kinds
                            // above, in both the marker and the literal form.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(6168) + directionnum
                                                  + Strings.GetString(6168) + barcode_barcodekind
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + barcode_height
                                                  + Strings.GetString(162432) + barcode_data + Strings.GetString(108408);
                            #endregion
                        }
                        else
                        {
                            #region 条码打印命令
                            // Literal form; only the strings around the data differ from the
                            // marker form above.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(6168) + directionnum
                                                  + Strings.GetString(6168) + barcode_barcodekind
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + barcode_height
                                                  + Strings.GetString(162442) + barcode_data + Strings.GetString(162422);
                            #endregion
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(46444)) != -1)
                    {
                        // With a multiplier of 2 and a code39widthratio of 3, the two width fields
                        // read 2 and 6.
                        if (variablesubstitution)
                        {
                            #region 条码打印命令
                            // The wide element is the narrow width times code39widthratio.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                          + Strings.GetString(6168) + barcodestartposition.Y
                                                          + Strings.GetString(6168) + directionnum
                                                          + Strings.GetString(6168) + barcode_barcodekind
                                                          + Strings.GetString(6168) + barcode_barwidthzoom
                                                          + Strings.GetString(6168) + (barcode_barwidthzoom * lebjects[i].code39widthratio).ToString()
                                                          + Strings.GetString(6168) + barcode_height
                                                          + Strings.GetString(162400) + barcode_data + Strings.GetString(108408);
                            if (lebjects[i].textposition != 2)
                            {
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162400) + barcode_data + Strings.GetString(108408);
                            }
                            #endregion
                        }
                        else
                        {
                            #region 条码打印命令
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                          + Strings.GetString(6168) + barcodestartposition.Y
                                                          + Strings.GetString(6168) + directionnum
                                                          + Strings.GetString(6168) + barcode_barcodekind
                                                          + Strings.GetString(6168) + barcode_barwidthzoom
                                                          + Strings.GetString(6168) + (barcode_barwidthzoom * lebjects[i].code39widthratio).ToString()
                                                          + Strings.GetString(6168) + barcode_height
                                                          + Strings.GetString(162410) + barcode_data + Strings.GetString(162422);
                            if (lebjects[i].textposition != 2)
                            {
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162410) + barcode_data + Strings.GetString(162422);
                            }
                            #endregion
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(47654)) != -1)
                    {
                        if (variablesubstitution)
                        {
                            #region 条码打印命令
                            // This kind uses a fixed 2:1 wide-to-narrow ratio.
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(6168) + directionnum
                                                  + Strings.GetString(6168) + barcode_barcodekind
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + (barcode_barwidthzoom * 2)
                                                  + Strings.GetString(6168) + barcode_height
                                                  + Strings.GetString(162432) + barcode_data + Strings.GetString(108408);
                            #endregion
                        }
                        else
                        {
                            #region 条码打印命令
                            barcode_barcodestr = Strings.GetString(3746) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(6168) + directionnum
                                                  + Strings.GetString(6168) + barcode_barcodekind
                                                  + Strings.GetString(6168) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + (barcode_barwidthzoom * 2)
                                                  + Strings.GetString(6168) + barcode_height
                                                  + Strings.GetString(162442) + barcode_data + Strings.GetString(162422);
                            #endregion
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(162454)) != -1)
                    {
                        // For rotated directions the start point is pulled back by the bound so
                        // the symbol keeps covering the designer box: direction 1 moves up, 2
                        // moves left and up, and 3 moves left.
                        if (directionnum == 1)
                        {
                            // The shift uses the raw width and height returned by GetBound,
                            // without the dpi / UnitScale / zoomFactor scaling that the
                            // readable-text placement applies to the same bound.
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 2)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 3)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                        }
                        if (variablesubstitution)
                        {
                            // Two-dimensional commands start with their own opening string and put
                            // a fixed label before each field: start X, start Y, direction, the
                            // multiplier, errorcorrection as stored on the object, then the
                            // marker. No readable-text command follows this kind.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162462) + directionnum
                                                  + Strings.GetString(162484) + barcode_barwidthzoom
                                                  + Strings.GetString(162492) + lebjects[i].errorcorrection
                                                  + Strings.GetString(162506) + barcode_data + Strings.GetString(108408);
                        }
                        else
                        {
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162462) + directionnum
                                                  + Strings.GetString(162484) + barcode_barwidthzoom
                                                  + Strings.GetString(162492) + lebjects[i].errorcorrection
                                                  + Strings.GetString(162518) + barcode_data + Strings.GetString(162422);
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(46844)) != -1)
                    {
                        if (directionnum == 1)
                        {
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 2)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 3)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                        }
                        if (variablesubstitution)
                        {
                            // This kind sends no error-correction field; only the direction and
                            // the multiplier precede the data.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162532) + directionnum
                                                  + Strings.GetString(162554) + barcode_barwidthzoom
                                                  + Strings.GetString(6168) + barcode_data + Strings.GetString(108408);
                        }
                        else
                        {
                            // The literal form here wraps the data in the same opening and closing
                            // strings as the literal text commands.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162532) + directionnum
                                                  + Strings.GetString(162554) + barcode_barwidthzoom
                                                  + Strings.GetString(162562) + barcode_data + Strings.GetString(162422);
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(46826)) != -1)
                    {
                        // Unlike the other two-dimensional branches, the start point is not
                        // shifted for rotation, and a readable line may follow.
                        if (variablesubstitution)
                        {
                            // Row height is the bar height divided by the row count, rounded: 120
                            // dots over 10 rows gives 12.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162570) + barcode_barwidthzoom
                                                  + Strings.GetString(162602) + (int)(1f * barcode_height / lebjects[i].pdf417_rows_auto + 0.5f)
                                                  + Strings.GetString(162484) + lebjects[i].pdf417_rows_auto
                                                  + Strings.GetString(162610) + lebjects[i].pdf417_columns_auto
                                                  + Strings.GetString(162618) + directionnum
                                                  + Strings.GetString(6168) + barcode_data + Strings.GetString(108408);
                            // In the marker form the readable line carries the marker too, so
                            // symbol and text take the same record marker.
                            if (lebjects[i].textposition != 2)
                            {
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162400) + barcode_data + Strings.GetString(108408);
                            }
                        }
                        else
                        {
                            // Unlike the other two-dimensional kinds, this one sends the direction
                            // last, after the row and column counts, and sends barcode_height only
                            // through the derived row height, never as its own field.
                            // pdf417_rows_auto and pdf417_columns_auto are sent as stored.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162570) + barcode_barwidthzoom
                                                  + Strings.GetString(162602) + (int)(1f * barcode_height / lebjects[i].pdf417_rows_auto + 0.5f)
                                                  + Strings.GetString(162484) + lebjects[i].pdf417_rows_auto
                                                  + Strings.GetString(162610) + lebjects[i].pdf417_columns_auto
                                                  + Strings.GetString(162618) + directionnum
                                                  + Strings.GetString(162562) + barcode_data + Strings.GetString(162422);
                            if (lebjects[i].textposition != 2)
                            {
                                barcode_barcodestr += Strings.GetString(7678) + barcodehumantextstartposition.X
                                                             + Strings.GetString(6168) + barcodehumantextstartposition.Y
                                                             + Strings.GetString(6168) + directionnum
                                                             + Strings.GetString(6168) + barcode_textfontid
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(6168) + barcode_humantextscale
                                                             + Strings.GetString(162410) + barcode_data + Strings.GetString(162422);
                            }
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(46712)) != -1)
                    {
                        if (directionnum == 1)
                        {
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 2)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 3)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                        }
                        if (variablesubstitution)
                        {
                            // Same field order as the first two-dimensional kind, with its own
                            // labels before the direction and errorcorrection fields.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162632) + directionnum
                                                  + Strings.GetString(162484) + barcode_barwidthzoom
                                                  + Strings.GetString(162660) + lebjects[i].errorcorrection
                                                  + Strings.GetString(162668) + barcode_data + Strings.GetString(108408);
                        }
                        else
                        {
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162632) + directionnum
                                                  + Strings.GetString(162484) + barcode_barwidthzoom
                                                  + Strings.GetString(162660) + lebjects[i].errorcorrection
                                                  + Strings.GetString(162680) + barcode_data + Strings.GetString(162422);
                        }
                    }
                    else if (lebjects[i].barcodekind.IndexOf(Strings.GetString(46722)) != -1)
                    {
                        if (directionnum == 1)
                        {
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 2)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                            barcodestartposition.Y = barcodestartposition.Y - barcodebound.Height;
                        }
                        else if (directionnum == 3)
                        {
                            barcodestartposition.X = barcodestartposition.X - barcodebound.Width;
                        }
                        if (variablesubstitution)
                        {
                            // This kind sends neither direction nor error correction, so although
                            // the start point was shifted for rotation above, the command itself
                            // carries no direction field.
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162694) + barcode_barwidthzoom
                                                  + Strings.GetString(162720) + barcode_data + Strings.GetString(108408);
                        }
                        else
                        {
                            barcode_barcodestr = Strings.GetString(8238) + barcodestartposition.X
                                                  + Strings.GetString(6168) + barcodestartposition.Y
                                                  + Strings.GetString(162694) + barcode_barwidthzoom
                                                  + Strings.GetString(162732) + barcode_data + Strings.GetString(162422);
                        }
                    }
                    else
                    {
                        // An unmatched kind emits no command. A record marker already added above
                        // stays in the buffer, and recidnum has still moved on.
                        barcode_barcodestr = "";
                    }

                    // Only the unmatched-kind case leaves the string empty here, so nothing is
                    // encoded for it; every matched kind assigned a full command above.
                    if (barcode_barcodestr.Length > 0)
                    {
                        tmpbytebuffer.AddRange(encoding.GetBytes(barcode_barcodestr));
                    }
                }
                else if (lebjects[i].ObjectName.StartsWith("text"))//打印文本
                {
                    // When true, text is sized by measuring the designer font with GDI+. Otherwise
                    // point sizes map to built-in printer font ids.
                    if (readtemplatefile)
                    {
                        // Resolves the data the same way as the built-in font path below;
                        // readtemplatefile only changes how size and line advance are worked out.
                        string print_text = ResolveVariableText(lebjects, lebjects[i].datachild_IDs, lebjects[i].Variables, out variablesubstitution, lebjects[i].processasciicontrolchar);
                        // The first string is turned into the second, so either form splits the
                        // text into lines.
                        print_text = print_text.Replace(Strings.GetString(108408), Strings.GetString(115596));

                        string[] textlines;
                        // Split with StringSplitOptions.None keeps empty entries, so a trailing
                        // separator leaves an empty last line and two separators in a row leave an
                        // empty middle line.
                        if (print_text.IndexOf(Strings.GetString(115596)) != -1)
                        {
                            textlines = print_text.Split(new string[] { Strings.GetString(115596) }, StringSplitOptions.None);//多行文本
                        }
                        else
                        {
                            textlines = new string[1];
                            textlines[0] = print_text;
                        }

                        // Running Y offset in dots for the current line. It grows for each printed
                        // line whose index is above 0, so text that starts with an empty line
                        // still moves its first printed line down one gap.
                        float printheightoffset = 0;
                        for (int ii = 0; ii < textlines.Length; ii++)
                        {
                            string childtext = textlines[ii];
                            // Empty lines are skipped before any spacing is added, so a blank line
                            // adds no extra gap.
                            if (string.IsNullOrEmpty(childtext)) continue;

                            // The bitmap only supplies a Graphics at printer resolution for
                            // measuring; MeasureString is not limited by its 100 x 100 size.
                            Bitmap printtextbmp = new Bitmap(100, 100, PixelFormat.Format24bppRgb);
                            // A bitmap set to the printer's dpi makes MeasureString return sizes
                            // in printer dots for point-size fonts.
                            printtextbmp.SetResolution(printerInfo.printerdpi, printerInfo.printerdpi);
                            Graphics w = Graphics.FromImage(printtextbmp); //根据图像创建画图区域 
                            Font textfont = null;
                            try
                            {
                                // CreateFont gets the designer font name and point size. The style
                                // affects only this measurement and the bold repeat below; the
                                // text command itself has no style field.
                                if (lebjects[i].fontstyle == 0)
                                {
                                    textfont = CreateFont(lebjects[i].textfont, lebjects[i].fontsize, FontStyle.Regular);
                                }
                                else if (lebjects[i].fontstyle == 1)
                                {
                                    textfont = CreateFont(lebjects[i].textfont, lebjects[i].fontsize, FontStyle.Bold);
                                }
                                else if (lebjects[i].fontstyle == 2)
                                {
                                    textfont = CreateFont(lebjects[i].textfont, lebjects[i].fontsize, FontStyle.Italic);
                                }
                                else if (lebjects[i].fontstyle == 3)
                                {
                                    textfont = CreateFont(lebjects[i].textfont, lebjects[i].fontsize, FontStyle.Bold | FontStyle.Italic);
                                }
                                else if (lebjects[i].fontstyle == 4)
                                {
                                    textfont = CreateFont(lebjects[i].textfont, lebjects[i].fontsize, FontStyle.Underline);
                                }
                            }
                            catch
                            {
                                // If the requested font cannot be created, the default font is
                                // used, always in regular style.
                                textfont = CreateFont(CommonClass.defaultfontname, lebjects[i].fontsize, FontStyle.Regular);
                            }

                            // Measures a fixed sample text, not the line itself, so every line of
                            // this object gets the same width and height.
                            SizeF textsize = w.MeasureString(Strings.GetString(162746), textfont, 0, textFormat);

                            // Both sizes are in printer dots because of the resolution set on the
                            // bitmap; fontheight drives the line gap below and fontwidth the size
                            // values of the command.
                            float fontwidth = textsize.Width;
                            float fontheight = textsize.Height;
                            // With a 24-dot sample height, linegapindex 0, 1 and 2 move each
                            // further line down 24, 36 and 48 dots, and 3 adds linegap to 24
                            // without any unit conversion. A linegapindex outside 0 to 3 adds
                            // nothing, so every line lands on the same Y.
                            if (ii > 0)
                            {
                                if (lebjects[i].linegapindex == 0)
                                {
                                    printheightoffset += fontheight;//字体高度为行间距
                                }
                                else if (lebjects[i].linegapindex == 1)
                                {
                                    printheightoffset += fontheight * 1.5f;
                                }
                                else if (lebjects[i].linegapindex == 2)
                                {
                                    printheightoffset += fontheight * 2;//文字高度乘以2
                                }
                                else if (lebjects[i].linegapindex == 3)
                                {
                                    printheightoffset += fontheight + lebjects[i].linegap;//自定义行间距
                                }
                            }
                            // The sample width, rounded to the nearest dot, is sent as both size
                            // values of the text command; a measured 41.6 gives 42.
                            int jj = (int)(fontwidth + 0.5f);
                            int texth = jj;

                            //文本的起始位置
                            Point textstartposition = new Point((int)(printleftoffset.X + lebjects[i].Xposition * printerInfo.printerdpi / 25.4f + 0.5f),
                                (int)(printleftoffset.Y + lebjects[i].Yposition * printerInfo.printerdpi / 25.4f + 0.5f + printheightoffset));
                            //文本偏离检查
                            if (textstartposition.X < 1)
                            {
                                textstartposition.X = 1;
                            }
                            if (textstartposition.Y < 1)
                            {
                                textstartposition.Y = 1;
                            }

                            // Text always swaps directions 1 and 3, unlike barcodes, where the
                            // swap depends on the kind.
                            int directionnum = lebjects[i].direction;

                            if (lebjects[i].direction == 3)
                            {
                                directionnum = 1;
                            }
                            else if (lebjects[i].direction == 1)
                            {
                                directionnum = 3;
                            }

                            if (directionnum > 3)
                            {
                                directionnum = 0;
                            }

                            //打印文本之前加入文本循环标记
                            if (variablesubstitution)
                            {
                                // Each printed line of a multi-line object gets its own marker and
                                // number, so a three-line variable field uses three consecutive
                                // numbers.
                                tmpbytebuffer.AddRange(encoding.GetBytes("{RecID" + recidnum.ToString() + "}"));
                                childtext = "{RecID" + recidnum.ToString();
                                recidnum++;
                            }

                            if (variablesubstitution)
                            {
                                #region 文本打印命令
                                // Text command in this path: X, Y, direction, a fixed string, the
                                // two size values, then one of two strings chosen by
                                // blackbackground, and the marker. The marker form puts the
                                // ordinary field separator before the data, where the literal form
                                // uses a wrapping string.
                                barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                               + Strings.GetString(6168) + textstartposition.Y
                                                               + Strings.GetString(6168) + directionnum
                                                               + Strings.GetString(162752) + jj + Strings.GetString(6168) + texth
                                                               + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                               + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                // Bold is made by repeating the command one dot right and one dot
                                // down. Only style 1 does this, so bold italic (3) prints once.
                                if (lebjects[i].fontstyle == 1)//粗体
                                {
                                    barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                 + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                 + Strings.GetString(6168) + directionnum
                                                                 + Strings.GetString(162752) + jj + Strings.GetString(6168) + texth
                                                                 + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                 + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                }
                                #endregion
                            }
                            else
                            {
                                #region 文本打印命令
                                barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                               + Strings.GetString(6168) + textstartposition.Y
                                                               + Strings.GetString(6168) + directionnum
                                                               + Strings.GetString(162752) + jj + Strings.GetString(6168) + texth
                                                               + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                               + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                if (lebjects[i].fontstyle == 1)//粗体
                                {
                                    barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                 + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                 + Strings.GetString(6168) + directionnum
                                                                 + Strings.GetString(162752) + jj + Strings.GetString(6168) + texth
                                                                 + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                 + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                }
                                #endregion
                            }

                            // One append per printed line, so a bold repeat stays next to the line
                            // it belongs to.
                            tmpbytebuffer.AddRange(encoding.GetBytes(barcode_barcodestr));
                        }
                    }
                    else
                    {
                        int textfontid = 1;
                        int humantextscale = 1;

                        // This path picks built-in printer fonts from the point size and the
                        // script of each line, with no GDI+ measurement.
                        string print_text = ResolveVariableText(lebjects, lebjects[i].datachild_IDs, lebjects[i].Variables, out variablesubstitution, lebjects[i].processasciicontrolchar);
                        print_text = print_text.Replace(Strings.GetString(108408), Strings.GetString(115596));

                        string[] textlines;
                        if (print_text.IndexOf(Strings.GetString(115596)) != -1)
                        {
                            textlines = print_text.Split(new string[] { Strings.GetString(115596) }, StringSplitOptions.None);//多行文本
                        }
                        else
                        {
                            textlines = new string[1];
                            textlines[0] = print_text;
                        }

                        // Running Y offset in whole dots. Before each printed line with index
                        // above 0 it grows by that line's own advance, so the gap above a line
                        // depends on the font of that line, not the one before it.
                        int textoffset = 0;
                        for (int ii = 0; ii < textlines.Length; ii++)
                        {
                            string childtext = textlines[ii];
                            // Empty lines are skipped here before the script check, so they set
                            // neither font nor advance.
                            if (string.IsNullOrEmpty(childtext)) continue;

                            // A line with any character in U+4E00 to U+9FA5 uses font id 6, with a
                            // scale taken from point size in place of a font id.
                            if (Regex.IsMatch(childtext, @"[\u4e00-\u9fa5]"))//判断中文字符
                            {
                                // Font 6 commands put the scale where other commands put the font
                                // id and take no separate font-id field.
                                textfontid = 6;
                                if (lebjects[i].fontsize <= 8)
                                {
                                    // Up to 8 points, Chinese text uses scale 1, so its line
                                    // advance is (int)(24 * 1.2) = 28 dots.
                                    humantextscale = 1;
                                }
                                else if (lebjects[i].fontsize <= 12)
                                {
                                    humantextscale = 2;
                                }
                                else if (lebjects[i].fontsize <= 16)
                                {
                                    humantextscale = 3;
                                }
                                else if (lebjects[i].fontsize <= 24)
                                {
                                    humantextscale = 4;
                                }
                                else if (lebjects[i].fontsize <= 36)
                                {
                                    // 30 points falls in this band; the advance to such a line is
                                    // (int)(24 * 5 * 1.2) = 144 dots.
                                    humantextscale = 5;
                                }
                                else
                                {
                                    // Sizes above 36 points all stop at scale 6, however large
                                    // they are.
                                    humantextscale = 6;
                                }
                                // The line advance is 24 dots times scale times 1.2, truncated, so
                                // scale 3 gives 86. It uses the current line's scale and does not
                                // vary with dpi.
                                if (ii > 0) textoffset += (int)(24 * humantextscale * 1.2f);
                            }
                            else
                            {
                                // A Latin line scales by 1 unless its font is larger than 24;
                                // an earlier Chinese line's scale is not kept.
                                humantextscale = 1;
                                // Same point-size bands as the barcode readable text above,
                                // including font 4 at double scale above 24 points.
                                if (lebjects[i].fontsize <= 6)
                                {
                                    textfontid = 1;
                                }
                                else if (lebjects[i].fontsize <= 8)
                                {
                                    textfontid = 2;
                                }
                                else if (lebjects[i].fontsize <= 12)
                                {
                                    textfontid = 3;
                                }
                                else if (lebjects[i].fontsize <= 16)
                                {
                                    textfontid = 4;
                                }
                                else if (lebjects[i].fontsize <= 24)
                                {
                                    textfontid = 5;
                                }
                                else
                                {
                                    textfontid = 4;
                                    humantextscale = 2;
                                }
                                // The advance is the font's glyph height times scale times 1.2,
                                // truncated. At 203 dpi font 3 gives 24 dots; every other dpi uses
                                // the larger table, where font 3 gives 43.
                                if (ii > 0)
                                {
                                    // Only 203 dpi has its own advance table; 300 dpi and every
                                    // other resolution share the second table.
                                    if (printerInfo.printerdpi == 203)
                                    {
                                        if (textfontid == 1)
                                        {
                                            // 12 * 1.2 = 14.4, truncated to 14 dots.
                                            textoffset += (int)(12 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 2)
                                        {
                                            textoffset += (int)(16 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 3)
                                        {
                                            textoffset += (int)(20 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 4)
                                        {
                                            textoffset += (int)(24 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 5)
                                        {
                                            // 48 * 1.2 = 57.6, truncated to 57; font 4 at scale 2
                                            // also gives 57 at this resolution.
                                            textoffset += (int)(48 * humantextscale * 1.2f);
                                        }
                                    }
                                    else
                                    {
                                        if (textfontid == 1)
                                        {
                                            // In the shared table font 1 advances (int)(20 * 1.2)
                                            // = 24 dots.
                                            textoffset += (int)(20 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 2)
                                        {
                                            textoffset += (int)(28 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 3)
                                        {
                                            textoffset += (int)(36 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 4)
                                        {
                                            // Font 4 at scale 2, used above 24 points, advances
                                            // (int)(44 * 2 * 1.2) = 105 dots.
                                            textoffset += (int)(44 * humantextscale * 1.2f);
                                        }
                                        else if (textfontid == 5)
                                        {
                                            // Font 5 advances (int)(80 * 1.2) = 96 dots.
                                            textoffset += (int)(80 * humantextscale * 1.2f);
                                        }
                                    }
                                }
                            }
                            // textoffset is already in whole dots and is added inside the
                            // rounding, so it moves Y by exactly its value.
                            Point textstartposition = new Point((int)(printleftoffset.X + lebjects[i].Xposition * printerInfo.printerdpi / 25.4f + 0.5f),
                                (int)(printleftoffset.Y + lebjects[i].Yposition * printerInfo.printerdpi / 25.4f + 0.5f + textoffset));

                            //文本偏离检查
                            if (textstartposition.X < 1)
                            {
                                textstartposition.X = 1;
                            }
                            if (textstartposition.Y < 1)
                            {
                                textstartposition.Y = 1;
                            }

                            int directionnum = lebjects[i].direction;

                            if (lebjects[i].direction == 3)
                            {
                                directionnum = 1;
                            }
                            else if (lebjects[i].direction == 1)
                            {
                                directionnum = 3;
                            }

                            if (directionnum > 3)
                            {
                                directionnum = 0;
                            }

                            //打印文本之前加入文本循环标记
                            if (variablesubstitution)
                            {
                                tmpbytebuffer.AddRange(encoding.GetBytes("{RecID" + recidnum.ToString() + "}"));
                                childtext = "{RecID" + recidnum.ToString();
                                recidnum++;
                            }

                            if (variablesubstitution)
                            {
                                // Font 6 uses the same fixed string as the measured-text path,
                                // followed by two scale values; the other fonts send the font id
                                // and then the scale twice.
                                if (textfontid == 6)
                                {
                                    barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                           + Strings.GetString(6168) + textstartposition.Y
                                                           + Strings.GetString(6168) + directionnum
                                                           + Strings.GetString(162752) + humantextscale + Strings.GetString(6168) + humantextscale
                                                           + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                           + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                    if (lebjects[i].fontstyle == 1)//粗体
                                    {
                                        barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                     + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                     + Strings.GetString(6168) + directionnum
                                                                     + Strings.GetString(162752) + humantextscale + Strings.GetString(6168) + humantextscale
                                                                     + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                     + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                    }
                                }
                                else
                                {
                                    barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                           + Strings.GetString(6168) + textstartposition.Y
                                                           + Strings.GetString(6168) + directionnum
                                                           + Strings.GetString(6168) + textfontid
                                                           + Strings.GetString(6168) + humantextscale + Strings.GetString(6168) + humantextscale
                                                           + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                           + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                    if (lebjects[i].fontstyle == 1)//粗体
                                    {
                                        barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                     + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                     + Strings.GetString(6168) + directionnum
                                                                     + Strings.GetString(6168) + textfontid
                                                                     + Strings.GetString(6168) + humantextscale + Strings.GetString(6168) + humantextscale
                                                                     + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                     + Strings.GetString(6168) + childtext + Strings.GetString(108408);
                                    }
                                }
                            }
                            else
                            {
                                // Literal-form counterparts of the two commands above, with the
                                // data wrapped in opening and closing strings instead of following
                                // a separator.
                                if (textfontid == 6)
                                {
                                    barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                           + Strings.GetString(6168) + textstartposition.Y
                                                           + Strings.GetString(6168) + directionnum
                                                           + Strings.GetString(162752) + humantextscale + Strings.GetString(6168) + humantextscale
                                                           + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                           + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                    if (lebjects[i].fontstyle == 1)//粗体
                                    {
                                        barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                     + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                     + Strings.GetString(6168) + directionnum
                                                                     + Strings.GetString(162752) + humantextscale + Strings.GetString(6168) + humantextscale
                                                                     + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                     + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                    }
                                }
                                else
                                {
                                    barcode_barcodestr = Strings.GetString(7678) + textstartposition.X
                                                           + Strings.GetString(6168) + textstartposition.Y
                                                           + Strings.GetString(6168) + directionnum
                                                           + Strings.GetString(6168) + textfontid
                                                           + Strings.GetString(6168) + humantextscale + Strings.GetString(6168) + humantextscale
                                                           + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                           + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                    if (lebjects[i].fontstyle == 1)//粗体
                                    {
                                        barcode_barcodestr += Strings.GetString(7678) + (textstartposition.X + 1).ToString()
                                                                     + Strings.GetString(6168) + (textstartposition.Y + 1).ToString()
                                                                     + Strings.GetString(6168) + directionnum
                                                                     + Strings.GetString(6168) + textfontid
                                                                     + Strings.GetString(6168) + humantextscale + Strings.GetString(6168) + humantextscale
                                                                     + Strings.GetString(6168) + (lebjects[i].blackbackground ? Strings.GetString(7598) : Strings.GetString(7438))
                                                                     + Strings.GetString(162562) + childtext + Strings.GetString(162422);
                                    }
                                }
                            }

                            // One append per printed line, bold repeat included.
                            tmpbytebuffer.AddRange(encoding.GetBytes(barcode_barcodestr));
                        }
                    }
                }
                else if (lebjects[i].ObjectName.StartsWith("line"))
                {
                    // Lines and rectangles use startXposition and startYposition, not Xposition
                    // and Yposition. Only the start point is clamped to 1 dot; the end point
                    // computed below is not.
                    int barcode_startX = (int)(printleftoffset.X + lebjects[i].startXposition * printerInfo.printerdpi / 25.4f + 0.5f);
                    int barcode_startY = (int)(printleftoffset.Y + lebjects[i].startYposition * printerInfo.printerdpi / 25.4f + 0.5f);
                    if (barcode_startX < 1)
                    {
                        barcode_startX = 1;
                    }
                    if (barcode_startY < 1)
                    {
                        barcode_startY = 1;
                    }
                    // A named static icon needs only its start point, so the end point and width
                    // are never computed.
                    if (!string.IsNullOrEmpty(lebjects[i].imagename))
                    {
                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(162762) + barcode_startX + Strings.GetString(6168) + barcode_startY + Strings.GetString(162562) + lebjects[i].imagename + Strings.GetString(162422)));//静态线条图标，只需要打印起始坐标
                    }
                    else
                    {
                        // End points use the same label offset and rounding to the nearest dot as
                        // the start point.
                        int barcode_endX = (int)(printleftoffset.X + lebjects[i].endXposition * printerInfo.printerdpi / 25.4f + 0.5f);
                        int barcode_endY = (int)(printleftoffset.Y + lebjects[i].endYposition * printerInfo.printerdpi / 25.4f + 0.5f);
                        // 0.25 mm at 203 dpi is about 1.998 dots, rounded to 2.
                        int barcode_lineWidth = (int)(lebjects[i].lineWidth * printerInfo.printerdpi / 25.4f + 0.5f);

                        // A diagonal line carries both end points and the thickness in dots.
                        if (lebjects[i].lineclass == 3)//斜线
                        {
                            barcode_barcodestr = Strings.GetString(162770) + barcode_startX + Strings.GetString(6168) + barcode_startY + Strings.GetString(6168) + barcode_lineWidth + Strings.GetString(6168) + barcode_endX + Strings.GetString(6168) + barcode_endY + Strings.GetString(108408);
                        }
                        else if (lebjects[i].lineclass == 2)//竖直
                        {
                            // A vertical line is sent from its upper end. startY 200 and endY 80
                            // give Y 80 and length 120, with lineWidth as the bar width.
                            barcode_barcodestr = Strings.GetString(162778) + barcode_startX + Strings.GetString(6168) + (barcode_startY < barcode_endY ? barcode_startY.ToString() : barcode_endY.ToString()) + Strings.GetString(6168) + barcode_lineWidth + Strings.GetString(6168) + Math.Abs(barcode_endY - barcode_startY) + Strings.GetString(108408);
                        }
                        else if (lebjects[i].lineclass == 1)//水平
                        {
                            // A horizontal line is sent from its left end, with length |endX -
                            // startX| and lineWidth as its height.
                            barcode_barcodestr = Strings.GetString(162778) + (barcode_startX < barcode_endX ? barcode_startX.ToString() : barcode_endX.ToString()) + Strings.GetString(6168) + barcode_startY + Strings.GetString(6168) + Math.Abs(barcode_endX - barcode_startX) + Strings.GetString(6168) + barcode_lineWidth + Strings.GetString(108408);
                        }

                        tmpbytebuffer.AddRange(encoding.GetBytes(barcode_barcodestr));
                    }
                }
                else if (lebjects[i].ObjectName.StartsWith("rectangle"))
                {
                    int barcode_startX = (int)(printleftoffset.X + lebjects[i].startXposition * printerInfo.printerdpi / 25.4f + 0.5f);
                    int barcode_startY = (int)(printleftoffset.Y + lebjects[i].startYposition * printerInfo.printerdpi / 25.4f + 0.5f);
                    if (barcode_startX < 1)
                    {
                        barcode_startX = 1;
                    }
                    if (barcode_startY < 1)
                    {
                        barcode_startY = 1;
                    }
                    // The icon is used only when rectangleclass is above 0 and an image name is
                    // set. Otherwise a box is sent from start to end with lineWidth in dots.
                    if (lebjects[i].rectangleclass > 0 && !string.IsNullOrEmpty(lebjects[i].imagename))
                    {
                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(162762) + barcode_startX + Strings.GetString(6168) + barcode_startY + Strings.GetString(162562) + lebjects[i].imagename + Strings.GetString(162422)));//静态图标,只需要打印起始坐标
                    }
                    else
                    {
                        // The end corner is neither clamped nor reordered against the start, so a
                        // box drawn from its lower-right corner is sent with that corner first.
                        int barcode_endX = (int)(printleftoffset.X + lebjects[i].endXposition * printerInfo.printerdpi / 25.4f + 0.5f);
                        int barcode_endY = (int)(printleftoffset.Y + lebjects[i].endYposition * printerInfo.printerdpi / 25.4f + 0.5f);
                        int barcode_lineWidth = (int)(lebjects[i].lineWidth * printerInfo.printerdpi / 25.4f + 0.5f);
                        // Box fields: start corner, line thickness in dots, end corner, closed by
                        // the same string that ends line commands.
                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(7838) + barcode_startX + Strings.GetString(6168) + barcode_startY + Strings.GetString(6168) + barcode_lineWidth + Strings.GetString(6168) + barcode_endX + Strings.GetString(6168) + barcode_endY + Strings.GetString(108408)));
                    }
                }
                else if (lebjects[i].ObjectName.StartsWith("image"))
                {
                    //图标的起始坐标
                    Point imageposition = new Point((int)(printleftoffset.X + lebjects[i].Xposition * printerInfo.printerdpi / 25.4f + 0.5f),
                        (int)(printleftoffset.Y + lebjects[i].Yposition * printerInfo.printerdpi / 25.4f + 0.5f));
                    if (imageposition.X < 1)
                    {
                        imageposition.X = 1;
                    }
                    if (imageposition.Y < 1)
                    {
                        imageposition.Y = 1;
                    }

                    // A named icon is sent by name at the clamped position; the image file, scale,
                    // threshold and direction are not used for it.
                    if (!string.IsNullOrEmpty(lebjects[i].imagename))
                    {
                        #region 静态图标
                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(162762) + imageposition.X + Strings.GetString(6168) + imageposition.Y + Strings.GetString(162562) + lebjects[i].imagename + Strings.GetString(162422)));//静态图标,只需要打印位置坐标
                        #endregion
                    }
                    else
                    {
                        // The image bytes are cached in imagedata on first use, re-saved as JPEG
                        // whatever the source format, so later labels skip the file. A missing
                        // file makes this object emit nothing.
                        if (lebjects[i].imagedata == null)
                        {
                            // continue skips the rest of this object, so no header reaches the
                            // buffer, and imagedata stays null, so the file is checked again on
                            // the next label.
                            if (!File.Exists(lebjects[i].imagefilepath)) continue;
                            // Copying into a new Bitmap and disposing the loaded image releases
                            // the file, which Image.FromFile holds open until disposal.
                            Image image = Image.FromFile(lebjects[i].imagefilepath);
                            Image bitmap = new Bitmap(image);
                            image.Dispose();
                            using (MemoryStream stream = new MemoryStream())
                            {
                                // JPEG is lossy, so the cached pixels may differ a little from the
                                // file's before they are thresholded.
                                bitmap.Save(stream, ImageFormat.Jpeg);
                                // Position is reset because Save leaves it at the end of the
                                // stream; a single Read then copies everything, since a
                                // MemoryStream returns all remaining bytes at once.
                                Byte[] bin2 = new Byte[stream.Length];
                                stream.Position = 0;
                                stream.Read(bin2, 0, bin2.Length);
                                stream.Close();
                                lebjects[i].imagedata = bin2;
                            }
                        }

                        // Once imagedata is set, later labels decode it instead of the file, so
                        // changes to the file after the first print are not picked up by this
                        // object.
                        Byte[] valueWord = lebjects[i].imagedata;
                        // scale multiplies the pixel size, not millimetres, so the printed size
                        // also depends on the image's own pixel count.
                        float zoomnum = lebjects[i].scale;
                        Image bmp;
                        using (MemoryStream stream = new MemoryStream(valueWord))
                        {
                            using (Image streamimg = Image.FromStream(stream))
                            {
                                // The decoded image is copied before the stream closes, because an
                                // Image from Image.FromStream needs its stream for its whole
                                // lifetime.
                                bmp = new Bitmap(streamimg);
                            }
                        }

                        // Scale applies to pixels: a 200 x 100 image at scale 1.5 becomes 300 x
                        // 150.
                        int bmp2w = (int)(bmp.Width * zoomnum + 0.5f);
                        int bmp2h = (int)(bmp.Height * zoomnum + 0.5f);
                        //缩放后的图像
                        Bitmap bmp2 = new Bitmap(bmp2w, bmp2h);
                        bmp2.SetResolution(printerInfo.printerdpi, printerInfo.printerdpi);

                        Graphics g = Graphics.FromImage(bmp2);
                        // The white fill comes first, so transparent source pixels blend onto
                        // white rather than turning black at the threshold.
                        g.Clear(Color.White);
                        // Nearest-neighbour scaling keeps only the source colours, so no blended
                        // greys reach the threshold step.
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;//低质量,高速度
                        Rectangle destRect = new Rectangle(0, 0, bmp2w, bmp2h);
                        // Draws the whole source into the whole target rectangle, so width and
                        // height scale by the same factor.
                        g.DrawImage(bmp,
                            destRect,
                            0, 0,
                            bmp.Width,
                            bmp.Height,
                            GraphicsUnit.Pixel);
                        g.Dispose();
                        //灰度化阈值化
                        bmp2 = CommonClass.ConvertBMPTo1bpp(bmp2, lebjects[i].BWvalue, false);

                        //图像旋转
                        if (lebjects[i].direction == 1)
                        {
                            // Images take the designer's direction directly, without the 1/3 swap
                            // used for text. After rotation the position is pulled back by the
                            // rotated size: direction 1 moves up, 2 moves left and up, and 3 moves
                            // left.
                            bmp2 = RotateImage(bmp2, 270);
                            // The shift reads bmp2 after rotation, so it uses the rotated bitmap's
                            // size rather than the size before rotation.
                            imageposition.Y = imageposition.Y - bmp2.Height;
                        }
                        else if (lebjects[i].direction == 2)
                        {
                            bmp2 = RotateImage(bmp2, 180);
                            // Direction 2 turns the image upside down and pulls it back along both
                            // axes.
                            imageposition.X = imageposition.X - bmp2.Width;
                            imageposition.Y = imageposition.Y - bmp2.Height;
                        }
                        else if (lebjects[i].direction == 3)
                        {
                            bmp2 = RotateImage(bmp2, 90);
                            // Direction 3 pulls back along X only, by the rotated width.
                            imageposition.X = imageposition.X - bmp2.Width;
                        }

                        int barcode_imageX = 0;//单位为字节
                        int barcode_imageY = 0;//单位为点
                        byte[] imagebytedata;
                        // Returns the row width in bytes, the height in dots and the packed bits;
                        // the header below sends position, width and height in that order before
                        // the raw bits.
                        ConvertBitmapToBits(bmp2, out barcode_imageX, out barcode_imageY, out imagebytedata);

                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(162786) + imageposition.X + Strings.GetString(6168) + imageposition.Y + Strings.GetString(6168) + barcode_imageX + Strings.GetString(6168) + barcode_imageY));
                        // The bitmap bytes go in as they are, between the encoded header and
                        // terminator, and do not pass through encoding.
                        tmpbytebuffer.AddRange(imagebytedata);
                        // The same string that ends line and box commands closes the image data.
                        tmpbytebuffer.AddRange(encoding.GetBytes(Strings.GetString(108408)));
                    }
                }
                else if (lebjects[i].ObjectName.StartsWith("RFID"))//加入RFID的分支
                {
                    // Read-only RFID objects emit nothing here but still set hasRFID below.
                    if (lebjects[i].ReadIDOnly == false)
                    {
                        #region RFID编写
                        // Cleared because this branch builds by appending; otherwise the previous
                        // object's command would be sent again in front of this one.
                        barcode_barcodestr = "";
                        string message = ResolveVariableText(lebjects, lebjects[i].datachild_IDs, lebjects[i].Variables, out variablesubstitution, lebjects[i].processasciicontrolchar);
                        // Surrounding whitespace is removed before encoding, so it never becomes
                        // data bytes and never reaches the hex check.
                        message = message.Trim();

                        string messagehex = "";
                        int messagesize = 0;
                        // For RFIDDatablock 1 this gives 3. It is used only in the data write of
                        // the encoder 0/4 path without the high-frequency mode.
                        int needbytes = (lebjects[i].RFIDDatablock * 2) + 1;
                        // Each data type below fills messagehex, a hex string. A data type outside
                        // 0 to 5 leaves it empty, so no data write is emitted, although the other
                        // RFID commands still are.
                        if (lebjects[i].RFIDDatatype == 0)
                        {
                            #region 字符
                            if (lebjects[i].RFIDTextencoding == 0)
                            {
                                messagehex = GetHexString(message, Encoding.ASCII);
                            }
                            else if (lebjects[i].RFIDTextencoding == 1)
                            {
                                messagehex = GetHexString(message, Encoding.UTF8);
                            }
                            else if (lebjects[i].RFIDTextencoding == 2)
                            {
                                // "Unicode" is UTF-16 little-endian, two bytes per character, so
                                // "AB" gives a size of 4. Encodings other than 0 to 2 leave
                                // messagehex empty, so no data write follows.
                                messagehex = GetHexString(message, Encoding.GetEncoding("Unicode"));
                            }
                            messagesize = messagehex.Length / 2;
                            #endregion
                        }
                        else if (lebjects[i].RFIDDatatype == 1)
                        {
                            #region 字节
                            // Non-hex data shows a message in the UI language and skips this
                            // object entirely: no command is emitted, and this object does not set
                            // hasRFID. The ServiceNotification box blocks until it is closed.
                            if (!CommonClass.IsHexadecimal(message))
                            {
                                // The message text follows CommonClass.LannoVelLanguage by prefix:
                                // simplified Chinese, English, and traditional Chinese with its
                                // own title for any other value. It appears on every label whose
                                // data fails the check.
                                if (CommonClass.LannoVelLanguage.StartsWith("Sim"))
                                {
                                    MessageBox.Show((IWin32Window)null, "数据:" + message + "不是十六进制的字符串!\n请填写十六进制的字符!", Strings.GetString(23236), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                }
                                else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                                {
                                    MessageBox.Show((IWin32Window)null, "data:" + message + " is not a hexadecimal string!\nPlease enter hexadecimal characters!", Strings.GetString(23236), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                }
                                else
                                {
                                    MessageBox.Show((IWin32Window)null, "數據:" + message + "不是十六進制的字符串!\n請填寫十六進制的字符!", Strings.GetString(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                }
                                barcode_barcodestr = "";
                                continue;
                            }
                            // An odd digit count is padded with one nibble by DataAlignment. With
                            // "ABC", 0 gives "ABC0", 1 gives "0ABC", 2 gives "ABCF" and 3 gives
                            // "FABC", a size of 2 in each case.
                            if (message.Length % 2 == 0)
                            {
                                // Even-length data is taken as typed, with no change of letter
                                // case.
                                messagehex = message;
                                messagesize = message.Length / 2;
                            }
                            else
                            {
                                if (lebjects[i].DataAlignment == 0)
                                {
                                    messagehex = message + "0";
                                }
                                else if (lebjects[i].DataAlignment == 1)
                                {
                                    messagehex = "0" + message;
                                }
                                else if (lebjects[i].DataAlignment == 2)
                                {
                                    messagehex = message + "F";
                                }
                                else if (lebjects[i].DataAlignment == 3)
                                {
                                    messagehex = "F" + message;
                                }
                                // An alignment outside 0 to 3 leaves messagehex empty for
                                // odd-length data, so no data write follows.
                                messagesize = (message.Length + 1) / 2;
                            }
                            #endregion
                        }
                        else if (lebjects[i].RFIDDatatype == 2)
                        {
                            #region URI
                            // Encoder type 2 gets a different leading header from all other
                            // encoder types; the overall length and the records follow it.
                            string urihead = "0802";
                            if (lebjects[i].RFIDEncodertype == 2)
                            {
                                urihead = "0904";
                            }
                            string messagehexvalues = "";
                            // Appended once after all records, in both the single and the
                            // multi-record form.
                            string urllasttoken = Strings.GetString(145852);
                            // Text without the separator is a single record. With the separator,
                            // each part becomes its own record.
                            string[] messages = message.Split(new string[] { Strings.GetString(163290) }, StringSplitOptions.None);
                            // An empty message still yields one part, so it takes this
                            // single-record path.
                            if (messages.Length == 1)
                            {
                                string headhex = Strings.GetString(5770);
                                string hexhttp = "";
                                //转换URI的头的部分
                                if (messages[0].StartsWith(@"http://www."))
                                {
                                    headhex = Strings.GetString(5678);
                                    hexhttp = messages[0].Substring(11, messages[0].Length - 11);
                                    hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                }
                                else if (messages[0].StartsWith(@"https://www."))
                                {
                                    headhex = Strings.GetString(5724);
                                    // 12, 7 and 8 are likewise the lengths of the other three
                                    // prefixes.
                                    hexhttp = messages[0].Substring(12, messages[0].Length - 12);
                                    hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                }
                                else if (messages[0].StartsWith(@"http://"))
                                {
                                    headhex = Strings.GetString(5770);
                                    hexhttp = messages[0].Substring(7, messages[0].Length - 7);
                                    hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                }
                                else if (messages[0].StartsWith(@"https://"))
                                {
                                    headhex = Strings.GetString(5816);
                                    hexhttp = messages[0].Substring(8, messages[0].Length - 8);
                                    hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                }

                                // The record length counts the prefix code byte plus the body. A
                                // body of 22 hex characters is 11 bytes, giving 12, written "0C".
                                // X2 pads to at least two digits, so a length over 255 yields
                                // three digits and widens the field.
                                int urihextotalsize = (hexhttp.Length / 2) + 1;
                                messagehexvalues = Strings.GetString(163374) + urihextotalsize.ToString("X2") + Strings.GetString(7790) + headhex + hexhttp;
                            }
                            else if (messages.Length >= 2)
                            {
                                messagehexvalues = "";
                                // Each part is matched against the same four prefixes as the
                                // single-record case and encoded the same way; only the leading
                                // byte depends on the part's position.
                                for (int j = 0; j < messages.Length; j++)
                                {
                                    string headhex = Strings.GetString(5770);
                                    string hexhttp = "";
                                    //转换URI的头的部分
                                    if (messages[j].StartsWith(@"http://www."))
                                    {
                                        headhex = Strings.GetString(5678);
                                        hexhttp = messages[j].Substring(11, messages[j].Length - 11);
                                        hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                    }
                                    else if (messages[j].StartsWith(@"https://www."))
                                    {
                                        headhex = Strings.GetString(5724);
                                        hexhttp = messages[j].Substring(12, messages[j].Length - 12);
                                        hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                    }
                                    else if (messages[j].StartsWith(@"http://"))
                                    {
                                        headhex = Strings.GetString(5770);
                                        hexhttp = messages[j].Substring(7, messages[j].Length - 7);
                                        hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                    }
                                    else if (messages[j].StartsWith(@"https://"))
                                    {
                                        headhex = Strings.GetString(5816);
                                        hexhttp = messages[j].Substring(8, messages[j].Length - 8);
                                        hexhttp = StringToHexString(hexhttp, Strings.GetString(48032));
                                    }

                                    int urihextotalsize = (hexhttp.Length / 2) + 1;
                                    if (j == 0)
                                    {
                                        // The first and last records of a multi-record message get
                                        // different leading bytes. A message with exactly one
                                        // record takes the separate single-record form above
                                        // instead.
                                        messagehexvalues += "FE" + urihextotalsize.ToString("X2") + Strings.GetString(7790) + headhex + hexhttp;
                                    }
                                    else if (j == (messages.Length - 1))
                                    {
                                        messagehexvalues += "FF" + urihextotalsize.ToString("X2") + Strings.GetString(7790) + headhex + hexhttp;
                                    }
                                    else
                                    {
                                        // 11: a middle NDEF short record (SR flag, well-known type).
                                        messagehexvalues += "11" + urihextotalsize.ToString("X2") + Strings.GetString(7790) + headhex + hexhttp;
                                    }
                                }
                            }
                            // The overall length counts every record's hex pairs and goes in front
                            // of the records. The trailer follows them.
                            int datatotalsize = messagehexvalues.Length / 2;
                            // Layout: header, overall length, records, trailer. The overall length
                            // also uses X2, so it widens to three digits past 255 bytes.
                            messagehex = urihead + datatotalsize.ToString("X2") + messagehexvalues + urllasttoken;
                            #endregion
                        }
                        else if (lebjects[i].RFIDDatatype == 3)
                        {
                            #region 企业标签
                            string messagehexsub2 = "";
                            if (lebjects[i].RFIDTextencoding == 0)
                            {
                                // Encodings 0 and 1 pick named encodings from the string table,
                                // and any other value picks a third. The payload is the message
                                // alone, with no added header.
                                messagehexsub2 = StringToHexString(message, Strings.GetString(163410));
                            }
                            else if (lebjects[i].RFIDTextencoding == 1)
                            {
                                messagehexsub2 = StringToHexString(message, Strings.GetString(48032));
                            }
                            else
                            {
                                messagehexsub2 = StringToHexString(message, Strings.GetString(48016));
                            }
                            int datatotalsize = 0;
                            int datasubtotalsize = 0;
                            int needsizetotal = messagehexsub2.Length / 2; //总共多少个字节
                            // Payloads under 248 bytes use the short form with two-digit lengths.
                            // For 10 bytes the inner length is 13 ("0D") and the outer length is
                            // 17 ("11").
                            if (needsizetotal < (253 - 5))//能刚好的放在一个长度字节里面
                            {
                                // The inner length adds 3 to the payload size and the outer length
                                // adds 4 more.
                                datasubtotalsize = needsizetotal + 3;
                                datatotalsize = datasubtotalsize + 4;
                                if (lebjects[i].RFIDTextencoding == 0)
                                {
                                    // Encodings 0 and 1 build identical strings; only the third
                                    // encoding uses a different string before the payload.
                                    messagehex = Strings.GetString(5770) + datatotalsize.ToString("X2") + Strings.GetString(163374) + datasubtotalsize.ToString("X2") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else if (lebjects[i].RFIDTextencoding == 1)
                                {
                                    messagehex = Strings.GetString(5770) + datatotalsize.ToString("X2") + Strings.GetString(163374) + datasubtotalsize.ToString("X2") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else
                                {
                                    messagehex = Strings.GetString(5770) + datatotalsize.ToString("X2") + Strings.GetString(163374) + datasubtotalsize.ToString("X2") + Strings.GetString(163444) + messagehexsub2 + Strings.GetString(145852);
                                }
                            }
                            else if (needsizetotal > (253 - 5))
                            {
                                // Payloads over 248 bytes use the long form with four-digit
                                // lengths and 7 bytes of overhead in the outer length.
                                datasubtotalsize = needsizetotal + 3;
                                // For 300 bytes the inner length is 303 ("012F") and the outer 310
                                // ("0136").
                                datatotalsize = datasubtotalsize + 7;
                                if (lebjects[i].RFIDTextencoding == 0)
                                {
                                    messagehex = Strings.GetString(163464) + datatotalsize.ToString("X4") + Strings.GetString(163484) + datasubtotalsize.ToString("X4") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else if (lebjects[i].RFIDTextencoding == 1)
                                {
                                    messagehex = Strings.GetString(163464) + datatotalsize.ToString("X4") + Strings.GetString(163484) + datasubtotalsize.ToString("X4") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else
                                {
                                    messagehex = Strings.GetString(163464) + datatotalsize.ToString("X4") + Strings.GetString(163484) + datasubtotalsize.ToString("X4") + Strings.GetString(163444) + messagehexsub2 + Strings.GetString(145852);
                                }
                            }
                            else
                            {
                                // A payload of exactly 248 bytes matches neither comparison and
                                // lands here. This form writes only the inner length.
                                datasubtotalsize = needsizetotal + 3;
                                datatotalsize = datasubtotalsize + 4;
                                if (lebjects[i].RFIDTextencoding == 0)
                                {
                                    messagehex = Strings.GetString(163504) + datasubtotalsize.ToString("X2") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else if (lebjects[i].RFIDTextencoding == 1)
                                {
                                    messagehex = Strings.GetString(163504) + datasubtotalsize.ToString("X2") + Strings.GetString(163424) + messagehexsub2 + Strings.GetString(145852);
                                }
                                else
                                {
                                    messagehex = Strings.GetString(163504) + datasubtotalsize.ToString("X2") + Strings.GetString(163444) + messagehexsub2 + Strings.GetString(145852);
                                }
                            }

                            // Encoder type 2 gets this literal prefix here. For data types 2 to 4,
                            // the encoder type 2 branch below prepends a further header.
                            if (lebjects[i].RFIDEncodertype == 2)
                            {
                                messagehex = @"12807C" + messagehex;
                            }
                            #endregion
                        }
                        else if (lebjects[i].RFIDDatatype == 4)
                        {
                            #region 专有标签
                            string messagehexsub2 = "";
                            // needsizesub is the payload length before the fixed header is added,
                            // while bytenumber counts the header plus 3. For "ABCD", needsizesub
                            // is 4 and bytenumber is 13 ("0D"). Both are counted again from the
                            // encoded bytes below.
                            int needsizesub = message.Length;
                            message = "010101" + message;//需要添加进去的头

                            int bytenumber = message.Length + 3;
                            if (lebjects[i].RFIDTextencoding == 0)
                            {
                                messagehexsub2 = StringToHexString(message, Strings.GetString(163410));
                            }
                            else if (lebjects[i].RFIDTextencoding == 1)
                            {
                                messagehexsub2 = StringToHexString(message, Strings.GetString(48032));
                            }
                            else
                            {
                                messagehexsub2 = StringToHexString(message, Strings.GetString(48016));
                            }
                            // A character outside ASCII encodes to more than one byte. The header
                            // is 6 bytes.
                            bytenumber = messagehexsub2.Length / 2 + 3;
                            needsizesub = messagehexsub2.Length / 2 - 6;
                            // Layout: lead string, total length as X2, a fixed string, payload
                            // length as X2, the encoded header and payload, then the trailer.
                            messagehex = Strings.GetString(5770) + bytenumber.ToString("X2") + Strings.GetString(163566) + needsizesub.ToString("X2") + messagehexsub2 + Strings.GetString(145852);

                            if (lebjects[i].RFIDEncodertype == 2)
                            {
                                messagehex = @"12807C" + messagehex;
                            }
                            #endregion
                        }
                        else if (lebjects[i].RFIDDatatype == 5)
                        {
                            #region 国标GB/T28925-2012 块数据编码
                            string messagehexsub = "";
                            string messagehexsub2 = "";
                            // Empty parts are dropped. With exactly two parts they are joined by a
                            // fixed byte sequence read through Encoding.Default, the machine's
                            // ANSI code page, so the joiner's hex depends on that code page. With
                            // three or more parts, only the first is used. Empty text writes no
                            // data between the header and the trailer.
                            string[] messages = message.Split(new string[] { Strings.GetString(163578) }, StringSplitOptions.RemoveEmptyEntries);
                            if (messages.Length == 2)
                            {
                                messagehexsub = messages[0] + Encoding.Default.GetString(new byte[] { 82, 21, 37 }) + messages[1];
                            }
                            else if (messages.Length > 0)
                            {
                                messagehexsub = messages[0];
                            }

                            // The joined text is always converted with the encoding that
                            // RFIDTextencoding 0 selects in the tag branches, whatever
                            // RFIDTextencoding holds.
                            messagehexsub2 = StringToHexString(messagehexsub, Strings.GetString(163410));
                            // No length field is written for this data type; a fixed lead string
                            // goes directly before the data.
                            messagehex = Strings.GetString(163590) + messagehexsub2 + Strings.GetString(145852);
                            #endregion
                        }

                        // Encoder types 0 and 4 share padding and password lookup. Within them,
                        // type 4 or a global rfidworkingmode of 2 selects the first command set,
                        // and every other case uses the second.
                        if (lebjects[i].RFIDEncodertype == 0 || lebjects[i].RFIDEncodertype == 4)
                        {
                            // The three passwords start from the object's designer values and may
                            // each be replaced separately from the current data record below.
                            string RFIDaccesspassword;
                            string RFIDoldaccesspassword;
                            string RFIDkillpassword;

                            //字节对齐
                            if (lebjects[i].Datalengthdoublewords)
                            {
                                // Doubleword alignment pads to a multiple of 8 hex digits. 10 hex
                                // digits give size 2, 6 padding digits, 16 digits in all, and a
                                // messagesize of 8 bytes. Alignments 0 and 2 append; 1 and 3
                                // prepend.
                                int size = Convert.ToInt32(Math.Ceiling((double)(messagehex.Length / 8f)));
                                int tmp_len = size * 8 - messagehex.Length;

                                // tmp_len is 0 when the length is already a multiple of 8, and
                                // then nothing is added.
                                if (tmp_len > 0)
                                {
                                    // Each pass adds one digit on the side DataAlignment names, so
                                    // 6 passes with alignment 3 put "FFFFFF" in front.
                                    for (int j = 0; j < tmp_len; j++)
                                    {
                                        if (lebjects[i].DataAlignment == 0)
                                        {
                                            messagehex += "0";
                                        }
                                        else if (lebjects[i].DataAlignment == 1)
                                        {
                                            messagehex = "0" + messagehex;
                                        }
                                        else if (lebjects[i].DataAlignment == 2)
                                        {
                                            messagehex += "F";
                                        }
                                        else if (lebjects[i].DataAlignment == 3)
                                        {
                                            messagehex = "F" + messagehex;
                                        }
                                    }
                                }
                                messagesize = size * 4;
                            }
                            else
                            {
                                // Word alignment pads to a multiple of 4 hex digits. 10 digits
                                // give size 3, 2 padding digits, and a messagesize of 6 bytes.
                                int size = Convert.ToInt32(Math.Ceiling((double)(messagehex.Length / 4f)));
                                int tmp_len = size * 4 - messagehex.Length;

                                if (tmp_len > 0)
                                {
                                    for (int j = 0; j < tmp_len; j++)
                                    {
                                        if (lebjects[i].DataAlignment == 0)
                                        {
                                            messagehex += "0";
                                        }
                                        else if (lebjects[i].DataAlignment == 1)
                                        {
                                            messagehex = "0" + messagehex;
                                        }
                                        else if (lebjects[i].DataAlignment == 2)
                                        {
                                            messagehex += "F";
                                        }
                                        else if (lebjects[i].DataAlignment == 3)
                                        {
                                            messagehex = "F" + messagehex;
                                        }
                                    }
                                }
                                messagesize = size * 2;
                            }

                            // The designer value is the default; it is replaced only when the
                            // object asks for the data source and a data record is current.
                            RFIDaccesspassword = lebjects[i].RFIDaccessnewpwd;
                            // The first row of the data source holds field names, so record 2
                            // reads table row 0 (currentRecordIndex - 2). Records 1 and below keep
                            // the password set in the designer.
                            if (lebjects[i].accesspwdfromdatabase && currentRecordIndex > 1)//第一行为表字段名字
                            {
                                // The cell is read by the field name stored on the object and used
                                // as the password text.
                                object tmp = dataTable.Rows[currentRecordIndex - 2][lebjects[i].accesspwdfield];
                                if (tmp != DBNull.Value)
                                {
                                    RFIDaccesspassword = (string)tmp;
                                }
                                else
                                {
                                    // A null cell becomes an empty password. In the branch that
                                    // checks for eight characters, that means no password command
                                    // is emitted.
                                    RFIDaccesspassword = "";
                                }
                            }

                            RFIDoldaccesspassword = lebjects[i].RFIDaccessoldpwd;
                            // Same row rule and null handling as the access password.
                            if (lebjects[i].oldpwdfromdatabase && currentRecordIndex > 1)//第一行为表字段名字
                            {
                                object tmp = dataTable.Rows[currentRecordIndex - 2][lebjects[i].oldpwdfield];
                                if (tmp != DBNull.Value)
                                {
                                    RFIDoldaccesspassword = (string)tmp;
                                }
                                else
                                {
                                    RFIDoldaccesspassword = "";
                                }
                            }

                            RFIDkillpassword = lebjects[i].RFIDkillpwd;
                            if (lebjects[i].killpwdfromdatabase && currentRecordIndex > 1)//第一行为表字段名字
                            {
                                object tmp = dataTable.Rows[currentRecordIndex - 2][lebjects[i].killpwdfield];
                                if (tmp != DBNull.Value)
                                {
                                    RFIDkillpassword = (string)tmp;
                                }
                                else
                                {
                                    RFIDkillpassword = "";
                                }
                            }

                            // The retry count always leads the RFID command text for these encoder
                            // types.
                            barcode_barcodestr = barcode_barcodestr + Strings.GetString(163614) + lebjects[i].RFIDerrortimes + Strings.GetString(163634);
                            // This path is taken for encoder type 4 or whenever the global
                            // rfidworkingmode is 2, regardless of the object's other settings.
                            if (lebjects[i].RFIDEncodertype == 4 || CommonClass.rfidworkingmode == 2)//高频
                            {
                                // This is the unlock phase, before the data write. It runs only
                                // for an old password of exactly eight characters other than
                                // "FFFFFFFF", compared case-sensitively, so "ffffffff" still
                                // counts as a real password.
                                if (RFIDoldaccesspassword.Length == 8 && string.Compare(RFIDoldaccesspassword, "FFFFFFFF") != 0)//是标准密码的长度才算数
                                {
                                    // A control of 3, or 5 for the user area, first sends the
                                    // combined change from the old to the new access password;
                                    // then each area above 1, or above 3 for the user area, gets
                                    // its own unlock with the old password. A TID, security or EPC
                                    // code of 2 or 4 therefore unlocks without the combined
                                    // change.
                                    if (labelObjects[i].RFIDtidcontrol == 3 || labelObjects[i].RFIDepccontrol == 3 ||
                                        labelObjects[i].RFIDuser0control == 5 || labelObjects[i].RFIDsecuritycontrol == 3)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163646) + RFIDoldaccesspassword + Strings.GetString(163656) + RFIDaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDtidcontrol > 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163666) + RFIDoldaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDsecuritycontrol > 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163688) + RFIDoldaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDepccontrol > 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163710) + RFIDoldaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDuser0control > 3)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163732) + RFIDoldaccesspassword + Strings.GetString(162422);
                                    }
                                }
                                // The data write comes after the unlocks and before the kill
                                // password and the new locks. The areas are therefore open when
                                // written, and locks apply only afterward.
                                if (!string.IsNullOrEmpty(messagehex))
                                {
                                    // blocknum stays 0, so every write in this set starts at the
                                    // first block of the chosen area.
                                    int blocknum = 0;
                                    // RFIDDatablock 0 and 1 pick the target area, and the block
                                    // index is always 0. Any other value emits no write command.
                                    if (labelObjects[i].RFIDDatablock == 0)
                                    {
                                        // messagesize here is the aligned byte count from the
                                        // padding step above, not the count from the data type
                                        // branch.
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163754) + messagesize + Strings.GetString(124288) + blocknum + Strings.GetString(163774) + messagehex + Strings.GetString(162422);
                                    }
                                    else if (labelObjects[i].RFIDDatablock == 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163754) + messagesize + Strings.GetString(163808) + blocknum + Strings.GetString(163774) + messagehex + Strings.GetString(162422);
                                    }
                                }

                                if (labelObjects[i].usekillpwd)//需要销毁密码
                                {
                                    // Sent whenever usekillpwd is set, with no length check, so an
                                    // empty value from a null data cell is sent as it is.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(163818) + RFIDkillpassword + Strings.GetString(162422);
                                }

                                // The new access password is set after the data, and the lock
                                // commands that follow use it. Nothing here runs unless the new
                                // password also passes the eight-character test.
                                if (RFIDaccesspassword.Length == 8 && string.Compare(RFIDaccesspassword, "FFFFFFFF") != 0)//是标准密码的长度才算数
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(163646) + RFIDoldaccesspassword + Strings.GetString(163656) + RFIDaccesspassword + Strings.GetString(162422);

                                    // Each lock here is sent only for control code 1 and carries
                                    // the new access password.
                                    if (labelObjects[i].RFIDsecuritycontrol == 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163828) + RFIDaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDtidcontrol == 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163850) + RFIDaccesspassword + Strings.GetString(162422);
                                    }
                                    if (labelObjects[i].RFIDepccontrol == 1)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163872) + RFIDaccesspassword + Strings.GetString(162422);
                                    }
                                    // User-area values 1 to 3 are passed into the lock command
                                    // itself. Values above 3 were handled in the unlock phase.
                                    if (labelObjects[i].RFIDuser0control >= 1 && labelObjects[i].RFIDuser0control <= 3)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(163894) + labelObjects[i].RFIDuser0control.ToString() + Strings.GetString(162562) + RFIDaccesspassword + Strings.GetString(162422);
                                    }
                                }

                                // Resetting the read password takes precedence over setting a new
                                // one.
                                if (labelObjects[i].RFIDgjbresetreadpwd)
                                {
                                    barcode_barcodestr += Strings.GetString(163910);
                                }
                                else if (string.Compare(labelObjects[i].RFIDgjboldwritepwd, "FFFFFFFF") != 0 || string.Compare(labelObjects[i].RFIDgjbreadpwd, "FFFFFFFF") != 0)
                                {
                                    // The RFIDgjb passwords come from the object only and are
                                    // never read from the data source; the read-password change is
                                    // sent together with the old write password.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(163968) + labelObjects[i].RFIDgjboldwritepwd + Strings.GetString(163656) + labelObjects[i].RFIDgjbreadpwd + Strings.GetString(162422);
                                }

                                // The write-password change is sent when either the old or the new
                                // write password differs from "FFFFFFFF".
                                if (string.Compare(labelObjects[i].RFIDgjboldwritepwd, "FFFFFFFF") != 0 || string.Compare(labelObjects[i].RFIDgjbnewwritepwd, "FFFFFFFF") != 0)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(163982) + labelObjects[i].RFIDgjboldwritepwd + Strings.GetString(163656) + labelObjects[i].RFIDgjbnewwritepwd + Strings.GetString(162422);
                                }

                                // Exactly one of each pair is always appended, so these settings
                                // are sent on every label.
                                if (labelObjects[i].RFIDgjbepcencode)
                                {
                                    barcode_barcodestr += Strings.GetString(163996);
                                }
                                else
                                {
                                    barcode_barcodestr += Strings.GetString(164010);
                                }

                                if (labelObjects[i].RFIDgjbuserencode)
                                {
                                    barcode_barcodestr += Strings.GetString(164024);
                                }
                                else
                                {
                                    barcode_barcodestr += Strings.GetString(164038);
                                }
                            }
                            else
                            {
                                // Control codes 2, 5 and 6 unlock with one form and 4 with
                                // another. After the write, codes 1 and 5 lock with one form and 3
                                // and 6 with another. Codes 5 and 6 therefore open an area for the
                                // write and close it again afterward. Unlike the other branch,
                                // passwords here are used without a length test.
                                if (lebjects[i].RFIDepccontrol == 2 || lebjects[i].RFIDepccontrol == 5 || lebjects[i].RFIDepccontrol == 6)
                                {
                                    // The same old access password unlocks every area in this set,
                                    // including the areas named by RFIDaccesspwdcontrol and
                                    // RFIDkillpwdcontrol.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164052) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDepccontrol == 4)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164070) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }

                                // The user area follows the same codes as the EPC area, with its
                                // own strings.
                                if (lebjects[i].RFIDusercontrol == 2 || lebjects[i].RFIDusercontrol == 5 || lebjects[i].RFIDusercontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164088) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDusercontrol == 4)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164106) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDtidcontrol == 2 || lebjects[i].RFIDtidcontrol == 5 || lebjects[i].RFIDtidcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164124) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDtidcontrol == 4)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164142) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDaccesspwdcontrol == 2 || lebjects[i].RFIDaccesspwdcontrol == 5 || lebjects[i].RFIDaccesspwdcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164160) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDaccesspwdcontrol == 4)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164178) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }

                                // Each of the five areas is handled the same way; only the command
                                // strings differ.
                                if (lebjects[i].RFIDkillpwdcontrol == 2 || lebjects[i].RFIDkillpwdcontrol == 5 || lebjects[i].RFIDkillpwdcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164196) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDkillpwdcontrol == 4)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164214) + RFIDoldaccesspassword + Strings.GetString(162422);
                                }

                                if (!string.IsNullOrEmpty(messagehex))
                                {
                                    // The write carries messagesize in bytes and needbytes derived
                                    // from RFIDDatablock.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(163754) + messagesize + Strings.GetString(6168) + needbytes + Strings.GetString(162562) + messagehex + Strings.GetString(162422);
                                }

                                if (lebjects[i].usekillpwd)//需要销毁密码
                                {
                                    // This command set sends the kill password with its own
                                    // string, again without a length test.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164232) + RFIDkillpassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDepccontrol == 1 || lebjects[i].RFIDepccontrol == 5)
                                {
                                    // Locks in this set carry the new access password, while the
                                    // unlocks above carry the old one, so the locks are sent with
                                    // the password set for this label.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164250) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDepccontrol == 3 || lebjects[i].RFIDepccontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164268) + RFIDaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDusercontrol == 1 || lebjects[i].RFIDusercontrol == 5)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164286) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDusercontrol == 3 || lebjects[i].RFIDusercontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164304) + RFIDaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDtidcontrol == 1 || lebjects[i].RFIDtidcontrol == 5)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164322) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDtidcontrol == 3 || lebjects[i].RFIDtidcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164340) + RFIDaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDaccesspwdcontrol == 1 || lebjects[i].RFIDaccesspwdcontrol == 5)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164358) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDaccesspwdcontrol == 3 || lebjects[i].RFIDaccesspwdcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164376) + RFIDaccesspassword + Strings.GetString(162422);
                                }

                                if (lebjects[i].RFIDkillpwdcontrol == 1 || lebjects[i].RFIDkillpwdcontrol == 5)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164394) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                                else if (lebjects[i].RFIDkillpwdcontrol == 3 || lebjects[i].RFIDkillpwdcontrol == 6)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164412) + RFIDaccesspassword + Strings.GetString(162422);
                                }
                            }
                        }
                        else if (lebjects[i].RFIDEncodertype == 1)
                        {
                            // Here messagesize counts 8-digit blocks, not bytes. 20 hex digits
                            // give 3 blocks and 4 padding digits.
                            messagesize = Convert.ToInt32(Math.Ceiling((double)(messagehex.Length / 8f)));
                            int tmp_len = messagesize * 8 - messagehex.Length;
                            if (tmp_len > 0)
                            {
                                for (int j = 0; j < tmp_len; j++)
                                {
                                    if (lebjects[i].DataAlignment == 0)
                                    {
                                        messagehex += "0";
                                    }
                                    else if (lebjects[i].DataAlignment == 1)
                                    {
                                        messagehex = "0" + messagehex;
                                    }
                                    else if (lebjects[i].DataAlignment == 2)
                                    {
                                        messagehex += "F";
                                    }
                                    else if (lebjects[i].DataAlignment == 3)
                                    {
                                        messagehex = "F" + messagehex;
                                    }
                                }
                            }

                            // The encoder setup is sent once per label, before the first data
                            // write, even when the label holds several RFID objects.
                            if (RFIDrelatedtolabel == false)//只打印一次
                            {
                                // Setup fields: encoder type, retry count and HFmodulepower, taken
                                // from whichever RFID object of types 1 to 3 reaches here first on
                                // the label; HFreadverifylabel then picks one of two follow-up
                                // strings.
                                barcode_barcodestr = barcode_barcodestr + Strings.GetString(161740) + lebjects[i].RFIDEncodertype + Strings.GetString(6168) + lebjects[i].RFIDerrortimes + Strings.GetString(6168) + lebjects[i].HFmodulepower + Strings.GetString(108408);
                                if (lebjects[i].HFreadverifylabel)
                                {
                                    barcode_barcodestr += Strings.GetString(164430);
                                }
                                else
                                {
                                    barcode_barcodestr += Strings.GetString(164444);
                                }
                                // The flag is read by types 1 to 3 alike, so a type 2 object after
                                // a type 1 object on the same label sends no second setup.
                                RFIDrelatedtolabel = true;
                            }

                            if (messagehex.Length > 0)
                            {
                                // Write mode above 1 sends the data in chunks of 4 blocks (32 hex
                                // digits), with chunk j starting at HFstartblock + 4 * j. For 6
                                // blocks from block 4: chunk 0 covers blocks 4 to 7, and chunk 1
                                // starts at block 8 with 16 digits and a count of 2.
                                if (labelfiscs > 1)
                                {
                                    // The chunk count rounds up: 6 blocks give 2 chunks and 9
                                    // blocks give 3.
                                    int size1 = Convert.ToInt32(Math.Ceiling((double)(messagesize / 4f)));
                                    int startblock = 4;
                                    for (int j = 0; j < size1; j++)
                                    {
                                        // Chunk j starts 4 blocks after chunk j - 1, counted from
                                        // HFstartblock, whatever the size of the last chunk.
                                        startblock = lebjects[i].HFstartblock + j * 4;//起始块编号
                                        string allmessage = "";
                                        if (j < size1 - 1)
                                            allmessage = messagehex.Substring(j * 32, 32);
                                        else allmessage = messagehex.Substring(j * 32);

                                        int allbytes = Convert.ToInt32(Math.Ceiling((double)(allmessage.Length / 8f)));
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164458) + RFIDDatomicity.ToString() + Strings.GetString(164466) + startblock + Strings.GetString(6168) + allbytes + Strings.GetString(162562) + allmessage + Strings.GetString(162422);
                                        RFIDDatomicity++;
                                    }
                                }
                                else
                                {
                                    // Without chunking, the whole padded data goes in one write
                                    // with HFstartblock and the block count, and RFIDDatomicity
                                    // does not move.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164476) + lebjects[i].HFstartblock + Strings.GetString(6168) + messagesize + Strings.GetString(162562) + messagehex + Strings.GetString(162422);
                                }
                            }

                            // A control value is sent only when it is exactly two characters long
                            // and the area is 1 or 2.
                            if (lebjects[i].Controlvalue15693.Length == 2 && lebjects[i].Controlarea15693 > 0)
                            {
                                if (lebjects[i].Controlarea15693 == 1)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164488) + lebjects[i].Controlvalue15693 + Strings.GetString(162422);
                                }
                                else if (lebjects[i].Controlarea15693 == 2)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164512) + lebjects[i].Controlvalue15693 + Strings.GetString(162422);
                                }
                            }
                        }
                        else if (lebjects[i].RFIDEncodertype == 2)
                        {
                            if (lebjects[i].RFIDDatatype >= 2 && lebjects[i].RFIDDatatype <= 4)//URI
                            {
                                // The extra header goes in before padding, so it counts toward the
                                // 32-digit blocks.
                                messagehex = Strings.GetString(164536) + messagehex;
                                // These assignments write into the object itself, so the forced
                                // start block and alignment stay in place for later labels.
                                lebjects[i].HFstartblock = 1;
                                lebjects[i].DataAlignment = 0;
                            }

                            // This encoder pads to 16-byte blocks of 32 hex digits. 40 digits give
                            // 2 blocks and 24 padding digits.
                            messagesize = Convert.ToInt32(Math.Ceiling((double)(messagehex.Length / 32f)));
                            int tmp_len = messagesize * 32 - messagehex.Length;

                            if (tmp_len > 0)
                            {
                                for (int j = 0; j < tmp_len; j++)
                                {
                                    if (lebjects[i].DataAlignment == 0)
                                    {
                                        messagehex += "0";
                                    }
                                    else if (lebjects[i].DataAlignment == 1)
                                    {
                                        messagehex = "0" + messagehex;
                                    }
                                    else if (lebjects[i].DataAlignment == 2)
                                    {
                                        messagehex += "F";
                                    }
                                    else if (lebjects[i].DataAlignment == 3)
                                    {
                                        messagehex = "F" + messagehex;
                                    }
                                }
                            }

                            // Same once-per-label setup as encoder type 1, guarded by the same
                            // flag.
                            if (RFIDrelatedtolabel == false)//只打印一次
                            {
                                barcode_barcodestr = barcode_barcodestr + Strings.GetString(161740) + lebjects[i].RFIDEncodertype + Strings.GetString(6168) + lebjects[i].RFIDerrortimes + Strings.GetString(6168) + lebjects[i].HFmodulepower + Strings.GetString(108408);
                                if (lebjects[i].HFreadverifylabel)
                                {
                                    barcode_barcodestr += Strings.GetString(164430);
                                }
                                else
                                {
                                    barcode_barcodestr += Strings.GetString(164444);
                                }
                                RFIDrelatedtolabel = true;
                            }

                            // Collects the pages touched by the data write, for the per-page key
                            // change below.
                            List<int> erasepage = new List<int>();
                            if (messagehex.Length > 0)
                            {
                                // Block numbers in this list are never written. When the running
                                // block number lands on one, it steps to the next block before
                                // writing. Starting at block 1 with three blocks of data, the
                                // writes go to blocks 1, 2 and 4, because 3 is in the list.
                                int[] sectionstart = { 0, 3, 7, 11, 15, 19, 23, 27, 31, 35, 39, 43, 47, 51, 55, 59, 63 };
                                int message_bit = messagesize; //数据块总和
                                // Starts at HFstartblock, which for data types 2 to 4 was just set
                                // to 1.
                                int block_size = lebjects[i].HFstartblock;

                                for (int j = 0; j < message_bit; j++)
                                {
                                    // The list is checked once per block and moves on by one only;
                                    // no two listed numbers are adjacent, so one step always
                                    // leaves the list.
                                    for (int s = 0; s < sectionstart.Length; s++)
                                    {
                                        if (block_size == sectionstart[s])
                                        {
                                            block_size = block_size + 1;
                                            break;
                                        }
                                    }

                                    string allmessage = "";
                                    // Every block but the last takes exactly 32 digits, and the
                                    // last takes whatever remains.
                                    if (j < message_bit - 1)
                                        allmessage = messagehex.Substring(j * 32, 32);
                                    else allmessage = messagehex.Substring(j * 32);

                                    // Groups blocks in fours to get the page a block lies in.
                                    // Blocks 1 and 2 give page 0, block 4 gives page 1, block 62
                                    // gives page 15, and block 64 gives page 16, which the check
                                    // below keeps out of erasepage.
                                    int erasesine = (block_size + 1) / 4;

                                    if (!erasepage.Contains(erasesine) && erasesine < 16)
                                    {
                                        erasepage.Add(erasesine);
                                    }

                                    // Once the block number reaches 64 it stops advancing. Every
                                    // remaining chunk of the message is then left out, not only
                                    // the one at the limit.
                                    if (block_size < 64)
                                    {
                                        // Each write covers a single block and is numbered with
                                        // RFIDDatomicity, like the chunked writes of encoder types
                                        // 1 and 3.
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164458) + RFIDDatomicity.ToString() + Strings.GetString(164466) + block_size + Strings.GetString(164668) + allmessage + Strings.GetString(162422);
                                        RFIDDatomicity++;
                                        // Advances only after a write, which keeps the block
                                        // number from passing 64.
                                        block_size = block_size + 1;
                                    }
                                }
                            }

                            // URI-style data types end with a fixed command and then one command
                            // for each of sectors 1 to 15. The key-change path below does not run
                            // for them.
                            if (lebjects[i].RFIDDatatype >= 2 && lebjects[i].RFIDDatatype <= 4)
                            {
                                barcode_barcodestr += Strings.GetString(164680);

                                // Runs for sectors 1 to 15 only, leaving sector 0 out.
                                for (int ii = 1; ii <= 15; ii++)
                                {
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + ii.ToString() + Strings.GetString(164826);
                                }
                            }
                            else if (lebjects[i].Encrypt14443A && !string.IsNullOrEmpty(lebjects[i].KEYAoldpwd) && !string.IsNullOrEmpty(lebjects[i].KEYBoldpwd))//加密
                            {
                                #region 14443A卡密码修改
                                // A sector number below 16 selects one fixed sector for the key
                                // change, whatever blocks the data went to.
                                if (lebjects[i].Sector14443A < 16)
                                {
                                    // KEYAB14443A 0 changes only key A and 1 changes only key B.
                                    // Any other value changes both, and only when both new keys
                                    // are filled in. An empty new key on the chosen side emits no
                                    // key change.
                                    if (lebjects[i].KEYAB14443A == 0 && !string.IsNullOrEmpty(lebjects[i].KEYAnewpwd))
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + lebjects[i].Sector14443A + Strings.GetString(162562) + lebjects[i].KEYAoldpwd + Strings.GetString(163656) + lebjects[i].KEYAnewpwd + Strings.GetString(164958) + lebjects[i].KEYAnewpwd + Strings.GetString(164972);
                                    }
                                    else if (lebjects[i].KEYAB14443A == 1 && !string.IsNullOrEmpty(lebjects[i].KEYBnewpwd))
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + lebjects[i].Sector14443A + Strings.GetString(162562) + lebjects[i].KEYBoldpwd + Strings.GetString(163656) + lebjects[i].KEYBnewpwd + Strings.GetString(164984) + lebjects[i].KEYBnewpwd + Strings.GetString(164998);
                                    }
                                    else if (!string.IsNullOrEmpty(lebjects[i].KEYAnewpwd) && !string.IsNullOrEmpty(lebjects[i].KEYBnewpwd))
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + lebjects[i].Sector14443A + Strings.GetString(162562) + lebjects[i].KEYAoldpwd + Strings.GetString(163656) + lebjects[i].KEYAnewpwd + Strings.GetString(164958) + lebjects[i].KEYBnewpwd + Strings.GetString(164998);
                                    }

                                    // The access-control part is appended whether or not a key
                                    // change was emitted just above. Encrypt14443AControl selects
                                    // the custom value, otherwise the fixed default string is
                                    // used.
                                    if (lebjects[i].Encrypt14443AControl)
                                    {
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(5718) + lebjects[i].Encrypt14443AControlvalue + Strings.GetString(165010);
                                    }
                                    else
                                    {
                                        barcode_barcodestr += Strings.GetString(165024);
                                    }
                                }
                                else if (erasepage.Count > 0)
                                {//擦除对应的区域内容并且修改密码
                                    // With Sector14443A at 16 or above, the key change is repeated
                                    // for every page the data write touched instead of for one
                                    // fixed sector. When no data was written, erasepage is empty
                                    // and no key change is emitted.
                                    foreach (int tmp in erasepage)
                                    {
                                        if (lebjects[i].KEYAB14443A == 0 && !string.IsNullOrEmpty(lebjects[i].KEYAnewpwd))
                                        {
                                            barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + tmp + Strings.GetString(162562) + lebjects[i].KEYAoldpwd + Strings.GetString(163656) + lebjects[i].KEYAnewpwd + Strings.GetString(164958) + lebjects[i].KEYAnewpwd + Strings.GetString(164972);
                                        }
                                        else if (lebjects[i].KEYAB14443A == 1 && !string.IsNullOrEmpty(lebjects[i].KEYBnewpwd))
                                        {
                                            barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + tmp + Strings.GetString(162562) + lebjects[i].KEYBoldpwd + Strings.GetString(163656) + lebjects[i].KEYBnewpwd + Strings.GetString(164984) + lebjects[i].KEYBnewpwd + Strings.GetString(164998);
                                        }
                                        else if (!string.IsNullOrEmpty(lebjects[i].KEYAnewpwd) && !string.IsNullOrEmpty(lebjects[i].KEYBnewpwd))
                                        {
                                            barcode_barcodestr = barcode_barcodestr + Strings.GetString(164818) + tmp + Strings.GetString(162562) + lebjects[i].KEYAoldpwd + Strings.GetString(163656) + lebjects[i].KEYAnewpwd + Strings.GetString(164958) + lebjects[i].KEYBnewpwd + Strings.GetString(164998);
                                        }

                                        if (lebjects[i].Encrypt14443AControl)
                                        {
                                            barcode_barcodestr = barcode_barcodestr + Strings.GetString(5718) + lebjects[i].Encrypt14443AControlvalue + Strings.GetString(165010);
                                        }
                                        else
                                        {
                                            barcode_barcodestr += Strings.GetString(165024);
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        else if (lebjects[i].RFIDEncodertype == 3)
                        {
                            // Same 8-digit padding as encoder type 1: messagesize counts blocks,
                            // and 20 digits become 24.
                            messagesize = Convert.ToInt32(Math.Ceiling((double)(messagehex.Length / 8f)));
                            int tmp_len = messagesize * 8 - messagehex.Length;
                            if (tmp_len > 0)
                            {
                                for (int j = 0; j < tmp_len; j++)
                                {
                                    if (lebjects[i].DataAlignment == 0)
                                    {
                                        messagehex += "0";
                                    }
                                    else if (lebjects[i].DataAlignment == 1)
                                    {
                                        messagehex = "0" + messagehex;
                                    }
                                    else if (lebjects[i].DataAlignment == 2)
                                    {
                                        messagehex += "F";
                                    }
                                    else if (lebjects[i].DataAlignment == 3)
                                    {
                                        messagehex = "F" + messagehex;
                                    }
                                }
                            }

                            if (RFIDrelatedtolabel == false)//只打印一次
                            {
                                // Same setup as encoder type 1; whichever of types 1 to 3 comes
                                // first on the label sends it.
                                barcode_barcodestr = barcode_barcodestr + Strings.GetString(161740) + lebjects[i].RFIDEncodertype + Strings.GetString(6168) + lebjects[i].RFIDerrortimes + Strings.GetString(6168) + lebjects[i].HFmodulepower + Strings.GetString(108408);
                                if (lebjects[i].HFreadverifylabel)
                                {
                                    barcode_barcodestr += Strings.GetString(164430);
                                }
                                else
                                {
                                    barcode_barcodestr += Strings.GetString(164444);
                                }
                                RFIDrelatedtolabel = true;
                            }

                            if (messagehex.Length > 0)
                            {
                                // Chunking also happens whenever the data exceeds 60 blocks,
                                // whatever the write mode. 61 blocks give 16 chunks.
                                if (labelfiscs > 1 || messagesize > 60)
                                {
                                    // 61 blocks give Math.Ceiling(61 / 4) = 16 chunks, the last
                                    // holding one block.
                                    int size1 = Convert.ToInt32(Math.Ceiling((double)(messagesize / 4f)));
                                    int startblock = 4;
                                    for (int j = 0; j < size1; j++)
                                    {
                                        startblock = lebjects[i].HFstartblock + j * 4;//起始块编号
                                        string allmessage = "";
                                        if (j < size1 - 1)
                                            allmessage = messagehex.Substring(j * 32, 32);
                                        else allmessage = messagehex.Substring(j * 32);

                                        // allbytes counts 8-digit blocks in the chunk: 32 digits
                                        // give 4, and a last chunk of 8 digits gives 1.
                                        int allbytes = Convert.ToInt32(Math.Ceiling((double)(allmessage.Length / 8f)));
                                        barcode_barcodestr = barcode_barcodestr + Strings.GetString(164458) + RFIDDatomicity.ToString() + Strings.GetString(164466) + startblock + Strings.GetString(6168) + allbytes + Strings.GetString(162562) + allmessage + Strings.GetString(162422);
                                        RFIDDatomicity++;
                                    }
                                }
                                else
                                {
                                    // With labelfiscs at 1 or below and at most 60 blocks, the
                                    // whole data goes out in one write from HFstartblock.
                                    barcode_barcodestr = barcode_barcodestr + Strings.GetString(164476) + lebjects[i].HFstartblock + Strings.GetString(6168) + messagesize + Strings.GetString(162562) + messagehex + Strings.GetString(162422);
                                }
                            }

                            // HFlabeltype 0 gets both lock commands and type 3 only the first.
                            // Other types get none.
                            if (lebjects[i].HFlocklabel)//高频这里执行锁定
                            {
                                if (lebjects[i].HFlabeltype == 0)
                                {
                                    barcode_barcodestr += Strings.GetString(165056);
                                    barcode_barcodestr += Strings.GetString(165100);
                                }
                                else if (lebjects[i].HFlabeltype == 3)
                                {
                                    barcode_barcodestr += Strings.GetString(165056);
                                }
                            }
                        }

                        // Nothing is appended when no command was built, for example with an
                        // encoder type outside 0 to 4.
                        if (barcode_barcodestr.Length > 0)
                        {
                            tmpbytebuffer.AddRange(encoding.GetBytes(barcode_barcodestr));
                        }
                        #endregion
                    }
                    // Counted even for read-only objects, so the label counts toward
                    // printednum_RFID.
                    hasRFID = true;
                }
            }

            // Incremented once per call, so every copy counts as a printed label.
            currentCopyIndex++;//记录打印数量
            // Counted on every call, including copies and labels whose objects were all skipped.
            CommonClass.printednum_Label++;//记录标签数
            // A label counts once toward the RFID total however many RFID objects it holds.
            if (hasRFID)
            {
                CommonClass.printednum_RFID++;
            }

            // Serials advance only after copyCount labels have shared one set of values. With
            // copyCount 3, the first two calls leave currentCopyIndex at 1 and 2. The third brings
            // it to 3, advances the serials, increments currentprintnum and resets the group, so
            // the next call resolves variables again.
            if (currentCopyIndex % copyCount == 0)
            {
                if (copyCount <= 1 || currentCopyIndex != 0)
                {
                    // Serials advance after this label's bytes are built, so the label just
                    // finished keeps the old values and the next group gets the new ones.
                    IncrementSerials(lebjects);
                    // currentprintnum counts completed copy groups, while printednum_Label counts
                    // single labels.
                    currentprintnum++;
                    currentCopyIndex = 0;
                }
            }
            // Image bitmaps sit in the result as raw bytes between encoded text, so the array must
            // reach the printer as it is, not be decoded back to a string.
            return tmpbytebuffer.ToArray();
        }
    }
}
