/*
 * Two nested classes each store a variable id and test whether a CommonClass.Variable has that id;
 * a third class holds an image, a ProcessTextOcrForm and a LabelForm.
 */
using System.Drawing;
using System.Windows.Forms;
using static LannoVel.mainForm;
namespace LannoVel
{
  public partial class LabelForm : Form, IMergeToolStrip
  {
    private sealed class VariableIdFilter
    {
      public int thisVariableID;

      /// <summary>
      /// Set thisVariableID before calling this, because the field starts at 0.
      /// </summary>
      internal bool IsTargetVariable(CommonClass.Variable v)
      {
        return v.id == thisVariableID;
      }
    }

    private sealed class VariableIdSearch
    {
      public int thisVariableID;

      internal bool IsMatchingVariable(CommonClass.Variable v)
      {
        return v.id == thisVariableID;
      }
    }

    private sealed partial class BarcodeScanner
    {
      public Image sourceimage;
      public ProcessTextOcrForm ptof;
      public LabelForm Owner;
    }
  }
}
