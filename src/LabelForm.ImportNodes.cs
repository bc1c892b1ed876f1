/*
 * Walks an imported label XML tree and turns each label element into a LabelObject that is added
 * to this form's labelObjects list under syncLock. The element's type attribute selects one of
 * barcode, text, line, rect, image or shift. A shift element creates no object of its own: the
 * children of its childs node are parsed by a recursive call with the same arguments. Most numeric
 * attributes are read as hundredths and divided by 100. Barcode and text objects find their data
 * records in the barcodeinfo string by id and keep only the posvargroup variables those records
 * name. Embedded images are written next to xmlSavePath and converted by CompressFile before the
 * object points at the result.
 */
using static LannoVel.mainForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LannoVel
{
    public partial class LabelForm : Form, IMergeToolStrip
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ParseLabelNodes(XmlNodeList xmlnodel, string barcodeinfo, List<CommonClass.Variable> posvargroup, string xmlSavePath)
        {
            foreach (XmlElement xe in xmlnodel)
            {
                // The tag name is matched case-insensitively, but the type values checked below
                // are matched exactly. Each branch reads its required attributes directly, so a
                // missing attribute throws a NullReferenceException and a malformed number throws
                // a FormatException, which stops the rest of the import.
                if (xe.Name.ToLower() == ("label"))
                {
                    string label_type = xe.Attributes["type"].Value as string;
                    // This type check is a separate if, not an else-if, so the branches below are
                    // tested one after another. Only the branch whose literal matches runs, and a
                    // type that matches none of them is skipped without an error.
                    if (label_type == ("barcode"))
                    {
                        LabelObject l = new LabelObject();
                        l.id = int.Parse(xe.Attributes["id"].Value);
                        l.enable = true;

                        // Only the numeric rotate value is compared here. For example, 150 makes
                        // the object transparent, while 200 or more makes it opaque.
                        if (int.Parse(xe.Attributes["rotate"].Value) < 200)
                            l.transparent = true;
                        else
                            l.transparent = false;
                        string direction = xe.Attributes["direction"].Value as string;
                        // Any direction other than the four listed leaves l.direction at the value
                        // the LabelObject constructor gave it.
                        if (direction == ("right"))
                            l.direction = 0;
                        else if (direction == ("left"))
                            l.direction = 1;
                        else if (direction == ("top"))
                            l.direction = 2;
                        else if (direction == ("bottom"))
                            l.direction = 3;

                        // Positions are stored in hundredths, so pX "1250" becomes 12.5.
                        // InvariantCulture makes the period the decimal separator whatever the
                        // machine locale is.
                        l.Xposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.Yposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;

                        // The child elements carry the details: b holds the barcode geometry, fs
                        // holds the font, and rfidpcparameters holds the encoding. Other children
                        // are ignored, and when a child appears twice, the later one overwrites
                        // the earlier values.
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            if (n.Name.ToLower() == "b")
                            {

                                int barcode_type = int.Parse(n.Attributes["type"].Value);
                                // Maps the numeric symbology code to the barcodekind name used by
                                // the rest of the program. Codes 12, 14 to 19, 21, 22 and any
                                // unknown code fall to the default QRCode, which the check after
                                // the loop then excludes from import.
                                switch (barcode_type)
                                {
                                    case 1:
                                        l.barcodekind = "Code128";
                                        break;
                                    case 2:
                                        l.barcodekind = "Code128-M";
                                        break;
                                    case 3:
                                        l.barcodekind = "Code128-B";
                                        break;
                                    case 4:
                                        l.barcodekind = "Code128-C";
                                        break;
                                    case 5:
                                        l.barcodekind = "Code39U";
                                        break;
                                    case 6:
                                        l.barcodekind = "Code39";
                                        break;
                                    case 7:
                                        l.barcodekind = "Code39Mod10";
                                        break;
                                    case 8:
                                        l.barcodekind = "DataMatrix";
                                        break;
                                    case 9:
                                        l.barcodekind = "2of5im";
                                        break;
                                    case 10:
                                        l.barcodekind = "UPC-A";
                                        break;
                                    case 11:
                                        l.barcodekind = "UPC-E";
                                        break;
                                    case 13:
                                        l.barcodekind = "QRCode";
                                        break;
                                    case 20:
                                        l.barcodekind = "PDF417";
                                        break;
                                    case 23:
                                        l.barcodekind = "Code Itf";
                                        break;
                                    default:
                                        l.barcodekind = "QRCode";
                                        break;
                                }
                                l.barcodeheight = float.Parse(n.Attributes["height"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100;
                                // This is integer division, so the fraction is dropped before the
                                // value is stored. For example, wr "250" gives 2, and "99" gives
                                // 0.
                                l.code39widthratio = int.Parse(n.Attributes["wr"].Value) / 100;
                                l.textoffset = float.Parse(n.Attributes["to"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100;
                                int textposition = int.Parse(n.Attributes["tp"].Value);
                                // Converts the file's text position code into the program's code:
                                // 3 becomes 0, 0 or 1 becomes 2, 2 becomes 1, and any other value
                                // becomes 0.
                                if (textposition == 3)
                                    l.textposition = 0;
                                else if (textposition == 0 || textposition == 1)
                                    l.textposition = 2;
                                else if (textposition == 2)
                                    l.textposition = 1;
                                else
                                    l.textposition = 0;

                                int textalign = int.Parse(n.Attributes["ta"].Value);
                                l.textalign = textalign;
                                // A tt of 0 means no template, and any other number turns the
                                // template on. The txt attribute is stored either way.
                                if (int.Parse(n.Attributes["tt"].Value) == 0)
                                    l.textusetemplate = false;
                                else
                                    l.textusetemplate = true;
                                l.texttemplate = n.Attributes["txt"].Value;
                                l.chargap = float.Parse(n.Attributes["tg"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;

                                // sc is read in hundredths and then divided by a factor chosen by
                                // the printer dpi, rounding half up. For example, sc "1000" gives
                                // 10.0, which becomes 2 at 203 dpi (10/4.93 + 0.5 = 2.53), 3 at
                                // 300 dpi (10/3.33 + 0.5 = 3.50) and 6 at any other dpi (10/1.67 +
                                // 0.5 = 6.49).
                                float barcodescale = float.Parse(n.Attributes["sc"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100;
                                if (printerInfo.printerdpi == 203)
                                    l.barcodescale = (int)(barcodescale / 4.93f + 0.5f);
                                else if (printerInfo.printerdpi == 300)
                                    l.barcodescale = (int)(barcodescale / 3.33f + 0.5f);
                                else
                                    l.barcodescale = (int)(barcodescale / 1.67f + 0.5f);

                                // A result below 1 is replaced with 2, not 1. For example, sc
                                // "300" at 203 dpi gives 3/4.93 + 0.5 = 1.11, which truncates to 1
                                // and is kept, while sc "200" truncates to 0 and becomes 2.
                                if (l.barcodescale < 1)
                                    l.barcodescale = 2;
                            }
                            else if (n.Name.ToLower() == ("fs"))
                            {
                                // An empty font name is replaced with CommonClass.defaultfontname,
                                // and the text position is forced to 2. A later Code128-B or 2of5
                                // adjustment can still override both.
                                l.textfont = n.Attributes["name"].Value;
                                if (l.textfont.Length == 0)
                                {
                                    l.textposition = 2;//如條碼旋轉模式下改為默認字體，字體方向設為橫向
                                    l.textfont = CommonClass.defaultfontname;
                                }
                                int style = int.Parse(n.Attributes["st"].Value);
                                // Values 4 and up carry a black-background flag on top of the
                                // style. For example, st 5 gives blackbackground true and
                                // fontstyle 1, and st 2 gives false and 2.
                                if (style < 4)
                                {
                                    l.blackbackground = false;
                                    l.fontstyle = style;
                                }
                                else
                                {
                                    l.blackbackground = true;
                                    l.fontstyle = style - 4;
                                }
                                l.fontsize = float.Parse(n.Attributes["ht"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0F;
                                // tc is in ten-thousandths, so "10000" gives a horizontal zoom of
                                // 1.0. A stored 0 would collapse the glyphs, so it is replaced
                                // with 1.0.
                                l.charHZoom = float.Parse(n.Attributes["tc"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 10000.0F;
                                if(l.charHZoom==0) l.charHZoom = 1.0f;
                            }
                            else if (n.Name.ToLower() == ("txtencoding"))
                            {

                            }
                            else if (n.Name.ToLower() == "rfidpcparameters")
                            {
                                // The flag is inverted: Chcode 0 sets charencoding to 1, and any
                                // other value sets it to 0.
                                if (int.Parse(n.Attributes["Chcode"].Value) == 0)
                                    l.charencoding = 1;
                                else
                                    l.charencoding = 0;
                            }

                        }
                        // A barcode whose kind ends up as QRCode, whether set explicitly or
                        // through the default case, is never added to labelObjects. Only the 1D
                        // and other 2D kinds continue.
                        if (!(l.barcodekind == "QRCode"))
                        {
                            //調整一下1D字體之上的高度
                            if (l.barcodekind == "Code128-B")
                            {
                                // Code128-B loses 2.0 from its height, and its text is reset to
                                // position 0 with no offset. These assignments run after the child
                                // loop, so they override whatever the b and fs elements set.
                                l.barcodeheight = l.barcodeheight - 2.0f;
                                l.textposition = 0;
                                l.textoffset = 0;
                                //修改条码下边文字字体为标准字体
                                l.textfont = CommonClass.defaultfontname;

                            }
                            else if (l.barcodekind.IndexOf("of5") != -1)      //Interleaved 2 of 5 and Industrial 2 of 5
                            {
                                l.textposition = 2;
                                l.textfont = CommonClass.defaultfontname;
                            }

                            // These three settings are fixed for every imported barcode, whatever
                            // the file contains.
                            l.code39startchar = true;
                            l.code39checknum = false;
                            l.errorcorrection = 0;

                            string linedata = "";
                            // Collects the fields after the id from every record that begins with
                            // this label's id and a separator. For example, with id 3 and
                            // barcodeinfo "3<#f#>7<#f#>9<#@n@#>4<#f#>8", linedata becomes
                            // "7<#f#>9<#f#>". A record such as "13<#f#>..." does not match id 3,
                            // because the comparison starts at the beginning. Several matching
                            // records are concatenated in order.
                            string[] lineDataList = barcodeinfo.Split(new string[] { "<#@n@#>" }, StringSplitOptions.RemoveEmptyEntries);
                            for (int n = 0; n < lineDataList.Length; n++)
                            {
                                if (lineDataList[n].IndexOf("<#f#>") != -1)
                                {
                                    // Appending the separator to the id keeps id 1 from matching a
                                    // record whose id is 12.
                                    if (lineDataList[n].StartsWith(l.id.ToString() + "<#f#>"))
                                    {
                                        string[] datalist = lineDataList[n].Split(new string[] { "<#f#>" }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int m = 1; m < datalist.Length; m++)
                                            linedata += datalist[m] + "<#f#>";
                                    }
                                }
                            }
                            // The trailing separator is also replaced, so "7<#f#>9<#f#>" becomes
                            // 7, KeyID, 9, KeyID.
                            l.datachild_IDs = linedata.Replace("<#f#>", CommonClass.KeyID);
                            // Pruning below works on the list that BinDeepCopy returns, and
                            // posvargroup itself is passed unchanged to the next label and to any
                            // recursive call.
                            List<CommonClass.Variable> bp = CommonClass.BinDeepCopy<List<CommonClass.Variable>>(posvargroup);
                            string[] varList = linedata.Split(new string[] { "<#f#>" }, StringSplitOptions.RemoveEmptyEntries);
                            // Walks backwards so that removing an entry does not shift entries
                            // that have not been visited yet. Any variable whose id string equals
                            // none of the fields in linedata is dropped. For example, pool ids 7,
                            // 8 and 9 with fields 7 and 9 leave 7 and 9. An empty linedata drops
                            // every variable.
                            for (int v = bp.Count - 1; v >= 0; v--)
                            {
                                CommonClass.Variable jj = bp[v];
                                bool findit = false;
                                for (int vv = 0; vv < varList.Length; vv++)
                                {
                                    string a = varList[vv];
                                    if (string.Compare(a, bp[v].id.ToString()) == 0)
                                    {
                                        findit = true;
                                        break;
                                    }
                                }
                                if (findit == false)
                                {

                                    bp.Remove(jj);
                                }
                            }
                            l.Variables = bp;
                            int itype = 1;
                            // The middle part of the object name tells the kinds apart: 2of5
                            // barcodes get 2 and all other imported kinds get 1, giving names such
                            // as "Barcode_2_5" or "Barcode_1_5".
                            if (l.barcodekind.IndexOf("of5") != -1)      //Interleaved 2 of 5 and Industrial 2 of 5
                                itype = 2;
                            else
                                itype = 1;
                            l.ObjectName = "Barcode_" + itype.ToString() + "_" + l.id.ToString();
                            // labelObjects is added to only while holding syncLock, so this add
                            // waits for any other holder of that lock.
                            lock (syncLock)
                                this.labelObjects.Add(l);
                        }

                    }
                    if (label_type == ("text"))
                    {
                        LabelObject l = new LabelObject();
                        l.id = int.Parse(xe.Attributes["id"].Value);
                        l.enable = true;

                        if (int.Parse(xe.Attributes["rotate"].Value) < 200)
                            l.transparent = true;
                        else
                            l.transparent = false;
                        string direction = xe.Attributes["direction"].Value as string;
                        if (direction == ("right"))
                            l.direction = 0;
                        else if (direction == ("left"))
                            l.direction = 1;
                        else if (direction == ("top"))
                            l.direction = 2;
                        else if (direction == ("bottom"))
                            l.direction = 3;
                        l.Xposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.Yposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        // Width is the distance from pX to pH in hundredths, parsed as integers.
                        // Here both attributes must be whole numbers, unlike the float parses used
                        // for positions. For example, pX "1000" and pH "6000" give 5000, which is
                        // stored as 50.0.
                        int textWidth = int.Parse(xe.Attributes["pH"].Value) - int.Parse(xe.Attributes["pX"].Value);
                        l.textwidth = float.Parse(textWidth.ToString(), System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.textwidthbeyound = 0;
                        // texp supplies the text type, line spacing and character gap, and fs
                        // supplies the font and colour. Any other child is ignored.
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            if (n.Name.ToLower() == "texp")
                            {
                                // The flag is inverted: type 1 becomes texttype 0, and any other
                                // value becomes 1.
                                if (int.Parse(n.Attributes["type"].Value) == 1)
                                    l.texttype = 0;
                                else
                                    l.texttype = 1;
                                l.linegapindex = int.Parse(n.Attributes["sp"].Value);
                                l.linegap = float.Parse(n.Attributes["mi"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                                l.chargap = float.Parse(n.Attributes["tg"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            }
                            else if (n.Name.ToLower() == ("fs"))
                            {
                                l.textfont = n.Attributes["name"].Value;
                                int style = int.Parse(n.Attributes["st"].Value);
                                if (style < 4)
                                {
                                    l.blackbackground = false;
                                    l.fontstyle = style;
                                }
                                else
                                {
                                    l.blackbackground = true;
                                    l.fontstyle = style - 4;
                                }
                                l.fontsize = float.Parse(n.Attributes["ht"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0F;
                                l.charHZoom = float.Parse(n.Attributes["tc"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 10000.0F;
                                if (l.charHZoom == 0)
                                    l.charHZoom = 1;
                                // The colour is three decimal components joined by the field
                                // separator. For example, "255<#f#>0<#f#>0" gives red. Any other
                                // number of parts falls back to black, and a component outside 0
                                // to 255 makes Color.FromArgb throw.
                                string[] textcolor = n.Attributes["fColor"].Value.Split(new string[] { "<#f#>" }, StringSplitOptions.RemoveEmptyEntries);
                                if (textcolor.Length == 3)
                                {
                                    Color cc = Color.FromArgb(int.Parse(textcolor[0]), int.Parse(textcolor[1]), int.Parse(textcolor[2]));
                                    l.textcolor = cc;
                                }
                                else
                                    l.textcolor = Color.Black;
                            }
                        }

                        string linedata = "";
                        // Unlike the barcode branch, text records may also be separated by
                        // "<#@nextline@#>", which is turned into the normal record separator
                        // before splitting. The id matching and variable pruning that follow work
                        // as they do for barcodes.
                        string[] lineDataList = barcodeinfo.Replace("<#@nextline@#>", "<#@n@#>").Split(new string[] { "<#@n@#>" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < lineDataList.Length; n++)
                        {
                            if (lineDataList[n].IndexOf("<#f#>") != -1)
                            {
                                if (lineDataList[n].StartsWith(l.id.ToString() + "<#f#>"))
                                {
                                    string[] datalist = lineDataList[n].Split(new string[] { "<#f#>" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int m = 1; m < datalist.Length; m++)
                                        linedata += datalist[m] + "<#f#>";
                                }
                            }
                        }
                        l.datachild_IDs = linedata.Replace("<#f#>", CommonClass.KeyID);
                        List<CommonClass.Variable> bp = CommonClass.BinDeepCopy<List<CommonClass.Variable>>(posvargroup);
                        string[] varList = linedata.Split(new string[] { "<#f#>" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int v = bp.Count - 1; v >= 0; v--)
                        {
                            CommonClass.Variable jj = bp[v];
                            bool findit = false;
                            for (int vv = 0; vv < varList.Length; vv++)
                            {
                                string a = varList[vv];
                                if (string.Compare(a, bp[v].id.ToString()) == 0)
                                {
                                    findit = true;
                                    break;
                                }
                            }
                            if (findit == false)
                            {

                                bp.Remove(jj);
                            }
                        }
                        l.Variables = bp;
                        // Text objects carry no kind number in their name, so id 5 becomes
                        // "Text_5".
                        l.ObjectName = "Text_" + l.id.ToString();
                        lock (syncLock)
                            this.labelObjects.Add(l);
                    }
                    if (label_type == ("line"))
                    {
                        // The drawing points are computed from the raw pX, pY and pH, pW values:
                        // each value is divided by 100, multiplied by UnitScale / 25.4 and
                        // zoomFactor, and rounded half up to whole pixels. pH and pW serve as the
                        // end x and end y.
                        Point startpoint = new Point((int)(float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f), (int)(float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f));
                        Point endpoint = new Point((int)(float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f), (int)(float.Parse(xe.Attributes["pW"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f));
                        int iType = 1;
                        LabelObject l = new LabelObject(startpoint, endpoint);
                        l.id = int.Parse(xe.Attributes["id"].Value);
                        l.enable = true;
                        l.transparent = true;
                        l.direction = 0;
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            // dir 1 maps to line class 1, 0 to class 2, and any other value to
                            // class 3. If no ld child exists, iType stays 1 for the name, and
                            // lineclass keeps the value the constructor gave it.
                            if (n.Name.ToLower() == "ld")
                            {
                                int type = int.Parse(n.Attributes["dir"].Value);
                                if (type == 1) iType = 1;
                                else if (type == 0) iType = 2;
                                else iType = 3;
                                l.objectclass = 1; //line               
                                l.lineclass = iType;
                                float w = float.Parse(n.Attributes["weight"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                                l.lineWidth = w;
                                l.lineDashStyle = 0;
                                l.lineColor = Color.Black;
                                l.fillRectangle = false;
                            }
                        }
                        // Class 1 repeats pY as the end y, which keeps the line at one height.
                        // Class 2 repeats pX as the end x, which keeps it at one horizontal
                        // position. Any other class uses pH and pW as a free end point.
                        if (l.lineclass == 1)
                        {
                            l.startXposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.startYposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endXposition = float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endYposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        }
                        else if (l.lineclass == 2)
                        {
                            l.startXposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.startYposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endXposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endYposition = float.Parse(xe.Attributes["pW"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        }
                        else
                        {
                            l.startXposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.startYposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endXposition = float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                            l.endYposition = float.Parse(xe.Attributes["pW"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        }
                        // The name embeds the mapped class, not the raw dir value. For example,
                        // dir 0 with id 4 gives "Line_2_4".
                        l.ObjectName = "Line_" + iType + "_" + l.id.ToString();
                        lock (syncLock)
                            this.labelObjects.Add(l);
                    }
                    if (label_type == ("rect"))
                    {
                        Point startpoint = new Point((int)(float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f), (int)(float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f));
                        Point endpoint = new Point((int)(float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f), (int)(float.Parse(xe.Attributes["pW"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f * UnitScale / 25.4f * zoomFactor + 0.5f));
                        int iType = 0;
                        LabelObject l = new LabelObject(startpoint, endpoint);
                        l.id = int.Parse(xe.Attributes["id"].Value);
                        l.enable = true;
                        l.transparent = true;
                        l.direction = 0;
                        l.objectclass = 2; //rect
                        l.lineDashStyle = 0;
                        l.lineColor = Color.Black;
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            // The shape type maps rect to 0, round to 1 and anything else to 2.
                            // Only the round shape reads a radius, and the others get a fixed
                            // cornerRadius of 2.
                            if (n.Name.ToLower() == "sh")
                            {
                                string type = n.Attributes["type"].Value as string;
                                if (type == ("rect"))
                                    iType = 0;
                                else if (type == ("round"))
                                    iType = 1;
                                else
                                    iType = 2;
                                l.rectangleclass = iType;
                                if (iType == 1)
                                {
                                    string radius = n.Attributes["radius"].Value as string;
                                    // Only the text before the first field separator is used. For
                                    // example, "250<#f#>250" gives 2.5. A radius value without the
                                    // separator makes IndexOf return -1, and Substring then
                                    // throws.
                                    l.cornerRadius = float.Parse(radius.Substring(0, radius.IndexOf("<#f#>")), System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                                }
                                else
                                    l.cornerRadius = 2;
                                // Only the presence of fill is checked, so any value, even an
                                // empty one, turns filling on.
                                if (n.Attributes["fill"] != null)
                                    l.fillRectangle = true;
                                else
                                    l.fillRectangle = false;
                                float w = float.Parse(n.Attributes["weight"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                                l.lineWidth = w;
                            }
                        }
                        l.startXposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.startYposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.endXposition = float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.endYposition = float.Parse(xe.Attributes["pW"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.ForeColor = Color.Black;
                        // The capitalised properties hold pixel values: they are derived from the
                        // hundredths-based lineWidth and cornerRadius with the same UnitScale /
                        // 25.4 * zoomFactor scaling and half-up rounding used for the points.
                        l.LineWidth = (int)(l.lineWidth * UnitScale / 25.4f * zoomFactor + 0.5f);
                        l.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        l.CornerRadius = (int)(l.cornerRadius * UnitScale / 25.4f * zoomFactor + 0.5f);
                        l.ObjectName = "Rect_" + l.id.ToString();
                        lock (syncLock)
                            this.labelObjects.Add(l);
                    }
                    if (label_type == ("image"))
                    {
                        LabelObject l = new LabelObject();
                        l.id = int.Parse(xe.Attributes["id"].Value);
                        l.enable = true;
                        l.Xposition = float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        l.Yposition = float.Parse(xe.Attributes["pY"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100.0f;
                        if (int.Parse(xe.Attributes["rotate"].Value) < 200)
                            l.transparent = true;
                        else
                            l.transparent = false;
                        string direction = xe.Attributes["direction"].Value as string;
                        if (direction == ("right"))
                            l.direction = 0;
                        else if (direction == ("left"))
                            l.direction = 1;
                        else if (direction == ("top"))
                            l.direction = 2;
                        else if (direction == ("bottom"))
                            l.direction = 3;
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            if (n.Name.ToLower() == "img")
                            {
                                // type 0 means the image bytes are embedded as Base64 in the
                                // element text, and type 1 means a file path is given in location.
                                // Any other type leaves an empty path, so the check after the loop
                                // does not add the object.
                                int inttype = int.Parse(n.Attributes["type"].Value);
                                if (inttype == 0)
                                {
                                    int length = int.Parse(n.Attributes["length"].Value);
                                    // Takes the folder of xmlSavePath. The name depends
                                    // only on "length", so two embedded images with equal length
                                    // share one file and the later one replaces the earlier.
                                    string tmpstr = Path.Combine(Path.GetDirectoryName(xmlSavePath), "lannovel_imgbin_" + length + ".bmp");
                                    string tmpstr1 = Path.Combine(Path.GetDirectoryName(xmlSavePath), "lannovel_imgbin_" + length + ".gif");
                                    byte[] reader = Convert.FromBase64String(n.InnerText);
                                    using (FileStream stream = new FileStream(tmpstr, FileMode.Create))
                                    {
                                        stream.Write(reader, 0, reader.Length);
                                        stream.Flush();
                                    }

                                    // The raw bytes are first written to the .bmp path and then
                                    // converted by CompressFile into the .gif path. The temporary
                                    // .bmp is deleted afterwards, so only the .gif that
                                    // imagefilepath points to stays on disk.
                                    CompressFile(tmpstr, tmpstr1);
                                    File.Delete(tmpstr);
                                    l.imagefilepath = tmpstr1;
                                    l.imagedata = null;
                                }
                                else if (inttype == 1)
                                {
                                    l.imagefilepath = n.Attributes["location"].Value;
                                    l.imagedata = null;
                                }
                                else
                                {
                                    l.imagefilepath = "";
                                    l.imagedata = null;
                                }
                                float scale = 1;
                                // The scale is the width pH minus pX divided by ratio, then
                                // doubled and rounded to two decimals. For example, pX 1000, pH
                                // 3000 and ratio 3000 give 0.6667, which becomes 1.33. A ratio of
                                // 0 gives infinity or NaN, not an exception, because this is float
                                // division.
                                scale = (float.Parse(xe.Attributes["pH"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) - float.Parse(xe.Attributes["pX"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat)) / float.Parse(n.Attributes["ratio"].Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                scale = Convert.ToSingle(Math.Round(scale * 2.0f, 2));
                                l.scale = scale;
                            }
                        }
                        // Each img branch sets imagedata to null, so once an img child has been
                        // read, a non-empty path alone decides whether the image is kept.
                        if (l.imagefilepath != "" || l.imagedata != null)
                        {
                            // Every imported image gets the same fixed BWvalue of 180 and
                            // imagekind 0, whatever the file contains.
                            l.BWvalue = 180;
                            l.imagekind = 0;
                            l.ObjectName = "Image_" + l.id.ToString();
                            lock (syncLock)
                                this.labelObjects.Add(l);
                        }
                    }
                    // Only the childs node is descended into, and the shift element's own position
                    // and attributes are not read. Nested objects are added to the same flat
                    // labelObjects list. Recursion is as deep as the nesting of shift elements,
                    // and each level repeats the id lookups against the same barcodeinfo.
                    if (label_type == ("shift"))
                    {
                        foreach (XmlElement n in xe.ChildNodes)
                        {
                            if (n.Name.ToLower() == "childs")
                            {
                                XmlNodeList xmlchilds = n.ChildNodes;
                                ParseLabelNodes(xmlchilds, barcodeinfo, posvargroup, xmlSavePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
