/*
 * Checks CommonClass helpers directly: printer lookup, threshold and 1bpp conversion, entity
 * replacement and the 16-character verify code. The image tests share a 20x4 two-tone bitmap, so
 * any threshold from 60 to 199 puts the left half on one side and the right half on the other.
 */
using System.Drawing;
using System.Drawing.Imaging;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    public class CommonClassTests
    {
        // Left half light gray (200), right half dark gray (60).
        private static Bitmap TwoToneImage(PixelFormat format)
        {
            // Columns 0 to 9 are 200 and columns 10 to 19 are 60, in every row.
            Bitmap bmp = new Bitmap(20, 4, format);
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    int g = x < 10 ? 200 : 60;
                    bmp.SetPixel(x, y, Color.FromArgb(255, g, g, g));
                }
            }
            return bmp;
        }

        private static bool IsWhite(Color c)
        {
            // A 1bpp pixel reads as either black or white, so its red channel alone tells which.
            return c.R > 128;
        }

        [Fact]
        public void An_unknown_printer_gets_no_name_for_its_callers_to_check()
        {
            bool isColorPrinter;
            // An unknown printer name still returns a value; a null printername is what callers
            // check for.
            Assert.Null(CommonClass.GetPrinterDriverInfo("NoSuchPrinter", out isColorPrinter).printername);
        }

        [Fact]
        public void ConvertBMPTo1bpp_computes_threshold_between_the_tones_and_binarises()
        {
            using (Bitmap src = TwoToneImage(PixelFormat.Format24bppRgb))
            {
                int used;
                // A threshold of 0 lets the method compute one from the image and report it
                // through used. Pixel 3 lies in the light half and pixel 15 in the dark half.
                using (Bitmap bw = CommonClass.ConvertBMPTo1bpp(src, 0, out used, false))
                {
                    Assert.Equal(PixelFormat.Format1bppIndexed, bw.PixelFormat);
                    Assert.InRange(used, 60, 199);
                    Assert.True(IsWhite(bw.GetPixel(3, 1)));
                    Assert.False(IsWhite(bw.GetPixel(15, 1)));
                }
            }
        }

        [Fact]
        public void ConvertBMPTo1bpp_reverse_swaps_black_and_white()
        {
            using (Bitmap src = TwoToneImage(PixelFormat.Format24bppRgb))
            using (Bitmap bw = CommonClass.ConvertBMPTo1bpp(src, 128, true))
            {
                Assert.False(IsWhite(bw.GetPixel(3, 1)));
                Assert.True(IsWhite(bw.GetPixel(15, 1)));
            }
        }

        [Fact]
        public void GetThreshValue_reads_32bpp_rgb_images_as_four_bytes_a_pixel()
        {
            using (Bitmap src = TwoToneImage(PixelFormat.Format32bppRgb))
            {
                // Format32bppRgb stores four bytes a pixel with the fourth unused; the threshold
                // must still fall between the two tones.
                Assert.InRange(CommonClass.GetThreshValue(src), 60, 199);
            }
        }

        [Fact]
        public void htmlToASCIIcontrolcharacters_replaces_each_entity_and_keeps_other_text()
        {
            string entity = LocalizedText.StringTable.GetString(119806);
            string control = LocalizedText.StringTable.GetString(119820);
            // Text without an entity comes back unchanged.
            Assert.Equal("A" + control + "B", CommonClass.htmlToASCIIcontrolcharacters("A" + entity + "B"));
            Assert.Equal("plain text", CommonClass.htmlToASCIIcontrolcharacters("plain text"));
        }

        // 22 characters of '1' sum to 1078 = 0x436.
        private const string Jhcode = "1111111111111111111111";

        /// <summary>
        /// The code is built from five parts: two characters, the three hex digits of the sum, two
        /// more characters, seven zeros, and a final two characters.
        /// </summary>
        [Fact]
        public void checkVerifyCode16_accepts_a_matching_code_and_returns_the_server_id()
        {
            // "0B" - 0x11 / 2 = 11 - 8 = 3.
            Assert.Equal(3, CommonClass.checkVerifyCode16("11" + "436" + "0B" + "0000000" + "11", Jhcode, false));
        }

        /// <summary>
        /// Each refused code changes one part of the accepted code. A different first pair gives
        /// -1, a different last pair -2, a wrong sum -3, "10" in place of "0B" -5, and a code cut
        /// to five characters -6.
        /// </summary>
        [Theory]
        [InlineData("22" + "436" + "0B" + "0000000" + "11", -1)]
        [InlineData("11" + "436" + "0B" + "0000000" + "22", -2)]
        [InlineData("11" + "437" + "0B" + "0000000" + "11", -3)]
        [InlineData("11" + "436" + "10" + "0000000" + "11", -5)]
        [InlineData("11436", -6)]
        public void checkVerifyCode16_refuses(string code, int expected)
        {
            Assert.Equal(expected, CommonClass.checkVerifyCode16(code, Jhcode, false));
        }
    }
}
