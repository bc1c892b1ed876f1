/*
 * Holds a label list, a record index and the owning form, so a batch print can be started later
 * through PrintLabels.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        private sealed class LabelPrintState
        {
            public List<LabelObject> thisLabelObjectList;
            public int curDatabaseRecordIndex;
            /// <summary>
            /// Must be set before PrintLabels is called, since that call goes through it.
            /// </summary>
            public LabelForm Owner;

            internal void PrintLabels()
            {
                Owner.PrintLabelBatch(thisLabelObjectList, curDatabaseRecordIndex);
            }
        }
    }
}
