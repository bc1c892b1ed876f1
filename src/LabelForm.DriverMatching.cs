/*
 * Declares helper state for LabelForm that matches a USB printer entry against a chosen driver.
 * Four context classes have the same shape: each pairs a driver list with a selected index, and
 * its predicate checks whether a USB entry carries the selected driver's printer name. Both fields
 * must be set before the predicate runs. PrintJobState groups per-job values with a reference back
 * to the form.
 */
namespace LannoVel
{
    using static LannoVel.mainForm;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class LabelForm : Form, IMergeToolStrip
    {
        /// <summary>
        /// The index must lie within printerdriverlist, or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private sealed class FirstDriverMatchContext
        {
            public List<CommonClass.PrinterDriverINFO> printerdriverlist;
            public int PrinterSelectedIndex;

            internal bool MatchesSelectedDriverA(CommonClass.PrinterUSBINFO v)
            {
                // String == is ordinal and case-sensitive, so "Label" does not match "label".
                return v.printername == this.printerdriverlist[this.PrinterSelectedIndex].printername;
            }
        }

        /// <summary>
        /// Matches exactly as FirstDriverMatchContext does.
        /// </summary>
        private sealed class SecondDriverMatchContext
        {
            public List<CommonClass.PrinterDriverINFO> printerdriverlist;
            public int PrinterSelectedIndex;

            internal bool MatchesSelectedDriverB(CommonClass.PrinterUSBINFO v)
            {
                return v.printername == this.printerdriverlist[this.PrinterSelectedIndex].printername;
            }
        }

        /// <summary>
        /// Matches exactly as FirstDriverMatchContext does.
        /// </summary>
        private sealed class PrinterChoice
        {
            public List<CommonClass.PrinterDriverINFO> printerdriverlist;
            public int PrinterSelectedIndex;

            internal bool MatchesSelectedDriverC(CommonClass.PrinterUSBINFO v)
            {
                return v.printername == this.printerdriverlist[this.PrinterSelectedIndex].printername;
            }
        }

        /// <summary>
        /// Matches exactly as FirstDriverMatchContext does.
        /// </summary>
        private sealed class FourthDriverMatchContext
        {
            public List<CommonClass.PrinterDriverINFO> printerdriverlist;
            public int PrinterSelectedIndex;

            internal bool MatchesSelectedDriverD(CommonClass.PrinterUSBINFO v)
            {
                return v.printername == this.printerdriverlist[this.PrinterSelectedIndex].printername;
            }
        }

        private sealed partial class PrintJobState
        {
            public int pagenum;
            public PrinterInfo oneprinterinfo;
            public PrinterInfo secondprinterinfo;
            public string msgtitle;
            public int printjobnum;
            /// <summary>
            /// Gives the job state access to the LabelForm instance that owns it.
            /// </summary>
            public LabelForm Owner;
        }
    }
}
