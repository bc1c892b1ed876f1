/*
 * Reads calibration data from a printer, reached through a USB printer name or a network address,
 * and shows it on the form; the USB route is tried first whenever usbPrinterName is set. The
 * calibration reply is cleaned, stored in xmlcalibrationresult and parsed into a level, a selected
 * index and a sample series, which is drawn as a curve into calibrationImage for labelPreviewBox.
 * When autoReconnect is set, an optional state check, an RSSI series query rendered by
 * RenderScanBitmap and, in connection mode 0, a device identification step follow. Each step can
 * stop the run with a message box, and the form's controls are disabled for the run and re-enabled
 * in a finally block.
 */
using System;
using System.Data;
using System.Text;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.XPath;
using NPOI.HPSF;
using NPOI.SS.Formula.Functions;
using NPOI.HSSF.UserModel;
using System.Web;
using System.Drawing.Printing;

namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {
        /// <summary>
        /// Runs the whole readout on the calling thread, so the form stays blocked until every
        /// query returns or times out. If both usbPrinterName and networkAddress are empty, no
        /// query is made, str stays empty, and the error message ends with nResult, which is still
        /// -1. A parse failure (FormatException or IndexOutOfRangeException) is not caught here: it
        /// leaves the method after the finally block has re-enabled the controls.
        /// </summary>
        private void ReadRfidAndPrint()
        {
			// The message boxes use errMsg only when the language starts with the second prefix
			// checked (string 38406); otherwise they show a fixed string-table text.
			string errMsg = "";
			// These four controls are turned back on in the finally block, so every early return
			// below restores them.
			this.mainTabs.Enabled = false;
            this.actionsGroup.Enabled = false;
            this.connectButton.Enabled = false;
            this.resetButton.Enabled = false;
			try
            {
                // One large output buffer is shared by the USB calibration, state and RSSI
                // queries; the inlay query uses its own builder.
                StringBuilder sb = new StringBuilder(1000000);
                string str = "";
                // Only the USB calls set nResult, so on the network path any message that appends
                // it shows -1.
                int nResult = -1;
				if (!string.IsNullOrEmpty(this.usbPrinterName))
				{
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(242462));
                    // A return code of 0 is the only case where the buffer text is taken; any
                    // other code leaves str empty and leads to the error branch, which reports
                    // that code.
                    nResult = HanXinEncoder.ZM_Get_DectAD_SN(1, 5, sb, 10000, this.usbPrinterName);
                    if (nResult == 0) str = sb.ToString();
                }
				else
				{
					if (!string.IsNullOrEmpty(this.networkAddress))
                    {
                        CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(242512) + this.networkAddress);
                        // The network reply is returned directly as a string and logged before
                        // parsing.
                        str = this.ExchangeCommandWithTimeout(this.networkAddress, LocalizedText.StringTable.GetString(234124), 10000);
						CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(242566) + str);
					}
				}
				// An empty reply skips all parsing and goes to the error message, then returns.
				if (!string.IsNullOrEmpty(str))
				{
                    // The same four string-table substrings are removed from every reply this
                    // method parses.
                    str = str.Replace(LocalizedText.StringTable.GetString(117226), "").Replace(LocalizedText.StringTable.GetString(117232), "").Replace(LocalizedText.StringTable.GetString(108408), "").Replace(LocalizedText.StringTable.GetString(8158), "");
                    // The cleaned reply is stored before any parsing, so it is kept even if the
                    // parsing below throws.
                    this.xmlcalibrationresult = str;
					if (str.IndexOf(LocalizedText.StringTable.GetString(5810)) != -1)
					{
						// Empty pieces are dropped, so at least two non-empty parts are needed:
						// part 1 holds the level and index, and part 0 holds the sample series.
						string[] lstData = str.Split(new string[] { LocalizedText.StringTable.GetString(5810) }, StringSplitOptions.RemoveEmptyEntries);
						if (lstData.Length > 1)
						{
							if (lstData[1].IndexOf(LocalizedText.StringTable.GetString(5902)) != -1)
							{
								// Takes the second piece after the level marker and splits it
								// again, giving calibrationLevel from the first value and
								// selectedIndex from the second. If the marker ends the text, the
								// [1] index throws. If the marker is absent, both fields keep
								// their previous values.
								string[] valueStr = lstData[1].Split(new string[] { LocalizedText.StringTable.GetString(5902) }, StringSplitOptions.RemoveEmptyEntries)[1].Split(new string[] { LocalizedText.StringTable.GetString(6902) }, StringSplitOptions.RemoveEmptyEntries);
								this.calibrationLevel = Convert.ToInt32(valueStr[0]);
								this.selectedIndex = Convert.ToInt32(valueStr[1]);
							}
							if (lstData[0].IndexOf(LocalizedText.StringTable.GetString(6662)) != -1)
							{
								// Uses StringSplitOptions.None, so a trailing separator leaves an
								// empty last element; that element is left out of the width and
								// the min/max scan. For example, three samples each followed by
								// the separator give four elements and nwidth 3.
								string[] vStr = lstData[0].Split(new string[] { LocalizedText.StringTable.GetString(6662) }, StringSplitOptions.RemoveEmptyEntries)[1].Split(new string[] { LocalizedText.StringTable.GetString(6168) }, StringSplitOptions.None);
								int nwidth = vStr.Length - 1;
								int nheight = 1024;
								int nrssiv = 0;
								try
								{
									// Converts the sample count to millimetres by dividing by
									// pixels per millimetre (printDpi / 25.4) and rounding with
									// +0.5. For example, 800 samples at 203 dpi give 800 / 7.992 ≈
									// 100.1, which becomes 100. Any exception here is swallowed,
									// and autoCutLabel keeps its old text.
									nrssiv = (int)((float)nwidth / (this.printDpi / 25.4f) + 0.5f);
									autoCutLabel.Text = nrssiv.ToString() + LocalizedText.StringTable.GetString(151064);
								}
								catch
								{
								}
								// Starting values for the scan. If every sample is above 1024,
								// minv stays 1024. If there are no samples, nheight becomes -1023
								// and the Bitmap constructor throws.
								int minv = 1024;
								int maxv = 0;
								for (int i = 0; i < vStr.Length - 1; i++)
								{
									// Int32.Parse throws on an empty or non-numeric sample, which
									// ends the method through the finally block.
									if (minv > Int32.Parse(vStr[i]))
									{
										minv = Int32.Parse(vStr[i]);
									}
									if (maxv < Int32.Parse(vStr[i]))
									{
										maxv = Int32.Parse(vStr[i]);
									}
								}
								// The image height covers the sample range inclusively. For
								// example, min 100 and max 400 give 301 rows.
								nheight = maxv - minv + 1;
								// One pixel column per sample.
								this.calibrationImage = new Bitmap(nwidth, nheight);
								Graphics g = Graphics.FromImage(this.calibrationImage);
								g.Clear(Color.LightGray);
								using (SolidBrush br = new SolidBrush(Color.SteelBlue))
								{
									// A 30-pixel strip on the left holds the tick marks and their
									// labels.
									g.FillRectangle(br, 0, 0, 30, this.calibrationImage.Height);
								}
								// The tick-label font size grows with the image height: under 150
								// gives 5, under 250 gives 6, under 350 gives 8, under 450 gives
								// 10, and anything taller gives 12. A 301-row image gets 8.
								int disWidth = 12;
								if (this.calibrationImage.Height < 150)
								{
									disWidth = 5;
								}
								else
								{
									if (this.calibrationImage.Height < 250)
									{
										disWidth = 6;
									}
									else
									{
										if (this.calibrationImage.Height < 350)
										{
											disWidth = 8;
										}
										else
										{
											if (this.calibrationImage.Height < 450)
											{
												disWidth = 10;
											}
											else
											{
												disWidth = 12;
											}
										}
									}
								}
								Font f = new Font(LocalizedText.StringTable.GetString(121894), (float)disWidth);
								// Draws 24 evenly spaced ticks from the bottom up, labelled 0 to
								// 23 rather than with sample values. For a 240-row image, hD is
								// 10, so tick 0 sits at y=240 and tick 23 at y=10. Each label is
								// drawn disWidth pixels above its tick.
								float hD = (float)((float)this.calibrationImage.Height / 24f);
								for (int i = 0; i < 24; i++)
								{
									float h = (float)this.calibrationImage.Height - (float)((float)i * hD);
									PointF pi1 = new PointF(0f, h);
									PointF pi2 = new PointF(25, h);
									g.DrawLine(Pens.Black, pi1, pi2);
									g.DrawString(Convert.ToString(i), f, Brushes.Black, new PointF(30, h - disWidth));
								}
								// Joins consecutive samples with a 3-pixel line, with y = nheight
								// - (value - minv). The maximum therefore lands at y=1 and the
								// minimum at y=nheight, just below the last row. The loop stops
								// one sample early so the last segment ends at x = nwidth - 1.
								Pen penL = new Pen(Color.Black, 3);
								for (int i = 0; i < nwidth - 1; i++)
								{
									int h1 = nheight - (Int32.Parse(vStr[i]) - minv);
									int h2 = nheight - (Int32.Parse(vStr[i + 1]) - minv);
									g.DrawLine(penL, i, h1, i + 1, h2);
								}
								// -1 means no marker line. Otherwise selectedIndex is plotted on
								// the sample value scale, as a horizontal red line at the height a
								// sample equal to it would have.
								if (this.selectedIndex != -1)
								{
									Pen penLCross = new Pen(Color.Red, 3);
									g.DrawLine(penLCross, 0, nheight - (this.selectedIndex - minv), nwidth, nheight - (this.selectedIndex - minv));
								}
								// Integer division, so images under 10 rows give 0, which falls
								// back to a size of 10.
								int fih = (int)(this.calibrationImage.Height / 10);
								if (fih <= 0)
								{
									fih = 10;
								}
								Font fi = new Font(LocalizedText.StringTable.GetString(121894), (float)fih);
								// The font family for the caption depends on the language prefix;
								// other languages keep the default table font.
								if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
								{
									fi = new Font(LocalizedText.StringTable.GetString(121954), (float)fih);
								}
								else
								{
									if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
									{
										fi = new System.Drawing.Font(LocalizedText.StringTable.GetString(242634), (float)fih);
									}
								}
								// Writes heightLabel's text near the bottom-left corner, 50 pixels
								// in and fih + 20 pixels above the bottom edge.
								g.DrawString(heightLabel.Text, fi, Brushes.Black, new PointF(50, this.calibrationImage.Height - fih - 20));
								g.Dispose();
								// The finished image is shown only after the Graphics object has
								// been disposed.
								this.labelPreviewBox.Image = this.calibrationImage;
							}
						}
					}
				}
				else
				{
                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                    {
                        errMsg = LocalizedText.StringTable.GetString(242642);
                    }
                    else
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            errMsg = LocalizedText.StringTable.GetString(242710);
                        }
                    }
					// Shows the localized failure text with nResult appended, then returns; the
					// finally block re-enables the controls.
					MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errMsg : LocalizedText.StringTable.GetString(242778)) + nResult, LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				// Everything after the calibration drawing runs only when autoReconnect is set;
				// otherwise the method ends here.
				if (this.autoReconnect)
                {
                    // The state check runs only when widthLabel's text ends with this table
                    // suffix; otherwise the RSSI query follows directly.
                    if (this.widthLabel.Text.EndsWith(LocalizedText.StringTable.GetString(231762)))
                    {
                        if (!string.IsNullOrEmpty(this.usbPrinterName))
                        {
                            CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(242994));
                            // The state queries use shorter timeouts than the calibration query:
                            // 1000 over USB and 3000 over the network.
                            nResult = HanXinEncoder.ZM_GetUHFRfidStateMul(1, this.usbPrinterName, 7, sb, 1000);
                            str = nResult == 0 ? sb.ToString() : "";
                        }
						else
						{
							if (!string.IsNullOrEmpty(this.networkAddress))
                            {
                                CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(233738) + this.networkAddress);
                                str = this.ExchangeCommandWithTimeout(this.networkAddress, LocalizedText.StringTable.GetString(233798), 3000);
								CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(233816) + str);
							}
						}
						// The reply must contain the field separator used for the sample series;
						// otherwise an error that appends nResult is shown and the method returns.
						if (!string.IsNullOrEmpty(str) && str.IndexOf(LocalizedText.StringTable.GetString(6168)) != -1)
						{
                            str = str.Replace(LocalizedText.StringTable.GetString(117226), "").Replace(LocalizedText.StringTable.GetString(117232), "").Replace(LocalizedText.StringTable.GetString(108408), "").Replace(LocalizedText.StringTable.GetString(8158), "");
                            string[] vs = str.Split(new string[] { LocalizedText.StringTable.GetString(6168) }, StringSplitOptions.RemoveEmptyEntries);
                            // Fewer than three fields skip the comparison and continue. Field 1 is
                            // parsed into n2 and field 2 into n1.
                            if (vs.Length > 2)
                            {
                                string[] vStr = new string[] {LocalizedText.StringTable.GetString(243054), LocalizedText.StringTable.GetString(243068), LocalizedText.StringTable.GetString(243084) };
                                int n2 = Int32.Parse(vs[1]);
                                int n1 = Int32.Parse(vs[2]);
                                // A positive n1 that differs from n2 is an error, and n1 picks one
                                // of the three labels by n1 - 1. For example, fields "1" and "2"
                                // give n2=1 and n1=2, so the second label is shown. An n1 above 3
                                // throws IndexOutOfRangeException.
                                if (n1 > 0 && n2 != n1)
                                {
                                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                                    {
                                        errMsg = LocalizedText.StringTable.GetString(243094);
                                    }
                                    else
                                    {
                                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                                        {
                                            errMsg = LocalizedText.StringTable.GetString(243176);
                                        }
                                    }
                                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errMsg : LocalizedText.StringTable.GetString(243258)) + vStr[n1 - 1], LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                        }
                        else
						{
                            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                            {
                                errMsg = LocalizedText.StringTable.GetString(233890);
                            }
                            else
                            {
                                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                                {
                                    errMsg = LocalizedText.StringTable.GetString(233926);
                                }
                            }
                            MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errMsg : LocalizedText.StringTable.GetString(233962)) + nResult, LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
					}
					if (!string.IsNullOrEmpty(this.usbPrinterName))
                    {
                        CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(243484));
                        // A failing USB return code leaves str empty.
                        nResult = HanXinEncoder.ZM_Get_UHF_RSSI_SN(1, 5, sb, 5000, this.usbPrinterName);
                        str = nResult == 0 ? sb.ToString() : "";
                    }
					else
					{
						if (!string.IsNullOrEmpty(this.networkAddress))
                        {
                            CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(243538) + this.networkAddress);
                            str = this.ExchangeCommandWithTimeout(this.networkAddress, LocalizedText.StringTable.GetString(234136), 10000);
							CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(243592) + str);
						}
					}
					// An empty RSSI reply ends the method silently, with no message box, unlike
					// the earlier stages.
					if (string.IsNullOrEmpty(str))
                    {
                        return;
                    }
                    string rssiStr = str.Replace(LocalizedText.StringTable.GetString(117226), "").Replace(LocalizedText.StringTable.GetString(117232), "").Replace(LocalizedText.StringTable.GetString(108408), "").Replace(LocalizedText.StringTable.GetString(8158), "");
                    // The cleaned RSSI text is shown as-is in outputTextBox.
                    this.outputTextBox.Text = rssiStr;
					if (!string.IsNullOrEmpty(rssiStr) && rssiStr.IndexOf(LocalizedText.StringTable.GetString(6168)) != -1)
					{
						// The non-empty fields are stored in the calibrationSteps field before
						// RenderScanBitmap is called.
						this.calibrationSteps = rssiStr.Split(new string[] { LocalizedText.StringTable.GetString(6168) }, StringSplitOptions.RemoveEmptyEntries);
						// If the first field contains the series marker, only the text between the
						// first and second occurrence of that marker is kept.
						if (this.calibrationSteps[0].IndexOf(LocalizedText.StringTable.GetString(6662)) != -1)
						{
							string[] strval = this.calibrationSteps[0].Split(new string[] { LocalizedText.StringTable.GetString(6662) }, StringSplitOptions.None);
							this.calibrationSteps[0] = strval[1];
						}
						int nn = 0;
						int n1 = 0;
						int n2 = 0;
						// The step count is the number of non-empty fields and is shown in
						// countLabel.
						this.expectedLength = this.calibrationSteps.Length;
						Bitmap P700 = new Bitmap(this.previewPictureBox.Width, this.previewPictureBox.Height);
						// RenderScanBitmap draws into a bitmap sized to previewPictureBox and
						// returns counts through nn and n1, which feed the labels and the warnings
						// below.
						this.previewPictureBox.Image = this.RenderScanBitmap(P700, ref nn, ref n1, ref n2, 0);
						// Three branches by language prefix, with the last as the fallback; each
						// fills the same three labels with the step count, nn and n1.
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
						{
							this.countLabel.Text = LocalizedText.StringTable.GetString(243660) + this.expectedLength.ToString() + LocalizedText.StringTable.GetString(151064);
							this.tagCountLabel.Text = LocalizedText.StringTable.GetString(243684) + nn.ToString();
							this.signalLabel.Text = LocalizedText.StringTable.GetString(243706) + n1.ToString() + LocalizedText.StringTable.GetString(151064);
						}
						else
						{
							if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
							{
								this.countLabel.Text = LocalizedText.StringTable.GetString(243728) + this.expectedLength.ToString() + LocalizedText.StringTable.GetString(151064);
								this.tagCountLabel.Text = LocalizedText.StringTable.GetString(243752) + nn.ToString();
								this.signalLabel.Text = LocalizedText.StringTable.GetString(243774) + n1.ToString() + LocalizedText.StringTable.GetString(151064);
							}
							else
							{
								this.countLabel.Text = LocalizedText.StringTable.GetString(243796) + this.expectedLength.ToString() + LocalizedText.StringTable.GetString(151064);
								this.tagCountLabel.Text = LocalizedText.StringTable.GetString(243850) + nn.ToString();
								this.signalLabel.Text = LocalizedText.StringTable.GetString(243880) + n1.ToString() + LocalizedText.StringTable.GetString(151064);
							}
						}
						// nn > 2 already implies nn != 0. This warning does not return, so the
						// next warning can also appear.
						if (nn != 0 && nn > 2)
						{
							if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
							{
								errMsg = LocalizedText.StringTable.GetString(243926);
							}
							else
							{
								if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
								{
									errMsg = LocalizedText.StringTable.GetString(244022);
								}
							}
							MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errMsg : LocalizedText.StringTable.GetString(244118), LocalizedText.StringTable.GetString(40534), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						// Warns when at least one item was counted but n1 is below 3; execution
						// then continues to the identification step.
						if (nn > 0 && n1 < 3)
						{
							if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
							{
								errMsg = LocalizedText.StringTable.GetString(244440);
							}
							else
							{
								if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
								{
									errMsg = LocalizedText.StringTable.GetString(244542);
								}
							}
							MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errMsg : LocalizedText.StringTable.GetString(244644), LocalizedText.StringTable.GetString(40534), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					// Connection mode 0 runs device identification; any other mode clears
					// messageLabel.
					if(this.connectionMode == 0)
					{
                        // A ModeUpDown value of zero sets a localized text in messageLabel and
                        // returns before any device query, whatever the language.
                        if (this.ModeUpDown.Value == (decimal)0)
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                            {
                                this.messageLabel.Text = LocalizedText.StringTable.GetString(244976);
                                return;
                            }
                            else
                            {
                                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                                {
                                    this.messageLabel.Text = LocalizedText.StringTable.GetString(245000);
                                    return;
                                }
                            }
                            this.messageLabel.Text = LocalizedText.StringTable.GetString(245024);
                            return;
                        }
                        if (!string.IsNullOrEmpty(this.usbPrinterName))
						{
							StringBuilder val1 = new StringBuilder();
                            CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(245080));
                            nResult = HanXinEncoder.ZM_Get_DectInlay_SN(1, 8, val1, 2000, this.usbPrinterName);
							// The inlay query's return code is not checked. The buffer always
							// replaces str.
							str = val1.ToString();
						}
						else
						{
							if (!string.IsNullOrEmpty(this.networkAddress))
                            {
                                CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(245136) + this.networkAddress);
                                // The network identification query uses a 3000 timeout; the USB
                                // call above uses 2000.
                                str = this.ExchangeCommandWithTimeout(this.networkAddress, LocalizedText.StringTable.GetString(245196), 3000);
								CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(245214) + str);
							}
						}
						if (!string.IsNullOrEmpty(str))
						{
                            str = str.Replace(LocalizedText.StringTable.GetString(117226), "").Replace(LocalizedText.StringTable.GetString(117232), "").Replace(LocalizedText.StringTable.GetString(108408), "").Replace(LocalizedText.StringTable.GetString(8158), "");
                            // The first matching prefix in the chain wins, so order matters: a
                            // prefix placed after a shorter prefix it begins with can never match.
                            // Several prefixes map to the same name. The last specific case takes
                            // six characters starting at index 2, which needs str to have at least
                            // eight characters. An unmatched reply is used whole.
                            string devType = LocalizedText.StringTable.GetString(245288);
                            if (str.StartsWith(LocalizedText.StringTable.GetString(245296))) devType = LocalizedText.StringTable.GetString(245316);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245336))) devType = LocalizedText.StringTable.GetString(245356);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245376))) devType = LocalizedText.StringTable.GetString(245396);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245416))) devType = LocalizedText.StringTable.GetString(245436);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245456))) devType = LocalizedText.StringTable.GetString(245476);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245498))) devType = LocalizedText.StringTable.GetString(245518);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245562))) devType = LocalizedText.StringTable.GetString(245582);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245628))) devType = LocalizedText.StringTable.GetString(245648);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245702))) devType = LocalizedText.StringTable.GetString(245722);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245776))) devType = LocalizedText.StringTable.GetString(245796);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245846))) devType = LocalizedText.StringTable.GetString(245866);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245910))) devType = LocalizedText.StringTable.GetString(245930);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(245976))) devType = LocalizedText.StringTable.GetString(245996);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246022))) devType = LocalizedText.StringTable.GetString(246042);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246070))) devType = LocalizedText.StringTable.GetString(246090);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246122))) devType = LocalizedText.StringTable.GetString(246142);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246174))) devType = LocalizedText.StringTable.GetString(246194);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246226))) devType = LocalizedText.StringTable.GetString(246194);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246246))) devType = LocalizedText.StringTable.GetString(246194);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246266))) devType = LocalizedText.StringTable.GetString(246286);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246320))) devType = LocalizedText.StringTable.GetString(246286);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246340))) devType = LocalizedText.StringTable.GetString(246286);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246360))) devType = LocalizedText.StringTable.GetString(246380);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246412))) devType = LocalizedText.StringTable.GetString(246432);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246466))) devType = LocalizedText.StringTable.GetString(246486);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246518))) devType = LocalizedText.StringTable.GetString(246538);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246574))) devType = LocalizedText.StringTable.GetString(246594);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246628))) devType = LocalizedText.StringTable.GetString(246648);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246682))) devType = LocalizedText.StringTable.GetString(246702);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246736))) devType = LocalizedText.StringTable.GetString(246756);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246790))) devType = LocalizedText.StringTable.GetString(246810);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246842))) devType = LocalizedText.StringTable.GetString(246862);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246916))) devType = LocalizedText.StringTable.GetString(246936);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(246976))) devType = LocalizedText.StringTable.GetString(246996);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247036))) devType = LocalizedText.StringTable.GetString(247056);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247096))) devType = LocalizedText.StringTable.GetString(247116);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247154))) devType = LocalizedText.StringTable.GetString(247174);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247212))) devType = LocalizedText.StringTable.GetString(247232);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247248))) devType = LocalizedText.StringTable.GetString(247268);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247294))) devType = LocalizedText.StringTable.GetString(247314);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247340))) devType = LocalizedText.StringTable.GetString(247360);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247376))) devType = LocalizedText.StringTable.GetString(247396);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247434))) devType = LocalizedText.StringTable.GetString(247454);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247496))) devType = LocalizedText.StringTable.GetString(247516);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247554))) devType = LocalizedText.StringTable.GetString(247574);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247614))) devType = LocalizedText.StringTable.GetString(247634);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247674))) devType = LocalizedText.StringTable.GetString(247694);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247734))) devType = LocalizedText.StringTable.GetString(247754);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247794))) devType = LocalizedText.StringTable.GetString(247814);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247858))) devType = LocalizedText.StringTable.GetString(247878);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247918))) devType = LocalizedText.StringTable.GetString(247938);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(247970))) devType = LocalizedText.StringTable.GetString(247990);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(248018))) devType = LocalizedText.StringTable.GetString(248038);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(248070))) devType = LocalizedText.StringTable.GetString(248090);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(248122))) devType = LocalizedText.StringTable.GetString(248142);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(248166))) devType = LocalizedText.StringTable.GetString(248186);
                            else if (str.StartsWith(LocalizedText.StringTable.GetString(248218))) devType = str.Substring(2, 6);
                            else devType = str;
                            // The resolved name is shown in messageLabel and then compared with
                            // the last recorded serialNumber.
                            this.messageLabel.Text = devType;
                            // Only a name different from serialNumber triggers the send and the
                            // update; the same name leaves both alone.
                            if (string.Compare(this.serialNumber, this.messageLabel.Text) != 0)
							{
								// Bytes are sent only when labelScale is below this threshold.
								if (this.labelScale < 2.365f)
								{
                                    // The default payload is replaced by a second table string
                                    // when the device name contains any of three substrings.
                                    string strT = LocalizedText.StringTable.GetString(248226);
                                    if (this.messageLabel.Text.IndexOf(LocalizedText.StringTable.GetString(248248)) != -1 || this.messageLabel.Text.IndexOf(LocalizedText.StringTable.GetString(248276)) != -1 || this.messageLabel.Text.IndexOf(LocalizedText.StringTable.GetString(248294)) != -1)
                                    {
                                        strT = LocalizedText.StringTable.GetString(248318);
                                    }
                                    // Encoded with Encoding.Default.
                                    byte[] PrintContent = Encoding.Default.GetBytes(strT);
                                    if (!string.IsNullOrEmpty(this.usbPrinterName))
                                    {
                                        // The USB send takes its device path from usbPrinters at
                                        // baudComboBox.SelectedIndex, so that index must be valid;
                                        // without a USB name, the bytes go over the network
                                        // instead.
                                        PrinterClass.SendBytestoPrinterNoDriver(usbPrinters[this.baudComboBox.SelectedIndex].printerdevpath, PrintContent, false);
                                    }
                                    else if (!string.IsNullOrEmpty(this.networkAddress))
                                    {
                                        PrinterClass.SendBytestoPrinterByNet(this.networkAddress, PrintContent);
                                    }
                                }
                                // serialNumber is updated even when labelScale blocked the send,
                                // so a repeated read of the same device sends nothing.
                                this.serialNumber = this.messageLabel.Text;
								return;
							}
						}
					}
					else
					{
						this.messageLabel.Text = "";
					}
				}
			}
			finally
			{
				// Runs on every exit, including the early returns and uncaught parse exceptions,
				// turning the four controls disabled at the start back on.
				this.mainTabs.Enabled = true;
                this.actionsGroup.Enabled = true;
                this.connectButton.Enabled = true;
                this.resetButton.Enabled = true;
			}
		}
	}
}
