using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class mainForm : Form
	{
		/// <summary>
		/// Builds menus and toolbars; the window starts maximized at opacity 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRefreshLayout = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCloseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPdfPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDisableToolbar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuUngroup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDesign = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddText = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLabelSize = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLabelSizeZero = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLabelSizeOne = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLabelSizeMinusOne = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddBarcode = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddQrCode = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddLine = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddBox = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddRectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddShape = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAddRfidCode = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSetDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSelectRecord = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOption = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLanguageDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLanguageAlternate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLanguageThird = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShowRulers = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPrinterSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRfidCalibration = new System.Windows.Forms.ToolStripMenuItem();
			this.menuWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuCascade = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTileVertical = new System.Windows.Forms.ToolStripMenuItem();
			this.menuImage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.menuUpdateLog = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusLabelFileName = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusLabelInformation = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.btnNew = new System.Windows.Forms.ToolStripButton();
			this.btnSave = new System.Windows.Forms.ToolStripButton();
			this.btnSaveAs = new System.Windows.Forms.ToolStripButton();
			this.btnOpen = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCut = new System.Windows.Forms.ToolStripButton();
			this.btnCopy = new System.Windows.Forms.ToolStripButton();
			this.btnPaste = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.btnUndo = new System.Windows.Forms.ToolStripButton();
			this.btnRedo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.btnOption = new System.Windows.Forms.ToolStripButton();
			this.btnPreview = new System.Windows.Forms.ToolStripButton();
			this.btnPrint = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCursor = new System.Windows.Forms.ToolStripButton();
			this.btnText = new System.Windows.Forms.ToolStripButton();
			this.btnBarcode = new System.Windows.Forms.ToolStripButton();
			this.btnLine = new System.Windows.Forms.ToolStripButton();
			this.btnBox = new System.Windows.Forms.ToolStripButton();
			this.btnRectangle = new System.Windows.Forms.ToolStripButton();
			this.btnShape = new System.Windows.Forms.ToolStripButton();
			this.btnImage = new System.Windows.Forms.ToolStripButton();
			this.btnRfid = new System.Windows.Forms.ToolStripButton();
			this.btnQrCode = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.btnDatabase = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool1 = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool2 = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool3 = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool4 = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool5 = new System.Windows.Forms.ToolStripButton();
			this.btnDataTool6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.btnArrange1 = new System.Windows.Forms.ToolStripButton();
			this.btnArrange2 = new System.Windows.Forms.ToolStripButton();
			this.btnArrange3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.btnExtra1 = new System.Windows.Forms.ToolStripButton();
			this.btnExtra2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.sharedToolStrip = new System.Windows.Forms.ToolStrip();
			this.rcentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.cloudLoginMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cloudUserMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			resources.ApplyResources(this.menuStrip, "menuStrip");
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuEdit,
            this.menuLabelSize,
            this.menuDesign,
            this.menuDatabase,
            this.menuOption,
            this.menuWindows,
            this.menuImage,
            this.menuHelp});
			this.menuStrip.MdiWindowListItem = this.menuWindows;
			this.menuStrip.Name = "menuStrip";
			// 
			// MenuFile
			// 
			resources.ApplyResources(this.MenuFile, "MenuFile");
			this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuNew,
            this.menuRefreshLayout,
            this.MenuSave,
            this.MenuSaveAs,
            this.MenuClose,
            this.menuCloseAll,
            this.toolStripSeparator1,
            this.menuPrint,
            this.menuPreview,
            this.menuPdfPrint,
            this.toolStripSeparator2,
            this.menuDisableToolbar,
            this.toolStripSeparator3,
            this.rcentFilesToolStripMenuItem});
			this.MenuFile.Name = "MenuFile";
			this.MenuFile.DropDownOpening += new System.EventHandler(this.MenuFile_DropDownOpening);
			// 
			// MenuNew
			// 
			resources.ApplyResources(this.MenuNew, "MenuNew");
			this.MenuNew.Name = "MenuNew";
			this.MenuNew.Click += new System.EventHandler(this.NewLabelClick);
			// 
			// menuRefreshLayout
			// 
			resources.ApplyResources(this.menuRefreshLayout, "menuRefreshLayout");
			this.menuRefreshLayout.Name = "menuRefreshLayout";
			this.menuRefreshLayout.Click += new System.EventHandler(this.RefreshLabelLayout);
			// 
			// MenuSave
			// 
			resources.ApplyResources(this.MenuSave, "MenuSave");
			this.MenuSave.Name = "MenuSave";
			this.MenuSave.Click += new System.EventHandler(this.SaveClick);
			// 
			// MenuSaveAs
			// 
			resources.ApplyResources(this.MenuSaveAs, "MenuSaveAs");
			this.MenuSaveAs.Name = "MenuSaveAs";
			this.MenuSaveAs.Click += new System.EventHandler(this.SaveAsClick);
			// 
			// MenuClose
			// 
			resources.ApplyResources(this.MenuClose, "MenuClose");
			this.MenuClose.Name = "MenuClose";
			this.MenuClose.Click += new System.EventHandler(this.ExitMenuClick);
			// 
			// menuCloseAll
			// 
			resources.ApplyResources(this.menuCloseAll, "menuCloseAll");
			this.menuCloseAll.Name = "menuCloseAll";
			this.menuCloseAll.Click += new System.EventHandler(this.CloseAllChildren);
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// menuPrint
			// 
			resources.ApplyResources(this.menuPrint, "menuPrint");
			this.menuPrint.Name = "menuPrint";
			this.menuPrint.Click += new System.EventHandler(this.PrintActiveLabel);
			// 
			// menuPreview
			// 
			resources.ApplyResources(this.menuPreview, "menuPreview");
			this.menuPreview.Name = "menuPreview";
			this.menuPreview.Click += new System.EventHandler(this.PreviewActiveLabel);
			// 
			// menuPdfPrint
			// 
			resources.ApplyResources(this.menuPdfPrint, "menuPdfPrint");
			this.menuPdfPrint.Name = "menuPdfPrint";
			this.menuPdfPrint.Click += new System.EventHandler(this.OpenPdfPrintForm);
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// menuDisableToolbar
			// 
			resources.ApplyResources(this.menuDisableToolbar, "menuDisableToolbar");
			this.menuDisableToolbar.Name = "menuDisableToolbar";
			this.menuDisableToolbar.Click += new System.EventHandler(this.DisableToolbarSetting);
			// 
			// toolStripSeparator3
			// 
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// rcentFilesToolStripMenuItem
			// 
			resources.ApplyResources(this.rcentFilesToolStripMenuItem, "rcentFilesToolStripMenuItem");
			this.rcentFilesToolStripMenuItem.Name = "rcentFilesToolStripMenuItem";
			// 
			// MenuEdit
			// 
			resources.ApplyResources(this.MenuEdit, "MenuEdit");
			this.MenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuUndo,
            this.MenuRedo,
            this.toolStripSeparator4,
            this.MenuCut,
            this.MenuCopy,
            this.MenuPaste,
            this.toolStripSeparator5,
            this.MenuSelectAll,
            this.MenuDelete,
            this.toolStripSeparator6,
            this.MenuGroup,
            this.MenuUngroup});
			this.MenuEdit.Name = "MenuEdit";
			// 
			// MenuUndo
			// 
			resources.ApplyResources(this.MenuUndo, "MenuUndo");
			this.MenuUndo.Name = "MenuUndo";
			this.MenuUndo.Click += new System.EventHandler(this.UndoAction);
			// 
			// MenuRedo
			// 
			resources.ApplyResources(this.MenuRedo, "MenuRedo");
			this.MenuRedo.Name = "MenuRedo";
			this.MenuRedo.Click += new System.EventHandler(this.RedoAction);
			// 
			// toolStripSeparator4
			// 
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// MenuCut
			// 
			resources.ApplyResources(this.MenuCut, "MenuCut");
			this.MenuCut.Name = "MenuCut";
			this.MenuCut.Click += new System.EventHandler(this.CutAction);
			// 
			// MenuCopy
			// 
			resources.ApplyResources(this.MenuCopy, "MenuCopy");
			this.MenuCopy.Name = "MenuCopy";
			this.MenuCopy.Click += new System.EventHandler(this.CopyAction);
			// 
			// MenuPaste
			// 
			resources.ApplyResources(this.MenuPaste, "MenuPaste");
			this.MenuPaste.Name = "MenuPaste";
			this.MenuPaste.Click += new System.EventHandler(this.PasteAction);
			// 
			// toolStripSeparator5
			// 
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// MenuSelectAll
			// 
			resources.ApplyResources(this.MenuSelectAll, "MenuSelectAll");
			this.MenuSelectAll.Name = "MenuSelectAll";
			this.MenuSelectAll.Click += new System.EventHandler(this.SelectAllAction);
			// 
			// MenuDelete
			// 
			resources.ApplyResources(this.MenuDelete, "MenuDelete");
			this.MenuDelete.Name = "MenuDelete";
			this.MenuDelete.Click += new System.EventHandler(this.DeleteAction);
			// 
			// toolStripSeparator6
			// 
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// MenuGroup
			// 
			resources.ApplyResources(this.MenuGroup, "MenuGroup");
			this.MenuGroup.Name = "MenuGroup";
			this.MenuGroup.Click += new System.EventHandler(this.GroupAction);
			// 
			// MenuUngroup
			// 
			resources.ApplyResources(this.MenuUngroup, "MenuUngroup");
			this.MenuUngroup.Name = "MenuUngroup";
			this.MenuUngroup.Click += new System.EventHandler(this.UngroupAction);
			// 
			// menuLabelSize
			// 
			resources.ApplyResources(this.menuLabelSize, "menuLabelSize");
			this.menuLabelSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLabelSizeZero,
            this.menuLabelSizeOne,
            this.menuLabelSizeMinusOne});
			this.menuLabelSize.Name = "menuLabelSize";
			// 
			// menuLabelSizeZero
			// 
			resources.ApplyResources(this.menuLabelSizeZero, "menuLabelSizeZero");
			this.menuLabelSizeZero.Name = "menuLabelSizeZero";
			this.menuLabelSizeZero.Click += new System.EventHandler(this.ApplyLabelSizeZero);
			// 
			// menuLabelSizeOne
			// 
			resources.ApplyResources(this.menuLabelSizeOne, "menuLabelSizeOne");
			this.menuLabelSizeOne.Name = "menuLabelSizeOne";
			this.menuLabelSizeOne.Click += new System.EventHandler(this.ApplyLabelSizeOne);
			// 
			// menuLabelSizeMinusOne
			// 
			resources.ApplyResources(this.menuLabelSizeMinusOne, "menuLabelSizeMinusOne");
			this.menuLabelSizeMinusOne.Name = "menuLabelSizeMinusOne";
			this.menuLabelSizeMinusOne.Click += new System.EventHandler(this.ApplyLabelSizeMinusOne);
			// 
			// menuDesign
			// 
			resources.ApplyResources(this.menuDesign, "menuDesign");
			this.menuDesign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddText,
            this.menuAddBarcode,
            this.menuAddQrCode,
            this.menuAddLine,
            this.menuAddBox,
            this.menuAddRectangle,
            this.menuAddShape,
            this.menuAddPicture,
            this.menuAddRfidCode});
			this.menuDesign.Name = "menuDesign";
			// 
			// menuAddText
			// 
			resources.ApplyResources(this.menuAddText, "menuAddText");
			this.menuAddText.Name = "menuAddText";
			this.menuAddText.Click += new System.EventHandler(this.SetTextTool);
			// 
			// menuAddBarcode
			// 
			resources.ApplyResources(this.menuAddBarcode, "menuAddBarcode");
			this.menuAddBarcode.Name = "menuAddBarcode";
			this.menuAddBarcode.Click += new System.EventHandler(this.SetBarcodeTool);
			// 
			// menuAddQrCode
			// 
			resources.ApplyResources(this.menuAddQrCode, "menuAddQrCode");
			this.menuAddQrCode.Name = "menuAddQrCode";
			this.menuAddQrCode.Click += new System.EventHandler(this.SetQrCodeTool);
			// 
			// menuAddLine
			// 
			resources.ApplyResources(this.menuAddLine, "menuAddLine");
			this.menuAddLine.Name = "menuAddLine";
			this.menuAddLine.Click += new System.EventHandler(this.SetLineTool);
			// 
			// menuAddBox
			// 
			resources.ApplyResources(this.menuAddBox, "menuAddBox");
			this.menuAddBox.Name = "menuAddBox";
			this.menuAddBox.Click += new System.EventHandler(this.SetBoxTool);
			// 
			// menuAddRectangle
			// 
			resources.ApplyResources(this.menuAddRectangle, "menuAddRectangle");
			this.menuAddRectangle.Name = "menuAddRectangle";
			this.menuAddRectangle.Click += new System.EventHandler(this.SetRectangleTool);
			// 
			// menuAddShape
			// 
			resources.ApplyResources(this.menuAddShape, "menuAddShape");
			this.menuAddShape.Name = "menuAddShape";
			this.menuAddShape.Click += new System.EventHandler(this.SetShapeTool);
			// 
			// menuAddPicture
			// 
			resources.ApplyResources(this.menuAddPicture, "menuAddPicture");
			this.menuAddPicture.Name = "menuAddPicture";
			this.menuAddPicture.Click += new System.EventHandler(this.SetImageTool);
			// 
			// menuAddRfidCode
			// 
			resources.ApplyResources(this.menuAddRfidCode, "menuAddRfidCode");
			this.menuAddRfidCode.Name = "menuAddRfidCode";
			this.menuAddRfidCode.Click += new System.EventHandler(this.AddRfidAction);
			// 
			// menuDatabase
			// 
			resources.ApplyResources(this.menuDatabase, "menuDatabase");
			this.menuDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetDatabase,
            this.menuSelectRecord});
			this.menuDatabase.Name = "menuDatabase";
			// 
			// menuSetDatabase
			// 
			resources.ApplyResources(this.menuSetDatabase, "menuSetDatabase");
			this.menuSetDatabase.Name = "menuSetDatabase";
			this.menuSetDatabase.Click += new System.EventHandler(this.SetDatabaseClick);
			// 
			// menuSelectRecord
			// 
			resources.ApplyResources(this.menuSelectRecord, "menuSelectRecord");
			this.menuSelectRecord.Name = "menuSelectRecord";
			this.menuSelectRecord.Click += new System.EventHandler(this.SelectRecordAction);
			// 
			// menuOption
			// 
			resources.ApplyResources(this.menuOption, "menuOption");
			this.menuOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLanguage,
            this.menuShowRulers,
            this.menuFileSecurity,
            this.menuPrinterSettings,
            this.menuRfidCalibration,
            this.toolStripSeparator15,
            this.cloudLoginMenuItem,
            this.cloudUserMenuItem});
			this.menuOption.Name = "menuOption";
			// 
			// menuLanguage
			// 
			resources.ApplyResources(this.menuLanguage, "menuLanguage");
			this.menuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLanguageDefault,
            this.menuLanguageAlternate,
            this.menuLanguageThird});
			this.menuLanguage.Name = "menuLanguage";
			// 
			// menuLanguageDefault
			// 
			resources.ApplyResources(this.menuLanguageDefault, "menuLanguageDefault");
			this.menuLanguageDefault.Name = "menuLanguageDefault";
			this.menuLanguageDefault.Click += new System.EventHandler(this.SetLanguageAndRestoreLayout);
			// 
			// menuLanguageAlternate
			// 
			resources.ApplyResources(this.menuLanguageAlternate, "menuLanguageAlternate");
			this.menuLanguageAlternate.Name = "menuLanguageAlternate";
			this.menuLanguageAlternate.Click += new System.EventHandler(this.SetAlternateLanguageAndRestoreLayout);
			// 
			// menuLanguageThird
			// 
			resources.ApplyResources(this.menuLanguageThird, "menuLanguageThird");
			this.menuLanguageThird.Name = "menuLanguageThird";
			this.menuLanguageThird.Click += new System.EventHandler(this.SetThirdLanguageAndRestoreLayout);
			// 
			// menuShowRulers
			// 
			resources.ApplyResources(this.menuShowRulers, "menuShowRulers");
			this.menuShowRulers.Name = "menuShowRulers";
			this.menuShowRulers.Click += new System.EventHandler(this.SetRulersVisible);
			// 
			// menuFileSecurity
			// 
			resources.ApplyResources(this.menuFileSecurity, "menuFileSecurity");
			this.menuFileSecurity.Name = "menuFileSecurity";
			this.menuFileSecurity.Click += new System.EventHandler(this.ShowFileSecurity);
			// 
			// menuPrinterSettings
			// 
			resources.ApplyResources(this.menuPrinterSettings, "menuPrinterSettings");
			this.menuPrinterSettings.Name = "menuPrinterSettings";
			this.menuPrinterSettings.Click += new System.EventHandler(this.ShowPrinterSettings);
			// 
			// menuRfidCalibration
			// 
			resources.ApplyResources(this.menuRfidCalibration, "menuRfidCalibration");
			this.menuRfidCalibration.Name = "menuRfidCalibration";
			this.menuRfidCalibration.Click += new System.EventHandler(this.RunRfidCalibration);
			// 
			// toolStripSeparator15
			// 
			resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			// 
			// cloudLoginMenuItem
			// 
			resources.ApplyResources(this.cloudLoginMenuItem, "cloudLoginMenuItem");
			this.cloudLoginMenuItem.Name = "cloudLoginMenuItem";
			this.cloudLoginMenuItem.Click += new System.EventHandler(this.cloudLoginMenuItem_Click);
			// 
			// cloudUserMenuItem
			// 
			resources.ApplyResources(this.cloudUserMenuItem, "cloudUserMenuItem");
			this.cloudUserMenuItem.Name = "cloudUserMenuItem";
			this.cloudUserMenuItem.Click += new System.EventHandler(this.cloudUserMenuItem_Click);
			// 
			// menuWindows
			// 
			resources.ApplyResources(this.menuWindows, "menuWindows");
			this.menuWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuCascade,
            this.MenuTileHorizontal,
            this.menuTileVertical});
			this.menuWindows.Name = "menuWindows";
			// 
			// MenuCascade
			// 
			resources.ApplyResources(this.MenuCascade, "MenuCascade");
			this.MenuCascade.Name = "MenuCascade";
			this.MenuCascade.Click += new System.EventHandler(this.MenuCascade_Click);
			// 
			// MenuTileHorizontal
			// 
			resources.ApplyResources(this.MenuTileHorizontal, "MenuTileHorizontal");
			this.MenuTileHorizontal.Name = "MenuTileHorizontal";
			this.MenuTileHorizontal.Click += new System.EventHandler(this.MenuTileHorizontal_Click);
			// 
			// menuTileVertical
			// 
			resources.ApplyResources(this.menuTileVertical, "menuTileVertical");
			this.menuTileVertical.Name = "menuTileVertical";
			this.menuTileVertical.Click += new System.EventHandler(this.MenuTileVertical_Click);
			// 
			// menuImage
			// 
			resources.ApplyResources(this.menuImage, "menuImage");
			this.menuImage.Name = "menuImage";
			this.menuImage.Click += new System.EventHandler(this.menuImage_Click);
			// 
			// menuHelp
			// 
			resources.ApplyResources(this.menuHelp, "menuHelp");
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpDocument,
            this.menuAbout,
            this.menuUpdateLog});
			this.menuHelp.Name = "menuHelp";
			// 
			// menuHelpDocument
			// 
			resources.ApplyResources(this.menuHelpDocument, "menuHelpDocument");
			this.menuHelpDocument.Name = "menuHelpDocument";
			this.menuHelpDocument.Click += new System.EventHandler(this.OpenHelpDocument);
			// 
			// menuAbout
			// 
			resources.ApplyResources(this.menuAbout, "menuAbout");
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Click += new System.EventHandler(this.ShowAboutDialog);
			// 
			// menuUpdateLog
			// 
			resources.ApplyResources(this.menuUpdateLog, "menuUpdateLog");
			this.menuUpdateLog.Name = "menuUpdateLog";
			this.menuUpdateLog.Click += new System.EventHandler(this.menuUpdateLog_Click);
			// 
			// statusStrip
			// 
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelFileName,
            this.statusLabelInformation});
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.DoubleClick += new System.EventHandler(this.StatusStrip_DoubleClick);
			// 
			// statusLabelFileName
			// 
			resources.ApplyResources(this.statusLabelFileName, "statusLabelFileName");
			this.statusLabelFileName.Name = "statusLabelFileName";
			// 
			// statusLabelInformation
			// 
			resources.ApplyResources(this.statusLabelInformation, "statusLabelInformation");
			this.statusLabelInformation.Name = "statusLabelInformation";
			// 
			// toolStrip
			// 
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnSave,
            this.btnSaveAs,
            this.btnOpen,
            this.toolStripSeparator7,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.toolStripSeparator8,
            this.btnUndo,
            this.btnRedo,
            this.toolStripSeparator9,
            this.btnOption,
            this.btnPreview,
            this.btnPrint,
            this.toolStripSeparator10,
            this.btnCursor,
            this.btnText,
            this.btnBarcode,
            this.btnLine,
            this.btnBox,
            this.btnRectangle,
            this.btnShape,
            this.btnImage,
            this.btnRfid,
            this.btnQrCode,
            this.toolStripSeparator11,
            this.btnDatabase,
            this.btnDataTool1,
            this.btnDataTool2,
            this.btnDataTool3,
            this.btnDataTool4,
            this.btnDataTool5,
            this.btnDataTool6,
            this.toolStripSeparator12,
            this.btnArrange1,
            this.btnArrange2,
            this.btnArrange3,
            this.toolStripSeparator13,
            this.btnExtra1,
            this.btnExtra2,
            this.toolStripSeparator14});
			this.toolStrip.Name = "toolStrip";
			// 
			// btnNew
			// 
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnNew.Image = global::LannoVel.Properties.Resources.new2;
			this.btnNew.Name = "btnNew";
			this.btnNew.Click += new System.EventHandler(this.NewLabelClick);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSave.Image = global::LannoVel.Properties.Resources.save;
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.SaveClick);
			// 
			// btnSaveAs
			// 
			resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
			this.btnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSaveAs.Image = global::LannoVel.Properties.Resources.saveAs;
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Click += new System.EventHandler(this.SaveAsClick);
			// 
			// btnOpen
			// 
			resources.ApplyResources(this.btnOpen, "btnOpen");
			this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnOpen.Image = global::LannoVel.Properties.Resources.open;
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Click += new System.EventHandler(this.OpenClick);
			// 
			// toolStripSeparator7
			// 
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// btnCut
			// 
			resources.ApplyResources(this.btnCut, "btnCut");
			this.btnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCut.Image = global::LannoVel.Properties.Resources.cut;
			this.btnCut.Name = "btnCut";
			this.btnCut.Click += new System.EventHandler(this.CutAction);
			// 
			// btnCopy
			// 
			resources.ApplyResources(this.btnCopy, "btnCopy");
			this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCopy.Image = global::LannoVel.Properties.Resources.copy;
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler(this.CopyAction);
			// 
			// btnPaste
			// 
			resources.ApplyResources(this.btnPaste, "btnPaste");
			this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPaste.Image = global::LannoVel.Properties.Resources.paste;
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.Click += new System.EventHandler(this.PasteAction);
			// 
			// toolStripSeparator8
			// 
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// btnUndo
			// 
			resources.ApplyResources(this.btnUndo, "btnUndo");
			this.btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnUndo.Image = global::LannoVel.Properties.Resources.undo;
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Click += new System.EventHandler(this.UndoAction);
			// 
			// btnRedo
			// 
			resources.ApplyResources(this.btnRedo, "btnRedo");
			this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRedo.Image = global::LannoVel.Properties.Resources.redo;
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.Click += new System.EventHandler(this.RedoAction);
			// 
			// toolStripSeparator9
			// 
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			// 
			// btnOption
			// 
			resources.ApplyResources(this.btnOption, "btnOption");
			this.btnOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnOption.Image = global::LannoVel.Properties.Resources.option;
			this.btnOption.Name = "btnOption";
			this.btnOption.Click += new System.EventHandler(this.ToolbarOptionClick);
			// 
			// btnPreview
			// 
			resources.ApplyResources(this.btnPreview, "btnPreview");
			this.btnPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPreview.Image = global::LannoVel.Properties.Resources.preview;
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Click += new System.EventHandler(this.PreviewClick);
			// 
			// btnPrint
			// 
			resources.ApplyResources(this.btnPrint, "btnPrint");
			this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPrint.Image = global::LannoVel.Properties.Resources.print;
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Click += new System.EventHandler(this.PrintClick);
			// 
			// toolStripSeparator10
			// 
			resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			// 
			// btnCursor
			// 
			resources.ApplyResources(this.btnCursor, "btnCursor");
			this.btnCursor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCursor.Image = global::LannoVel.Properties.Resources.cursor;
			this.btnCursor.Name = "btnCursor";
			this.btnCursor.Click += new System.EventHandler(this.ChooseCursorClick);
			// 
			// btnText
			// 
			resources.ApplyResources(this.btnText, "btnText");
			this.btnText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnText.Image = global::LannoVel.Properties.Resources.text;
			this.btnText.Name = "btnText";
			this.btnText.Click += new System.EventHandler(this.SetTextTool);
			// 
			// btnBarcode
			// 
			resources.ApplyResources(this.btnBarcode, "btnBarcode");
			this.btnBarcode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnBarcode.Image = global::LannoVel.Properties.Resources.barcode;
			this.btnBarcode.Name = "btnBarcode";
			this.btnBarcode.Click += new System.EventHandler(this.SetBarcodeTool);
			// 
			// btnLine
			// 
			resources.ApplyResources(this.btnLine, "btnLine");
			this.btnLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnLine.Image = global::LannoVel.Properties.Resources.line;
			this.btnLine.Name = "btnLine";
			this.btnLine.Click += new System.EventHandler(this.SetLineTool);
			// 
			// btnBox
			// 
			resources.ApplyResources(this.btnBox, "btnBox");
			this.btnBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnBox.Image = global::LannoVel.Properties.Resources.box;
			this.btnBox.Name = "btnBox";
			this.btnBox.Click += new System.EventHandler(this.SetBoxTool);
			// 
			// btnRectangle
			// 
			resources.ApplyResources(this.btnRectangle, "btnRectangle");
			this.btnRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRectangle.Image = global::LannoVel.Properties.Resources.rectangle;
			this.btnRectangle.Name = "btnRectangle";
			this.btnRectangle.Click += new System.EventHandler(this.SetRectangleTool);
			// 
			// btnShape
			// 
			resources.ApplyResources(this.btnShape, "btnShape");
			this.btnShape.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnShape.Image = global::LannoVel.Properties.Resources.shape;
			this.btnShape.Name = "btnShape";
			this.btnShape.Click += new System.EventHandler(this.SetShapeTool);
			// 
			// btnImage
			// 
			resources.ApplyResources(this.btnImage, "btnImage");
			this.btnImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnImage.Image = global::LannoVel.Properties.Resources.image;
			this.btnImage.Name = "btnImage";
			this.btnImage.Click += new System.EventHandler(this.SetImageTool);
			// 
			// btnRfid
			// 
			resources.ApplyResources(this.btnRfid, "btnRfid");
			this.btnRfid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRfid.Image = global::LannoVel.Properties.Resources.rfid;
			this.btnRfid.Name = "btnRfid";
			this.btnRfid.Click += new System.EventHandler(this.AddRfidAction);
			// 
			// btnQrCode
			// 
			resources.ApplyResources(this.btnQrCode, "btnQrCode");
			this.btnQrCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnQrCode.Image = global::LannoVel.Properties.Resources.qrCode;
			this.btnQrCode.Name = "btnQrCode";
			this.btnQrCode.Click += new System.EventHandler(this.SetQrCodeTool);
			// 
			// toolStripSeparator11
			// 
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			// 
			// btnDatabase
			// 
			resources.ApplyResources(this.btnDatabase, "btnDatabase");
			this.btnDatabase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDatabase.Image = global::LannoVel.Properties.Resources.database;
			this.btnDatabase.Name = "btnDatabase";
			this.btnDatabase.Click += new System.EventHandler(this.SetDatabaseClick);
			// 
			// btnDataTool1
			// 
			resources.ApplyResources(this.btnDataTool1, "btnDataTool1");
			this.btnDataTool1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool1.Image = global::LannoVel.Properties.Resources.dataTool1;
			this.btnDataTool1.Name = "btnDataTool1";
			this.btnDataTool1.Click += new System.EventHandler(this.btnDataTool1_Click);
			// 
			// btnDataTool2
			// 
			resources.ApplyResources(this.btnDataTool2, "btnDataTool2");
			this.btnDataTool2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool2.Image = global::LannoVel.Properties.Resources.dataTool2;
			this.btnDataTool2.Name = "btnDataTool2";
			this.btnDataTool2.Click += new System.EventHandler(this.btnDataTool2_Click);
			// 
			// btnDataTool3
			// 
			resources.ApplyResources(this.btnDataTool3, "btnDataTool3");
			this.btnDataTool3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool3.Image = global::LannoVel.Properties.Resources.dataTool3;
			this.btnDataTool3.Name = "btnDataTool3";
			this.btnDataTool3.Click += new System.EventHandler(this.btnDataTool3_Click);
			// 
			// btnDataTool4
			// 
			resources.ApplyResources(this.btnDataTool4, "btnDataTool4");
			this.btnDataTool4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool4.Image = global::LannoVel.Properties.Resources.dataTool4;
			this.btnDataTool4.Name = "btnDataTool4";
			this.btnDataTool4.Click += new System.EventHandler(this.btnDataTool4_Click);
			// 
			// btnDataTool5
			// 
			resources.ApplyResources(this.btnDataTool5, "btnDataTool5");
			this.btnDataTool5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool5.Image = global::LannoVel.Properties.Resources.dataTool5;
			this.btnDataTool5.Name = "btnDataTool5";
			this.btnDataTool5.Click += new System.EventHandler(this.SelectRecordAction);
			// 
			// btnDataTool6
			// 
			resources.ApplyResources(this.btnDataTool6, "btnDataTool6");
			this.btnDataTool6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDataTool6.Image = global::LannoVel.Properties.Resources.dataTool6;
			this.btnDataTool6.Name = "btnDataTool6";
			this.btnDataTool6.Click += new System.EventHandler(this.SetDatabaseClick);
			// 
			// toolStripSeparator12
			// 
			resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			// 
			// btnArrange1
			// 
			resources.ApplyResources(this.btnArrange1, "btnArrange1");
			this.btnArrange1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnArrange1.Image = global::LannoVel.Properties.Resources.arrange1;
			this.btnArrange1.Name = "btnArrange1";
			this.btnArrange1.Click += new System.EventHandler(this.MenuCascade_Click);
			// 
			// btnArrange2
			// 
			resources.ApplyResources(this.btnArrange2, "btnArrange2");
			this.btnArrange2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnArrange2.Image = global::LannoVel.Properties.Resources.arrange2;
			this.btnArrange2.Name = "btnArrange2";
			this.btnArrange2.Click += new System.EventHandler(this.MenuTileHorizontal_Click);
			// 
			// btnArrange3
			// 
			resources.ApplyResources(this.btnArrange3, "btnArrange3");
			this.btnArrange3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnArrange3.Image = global::LannoVel.Properties.Resources.arrange3;
			this.btnArrange3.Name = "btnArrange3";
			this.btnArrange3.Click += new System.EventHandler(this.MenuTileVertical_Click);
			// 
			// toolStripSeparator13
			// 
			resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			// 
			// btnExtra1
			// 
			resources.ApplyResources(this.btnExtra1, "btnExtra1");
			this.btnExtra1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnExtra1.Image = global::LannoVel.Properties.Resources.extra1;
			this.btnExtra1.Name = "btnExtra1";
			this.btnExtra1.Click += new System.EventHandler(this.ApplyLabelSizeOne);
			// 
			// btnExtra2
			// 
			resources.ApplyResources(this.btnExtra2, "btnExtra2");
			this.btnExtra2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnExtra2.Image = global::LannoVel.Properties.Resources.extra2;
			this.btnExtra2.Name = "btnExtra2";
			this.btnExtra2.Click += new System.EventHandler(this.ApplyLabelSizeMinusOne);
			// 
			// toolStripSeparator14
			// 
			resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			// 
			// OpenFileDialog
			// 
			this.OpenFileDialog.FileName = "default.zpl";
			resources.ApplyResources(this.OpenFileDialog, "OpenFileDialog");
			this.OpenFileDialog.Multiselect = true;
			// 
			// sharedToolStrip
			// 
			resources.ApplyResources(this.sharedToolStrip, "toolStrip1");
			this.sharedToolStrip.Name = "toolStrip1";
			// 
			// mainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AllowDrop = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.sharedToolStrip);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip;
			this.Name = "mainForm";
			this.Opacity = 0D;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormClosed);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.MdiChildActivate += new System.EventHandler(this.MergeChildToolStrip);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleFileDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.HandleFileDragEnter);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
