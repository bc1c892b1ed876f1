/*
 * Declares nested helper types of the main form; none holds logic of its own.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class mainForm : Form
    {
        public interface IMergeToolStrip
        {
            ToolStrip MergeToolStrip { get; }
        }

        private struct NativeText
        {
            public IntPtr Handle;
            public int Length;

            /// <summary>
            /// When passed to native code, the string is marshalled as a pointer to a
            /// null-terminated ANSI string.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string Text;
        }

        private delegate void SetFormTitleDelegate();
    }
}
