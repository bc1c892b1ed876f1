using System.Resources;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class RFIDCalibrationForm : Form
	{
		/// <summary>
		/// The form's own resources: besides the layout they hold the "msgNNN" texts of the
		/// debug log and of the message captions.
		/// </summary>
		private ResourceManager myres = new ResourceManager(typeof(RFIDCalibrationForm));

		/// <summary>
		/// Code page of the text sent by PrintTextLabel; 0 is the system's default code page.
		/// </summary>
		private int codepageint = 0;

		/// <summary>
		/// The last calibration reply (ReadRfidAndPrint) that SaveTextToFile writes out.
		/// </summary>
		private string xmlcalibrationresult = "";
	}
}
