using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class mainForm : Form
	{
		#region 控件
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem MenuFile;
		private System.Windows.Forms.ToolStripMenuItem MenuNew;
		private System.Windows.Forms.ToolStripMenuItem menuRefreshLayout;
		private System.Windows.Forms.ToolStripMenuItem MenuSave;
		private System.Windows.Forms.ToolStripMenuItem MenuSaveAs;
		private System.Windows.Forms.ToolStripMenuItem MenuClose;
		private System.Windows.Forms.ToolStripMenuItem menuCloseAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuPrint;
		private System.Windows.Forms.ToolStripMenuItem menuPreview;
		private System.Windows.Forms.ToolStripMenuItem menuPdfPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuDisableToolbar;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem MenuEdit;
		private System.Windows.Forms.ToolStripMenuItem MenuUndo;
		private System.Windows.Forms.ToolStripMenuItem MenuRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem MenuCut;
		private System.Windows.Forms.ToolStripMenuItem MenuCopy;
		private System.Windows.Forms.ToolStripMenuItem MenuPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem MenuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem MenuDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem MenuGroup;
		private System.Windows.Forms.ToolStripMenuItem MenuUngroup;
		private System.Windows.Forms.ToolStripMenuItem menuDesign;
		private System.Windows.Forms.ToolStripMenuItem menuAddText;
		private System.Windows.Forms.ToolStripMenuItem menuAddPicture;
		private System.Windows.Forms.ToolStripMenuItem menuLabelSize;
		private System.Windows.Forms.ToolStripMenuItem menuLabelSizeZero;
		private System.Windows.Forms.ToolStripMenuItem menuLabelSizeOne;
		private System.Windows.Forms.ToolStripMenuItem menuLabelSizeMinusOne;
		private System.Windows.Forms.ToolStripMenuItem menuAddBarcode;
		private System.Windows.Forms.ToolStripMenuItem menuAddQrCode;
		private System.Windows.Forms.ToolStripMenuItem menuAddLine;
		private System.Windows.Forms.ToolStripMenuItem menuAddBox;
		private System.Windows.Forms.ToolStripMenuItem menuAddRectangle;
		private System.Windows.Forms.ToolStripMenuItem menuAddShape;
		private System.Windows.Forms.ToolStripMenuItem menuAddRfidCode;
		private System.Windows.Forms.ToolStripMenuItem menuDatabase;
		private System.Windows.Forms.ToolStripMenuItem menuSetDatabase;
		private System.Windows.Forms.ToolStripMenuItem menuSelectRecord;
		private System.Windows.Forms.ToolStripMenuItem menuOption;
		private System.Windows.Forms.ToolStripMenuItem menuLanguage;
		private System.Windows.Forms.ToolStripMenuItem menuLanguageDefault;
		private System.Windows.Forms.ToolStripMenuItem menuLanguageAlternate;
		private System.Windows.Forms.ToolStripMenuItem menuLanguageThird;
		private System.Windows.Forms.ToolStripMenuItem menuShowRulers;
		private System.Windows.Forms.ToolStripMenuItem menuFileSecurity;
		private System.Windows.Forms.ToolStripMenuItem menuPrinterSettings;
		private System.Windows.Forms.ToolStripMenuItem menuRfidCalibration;
		private System.Windows.Forms.ToolStripMenuItem menuWindows;
		private System.Windows.Forms.ToolStripMenuItem MenuCascade;
		private System.Windows.Forms.ToolStripMenuItem MenuTileHorizontal;
		private System.Windows.Forms.ToolStripMenuItem menuTileVertical;
		private System.Windows.Forms.ToolStripMenuItem menuImage;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuHelpDocument;
		private System.Windows.Forms.ToolStripMenuItem menuAbout;
		private System.Windows.Forms.ToolStripMenuItem menuUpdateLog;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusLabelFileName;
		private System.Windows.Forms.ToolStripStatusLabel statusLabelInformation;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton btnNew;
		private System.Windows.Forms.ToolStripButton btnSave;
		private System.Windows.Forms.ToolStripButton btnSaveAs;
		private System.Windows.Forms.ToolStripButton btnOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripButton btnCut;
		private System.Windows.Forms.ToolStripButton btnCopy;
		private System.Windows.Forms.ToolStripButton btnPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton btnUndo;
		private System.Windows.Forms.ToolStripButton btnRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripButton btnOption;
		private System.Windows.Forms.ToolStripButton btnPreview;
		private System.Windows.Forms.ToolStripButton btnPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripButton btnCursor;
		private System.Windows.Forms.ToolStripButton btnText;
		private System.Windows.Forms.ToolStripButton btnBarcode;
		private System.Windows.Forms.ToolStripButton btnLine;
		private System.Windows.Forms.ToolStripButton btnBox;
		private System.Windows.Forms.ToolStripButton btnRectangle;
		private System.Windows.Forms.ToolStripButton btnShape;
		private System.Windows.Forms.ToolStripButton btnImage;
		private System.Windows.Forms.ToolStripButton btnRfid;
		private System.Windows.Forms.ToolStripButton btnQrCode;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripButton btnDatabase;
		private System.Windows.Forms.ToolStripButton btnDataTool1;
		private System.Windows.Forms.ToolStripButton btnDataTool2;
		private System.Windows.Forms.ToolStripButton btnDataTool3;
		private System.Windows.Forms.ToolStripButton btnDataTool4;
		private System.Windows.Forms.ToolStripButton btnDataTool5;
		private System.Windows.Forms.ToolStripButton btnDataTool6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripButton btnArrange1;
		private System.Windows.Forms.ToolStripButton btnArrange2;
		private System.Windows.Forms.ToolStripButton btnArrange3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripButton btnExtra1;
		private System.Windows.Forms.ToolStripButton btnExtra2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.OpenFileDialog OpenFileDialog;
		private System.Windows.Forms.ToolStrip sharedToolStrip;
		// Created by hand in InitializeComponent: the recent-files submenu of the File menu and the
		// cloud items of the setup (Option) menu.
		private System.Windows.Forms.ToolStripMenuItem rcentFilesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem cloudLoginMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cloudUserMenuItem;
		#endregion

		#region 状态
		// The command line as Main received it; null when there were no arguments.
		private string[] startupArgs;

		private List<CommonClass.PrinterUSBINFO> printerList = new List<CommonClass.PrinterUSBINFO>();

		// The start-up popup shown by ShowPopupForm and menuImage_Click.
		private Image popupImage;
		private string popupUrl = "";

		private string osName = "";
		private string cultureName = "";

		// The setup menu's items as they stand after setShowProLabels(false).
		private List<ToolStripItem> setItems = new List<ToolStripItem>();

		// Number of the last new label ("NewLabel-%n").
		private int formCountID = 0;

		// Title of the active label before a save, so the recent-files entry can follow a rename.
		private string childFormActiveText = "";

		// Screen DPI handed to every new label.
		private float dpi = 96f;

		// Label and printer defaults: loaded from Settings at start, given to every new label,
		// replaced by each confirmed label setup and saved to Settings at exit.
		private int savedPrintSpeed;
		private int savedPrintDarkness;
		private int savedLabelshape;
		private float savedLabelWidth;
		private float savedLabelHeight;
		private bool savedLabelHaveGap;
		private float savedLabelColumnGap;
		private float savedLabelRowGap;
		private int savedLabelColumnNum;
		private int savedLabelRowNum;
		private float savedLeftOffset;
		private float savedTopOffset;
		private float savedPageLeftEdges;
		private float savedPageRightEdges;
		private int savedPageStartLocation;
		private int savedPageLabelOrder;
		#endregion

		public mainForm(string[] args)
		{
			// An empty command line counts as none, so the start opens the label setup.
			if (args != null && args.Length > 0)
			{
				startupArgs = args;
			}
			InitializeComponent();
			UpdateRulers(false);
		}

		#region 方法
		/// <summary>
		/// Switches the UI culture (when lang names one) and re-applies the form's resources under
		/// it: the form's own texts and every named menu, toolbar and status item.
		/// </summary>
		public static void SetLang(string lang, Form form, Type formType)
		{
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
			}
			catch (ArgumentException)
			{
				// A language that is no culture name keeps the current UI culture.
			}
			if (form == null)
			{
				return;
			}
			ComponentResourceManager resources = new ComponentResourceManager(formType);
			resources.ApplyResources(form, "$this", Thread.CurrentThread.CurrentUICulture);
			ApplyLangToControls(form.Controls, resources);
		}

		private static void ApplyLangToControls(Control.ControlCollection controls, ComponentResourceManager resources)
		{
			foreach (Control control in controls)
			{
				if (control is MdiClient)
				{
					continue;
				}
				if (!string.IsNullOrEmpty(control.Name))
				{
					resources.ApplyResources(control, control.Name, Thread.CurrentThread.CurrentUICulture);
				}
				ToolStrip toolStrip = control as ToolStrip;
				if (toolStrip != null)
				{
					ApplyLangToItems(toolStrip.Items, resources);
				}
				ApplyLangToControls(control.Controls, resources);
			}
		}

		private static void ApplyLangToItems(ToolStripItemCollection items, ComponentResourceManager resources)
		{
			foreach (ToolStripItem item in items)
			{
				if (!string.IsNullOrEmpty(item.Name))
				{
					resources.ApplyResources(item, item.Name, Thread.CurrentThread.CurrentUICulture);
				}
				ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
				if (dropDownItem != null)
				{
					ApplyLangToItems(dropDownItem.DropDownItems, resources);
				}
			}
		}

		/// <summary>
		/// Watches the system event that queryText selects (printers plugged in or out) and then
		/// reads the USB printers again. Where the system offers no such events, this is logged.
		/// </summary>
		private void AddChangeEvents(string queryText)
		{
			try
			{
				ManagementEventWatcher watcher = new ManagementEventWatcher(new WqlEventQuery(queryText));
				watcher.EventArrived += delegate (object sender, EventArrivedEventArgs e)
				{
					printerList = CommonClass.GetUSBPrinters();
				};
				watcher.Start();
			}
			catch (Exception e)
			{
				CommonClass.saveToDebugFile("AddChangeEvents " + queryText + ": " + e.Message);
			}
		}

		/// <summary>
		/// Shows or hides the promotion on the menu bar (the picture item that opens the popup).
		/// </summary>
		private void setShowProLabels(bool show)
		{
			menuImage.Visible = show;
		}

		/// <summary>
		/// A lone file on the command line is opened for editing in a new label window.
		/// </summary>
		private void setlabel_size_edit(string filename)
		{
			OpenLabelFile(filename);
		}

		/// <summary>
		/// true (the Show rulers item) turns the rulers off or on; the check mark follows them and
		/// every label window is laid out again with or without them.
		/// </summary>
		private void UpdateRulers(bool toggle)
		{
			LabelForm.ShowRulers ^= toggle;
			menuShowRulers.Checked = LabelForm.ShowRulers;
			foreach (Form child in MdiChildren)
			{
				(child as LabelForm)?.OnZoomChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// false flips the "disable toolbar" check item; the toolbar shows while it is unchecked.
		/// </summary>
		private void SetToolbarSetting(bool showToolbar)
		{
			if (showToolbar)
			{
				menuDisableToolbar.Checked = false;
			}
			else
			{
				menuDisableToolbar.Checked = !menuDisableToolbar.Checked;
			}
			toolStrip.Visible = !menuDisableToolbar.Checked;
		}

		/// <summary>
		/// The toolbar's option button, beside preview and print: the active label's printer
		/// settings.
		/// </summary>
		private void ShowOptions(bool fromMenu)
		{
			ShowPrinterSettings(this, EventArgs.Empty);
		}

		/// <summary>
		/// Start-up counters and the popup (popupImage, popupUrl) come from the maker's server,
		/// whose address the code does not hold; nothing is fetched, so no popup is offered.
		/// </summary>
		private void getSystemCounter()
		{
			CommonClass.saveToDebugFile("getSystemCounter: online " + CommonClass.computerOnline.ToString());
		}
		#endregion

		#region 菜单和工具栏
		// File menu: the recent-files submenu lists up to eight files of the history, newest first.
		private void MenuFile_DropDownOpening(object sender, EventArgs e)
		{
			rcentFilesToolStripMenuItem.DropDownItems.Clear();
			for (int i = 0; i < CommonClass.labelfileshistorylist.Count && i < 8; i++)
			{
				string path = CommonClass.labelfileshistorylist[i];
				ToolStripMenuItem item = new ToolStripMenuItem((i + 1).ToString() + " " + path);
				item.Tag = path;
				item.Click += new EventHandler(RecentFileMenuClick);
				rcentFilesToolStripMenuItem.DropDownItems.Add(item);
			}
			rcentFilesToolStripMenuItem.Enabled = rcentFilesToolStripMenuItem.DropDownItems.Count > 0;
		}

		private void MenuCascade_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);
		}

		private void MenuTileHorizontal_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void MenuTileVertical_Click(object sender, EventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		// The picture item of the menu bar opens the popup again.
		private void menuImage_Click(object sender, EventArgs e)
		{
			if (popupImage != null && !string.IsNullOrEmpty(popupUrl))
			{
				ShowPopupForm();
			}
		}

		// Help > update log: the log file beside the program.
		private void menuUpdateLog_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(CommonClass.currentDirectory + "updatelog.txt");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, LocalizedText.StringTable.GetString(194010), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		// A double click on the status bar shows the whole status message.
		private void StatusStrip_DoubleClick(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(statusLabelInformation.Text))
			{
				MessageBox.Show(statusLabelInformation.Text);
			}
		}

		// Database toolbar: first, previous, next and last record, choose a record, database.
		private void btnDataTool1_Click(object sender, EventArgs e)
		{
			LabelForm labelForm = ActiveMdiChild as LabelForm;
			if (labelForm != null)
			{
				labelForm.GotoRecord(1);
			}
		}

		private void btnDataTool2_Click(object sender, EventArgs e)
		{
			LabelForm labelForm = ActiveMdiChild as LabelForm;
			if (labelForm != null)
			{
				labelForm.MoveRecord(-1);
			}
		}

		private void btnDataTool3_Click(object sender, EventArgs e)
		{
			LabelForm labelForm = ActiveMdiChild as LabelForm;
			if (labelForm != null)
			{
				labelForm.MoveRecord(1);
			}
		}

		// GotoRecord keeps the index within the records, so the largest index is the last record.
		private void btnDataTool4_Click(object sender, EventArgs e)
		{
			LabelForm labelForm = ActiveMdiChild as LabelForm;
			if (labelForm != null)
			{
				labelForm.GotoRecord(int.MaxValue);
			}
		}
		#endregion
	}
}
