/*
 * Nested helpers for LabelForm: a double-buffered panel, a matcher that compares a variable's id
 * with a stored Id, and a holder that pairs an image with a form.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using static LannoVel.CommonClass;
using File = System.IO.File;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Timer = System.Windows.Forms.Timer;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        public class LabelDesignPanel : Panel
        {
            public LabelDesignPanel()
            {
                // Painting goes to an off-screen buffer first, so repaints of this panel do not
                // flicker.
                this.DoubleBuffered = true;
            }
        }

        private sealed class VariableIdMatcher
        {
            public int Id;

            /// <summary>
            /// True only when the variable's id equals Id, which stays 0 until it is set.
            /// </summary>
            internal bool Matches(Variable variable)
            {
                return variable.id == Id;
            }
        }

        private sealed partial class ImageContext
        {
            public Image Image;
            public LabelForm Form;
        }
    }
}
