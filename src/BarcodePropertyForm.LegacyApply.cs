/*
 * Runs when OK is clicked in the barcode property dialog. It checks the entered data, then
 * trial-encodes it with the library that matches the chosen barcode type, and only if that
 * succeeds copies the form's settings into BarcodeObject and closes with DialogResult.Yes. Every
 * failed check shows a message and returns, so the dialog stays open; most texts are picked in
 * Korean or English by whether CommonClass.LannoVelLanguage starts with "ko". After the checks,
 * linked variables whose ids are missing from the data child list are dropped, and shared
 * variables are copied onto same-named variables of the other label objects.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using DataMatrix.net;
using LSUtility;
using LSUtility.LSDBConnect;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using CaptureImageTool;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.CodeDom;
using Microsoft.CSharp;
using System.CodeDom.Compiler;

using zlib;

namespace LannoVel
{
    /// <summary>
    /// BarcodePropertyForm에 대한 요약 설명입니다.
    /// </summary>
    public partial class BarcodePropertyForm : System.Windows.Forms.Form
    {
        private void btOK_Click(object sender, System.EventArgs e)
        {
            // Empty data is rejected before any type-specific check; focus goes back to the
            // property tab and nothing on BarcodeObject has been touched yet.
            if (txbBarcodeProperty.TextLength == 0)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("ko"))
                {
                    MessageBox.Show(null, "바코드 데이터를 입력하세요!", "라벨공장 알림", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    MessageBox.Show(null, "Barcode Data is Empty!", "LannoVel Infomation", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                tabBarcodeProperty.Focus();
                return;
            }
            // Only the exact text "EAN-13" gets the extra checks below; "JAN-13" and the other
            // types skip straight to encoding.
            if (string.Compare(cbbarcodetype.Text, "EAN-13") == 0)
            {
                // Text of 11 or fewer characters fails here before CorrectGS1Binary is called, so
                // that method is only reached with at least 12 characters.
                if (txbBarcodeProperty.TextLength < 12)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("ko"))
                    {
                        MessageBox.Show(null, "GS1-〈데이터 바이너리〉의 최소자리가 12 이하 입니다.\r\n\r\n데이터를 확인하여 주시기 바랍니다.", "라벨공장 알림", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        MessageBox.Show(null, "Minimum Length of GS1-〈DATA BINARY〉 not under 12!\r\n\r\nPlease Re-enter Poroper Data", "LannoVel Infomation", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    tabBarcodeProperty.Focus();
                    return;
                }
                // CorrectGS1Binary must return true for the text, or the handler stops with the
                // format example shown in the message.
                if (!CorrectGS1Binary(txbBarcodeProperty.Text))
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("ko"))
                    {
                        MessageBox.Show(null, "GS1-〈데이터 바이너리〉의 형식이 잘못 되었습니다.\r\n\r\n예) 100000.123.X.456.789.20171010 \r\n\r\n※데이터 형식을 확인하여 주시기 바랍니다.", "라벨공장 알림", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        MessageBox.Show(null, "GS1-〈DATA BINARY〉's NOT metter format.\r\n\r\n ex) 100000.123.X.456.789.20171010 \r\n\r\nPlease Check DATA BINARY Format", "LannoVel Infomation", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    tabBarcodeProperty.Focus();
                    return;
                }
            }
            // Every type but the QR, "Maxi " and DataMatrix ones, which the branches below check,
            // is handled here by BarcodeLib.
            if (!cbbarcodetype.Text.StartsWith("QR") && !cbbarcodetype.Text.StartsWith("Maxi ") && !cbbarcodetype.Text.StartsWith("DataMatrix"))
            {
                // This encoder only trial-encodes the data; the string returned by Encode2String
                // is not kept, so the branch serves as a validity check whose exceptions are shown
                // to the user.
                BarcodeLib.Barcode b = new BarcodeLib.Barcode();
                // UNSPECIFIED doubles as the "no match" marker; it survives the switch only
                // through the default case, and that is tested after the switch.
                BarcodeLib.TYPE type = BarcodeLib.TYPE.UNSPECIFIED;
                switch (cbbarcodetype.Text)
                {
                    case "UPC-A": type = BarcodeLib.TYPE.UPCA; break;
                    // Two combo-box labels lead to UPCA, so either text is accepted and encoded
                    // the same way.
                    case "UPC-A(12자리-숫자)": type = BarcodeLib.TYPE.UPCA; break;
                    case "UPC-E": type = BarcodeLib.TYPE.UPCE; break;
                    case "UPC-2DIGIT": type = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT; break;
                    case "UPC-5DIGIT": type = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT; break;
                    case "EAN-13": type = BarcodeLib.TYPE.EAN13; break;
                    case "JAN-13": type = BarcodeLib.TYPE.JAN13; break;
                    case "EAN-8": type = BarcodeLib.TYPE.EAN8; break;
                    case "ITF-14": type = BarcodeLib.TYPE.ITF14; break;
                    case "Code-39": type = BarcodeLib.TYPE.CODE39; break;
                    case "Code-39 Extended": type = BarcodeLib.TYPE.CODE39Extended; break;
                    case "Code 93": type = BarcodeLib.TYPE.CODE93; break;
                    case "Code 128": type = BarcodeLib.TYPE.CODE128; break;
                    case "Code 128-A": type = BarcodeLib.TYPE.CODE128A; break;
                    case "Code 128-B": type = BarcodeLib.TYPE.CODE128B; break;
                    case "Code 128-C": type = BarcodeLib.TYPE.CODE128C; break;
                    case "EAN 128": type = BarcodeLib.TYPE.EAN128; break;
                    case "EAN 128-A": type = BarcodeLib.TYPE.EAN128A; break;
                    case "EAN 128-B": type = BarcodeLib.TYPE.EAN128B; break;
                    case "EAN 128-C": type = BarcodeLib.TYPE.EAN128C; break;
                    case "Codabar": type = BarcodeLib.TYPE.Codabar; break;
                    case "PostNet": type = BarcodeLib.TYPE.PostNet; break;
                    case "Code 11": type = BarcodeLib.TYPE.CODE11; break;
                    case "Standard 2 of 5": type = BarcodeLib.TYPE.Standard2of5; break;
                    case "Interleaved 2 of 5": type = BarcodeLib.TYPE.Interleaved2of5; break;
                    case "LOGMARS": type = BarcodeLib.TYPE.LOGMARS; break;
                    case "Industrial 2 of 5": type = BarcodeLib.TYPE.Industrial2of5; break;
                    case "MSI-Mod10": type = BarcodeLib.TYPE.MSI_Mod10; break;
                    case "BOOKLAND": type = BarcodeLib.TYPE.BOOKLAND; break;
                    // Any combo text not listed above ends here: a message is shown and type stays
                    // UNSPECIFIED, which sends control to the else branch further down.
                    default:
                        {
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("ko") ? "현재 버전에서는 지원하지 않는 형식입니다!" : "It's a barcode format not supported in this version!");
                            break;
                        }
                }
                if (type != BarcodeLib.TYPE.UNSPECIFIED)
                {
                    try
                    {
                        // The human-readable label is turned off for the trial encode; the
                        // text-position settings saved later are stored separately on
                        // BarcodeObject.
                        b.IncludeLabel = false;
                        b.Encode2String(type, txbBarcodeProperty.Text);
                    }
                    catch (System.Exception ex)
                    {
                        // The library's own exception text is shown as is, under a Korean title,
                        // for example when the data has characters the chosen symbology rejects.
                        MessageBox.Show(ex.Message, "오류발생", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                else
                {
                    // For an unsupported type the dialog switches to its second tab (index 1) and
                    // returns without saving anything.
                    tabControl1.SelectedIndex = 1;
                    return;
                }
            }
            else if (cbbarcodetype.Text.StartsWith("QR"))
            {
                try
                {
                    BarcodeWriter writer = new BarcodeWriter();
                    writer.Format = ZXing.BarcodeFormat.QR_CODE;
                    ZXing.Rendering.BitmapRenderer br = new ZXing.Rendering.BitmapRenderer();
                    br.Background = Color.White;
                    br.Foreground = Color.Black;
                    writer.Renderer = br;
                    ZXing.QrCode.QrCodeEncodingOptions op = new QrCodeEncodingOptions();
                    // Index 0 leaves QrVersion unset so ZXing picks the version itself; a higher
                    // index is used directly as the version number, e.g. index 5 asks for version
                    // 5.
                    if (cbQRVersion.SelectedIndex > 0)
                    {
                        op.QrVersion = cbQRVersion.SelectedIndex;
                    }
                    // Only index 1 selects MS949; index 0, -1 or any other index falls to UTF-8.
                    if (cbQRCharEncording.SelectedIndex == 1)
                    {
                        op.CharacterSet = "MS949";
                    }
                    else
                    {
                        op.CharacterSet = "UTF-8";
                    }
                    // With ECI disabled, ZXing writes no ECI header naming the character set into
                    // the symbol.
                    op.DisableECI = true;
                    // Indexes 0 to 3 map to levels L, M, Q and H; any other index, such as -1 with
                    // nothing selected, leaves the library's default level.
                    if (cbQRErrorCorrection.SelectedIndex == 0)
                    {
                        op.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                    }
                    else if (cbQRErrorCorrection.SelectedIndex == 1)
                    {
                        op.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
                    }
                    else if (cbQRErrorCorrection.SelectedIndex == 2)
                    {
                        op.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                    }
                    else if (cbQRErrorCorrection.SelectedIndex == 3)
                    {
                        op.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                    }

                    // No quiet zone and a 1x1 requested size are enough here because the bitmap
                    // from Encode is not stored; only whether encoding throws matters.
                    op.Margin = 0;
                    op.Width = 1;
                    op.Height = 1;
                    writer.Options = op;
                    writer.Encode(txbBarcodeProperty.Text);
                }
                catch (System.Exception ex)
                {
                    // An exception whose message contains "QR" is reported as a missing library;
                    // any other message is shown verbatim under the 2D-QR title.
                    if (ex.Message.IndexOf("QR") != -1)
                    {
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("ko") ? "제작용 LIB(라이브러리)를 확인해 보시기 바랍니다." : "The Libary File '132.LIB(zxing.dll)' is missing.", "누락된 라이브러리 파일", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "2D-QR 오류발생", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    return;
                }
            }
            else if (cbbarcodetype.Text.StartsWith("Maxi "))
            {
                try
                {
                    // The builder is handed to ZMPCL.ZM_2DMAKE_HANXIN as an output buffer with a
                    // capacity of 50000 characters.
                    StringBuilder unicode_text = new StringBuilder(50000);
                    // The data is wrapped in double quotes before the call. A return value of zero
                    // or less, or an empty output buffer, counts as failure and shows the ribbon
                    // message.
                    if (ZMPCL.ZM_2DMAKE_HANXIN(1, 1, 0, 0, 0, 0, 2, 1, 2, "\"" + txbBarcodeProperty.Text + "\"", unicode_text) <= 0 ||
                        unicode_text.Length == 0)
                    {
                        MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("ko") ? "바코드 리본이 부착되어 있지 않습니다." : "A barcode ribbon is not attached."), "LibaryFile", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                catch (System.Exception)
                {
                    // Any exception from the call, for instance if the native function cannot be
                    // loaded, gives the same ribbon message as a failed return value.
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("ko") ? "바코드 리본이 부착되어 있지 않습니다." : "A barcode ribbon is not attached."), "LibaryFile", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
            }
            else if (cbbarcodetype.Text.StartsWith("DataMatrix"))
            {
                try
                {
                    DmtxImageEncoder encoder = new DmtxImageEncoder();
                    DmtxImageEncoderOptions options = new DmtxImageEncoderOptions();
                    // Indexes 0 and 1 both choose automatic square sizing, so they encode the same
                    // way.
                    if (cbDatamatrixShape.SelectedIndex == 0)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolSquareAuto;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 1)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolSquareAuto;

                    }
                    else if (cbDatamatrixShape.SelectedIndex == 2)
                    {
                        // Index 2 lets the library pick a rectangular size; indexes 3 to 26 then
                        // fix square sizes in rising order from 10x10 to 144x144.
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolRectAuto;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 3)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol10x10;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 4)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x12;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 5)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol14x14;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 6)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x16;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 7)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol18x18;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 8)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol20x20;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 9)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol22x22;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 10)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol24x24;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 11)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol26x26;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 12)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol32x32;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 13)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol36x36;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 14)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol40x40;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 15)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol44x44;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 16)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol48x48;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 17)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol52x52;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 18)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol64x64;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 19)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol72x72;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 20)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol80x80;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 21)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol88x88;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 22)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol96x96;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 23)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol104x104;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 24)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol120x120;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 25)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol132x132;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 26)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol144x144;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 27)
                    {
                        // Indexes 27 to 32 fix rectangular sizes from 8x18 to 16x48. An index
                        // outside 0 to 32 leaves SizeIdx at whatever DmtxImageEncoderOptions
                        // starts with.
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol8x18;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 28)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol8x32;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 29)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x26;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 30)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x36;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 31)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x36;
                    }
                    else if (cbDatamatrixShape.SelectedIndex == 32)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x48;
                    }
                    // Margin 0 and module size 1 keep the trial image minimal; the image returned
                    // by EncodeImage is not kept.
                    options.MarginSize = 0;
                    options.ModuleSize = 1;
                    encoder.EncodeImage(txbBarcodeProperty.Text, options);
                }
                catch (System.Exception)
                {
                    // Every exception here is reported as a library problem, whatever its cause,
                    // including data the chosen size cannot hold.
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("ko") ? "제작용 LIB(라이브러리)를 확인해 보시기 바랍니다." : "dmtximgnet.dll library not required.", "누락된 라이브러리 파일", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
            }
            // This is reached only after the chosen type's trial encode has passed, so
            // ResetBarcodeObject never runs for rejected input.
            ResetBarcodeObject();
            // The enable flag is only ever set to true here; when EnableBarcodeControl is false,
            // the value left by ResetBarcodeObject stands.
            if (EnableBarcodeControl)
                BarcodeObject.enable = true;
            // Builds a pipe-terminated list of the child items' tags, e.g. tags 3 and 7 give
            // "3|7|". The same string is stored later as datachild_IDs.
            string childidlist = "";
            foreach (ListViewItem item in this.DataChildListView.Items)
            {
                childidlist += item.Tag + "|";
            }
            // RemoveEmptyEntries drops the empty piece after the trailing pipe, so "3|7|" splits
            // into {"3","7"}; with no child items the array is empty and every linked variable is
            // removed below.
            string[] b_tags = childidlist.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // Walking from the end keeps index i valid after Remove shrinks the list, so no
            // variable is skipped.
            for (int i = userlinkedvariable.Count - 1; i >= 0; i--)
            {
                CommonClass.Variable variable = userlinkedvariable[i];
                bool isok = false;
                for (int j = 0; j < b_tags.Length; j++)
                {
                    string b_item = b_tags[j];
                    // A variable is kept only if its id, written as text, exactly matches one of
                    // the tags; e.g. id 7 matches the tag "7".
                    if (string.Compare(b_item, variable.id.ToString()) == 0)
                    {
                        isok = true;
                        break;
                    }
                }
                if (!isok)
                    userlinkedvariable.Remove(variable);
            }
            // Only variables that survived the pruning above are copied to other objects.
            foreach (CommonClass.Variable variable in userlinkedvariable)
            {
                if (variable.sharename.Length > 0)
                {
                    foreach (LabelObject lele in LabelObjectList)
                    {
                        // The barcode being edited is skipped by id, so only other label objects
                        // get the shared values.
                        if (lele.id != BarcodeObject.id)
                        {
                            for (int vi = 0; vi < lele.Variables.Count; vi++)
                            {
                                CommonClass.Variable v = lele.Variables[vi];
                                // Only variables with a nonempty share name that equals this one's
                                // exactly are replaced.
                                if (v.sharename.Length > 0 && string.Compare(variable.sharename, v.sharename) == 0)
                                {
                                    // The target keeps its own id while taking every other value
                                    // from the barcode's variable, e.g. a variable with id 12
                                    // shared as "LOT" gets this variable's content but stays id
                                    // 12; the result is written back into the same list slot.
                                    int id = v.id;
                                    v = variable;
                                    v.id = id;
                                    lele.Variables[vi] = v;
                                }
                            }
                        }
                    }
                }
            }
            // The pruned list itself is assigned, not a copy, so BarcodeObject and
            // userlinkedvariable refer to the same list afterwards.
            BarcodeObject.Variables = userlinkedvariable;
            BarcodeObject.datachild_IDs = childidlist;
            BarcodeObject.barcodekind = this.cbbarcodetype.Text;
            // float.Parse and int.Parse read the text with the current culture and throw on text
            // they cannot read; by this point ResetBarcodeObject and the variable sharing have
            // already run.
            BarcodeObject.barcodescale = float.Parse(this.tbbarcodescale.Text);
            BarcodeObject.code39widthratio = int.Parse(this.code39widthratio.Text);
            // Combo boxes are saved as their SelectedIndex, not their text, so the stored numbers
            // depend on the order of the items; -1 means nothing was selected.
            BarcodeObject.pdf417_rows = this.pdf417_rows.SelectedIndex;
            BarcodeObject.pdf417_columns = this.pdf417_columns.SelectedIndex;
            BarcodeObject.direction = this.cbbarcodedirection.SelectedIndex;
            BarcodeObject.barcodeheight = float.Parse(this.barcodeheight.Text);
            BarcodeObject.code39startchar = this.code39startchar.Checked;
            // The QR error correction, character encoding, version and DataMatrix shape indexes
            // are saved whatever barcode type was chosen.
            BarcodeObject.errorcorrection = this.cbQRErrorCorrection.SelectedIndex;
            BarcodeObject.textposition = this.cbtextposition.SelectedIndex;
            BarcodeObject.textoffset = float.Parse(this.barcodetextoffset.Text);
            BarcodeObject.textalign = this.cbBarcodeTextAlignMent.SelectedIndex;
            BarcodeObject.textusetemplate = this.usedatatemplate.Checked;
            BarcodeObject.texttemplate = this.datatemplate.Text;
            BarcodeObject.charencoding = this.cbQRCharEncording.SelectedIndex;
            BarcodeObject.qrversion = this.cbQRVersion.SelectedIndex;
            BarcodeObject.datamatrixShape = this.cbDatamatrixShape.SelectedIndex;
            // The bar width adjustment comes from the form field m_barcodewideratio, not from a
            // control read here.
            BarcodeObject.baradjustvalue = m_barcodewideratio;
            BarcodeObject.barcodecolor = this.picBarcodeColor.BackColor;
            BarcodeObject.textfont = this.tbbarcodefontname.Text;
            BarcodeObject.fontstyle = this.cbbarcodefontstyle.SelectedIndex;
            BarcodeObject.fontsize = float.Parse(this.tbbarcodefontsize.Text);
            BarcodeObject.blackbackground = this.blackbackground.Checked;
            BarcodeObject.chargap = float.Parse(this.tbbarcodechargap.Text);
            // The zoom control's Value is turned into text and parsed back as a float.
            BarcodeObject.charHZoom = float.Parse(this.barcodehorizontalzoom.Value.ToString());
            BarcodeObject.transparent = this.cbTransparentBackground.Checked;
            BarcodeObject.disallowprint = this.cbDisallowPrint.Checked;
            BarcodeObject.disallowdrag = this.cbDisallowDrag.Checked;
            BarcodeObject.Xposition = float.Parse(tbbarcodepositionx.Text);
            BarcodeObject.Yposition = float.Parse(tbbarcodepositiony.Text);

            // DialogResult is set to Yes before Close, so the code that opened the dialog can tell
            // a saved result from a cancelled one.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }
    }
}
