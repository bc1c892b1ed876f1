/*
 * Sets up and tears down the label-design window, and keeps its rulers, zoom and printer status
 * current. On load it puts an inner design canvas inside an outer host panel and wires the
 * canvas's paint and mouse events. It also builds the shared font-name list from a "fonts" folder
 * beside the executable plus the installed fonts, and picks a default font. Closing may confirm
 * exit, offer to save, store the print and copy counts in settings and move the file to the front
 * of the recent-files list. A timer tick updates the printer status and toolbar buttons, setting
 * statusRefreshing, which OnStatusRefreshCompleted clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Web;

using System.Data.OleDb;
using System.Drawing.Drawing2D;

using System.Drawing.Text;
using System.Drawing.Printing;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Runs once when the form loads, so the shared CommonClass font lists grow each time
        /// another LabelForm opens.
        /// </summary>
        void OnFormLoad(object sender, EventArgs e)
        {
            CommonClass.saveToDebugFile("LabelForm_Load开始执行");
            // designPanel2 is the outer host added to the form, and designPanel is the canvas
            // nested inside it at offset 0,0, which DrawRulers adds to the label bounds.
            designPanel2 = new LabelDesignPanel();
            this.Controls.Add(designPanel2);

            this.designPanel = new LabelDesignPanel();
            this.designPanel.Left = 0;
            this.designPanel.Top = 0;
            this.designPanel.Paint += new PaintEventHandler(PaintLabelCanvas);
            // A double-click on the canvas is routed to HandleLabelMouseDown, while single presses
            // go to HandleCanvasMouseDown.
            this.designPanel.MouseDoubleClick += new MouseEventHandler(HandleLabelMouseDown);
            this.designPanel.MouseMove += new MouseEventHandler(HandleCanvasMouseMove);
            this.designPanel.MouseDown += new MouseEventHandler(HandleCanvasMouseDown);
            this.designPanel.MouseUp += new MouseEventHandler(HandleCanvasMouseUp);
            this.designPanel.MouseWheel += new MouseEventHandler(HandleMouseWheel);
            // Giving focus on mouse enter lets the canvas receive MouseWheel events without a
            // click first.
            this.designPanel.MouseEnter += new EventHandler(FocusDesignPanel);
            this.designPanel.ContextMenuStrip = this.contextMenu;


            // OnZoomChanged does nothing while designPanel2 is null, so zoom events before this
            // point are ignored.
            this.designPanel2.Controls.Add(this.designPanel);
            try
            {
                // The folder is the executable path cut after its last backslash plus "fonts", so
                // "X\app.exe" gives "X\fonts"; if the folder is missing, GetFiles throws, the
                // outer catch swallows it, and only installed fonts are listed.
                foreach (String k in Directory.GetFiles(System.Windows.Forms.Application.ExecutablePath.Substring(0, System.Windows.Forms.Application.ExecutablePath.LastIndexOf("\\") + 1) + "fonts", "*.ttf"))
                {
                    try
                    {
                        // Each file gets its own collection, and a file that fails to load is
                        // skipped by the inner catch without stopping the loop.
                        PrivateFontCollection myFontCollection = new PrivateFontCollection();
                        myFontCollection.AddFontFile(k);
                        if (!CommonClass.myfontlist.Contains(myFontCollection))
                        {
                            CommonClass.myfontlist.Add(myFontCollection);
                            // Custom fonts are listed under their first family name with a
                            // "(custom)" suffix, before any installed font names.
                            CommonClass.fontnamelist.Add(myFontCollection.Families[0].Name + "(custom)");
                        }
                    }
                    catch { }
                }
            }
            catch { }
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
            foreach (System.Drawing.FontFamily family in fonts.Families)
            {
                // Families whose name comes back empty for this argument are left out of the list.
                if (!string.IsNullOrEmpty(family.GetName(1)))
                {
                    CommonClass.fontnamelist.Add(family.GetName(1));
                }
            }
            // The default font is the first of three names found in the list, in this order;
            // otherwise it is the first list entry, and an empty list makes that indexer throw.
            if (CommonClass.fontnamelist.Contains("宋体"))
            {
                CommonClass.defaultfontname = "宋体";
            }
            else if (CommonClass.fontnamelist.Contains("SimSun"))
            {
                CommonClass.defaultfontname = "SimSun";
            }
            else if (CommonClass.fontnamelist.Contains("MS Song"))
            {
                CommonClass.defaultfontname = "MS Song";
            }
            else
            {
                CommonClass.defaultfontname = CommonClass.fontnamelist[0];
            }
            // The combo box text is set before its items are added, so the chosen default shows
            // even though the items arrive afterwards.
            this.fontComboBox.Text = CommonClass.defaultfontname;
            this.fontComboBox.Items.AddRange(CommonClass.fontnamelist.ToArray());

            this.fontSizeBox.Text = "10";

            // Trailing spaces are counted when measuring with textFormat; DrawRulers also draws
            // its numbers with this format.
            this.textFormat.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;

            // Fit-to-window starts on, and 0 is the argument used for that mode, as OnZoomChanged
            // also shows.
            this.fitToWindow = true;
            InitializeView(0);

            // These counts are written back to settings in OnFormClosing unless the run came from
            // the command line.
            printCount = LannoVel.Properties.Settings.Default.printnum;
            copyCount = LannoVel.Properties.Settings.Default.copynum;

            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            CommonClass.saveToDebugFile("LabelForm_Load执行完毕");
        }

        /// <summary>
        /// Steps run in order, and an early return after setting e.Cancel keeps the form open and
        /// skips every later step.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // While locked, the user must confirm leaving; any answer but Yes cancels. Languages
            // starting with "zh" or "中文" get the Chinese prompt and all others the English one.
            if (this.isLocked)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    if (MessageBox.Show("确定要退出系统吗?", "Exit System?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                {
                    if (MessageBox.Show("确定要退出系统吗?", "Exit System?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show("Are you sure you want to exit the program?", "Exit System?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // The save prompt is skipped when CommonClass.CMDprint is set.
            if (!CommonClass.CMDprint && this.isModified)
            {
                DialogResult dr;
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    dr = MessageBox.Show("是否保存对" + this.Text + "的修改?", "Save before exit?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                {
                    dr = MessageBox.Show("是否保存对" + this.Text + "的修改?", "Save before exit?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                }
                else
                {
                    dr = MessageBox.Show("Save Or Not？" + this.Text + "Modified？", "Save before exit?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                }
                // Yes saves and then lets the close continue, No closes without saving, and Cancel
                // keeps the form open.
                if (dr == DialogResult.Yes)
                {
                    this.SaveLabel();
                }
                else if (dr == DialogResult.No)
                {
                }
                else if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Print and copy counts are kept for the next label, unless they came from the command line.
            if (!CommonClass.CMDprint)
            {
                try
                {
                    LannoVel.Properties.Settings.Default.printnum = printCount;
                    LannoVel.Properties.Settings.Default.copynum = copyCount;
                    LannoVel.Properties.Settings.Default.Save();
                }
                catch { }
            }
            // The current file is removed if present and reinserted at index 0, so the history
            // holds it once, most recent first; this also runs in command-line mode.
            if (!string.IsNullOrEmpty(this.savefilepathname))
            {
                if (CommonClass.labelfileshistorylist.Contains(this.savefilepathname))
                {
                    CommonClass.labelfileshistorylist.Remove(this.savefilepathname);
                }
                CommonClass.labelfileshistorylist.Insert(0, this.savefilepathname);
            }
        }

        /// <summary>
        /// Rebuilds the view for the current zoom: fit mode passes 0, otherwise the factor as a
        /// truncated percent, so 1.5 gives 150 and 0.755 gives 75.
        /// </summary>
        internal void OnZoomChanged(object sender, EventArgs e)
        {
            if (designPanel2 != null)
            {
                if (fitToWindow)
                {
                    InitializeView(0);
                }
                else
                {
                    InitializeView((int)(zoomFactor * 100));
                }
            }
        }

        /// <summary>
        /// Draws millimetre rulers, while they show, in a 20-pixel band along the top and left edges.
        /// Any drawing error is swallowed so painting never throws.
        /// </summary>
        private void DrawRulers(object sender, PaintEventArgs e)
        {
            if (!ShowRulers)
            {
                return;
            }
            try
            {
                // Width in pixels of the ruler band; ticks are drawn down from it, with 20*3/4 =
                // 15 for a 1 mm tick, 20/2 = 10 for 5 mm and 3 for 10 mm, where a number is also
                // drawn.
                int 背景值 = 20;
                Font font = new Font(CommonClass.defaultfontname, 7);
                //画背景
                using (SolidBrush brush = new SolidBrush(Color.AliceBlue))
                {
                    e.Graphics.FillRectangle(brush, 0, 0, this.ClientRectangle.Width, 背景值);
                    e.Graphics.FillRectangle(brush, 0, 0, 背景值, this.ClientRectangle.Height);
                }
                //X轴,横向

                float x0 = labelBounds.Left + designPanel.Left + 背景值;//假设x0为Rle.Left+this.panel1.Left，那么点x0坐标值为0
                // The divisor is pixels per millimetre, and counts are rounded. With 8 px/mm, x0 =
                // 100 and a 500 px client width, xz = (400/8 + 0.5) = 50 ticks to the right and xf
                // = (80/8 + 0.5) = 10 to the left.
                int xz = (int)((this.ClientRectangle.Width - x0) / (UnitScale / 25.4f * zoomFactor) + 0.5f);//RLE正方向
                int xf = (int)((x0 - 背景值) / (UnitScale / 25.4f * zoomFactor) + 0.5f);//RLE负方向
                for (int i = 0; i <= xz; i++)
                {
                    SizeF sizef = e.Graphics.MeasureString(Convert.ToString(i), font, 0, textFormat);
                    float ww = x0 + (float)((UnitScale / 25.4) * i * zoomFactor);
                    if (ww >= 背景值)
                    {
                        PointF point1 = new PointF(ww, 背景值);
                        PointF point2 = new PointF(ww, 背景值 * 3 / 4);
                        if (i % 5 == 0)
                        {
                            point2 = new PointF(ww, 背景值 / 2);
                        }
                        if (i % 10 == 0)
                        {
                            point2 = new PointF(ww, 3);
                            e.Graphics.DrawString(Convert.ToString(i), font, Brushes.Black, new PointF(ww, 0), textFormat);
                        }
                        e.Graphics.DrawLine(Pens.Black, point1, point2);
                    }
                }
                // Ticks left of zero are labelled with negative numbers, and any tick that would
                // fall inside the 20-pixel band is skipped.
                for (int i = 0; i <= xf; i++)
                {
                    SizeF sizef = e.Graphics.MeasureString(Convert.ToString(i), font, 0, textFormat);
                    float ws = x0 - (float)((UnitScale / 25.4) * i * zoomFactor);
                    if (ws >= 背景值)
                    {
                        PointF point1 = new PointF(ws, 背景值);
                        PointF point2 = new PointF(ws, 背景值 * 3 / 4);
                        if (i % 5 == 0)
                        {
                            point2 = new PointF(ws, 背景值 / 2);
                        }
                        if (i % 10 == 0)
                        {
                            point2 = new PointF(ws, 3);
                            e.Graphics.DrawString(Convert.ToString(0 - i), font, Brushes.Black, new PointF(ws, 0), textFormat);
                        }
                        e.Graphics.DrawLine(Pens.Black, point1, point2);
                    }
                }
                //Y轴,竖向
                float y0 = labelBounds.Top + designPanel.Top + 背景值;//假设y0为Rle.Top+this.panel1.Top，那么点y0坐标值为0
                int yz = (int)((this.ClientRectangle.Height - y0) / (UnitScale / 25.4f * zoomFactor) + 0.5f);//RLE正方向
                int yf = (int)((y0 - 背景值) / (UnitScale / 25.4f * zoomFactor) + 0.5f);//RLE负方向
                for (int i = 0; i <= yz; i++)
                {
                    SizeF sizef = e.Graphics.MeasureString(Convert.ToString(i), font, 0, textFormat);
                    float hh = y0 + (float)((UnitScale / 25.4) * i * zoomFactor);//x0不用动
                    if (hh >= 背景值)
                    {
                        PointF point1 = new PointF(背景值, hh);
                        PointF point2 = new PointF(背景值 * 3 / 4, hh);
                        if (i % 5 == 0)
                        {
                            point2 = new PointF(背景值 / 2, hh);
                        }
                        if (i % 10 == 0)
                        {
                            point2 = new PointF(3, hh);
                            e.Graphics.DrawString(Convert.ToString(i), font, Brushes.Black, new PointF(0, hh), textFormat);
                        }
                        e.Graphics.DrawLine(Pens.Black, point1, point2);
                    }
                }
                for (int i = 0; i <= yf; i++)
                {
                    SizeF sizef = e.Graphics.MeasureString(Convert.ToString(i), font, 0, textFormat);
                    float hh = y0 - (float)((UnitScale / 25.4) * i * zoomFactor);//x0不用动
                    if (hh >= 背景值)
                    {
                        PointF point1 = new PointF(背景值, hh);
                        PointF point2 = new PointF(背景值 * 3 / 4, hh);
                        if (i % 5 == 0)
                        {
                            point2 = new PointF(背景值 / 2, hh);
                        }
                        if (i % 10 == 0)
                        {
                            point2 = new PointF(3, hh);
                            e.Graphics.DrawString(Convert.ToString(0 - i), font, Brushes.Black, new PointF(0, hh), textFormat);
                        }
                        e.Graphics.DrawLine(Pens.Black, point1, point2);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes printer status and toolbar state, holding statusRefreshing true until
        /// OnStatusRefreshCompleted resets it.
        /// </summary>
        private void OnStatusTimerTick(object sender, EventArgs e)
        {
            statusRefreshing = true;
            // Printers used without a driver are checked as USB devices, and all others through
            // their driver, both by printer name.
            if (CommonClass.UsePrinterNoDriver)
            {
                if (CommonClass.CheckUSBPrinterOnline(this.printerInfo.printername))
                {
                    // Here only languages starting with "英文" get the English words; every other
                    // setting gets the Chinese ones.
                    this.printerInfo.printerstatus = CommonClass.LannoVelLanguage.StartsWith("英文") ? "OnLine" : "在线";
                }
                else
                {
                    this.printerInfo.printerstatus = CommonClass.LannoVelLanguage.StartsWith("英文") ? "OffLine" : "离线";
                }
            }
            else if (CommonClass.CheckPrinterDriverOnline(this.printerInfo.printername))
            {
                this.printerInfo.printerstatus = CommonClass.LannoVelLanguage.StartsWith("英文") ? "OnLine" : "在线";
            }
            else
            {
                this.printerInfo.printerstatus = CommonClass.LannoVelLanguage.StartsWith("英文") ? "OffLine" : "离线";
            }
            // The database button is told true only while a data table is loaded.
            if (this.dataTable != null)
            {
                SetDatabasetoolStripButton.Invoke(true);
            }
            else
            {
                SetDatabasetoolStripButton.Invoke(false);
            }
            // The save button gets true when there are unsaved changes or the label has never been
            // saved to a path, as with a new label.
            SetSavetoolStripButton.Invoke(this.isModified || string.IsNullOrEmpty(this.savefilepathname));
            // Called last so the display reflects the status and button values set above.
            RefreshStatusDisplay();
        }

        private void OnStatusRefreshCompleted(object sender, EventArgs e)
        {
            statusRefreshing = false;
        }
    }
}
