/*
 * Collects a new label's layout in a modal dialog. Each public property reads or writes one input
 * control directly, so values set before ShowDialog show in the boxes and the caller reads the
 * edited values after it closes. Number setters clamp into each box's range, and combo setters
 * turn a bad index into 0. Setting ThisPrinterInfo may fill a printer-less info from the installed
 * drivers and shows the printer's name and dpi.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// Label setup for a new label: size, shape, gaps, columns and rows, offsets, page edges and
	/// order. OK closes with Yes; the open-file button (when shown) closes with Retry so the caller
	/// opens a file instead.
	/// </summary>
	public class LabelSetupForm : Form
	{
		private TableLayoutPanel layoutPanel;
		private ComboBox shapeComboBox;
		private NumericUpDown widthBox;
		private NumericUpDown heightBox;
		private NumericUpDown columnNumBox;
		private NumericUpDown rowNumBox;
		private NumericUpDown columnGapBox;
		private NumericUpDown rowGapBox;
		private NumericUpDown leftOffsetBox;
		private NumericUpDown topOffsetBox;
		private NumericUpDown pageLeftEdgesBox;
		private NumericUpDown pageRightEdgesBox;
		private ComboBox pageStartLocationComboBox;
		private ComboBox pageLabelOrderComboBox;
		private Label printerLabel;
		private FlowLayoutPanel buttonPanel;
		private Button okButton;
		private Button cancelButton;
		private Button openFileButton;

		private PrinterInfo printerInfo;

		public LabelSetupForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The table fills left to right in two columns, so each AddRow puts its caption in column
		/// 0 and its input in column 1. The order of the calls is the order on screen, and the
		/// printer label spans both columns in the last row.
		/// </summary>
		private void InitializeComponent()
		{
			this.layoutPanel = new TableLayoutPanel();
			this.shapeComboBox = NewCombo(new object[] { "Rounded rectangle", "Rectangle", "Ellipse" });
			this.widthBox = NewNumber(1, 2000, 2);
			this.heightBox = NewNumber(1, 2000, 2);
			this.columnNumBox = NewNumber(1, 100, 0);
			this.rowNumBox = NewNumber(1, 100, 0);
			this.columnGapBox = NewNumber(0, 1000, 2);
			this.rowGapBox = NewNumber(0, 1000, 2);
			this.leftOffsetBox = NewNumber(-1000, 1000, 2);
			this.topOffsetBox = NewNumber(-1000, 1000, 2);
			this.pageLeftEdgesBox = NewNumber(0, 1000, 2);
			this.pageRightEdgesBox = NewNumber(0, 1000, 2);
			this.pageStartLocationComboBox = NewCombo(new object[] { "Top left", "Top right", "Bottom left", "Bottom right" });
			this.pageLabelOrderComboBox = NewCombo(new object[] { "Rows first", "Columns first" });
			this.printerLabel = new Label();
			this.buttonPanel = new FlowLayoutPanel();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.openFileButton = new Button();

			this.layoutPanel.ColumnCount = 2;
			this.layoutPanel.Dock = DockStyle.Fill;
			this.layoutPanel.Padding = new Padding(8);
			this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
			this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			AddRow("Label shape", this.shapeComboBox);
			AddRow("Label width (mm)", this.widthBox);
			AddRow("Label height (mm)", this.heightBox);
			AddRow("Columns", this.columnNumBox);
			AddRow("Rows", this.rowNumBox);
			AddRow("Column gap (mm)", this.columnGapBox);
			AddRow("Row gap (mm)", this.rowGapBox);
			AddRow("Left offset (mm)", this.leftOffsetBox);
			AddRow("Top offset (mm)", this.topOffsetBox);
			AddRow("Page left edge (mm)", this.pageLeftEdgesBox);
			AddRow("Page right edge (mm)", this.pageRightEdgesBox);
			AddRow("Page start", this.pageStartLocationComboBox);
			AddRow("Label order", this.pageLabelOrderComboBox);
			this.printerLabel.AutoSize = true;
			this.layoutPanel.Controls.Add(this.printerLabel);
			this.layoutPanel.SetColumnSpan(this.printerLabel, 2);

			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.okButton.DialogResult = DialogResult.Yes;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.openFileButton.Name = "openFileButton";
			this.openFileButton.Text = "Open...";
			this.openFileButton.DialogResult = DialogResult.Retry;
			this.openFileButton.Visible = false;
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			this.buttonPanel.Height = 40;
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.openFileButton);

			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(380, 470);
			this.Controls.Add(this.layoutPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LabelSetupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Label setup";
		}

		/// <summary>
		/// With decimals 0 the column and row counts hold whole numbers, which matches their int
		/// getters and setters.
		/// </summary>
		private static NumericUpDown NewNumber(int minimum, int maximum, int decimals)
		{
			NumericUpDown box = new NumericUpDown();
			box.Minimum = minimum;
			box.Maximum = maximum;
			box.DecimalPlaces = decimals;
			box.Width = 120;
			return box;
		}

		/// <summary>
		/// DropDownList allows only the listed items, and selecting index 0 here gives every combo
		/// a valid starting choice.
		/// </summary>
		private static ComboBox NewCombo(object[] items)
		{
			ComboBox box = new ComboBox();
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.AddRange(items);
			box.SelectedIndex = 0;
			box.Width = 160;
			return box;
		}

		private void AddRow(string text, Control input)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			this.layoutPanel.Controls.Add(label);
			this.layoutPanel.Controls.Add(input);
		}

		// Values outside a box's range are brought to its nearest end.
		private static void SetNumber(NumericUpDown box, decimal value)
		{
			// Assigning an out-of-range Value to a NumericUpDown throws, so the value is clamped
			// first. For example, LabelWidth = 2500 stores 2000, and LeftOffset = -1200 stores
			// -1000.
			box.Value = Math.Min(box.Maximum, Math.Max(box.Minimum, value));
		}

		private static void SetIndex(ComboBox box, int index)
		{
			// An index of -1, or one past the last item, selects the first item. For example,
			// PageStartLocation = 7 gives "Top left".
			box.SelectedIndex = (index >= 0 && index < box.Items.Count) ? index : 0;
		}

		/// <summary>
		/// The button starts hidden. While it stays hidden, the dialog ends with Yes from OK or
		/// Cancel from Cancel.
		/// </summary>
		public bool ShowOpenfileButton
		{
			get { return this.openFileButton.Visible; }
			set { this.openFileButton.Visible = value; }
		}

		public PrinterInfo ThisPrinterInfo
		{
			get { return this.printerInfo; }
			set
			{
				this.printerInfo = value;
				// A new label has no printer yet: it takes the one MatchNewPrinterIndex picks.
				List<CommonClass.PrinterDriverINFO> drivers = (value != null && string.IsNullOrEmpty(value.printername)) ? CommonClass.GetPrinterDrivers(1) : new List<CommonClass.PrinterDriverINFO>();
				// The list is empty when value is null or already names a printer, so only a
				// printer-less info is filled. The chosen driver's name, dpi, port and status are
				// written into the caller's own PrinterInfo object.
				if (drivers.Count > 0)
				{
					CommonClass.PrinterDriverINFO driver = drivers[CommonClass.MatchNewPrinterIndex(drivers)];
					value.printername = driver.printername;
					value.printerdpi = driver.printerdpi;
					value.printerport = driver.printerport;
					value.printerstatus = driver.printerstatus;
				}
				// For example, a printer "P1" at 300 dpi shows "P1, 300 dpi". With no printer the
				// text is empty.
				this.printerLabel.Text = (value == null || string.IsNullOrEmpty(value.printername)) ? "" : value.printername + ", " + value.printerdpi.ToString() + " dpi";
			}
		}

		/// <summary>
		/// The index follows the combo list: 0 rounded rectangle, 1 rectangle, 2 ellipse.
		/// </summary>
		public int LabelShape
		{
			get { return this.shapeComboBox.SelectedIndex; }
			set { SetIndex(this.shapeComboBox, value); }
		}

		public float LabelWidth
		{
			get { return (float)this.widthBox.Value; }
			set { SetNumber(this.widthBox, (decimal)value); }
		}

		public float LabelHeight
		{
			get { return (float)this.heightBox.Value; }
			set { SetNumber(this.heightBox, (decimal)value); }
		}

		public float LabelColumnGap
		{
			get { return (float)this.columnGapBox.Value; }
			set { SetNumber(this.columnGapBox, (decimal)value); }
		}

		public float LabelRowGap
		{
			get { return (float)this.rowGapBox.Value; }
			set { SetNumber(this.rowGapBox, (decimal)value); }
		}

		public int LabelColumnNum
		{
			get { return (int)this.columnNumBox.Value; }
			set { SetNumber(this.columnNumBox, value); }
		}

		public int LabelRowNum
		{
			get { return (int)this.rowNumBox.Value; }
			set { SetNumber(this.rowNumBox, value); }
		}

		public float LeftOffset
		{
			get { return (float)this.leftOffsetBox.Value; }
			set { SetNumber(this.leftOffsetBox, (decimal)value); }
		}

		public float TopOffset
		{
			get { return (float)this.topOffsetBox.Value; }
			set { SetNumber(this.topOffsetBox, (decimal)value); }
		}

		public float PageLeftEdges
		{
			get { return (float)this.pageLeftEdgesBox.Value; }
			set { SetNumber(this.pageLeftEdgesBox, (decimal)value); }
		}

		public float PageRightEdges
		{
			get { return (float)this.pageRightEdgesBox.Value; }
			set { SetNumber(this.pageRightEdgesBox, (decimal)value); }
		}

		/// <summary>
		/// 0 top left, 1 top right, 2 bottom left, 3 bottom right.
		/// </summary>
		public int PageStartLocation
		{
			get { return this.pageStartLocationComboBox.SelectedIndex; }
			set { SetIndex(this.pageStartLocationComboBox, value); }
		}

		/// <summary>
		/// 0 rows first, 1 columns first.
		/// </summary>
		public int PageLabelOrder
		{
			get { return this.pageLabelOrderComboBox.SelectedIndex; }
			set { SetIndex(this.pageLabelOrderComboBox, value); }
		}
	}
}
