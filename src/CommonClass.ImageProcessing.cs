/*
 * Static helpers of CommonClass for text, code checking, drawing and images. They map ASCII
 * control characters for display, check an input code against a reference code (returning an error
 * code or a server ID), choose a font from fontnamelist for alphanumeric text, filter TextBox key
 * presses to numbers, outline or fill rounded rectangles, and turn 24- or 32-bit bitmaps into
 * 1-bit images. DrawRoundRectangle and FillRoundRectangle both use the path CreateRoundRectPath
 * builds. ConvertBMPTo1bpp falls back to GetThreshValue when given a threshold of 0, and both
 * compute gray with the same weights, so the threshold and the compared pixels share one 0–255
 * scale. GetThreshValue locks and unlocks the bitmap itself, which is why the conversion computes
 * the threshold before taking its own lock.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text.RegularExpressions;


namespace LannoVel
{
    public partial class CommonClass
    {
       /// <summary>
       /// With fortextboxshow true, codes 0–9, 11, 12, 14–31 and 127 each become a space, while
       /// line feed (10) and carriage return (13) are kept, so multi-line text still breaks lines
       /// in a TextBox. Each Replace returns a new string, so source itself is not modified. A null
       /// source throws NullReferenceException on the first Replace.
       /// </summary>
       public static String fromASCIIcontrolcharacters(String source, bool fortextboxshow)
        {
            // Every byte passed to GetString here is below 128, so each call yields exactly the
            // one character with that code.
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            string tempstr;
            if (fortextboxshow)
            {
                //转换control character到textbox能显示的字符  
                tempstr = source.Replace(((char)0).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)1).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)2).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)3).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)4).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)5).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)6).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)7).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)8).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)9).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                // Line feed maps to itself rather than to a space; together with carriage return
                // below, this keeps "\r\n" pairs intact.
                tempstr = tempstr.Replace(((char)10).ToString(), (asciiEncoding.GetString(new byte[] { 0x0a })));
                tempstr = tempstr.Replace(((char)11).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)12).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)13).ToString(), (asciiEncoding.GetString(new byte[] { 0x0d })));
                tempstr = tempstr.Replace(((char)14).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)15).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)16).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)17).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)18).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)19).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)20).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)21).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)22).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)23).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)24).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)25).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)26).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)27).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)28).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)29).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)30).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)31).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)0x20).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)127).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
            }
            else
            {
                tempstr = source.Replace(((char)0).ToString(), (asciiEncoding.GetString(new byte[] { 0 })));
                tempstr = tempstr.Replace(((char)1).ToString(), (asciiEncoding.GetString(new byte[] { 1 })));
                tempstr = tempstr.Replace(((char)2).ToString(), (asciiEncoding.GetString(new byte[] { 2 })));
                tempstr = tempstr.Replace(((char)3).ToString(), (asciiEncoding.GetString(new byte[] { 3 })));
                tempstr = tempstr.Replace(((char)4).ToString(), (asciiEncoding.GetString(new byte[] { 4 })));
                tempstr = tempstr.Replace(((char)5).ToString(), (asciiEncoding.GetString(new byte[] { 5 })));
                tempstr = tempstr.Replace(((char)6).ToString(), (asciiEncoding.GetString(new byte[] { 6 })));
                tempstr = tempstr.Replace(((char)7).ToString(), (asciiEncoding.GetString(new byte[] { 7 })));
                tempstr = tempstr.Replace(((char)8).ToString(), (asciiEncoding.GetString(new byte[] { 8 })));
                tempstr = tempstr.Replace(((char)9).ToString(), (asciiEncoding.GetString(new byte[] { 9 })));
                tempstr = tempstr.Replace(((char)10).ToString(), (asciiEncoding.GetString(new byte[] { 0x0a })));
                tempstr = tempstr.Replace(((char)11).ToString(), (asciiEncoding.GetString(new byte[] { 11 })));
                tempstr = tempstr.Replace(((char)12).ToString(), (asciiEncoding.GetString(new byte[] { 12 })));
                tempstr = tempstr.Replace(((char)13).ToString(), (asciiEncoding.GetString(new byte[] { 0x0d })));
                tempstr = tempstr.Replace(((char)14).ToString(), (asciiEncoding.GetString(new byte[] { 14 })));
                tempstr = tempstr.Replace(((char)15).ToString(), (asciiEncoding.GetString(new byte[] { 15 })));
                tempstr = tempstr.Replace(((char)16).ToString(), (asciiEncoding.GetString(new byte[] { 16 })));
                tempstr = tempstr.Replace(((char)17).ToString(), (asciiEncoding.GetString(new byte[] { 17 })));
                tempstr = tempstr.Replace(((char)18).ToString(), (asciiEncoding.GetString(new byte[] { 18 })));
                tempstr = tempstr.Replace(((char)19).ToString(), (asciiEncoding.GetString(new byte[] { 19 })));
                tempstr = tempstr.Replace(((char)20).ToString(), (asciiEncoding.GetString(new byte[] { 20 })));
                tempstr = tempstr.Replace(((char)21).ToString(), (asciiEncoding.GetString(new byte[] { 21 })));
                tempstr = tempstr.Replace(((char)22).ToString(), (asciiEncoding.GetString(new byte[] { 22 })));
                tempstr = tempstr.Replace(((char)23).ToString(), (asciiEncoding.GetString(new byte[] { 23 })));
                tempstr = tempstr.Replace(((char)24).ToString(), (asciiEncoding.GetString(new byte[] { 24 })));
                tempstr = tempstr.Replace(((char)25).ToString(), (asciiEncoding.GetString(new byte[] { 25 })));
                tempstr = tempstr.Replace(((char)26).ToString(), (asciiEncoding.GetString(new byte[] { 26 })));
                tempstr = tempstr.Replace(((char)27).ToString(), (asciiEncoding.GetString(new byte[] { 27 })));
                tempstr = tempstr.Replace(((char)28).ToString(), (asciiEncoding.GetString(new byte[] { 28 })));
                tempstr = tempstr.Replace(((char)29).ToString(), (asciiEncoding.GetString(new byte[] { 29 })));
                tempstr = tempstr.Replace(((char)30).ToString(), (asciiEncoding.GetString(new byte[] { 30 })));
                tempstr = tempstr.Replace(((char)31).ToString(), (asciiEncoding.GetString(new byte[] { 31 })));
                tempstr = tempstr.Replace(((char)0x20).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
                tempstr = tempstr.Replace(((char)127).ToString(), (asciiEncoding.GetString(new byte[] { 127 })));
            }

            return tempstr;
        }


        /// <summary>
        /// Chains Replace calls for line feed, carriage return and space, each mapped to the
        /// character of the same code, as in the display branch above; a null source throws
        /// NullReferenceException.
        /// </summary>
        public static String fromSomeASCIIcontrolcharacters(String source)
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            string tempstr;
            tempstr = source.Replace(((char)10).ToString(), (asciiEncoding.GetString(new byte[] { 0x0a })));
            tempstr = tempstr.Replace(((char)13).ToString(), (asciiEncoding.GetString(new byte[] { 0x0d })));
            tempstr = tempstr.Replace(((char)0x20).ToString(), (asciiEncoding.GetString(new byte[] { 0x20 })));
            return tempstr;
        }

        /// <summary>
        /// 校验药品追溯码
        /// </summary>
        /// <param name="jhcodenewinput"></param>
        /// <returns>返回-1：国家药品监管码校验错误，返回-2:6位防伪码校验错误，
        /// 返回-3:下发序号校验错误，返回-4:下发日期校验错误，返回-5:下发服务器ID校验错误，返回-6：异常，成功时返回下发服务器ID(1-5)</returns>
        public static int checkVerifyCode16(String jhcodenewinput,String jhcode,bool verifydate)
        {
            // Every exit before the server ID is derived returns its own error code, so this
            // initial -99 is never returned.
            int iservernumberfromjhcode=-99;
            // Any exception inside lands in the catch and yields -6: a string shorter than the
            // offsets read (jhcode needs at least 22 characters, jhcodenewinput at least 16), a
            // non-hex digit group, or a null argument. The checks run in a fixed order, so the
            // first failing one decides the code returned.
            try
            {
                //校验器校验国家药品监管码
                if (String.Compare(jhcode.Substring(0 + 10, 2), jhcodenewinput.Substring(0, 2)) != 0)
                {
                    // Reached when characters 10–11 of jhcode differ from characters 0–1 of the
                    // input; String.Compare here is case- and culture-sensitive.
                    return -1;
                }
                //校验六位防伪码
                if (String.Compare(jhcode.Substring(0 + 20, 2), jhcodenewinput.Substring(0 + 14, 2)) != 0)
                {
                    // Reached when characters 20–21 of jhcode differ from characters 14–15 of the
                    // input; the same two input characters are later read as iorder.
                    return -2;
                }

                //校验下发序号
                int idistributenumberfromjhcode = System.Convert.ToInt32(jhcodenewinput.Substring(0 + 2, 3), 16);
                // The expected value is the plain sum of the UTF-16 codes of every character of
                // jhcode, compared with input characters 2–4 read as hex. For example, "3E8"
                // matches only a jhcode whose codes add up to 1000. Three hex digits cap the value
                // at 4095, so any jhcode whose sum exceeds that fails with -3.
                char[] t = jhcode.ToCharArray();
                int ichecksumfrom17 = 0; 
                for (int i = 0; i < t.Length; i++)
                {
                    ichecksumfrom17 += t[i];
                }
                if (idistributenumberfromjhcode != ichecksumfrom17)
                {
                    return -3;
                }

                //获取下发服务器ID
                int iorder = System.Convert.ToInt32(jhcodenewinput.Substring(0 + 14, 2), 16);
                // Server ID = hex value of input characters 5–6 minus half (integer division) of
                // the hex value of characters 14–15; e.g. "0A" and "10" give 10 - 16/2 = 2. It is
                // range-checked only after the date check, so a date failure (-4) wins over a bad
                // server ID (-5).
                iservernumberfromjhcode = System.Convert.ToInt32(jhcodenewinput.Substring(0 + 5, 2), 16) - (iorder/2);
                
                //校验下发日期
                DateTime dt1,dt2;
                if (verifydate)
                {                    
                    int prg = System.Convert.ToInt32(jhcodenewinput.Substring(0 + 7, 7), 16);                
                    dt1=DateTime.ParseExact(prg.ToString(), "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    // dt2 is today's date with the time of day dropped by formatting and
                    // re-parsing, so the difference below counts whole calendar days.
                    dt2 = DateTime.ParseExact(DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo), "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    TimeSpan ts=dt1-dt2;
                    // A date more than two days away in either direction is rejected; a difference
                    // of exactly two days still passes.
                    if (Math.Abs(ts.Days) > 2)
                    {
                        return -4;
                    }
                }
                //校验服务器ID是否在范围内
                if ((iservernumberfromjhcode < 1) ||( iservernumberfromjhcode >5))
                {
                    // Only IDs 1 to 5 pass, so a successful call never returns a negative number,
                    // and callers can tell success from the error codes by sign.
                    return(-5);
                }

            }
            catch
            {
                return(-6);
            }
               
            return iservernumberfromjhcode;
        }

        /// <summary>
        /// Searches fontnamelist in priority order for text made only of ASCII letters and digits:
        /// an exact "OCRB", then "Arial Narrow", then "Verdana", then the first name containing
        /// "OCR". Any other input, including the empty string, gets "Arial". A null input makes
        /// Regex.IsMatch throw ArgumentNullException.
        /// </summary>
        public static String getDefaultFontname(String stringinput)
        {
            // "Arial" doubles as the not-found marker: each later search runs only while strretrun
            // still equals it.
            String strretrun = "Arial";
             
           if (Regex.IsMatch(stringinput, "^[0-9a-zA-Z]+$"))
            {
                
                // Exact, case-sensitive comparison; the first matching entry wins and stops the
                // scan.
                for (int i = 0; i < fontnamelist.Count; i++)
                {
                    if (String.Compare(fontnamelist[i],"OCRB")==0)
                    {
                       strretrun=fontnamelist[i];
                        break;
                    }
                }
                if (String.Compare(strretrun, "Arial") == 0)
                {
                    for (int i = 0; i < fontnamelist.Count; i++)
                    {
                        if (String.Compare(fontnamelist[i], "Arial Narrow") == 0)
                        {
                            strretrun = fontnamelist[i];
                            break;
                        }
                    }
                }
                if (String.Compare(strretrun, "Arial") == 0)
                {
                    for (int i = 0; i < fontnamelist.Count; i++)
                    {
                        if (String.Compare(fontnamelist[i], "Verdana") == 0)
                        {
                            strretrun = fontnamelist[i];
                            break;
                        }
                    }
                }
                if (String.Compare(strretrun, "Arial") == 0)
                {
                    for (int i = 0; i < fontnamelist.Count; i++)
                    {
                        // Substring match on the capital letters "OCR", tried last, after every
                        // exact name has failed.
                        if (fontnamelist[i].IndexOf("OCR") != -1)
                        {
                            strretrun = fontnamelist[i];
                            break;
                        }
                    }
                }
                
            }



            return strretrun;
        }



        //绘制园角矩形
        public static void DrawRoundRectangle(Graphics g, Pen pen, RectangleF rect, float cornerRadius)
        {
            // The path is built fresh per call and disposed by the using block once drawn, so
            // callers never hold it.
            using (GraphicsPath path = CreateRoundRectPath(rect, cornerRadius))
            {
                if (path != null)
                {
                    g.DrawPath(pen, path);
                }
            }
        }
        /// <summary>
        /// Fills the outline CreateRoundRectPath builds, the same one DrawRoundRectangle strokes
        /// for equal rect and radius, and disposes the path afterwards.
        /// </summary>
        public static void FillRoundRectangle(Graphics g, Brush brush, RectangleF rect, float cornerRadius)
        {
            using (GraphicsPath path = CreateRoundRectPath(rect, cornerRadius))
            {
                if (path != null)
                {
                    g.FillPath(brush, path);
                }
            }
        }
        /// <summary>
        /// Returns a new GraphicsPath that the caller must dispose. The corner diameter is twice
        /// cornerRadius but never more than the shorter side. For 100×40, radius 10 gives diameter
        /// 20, while radius 30 is clamped to diameter 40, turning the short ends into half circles.
        /// </summary>
        internal static GraphicsPath CreateRoundRectPath(RectangleF baseRect, float cornerRadius)
        {
            float diameter;
            SizeF sizeF;
            RectangleF arcRect;
            GraphicsPath path = new GraphicsPath();
            // A zero radius skips the arcs and yields a plain rectangle.
            if (cornerRadius == 0f)
            {
                path.AddRectangle(baseRect);
                return path;
            }
            float w = baseRect.Width;
            float h = baseRect.Height;
            float dia1 = w <= h ? w : h;
            float dia2 = dia1 / 2;
            diameter = cornerRadius <= dia2 ? cornerRadius * 2 : dia1;
            sizeF = new SizeF(diameter, diameter);
            arcRect = new RectangleF(baseRect.Location, sizeF);

            // GDI+ angles start at the right and grow clockwise, so this arc runs from the left
            // side (180°) to the top (270°), forming the top-left corner.
            path.AddArc(arcRect, 180, 90);

            // arcRect is moved rather than rebuilt: only X changes for top-right, then only Y for
            // bottom-right, then X back to the left for bottom-left, so the corners go clockwise.
            arcRect.X = baseRect.Right - diameter;
            // AddArc joins each new arc to the previous one with a straight line, which produces
            // the top, right and bottom edges.
            path.AddArc(arcRect, 270, 90);

            arcRect.Y = baseRect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            arcRect.X = baseRect.Left;
            path.AddArc(arcRect, 90, 90);

            // Closing the figure adds the left edge from the bottom-left arc back to the start of
            // the first arc.
            path.CloseFigure();

            return path;
        }

        //限制文本框输入数字；
        //使用：设置控件的KeyPress事件为TextBoxOnlyInputNum
        public static void TextBoxOnlyInputNum(object sender, KeyPressEventArgs e)
        {
            // Allows digits, backspace (8), '.' and '-'; anything else is swallowed by setting
            // Handled. Char.IsDigit also accepts other Unicode decimal digits, such as full-width
            // ones.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '.'&&e.KeyChar!='-')
            {
                e.Handled = true;//不能输入
            }
            // A decimal point is refused while the box is empty or only whitespace. The TextBox
            // cast runs only when the key is '.', because && short-circuits; on any other control
            // type that key throws InvalidCastException.
            if (e.KeyChar == '.' && ((TextBox)sender).Text.Trim() == "")
            {
                e.Handled = true;//不能输入
            }
            // A second '.' is refused wherever the cursor is, so the box holds at most one decimal
            // point.
            if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains("."))
            {
                e.Handled = true;//不能输入
            }
        }


        /// <summary>        
        /// 将24位或32位彩色位图按阈值做二值化处理，生成1位二值位图    
        /// </summary>        
        /// <param name="SrcImg">要处理的图片，必须为bmp格式</param>        
        /// <param name="BWvalue">阈值，为0时自动计算</param>
        /// <param name="Reverse">反转</param>
        /// <returns>处理成黑白的图片</returns>        
        public static unsafe Bitmap ConvertBMPTo1bpp(Bitmap SrcImg, int BWvalue,bool Reverse)
        {
            // A threshold of 0 selects the automatic one. It is computed before SrcImg is locked
            // below, because GetThreshValue locks and unlocks the same bitmap itself, and GDI+
            // refuses to lock a bitmap twice.
            int value = BWvalue;
            if (BWvalue == 0)
            {
                //阀值
                value = GetThreshValue(SrcImg);
            }
            
            // Any format other than 24bpp RGB is stepped through as 4 bytes per pixel.
            int bytesPerPixel = 4;
            if (SrcImg.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                bytesPerPixel = 3;
            }
            Bitmap NewImg;
            // Each byte of a 1bpp row holds 8 pixels, with the leftmost pixel in the highest bit.
            NewImg = new Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            // Copying the resolution keeps the printed size of the black-and-white image equal to
            // the source. Mono gives bitmaps made in memory a resolution of 0, which SetResolution
            // refuses; those keep the default.
            if (SrcImg.HorizontalResolution > 0 && SrcImg.VerticalResolution > 0)
                NewImg.SetResolution(SrcImg.HorizontalResolution, SrcImg.VerticalResolution);

            System.Drawing.Imaging.BitmapData srcData = new System.Drawing.Imaging.BitmapData();
            System.Drawing.Imaging.BitmapData newData = new System.Drawing.Imaging.BitmapData();
            // Locks the image in its own format, so pixel bytes come in GDI+ order: blue, green,
            // red, then alpha for 32bpp.
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, SrcImg.PixelFormat, srcData);
            NewImg.LockBits(new Rectangle(0, 0, NewImg.Width, NewImg.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, NewImg.PixelFormat, newData);

            byte* ptrsrc, ptrline;
            int X, Y, height = SrcImg.Height, width = SrcImg.Width, W;
            // Rows are padded, so each row start comes from its own bitmap's Stride rather than
            // from width times bytes per pixel.
            int stride=srcData.Stride;
            int stride1=newData.Stride;
            int value1=0;

            for (Y = 0; Y < height; Y++)
            {
                ptrsrc = (byte*)srcData.Scan0 + Y * stride;
                ptrline = (byte*)newData.Scan0 + Y * stride1;
                // W is the bit position for the next pixel, counting down from 7 to 0; value1
                // collects the bits of the current output byte.
                W=0x07;
                value1=0;
                for (X = 0; X < width; X++)
                {
                    // Gray = (38·R + 75·G + 15·B) >> 7. The shifts build 32+4+2 = 38 for red and
                    // 8+4+2+1 = 15 for blue, and the weights sum to 128. So white gives 255 and
                    // pure red gives 38·255 >> 7 = 75. GetThreshValue uses the same weights.
                    int pixel = ((ptrsrc[2] << 5) + (ptrsrc[2] << 2) + (ptrsrc[2] << 1) + ptrsrc[1] * 75 + (ptrsrc[0] << 3) + (ptrsrc[0] << 2) + (ptrsrc[0] << 1) + ptrsrc[0]) >> 7;

                    // Normal mode sets the bit (palette index 1) for pixels at or above the
                    // threshold; reverse mode sets it for pixels at or below. A pixel exactly at
                    // the threshold therefore sets the bit in both modes.
                    if (Reverse)
                    {
                        //反转
                        if (pixel <= value)
                        {
                            value1 += (1 << W);
                        }
                    }
                    else
                    {
                        //正常
                        if (pixel >= value)
                        {
                            value1 += (1 << W);
                        }
                    }
                    // After bit 0 the byte is full: it is stored, and the next byte of the row
                    // starts again at bit 7.
                    if (W == 0x00)
                    {
                        *ptrline = (byte)value1;
                        value1 = 0;
                        W = 0x07;
                        ptrline++;
                    }
                    else
                    {
                        W--;
                    }

                    ptrsrc += bytesPerPixel;
                }
                // Flushes a partly filled last byte when the width is not a multiple of 8. For
                // width 10, pixels 8 and 9 fill bits 7 and 6, and the lower bits stay 0.
                if (W != 0x07)
                {
                    *ptrline = (byte)value1;
                }
            }
            // Both bitmaps are unlocked before returning so the new image can be drawn or saved by
            // the caller.
            SrcImg.UnlockBits(srcData);
            NewImg.UnlockBits(newData);

            return NewImg;
        }

        /// <summary>        
        /// 将24位或32位彩色位图按阈值做二值化处理，生成1位二值位图    
        /// </summary>        
        /// <param name="SrcImg">要处理的图片，必须为bmp格式</param>        
        /// <param name="BWvalue">阈值，为0时自动计算</param>
        /// <param name="BWvalueout">返回使用的阀值</param>
        /// <param name="Reverse">反转</param>
        /// <returns>处理成黑白的图片</returns>        
        public static unsafe Bitmap ConvertBMPTo1bpp(Bitmap SrcImg, int BWvalue, out int BWvalueout,bool Reverse)
        {
            // Works like the overload above, except the threshold actually applied, whether given
            // or computed, is reported through BWvalueout and used directly in the comparisons.
            BWvalueout = BWvalue;
            if (BWvalue == 0)
            {
                //阀值
                BWvalueout = GetThreshValue(SrcImg);
            }
            int bytesPerPixel = 4;
            if (SrcImg.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                bytesPerPixel = 3;
            }
            Bitmap NewImg;
            NewImg = new Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            if (SrcImg.HorizontalResolution > 0 && SrcImg.VerticalResolution > 0)
                NewImg.SetResolution(SrcImg.HorizontalResolution, SrcImg.VerticalResolution);

            System.Drawing.Imaging.BitmapData srcData = new System.Drawing.Imaging.BitmapData();
            System.Drawing.Imaging.BitmapData newData = new System.Drawing.Imaging.BitmapData();
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, SrcImg.PixelFormat, srcData);
            NewImg.LockBits(new Rectangle(0, 0, NewImg.Width, NewImg.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, NewImg.PixelFormat, newData);

            byte* ptrsrc, ptrline;
            int X, Y, height = SrcImg.Height, width = SrcImg.Width, W;
            int stride = srcData.Stride;
            int stride1 = newData.Stride;
            int value1 = 0;

            for (Y = 0; Y < height; Y++)
            {
                ptrsrc = (byte*)srcData.Scan0 + Y * stride;
                ptrline = (byte*)newData.Scan0 + Y * stride1;
                W = 0x07;
                value1 = 0;
                for (X = 0; X < width; X++)
                {
                    // This gray formula and the bit packing below duplicate the other overload, so
                    // a change to either must be made in both.
                    int pixel = ((ptrsrc[2] << 5) + (ptrsrc[2] << 2) + (ptrsrc[2] << 1) + ptrsrc[1] * 75 + (ptrsrc[0] << 3) + (ptrsrc[0] << 2) + (ptrsrc[0] << 1) + ptrsrc[0]) >> 7;
                    if (Reverse)
                    {
                        //反转
                        if (pixel <= BWvalueout)
                        {
                            value1 += (1 << W);
                        }
                    }
                    else
                    {
                        //正常
                        if (pixel >= BWvalueout)
                        {
                            value1 += (1 << W);
                        }
                    }
                    if (W == 0x00)
                    {
                        *ptrline = (byte)value1;
                        value1 = 0;
                        W = 0x07;
                        ptrline++;
                    }
                    else
                    {
                        W--;
                    }

                    ptrsrc += bytesPerPixel;
                }
                if (W != 0x07)
                {
                    *ptrline = (byte)value1;
                }
            }
            SrcImg.UnlockBits(srcData);
            NewImg.UnlockBits(newData);

            return NewImg;
        }



        /// <summary>        
        /// 获取二值化的阈值，输入原图        
        /// </summary>        
        /// <returns></returns>        
        public static unsafe int GetThreshValue(System.Drawing.Bitmap image)      
       {          
            // Computes an Otsu threshold on the same 0–255 gray scale that ConvertBMPTo1bpp uses.
            // It builds a gray histogram, smooths it, then picks the split that maximises the
            // between-class variance. The bitmap stays locked read-only for the whole computation.
            System.Drawing.Bitmap srcBitmap = image;        
            System.Drawing.Imaging.BitmapData bmData = srcBitmap.LockBits(new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, srcBitmap.PixelFormat);            
            byte* Scan0 = (byte*)bmData.Scan0;          
            //记录图像灰度信息的数组
            int[] gc = new int[256];

            byte* pixelbyte;
            int i, j;
            int bytesPerPixel = 1;
            int merr,error;
            // Formats not listed keep 1 byte per pixel.
            switch (image.PixelFormat)
            {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    bytesPerPixel = 3;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                    bytesPerPixel = 4;
                    break;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    bytesPerPixel = 1;
                    break;
            }
            //统计灰度直方图
            
            for (i = 0; i < image.Height; i++)
            {
                // Each row starts at Scan0 plus its Stride. Pixel j starts j·bytesPerPixel bytes
                // in, with blue at offset 0, green at 1 and red at 2.
                pixelbyte = Scan0 + i * bmData.Stride;    //图片每行扫描起始点的地址
                for (j = 0; j < image.Width; j++)
                {
                    // Uses the same integer weights as ConvertBMPTo1bpp (38, 75 and 15 over 128),
                    // so datagray stays within 0–255 and indexes gc directly.
                    int datagray = ((pixelbyte + j * bytesPerPixel)[2] * 38 + (pixelbyte + j * bytesPerPixel)[1] * 75 + pixelbyte[j * bytesPerPixel] * 15) >> 7;
                    gc[datagray]++;
                }
            }
            
            //平滑直方图，5点均值过滤器
            for (i = 0; i <= 255; i++)          
            {            
                // Each bin becomes the rounded mean of bins i-2 to i+2, with indices clamped to 0
                // and 255; at i = 0 the window is gc[0], gc[0], gc[0], gc[1], gc[2]. Smoothing is
                // done in place, so bins i-2 and i-1 already hold smoothed values when bin i is
                // averaged.
                merr = 0;
                for (error = -2; error <= 2; error++)
                {
                    j = i + error;
                    if (j < 0)
                    {
                        j = 0;
                    }
                    if (j > 255)
                    {
                        j = 255;
                    }
                    merr += gc[j];
                }
                gc[i] = (int)(merr / 5.0 + 0.5);
            }
            //系统级和灰度级上的概率   
            double w0, w1, u0tmp, u1tmp, u1, deltaTmp, deltaMax;           
            w0 = w1 = u0tmp = u1tmp = u1 = deltaTmp = 0;
            // deltaMax starts below any possible variance, which is never negative, so the first
            // valid split is always recorded.
            deltaMax = -1;

            // w1 ends as the total gray mass, the sum of i·gc[i], and pixelSum as the total count.
            // Both come from the smoothed histogram, which after rounding can differ slightly from
            // the real pixel count.
            int pixelSum = 0;
            i = 0;
            for (; i <= 255; i++)          
            {                
                w1 += (double)i * gc[i];
                pixelSum += gc[i];
            }            
            //i1:前景像素的个数
            //j1:背景像素的个数
            int t, j1, i1;           
            // Stays 1 when no split leaves both classes non-empty, e.g. when the smoothed
            // histogram is all zero.
            int threshValue = 1;            
            t = 0;
            i1=0;
            // t stops at 254 so the upper class can still hold bin 255. Leading empty bins are
            // skipped, and the loop ends once the lower class holds every counted pixel.
            for (; t < 255; t++)           
            {                 
                i1 += gc[t];  
                if (i1 == 0)
                {
                    continue;         
                }
                j1 = pixelSum - i1;               
                if (j1 == 0)
                {
                    break;              
                }
                //w0以及u1是俩个区域的平均灰度
                u0tmp += (double)t * gc[t];            
                w0 = u0tmp / i1;                
                u1tmp = w1 - u0tmp;              
                u1 = u1tmp / j1;
                // Between-class variance scaled by the squared total count, which does not move
                // the maximum. For example, 50 pixels averaging 40 below and 50 averaging 200
                // above give 50·50·160·160 = 64,000,000. The strict > keeps the lowest t among
                // equal maxima.
                deltaTmp = (double)i1 * (double)j1 * (w0 - u1) * (w0 - u1);
                if (deltaTmp > deltaMax)
                {
                    deltaMax = deltaTmp;               
                    threshValue = t;               
                }          
            }          
            // Unlocking here lets ConvertBMPTo1bpp lock the same bitmap right after this returns.
            image.UnlockBits(bmData);         
            return threshValue;      
        }
        
    }

}
