/*
 * Supplies every picture the program asks for, each as a newly built 16 by 16 bitmap with nothing
 * drawn on it. All properties and methods go through one private helper, so they share no state,
 * need no call order and never return the same object twice. Because nothing is cached, each read
 * allocates a fresh GDI+ bitmap that the caller owns and should dispose when done.
 */
using System.Drawing;

namespace LannoVel.Properties
{
    /// <summary>
    /// The program's pictures. The image files are not part of the sources, so each one is a blank
    /// placeholder bitmap of toolbar size, made each time one is asked for.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Builds the image that every member hands out. new Bitmap(width, height) uses 32 bits per
        /// pixel with alpha, and its pixels start at zero, so all 256 pixels are fully transparent.
        /// Changing the size here changes every image at once: 16 by 16 gives 256 pixels per call,
        /// while 32 by 32 would give 1024.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Each getter calls the helper again, so reading new2 twice gives two distinct bitmaps.
        /// Comparing them by reference yields false, and drawing on one leaves the other untouched.
        /// </summary>
        internal static Bitmap new2
        {
            get { return Blank(); }
        }

        internal static Bitmap save
        {
            get { return Blank(); }
        }

        internal static Bitmap saveAs
        {
            get { return Blank(); }
        }

        internal static Bitmap open
        {
            get { return Blank(); }
        }

        internal static Bitmap cut
        {
            get { return Blank(); }
        }

        internal static Bitmap copy
        {
            get { return Blank(); }
        }

        internal static Bitmap paste
        {
            get { return Blank(); }
        }

        internal static Bitmap undo
        {
            get { return Blank(); }
        }

        internal static Bitmap redo
        {
            get { return Blank(); }
        }

        internal static Bitmap option
        {
            get { return Blank(); }
        }

        internal static Bitmap preview
        {
            get { return Blank(); }
        }

        internal static Bitmap print
        {
            get { return Blank(); }
        }

        internal static Bitmap cursor
        {
            get { return Blank(); }
        }

        internal static Bitmap text
        {
            get { return Blank(); }
        }

        internal static Bitmap barcode
        {
            get { return Blank(); }
        }

        internal static Bitmap line
        {
            get { return Blank(); }
        }

        internal static Bitmap box
        {
            get { return Blank(); }
        }

        internal static Bitmap rectangle
        {
            get { return Blank(); }
        }

        internal static Bitmap shape
        {
            get { return Blank(); }
        }

        internal static Bitmap image
        {
            get { return Blank(); }
        }

        internal static Bitmap rfid
        {
            get { return Blank(); }
        }

        internal static Bitmap qrCode
        {
            get { return Blank(); }
        }

        internal static Bitmap database
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool1
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool2
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool3
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool4
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool5
        {
            get { return Blank(); }
        }

        internal static Bitmap dataTool6
        {
            get { return Blank(); }
        }

        internal static Bitmap arrange1
        {
            get { return Blank(); }
        }

        internal static Bitmap arrange2
        {
            get { return Blank(); }
        }

        internal static Bitmap arrange3
        {
            get { return Blank(); }
        }

        internal static Bitmap extra1
        {
            get { return Blank(); }
        }

        internal static Bitmap extra2
        {
            get { return Blank(); }
        }

        internal static Bitmap X
        {
            get { return Blank(); }
        }

        /// <summary>
        /// Black and White return the same transparent image as every other member. No colour is
        /// set on their pixels, so code that tests a pixel's colour sees transparent, not black or
        /// white.
        /// </summary>
        internal static Bitmap Black
        {
            get { return Blank(); }
        }

        internal static Bitmap White
        {
            get { return Blank(); }
        }

        internal static Bitmap bold
        {
            get { return Blank(); }
        }

        internal static Bitmap bold1
        {
            get { return Blank(); }
        }

        internal static Bitmap italic
        {
            get { return Blank(); }
        }

        internal static Bitmap italic1
        {
            get { return Blank(); }
        }

        internal static Bitmap object_rotate_right
        {
            get { return Blank(); }
        }

        internal static Bitmap page_rotate_left
        {
            get { return Blank(); }
        }

        internal static Bitmap page_rotate_right
        {
            get { return Blank(); }
        }

        internal static Bitmap WXPay
        {
            get { return Blank(); }
        }

        /// <summary>
        /// These methods behave exactly like the properties above. Each call takes no arguments,
        /// reads no state, and allocates and returns a fresh transparent 16 by 16 bitmap.
        /// </summary>
        internal static Bitmap ChooseCursorImage()
        {
            return Blank();
        }

        internal static Bitmap TextIcon()
        {
            return Blank();
        }

        internal static Bitmap BarcodeIcon()
        {
            return Blank();
        }

        internal static Bitmap QrCodeIcon()
        {
            return Blank();
        }

        internal static Bitmap BoxIcon()
        {
            return Blank();
        }

        internal static Bitmap ShapeIcon()
        {
            // Like every member, the returned image belongs to its caller and should be disposed.
            // Repeated calls without disposal keep GDI+ handles alive until the finalizer runs.
            return Blank();
        }
    }
}
