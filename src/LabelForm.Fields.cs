/*
 * Holds the state of a label design window: the Designer's controls, the objects on the label and
 * the current selection, the page layout in millimetres, the file, data-source and print settings,
 * and the RFID and read-ID settings. The other parts of LabelForm read and write all of these as
 * plain fields. mainForm reaches a window in two ways: through the public properties, which pass
 * straight to these fields without checks, and through the events, which the window raises to
 * drive mainForm's toolbar buttons and status text. The constructor builds only the Designer
 * controls; the design panels are made later, when the form loads. A small progress window for
 * print jobs is also defined here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LannoVel
{
    // The window's callbacks into mainForm (mainForm.LabelFiles.cs hooks them on every new LabelForm).
    public delegate void ShowMousePositionHandler(PointF position);
    public delegate void ShowChildFormMessageHandler(string message);
    /// <summary>
    /// Each Set...toolStripButton handler takes one flag: whether that button on mainForm's toolbar
    /// should be enabled. ShowChildFormMessageHandler carries text for mainForm to show.
    /// </summary>
    public delegate void SetDatabasetoolStripButtonHandler(bool buttonok);
    public delegate void SetUndotoolStripButtonHandler(bool buttonok);
    public delegate void SetRedotoolStripButtonHandler(bool buttonok);
    public delegate void SetCutCopytoolStripButtonHandler(bool buttonok);
    public delegate void SetPastetoolStripButtonHandler(bool buttonok);
    public delegate void SetSavetoolStripButtonHandler(bool buttonok);

    /// <summary>
    /// The part of LabelForm that holds its state: the Designer's controls, the label layout,
    /// the design state, the print and RFID settings, the events mainForm hooks and the
    /// properties mainForm sets on a new window.
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        #region Designer controls
        /// <summary>
        /// The container the Designer puts its components in; Dispose releases it, and everything
        /// it holds, when the form is disposed with disposing set.
        /// </summary>
        private IContainer components = null;
        private VScrollBar verticalScrollBar;
        private HScrollBar hScrollBar1;
        private PrintDocument printDocument;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog;
        private ToolStrip toolStrip;
        private ToolStripComboBox fontComboBox;
        private ToolStripComboBox fontSizeBox;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton boldButton;
        private ToolStripButton italicButton;
        private ToolStripButton blackBackgroundButton;
        private ToolStripButton objectRotateRightButton;
        private ToolStripButton objectRotateLeftButton;
        private ToolStripButton rotatePageLeftButton;
        private ToolStripButton rotatePageRightButton;
        private ToolStripButton alignLeftButton;
        private ToolStripButton alignHCenterButton;
        private ToolStripButton alignRightButton;
        private ToolStripButton alignTopButton;
        private ToolStripButton alignVCenterButton;
        private ToolStripButton alignBottomButton;
        private ToolStripButton distributeHButton;
        private ToolStripButton distributeVButton;
        private ToolStripButton pageRotateLeftButton;
        private ToolStripButton pageRotateRightButton;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem CutButtonMenu;
        private ToolStripMenuItem CopyButtonMenu;
        private ToolStripMenuItem PasteButtonMenu;
        private ToolStripMenuItem DeleteButtonMenu;
        private ToolStripMenuItem SelectAllButtonMenu;
        private ToolStripSeparator toolStripMenuItem21;
        private ToolStripMenuItem BringToFrontButtonMenu;
        private ToolStripMenuItem BringForwardButtonMenu;
        private ToolStripMenuItem SendBackwardButtonMenu;
        private ToolStripMenuItem SendToBackButtonMenu;
        private ToolStripSeparator toolStripMenuItem31;
        private ToolStripMenuItem GroupButtonMenu;
        private ToolStripMenuItem DegroupButtonMenu;
        private ToolStripSeparator toolStripMenuItem33;
        private ToolStripMenuItem PropertyButtonMenu;
        private ToolStripSeparator toolStripMenuItem35;
        private ToolStripMenuItem LabelSetupButtonMenu;
        private ToolStripSeparator toolStripMenuItem37;
        private ToolStripMenuItem SaveImageToPrinterButtonMenu;
        private ToolStripMenuItem PrintButtonMenu;
        #endregion

        #region Design surface and editing state
        // designPanel2 hosts designPanel (both made in OnFormLoad).
        private LabelDesignPanel designPanel;
        private LabelDesignPanel designPanel2;
        /// <summary>
        /// Typographic format without the padding the default format adds, so measured text widths
        /// match the drawn glyphs.
        /// </summary>
        private StringFormat textFormat = new StringFormat(StringFormat.GenericTypographic);
        private bool fitToWindow;
        /// <summary>
        /// Starts at 1, meaning no zoom.
        /// </summary>
        private float zoomFactor = 1f;
        // Screen dots per inch (mainForm sets it through GraphicsDpi).
        private float UnitScale = 96f;
        // Label and selection frames on the panel, in pixels.
        private Rectangle labelBounds;
        private Rectangle selectionBounds;
        /// <summary>
        /// labelObjects is what getSaveFileData serializes as the label's content; selectedIndexes
        /// is saved alongside it only when it has entries.
        /// </summary>
        private List<LabelObject> labelObjects = new List<LabelObject>();
        private List<LabelObject> selectedObjects = new List<LabelObject>();
        private List<int> selectedIndexes = new List<int>();
        private List<Point> anchorPoints = new List<Point>();
        private Point cursorPoint;
        private Point dragOrigin;
        // The tool chosen in mainForm (LabelObjectModel); 0 = select.
        private int selectedIndex;
        private int maxObjectId;
        // The resize handle under the pointer (0 = none).
        private int hoverHandle;
        private int selectionWidth;
        private int selectionHeight;
        private bool isLocked;
        private bool isModified;
        private bool isLoaded;
        private bool isDragging;
        private bool saveRequested;
        private bool statusRefreshing;
        private bool SkipLabelCache;
        private string FixedData = "";
        private float lineSpacing = 20f;
        private int drawnObjectCount;
        // The drag start values of the object being resized (.3).
        private float startX, startY, endX, endY;
        private float barcodeHeight, barcodeScale, fontSize, charHorizontalZoom, textWidth;
        private float posX, posY, circularRadius, hScale, vScale;
        // Undo and redo: each entry is a copy of labelObjects.
        private Stack<List<LabelObject>> undoStack = new Stack<List<LabelObject>>();
        private Stack<List<LabelObject>> redoStack = new Stack<List<LabelObject>>();
        /// <summary>
        /// Static, so one lock object is shared by every LabelForm in the process; getSaveFileData
        /// holds it while it serializes labelObjects.
        /// </summary>
        public static readonly object syncLock = new object();
        #endregion

        #region Label layout (mm)
        /// <summary>
        /// Until mainForm or a loaded file sets them through the properties below, these describe
        /// one 60 × 40 mm label in a single column and row, with no gaps or offsets.
        /// </summary>
        private int labelShape;
        private float labelWidth = 60f;
        private float labelHeight = 40f;
        private float labelColumnGap;
        private float labelRowGap;
        private int labelColumnCount = 1;
        private int labelRowCount = 1;
        private float leftOffset;
        private float topOffset;
        private float horizontalOffset;
        private float pageLeftEdges;
        private float pageRightEdges;
        private float hpwidth;
        private int pageStartLocation;
        private int pageLabelOrder;
        #endregion

        #region File, data and print state
        /// <summary>
        /// Empty until a write succeeds: WriteLabelFile sets it only after the bytes are on disk,
        /// and SaveLabel treats the empty value as "ask for a path".
        /// </summary>
        public string savefilepathname = "";
        /// <summary>
        /// A value of 1 opens the label read-only without the password, 0 does not; SetFileSecurity
        /// keeps it in step with filePassword and filePasswordUsage.
        /// </summary>
        public int filepermissions;
        private int filePasswordUsage;
        private string filePassword = "";
        /// <summary>
        /// Starts as an empty PrinterInfo; ThisPrinterInfo can replace it, even with null, which
        /// getSaveFileData repairs before use.
        /// </summary>
        private PrinterInfo printerInfo = new PrinterInfo();
        /// <summary>
        /// When above zero, this value takes precedence over printerInfo.printerdpi in the saved
        /// parameters.
        /// </summary>
        private int currentPrinterDpi;
        private DataTable dataTable;
        /// <summary>
        /// Built during construction by CreateInputCacheTable, with two text columns named share
        /// and data.
        /// </summary>
        private DataTable InputCacheTable = CreateInputCacheTable();
        private CommonClass.Database_INFO databaseInfo;
        private CommonClass.Database_ODBC odbcInfo;
        /// <summary>
        /// The record position starts at 1 and is saved as currentDatabaseRecordIndex.
        /// </summary>
        private int currentRecordIndex = 1;
        private int DataColumnIndex;
        private bool recordsUsedTips;
        private bool copyCountFromDatabase;
        /// <summary>
        /// Print and copy counts both default to 1 and are saved as printnum and copynum.
        /// </summary>
        private int printCount = 1;
        private int copyCount = 1;
        private int currentprintnum;
        private int printOrder;
        private int currentCopyIndex;
        private bool cancelprint;
        private bool keepObjectsCache;
        private bool readtemplatefile;
        private bool PrintInverted;
        private bool MirrorImage;
        private bool UseCutter;
        private bool UsePeeler;
        private bool CutOnly;
        private bool PeelOnly;
        private bool isDirectPrint;
        private bool sendFirstPrinterFirst = true;
        private string SharedData = "";
        private string previousSharedData = "";
        private string LastLabelId = "";
        private List<byte[]> delayedPages = new List<byte[]>();
        private int delayedPageCount;
        private PrintDataForm printDataForm;
        private ExtinputListForm listDataForm;
        #endregion

        #region RFID and read-ID state
        private int rfidEncoderType;
        private int readIdType;
        private int rfidErrorTimes;
        private int readIdTimeout = 3000;
        private int hfModulePower;
        private int readIdSplit;
        private int readIdProcess;
        private bool readIdSaveToFile;
        private string readIdSaveFilePath = "";
        private string readIdSaveFileFormat = "";
        private int RFIDDatomicity;
        private int labelfiscs;
        private bool hasNonReadId;
        private bool rfidRawMode;
        private bool needsHfInit;
        private int writtenCount;
        private string hostIpAddress = "";
        private string hostName = "";
        private int listenPort = 9101;
        private int lastPortNumber;
        /// <summary>
        /// A fixed 1024-byte buffer, so a single read into it takes at most 1024 bytes.
        /// </summary>
        private byte[] receiveBuffer = new byte[1024];
        private List<byte> receivedBytes = new List<byte>();
        /// <summary>
        /// Created unsignaled, so a wait on it blocks until some code calls Set.
        /// </summary>
        private ManualResetEvent receiveDoneEvent = new ManualResetEvent(false);
        #endregion

        #region Events mainForm hooks
        /// <summary>
        /// ShowMousePosition starts as null and must be checked before it is raised. Every other
        /// event starts with an empty handler, so it can be raised even when mainForm has hooked
        /// nothing.
        /// </summary>
        public event ShowMousePositionHandler ShowMousePosition;
        public event ShowChildFormMessageHandler ShowChildFormMessage = delegate { };
        public event SetDatabasetoolStripButtonHandler SetDatabasetoolStripButton = delegate { };
        public event SetUndotoolStripButtonHandler SetUndotoolStripButton = delegate { };
        public event SetRedotoolStripButtonHandler SetRedotoolStripButton = delegate { };
        public event SetCutCopytoolStripButtonHandler SetCutCopytoolStripButton = delegate { };
        public event SetPastetoolStripButtonHandler SetPastetoolStripButton = delegate { };
        public event SetSavetoolStripButtonHandler SetSavetoolStripButton = delegate { };
        #endregion

        public LabelForm()
        {
            // Creates only the Designer's controls; the design panels are made later, when the
            // form loads.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from a finalizer; in that case the managed components
            // are left alone and only the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static DataTable CreateInputCacheTable()
        {
            // Runs once per window from the InputCacheTable field initializer, which runs before
            // the constructor body, so the table exists before InitializeComponent.
            DataTable table = new DataTable();
            table.Columns.Add("share");
            table.Columns.Add("data");
            return table;
        }

        #region Properties mainForm uses
        public ToolStrip MergeToolStrip
        {
            // Meets mainForm.IMergeToolStrip by handing out the window's own toolStrip, not a
            // copy.
            get { return this.toolStrip; }
        }

        public float GraphicsDpi
        {
            // Reads and writes UnitScale directly, with no range check; mainForm sets it on each
            // new window.
            get { return this.UnitScale; }
            set { this.UnitScale = value; }
        }

        /// <summary>The drawing tool chosen in mainForm (11/21 barcode, 31 text, 41/51 line, 61 rectangle, 71 image, 81 table).</summary>
        public int LabelObjectModel
        {
            // Gives the tool value straight to selectedIndex, where 0 means select.
            get { return this.selectedIndex; }
            set { this.selectedIndex = value; }
        }

        public PrinterInfo ThisPrinterInfo
        {
            // Hands out the live PrinterInfo object, so changes made by a caller affect what
            // getSaveFileData saves.
            get { return this.printerInfo; }
            set { this.printerInfo = value; }
        }

        /// <summary>
        /// Plain pass-through of the layout fields: no validation, and nothing is redrawn or marked
        /// modified when a value is set.
        /// </summary>
        public int LabelShape { get { return labelShape; } set { labelShape = value; } }
        public float LabelWidth { get { return labelWidth; } set { labelWidth = value; } }
        public float LabelHeight { get { return labelHeight; } set { labelHeight = value; } }
        public float LabelColumnGap { get { return labelColumnGap; } set { labelColumnGap = value; } }
        public float LabelRowGap { get { return labelRowGap; } set { labelRowGap = value; } }
        public int LabelColumnNum { get { return labelColumnCount; } set { labelColumnCount = value; } }
        public int LabelRowNum { get { return labelRowCount; } set { labelRowCount = value; } }
        public float LeftOffset { get { return leftOffset; } set { leftOffset = value; } }
        public float TopOffset { get { return topOffset; } set { topOffset = value; } }
        public float PageLeftEdges { get { return pageLeftEdges; } set { pageLeftEdges = value; } }
        public float PageRightEdges { get { return pageRightEdges; } set { pageRightEdges = value; } }
        public int PageStartLocation { get { return pageStartLocation; } set { pageStartLocation = value; } }
        public int PageLabelOrder { get { return pageLabelOrder; } set { pageLabelOrder = value; } }

        /// <summary>Shows the tool's picture as the pointer over the label.</summary>
        public void SetCursor(Bitmap cursorImage)
        {
            // Does nothing until the design panel exists or when no image is given; otherwise
            // every call builds a new Cursor from an icon handle taken from the bitmap.
            if (this.designPanel != null && cursorImage != null)
            {
                this.designPanel.Cursor = new Cursor(cursorImage.GetHicon());
            }
        }
        #endregion
    }

    /// <summary>The print progress window (shows "n / total" while a job runs).</summary>
    public class PrintDataForm : Form
    {
        private Label printNumLabel;

        public PrintDataForm()
        {
            // The label fills the whole 240 × 80 client area with its text centered, so a string
            // such as 3 / 10 sits in the middle.
            this.printNumLabel = new Label();
            this.printNumLabel.Dock = DockStyle.Fill;
            this.printNumLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(this.printNumLabel);
            this.ClientSize = new Size(240, 80);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        public void ShowPrintNum(string text)
        {
            this.printNumLabel.Text = text;
            // DoEvents lets the window paint the new text even while the calling print loop keeps
            // the UI thread busy.
            Application.DoEvents();
        }

        public void CloseForm()
        {
            // Closes the window; the caller decides when the job has ended.
            this.Close();
        }
    }
}
