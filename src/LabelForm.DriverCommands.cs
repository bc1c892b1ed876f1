/*
 * Draws one label's objects onto a Graphics surface and builds the RFID command text that goes
 * with that label. The label's pixel origin is worked out from its column and row on the page,
 * then each printable object is sent to a drawing helper by the prefix of its name. RFID objects
 * and direct-RFID barcodes add lines to a command string, and that string is the return value. The
 * method reads and updates form state shared across calls: cancelprint, currentCopyIndex,
 * currentprintnum, copyCount and RFIDDatomicity. It also changes some fields on the label objects.
 * The caller must supply the label's column and row indices and a printer. Copy and serial
 * counters only move forward when allowprintednumchange is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {


        /// <summary>
        /// Returns "" when printing is cancelled, "barcode_xianshi" when a hex RFID value fails
        /// validation, and otherwise the RFID command text, which is empty when no object adds any.
        /// The drawing happens on Grp as a side effect, and Grp.Clip is left set to this label's
        /// area when the method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildLabelCommands(List<LabelObject> ObjArray, int iprintblockx, int iprintblocky, Graphics Grp, PrinterInfo printer, bool allowprintednumchange)
        {
            // Checked before any drawing or counter change, so a cancelled job leaves Grp and all
            // counters as they were.
            if (cancelprint)
            {
                return "";
            }

            // Block origin in millimetres: offsets plus whole label pitches. Example: leftOffset
            // 2, horizontalOffset 0, labelWidth 50, labelColumnGap 3 and column 2 give 2 + 53 × 2
            // = 108 mm.
            float blockX = this.leftOffset + this.horizontalOffset + (this.labelWidth + this.labelColumnGap) * iprintblockx;
            float blockY = this.topOffset + (this.labelHeight + this.labelRowGap) * iprintblocky;
            // pageStartLocation 1 mirrors the column order, 2 mirrors the row order and 3 mirrors
            // both. Value 0, or any value outside 1–3, keeps the top-left order. Example: with 4
            // columns and mode 1, column 0 is placed at slot 4 - 0 - 1 = 3.
            if (this.pageStartLocation != 0)
            {
                if (this.pageStartLocation == 1)
                {
                    blockX = this.leftOffset + this.horizontalOffset + (this.labelWidth + this.labelColumnGap) * (this.labelColumnCount - iprintblockx - 1);
                    blockY = this.topOffset + (this.labelHeight + this.labelRowGap) * iprintblocky;
                }
                else if (this.pageStartLocation == 2)
                {
                    blockX = this.leftOffset + this.horizontalOffset + (this.labelWidth + this.labelColumnGap) * iprintblockx;
                    blockY = this.topOffset + (this.labelHeight + this.labelRowGap) * (this.labelRowCount - iprintblocky - 1);
                }
                else if (this.pageStartLocation == 3)
                {
                    blockX = this.leftOffset + this.horizontalOffset + (this.labelWidth + this.labelColumnGap) * (this.labelColumnCount - iprintblockx - 1);
                    blockY = this.topOffset + (this.labelHeight + this.labelRowGap) * (this.labelRowCount - iprintblocky - 1);
                }
            }
            // Converts mm to pixels with DpiX for both axes and rounds by adding 0.5 before
            // truncating. Example: 108 mm at 300 dpi is 1275.59 px, which becomes 1276.
            Point BlockPoint = new Point((int)(blockX * Grp.DpiX / 25.4f + 0.5f), (int)(blockY * Grp.DpiX / 25.4f + 0.5f));


            // Only the first copy of a record on the primary printer resolves variables and
            // prompts. Later copies and second-printer passes reuse the values already resolved on
            // the objects. The pause applies only once at least one record has been printed, so
            // the first label is not delayed.
            if (this.currentCopyIndex == 0 && !printer.isSecondPrinter)
            {
                if (this.currentprintnum > 0 && CommonClass.printSleepSeconds > 0)
                {
                    Thread.Sleep(CommonClass.printSleepSeconds * 1000);
                }

                // Variables are resolved before the prompts. Either step can set cancelprint,
                // which is checked again right after.
                ResolveVariables(ObjArray);
                PromptForInputs(ObjArray);

                if (cancelprint)
                {
                    return "";
                }
            }

			
			bool hasRFIDCode = false;
			string RFIDDataValue = "";
			// The numbered "!" commands of this label start counting from 1. Each chunked HF write
			// below raises the counter by one.
			this.RFIDDatomicity = 1;
			// Label size is converted with the printer's dpi, not the Graphics dpi. Example: 50 mm
			// at 203 dpi is 399.6 + 0.5, which truncates to 400. The clip rectangle starts at
			// BlockPoint.
			int RFIDEncodingWidth = (int)(this.labelWidth*printer.printerdpi/25.4f+0.5f);
			int RFIDEncodingHeight = (int)(this.labelHeight*printer.printerdpi/25.4f+0.5f);
			Region pageregion = new Region(new Rectangle(BlockPoint, new Size(RFIDEncodingWidth,RFIDEncodingHeight)));
			// Every drawing call that follows is confined to this label's rectangle, so objects
			// hanging past the label edge are cut off.
			Grp.Clip=pageregion;
			
			// Makes sure the shared HF header, the "Q3ILY" line and the verify string, is written
			// at most once per label. This holds even when several RFID objects of encoder types
			// 1, 2 or 3 are present.
			bool HFences = false;
			for(int objindex=0;objindex<ObjArray.Count;objindex++)
			{
				// Objects marked disallowprint are neither drawn nor encoded.
				if(ObjArray[objindex].disallowprint)
				{
					continue;
				}
				// The primary printer handles only objects with no assigned printer. A second
				// printer handles only objects whose name matches and whose port matches after
				// "USB" and "COM" are stripped, so "COM3" compares as "3".
				if(!printer.isSecondPrinter)
				{
					if(!string.IsNullOrEmpty(ObjArray[objindex].Specifiedprintername))
					{
						continue;
					}
				}
				else
				{
					if(string.Compare(ObjArray[objindex].Specifiedprintername, printer.printername) !=0
                        || string.Compare(ObjArray[objindex].Specifiedprinterport.Replace("USB","").Replace("COM",""), printer.printerport) !=0)
					{
						continue;
					}
				}
				// Dispatch goes by the prefix of ObjectName. The "barcode", "text", "line",
				// "rectangle" and "image" tests ignore case, while "RFID" is matched
				// case-sensitively. Objects with any other name are skipped.
				if(ObjArray[objindex].ObjectName.StartsWith("barcode", StringComparison.OrdinalIgnoreCase))
				{
					// A barcode kind containing "_RFIDDIRECT" is not drawn at all. It adds a "T"
					// command line to the returned text instead.
					if(ObjArray[objindex].barcodekind.IndexOf("_RFIDDIRECT")!=-1)
					{
						string rfiddirectValue=ResolveVariableValues(ObjArray, ObjArray[objindex].datachild_IDs, ObjArray[objindex].Variables, ObjArray[objindex].processasciicontrolchar);
						if(!string.IsNullOrEmpty(rfiddirectValue))
						{
							// The value is trimmed first, so an all-whitespace value still yields
							// a command with empty data.
							rfiddirectValue=rfiddirectValue.Trim();
							rfiddirectValue=rfiddirectValue.Replace("\r\n", Environment.NewLine).Replace("\n", Environment.NewLine);
							// The position is in Graphics pixels relative to the block origin and
							// is clamped to at least 1. Example: an object at 0 mm on a block at
							// pixel 0 is sent as 1.
							int barcodeX=BlockPoint.X+(int)(ObjArray[objindex].Xposition * Grp.DpiX / 25.4f + 0.5f);
							int barcodeY=BlockPoint.Y+(int)(ObjArray[objindex].Yposition * Grp.DpiX / 25.4f + 0.5f);
							Point barcodePoint = new Point(barcodeX,barcodeY);
							if(barcodePoint.X<1)
							{
								barcodePoint.X=1;
							}
							if(barcodePoint.Y<1)
							{
								barcodePoint.Y=1;
							}
							// Command layout: T, x, y, the scale doubled, then fixed fields and
							// the data. Example: barcodescale 1.5 is written as 3.
							RFIDDataValue=RFIDDataValue+"T"+barcodePoint.X+","+barcodePoint.Y+","+ObjArray[objindex].barcodescale*2f+",1,222,17,15,"+rfiddirectValue+"\r\n";
						}
					}
					else
					{
						Rectangle exchangeRect = new Rectangle();
						// The out rectangle from the drawing helper is not used in this pass.
						DrawBarcode(Grp,BlockPoint,ObjArray,ObjArray[objindex],1,out exchangeRect);
					}
				}
				else if(ObjArray[objindex].ObjectName.StartsWith("text", StringComparison.OrdinalIgnoreCase))
				{

					Rectangle exchangeRect = new Rectangle();
					// texttype 0, 1 and 2 choose plain, wrapped and circular drawing. Any other
					// value draws nothing for the object.
					if(ObjArray[objindex].texttype == 0)
					{
						DrawLabelText(Grp,BlockPoint,ObjArray,ObjArray[objindex],1,out exchangeRect);
					}
					else if(ObjArray[objindex].texttype == 1)
					{
						DrawWrappedText(Grp,BlockPoint,ObjArray,ObjArray[objindex],1,out exchangeRect);
					}
					else if(ObjArray[objindex].texttype == 2)
					{
						DrawCircularText(Grp,BlockPoint,ObjArray,ObjArray[objindex],1,out exchangeRect);
					}
					
				}
				else if(ObjArray[objindex].ObjectName.StartsWith("line", StringComparison.OrdinalIgnoreCase))
				{
					Color LineColor = ObjArray[objindex].lineColor;
					
					// Endpoints are kept as unrounded PointF values relative to the block origin,
					// and the pen width is converted from mm with the same DpiX factor.
					PointF startPoint = new PointF(BlockPoint.X + ObjArray[objindex].startXposition * Grp.DpiX / 25.4f,
					                               BlockPoint.Y + ObjArray[objindex].startYposition * Grp.DpiX/ 25.4f);
					PointF endPoint = new PointF(BlockPoint.X + ObjArray[objindex].endXposition * Grp.DpiX / 25.4f,
					                             BlockPoint.Y + ObjArray[objindex].endYposition * Grp.DpiX/ 25.4f);
					using (Pen LinePen = new Pen(LineColor, ObjArray[objindex].lineWidth * Grp.DpiX / 25.4f))
					{
						// Values 0–4 choose a dash style. Any other value keeps the new Pen's
						// default solid style.
						if(ObjArray[objindex].lineDashStyle == 0)
						{
							LinePen.DashStyle=DashStyle.Solid;
						}	
						else if(ObjArray[objindex].lineDashStyle == 1)
						{
							LinePen.DashStyle=DashStyle.Dash;
						}
						else if(ObjArray[objindex].lineDashStyle == 2)
						{
							LinePen.DashStyle=DashStyle.DashDot;
						}
						else if(ObjArray[objindex].lineDashStyle == 3)
						{
							LinePen.DashStyle=DashStyle.DashDotDot;
						}
						else if(ObjArray[objindex].lineDashStyle == 4)
						{
							LinePen.DashStyle=DashStyle.Dot;
						}
						Grp.DrawLine(LinePen, startPoint, endPoint);
					}
				}
				else if(ObjArray[objindex].ObjectName.StartsWith("rectangle", StringComparison.OrdinalIgnoreCase))
				{
					// Both corners are converted to pixels, then swapped where needed so the
					// rectangle always has non-negative width and height whichever corner was
					// stored first.
					float rectx1 = BlockPoint.X + ObjArray[objindex].startXposition * Grp.DpiX / 25.4f;
					float recty1 = BlockPoint.Y + ObjArray[objindex].startYposition * Grp.DpiX / 25.4f;
					float rectx2 = BlockPoint.X + ObjArray[objindex].endXposition * Grp.DpiX / 25.4f;
					float recty2 = BlockPoint.Y + ObjArray[objindex].endYposition * Grp.DpiX / 25.4f;
					float linewidth = ObjArray[objindex].lineWidth * Grp.DpiX / 25.4f;
					if(rectx1 > rectx2)
					{
						float tempv=rectx1;
						rectx1=rectx2;
						rectx2=tempv;
					}
					if(recty1 > recty2)
					{
						float tempv=recty1;
						recty1=recty2;
						recty2=tempv;
					}
					RectangleF rect = RectangleF.FromLTRB(rectx1, recty1, rectx2, recty2);
					
					// Unlike lines, any value outside 0–3 falls back to a dotted outline here.
					DashStyle lineDashStyle;
					if(ObjArray[objindex].lineDashStyle == 0)
					{
						lineDashStyle=DashStyle.Solid;
					}
					else if(ObjArray[objindex].lineDashStyle == 1)
					{
						lineDashStyle=DashStyle.Dash;
					}
					else if(ObjArray[objindex].lineDashStyle == 2)
					{
						lineDashStyle=DashStyle.DashDot;
					}
					else if(ObjArray[objindex].lineDashStyle == 3)
					{
						lineDashStyle=DashStyle.DashDotDot;
					}
					else
					{
						lineDashStyle=DashStyle.Dot;
					}
					Color LineColor = ObjArray[objindex].lineColor;
					
					// A filled shape uses lineColor as its brush and ignores the dash style and
					// line width. rectangleclass 0 is a plain rectangle, 1 is rounded with
					// cornerRadius converted from mm, and any other value is an ellipse.
					if(ObjArray[objindex].fillRectangle)
					{
						if(ObjArray[objindex].rectangleclass == 0)
						{
							
							using (SolidBrush br = new SolidBrush(LineColor))
							{
								Grp.FillRectangle(br, rect);
							}
						}
						else if(ObjArray[objindex].rectangleclass == 1)
						{
							float cornerradius = ObjArray[objindex].cornerRadius * Grp.DpiX / 25.4f;


							using (SolidBrush br = new SolidBrush(LineColor))
							{
							    CommonClass.FillRoundRectangle(Grp, br, rect, cornerradius);
							}
						}
						else
						{
							using (SolidBrush br = new SolidBrush(LineColor))
							{
								Grp.FillEllipse(br, rect);
							}
						}
					}
					else
					{
						if(ObjArray[objindex].rectangleclass == 0)
						{

							using (Pen LinePen = new Pen(LineColor, linewidth))
							{
								
								LinePen.DashStyle=lineDashStyle;
								// The plain outline adds 1 pixel to its width and height so it
								// spans rectx1 through rectx2 inclusive. The rounded and ellipse
								// outlines use rect unchanged.
								Grp.DrawRectangle(LinePen, rectx1, recty1, rectx2-rectx1+1, recty2-recty1+1);
							}
						}
						else if (ObjArray[objindex].rectangleclass == 1)
						{
							float cornerradius = ObjArray[objindex].cornerRadius * Grp.DpiX / 25.4f;
							using (Pen LinePen = new Pen(LineColor, linewidth))
							{
								LinePen.DashStyle=lineDashStyle;
							    CommonClass.DrawRoundRectangle(Grp, LinePen, rect, cornerradius);
							}
						}
						else
						{
							
							using (Pen LinePen = new Pen(LineColor, linewidth))
							{
								LinePen.DashStyle=lineDashStyle;
								Grp.DrawEllipse(LinePen, rect);
							}
						}
					}
				}
				else if(ObjArray[objindex].ObjectName.StartsWith("image", StringComparison.OrdinalIgnoreCase))
				{
					Rectangle exchangeRect = new Rectangle();
					// Images get the Graphics dpi and a scale factor of 1.
					DrawImageObject(Grp,BlockPoint,ObjArray[objindex],Grp.DpiX,1f,out exchangeRect);
				}
				else if(ObjArray[objindex].ObjectName.StartsWith("RFID"))
				{
					// Read-only RFID objects add no commands and do not count as RFID output for
					// the print counters.
					if(!ObjArray[objindex].ReadIDOnly)
					{
						// The object's resolved value, trimmed, becomes hexstring1, the payload as
						// hex text. HFblockcount is a first length estimate, and the
						// encoder-specific steps below replace it.
						string RFIDValue=ResolveVariableValues(ObjArray, ObjArray[objindex].datachild_IDs, ObjArray[objindex].Variables, ObjArray[objindex].processasciicontrolchar) ;
						RFIDValue=RFIDValue.Trim();
						string hexstring1="";
						int HFblockcount = 0;
						// Example: RFIDDatablock 0 gives 1 and RFIDDatablock 1 gives 3. This value
						// is sent only in the "C3" command of the non-type-4 branch.
						int RFIDDataSectionlength=ObjArray[objindex].RFIDDatablock*2+1;
						// Datatype 0 encodes text as hex using the selected encoding, and the
						// count is half the hex length. An RFIDTextencoding other than 0–2 leaves
						// hexstring1 empty.
						if(ObjArray[objindex].RFIDDatatype==0)
						{
							if(ObjArray[objindex].RFIDTextencoding == 0)//ASCII
							{
								hexstring1=GetHexString(RFIDValue, Encoding.ASCII);
							}
							else if(ObjArray[objindex].RFIDTextencoding == 1)//UTF8
							{
								hexstring1=GetHexString(RFIDValue, Encoding.UTF8);
							}
							else if(ObjArray[objindex].RFIDTextencoding == 2)//GB2312
							{
								hexstring1=GetHexString(RFIDValue, Encoding.GetEncoding("gb2312"));
							}

							HFblockcount=hexstring1.Length/2;
						}
						else if(ObjArray[objindex].RFIDDatatype==1)//hex
						{
							// Datatype 1 requires hex digits. On failure a warning is shown and
							// the method returns at once. Later objects are then not drawn and no
							// counter changes for this label.
							if(!CommonClass.IsHexadecimal(RFIDValue))
							{
								if(CommonClass.LannoVelLanguage.StartsWith("CHT"))
								{
									MessageBox.Show(null, "read/write data:\""+RFIDValue+"\" is not hexadecimal digit", "警告",MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,MessageBoxOptions.ServiceNotification);
								}
								else if(CommonClass.LannoVelLanguage.StartsWith("CHS"))
								{
									MessageBox.Show(null, "读写数据:\""+RFIDValue+"\" 不是十六进制数值", "警告",MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,MessageBoxOptions.ServiceNotification);
								}
								else
								{
									MessageBox.Show(null, "读写数据:\""+RFIDValue+"\" 不是十六进制数值", "Warning",MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,MessageBoxOptions.ServiceNotification);
								}
                                return "barcode_xianshi";
							}
							// An odd-length value is padded with one digit based on DataAlignment:
							// 0 appends "0", 1 prepends "0", 2 appends "F" and 3 prepends "F".
							// Example: "ABC" with alignment 1 becomes "0ABC" with count (3 + 1) /
							// 2 = 2.
							if(RFIDValue.Length%2==0)
							{
								hexstring1=RFIDValue;
								HFblockcount= RFIDValue.Length/2;
							}
							else
							{
								if(ObjArray[objindex].DataAlignment==0)
								{
									hexstring1=RFIDValue+"0";
								}
								else if(ObjArray[objindex].DataAlignment==1)
								{
									hexstring1="0"+RFIDValue;
								}
								else if(ObjArray[objindex].DataAlignment==2)
								{
									hexstring1=RFIDValue+"F";
								}
								else if(ObjArray[objindex].DataAlignment==3)
								{
									hexstring1="F"+RFIDValue;
								}
								HFblockcount=(RFIDValue.Length+1)/2;
							}
						}
						else if(ObjArray[objindex].RFIDDatatype==2)
						{
							// Datatype 2 builds the record set inside a header that depends on
							// RFIDEncodertype: "03" for 1, "03A0" for 2 and "0193" otherwise.
							string NDEFsign="0193";
							if(ObjArray[objindex].RFIDEncodertype==1)
							{
								NDEFsign="03";
							}
							else if(ObjArray[objindex].RFIDEncodertype==2)
							{
								NDEFsign="03A0";
							}
							string RFIDValueH="";
							string RFIDEnd="FE";
							// One part gives a single record. Several parts get a distinct prefix
							// for the first, middle and last part. Lengths are written as two hex
							// digits, so 10 becomes "0A".
							string[] stringArray = RFIDValue.Split(new string[] {"NDEFT54553474E2D38"}, StringSplitOptions.None);
							if(stringArray.Length==1)
							{
								string gzhm_head="03";
								string RFIDValueH1="";
								// The leading marker of each part chooses the head value and how
								// many characters to drop before the rest is converted to UTF-8
								// hex. A part must be at least as long as that drop count, or
								// Substring throws. A part with no known marker adds no payload
								// and keeps head "03".
								if(stringArray[0].StartsWith("010F6A73"))
								{
									gzhm_head="7A6A736D";
									RFIDValueH1=stringArray[0].Substring(11, stringArray[0].Length-11);
									RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
								}
								else if(stringArray[0].StartsWith("020F6A73"))
								{
									gzhm_head="7A6A7377";
									RFIDValueH1=stringArray[0].Substring(12, stringArray[0].Length-12);
									RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
								}
								else if(stringArray[0].StartsWith("0F6A73"))
								{
									gzhm_head="03";
									RFIDValueH1=stringArray[0].Substring(7, stringArray[0].Length-7);
									RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
								}
								else if(stringArray[0].StartsWith("56567663"))
								{
									gzhm_head="7A6A7363";
									RFIDValueH1=stringArray[0].Substring(8, stringArray[0].Length-8);
									RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
								}
								// The record length is the payload byte count plus one, in two hex
								// digits. Example: 20 hex digits give 10 + 1 = 11, written "0B".
								int RFIDHvalueLength = RFIDValueH1.Length/2+1;
								RFIDValueH = "D101"+RFIDHvalueLength.ToString("X2")+"T54553474E2D38"+gzhm_head+RFIDValueH1;
							}
							else if(stringArray.Length>=2)
							{
								RFIDValueH="";
								for(int i=0;i<stringArray.Length;i++)
								{
									string gzhm_head="03";
									string RFIDValueH1="";
									if(stringArray[i].StartsWith("010F6A73"))
									{
										gzhm_head="7A6A736D";
										RFIDValueH1=stringArray[i].Substring(11, stringArray[i].Length-11);
										RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
									}
									else if(stringArray[i].StartsWith("020F6A73"))
									{
										gzhm_head="7A6A7377";
										RFIDValueH1=stringArray[i].Substring(12, stringArray[i].Length-12);
										RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
									}
									else if(stringArray[i].StartsWith("0F6A73"))
									{
										gzhm_head="03";
										RFIDValueH1=stringArray[i].Substring(7, stringArray[i].Length-7);
										RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
									}
									else if(stringArray[i].StartsWith("56567663"))
									{
										gzhm_head="7A6A7363";
										RFIDValueH1=stringArray[i].Substring(8, stringArray[i].Length-8);
										RFIDValueH1=StringToHexString(RFIDValueH1, "utf-8");
									}
									int RFIDHvalueLength = RFIDValueH1.Length/2+1;
									// With exactly two parts, the second part takes the last-part
									// prefix "1193", so no middle prefix "1093" is written.
									if(i==0)
									{
										RFIDValueH=RFIDValueH+"0193"+RFIDHvalueLength.ToString("X2")+"T54553474E2D38"+gzhm_head+RFIDValueH1;
									}
									else if(i==stringArray.Length-1)
									{
										RFIDValueH=RFIDValueH+"1193"+RFIDHvalueLength.ToString("X2")+"T54553474E2D38"+gzhm_head+RFIDValueH1;
									}
									else
									{
										RFIDValueH=RFIDValueH+"1093"+RFIDHvalueLength.ToString("X2")+"T54553474E2D38"+gzhm_head+RFIDValueH1;
									}
								}
							}
							
							// The total length is half the character count of the assembled
							// records. Example: 40 characters give 20, written "14". A value above
							// 255 prints as three hex digits.
							int RFIDHlength=RFIDValueH.Length/2;
							hexstring1=NDEFsign+RFIDHlength.ToString("X2")+RFIDValueH+RFIDEnd;
						}
						else if(ObjArray[objindex].RFIDDatatype==3)//NDEF格式_文本
						{
							// Unlike datatype 0, any RFIDTextencoding other than 0 or 1 falls back
							// to gb2312 here, so the payload is never empty because of an unknown
							// encoding value.
							string RFIDValueH="";
							if(ObjArray[objindex].RFIDTextencoding == 0)
							{
								RFIDValueH=StringToHexString(RFIDValue, "ascii");
							}
							else if(ObjArray[objindex].RFIDTextencoding == 1)
							{
								RFIDValueH=StringToHexString(RFIDValue, "utf-8");
							}
							else
							{
								RFIDValueH=StringToHexString(RFIDValue, "gb2312");
							}
							int TLVlength=0;
							int RFIDEncodertype2=0;
							string RFIDEnd="FE";
							int RFIDNDEFHeadlength = RFIDValueH.Length/2;
							// The length form depends on the payload size in bytes. Below 248,
							// two-digit hex lengths follow "03". Above 248, "03FF" is
							// followed by four-digit lengths. Exactly 248 takes the last branch.
							// Example: 5 bytes give 8 and 12, written "08" and "0C".
							if(RFIDNDEFHeadlength<248)
							{
								RFIDEncodertype2=RFIDNDEFHeadlength+3;
								TLVlength=RFIDEncodertype2+4;
								if(ObjArray[objindex].RFIDTextencoding == 0)
								{
									// Encodings 0 and 1 produce the same string. Encoding 2
									// differs only in the fixed marker after the record length.
									hexstring1="03"+TLVlength.ToString("X2")+"D101"+RFIDEncodertype2.ToString("X2")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else if(ObjArray[objindex].RFIDTextencoding == 1)
								{
									hexstring1="03"+TLVlength.ToString("X2")+"D101"+RFIDEncodertype2.ToString("X2")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else
								{
									hexstring1="03"+TLVlength.ToString("X2")+"D101"+RFIDEncodertype2.ToString("X2")+"5401656E"+RFIDValueH+RFIDEnd;
								}
							}
							else if(RFIDNDEFHeadlength>248)
							{
								RFIDEncodertype2=RFIDNDEFHeadlength+3;
								TLVlength=RFIDEncodertype2+7;
								if(ObjArray[objindex].RFIDTextencoding == 0)
								{
									hexstring1="03FF"+TLVlength.ToString("X4")+"D1014554"+RFIDEncodertype2.ToString("X4")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else if(ObjArray[objindex].RFIDTextencoding == 1)
								{
									hexstring1="03FF"+TLVlength.ToString("X4")+"D1014554"+RFIDEncodertype2.ToString("X4")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else
								{
									hexstring1="03FF"+TLVlength.ToString("X4")+"D1014554"+RFIDEncodertype2.ToString("X4")+"5401656E"+RFIDValueH+RFIDEnd;
								}
							}
							else
							{
								// In the exactly-248 case no TLV length is written, only the fixed
								// "0003D101" header and the record length.
								RFIDEncodertype2=RFIDNDEFHeadlength+3;
								if(ObjArray[objindex].RFIDTextencoding == 0)
								{
									hexstring1="0003D101"+RFIDEncodertype2.ToString("X2")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else if(ObjArray[objindex].RFIDTextencoding == 1)
								{
									hexstring1="0003D101"+RFIDEncodertype2.ToString("X2")+"5402656E"+RFIDValueH+RFIDEnd;
								}
								else
								{
									hexstring1="0003D101"+RFIDEncodertype2.ToString("X2")+"5401656E"+RFIDValueH+RFIDEnd;
								}
							}
							// Encoder type 2 puts "0193" in front of the finished TLV.
							if(ObjArray[objindex].RFIDEncodertype==2)
							{
								hexstring1="0193"+hexstring1;
							}
						}
						else if(ObjArray[objindex].RFIDDatatype==4)
						{
							string RFIDValueH="";
							// The length after "D101" leaves out the prefix. Both lengths are
							// counted again from the encoded bytes below.
							int RFIDNDEFHeadlength = RFIDValue.Length;
							RFIDValue="736D7570"+RFIDValue;
							int TLVlength = RFIDValue.Length+3;
							if(ObjArray[objindex].RFIDTextencoding == 0)
							{
								RFIDValueH=StringToHexString(RFIDValue, "ascii");
							}
							else if(ObjArray[objindex].RFIDTextencoding == 1)
							{
								RFIDValueH=StringToHexString(RFIDValue, "utf-8");
							}
							else
							{
								RFIDValueH=StringToHexString(RFIDValue, "gb2312");
							}
							// A character outside ASCII encodes to more than one byte. The prefix
							// is 8 bytes.
							TLVlength=RFIDValueH.Length/2+3;
							// Example: value "ABCD" in ASCII encodes "736D7570ABCD", 12 bytes.
							// TLVlength is 12 + 3 = 15 ("0F"), and the record length is 12 - 8 = 4
							// ("04").
							RFIDNDEFHeadlength=RFIDValueH.Length/2-8;
							hexstring1="03"+TLVlength.ToString("X2")+"D101"+RFIDNDEFHeadlength.ToString("X2")+RFIDValueH+"FE";
							if(ObjArray[objindex].RFIDEncodertype==2)
							{
								hexstring1="0193"+hexstring1;
							}
						}
						else if(ObjArray[objindex].RFIDDatatype==5)
						{
							string RFIDValueD="";
							string RFIDValueH="";
							// Exactly two lines are joined with a fixed three-byte separator. With
							// three or more lines, only the first is kept, and with no non-empty
							// line no data is written between the header and the trailer.
							string[] stringArray = RFIDValue.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
							if(stringArray.Length==2)
							{
								// The separator bytes are decoded with the system default encoding
								// and then re-encoded as ASCII hex, so they survive only as far as
								// that round trip allows.
								RFIDValueD=stringArray[0]+Encoding.Default.GetString(new byte[]{0x52,0x15,0x25})+stringArray[1];
							}
							else if(stringArray.Length>0)
							{
								RFIDValueD=stringArray[0];
							}
							RFIDValueH=StringToHexString(RFIDValueD, "ascii");
							// Datatype 5 uses a fixed header and trailer and writes no length
							// field.
							hexstring1="0193FF"+RFIDValueH+"FE";
						}
						
						// Encoder types 0 and 4 pad the hex to a multiple of 8 digits when
						// Datalengthdoublewords is set, or to a multiple of 4 otherwise. Example:
						// 10 digits become 16 with count 8, or 12 with count 6. A DataAlignment
						// outside 0–3 adds no padding but keeps the rounded-up count.
						if(ObjArray[objindex].RFIDEncodertype==0||ObjArray[objindex].RFIDEncodertype==4)
						{
							if(ObjArray[objindex].Datalengthdoublewords)
							{
								int zhenshangshu = Convert.ToInt32(Math.Ceiling((double)(hexstring1.Length / 8.0f)));
								int buzushu = (zhenshangshu*8)-hexstring1.Length;
								if(buzushu>0)
								{
									for(int i=0; i<buzushu; i++)
									{
										if(ObjArray[objindex].DataAlignment==0)
										{
											hexstring1=hexstring1+"0";
										}
										else if(ObjArray[objindex].DataAlignment==1)
										{
											hexstring1="0"+hexstring1;
										}
										else if(ObjArray[objindex].DataAlignment==2)
										{
											hexstring1=hexstring1+"F";
										}
										else if(ObjArray[objindex].DataAlignment==3)
										{
											hexstring1="F"+hexstring1;
										}
									}
								}
								HFblockcount=zhenshangshu*4;
							}
							else
							{
								int zhenshangshu = Convert.ToInt32(Math.Ceiling((double)(hexstring1.Length / 4.0f)));
								int buzushu = (zhenshangshu*4)-hexstring1.Length;
								if(buzushu >0)
								{
									for(int i=0; i<buzushu; i++)
									{
										if(ObjArray[objindex].DataAlignment==0)
										{
											hexstring1=hexstring1+"0";
										}
										else if(ObjArray[objindex].DataAlignment==1)
										{
											hexstring1="0"+hexstring1;
										}
										else if(ObjArray[objindex].DataAlignment==2)
										{
											hexstring1=hexstring1+"F";
										}
										else if(ObjArray[objindex].DataAlignment==3)
										{
											hexstring1="F"+hexstring1;
										}
									}
								}
								HFblockcount=zhenshangshu*2;
							}
							
							// Three keys are gathered. acckyeold comes from the new access
							// password, acckeyold from the old access password and dstkeynew from
							// the kill password. Each can be replaced by a data-table column from
							// row currentRecordIndex - 2, so record 3 reads row 1. DBNull becomes
							// "" and a non-string value throws.
							string acckyeold=ObjArray[objindex].RFIDaccessnewpwd;
							if(ObjArray[objindex].accesspwdfromdatabase && this.currentRecordIndex>1)
							{
								object arrobj = this.dataTable.Rows[this.currentRecordIndex-2][ObjArray[objindex].accesspwdfield];
								if(arrobj != System.DBNull.Value)
								{
									acckyeold=(string)arrobj;
								}
								else
								{
									acckyeold="";
								}
							}
							string acckeyold=ObjArray[objindex].RFIDaccessoldpwd;
							if(ObjArray[objindex].oldpwdfromdatabase && this.currentRecordIndex>1)
							{
								object arrobj = this.dataTable.Rows[this.currentRecordIndex-2][ObjArray[objindex].oldpwdfield];
								if(arrobj != System.DBNull.Value)
								{
									acckeyold=(string)arrobj;
								}
								else
								{
									acckeyold="";
								}
							}
							string dstkeynew=ObjArray[objindex].RFIDkillpwd;
							if(ObjArray[objindex].killpwdfromdatabase && this.currentRecordIndex>1)
							{
								object arrobj = this.dataTable.Rows[this.currentRecordIndex-2][ObjArray[objindex].killpwdfield];
								if(arrobj != System.DBNull.Value)
								{
									dstkeynew=(string)arrobj;
								}
								else
								{
									dstkeynew="";
								}
							}

							// Every RFID object of type 0 or 4 starts its block with "A3" and its
							// retry count.
							RFIDDataValue=RFIDDataValue+"A3"+ObjArray[objindex].RFIDerrortimes+"\r\n";
							// This branch runs for encoder type 4 or when the global working mode
							// is 2. It reads its area controls from labelObjects at the same
							// index, so labelObjects and ObjArray must line up.
							if(ObjArray[objindex].RFIDEncodertype==4 || CommonClass.rfidworkingmode==2)
							{
								
								// Unlock commands use the old access key only when it is exactly 8
								// characters and not "00000000".
								if(acckeyold.Length==8 && string.Compare(acckeyold, "00000000")!=0)
								{
									if(labelObjects[objindex].RFIDtidcontrol==3 || labelObjects[objindex].RFIDepccontrol==3
									   || labelObjects[objindex].RFIDuser0control==5
									   || labelObjects[objindex].RFIDsecuritycontrol==3)
									{
										// "C2" pairs the old and new keys when any area control
										// has its listed trigger value. The area-specific commands
										// that follow each use their own threshold.
										RFIDDataValue=RFIDDataValue+"C2"+acckeyold+","+acckyeold+"\r\n";
									}
									if(labelObjects[objindex].RFIDtidcontrol >1)
									{
										RFIDDataValue=RFIDDataValue+"C6"+acckeyold+"\r\n";
									}
									if(labelObjects[objindex].RFIDsecuritycontrol >1)
									{
										RFIDDataValue=RFIDDataValue+"CA"+acckeyold+"\r\n";
									}
									if(labelObjects[objindex].RFIDepccontrol >1)
									{
										RFIDDataValue=RFIDDataValue+"C8"+acckeyold+"\r\n";
									}
									if(labelObjects[objindex].RFIDuser0control >3)
									{
										RFIDDataValue=RFIDDataValue+"CC"+acckeyold+"\r\n";
									}
								}
								
								// Data is written from block index 0 with the padded count.
								// RFIDDatablock 0 and 1 give the same line, and any other value
								// writes no data in this branch.
								if(!string.IsNullOrEmpty(hexstring1))
								{
									int RFIDblockindex = 0;
									if(labelObjects[objindex].RFIDDatablock==0)
									{
										RFIDDataValue=RFIDDataValue+"C3"+HFblockcount+","+RFIDblockindex+","+hexstring1+"\r\n";
									}
									else if(labelObjects[objindex].RFIDDatablock==1)
									{
										RFIDDataValue=RFIDDataValue+"C3"+HFblockcount+","+RFIDblockindex+","+hexstring1+"\r\n";
									}
								}
								
								//killkey
								if(labelObjects[objindex].usekillpwd)
								{
									// The kill password is written whenever usekillpwd is set,
									// even if it resolved to "".
									RFIDDataValue=RFIDDataValue+"C7"+dstkeynew+"\r\n";
								}
								//access key
								if(acckyeold.Length==8 && string.Compare(acckyeold, "00000000")!=0)
								{
									RFIDDataValue=RFIDDataValue+"C2"+acckeyold+","+acckyeold+"\r\n";
									if(labelObjects[objindex].RFIDsecuritycontrol==1)
									{
										RFIDDataValue=RFIDDataValue+"C9"+acckyeold+"\r\n";
									}
									if(labelObjects[objindex].RFIDtidcontrol==1)
									{
										RFIDDataValue=RFIDDataValue+"CE"+acckyeold+"\r\n";
									}
									if(labelObjects[objindex].RFIDepccontrol==1)
									{
										RFIDDataValue=RFIDDataValue+"CB"+acckyeold+"\r\n";
									}
									if(labelObjects[objindex].RFIDuser0control>=1 && labelObjects[objindex].RFIDuser0control<=3)
									{
										RFIDDataValue=RFIDDataValue+"CD"+labelObjects[objindex].RFIDuser0control.ToString()+","+acckyeold+"\r\n";
									}
								}
								// The reset flag takes precedence over "B4". "B4" is sent only
								// when the old write password or the read password differs from
								// "00000000".
								if(labelObjects[objindex].RFIDgjbresetreadpwd)
								{
									RFIDDataValue=RFIDDataValue+"B2\r\n";
								}
								else if(string.Compare(labelObjects[objindex].RFIDgjboldwritepwd, "00000000") !=0
								        ||string.Compare(labelObjects[objindex].RFIDgjbreadpwd, "00000000") !=0)
								{
									RFIDDataValue=RFIDDataValue+"B4"+labelObjects[objindex].RFIDgjboldwritepwd+","+labelObjects[objindex].RFIDgjbreadpwd+"\r\n";
								}
								// "B5" is sent when either the old or the new write password is
								// not the all-zero default.
								if(string.Compare(labelObjects[objindex].RFIDgjboldwritepwd, "00000000") !=0
								        ||string.Compare(labelObjects[objindex].RFIDgjbnewwritepwd, "00000000") !=0)
								{
									RFIDDataValue=RFIDDataValue+"B5"+labelObjects[objindex].RFIDgjboldwritepwd+","+labelObjects[objindex].RFIDgjbnewwritepwd+"\r\n";
								}
								
								// This branch always ends with exactly one of "B9"/"BB" and
								// exactly one of "BC"/"BD".
								if(labelObjects[objindex].RFIDgjbepcencode)
								{
									RFIDDataValue=RFIDDataValue+"B9\r\n";
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"BB\r\n";
								}
								if(labelObjects[objindex].RFIDgjbuserencode)
								{
									RFIDDataValue=RFIDDataValue+"BC\r\n";
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"BD\r\n";
								}
								
							}
							else
							{
								// For each of the five areas in turn, control 2, 5 or 6 adds "C0"
								// with the old key before the data, and control 4 adds "C4". The
								// matching loop after the data adds "C1" for 1 or 5 and "CF" for 3
								// or 6 with the new key. So value 5 emits "C0" then "C1", and
								// value 6 emits "C0" then "CF".
								if(ObjArray[objindex].RFIDepccontrol==2 || ObjArray[objindex].RFIDepccontrol==5 || ObjArray[objindex].RFIDepccontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"C0"+acckeyold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDepccontrol==4)
								{
									RFIDDataValue=RFIDDataValue+"C4"+acckeyold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDusercontrol==2 || ObjArray[objindex].RFIDusercontrol==5 || ObjArray[objindex].RFIDusercontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"C0"+acckeyold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDusercontrol==4)
								{
									RFIDDataValue=RFIDDataValue+"C4"+acckeyold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDtidcontrol==2 || ObjArray[objindex].RFIDtidcontrol==5 || ObjArray[objindex].RFIDtidcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"C0"+acckeyold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDtidcontrol==4)
								{
									RFIDDataValue=RFIDDataValue+"C4"+acckeyold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDaccesspwdcontrol==2 || ObjArray[objindex].RFIDaccesspwdcontrol==5 || ObjArray[objindex].RFIDaccesspwdcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"C0"+acckeyold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDaccesspwdcontrol==4)
								{
									RFIDDataValue=RFIDDataValue+"C4"+acckeyold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDkillpwdcontrol==2 || ObjArray[objindex].RFIDkillpwdcontrol==5 || ObjArray[objindex].RFIDkillpwdcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"C0"+acckeyold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDkillpwdcontrol==4)
								{
									RFIDDataValue=RFIDDataValue+"C4"+acckeyold+"\r\n";
								}
								
								if(!string.IsNullOrEmpty(hexstring1))
								{
									// Unlike the type 4 branch, this write sends the section
									// length worked out from RFIDDatablock instead of block index
									// 0.
									RFIDDataValue=RFIDDataValue+"C3"+HFblockcount+","+RFIDDataSectionlength+","+hexstring1+"\r\n";
								}
								
								if(ObjArray[objindex].usekillpwd)
								{
									RFIDDataValue=RFIDDataValue+"C7"+dstkeynew+"\r\n";
								}
								if(ObjArray[objindex].RFIDepccontrol==1 || ObjArray[objindex].RFIDepccontrol==5)
								{
									RFIDDataValue=RFIDDataValue+"C1"+acckyeold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDepccontrol==3 || ObjArray[objindex].RFIDepccontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"CF"+acckyeold+"\r\n";
								}
								if(ObjArray[objindex].RFIDusercontrol==1 || ObjArray[objindex].RFIDusercontrol==5)
								{
									RFIDDataValue=RFIDDataValue+"C1"+acckyeold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDusercontrol==3 || ObjArray[objindex].RFIDusercontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"CF"+acckyeold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDtidcontrol==1 || ObjArray[objindex].RFIDtidcontrol==5)
								{
									RFIDDataValue=RFIDDataValue+"C1"+acckyeold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDtidcontrol==3 || ObjArray[objindex].RFIDtidcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"CF"+acckyeold+"\r\n";
								}
								
								
								if(ObjArray[objindex].RFIDaccesspwdcontrol==1 || ObjArray[objindex].RFIDaccesspwdcontrol==5)
								{
									RFIDDataValue=RFIDDataValue+"C1"+acckyeold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDaccesspwdcontrol==3 || ObjArray[objindex].RFIDaccesspwdcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"CF"+acckyeold+"\r\n";
								}
								
								if(ObjArray[objindex].RFIDkillpwdcontrol==1 || ObjArray[objindex].RFIDkillpwdcontrol==5)
								{
									RFIDDataValue=RFIDDataValue+"C1"+acckyeold+"\r\n";
								}
								else if(ObjArray[objindex].RFIDkillpwdcontrol==3 || ObjArray[objindex].RFIDkillpwdcontrol==6)
								{
									RFIDDataValue=RFIDDataValue+"CF"+acckyeold+"\r\n";
								}
							}
						}
						else if(ObjArray[objindex].RFIDEncodertype==1)
						{
							// Encoder type 1 prefixes NDEF datatypes 2–4 and forces start block 0
							// and alignment 0. These assignments change the object itself, so they
							// persist into later labels and copies.
							if(ObjArray[objindex].RFIDDatatype>=2 && ObjArray[objindex].RFIDDatatype<=4)
							{
								hexstring1="940061"+hexstring1;
								ObjArray[objindex].HFstartblock=0;
								ObjArray[objindex].DataAlignment=0;
							}
							
							// Padding is to a multiple of 8 hex digits, and zhenshangshu counts
							// those 8-digit groups.
							int zhenshangshu = Convert.ToInt32(Math.Ceiling((double)(hexstring1.Length / 8.0f)));
							int buzushu = (zhenshangshu*8)-hexstring1.Length;
							if(buzushu>0)
							{
								for(int i=0; i<buzushu; i++)
								{
									if(ObjArray[objindex].DataAlignment==0)
									{
										hexstring1=hexstring1+"0";
									}
									else if(ObjArray[objindex].DataAlignment==1)
									{
										hexstring1="0"+hexstring1;
									}
									else if(ObjArray[objindex].DataAlignment==2)
									{
										hexstring1=hexstring1+"F";
									}
									else if(ObjArray[objindex].DataAlignment==3)
									{
										hexstring1="F"+hexstring1;
									}
								}
							}
							// The first HF object on the label writes the header. Later HF objects
							// of any type 1–3 skip it.
							if(!HFences)
							{
								RFIDDataValue=RFIDDataValue+"Q3ILY"+ObjArray[objindex].RFIDEncodertype+","+ObjArray[objindex].RFIDerrortimes+","+ObjArray[objindex].HFmodulepower+"\r\n";
								if(ObjArray[objindex].HFreadverifylabel)
								{
									RFIDDataValue=RFIDDataValue+"F103100002FF79";
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"F103010001FF79";
								}
								HFences=true;
							}
							if(hexstring1.Length>0)
							{
								// When labelfiscs is above 1, the data is split into chunks of 32
								// hex digits (four groups), each sent as a numbered "!" command,
								// with the start block advancing 4 per chunk. Example: 40 digits
								// make 5 groups and 2 chunks: 32 digits (count 4) at HFstartblock,
								// then 8 digits (count 1) at HFstartblock + 4.
								if(this.labelfiscs>1)
								{
									int HFzhenshu = Convert.ToInt32(Math.Ceiling((double)(zhenshangshu / 4.0f)));
									int StartBlock = 4;
									for(int i=0;i<HFzhenshu ;i++)
									{
										StartBlock=ObjArray[objindex].HFstartblock+(i*4);
										string EncodingString="";
										if(i!=HFzhenshu-1)
										{
											EncodingString=hexstring1.Substring(i*32,32);
										}
										else
										{
											EncodingString=hexstring1.Substring(i*32);
										}
										int EncodingterBytenum = Convert.ToInt32(Math.Ceiling((double)(EncodingString.Length/ 8.0f)));
										RFIDDataValue=RFIDDataValue+"\r\n"+"!"+RFIDDatomicity.ToString()+"IL3"+1+","+StartBlock+","+EncodingterBytenum+","+EncodingString+"\r\n";
										RFIDDatomicity++;
									}
								}
								else
								{
									// Otherwise a single "F103" line carries the start block, the
									// group count and all the data.
									RFIDDataValue=RFIDDataValue+"F103"+ObjArray[objindex].HFstartblock+","+zhenshangshu+","+hexstring1+"\r\n";
								}
							}
							// The control value must be exactly two characters. Area 1 and area 2
							// choose different command codes, and any other area writes nothing.
							if(!string.IsNullOrEmpty(ObjArray[objindex].Controlvalue15693) && ObjArray[objindex].Controlvalue15693.Length==2 && ObjArray[objindex].Controlarea15693 >0)
							{
								if(ObjArray[objindex].Controlarea15693==1)
								{
								    RFIDDataValue = RFIDDataValue + "F05F1" + ObjArray[objindex].Controlvalue15693 + "\r\n";
								}
								else if(ObjArray[objindex].Controlarea15693==2)
								{
								    RFIDDataValue = RFIDDataValue + "F05F0" + ObjArray[objindex].Controlvalue15693 + "\r\n";
								}
							}
						}
						else if(ObjArray[objindex].RFIDEncodertype==2)//mifare1k/s50
						{
							// Encoder type 2 prefixes NDEF datatypes 2–4 and forces start block 1
							// and alignment 0. Like type 1, this changes the object's fields
							// permanently.
							if(ObjArray[objindex].RFIDDatatype>=2 && ObjArray[objindex].RFIDDatatype<=4)
							{
								hexstring1="0161"+hexstring1;
								ObjArray[objindex].HFstartblock=1;
								ObjArray[objindex].DataAlignment=0;
							}
							
							// Here each written block takes 32 hex digits, so the payload is
							// padded to a multiple of 32 and zhenshangshu is the number of blocks.
							int zhenshangshu = Convert.ToInt32(Math.Ceiling((double)(hexstring1.Length / 32.0f)));
							int buzushu = (zhenshangshu*32)-hexstring1.Length;
							if(buzushu>0)
							{
								for(int i=0; i<buzushu; i++)
								{
									if(ObjArray[objindex].DataAlignment==0)
									{
										hexstring1=hexstring1+"0";
									}
									else if(ObjArray[objindex].DataAlignment==1)
									{
										hexstring1="0"+hexstring1;
									}
									else if(ObjArray[objindex].DataAlignment==2)
									{
										hexstring1=hexstring1+"F";
									}
									else if(ObjArray[objindex].DataAlignment==3)
									{
										hexstring1="F"+hexstring1;
									}
								}
							}
							if(!HFences)
							{
								RFIDDataValue=RFIDDataValue+"Q3ILY"+ObjArray[objindex].RFIDEncodertype+","+ObjArray[objindex].RFIDerrortimes+","+ObjArray[objindex].HFmodulepower+"\r\n";
								if(ObjArray[objindex].HFreadverifylabel)
								{
									RFIDDataValue=RFIDDataValue+"F103100002FF79";
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"F103010001FF79";
								}
								HFences=true;
							}
							List<int> blockArray=new List<int>();
							if(hexstring1.Length>0)
							{
								// Before each block is written, a start block equal to a listed
								// value is moved up by one. Listed values are never adjacent, so
								// one step always lands on an unlisted block. Example: start 1
								// with three blocks writes blocks 1, 2 and then 4, skipping 3.
								int[] blockrang = { 0,3,7,11,15,19,23,27,31,35,39,43,47,51,55,59,63};
								int HFzhenshu = zhenshangshu;
								int StartBlock = ObjArray[objindex].HFstartblock;
								for(int i=0;i<HFzhenshu ;i++)
								{
									for(int j=0 ; j< blockrang.Length ; j++)
									{
										if(StartBlock==blockrang[j])
										{
											StartBlock=StartBlock+1;
											break;
										}
									}
									string EncodingString="";
									if(i!=HFzhenshu-1)
									{
										EncodingString=hexstring1.Substring(i*32,32);
									}
									else
									{
										EncodingString=hexstring1.Substring(i*32);
									}
									// Each written block records its (StartBlock + 1) / 4 group,
									// with no duplicates and only values below 16. Blocks 1, 2 and
									// 4 give groups 0 and 1, which the key commands further down
									// use.
									int Sector=(StartBlock+1)/4;
									if(!blockArray.Contains(Sector) && Sector<16)
									{
										blockArray.Add(Sector);
									}
									// Blocks numbered 64 or more are dropped silently, and the
									// sequence counter does not advance for them.
									if(StartBlock<64)
									{
										RFIDDataValue=RFIDDataValue+"\r\n"+"!"+RFIDDatomicity.ToString()+"IL3"+1+","+StartBlock+","+EncodingString+"\r\n";
										RFIDDatomicity++;
										StartBlock=StartBlock+1;
									}
								}
							}
							// NDEF datatypes get a fixed set of "F103" lines for indices 1 to 15
							// and skip the key-change path.
							if(ObjArray[objindex].RFIDDatatype>=2 && ObjArray[objindex].RFIDDatatype<=4)
							{
								RFIDDataValue=RFIDDataValue+"F103000003";
								for(int i=1;i<=15;i++)
								{
									RFIDDataValue=RFIDDataValue+"F103160361"+i.ToString()+"000000000000FF078069";
								}
							}
							else if(ObjArray[objindex].Encrypt14443A && !string.IsNullOrEmpty(ObjArray[objindex].KEYAoldpwd) && !string.IsNullOrEmpty(ObjArray[objindex].KEYBoldpwd))
							{
								// A configured sector below 16 gets one key-change line. Otherwise
								// every group collected from the written blocks gets one.
								// KEYAB14443A 0 writes key A twice, 1 writes key B twice, and
								// other values write old A, new A and new B.
								if(ObjArray[objindex].Sector14443A<16)
								{
									if(ObjArray[objindex].KEYAB14443A==0 && !string.IsNullOrEmpty(ObjArray[objindex].KEYAnewpwd))
									{
										RFIDDataValue=RFIDDataValue+"F103160361"+ObjArray[objindex].Sector14443A+","+ObjArray[objindex].KEYAoldpwd+","+ObjArray[objindex].KEYAnewpwd+","+ObjArray[objindex].KEYAnewpwd+",FF078069";
									}
									else if(ObjArray[objindex].KEYAB14443A==1 && !string.IsNullOrEmpty(ObjArray[objindex].KEYBnewpwd))
									{
										RFIDDataValue=RFIDDataValue+"F103160361"+ObjArray[objindex].Sector14443A+","+ObjArray[objindex].KEYBoldpwd+","+ObjArray[objindex].KEYBnewpwd+","+ObjArray[objindex].KEYBnewpwd+",FF078069";
									}
									else if(!string.IsNullOrEmpty(ObjArray[objindex].KEYAnewpwd) && !string.IsNullOrEmpty(ObjArray[objindex].KEYBnewpwd))
									{
										RFIDDataValue=RFIDDataValue+"F103160361"+ObjArray[objindex].Sector14443A+","+ObjArray[objindex].KEYAoldpwd+","+ObjArray[objindex].KEYAnewpwd+","+ObjArray[objindex].KEYBnewpwd+",FF078069";
									}
									// The access suffix is appended even when no key line matched,
									// using the configured value or "40".
									if(ObjArray[objindex].Encrypt14443AControl)
									{
										RFIDDataValue=RFIDDataValue+"00"+ObjArray[objindex].Encrypt14443AControlvalue+"\r\n";
									}
									else
									{
										RFIDDataValue=RFIDDataValue+"0040\r\n";
									}
								}
								else if(blockArray.Count>0)
								{
									foreach(int i in blockArray)
									{
										if(ObjArray[objindex].KEYAB14443A==0 && !string.IsNullOrEmpty(ObjArray[objindex].KEYAnewpwd))
										{
											RFIDDataValue=RFIDDataValue+"F103160361"+i+","+ObjArray[objindex].KEYAoldpwd+","+ObjArray[objindex].KEYAnewpwd+","+ObjArray[objindex].KEYAnewpwd+",FF078069";
										}
										else if(ObjArray[objindex].KEYAB14443A==1 && !string.IsNullOrEmpty(ObjArray[objindex].KEYBnewpwd))
										{
											RFIDDataValue=RFIDDataValue+"F103160361"+i+","+ObjArray[objindex].KEYBoldpwd+","+ObjArray[objindex].KEYBnewpwd+","+ObjArray[objindex].KEYBnewpwd+",FF078069";
										}
										else if(!string.IsNullOrEmpty(ObjArray[objindex].KEYAnewpwd) && !string.IsNullOrEmpty(ObjArray[objindex].KEYBnewpwd))
										{
											RFIDDataValue=RFIDDataValue+"F103160361"+i+","+ObjArray[objindex].KEYAoldpwd+","+ObjArray[objindex].KEYAnewpwd+","+ObjArray[objindex].KEYBnewpwd+",FF078069";
										}
										if(ObjArray[objindex].Encrypt14443AControl)
										{
											RFIDDataValue=RFIDDataValue+"00"+ObjArray[objindex].Encrypt14443AControlvalue+"\r\n";
										}
										else
										{
											RFIDDataValue=RFIDDataValue+"0040\r\n";
										}
									}
								}
							}
						}
						else if(ObjArray[objindex].RFIDEncodertype==3)
						{
							// Encoder type 3 pads to 8-digit groups like type 1. It also chunks
							// when the group count exceeds 60, even if labelfiscs is 1 or less.
							int zhenshangshu = Convert.ToInt32(Math.Ceiling((double)(hexstring1.Length / 8.0f)));
							int buzushu = (zhenshangshu*8)-hexstring1.Length;
							if(buzushu > 0)
							{
								for(int i=0; i<buzushu; i++)
								{
									if(ObjArray[objindex].DataAlignment==0)
									{
										hexstring1=hexstring1+"0";
									}
									else if(ObjArray[objindex].DataAlignment==1)
									{
										hexstring1="0"+hexstring1;
									}
									else if(ObjArray[objindex].DataAlignment==2)
									{
										hexstring1=hexstring1+"F";
									}
									else if(ObjArray[objindex].DataAlignment==3)
									{
										hexstring1="F"+hexstring1;
									}
								}
							}
							if(!HFences)
							{
								RFIDDataValue=RFIDDataValue+"Q3ILY"+ObjArray[objindex].RFIDEncodertype+","+ObjArray[objindex].RFIDerrortimes+","+ObjArray[objindex].HFmodulepower+"\r\n";
								if(ObjArray[objindex].HFreadverifylabel)
								{
									RFIDDataValue=RFIDDataValue+"F103100002FF79";
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"F103010001FF79";
								}
								HFences=true;
							}
							if(hexstring1.Length>0)
							{
								if(this.labelfiscs>1 || zhenshangshu>60)
								{
										int HFzhenshu = Convert.ToInt32(Math.Ceiling((double)(zhenshangshu / 4.0f)));
										int StartBlock = 4;
										for(int i=0;i<HFzhenshu ;i++)
										{
											StartBlock=ObjArray[objindex].HFstartblock+(i*4);
											string EncodingString="";
											if(i!=HFzhenshu-1)
											{
												EncodingString=hexstring1.Substring(i*32,32);
											}
											else
											{
												EncodingString=hexstring1.Substring(i*32);
											}
											int EncodingterBytenum = Convert.ToInt32(Math.Ceiling((double)(EncodingString.Length/ 8.0f)));
											RFIDDataValue=RFIDDataValue+"\r\n"+"!"+RFIDDatomicity.ToString()+"IL3"+1+","+StartBlock+","+EncodingterBytenum+","+EncodingString+"\r\n";
											RFIDDatomicity++;
										}
								}
								else
								{
									RFIDDataValue=RFIDDataValue+"F103"+ObjArray[objindex].HFstartblock+","+zhenshangshu+","+hexstring1+"\r\n";
								}
							}
							// Locking appends a fixed command set for HFlabeltype 0, 2 or 3. Any
							// other type adds nothing.
							if(ObjArray[objindex].HFlocklabel)
							{
								if(ObjArray[objindex].HFlabeltype==0)
								{
									RFIDDataValue = RFIDDataValue + "F102040003FF79";
									RFIDDataValue = RFIDDataValue + "F18300FF00000001FFFFFFEB004500000000000000000000000000000000FFFFFF50FFFFFF00403F0000FFFFF900FFFFF7FFFFFF00E0E040010104FF00FF0000000000FF00020040";
								}
								else if(ObjArray[objindex].HFlabeltype==2)
								{
									RFIDDataValue = RFIDDataValue + "F102040003FF79";
									RFIDDataValue = RFIDDataValue + "F18400FF000000031BFF6B0065006100730028007200000000000001000000000001FFFF502000020000000000000000000000960000FF0000FF602000020000300030FFFF300001002004111000020000A000FF0000FF0000FF00C000FF0000";
								}
								else if(ObjArray[objindex].HFlabeltype==3)
								{
									RFIDDataValue = RFIDDataValue + "F102040003FF79";
								}
							}
						}
						// Any non-read-only RFID object counts as RFID output here, even if its
						// data was empty.
						hasRFIDCode=true;
					}
					
				}
			}
            // The check region is drawn after all objects, still inside the clip set for this
            // label.
            DrawCheckRegion(Grp, ObjArray);

			// Each counted call advances the copy index. When it reaches a multiple of copyCount,
			// serials advance, the record count rises and the index returns to 0, so the next call
			// resolves variables again. Example: copyCount 3 increments serials on every third
			// call. copyCount must not be zero, or the modulo throws.
			if(allowprintednumchange)
			{
                this.currentCopyIndex++;
				CommonClass.printednum_Label++;
				if(hasRFIDCode)
				{
					CommonClass.printednum_RFID++;
				}
                if (this.currentCopyIndex % this.copyCount == 0)
				{
					if(this.copyCount<=1 || this.currentCopyIndex != 0)
					{
						IncrementSerials(ObjArray);
    					currentprintnum++;
                        this.currentCopyIndex = 0;
					}
				}
			}
			
			// The string holds only RFID commands. Drawn objects never appear in it.
			return RFIDDataValue;
		}
        
    }
}
