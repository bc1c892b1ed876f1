/*
 * Two predicates check whether a variable's share name matches the current text of the share-name
 * combo box.
 */
using System.Data.OleDb;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class BarcodePropertyForm : Form
    {
        private bool HasShareName(CommonClass.Variable variable)
        {
            // String equality is case-sensitive, and the combo box text is read on each call.
            return variable.sharename == ShareNameComboBox.Text;
        }
        private bool HasSameShareName(CommonClass.Variable variable)
        {
            // Gives the same result as HasShareName for any variable.
            return variable.sharename == ShareNameComboBox.Text;
        }
    }
}
