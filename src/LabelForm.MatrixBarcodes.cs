/*
 * Measures multi-line text blocks and turns non-text label objects into pixels: image objects are
 * loaded, resized, given a pixel effect and drawn rotated onto a caller's Graphics, and the 2D
 * symbol encoders turn a string into either a ZXing BitMatrix or a finished Bitmap. The Bitmap
 * builders share one pattern: the symbol is first drawn in pixels at printer resolution, then
 * enlarged by r / printerInfo.printerdpi * pixel with nearest-neighbour sampling so module edges
 * stay hard, and finally passed to SetTransparentBackground when transparency is requested. Every
 * size here reads instance state (UnitScale, zoomFactor, textFormat, printerInfo.printerdpi), so
 * that state must be set before these methods run. A null result is how the encoders signal a
 * failed encode, usually after a MessageBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using ZXing;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Returns the pixel size a text block needs: the width is the widest line plus its letter
        /// spacing, and the height is the sum of the line heights, each scaled by the align mode.
        /// hspace and vspace are millimetres, turned into pixels with UnitScale / 25.4 (dots per
        /// millimetre) and zoomFactor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SizeF MeasureTextBlock(string s, Font f, float hspace, float vspace, int align)
        {
            float w = 0;
            float h = 0;

            // 작은 이미지를 생성해서 거기에 표시될 문자열 길이를 가져온다.
            float hspace2 = hspace * (float)(this.UnitScale / 25.4f) * this.zoomFactor;
            // Only align mode 3 uses this. For example, vspace 1 mm at UnitScale 203 and zoom 1
            // gives about 7.99 px added under each line.
            float vspace2 = vspace * (float)(this.UnitScale / 25.4f) * this.zoomFactor;

            float w2 = 0;

            // "{#}" is the stored line-break marker. It becomes "\r\n", which matches
            // Environment.NewLine on Windows, so the split below treats it as a line break.
            s = s.Replace("{#}", "\r\n");

            string[] ss = null;
            if (s.IndexOf(Environment.NewLine) != -1)
            {
                // RemoveEmptyEntries drops blank lines, so "A{#}{#}B" measures as two lines, not
                // three, and repeated breaks add no height.
                ss = s.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                // Text with no break is measured as a single line, without splitting.
                ss = new string[1];
                ss[0] = s;
            }

            for (int i = 0; i < ss.Length; i++)
            {
                // A 1x1 bitmap at UnitScale dpi gives a Graphics whose measurements match that
                // resolution. One is created and disposed for each line.
                Bitmap bmp = new Bitmap(1, 1);
                bmp.SetResolution(UnitScale, UnitScale);
                Graphics g = Graphics.FromImage(bmp);   // 도화지 역할을 하는 이미지의 Graphics 인스턴스 생성
                
                // A width of 0 means no wrapping limit, so each line is measured as one run in the
                // shared textFormat.
                SizeF sf = g.MeasureString(ss[i], f, 0, textFormat);
                float w1 = sf.Width;
                float h1 = sf.Height;

                g.Dispose();
                bmp.Dispose();
                // The spacing applies to the gaps between characters, which is one fewer than the
                // length. "ABCD" with hspace2 = 2 px adds 6 px.
                w2 = (ss[i].Length - 1) * hspace2;
                // Keeps the largest line width seen so far.
                w = w > w1 + w2 ? w : w1 + w2;

                // Mode 0 adds the plain line height, mode 1 adds 1.5 times it, mode 2 adds twice
                // it, and mode 3 adds the vspace gap. Any other value adds nothing, so the height
                // stays 0. Two 20 px lines in mode 1 give 60 px.
                if (align == 0)         // 보통
                { h += h1; }
                else if (align == 1)    // 2행
                { h += h1 * 1.5f; }
                else if (align == 2)    // 3행
                { h += h1 * 2f; }
                else if (align == 3)    // 행간 조절
                { h += h1 + vspace2; }
            }

            return new SizeF(w, h);
        }

        /// <summary>
        /// Draws one image object at location, offset by the object's millimetre position, and
        /// returns in r the axis-aligned pixel bounds after rotation. The pipeline is: load the
        /// source, scale it to a new ARGB bitmap, apply the imagekind effect, draw it rotated, then
        /// map the corners through the rotation. Any exception is caught, and r keeps whatever it
        /// held when the failure happened (empty if it came early).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawImageObject(Graphics g, PointF location, LabelObject li, float converter, float realpixel, out Rectangle r)
        {
            r = new Rectangle();
            try
            {
                // Pixels per millimetre at converter dpi, times realpixel. At converter 300 and
                // realpixel 1 this is about 11.81, so an object at X = 10 mm lands about 118 px
                // right of location.
                float mm2px = (float)(converter / 25.4f * realpixel);
                PointF ptimg = new PointF(location.X + li.Xposition * mm2px, location.Y + li.Yposition * mm2px);
                Image img = null;
                Bitmap bmp = null;

#region 이미지 객체를 만들어서 bmp에 저장
                // When the first variable has type 3, its data is a file name appended to
                // imagefilepath, so the picture can change on every print. This path reads the
                // file on every call and does not use the imagedata cache.
                if (li.Variables.Count > 0 && li.Variables[0].type == 3)
                {
                    string filetoLoad = li.imagefilepath + li.Variables[0].data;
                    if (File.Exists(filetoLoad))
                    {
                        // Copying into a new Bitmap and then disposing the loaded Image releases
                        // the lock that Image.FromFile keeps on the file.
                        Image image = Image.FromFile(filetoLoad);
                        img = new Bitmap(image);
                        image.Dispose();
                    }
                    else
                    {
                        // A missing file draws Properties.Resources.X instead of throwing.
                        img = Properties.Resources.X;
                    }
                }
                else
                {
                    // imagedata works as a cache on the LabelObject. The first call reads the file
                    // (or the fallback), stores its JPEG bytes, and later calls decode from those
                    // bytes without touching the disk. Changing imagefilepath has no effect until
                    // imagedata is set back to null.
                    if (li.imagedata == null)
                    {
                        Image sourceimg;
                        if (File.Exists(li.imagefilepath))
                        {
                            Image image = Image.FromFile(li.imagefilepath);
                            sourceimg = new Bitmap(image);
                            image.Dispose();
                        }
                        else
                        {
                            sourceimg = Properties.Resources.X;
                        }

                        MemoryStream ms = new MemoryStream();
                        // JPEG has no alpha channel, so the cached image comes back opaque.
                        // Transparency can then come only from the effect step further down.
                        sourceimg.Save(ms, ImageFormat.Jpeg);   //! png를 사용하면 바이트배열의 길이가 너무 길어서 시간이 많이 소비되어 테스트 단계에서 jpg로 변경
                        byte[] array = new byte[ms.Length];
                        // Save leaves the stream at its end, so the position is rewound before the
                        // bytes are read back.
                        ms.Position = 0;
                        ms.Read(array, 0, array.Length);
                        ms.Close();

                        li.imagedata = array;
                    }

                    // Image.FromStream needs its stream alive for as long as the image is used.
                    // The Bitmap copy made inside the using blocks lets both the stream and the
                    // decoded image be disposed.
                    using (MemoryStream ms2 = new MemoryStream(li.imagedata))
                    {
                        using (Image streamimg = Image.FromStream(ms2))
                        {
                            img = new Bitmap(streamimg);
                        }
                    }
                }
#endregion //! 이미지 객체를 만들어서 bmp에 저장
                
                // 신규 객체인 경우에 scale 속성값이 0으로 나오는 현상을 수정한다.
                float hscale = li.hscale;
                float vscale = li.vscale;
                // Each axis falls back on its own, so a set hscale with a zero vscale still uses
                // li.scale vertically.
                if (hscale <= 0)
                {
                    hscale = li.scale;
                }
                if (vscale <= 0)
                {
                    vscale = li.scale;
                }

                // 크기 변경
                int width = (int)(img.Width * converter / this.printerInfo.printerdpi * hscale * realpixel + 0.5f);
                // Together with the width above, image pixels are treated as printer dots:
                // dividing by printerdpi gives inches, and multiplying by converter gives target
                // pixels. A 406 px image at printerdpi 203, converter 96, scale 1 and realpixel 1
                // becomes 192 px. The + 0.5 rounds to the nearest pixel.
                int height = (int)(img.Height * converter / this.printerInfo.printerdpi * vscale * realpixel + 0.5f);

                //! 이미지 고정크기 설정이 활성화된 경우에는 크기를 오브젝트에 설정된 수치로 재설정
                //! 프린터의 시간을 줄이기 위해서 이미지를 출력할 때 화면 해상도를 그대로 쓰고, 이미지만 확대해서 bmp에 저장한다.
                if (li.imagefixedsize)
                {
                    // A fixed size replaces the scaled size on both axes, from millimetres. 25 mm
                    // at 11.81 px/mm gives 295 px, and the aspect ratio of the source is not kept.
                    width = (int)(li.imagefixedwidth * mm2px + 0.5f);
                    height = (int)(li.imagefixedheight * mm2px + 0.5f);
                }

                // 32bpp ARGB lets the effect helpers write alpha. The resolution is set to
                // converter so that the physical size of the bitmap matches width by height pixels
                // at converter dpi when it is drawn unscaled below.
                bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                bmp.SetResolution(converter, converter);

                // 크기가 변경된 비트맵에 원본 이미지를 그대로 그려낸다.
                Graphics bg = Graphics.FromImage(bmp);
                // Clearing to white first blends any source transparency onto white before the
                // effect reads the pixels.
                bg.Clear(Color.White);
                // Nearest-neighbour sampling repeats source pixels without blending, so the
                // black/white and halftone effects below see sharp edges instead of grey fringes.
                bg.InterpolationMode = InterpolationMode.NearestNeighbor;  // 거칠게
                Rectangle rr = new Rectangle(0, 0, width, height);
                // The whole source rectangle is stretched into rr, so any difference in aspect
                // ratio distorts the image rather than cropping it.
                bg.DrawImage(img, rr, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                bg.Dispose();

                // 이미지 출력효과 (비트맵 데이터 수정)
                if (li.imagekind == 0)
                {
                    // Effect by imagekind: 0 is a black/white threshold using BWvalue and
                    // ForeColor, 1 is greyscale, 3 to 7 are the HalftoneClass variants, and 8 is
                    // the colour threshold. Every other value, including 2, keeps the pixels and
                    // only runs SetTransparentBackground when transparent is set. Each branch
                    // replaces bmp with the helper's returned bitmap.
                    bmp = Change_BW_Image(bmp, li.BWvalue, li.transparent, converter, li.ForeColor);
                }
                else if (li.imagekind == 1)
                {
                    bmp = Change_Grey_Image(bmp, li.transparent);
                }
                else if (li.imagekind == 3)
                {
                    bmp = HalftoneClass.GetHalftoneImage(bmp);
                }
                else if (li.imagekind == 4)
                {
                    bmp = HalftoneClass.GetHalftoneImage2(bmp);
                }
                else if (li.imagekind == 5)
                {
                    bmp = HalftoneClass.GetHalftoneImage3(bmp);
                }
                else if (li.imagekind == 6)
                {
                    bmp = HalftoneClass.GetHalftoneImageBayer(bmp);
                }
                else if (li.imagekind == 7)
                {
                    bmp = HalftoneClass.GetHalftoneImageFloyd(bmp);
                }
                else if (li.imagekind == 8)
                {
                    bmp = Change_BW_Image_Color(bmp, li.BWvalue, li.transparent, converter, li.ForeColor);
                }
                else
                {
                    if (li.transparent)
                    {
                        // 240 is the cut-off passed to SetTransparentBackground here. The symbol
                        // bitmaps further down pass 250.
                        bmp = SetTransparentBackground(bmp, converter, 240);
                    }
                }

                // r first holds the unrotated placement, rounded to whole pixels. Its corners are
                // mapped through the rotation further down.
                r.X = (int)(ptimg.X + 0.5f);
                r.Y = (int)(ptimg.Y + 0.5f);
                r.Width = bmp.Width;
                r.Height = bmp.Height;

                // Translating to the object's origin makes the rotation below pivot on the image's
                // top-left corner. Directions 1 to 3 are right angles and 4 to 7 are diagonal
                // steps.
                g.TranslateTransform(ptimg.X, ptimg.Y);

                // 회전 효과
                if (li.direction == 1)
                    g.RotateTransform(270);
                else if (li.direction == 2)
                    g.RotateTransform(180);
                else if (li.direction == 3)
                    g.RotateTransform(90);
                else if (li.direction == 4)
                    g.RotateTransform(315);
                else if (li.direction == 5)
                    g.RotateTransform(225);
                else if (li.direction == 6)
                    g.RotateTransform(135);
                else if (li.direction == 7)
                    g.RotateTransform(45);
                else
                    g.RotateTransform(0);

                // 비트맵 데이터를 출력버퍼에 저장
                g.DrawImageUnscaled(bmp, 0, 0);

                // GDI+ prepends each of these transforms by default, so after undoing the
                // translation the matrix means: move to ptimg, rotate, then move back. That is a
                // rotation about ptimg, which is exactly what the corners of r need.
                g.TranslateTransform(-ptimg.X, -ptimg.Y);

                Point[] pp = new Point[4] {   r.Location,
                                                new Point(r.Right, r.Top),
                                                new Point(r.Right, r.Bottom),
                                                new Point(r.Left, r.Bottom)
                                            };
                g.Transform.TransformPoints(pp);
                // The Graphics transform is reset to identity, so any transform the caller had set
                // on g is gone after this call.
                g.ResetTransform();

                // The bounds come from the opposite corners pp[0] and pp[2]. For example, a 100 px
                // wide r starting at X = 50 and rotated 180 degrees about X = 50 maps the right
                // corner to X = -50, so min and max give -50 to 50.
                int x1 = pp[0].X < pp[2].X ? pp[0].X : pp[2].X;
                int y1 = pp[0].Y < pp[2].Y ? pp[0].Y : pp[2].Y;
                int x2 = pp[0].X < pp[2].X ? pp[2].X : pp[0].X;
                int y2 = pp[0].Y < pp[2].Y ? pp[2].Y : pp[0].Y;

                r = Rectangle.FromLTRB(x1, y1, x2, y2);
            }
            catch (Exception ex)
            {
                string s = li.ObjectName + "에서 그림 처리 오류가 발생했습니다." + ex.Message;
            }
        }

        /// <summary>
        /// Encodes s as a QR code matrix with one bit per module and no quiet zone. If the content
        /// does not fit the requested version, the version is raised one step at a time and the
        /// encode retried, up to version 40. qrversion 0 leaves the version choice to ZXing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZXing.Common.BitMatrix EncodeQrCode(string s, int qrversion, int errorlevel, int charset)
        {
            ZXing.Common.BitMatrix bm = null;
            // The loop exists only for the retry. Every path except continue leaves it after a
            // single pass.
            while (true)
            {
                try
                {
                    BarcodeWriter wr = new BarcodeWriter();
                    wr.Format = BarcodeFormat.QR_CODE;

                    ZXing.QrCode.QrCodeEncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions();
                    if (qrversion > 0)
                    {
                        options.QrVersion = qrversion;
                    }
                    if (charset == 1)
                    {
                        // charset 1 encodes the text in the Korean code page CP949, and anything
                        // else uses UTF-8. With DisableECI set, no charset marker is written into
                        // the symbol, so the reader has to assume the same encoding.
                        options.CharacterSet = "CP949";
                    }
                    else
                    {
                        options.CharacterSet = "UTF-8";
                    }
                    options.DisableECI = true;
                    if (errorlevel == 0)
                    {
                        // Levels 0 to 3 map to L, M, Q and H. Other values leave ZXing's default
                        // error correction.
                        options.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                    }
                    else if (errorlevel == 1)
                    {
                        options.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
                    }
                    else if (errorlevel == 2)
                    {
                        options.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                    }
                    else if (errorlevel == 3)
                    {
                        options.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                    }
                    options.Margin = 0;
                    // Asking for a 1x1 output makes ZXing's QR writer fall back to the symbol's
                    // own size, so each module becomes one matrix cell.
                    options.Width = 1;
                    options.Height = 1;
                    wr.Options = options;
                    bm = wr.Encode(s);
                }
                catch (Exception ex)
                {
                    string str2 = ex.Message;

                    // The retry depends on ZXing's exception wording. Example: data that needs
                    // version 5 with qrversion 3 tries 4, then 5. If it is still too long at 40,
                    // the user is told and null is returned.
                    if (str2.IndexOf("content too long") != -1)
                    {
                        qrversion++;
                        if (qrversion > 40)
                        {
                            qrversion = 40;
                            MessageBox.Show("데이터 길이가 QR코드에 설정 가능한 길이를 초과했습니다." + ex.Message);
                            bm = null;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Any other failure shows a message, and the break returns the still-null bm.
                    MessageBox.Show("QR코드 데이터 처리 중에 문제가 발생했습니다." + ex.Message);
                    break;
                }

                return bm;
            }
            return bm;
        }

        /// <summary>
        /// Encodes s as a PDF417 matrix through ZXing, with automatic compaction, no margin and a
        /// requested size of 3 by 1. errorlevel 0 to 8 selects L0 to L8, and other values leave
        /// ZXing's default. A failed encode shows a message and returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZXing.Common.BitMatrix EncodePdf417(string s, int errorlevel)
        {
            try
            {
                BarcodeWriter wr = new BarcodeWriter();
                wr.Format = BarcodeFormat.PDF_417;

                ZXing.PDF417.PDF417EncodingOptions options = new ZXing.PDF417.PDF417EncodingOptions();
                options.DisableECI = false;
                options.Compact = false;
                options.Compaction = ZXing.PDF417.Internal.Compaction.AUTO;
                if (errorlevel == 0)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L0;
                }
                else if (errorlevel == 1)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L1;
                }
                else if (errorlevel == 2)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L2;
                }
                else if (errorlevel == 3)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L3;
                }
                else if (errorlevel == 4)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L4;
                }
                else if (errorlevel == 5)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L5;
                }
                else if (errorlevel == 6)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L6;
                }
                else if (errorlevel == 7)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L7;
                }
                else if (errorlevel == 8)
                {
                    options.ErrorCorrection = ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel.L8;
                }
                options.Margin = 0;
                int w = 3;
                int h = 1;
                options.Width = w;
                options.Height = h;
                wr.Options = options;
                return wr.Encode(s);
            }
            catch (Exception ex)
            {
                MessageBox.Show("PDF417코드 데이터 처리 중에 문제가 발생했습니다." + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Builds a PDF417 bitmap with Pdf417Class and writes the row and column counts the encoder
        /// actually chose back into li. Each symbol row is drawn barcodescale pixels per module
        /// wide and rowunit pixels high at printer dpi, then rescaled to output resolution r. A
        /// failure shows a message and returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap CreatePdf417Bitmap(string s, LabelObject li, float r, float pixel, bool transparent, Color bgc, Color fgc)  //! 2021.02.22
        {
            //! 모듈 너비 X 모듈 높이 = 3 X 1
            //! PDF417 이진 코드 워드 = 929개, 실제 적용할 때는 900 권장
            //! 행수(10~90), 열수(1~30);

            int rows = li.pdf417_rows;
            int columns = li.pdf417_columns;
            int errorlevel = li.errorcorrection;
            float BarcodeHeight = li.barcodeheight;
            // Truncated to an integer module width in pixels. A value below 1 gives a zero-width
            // Bitmap, which throws into the catch below.
            int roundInt = (int)li.barcodescale; // 인쇄용 제작시 *3: 모듈너비:3px

            Bitmap bmp2 = null;

            try
            {
                Pdf417Class mpdf = new Pdf417Class();
                mpdf.setText(s, li.charencoding);

                mpdf.Options = 128;
                if (rows > 0 && columns > 0)
                {
                    mpdf.Options |= 1;  // 열과 행을 모두 지정, 키코드 설정에 따라 오류정정 추가
                    mpdf.CodeRows = rows + 2;
                    mpdf.CodeColumns = columns;
                }
                else if (rows > 0)
                {
                    mpdf.Options |= 4;    // 행을 지정, 키코드 설정에 따라 오류정정 추가
                    mpdf.CodeRows = rows + 2;
                }
                else if (columns > 0)
                {
                    mpdf.Options |= 2;    // 열을 지정, 오류정정 추가
                    mpdf.CodeColumns = columns;
                }
                // errorlevel 0 sets no explicit level, so the encoder's own choice stands.
                if (errorlevel > 0)
                {
                    mpdf.Options |= 16;    // 오류정정
                    mpdf.ErrorLevel = errorlevel;
                }
                mpdf.paintCode();

                // Stored on the object so that the values the encoder picked are kept even when
                // rows or columns were left at 0.
                li.pdf417_rows_auto = mpdf.CodeRows;
                li.pdf417_columns_auto = mpdf.CodeColumns;

                // 생성결과를 분석한다.
                int bitbyte = (mpdf.BitColumns - 1) / 8 + 1;
                sbyte[] bit = mpdf.OutBits;

                // 실제 바코드 높이[mm]
                float rowunit = BarcodeHeight * this.printerInfo.printerdpi / 25.4f / mpdf.CodeRows;
                int width = mpdf.BitColumns * roundInt;
                int height = (int)(mpdf.CodeRows * rowunit + 0.5f);

                Bitmap bmp = new Bitmap(width, height);
                Graphics bg = Graphics.FromImage(bmp);
                bg.Clear(Color.White);

                int row = -1;
                int coli = 0;
                for (int i = 0; i < bit.Length; i++)
                {
                    // Each time the byte index reaches a multiple of bitbyte, a new symbol row
                    // starts at column 0.
                    if (i % bitbyte == 0)
                    {
                        row++;
                        coli = 0;
                    }

                    int oneByte = bit[i];
                    for (int j = 7; j >= 0; j--)
                    {
                        // Bits are read from the most significant bit down. Sign extension of a
                        // negative sbyte only sets bits above 7, so bits 0 to 7 still read
                        // correctly.
                        int pow = (int)Math.Pow(2, j);
                        if ((oneByte & pow) != 0)
                        {
                            // Both colours are painted explicitly, so bgc replaces the white clear
                            // inside the symbol area.
                            bg.FillRectangle(new SolidBrush(fgc), coli * roundInt, row * rowunit, roundInt, rowunit);
                        }
                        else
                        {
                            bg.FillRectangle(new SolidBrush(bgc), coli * roundInt, row * rowunit, roundInt, rowunit);
                        }
                        coli++;
                        // Stops at BitColumns so that the padding bits in a row's last byte are
                        // never drawn.
                        if (coli == mpdf.BitColumns)
                        {
                            break;
                        }
                    }
                }

                bg.Dispose();

                // 최종 출력크기
                int w2 = (int)(bmp.Width * r / this.printerInfo.printerdpi * pixel + 0.5f);
                int h2 = (int)(bmp.Height * r / this.printerInfo.printerdpi * pixel + 0.5f);

                bmp2 = new Bitmap(w2, h2);
                bmp2.SetResolution(r, r);
                bg = Graphics.FromImage(bmp2);
                bg.Clear(Color.White);
                bg.InterpolationMode = InterpolationMode.NearestNeighbor;  // 거칠게
                Rectangle rr = new Rectangle(0, 0, bmp2.Width, bmp2.Height);
                bg.DrawImage(bmp, rr, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                bg.Dispose();

                // 배경색 적용
                if (transparent)
                {
                    // Transparency is applied after scaling, on the final bitmap.
                    bmp2 = SetTransparentBackground(bmp2, r, 250);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("PDF417코드 데이터 처리 중에 문제가 발생했습니다." + ex.Message);
            }

            return bmp2;
        }


        /// <summary>
        /// Builds a Data Matrix bitmap with the DataMatrix.net encoder and rescales it like the
        /// other symbols. Here the parameter order is fgc then bgc, the reverse of the PDF417 and
        /// Han Xin builders, so callers must pass the colours to match. A failure shows a message
        /// and returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap CreateDataMatrixBitmap(string s, int moduleSize, int EncodeMethod, int width, float r, float pixel, bool transparent, Color fgc, Color bgc)  //! 2021.02.22
        {
            Bitmap bmp2 = null;

            //r=아웃풋 해상도(dpi)

            try
            {

                DataMatrix.net.DmtxImageEncoder dmre = new DataMatrix.net.DmtxImageEncoder();
                DataMatrix.net.DmtxImageEncoderOptions dmreo = new DataMatrix.net.DmtxImageEncoderOptions();

                if (width == 0)
                {
                    // width selects the symbol size: 0 and 1 both mean automatic square, 2 means
                    // automatic rectangle, 3 to 26 are fixed square sizes, and 27 to 32 are fixed
                    // rectangles. Other values leave the encoder's default SizeIdx.
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbolSquareAuto;
                }
                else if (width == 1)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbolSquareAuto;
                }
                else if (width == 2)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbolRectAuto;
                }
                else if (width == 3)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol10x10;
                }
                else if (width == 4)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol12x12;
                }
                else if (width == 5)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol14x14;
                }
                else if (width == 6)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol16x16;
                }
                else if (width == 7)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol18x18;
                }
                else if (width == 8)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol20x20;
                }
                else if (width == 9)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol22x22;
                }
                else if (width == 10)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol24x24;
                }
                else if (width == 11)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol26x26;
                }
                else if (width == 12)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol32x32;
                }
                else if (width == 13)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol36x36;
                }
                else if (width == 14)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol40x40;
                }
                else if (width == 15)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol44x44;
                }
                else if (width == 16)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol48x48;
                }
                else if (width == 17)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol52x52;
                }
                else if (width == 18)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol64x64;
                }
                else if (width == 19)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol72x72;
                }
                else if (width == 20)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol80x80;
                }
                else if (width == 21)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol88x88;
                }
                else if (width == 22)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol96x96;
                }
                else if (width == 23)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol104x104;
                }
                else if (width == 24)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol120x120;
                }
                else if (width == 25)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol132x132;
                }
                else if (width == 26)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol144x144;
                }
                else if (width == 27)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol8x18;
                }
                else if (width == 28)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol8x32;
                }
                else if (width == 29)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol12x26;
                }
                else if (width == 30)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol12x36;
                }
                else if (width == 31)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol16x36;
                }
                else if (width == 32)
                {
                    dmreo.SizeIdx = DataMatrix.net.DmtxSymbolSize.DmtxSymbol16x48;
                }
                dmreo.ForeColor = fgc;
                dmreo.BackColor = bgc;

                dmreo.MarginSize = 2;
                dmreo.ModuleSize = moduleSize;

                // The module size is kept at least 1 pixel.
                if (dmreo.ModuleSize < 1)
                    dmreo.ModuleSize = 1;
                
                // The returned image has ModuleSize pixels per module plus the margin, and is
                // taken as printer-dpi pixels in the scaling below.
                var bmp = dmre.EncodeImage(s, dmreo);
                #region Scale up Image
                // Same scaling as for PDF417: printer dots to inches to r dpi, times pixel,
                // rounded.
                int w2 = (int)(bmp.Width * r / this.printerInfo.printerdpi * pixel + 0.5f);
                int h2 = (int)(bmp.Height * r / this.printerInfo.printerdpi * pixel + 0.5f);

                bmp2 = new Bitmap(w2, h2, PixelFormat.Format32bppArgb);
                bmp2.SetResolution(r, r);
                Graphics bg = Graphics.FromImage(bmp2);
                bg.Clear(Color.White);
                bg.InterpolationMode = InterpolationMode.NearestNeighbor;  // 거칠게
                Rectangle rr = new Rectangle(0, 0, w2, h2);
                bg.DrawImage(bmp, rr, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                bg.Dispose();
                #endregion
                if (transparent)
                {
                    bmp2 = SetTransparentBackground(bmp2, r, 250);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DM코드 데이터 처리 중에 문제가 발생했습니다." + ex.Message);
            }

            return bmp2;

        }


        /// <summary>
        /// Builds a square Han Xin bitmap from the native HanXinEncoder. The native call fills str
        /// with one character per module, row by row, and returns n, the module count per side.
        /// Nothing is returned (null) when n is not positive or the output is empty, and no message
        /// is shown in that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap CreateHanXinBitmap(string s, int moduleSize, int moduleStyle, int m_ECL, int width, float r, float pixel, bool transparent, Color bgc, Color fgc)  //! 2021.02.22
        {
            Bitmap bmp2 = null;

            // Output buffer that the native call writes into. The module string is n * n
            // characters long.
            StringBuilder str = new StringBuilder(50000);

            int n = HanXinEncoder.ZM_2DMAKE_HANXIN(1, 1, 0, 0, 0, 0, 2, m_ECL, 2, "{C}{\\}" + s + "{C}{\\}", str);
            if (n > 0)
            {
                string aa = str.ToString();
                if (!string.IsNullOrEmpty(aa))
                {
                    // n modules per side times the module size. n = 23 with moduleSize 4 gives a
                    // 92 px square.
                    int ww = n * moduleSize;    // 이미지 생성크기
                    int hh = ww;                // 이미지 생성크기

                    Bitmap bmp = new Bitmap(ww, hh);
                    Graphics g = Graphics.FromImage(bmp);
                    g.Clear(Color.White);

                    int x = 0, y = 0;
                    for (int i = 0; i < aa.Length; i++)
                    {
                        // Positions advance one module at a time, and every n-th character starts
                        // a new row. With n = 23 and moduleSize 4, i = 23 moves to x = 0, y = 4.
                        if (i == 0)
                        {
                            x = 0;
                            y = 0;
                        }
                        else if (i % n == 0)
                        {
                            x = 0;
                            y += moduleSize;
                        }
                        else
                        {
                            x += moduleSize;
                        }

                        // '0' marks a dark module painted with fgc, and any other character is
                        // painted with bgc.
                        if (aa[i] == '0')
                        {
                            g.FillRectangle(new SolidBrush(fgc), x, y, moduleSize, moduleSize);
                        }
                        else
                        {
                            g.FillRectangle(new SolidBrush(bgc), x, y, moduleSize, moduleSize);
                        }
                    }
                    g.Dispose();

                    // 최종 출력크기
                    int w2 = (int)(bmp.Width * r / this.printerInfo.printerdpi * pixel + 0.5f);
                    int h2 = (int)(bmp.Height * r / this.printerInfo.printerdpi * pixel + 0.5f);

                    bmp2 = new Bitmap(w2, h2);
                    bmp2.SetResolution(r, r);
                    g = Graphics.FromImage(bmp2);
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;  // 거칠게
                    Rectangle rr = new Rectangle(0, 0, bmp2.Width, bmp2.Height);
                    g.DrawImage(bmp, rr, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                    g.Dispose();

                    // 배경색 적용
                    if (transparent)
                    {
                        bmp2 = SetTransparentBackground(bmp2, r, 250);
                    }
                }
            }

            return bmp2;
        }


        //DM코드
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZXing.Common.BitMatrix EncodeDataMatrix(string s, int moduleSize, int moduleStyle)
        {
            // Encodes s as a Data Matrix matrix with ZXing, with no margin and a 1x1 requested
            // size, so cells map to modules. moduleStyle 1 forces a square symbol, 2 forces a
            // rectangle, and anything else lets the encoder choose. A failed encode shows a
            // message and returns null.
            try
            {
                BarcodeWriter wr = new BarcodeWriter();
                wr.Format = BarcodeFormat.DATA_MATRIX;

                ZXing.Datamatrix.DatamatrixEncodingOptions options = new ZXing.Datamatrix.DatamatrixEncodingOptions();
                options.Margin = 0;

                if (moduleStyle == 1)
                {
                    options.SymbolShape = ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_SQUARE;
                }
                else if (moduleStyle == 2)
                {
                    options.SymbolShape = ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_RECTANGLE;
                }
                else
                {
                    options.SymbolShape = ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_NONE;
                }

                int w = 1;
                int h = 1;
                options.Width = w;
                options.Height = h;
                wr.Options = options;
                return wr.Encode(s);
            }
            catch (Exception ex)
            {
                MessageBox.Show("DataMatrix코드 데이터 처리 중에 문제가 발생했습니다." + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Encodes s through the native zint library as UTF-8 Unicode input and copies zint's
        /// per-pixel output into a BitMatrix of bitmap_width by bitmap_height. A non-zero encode
        /// status leaves the result null without a message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZXing.Common.BitMatrix EncodeWithZint(string s, int ecl)
        {
            ZXing.Common.BitMatrix bm = null;
            // The fields of the symbol created natively are read into a managed struct to serve as
            // its starting values.
            System.IntPtr encoder = zmcodeClass.ZBarcode_Create();
            zmcodeClass.zint_symbol symbol =
                (zmcodeClass.zint_symbol)Marshal.PtrToStructure(encoder, typeof(zmcodeClass.zint_symbol));
            
            symbol.symbology = 142;
            symbol.scale = 1;

            // 인코딩 데이터 분류 타입
            // DATA_MODE(0), UNICODE_MODE(1), GS1_MODE(2), KANJI_MODE(3), SJIS_MODE(4)
            symbol.input_mode = 1;

            // The error level is passed on as ecl + 1, so ecl 0 becomes option_1 = 1.
            symbol.option_1 = ecl + 1;

            symbol.output_options |= 0x00000400;

            var pSymbol = Marshal.AllocHGlobal(Marshal.SizeOf(symbol));
            // A separate unmanaged block is zero-filled and then receives the struct. Encoding
            // works on this copy (pSymbol), not on encoder, so the results are read back from
            // pSymbol.
            Marshal.Copy(new byte[Marshal.SizeOf(symbol)], 0, pSymbol, Marshal.SizeOf(symbol));

            try
            {
                Marshal.StructureToPtr(symbol, pSymbol, false);


                // 생성하려는 바코드 데이터의 인코딩 타입
                byte[] text = Encoding.UTF8.GetBytes(s);

                //데이터 encoder 후 Buffer 생성
                int stat = zmcodeClass.ZBarcode_Encode_and_Buffer(pSymbol, text, 0, 0);

                // Status 0 is success. Any other value skips the copy, so bm stays null.
                if (stat == 0)
                {
                    // Reads the struct again to pick up the bitmap pointer and dimensions the
                    // native call wrote.
                    symbol = (zmcodeClass.zint_symbol)Marshal.PtrToStructure(pSymbol, typeof(zmcodeClass.zint_symbol));
                    // One byte per pixel, row by row, so the buffer holds height times width
                    // bytes.
                    byte[] bmbuf = new byte[symbol.bitmap_height * symbol.bitmap_width];
                    System.Runtime.InteropServices.Marshal.Copy(symbol.bitmap, bmbuf, 0, bmbuf.Length);

                    bm = new ZXing.Common.BitMatrix(symbol.bitmap_width, symbol.bitmap_height);

                    int i, j;
                    int cnt = 0;
                    for (i = 0; i < symbol.bitmap_height; i++)
                    {
                        for (j = 0; j < symbol.bitmap_width; j++)
                        {
                            // Byte 0x31 (ASCII '1') marks a set pixel. BitMatrix indexing is
                            // [column, row].
                            if (bmbuf[cnt] == 0x31) bm[j, i] = true;
                            else bm[j, i] = false;
                            cnt++;
                        }
                    }
                }

                // Releases the symbol created by ZBarcode_Create. pSymbol was allocated separately
                // and is freed in the finally block.
                zmcodeClass.ZBarcode_Delete(encoder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Matches the AllocHGlobal above and runs whether or not the encode succeeded.
                Marshal.FreeHGlobal(pSymbol);
            }

            return bm;
        }
    }
}
