/*
 * Turns a scanned label image into editable label objects in two passes over the same picture. The
 * first pass decodes every barcode ZXing finds and builds a barcode LabelObject for each one. Its
 * size and position are mapped from image pixels onto the label, and its area in sourceimage is
 * painted white. The second pass sends that altered image to BaiduAIHelper.Ocr and builds a text
 * LabelObject for each recognised line. Because the whitening comes first, the barcode areas are
 * already blank when the image reaches OCR. Both passes draw ids from Owner.maxObjectId, append to
 * Owner.labelObjects under LabelForm.syncLock and repaint designPanel, and ptof is closed in the
 * finally block however the method ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using BarcodeLib;
using ZXing;
using ZXing.Common;

using static LannoVel.mainForm;
using Newtonsoft.Json.Linq;

namespace LannoVel
{
	public partial class LabelForm : Form, IMergeToolStrip
    {
        private sealed partial class BarcodeScanner
        {
            /// <summary>
            /// Runs the barcode pass and then the OCR pass. The inner catch swallows any decoding
            /// exception, so OCR still runs even if barcode handling fails partway; objects added
            /// before the failure stay in labelObjects. OCR exceptions are shown in a message box,
            /// and anything else is swallowed by the outer catch.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ScanImage()
            {
                try
                {
                    try
                    {
                        // Limits ZXing to every linear format plus QR, Data Matrix, Aztec and
                        // PDF417. A decoded format that the kind mapping below does not list is
                        // dropped at its final else.
                        DecodingOptions decodingOption = new DecodingOptions();
                        decodingOption.PossibleFormats = new List<BarcodeFormat>
                            {
                                BarcodeFormat.All_1D,
                                BarcodeFormat.QR_CODE,
                                BarcodeFormat.DATA_MATRIX,
                                BarcodeFormat.AZTEC,
                                BarcodeFormat.PDF_417
                            };

                        ZXing.BarcodeReader ZXingDM = new ZXing.BarcodeReader();
                        ZXingDM.Options = decodingOption;

                        ZXing.Result[] results = null;


                        // DecodeMultiple returns every symbol it finds in the image, or null when
                        // it finds none; the check below treats null the same as an empty array.
                        results = ZXingDM.DecodeMultiple(sourceimage as Bitmap);
                        if (results != null && results.Length > 0)
                        {
                            // The loop index i is reused as the variable id and as datachild_IDs
                            // of the barcode object built from result i.
                            for (int i = 0; i < results.Length; i++)
                            {
                                string sreading = results[i].Text;
                                // Results with empty text get no object and do not advance
                                // maxObjectId.
                                if (!string.IsNullOrEmpty(sreading))
                                {
                                    //开始定义一个标签对象
                                    LabelObject barcodelabelobject = new LabelObject();
                                    // The id is taken before the format check, so a result skipped
                                    // further down still advances maxObjectId.
                                    Owner.maxObjectId = Owner.maxObjectId + 1;
                                    barcodelabelobject.id = Owner.maxObjectId;
                                    barcodelabelobject.enable = true;
                                    barcodelabelobject.transparent = true;
                                    // Maps the ZXing format to the kind string that the label
                                    // model and the BarcodeLib switch below both use. EAN and UPC
                                    // kinds also set textposition to 0.
                                    if (results[i].BarcodeFormat == BarcodeFormat.DATA_MATRIX)
                                    {
                                        barcodelabelobject.barcodekind = "DATA_MATRIX";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.QR_CODE)
                                    {
                                        barcodelabelobject.barcodekind = "QR_CODE";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.PDF_417)
                                    {
                                        barcodelabelobject.barcodekind = "PDF_417";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.EAN_13)
                                    {
                                        barcodelabelobject.barcodekind = "EAN13";
                                        // A textposition other than 2 also makes the font-size
                                        // rule after the scale loop apply to this barcode.
                                        barcodelabelobject.textposition = 0;
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.EAN_8)
                                    {
                                        barcodelabelobject.barcodekind = "EAN8";
                                        barcodelabelobject.textposition = 0;
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.UPC_A)
                                    {
                                        barcodelabelobject.barcodekind = "UPCA";
                                        barcodelabelobject.textposition = 0;
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.UPC_E)
                                    {
                                        barcodelabelobject.barcodekind = "UPCE";
                                        barcodelabelobject.textposition = 0;
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.CODE_128)
                                    {
                                        barcodelabelobject.barcodekind = "CODE128";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.CODE_39)
                                    {
                                        barcodelabelobject.barcodekind = "CODE39";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.CODE_93)
                                    {
                                        barcodelabelobject.barcodekind = "CODE93";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.ITF)
                                    {
                                        // ZXing's ITF is stored as kind ITF6, which the switch
                                        // below encodes with BarcodeLib's ITF14 type.
                                        barcodelabelobject.barcodekind = "ITF6";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.CODABAR)
                                    {
                                        barcodelabelobject.barcodekind = "Codabar";
                                    }
                                    else if (results[i].BarcodeFormat == BarcodeFormat.AZTEC)
                                    {
                                        // AZTEC matches none of the 2D sizing branches below. It
                                        // keeps the fallbacks: scale 1, height 5 and a position
                                        // taken from the first result point.
                                        barcodelabelobject.barcodekind = "AZTEC";
                                    }
                                    else
                                    {
                                        // Any other decoded format produces no object, although
                                        // its id has already been consumed.
                                        continue;
                                    }

                                    // These defaults are the same for every recognised barcode.
                                    // Scale, height and position are filled in after the
                                    // format-specific sizing below.
                                    barcodelabelobject.code39widthratio = 3;
                                    barcodelabelobject.pdf417_rows = 0;
                                    barcodelabelobject.pdf417_columns = 0;
                                    barcodelabelobject.direction = 0;
                                    barcodelabelobject.code39startchar = true;
                                    barcodelabelobject.code39checknum = false;
                                    barcodelabelobject.errorcorrection = 0;
                                    barcodelabelobject.textoffset = 0.2f;
                                    barcodelabelobject.textalign = 2;
                                    barcodelabelobject.textusetemplate = false;
                                    barcodelabelobject.texttemplate = "";
                                    barcodelabelobject.charencoding = 0;
                                    barcodelabelobject.qrversion = 0;
                                    barcodelabelobject.datamatrixShape = 0;
                                    barcodelabelobject.barcodecolor = Color.Black;
                                    barcodelabelobject.textfont = CommonClass.defaultfontname;
                                    barcodelabelobject.fontstyle = 0;
                                    barcodelabelobject.fontsize = 10;
                                    barcodelabelobject.blackbackground = false;
                                    barcodelabelobject.chargap = 0f;
                                    barcodelabelobject.charHZoom = 1f;
                                    barcodelabelobject.disallowprint = false;
                                    barcodelabelobject.disallowdrag = false;

                                    // The decoded content is stored as a single normal Variable on
                                    // the object rather than directly on the LabelObject.
                                    CommonClass.Variable var = new CommonClass.Variable();
                                    var.type = CommonClass.VariableType.normal;
                                    var.id = i;
                                    var.status = 0;
                                    var.sharename = "";
                                    var.sharetimes = 0;
                                    // Each listed character code is replaced by a fixed substitute
                                    // character before storing. The substituted text is also what
                                    // BarcodeLib encodes and what the 2D bitmap builders receive,
                                    // so any change to this table affects both the stored data and
                                    // the sizing.
                                    sreading = sreading.Replace((char)(29), (char)(953));
                                    sreading = sreading.Replace((char)(4), (char)(954));
                                    sreading = sreading.Replace((char)(128), (char)(955));
                                    sreading = sreading.Replace((char)(129), (char)(956));
                                    sreading = sreading.Replace((char)(130), (char)(957));
                                    sreading = sreading.Replace((char)(131), (char)(958));
                                    sreading = sreading.Replace((char)(132), (char)(959));
                                    sreading = sreading.Replace((char)(133), (char)(960));
                                    sreading = sreading.Replace((char)(134), (char)(961));
                                    sreading = sreading.Replace((char)(135), (char)(962));
                                    sreading = sreading.Replace((char)(136), (char)(963));
                                    sreading = sreading.Replace((char)(137), (char)(964));
                                    sreading = sreading.Replace((char)(138), (char)(965));
                                    sreading = sreading.Replace((char)(139), (char)(966));
                                    sreading = sreading.Replace((char)(140), (char)(967));
                                    sreading = sreading.Replace((char)(141), (char)(968));
                                    sreading = sreading.Replace((char)(142), (char)(969));
                                    sreading = sreading.Replace((char)(143), (char)(970));
                                    sreading = sreading.Replace((char)(144), (char)(971));
                                    sreading = sreading.Replace((char)(145), (char)(972));
                                    sreading = sreading.Replace((char)(146), (char)(973));
                                    sreading = sreading.Replace((char)(147), (char)(974));
                                    sreading = sreading.Replace((char)(148), (char)(975));
                                    sreading = sreading.Replace((char)(149), (char)(976));
                                    sreading = sreading.Replace((char)(150), (char)(977));
                                    sreading = sreading.Replace((char)(151), (char)(978));
                                    sreading = sreading.Replace((char)(152), (char)(979));
                                    sreading = sreading.Replace((char)(153), (char)(980));
                                    sreading = sreading.Replace((char)(154), (char)(981));
                                    sreading = sreading.Replace((char)(155), (char)(982));
                                    sreading = sreading.Replace((char)(156), (char)(983));
                                    sreading = sreading.Replace((char)(157), (char)(984));
                                    sreading = sreading.Replace((char)(158), (char)(985));
                                    sreading = sreading.Replace((char)(159), (char)(986));
                                    sreading = sreading.Replace((char)(2), (char)(987));
                                    sreading = sreading.Replace((char)(160), (char)(988));
                                    // var.data keeps this substituted text. Reassigning sreading
                                    // later, as the 1D branch does with RawData, does not change
                                    // it, because strings are immutable.
                                    var.data = sreading;
                                    var.serialtype = CommonClass.VariableSerialType.number;
                                    var.serialstep = 1;
                                    var.fixedlength = 0;
                                    var.serialchars = "0123456789";
                                    var.databasefield = -1;
                                    var.keyboardprompt = "";
                                    var.datetimetype = 0;
                                    var.datetimeoffset = 0;
                                    barcodelabelobject.Variables.Add(var);
                                    // datachild_IDs holds the same number as var.id, which ties
                                    // the object to the variable just added.
                                    barcodelabelobject.datachild_IDs = i.ToString();

                                    // These are the fallbacks for every branch that does not
                                    // overwrite them: height 5 label units, scale 1 and position
                                    // 1,1.
                                    float barcodeheight = 5f;
                                    float barcodescale = 1;
                                    float Xposition = 1f;
                                    float Yposition = 1f;

                                    //计算条码位置
                                    Xposition = (float)Math.Round((float)(Owner.labelWidth * results[i].ResultPoints[0].X / (float)sourceimage.Width), 2) - 1f;
                                    // Both coordinates map the first result point from image
                                    // pixels onto the label proportionally, round to two decimals
                                    // and subtract 1. For example, labelWidth 60 and point X 300
                                    // in a 600-pixel-wide image give 30.00 - 1 = 29. The 1D branch
                                    // replaces Yposition when it finds a bar rectangle, and the QR
                                    // branch replaces both values.
                                    Yposition = (float)Math.Round((float)(Owner.labelHeight * results[i].ResultPoints[0].Y / (float)sourceimage.Height), 2) - 1f;
                                    // Linear (1D) formats take this path, which sizes the symbol
                                    // by counting encoded bar modules against the measured width.
                                    if ((results[i].BarcodeFormat & BarcodeFormat.All_1D) != 0)
                                    {
                                        //计算条码窄条宽度
                                        float asize = results[i].ResultPoints[1].X - results[i].ResultPoints[0].X;
                                        // Converts the pixel span between ZXing's two 1D end
                                        // points into printer dots. Multiplying labelWidth by
                                        // dpi/25.4 treats it as millimetres. For example,
                                        // labelWidth 50, 203 dpi, a span of 300 px in a 600 px
                                        // image: 50 × 7.99 × 0.5 ≈ 199.8 dots.
                                        float asize2 = Owner.labelWidth * ((float)Owner.printerInfo.printerdpi / 25.4f) * asize / (float)sourceimage.Width;
                                        // barstr stays empty unless BarcodeLib encodes
                                        // successfully, and an empty barstr skips this result
                                        // further down.
                                        string barstr = string.Empty;
                                        Barcode barcode = new Barcode();
                                        TYPE barcodetype = BarcodeLib.TYPE.UNSPECIFIED;
                                        // Translates the kind string into a BarcodeLib TYPE. A
                                        // kind missing from the list shows a message and leaves
                                        // UNSPECIFIED, so encoding is skipped and the result is
                                        // dropped by the empty-barstr check.
                                        switch (barcodelabelobject.barcodekind)
                                        {
                                            case "EAN13":
                                                barcodetype = BarcodeLib.TYPE.EAN13;
                                                break;
                                            case "EAN8":
                                                barcodetype = BarcodeLib.TYPE.EAN8;
                                                break;
                                            case "EAN128":
                                                barcodetype = BarcodeLib.TYPE.EAN128;
                                                break;
                                            case "EAN128A":
                                                barcodetype = BarcodeLib.TYPE.EAN128A;
                                                break;
                                            case "EAN128B":
                                                barcodetype = BarcodeLib.TYPE.EAN128B;
                                                break;
                                            case "EAN128C":
                                                barcodetype = BarcodeLib.TYPE.EAN128C;
                                                break;
                                            case "UPCA":
                                                barcodetype = BarcodeLib.TYPE.UPCA;
                                                break;
                                            case "UPC_A":
                                                barcodetype = BarcodeLib.TYPE.UPCA;
                                                break;
                                            case "UPCE":
                                                barcodetype = BarcodeLib.TYPE.UPCE;
                                                break;
                                            case "UPC_SUPPLEMENTAL_2DIGIT":
                                                barcodetype = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                                                break;
                                            case "UPC_SUPPLEMENTAL_5DIGIT":
                                                barcodetype = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                                                break;
                                            case "JAN13":
                                                barcodetype = BarcodeLib.TYPE.JAN13;
                                                break;
                                            case "Standard2of5":
                                                barcodetype = BarcodeLib.TYPE.Standard2of5;
                                                break;
                                            case "Interleaved2of5":
                                                barcodetype = BarcodeLib.TYPE.Interleaved2of5;
                                                break;
                                            case "Industrial2of5":
                                                barcodetype = BarcodeLib.TYPE.Industrial2of5;
                                                break;
                                            case "ITF6":
                                                barcodetype = BarcodeLib.TYPE.ITF14;
                                                break;
                                            case "Codabar":
                                                barcodetype = BarcodeLib.TYPE.Codabar;
                                                break;
                                            case "PostNet":
                                                barcodetype = BarcodeLib.TYPE.PostNet;
                                                break;
                                            case "Bookland":
                                                barcodetype = BarcodeLib.TYPE.BOOKLAND;
                                                break;
                                            case "CODE11":
                                                barcodetype = BarcodeLib.TYPE.CODE11;
                                                break;
                                            case "CODE128":
                                                barcodetype = BarcodeLib.TYPE.CODE128;
                                                break;
                                            case "CODE128A":
                                                barcodetype = BarcodeLib.TYPE.CODE128A;
                                                break;
                                            case "CODE128B":
                                                barcodetype = BarcodeLib.TYPE.CODE128B;
                                                break;
                                            case "CODE128C":
                                                barcodetype = BarcodeLib.TYPE.CODE128C;
                                                break;
                                            case "CODE39":
                                                barcodetype = BarcodeLib.TYPE.CODE39;
                                                break;
                                            case "CODE39Extended":
                                                barcodetype = BarcodeLib.TYPE.CODE39Extended;
                                                break;
                                            case "CODE93":
                                                barcodetype = BarcodeLib.TYPE.CODE93;
                                                break;
                                            case "LOGMARS":
                                                barcodetype = BarcodeLib.TYPE.LOGMARS;
                                                break;
                                            case "MSI_Mod10":
                                                barcodetype = BarcodeLib.TYPE.MSI_Mod10;
                                                break;
                                            default:
                                                MessageBox.Show("系统目前暂不支持识别此条码类型");
                                                break;
                                        }
                                        // An exception from BarcodeLib while encoding drops only
                                        // this result; the loop moves on to the next one.
                                        try
                                        {
                                            if (barcodetype != BarcodeLib.TYPE.UNSPECIFIED)
                                            {
                                                // Widthratio comes from the code39widthratio default
                                                // of 3 set above.
                                                barcode.Widthratio = (int)barcodelabelobject.code39widthratio;
                                                barcode.IncludeLabel = false;
                                                // IncludeLabel false means no human-readable text is
                                                // added. EncodedValue is the module string measured
                                                // by the scale loop, and RawData replaces sreading
                                                // for the rest of this iteration.
                                                barcode.Encode2String(barcodetype, sreading);
                                                barstr = barcode.EncodedValue;
                                                sreading = barcode.RawData;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
                                        // Reached both when the kind was UNSPECIFIED and when
                                        // BarcodeLib produced an empty encoding; either way no
                                        // object is added.
                                        if (barstr.Length == 0)
                                        {
                                            continue;
                                        }
                                        char[] chs;

                                        // Each character of barstr counts as one module of
                                        // barcodescale dots, so the total is length × scale. The
                                        // scale rises in 0.5 steps until it reaches the measured
                                        // width. For example, 100 modules against 199.8 dots: 1.0
                                        // gives 100, 1.5 gives 150, 2.0 gives 200, so the loop
                                        // stops at 2.0.
                                        while (true)
                                        {
                                            //计算出条码当前总长度,并与条码实际长度进行比较
                                            //如果小于条点击的位置长度，增大条码放大倍数，直到条码大于此长度
                                            chs = barstr.ToCharArray();
                                            float totallength = 0f;
                                            for (int j = 0; j != chs.Length; j++)
                                            {
                                                totallength += barcodescale;
                                            }
                                            if (asize2 <= totallength)
                                            {
                                                break;
                                            }
                                            barcodescale = barcodescale + 0.5f;
                                        }
                                        // The font grows with the bar scale: scale 2.0 gives size
                                        // 2 × 2 + 2 = 6.
                                        if (barcodelabelobject.textposition != 2)
                                        {
                                            barcodelabelobject.fontsize = barcodescale * 2 + 2;
                                        }

                                        Rectangle barcoderect = new Rectangle();
                                        // The pixel scan below reads the bitmap that
                                        // ResizeGrayBitmap returns for sourceimage, not
                                        // sourceimage itself.
                                        Bitmap sourceimage_tmp = Owner.ResizeGrayBitmap((Bitmap)sourceimage, 80);
                                        // Adding 0.5 before the int cast rounds the first result
                                        // point to the nearest pixel for non-negative coordinates.
                                        int cbx_start = (int)(results[i].ResultPoints[0].X + 0.5);
                                        int cby_start = (int)(results[i].ResultPoints[0].Y + 0.5);
                                        int cbx_max = 0;
                                        // cbs is indexed [x, y] and matches sourceimage_tmp's
                                        // size, because the whole bitmap is locked below.
                                        int[,] cbs = new int[sourceimage_tmp.Width, sourceimage_tmp.Height];
                                        // Locks the full bitmap as 24-bit RGB for reading, so each
                                        // pixel occupies exactly three bytes in the loop.
                                        BitmapData idataimage = sourceimage_tmp.LockBits(new Rectangle(0, 0, sourceimage_tmp.Width, sourceimage_tmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                                        IntPtr iscan0image = idataimage.Scan0;
                                        unsafe
                                        {
                                            byte* iptrimage = (byte*)iscan0image.ToPointer();
                                            for (int ii = 0; ii < idataimage.Height; ii++)
                                            {
                                                for (int jj = 0; jj < idataimage.Width; jj++)
                                                {
                                                    // Stores the byte at offset 2 of each pixel; in GDI+
                                                    // 24-bit layout that is the red channel. The search
                                                    // below treats 0 as black.
                                                    cbs[jj, ii] = iptrimage[2];
                                                    iptrimage += 3;
                                                }
                                                // Skips the row padding, which is the part of Stride
                                                // beyond Width × 3 bytes, so the next row starts at
                                                // the right byte.
                                                iptrimage += idataimage.Stride - idataimage.Width * 3;
                                            }
                                        }
                                        // The pixel values now live in cbs, so the lock is
                                        // released before the search begins.
                                        sourceimage_tmp.UnlockBits(idataimage);
                                        // Walks right from the first result point until it reaches
                                        // a black pixel or the second-to-last column.
                                        while (true)
                                        {
                                            if (cbs[cbx_start, cby_start] == 0)
                                            {
                                                break;
                                            }
                                            if (cbx_start >= sourceimage_tmp.Width - 1)
                                            {
                                                break;
                                            }
                                            cbx_start = cbx_start + 1;
                                        }
                                        // The search only runs if the walk ended on black. If it
                                        // did not, barcoderect stays empty and Yposition and the
                                        // height of 5 remain unchanged.
                                        if (cbs[cbx_start, cby_start] == 0)
                                        {
                                            cbx_max = 0;
                                            // FindMaxBlack reports through cbx_max, and only a
                                            // positive value leads to asking GetMaxBlackRect for
                                            // the rectangle over cbs.
                                            Owner.FindMaxBlack(ref cbs, cbx_start, cby_start, ref cbx_max);
                                            if (cbx_max > 0)
                                            {
                                                barcoderect = Owner.GetMaxBlackRect(ref cbs);
                                            }
                                        }
                                        //处理条码下面数字。将条码下空白区域重画为白色
                                        if (barcoderect.Height > 0)
                                        {
                                            // When a rectangle was found, its top and height are
                                            // mapped onto the label proportionally. Unlike the
                                            // first estimate, no 1 is subtracted here.
                                            Yposition = (float)Math.Round((float)(Owner.labelHeight * barcoderect.Top / (float)sourceimage.Height), 2);
                                            barcodeheight = (float)Math.Round((float)(Owner.labelHeight * barcoderect.Height / (float)sourceimage.Height), 2);
                                        }
                                        // Painting white on sourceimage removes this barcode from
                                        // the image that the OCR pass reads later.
                                        Graphics pdg2 = Graphics.FromImage(sourceimage);
                                        // The white box reaches 10 scale units to the left of the
                                        // first point, is 20 scale units wider than the point
                                        // span, and is 1.7 times the bar rectangle's height so
                                        // that it also covers the digits printed under the bars.
                                        pdg2.FillRectangle(Brushes.White, new Rectangle((int)(results[i].ResultPoints[0].X - (10 * barcodescale)), barcoderect.Top - 5, (int)(results[i].ResultPoints[1].X - results[i].ResultPoints[0].X + (20 * barcodescale)), (int)(barcoderect.Height * 1.7)));
                                        pdg2.Dispose();
                                        // Linear barcodes end with textposition 0 whatever value
                                        // was set earlier.
                                        barcodelabelobject.textposition = 0;
                                    }
                                    else
                                    {
                                        // ZXing reports QR points in bottom-left, top-left,
                                        // top-right order, so the difference used below is the
                                        // vertical distance between the two left finder patterns.
                                        if (barcodelabelobject.barcodekind.IndexOf("QR_CODE") != -1)
                                        {
                                            // The height of the bitmap EncodeQrCode builds for
                                            // this text, minus 6, is used as the divisor that
                                            // turns the measured size into a scale.
                                            int modulesize = Owner.EncodeQrCode(sreading, barcodelabelobject.qrversion, barcodelabelobject.errorcorrection, barcodelabelobject.charencoding).Height - 6;

                                            float asize = results[i].ResultPoints[0].Y - results[i].ResultPoints[1].Y;
                                            // The measured size is converted to printer dots,
                                            // divided by modulesize, then rounded by adding 0.5
                                            // and truncating. For example, 200 dots / 25 gives
                                            // 8.0, plus 0.5, truncated to 8.
                                            barcodescale = (int)(Owner.labelHeight * ((float)Owner.printerInfo.printerdpi / 25.4f) * asize / (float)sourceimage.Height / (float)modulesize + 0.5);
                                            // The position backs off 3 scale units up and left
                                            // from the top-left point before it is mapped onto the
                                            // label.
                                            Xposition = (float)Math.Round((float)(Owner.labelWidth * (results[i].ResultPoints[1].X - (3 * barcodescale)) / (float)sourceimage.Width), 2);
                                            Yposition = (float)Math.Round((float)(Owner.labelHeight * (results[i].ResultPoints[1].Y - (3 * barcodescale)) / (float)sourceimage.Height), 2);
                                            Graphics pdg2 = Graphics.FromImage(sourceimage);
                                            // Whitens a square that starts 5 scale units before
                                            // the top-left point and whose side is the point span
                                            // plus 10 scale units.
                                            pdg2.FillRectangle(Brushes.White, new Rectangle((int)(results[i].ResultPoints[1].X - (5 * barcodescale)), (int)(results[i].ResultPoints[1].Y - (5 * barcodescale)), (int)(results[i].ResultPoints[2].X - results[i].ResultPoints[0].X + (10 * barcodescale)), (int)(results[i].ResultPoints[2].X - results[i].ResultPoints[0].X + (10 * barcodescale))));
                                            pdg2.Dispose();
                                        }
                                        else if (barcodelabelobject.barcodekind.IndexOf("PDF_417") != -1)
                                        {
                                            // For PDF417 the height is taken straight from the
                                            // vertical point span in label units, while the width
                                            // becomes a target in printer dots.
                                            float asize = results[i].ResultPoints[1].Y - results[i].ResultPoints[0].Y;
                                            float asize2 = results[i].ResultPoints[2].X - results[i].ResultPoints[0].X;
                                            barcodeheight = (float)(Owner.labelHeight * asize / (float)sourceimage.Height);
                                            float tempbodewidth = (float)Owner.printerInfo.printerdpi / 25.4f * Owner.labelWidth * (float)asize2 / (float)sourceimage.Width;
                                            while (true)
                                            {
                                                // The trial scale is stored on the object in each
                                                // round, because CreatePdf417Bitmap receives the
                                                // object rather than a separate scale.
                                                barcodelabelobject.barcodescale = barcodescale;
                                                // Integer steps go on until the rendered width
                                                // reaches the target or the scale hits 80, so the
                                                // loop always ends.
                                                if (Owner.CreatePdf417Bitmap(sreading, barcodelabelobject, Owner.printerInfo.printerdpi, 1f, false, Color.Black, Color.White).Width < tempbodewidth
                                                    && barcodescale < 80)
                                                {
                                                    barcodescale++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }

                                            Graphics pdg2 = Graphics.FromImage(sourceimage);
                                            pdg2.FillRectangle(Brushes.White, new Rectangle((int)results[i].ResultPoints[0].X - 3, (int)results[i].ResultPoints[0].Y - 3, (int)results[i].ResultPoints[3].X + 3, (int)results[i].ResultPoints[3].Y + 3));

                                            pdg2.Dispose();
                                        }
                                        else if (barcodelabelobject.barcodekind.IndexOf("DATA_MATRIX") != -1)
                                        {
                                            // Renders the Data Matrix at increasing integer scales
                                            // until its height reaches the measured height in
                                            // printer dots or the scale hits 80. barcodeheight
                                            // keeps the fallback of 5.
                                            while (true)
                                            {
                                                Bitmap datamatrixImage = Owner.CreateDataMatrixBitmap(sreading, (int)barcodescale, barcodelabelobject.errorcorrection, barcodelabelobject.datamatrixShape, Owner.printerInfo.printerdpi, 1f, false, Color.Black, Color.White);
                                                float asize = results[i].ResultPoints[1].Y - results[i].ResultPoints[0].Y;
                                                float asize2 = Owner.labelHeight * ((float)Owner.printerInfo.printerdpi / 25.4f) * asize / (float)sourceimage.Height;
                                                if (datamatrixImage.Height < asize2
                                                    && barcodescale < 80)
                                                {
                                                    barcodescale++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            Graphics pdg2 = Graphics.FromImage(sourceimage);
                                            pdg2.FillRectangle(Brushes.White, new Rectangle((int)results[i].ResultPoints[0].X - 3, (int)results[i].ResultPoints[0].Y - 3, (int)results[i].ResultPoints[2].X + 3, (int)results[i].ResultPoints[2].Y + 3));

                                            pdg2.Dispose();
                                        }
                                        else if (barcodelabelobject.barcodekind.IndexOf("MAXICODE") != -1)
                                        {
                                            int barcodeimageheight = Owner.CreateMaxiCodeBitmap(sreading, barcodelabelobject.errorcorrection).Height;
                                            float asize = results[i].ResultPoints[0].X - results[i].ResultPoints[3].X;
                                            barcodescale = (int)(Owner.labelHeight * ((float)Owner.printerInfo.printerdpi / 25.4f) * asize / (float)sourceimage.Height / (float)barcodeimageheight + 0.5);
                                            Xposition = (float)Math.Round((float)(Owner.labelWidth * results[i].ResultPoints[3].X / (float)sourceimage.Width), 2);
                                            Yposition = (float)Math.Round((float)(Owner.labelHeight * results[i].ResultPoints[3].Y / (float)sourceimage.Height), 2);
                                            Graphics pdg2 = Graphics.FromImage(sourceimage);
                                            pdg2.FillRectangle(Brushes.White, new Rectangle((int)results[i].ResultPoints[3].X - 3, (int)results[i].ResultPoints[3].Y - 3, (int)results[i].ResultPoints[1].X + 3, (int)results[i].ResultPoints[1].Y + 3));

                                            pdg2.Dispose();

                                        }
                                        // All 2D branches, and AZTEC, end with textposition 2.
                                        barcodelabelobject.textposition = 2;
                                    }
                                    // Writes the results of whichever sizing branch ran, or the
                                    // fallbacks, onto the object.
                                    barcodelabelobject.barcodescale = barcodescale;
                                    barcodelabelobject.barcodeheight = barcodeheight;
                                    barcodelabelobject.Xposition = Xposition;
                                    barcodelabelobject.Yposition = Yposition;

                                    int objnamenumber = 1;
                                    // Linear barcodes are named with 1 and all others with 2. For
                                    // example, a QR code with id 7 becomes BarcodeObject2-7.
                                    if ((results[i].BarcodeFormat & BarcodeFormat.All_1D) == 0)
                                    {
                                        objnamenumber = 2;
                                    }
                                    else
                                    {
                                        objnamenumber = 1;
                                    }
                                    barcodelabelobject.ObjectName = "BarcodeObject" + objnamenumber.ToString() + "-" + barcodelabelobject.id.ToString();
                                    // The add goes through LabelForm.syncLock so that it is
                                    // serialised with any other code taking the same lock on
                                    // labelObjects.
                                    lock (LabelForm.syncLock)
                                    {
                                        Owner.labelObjects.Add(barcodelabelobject);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    //2018-06-18 百度sdk
                    Owner.designPanel.Invalidate();
                    // str starts empty so the catch below can search it even when Ocr throws
                    // before returning anything.
                    string str = string.Empty;

                    try
                    {
                        // OCR runs on sourceimage after the barcode pass has whitened it.
                        str = BaiduAIHelper.Ocr(sourceimage);
                        // Parsing is only attempted when the response mentions words_result and
                        // words. Any other response, including an empty one, adds nothing.
                        if (str.Length > 0
                            && str.IndexOf("words_result") != -1
                            && str.IndexOf("words") != -1)
                        {
                            List<wordsFromBaiduAI> wordsFromBaiduAIlist = new List<wordsFromBaiduAI>();
                            // The words_result value is cast to JArray. A non-array value throws,
                            // and the catch below reports it.
                            JArray array = (JArray)JObject.Parse(str)["words_result"];
                            if (array != null)
                            {
                                if (array.Count > 0)
                                {
                                    foreach (JToken jitem in array)
                                    {
                                        wordsFromBaiduAI wordAIFromBaiduAI = new wordsFromBaiduAI();
                                        // Only entries with non-empty words get words and location
                                        // copied; every entry is added to the list either way.
                                        if (!string.IsNullOrEmpty(jitem["words"].ToString()))
                                        {
                                            wordAIFromBaiduAI.words = jitem["words"].ToString();
                                            wordAIFromBaiduAI.location = jitem["location"].ToObject<locationFromBaiduAI>();
                                        }
                                        wordsFromBaiduAIlist.Add(wordAIFromBaiduAI);
                                    }
                                }
                            }
                            if (wordsFromBaiduAIlist.Count > 0)
                            {
                                // This counter starts at 1 and advances only for items that become
                                // objects. It supplies var.id and datachild_IDs for the text
                                // objects.
                                int i = 1;
                                foreach (wordsFromBaiduAI item in wordsFromBaiduAIlist)
                                {
                                    if (item.words.Length > 0)
                                    {
                                        // The font name is chosen from the recognised text itself,
                                        // and the same name drives both the size calculation and
                                        // textfont.
                                        string defaultfontname = CommonClass.getDefaultFontname(item.words);
                                        // Left, top and width from OCR are mapped from image
                                        // pixels onto the label, like the barcode positions,
                                        // rounded to two decimals but without the 1 offset.
                                        float Xposition = (float)Math.Round((float)(Owner.labelWidth * item.location.left / (float)sourceimage.Width), 2);
                                        float Yposition = (float)Math.Round((float)(Owner.labelHeight * item.location.top / (float)sourceimage.Height), 2);
                                        float asize = (float)Math.Round((float)(Owner.labelWidth * item.location.width / (float)sourceimage.Width), 2);
                                        // GetMaxFontSize picks the size from the text, the mapped
                                        // width asize and the chosen font, so the text roughly
                                        // spans the width OCR measured.
                                        float fontsizenew = Owner.GetMaxFontSize(item.words, asize, defaultfontname, 0);


                                        // Each text object takes the next id from the same
                                        // maxObjectId counter as the barcodes, so ids stay unique
                                        // across both passes.
                                        LabelObject newtextlabelobject = new LabelObject();
                                        Owner.maxObjectId = Owner.maxObjectId + 1;
                                        newtextlabelobject.id = Owner.maxObjectId;
                                        newtextlabelobject.enable = true;
                                        newtextlabelobject.transparent = true;
                                        newtextlabelobject.direction = 0;
                                        newtextlabelobject.textfont = defaultfontname;
                                        newtextlabelobject.fontstyle = 0;
                                        newtextlabelobject.fontsize = fontsizenew;
                                        newtextlabelobject.blackbackground = false;
                                        newtextlabelobject.textusetemplate = false;
                                        newtextlabelobject.texttemplate = "";
                                        newtextlabelobject.textcolor = Color.Black;
                                        newtextlabelobject.textoutline = false;
                                        newtextlabelobject.textoutline_lineWidth = 1;
                                        newtextlabelobject.textoutline_lineStyle = 0;
                                        newtextlabelobject.textoutline_lineColor = Color.Black;

                                        newtextlabelobject.texttype = 0;
                                        newtextlabelobject.texttextalign = 0;
                                        // The text box width is the label width minus 6,
                                        // independent of the OCR width used for the font size.
                                        newtextlabelobject.textwidth = Owner.labelWidth - 6f;
                                        newtextlabelobject.textwidthbeyound = 0;
                                        newtextlabelobject.chargap = 0f;
                                        newtextlabelobject.charHZoom = 1f;
                                        newtextlabelobject.linegapindex = 0;
                                        newtextlabelobject.linegap = 0f;
                                        newtextlabelobject.disallowprint = false;
                                        newtextlabelobject.disallowdrag = false;
                                        newtextlabelobject.circularradius = 10f;
                                        newtextlabelobject.textradian = 360;
                                        newtextlabelobject.textstartangle = 0;
                                        newtextlabelobject.rewindingdirection = 0;
                                        newtextlabelobject.literaldirection = 0;

                                        // Position comes from the OCR location. The remaining
                                        // settings above are fixed defaults: plain style, no
                                        // outline, no rotation.
                                        newtextlabelobject.Xposition = Xposition;
                                        newtextlabelobject.Yposition = Yposition;
                                        CommonClass.Variable var;
                                        // As with barcodes, the recognised text is held in a
                                        // single normal Variable whose id matches datachild_IDs.
                                        var = new CommonClass.Variable();
                                        var.type = CommonClass.VariableType.normal;
                                        var.id = i;
                                        var.status = 0;
                                        var.sharename = "";
                                        var.sharetimes = 0;
                                        var.data = item.words;
                                        var.serialtype = CommonClass.VariableSerialType.number;
                                        var.serialstep = 1;
                                        var.fixedlength = 0;
                                        var.serialchars = "0123456789";
                                        var.databasefield = -1;
                                        var.keyboardprompt = "";
                                        var.datetimetype = 0;
                                        var.datetimeoffset = 0;
                                        newtextlabelobject.Variables.Add(var);
                                        newtextlabelobject.datachild_IDs = i.ToString();
                                        // Text objects are named TextObject followed by their id;
                                        // for example, id 12 becomes TextObject12.
                                        newtextlabelobject.ObjectName = "TextObject" + newtextlabelobject.id.ToString();

                                        // Uses the same lock as the barcode pass, so additions
                                        // from both passes are serialised against other holders of
                                        // syncLock.
                                        lock (LabelForm.syncLock)
                                        {
                                            Owner.labelObjects.Add(newtextlabelobject);
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the response text contains the QPS-limit marker, a fixed limit
                        // message is shown instead of the exception text.
                        if (str.IndexOf("basic_ocr_exceeds_qps_limit") != -1)
                        {
                            // ServiceNotification shows the box on the active desktop without
                            // needing an owner window.
                            MessageBox.Show("超过API调用限制", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                    }
                    // Repaints after OCR so the new text objects appear; the barcode objects were
                    // already repainted before OCR started.
                    Owner.designPanel.Invalidate();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // ptof is closed only when it exists and is not yet disposed. Because this
                    // runs in finally, it also happens after an exception.
                    if (ptof != null)
                    {
                        if (!ptof.IsDisposed)
                        {
                            ptof.CloseForm();
                        }
                    }
                }
            }
        }
    }
}
