/*
 * Turns mouse presses and releases on the label design canvas into new label objects, selection
 * changes and the end of object drags. On press, the tool code in selectedIndex either opens a
 * property dialog and places a barcode, text, image or table at the click, or records the first
 * anchor of a line or rectangle. With no tool chosen, the press hit-tests objects, updates
 * selectedObjects and starts a drag, or starts a box selection on empty space. On release, a
 * single pending anchor completes the line, rectangle or box selection; otherwise the drag's undo
 * and save state is settled. The two handlers share anchorPoints, cursorPoint, selectedIndex and
 * selectedObjects, so a release only builds a shape after a matching press. New objects take the
 * next maxObjectId and are appended to labelObjects inside syncLock.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class LabelForm : Form, mainForm.IMergeToolStrip
	{
		#region LabelForm mouse event

		/// <summary>
		/// Press handler. Only a left press with a tool chosen (selectedIndex above 0) creates or
		/// starts an object; any other press, including a right press while a tool is chosen, falls
		/// through to hit-testing.
		/// </summary>
		void HandleCanvasMouseDown(object sender, MouseEventArgs e)
		{
			// Either check makes the canvas ignore presses completely, with no state change and no
			// repaint.
			if (isLocked == true)
			{
 				return;
			}			
			if (filepermissions==1) 
			{
				return;
			}
   
			if (e.Button == System.Windows.Forms.MouseButtons.Left && selectedIndex>0)
			{
				// Placing a new object drops the current selection, and cursorPoint keeps the
				// press point, which the release handler later compares with the anchor.
				selectedObjects.Clear();
				cursorPoint = e.Location;
				if (selectedIndex == 11 || selectedIndex == 21)
				{
					LabelObject labelObject = new LabelObject();
					 
					// The id is assigned before the dialog opens because the object is handed to
					// the dialog; a cancel decrements maxObjectId again so the number is reused.
					maxObjectId++;
					labelObject.id = maxObjectId;
					 
					BarcodePropertyForm prop = new BarcodePropertyForm(); 
					prop.PrinterDpi = printerInfo.printerdpi; 
					prop.BarcodeNewSet = true; 
					prop.LabelObjectList = labelObjects; 
					prop.BarcodeObject = labelObject; 
					prop.LabelDatabase = dataTable; 
					prop.CurrentDatabaseRecordIndex = currentRecordIndex;
					// Tool 21 gives barcodekind 2 and tool 11 gives 1; the kind also goes into the
					// name, so id 7 from tool 21 becomes "Barcode2-7".
					if (selectedIndex == 21)
					{
						prop.barcodekind = 2; 						
					}	
					else
					{
						prop.barcodekind = 1; 						
					}	
					prop.RFIDEncodertype = rfidEncoderType;
					prop.ShowDialog(); 
					if (prop.DialogResult == System.Windows.Forms.DialogResult.Yes)
					{
						// Pixel to label units: offset inside labelBounds divided by its pixel
						// size, times the label size, rounded to two decimals. Example: Left 50,
						// Width 400, labelWidth 100 and e.X 150 give (150 - 50) / 400 * 100 =
						// 25.00.
						labelObject.Xposition = Convert.ToSingle(Math.Round((e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
						labelObject.Yposition = Convert.ToSingle(Math.Round((e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
						// Presses later choose which settings to cache by searching the name for
						// "Barcode", "Text", "Line", "Rectangle" or "Image", so this prefix
						// decides how the object is treated when it is pressed.
						labelObject.ObjectName = "Barcode" + prop.barcodekind.ToString() +"-" + labelObject.id.ToString();
						MarkModified();
						lock (syncLock)
						{
							labelObjects.Add(labelObject); 
						} 
					}
					else
					{
						// Cancel rolls back the id, drops the tool and returns before the repaint
						// at the end of the handler.
						labelObject = null;
						maxObjectId--;
						
						selectedIndex = 0;
						
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
						
						return;
					}
								    
				}
				else if (selectedIndex == 31)
				{
					LabelObject labelText = new LabelObject();
					 
					maxObjectId++;
					labelText.id = maxObjectId;
					 
					TextPropertyForm prop = new TextPropertyForm(); 
					prop.TextNewSet = true;
					prop.LabelObjectList = labelObjects; 
					prop.TextObject = labelText; 
					prop.LabelDatabase = dataTable; 
					prop.CurrentDatabaseRecordIndex = currentRecordIndex; 
					prop.RFIDEncodertype = rfidEncoderType;
					prop.ShowDialog(); 
					if (prop.DialogResult == System.Windows.Forms.DialogResult.Yes)
					{
						labelText.Xposition = Convert.ToSingle(Math.Round((e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
						labelText.Yposition = Convert.ToSingle(Math.Round((e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
						labelText.ObjectName = "Text-" + labelText.id.ToString();
						MarkModified();
						lock (syncLock)
						{	
							labelObjects.Add(labelText); 
						} 
					} 
					else
					{
						// Same rollback as a cancelled barcode.
						labelText = null;
						maxObjectId--;
						
						selectedIndex = 0;
						
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
						
						return;
					}
				}
				else if (selectedIndex == 41 || selectedIndex == 51 || selectedIndex == 61)
				{
					// Line and rectangle tools only record the first anchor and keep
					// selectedIndex, so the release handler can finish the shape; the early return
					// skips the tool reset below.
					anchorPoints.Clear();
					anchorPoints.Add(e.Location);
					return;
				}
				else if (selectedIndex == 71)
				{
					LabelObject labelImage = new LabelObject();
					 
					maxObjectId++;
					labelImage.id = maxObjectId;
					 
					labelImage.imagefilepath = null;
					
					// The image position is computed before the dialog and passed to it through
					// ImageXposition and ImageYposition; this handler does not set the object's
					// own Xposition or Yposition.
					float dcX = Convert.ToSingle(Math.Round((e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
					float dcY = Convert.ToSingle(Math.Round((e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
					
					ImagePropertyForm imageprop = new ImagePropertyForm();
					imageprop.ImageObject = labelImage;
					imageprop.LabelDatabase = dataTable;
					imageprop.CurrentDatabaseRecordIndex = currentRecordIndex;
					imageprop.PrinterDpi = printerInfo.printerdpi;
					imageprop.LabelWidth = labelWidth;
					imageprop.LabelHeight = labelHeight;
					imageprop.ImageXposition = dcX;
					imageprop.ImageYposition = dcY;
					imageprop.ShowDialog(this);
					
					if (imageprop.DialogResult == System.Windows.Forms.DialogResult.Yes)
					{
						labelImage.ObjectName = "Image-" + labelImage.id.ToString();
						MarkModified();
						lock (syncLock)
						{
							labelObjects.Add(labelImage);
						} 
					}
					else
					{
						labelImage = null;
						maxObjectId--;
				
				    	selectedIndex = 0;
				
				    	designPanel.Cursor = System.Windows.Forms.Cursors.Default;
				
				    	return;
					}	
				}
				else if (selectedIndex == 81)
				{					
					// No id is reserved until the table dialog returns Yes, so its cancel path has
					// nothing to roll back.
					TableForm tableprop = new TableForm(); 
					tableprop.PrinterDpi = printerInfo.printerdpi;
					tableprop.LabelWidth = labelWidth;
					tableprop.LabelHeight = labelHeight;
					tableprop.ShowDialog(); 
					if (tableprop.DialogResult == System.Windows.Forms.DialogResult.Yes)
					{
					    float edTablewidth = tableprop.TableWidth;
					    float edTableheight = tableprop.TableHeight;
					    int nTablerownum = tableprop.TableRownum;
					    int nTablecolumnnum = tableprop.TableColumnnum;
					    float edLinewidth = tableprop.LineWidth;
					    LabelObject labelObject1 = new LabelObject();
					    maxObjectId++;
					    labelObject1.id = maxObjectId;
					    labelObject1.enable = true;
					    labelObject1.objectclass = 2; //rectangle
					    labelObject1.rectangleclass = 0;
					    labelObject1.cornerRadius = 2;
					    labelObject1.startXposition = 2;
					    // The outline sits 2 units in from the left and from the bottom of the
					    // label: Y runs from labelHeight - (tableHeight + 2) to labelHeight - 2.
					    // Example: labelHeight 40 and table height 30 give 8 to 38.
					    labelObject1.startYposition = labelHeight - (edTableheight + 2);
					    labelObject1.endXposition = 2 + edTablewidth;
					    labelObject1.endYposition = labelHeight - 2;
					    labelObject1.lineWidth = edLinewidth;
					    labelObject1.lineDashStyle = 0;
					    labelObject1.lineColor = Color.Black;
					    labelObject1.fillRectangle = false;
					    labelObject1.ForeColor = Color.Black;
					    // Millimetres to printer dots (dpi / 25.4 dots per millimetre), rounded
					    // half up. Example: width 0.3 at 203 dpi gives 0.3 * 7.99 + 0.5 = 2.9, so
					    // 2 dots.
					    labelObject1.LineWidth = (int)(edLinewidth * (printerInfo.printerdpi / 25.4f) + 0.5f);
            			labelObject1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            			labelObject1.rectangleclass = 0;
            			// The fixed 2-unit corner radius in dots: at 203 dpi, 2 * 7.99 + 0.5 =
            			// 16.5, so 16.
            			labelObject1.CornerRadius = (int)(2 * (printerInfo.printerdpi / 25.4f) + 0.5f);
						labelObject1.ObjectName = "Rectangle" + "-" + labelObject1.id.ToString(); 
						MarkModified();
						lock (syncLock)
						{
							labelObjects.Add(labelObject1);
						} 
					    // Rows minus one horizontal dividers, each with lineclass 1; a single row
					    // adds none.
					    if (nTablerownum > 1)
					    {
					        int num5 = 1;
					        for (int index = 0; index < nTablerownum - 1; ++index)
					        {
					            LabelObject labelObject2 = new LabelObject();
					            ++maxObjectId;
					            labelObject2.id = maxObjectId;
					            labelObject2.enable = true;
					            labelObject2.objectclass = 1;
					            labelObject2.lineclass = num5;
					            labelObject2.startXposition = 2f;
					            // Each divider's Y is the bottom edge minus (rows - 1 - index) row
					            // heights. Example: labelHeight 40, height 30 and 3 rows give a
					            // row height of 10, so index 0 lands at 40 - (20 + 2) = 18 and
					            // index 1 at 28, splitting 8..38 into three equal rows.
					            labelObject2.startYposition = labelHeight - (edTableheight / (float)nTablerownum * (float)(nTablerownum - 1 - index) + 2f);
					            labelObject2.endXposition = 2f + edTablewidth;
					            labelObject2.endYposition = labelObject2.startYposition;
					            labelObject2.lineWidth = edLinewidth;
					            labelObject2.lineDashStyle = 0;
					            labelObject2.lineColor = Color.Black;
					            labelObject2.fillRectangle = false;
					            labelObject2.ForeColor = Color.Black;
					            labelObject2.lineclass = num5;
					            labelObject2.LineWidth = (int)(edLinewidth * (printerInfo.printerdpi / 25.4f) + 0.5f);
            					labelObject2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						    	labelObject2.ObjectName = "Line" + num5 + "-" + labelObject2.id.ToString();
						    	MarkModified();
								lock (syncLock)
								{
									labelObjects.Add(labelObject2);
								} 
					        }
					    }
					    // Columns minus one vertical dividers, each with lineclass 2, spanning the
					    // full table height.
					    if (nTablecolumnnum > 1)
					    {
					        int num6 = 2;
					        for (int index = 0; index < nTablecolumnnum - 1; ++index)
					        {
					            LabelObject labelObject2 = new LabelObject();
					            ++maxObjectId;
					            labelObject2.id = maxObjectId;
					            labelObject2.enable = true;
					            labelObject2.objectclass = 1;
					            labelObject2.lineclass = num6;
					            // Divider index + 1 steps right by one column width from the left
					            // edge at 2: width 40 with 4 columns puts dividers at 12, 22 and
					            // 32.
					            labelObject2.startXposition = 2f + edTablewidth / (float)nTablecolumnnum * (float)(index + 1);
					            labelObject2.startYposition = labelHeight - (edTableheight + 2f);
					            labelObject2.endXposition = labelObject2.startXposition;
					            labelObject2.endYposition = labelHeight - 2f;
					            labelObject2.lineWidth = edLinewidth;
					            labelObject2.lineDashStyle = 0;
					            labelObject2.lineColor = Color.Black;
					            labelObject2.fillRectangle = false;
					            labelObject2.ForeColor = Color.Black;
					            labelObject2.lineclass = num6;
					            labelObject2.LineWidth = (int)(edLinewidth * (printerInfo.printerdpi / 25.4f) + 0.5f);
            					labelObject2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						    	labelObject2.ObjectName = "Line" + num6 + "-" + labelObject2.id.ToString();
						    	MarkModified();
								lock (syncLock)
								{
									labelObjects.Add(labelObject2);
								} 
					        }
					    }
					    // After Yes the code falls through to the tool reset and repaint below;
					    // only the cancel path returns early.
					    anchorPoints.Clear();
					    
						selectedIndex = 0;
						
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
					}
					else
					{
						selectedIndex = 0;
						
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
						
						return;
					}
				}
				
				// Reached after a successful placement: each tool places one object, then it is
				// cleared and the cursor restored.
				selectedIndex = 0;
				
				designPanel.Cursor = System.Windows.Forms.Cursors.Default;
			}
			else
			{
				LabelObject bdbObject;
				// Hit-test path, used when no tool is chosen or the button is not the left one.
				bdbObject = FindObjectNear(labelObjects, e.X, e.Y);
				 
				if (bdbObject != null)
				{							    
					// The keys are compared exactly, so Ctrl and Shift held together match neither
					// and act as a plain click. Shift toggles a selected object off, either key
					// adds an unselected one, and Ctrl on an already selected object changes
					// nothing.
					if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift) //多对象选择
					{
						if (selectedObjects.Contains(bdbObject) && Control.ModifierKeys == Keys.Shift)
						{
							selectedObjects.Remove(bdbObject);
						}
						else if (!selectedObjects.Contains(bdbObject))
						{
							selectedObjects.Add(bdbObject);
						}
					}
					else
					{
						// A plain click on an object already in a multi-selection keeps the whole
						// selection, so the group stays selected for the drag; clicking an
						// unselected object replaces the selection.
						if (!selectedObjects.Contains(bdbObject))
						{
							selectedObjects.Clear();
							selectedObjects.Add(bdbObject);
						}
						
                        RefreshFontControls(selectedObjects);
					}
					NewSelectObject();
					
					// Cleared on every object press and checked on release, where a value still
					// false discards the top undo entry instead of marking the label modified.
					saveRequested = false;
					
					SetLayerManager(false);
					
					isDragging = true;
					// Drag start state: the bounds of the pressed object only, not of the whole
					// selection, plus the press point.
					selectionBounds = bdbObject.GetBound();
					dragOrigin = e.Location;
					
					// Per-type settings are copied into form fields by name substring, tested in
					// this order; a name containing none of these words caches nothing.
					if (bdbObject.ObjectName.IndexOf("Barcode") != -1)
					{
						barcodeHeight = bdbObject.barcodeheight;
					    barcodeScale = bdbObject.barcodescale;						 
					}
					else if (bdbObject.ObjectName.IndexOf("Text") != -1)
					{
						fontSize = bdbObject.fontsize;
					    charHorizontalZoom = bdbObject.charHZoom;
					    textWidth = bdbObject.textwidth;
					    posX = bdbObject.Xposition;
					    posY = bdbObject.Yposition;
					    circularRadius = bdbObject.circularradius;
					}
					else if (bdbObject.ObjectName.IndexOf("Line") != -1)
					{
						startX = bdbObject.startXposition;
					    startY = bdbObject.startYposition;
					    endX = bdbObject.endXposition;
					    endY = bdbObject.endYposition;
					}
					else if (bdbObject.ObjectName.IndexOf("Rectangle") != -1)
					{
						startX = bdbObject.startXposition;
					    startY = bdbObject.startYposition;
					    endX = bdbObject.endXposition;
					    endY = bdbObject.endYposition;
					}
					else if (bdbObject.ObjectName.IndexOf("Image") != -1)
					{
					    // An image with a non-positive per-axis scale falls back to its single
					    // scale value for that axis.
					    hScale = (bdbObject.hscale > 0) ? bdbObject.hscale : bdbObject.scale;
					    vScale = (bdbObject.vscale > 0) ? bdbObject.vscale : bdbObject.scale;
						selectionWidth = selectionBounds.Width;
						selectionHeight = selectionBounds.Height;
					}				
				}
				else
				{	
					// A left press on empty space starts a box selection. Without Ctrl or Shift
					// the old selection is cleared first; with either key, the box adds to it. The
					// return skips the repaint.
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
					{
						if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift)
						{
							selectedObjects.Clear();
						}
						cursorPoint = e.Location;
						 
						anchorPoints.Clear();
						anchorPoints.Add(e.Location);	
						
						return;
					}
					else
					{
						// Any other button on empty space clears the selection and cancels a
						// chosen tool, and this handler does not repaint.
						selectedObjects.Clear();
						selectedIndex =0;
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
						
						return;
					}
				}
			}
			
			designPanel.Invalidate();
			
		}
		 
		/// <summary>
		/// Release handler. It never reads the release position: lines, rectangles and box
		/// selections all end at cursorPoint.
		/// </summary>
		void HandleCanvasMouseUp(object sender, MouseEventArgs e)
		{
			if (isLocked == true)
			{
 				return;
			}				
			if (filepermissions==1) 
			{
				return;
			}
						    
			// An empty selection or a pending anchor means this release ends a drawing drag or a
			// box selection. Otherwise it ends a drag of selected objects.
			if (selectedObjects.Count == 0 || anchorPoints.Count == 1)
			{
				// One anchor means the press either started a line or rectangle tool or started a
				// box selection on empty space.
				if (anchorPoints.Count == 1) //框选
				{
					if (selectedIndex == 41 || selectedIndex == 51)
					{
						// A release within 4 pixels of the anchor on both axes counts as a click,
						// not a drag. It cancels the tool and repaints only the 11-by-11 area
						// around the point that Inflate builds from the 1-by-1 rectangle.
						if (Math.Abs(cursorPoint.X - anchorPoints[0].X) < 5 && Math.Abs(cursorPoint.Y - anchorPoints[0].Y) < 5)
						{
						    Rectangle rectinflate = new Rectangle(cursorPoint, new Size(1, 1));
		                    rectinflate.Inflate(5, 5);
		       				designPanel.Invalidate(rectinflate);
		          
		       				anchorPoints.Clear();
							selectedIndex = 0;
							designPanel.Cursor = System.Windows.Forms.Cursors.Default;
							
							return;
						}
						
						int tmpendXposition = 0, tmpendYposition = 0, tmpnum = 0;
						// Tool 41 snaps to the dominant axis: anchor (100,50) and end (180,60)
						// differ by 80 in X and 10 in Y, so the line ends at (180,50) with
						// lineclass 1. Equal differences choose vertical (lineclass 2). Tool 51
						// keeps the free end with lineclass 3.
						if (selectedIndex == 41)
						{
							if (Math.Abs(cursorPoint.X - anchorPoints[0].X) > Math.Abs(cursorPoint.Y - anchorPoints[0].Y))
						    {
						        tmpendXposition = cursorPoint.X;
						        tmpendYposition = anchorPoints[0].Y;
						        tmpnum = 1;
						    }
						    else
						    {
						        tmpendXposition = anchorPoints[0].X;
						        tmpendYposition = cursorPoint.Y;
						        tmpnum = 2;
						    }
					    }
					    else
					    {
					    	tmpendXposition = cursorPoint.X;
						    tmpendYposition = cursorPoint.Y;
						    tmpnum = 3;
					    }
					    Point edEnd = new Point(tmpendXposition, tmpendYposition);
					    // The snapped end becomes anchorPoints[1], which both the constructor and
					    // the unit conversion below read.
					    anchorPoints.Add(edEnd);
					    float tmplinewidth = 0.3f;
						LabelObject lineObject = new LabelObject(anchorPoints[0], anchorPoints[1]);

                        maxObjectId++;
                        lineObject.id = maxObjectId;
						lineObject.enable = true;
						lineObject.objectclass = 1; //line
						lineObject.lineclass = tmpnum; 
						lineObject.startXposition = Convert.ToSingle(Math.Round((anchorPoints[0].X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2)); //起点坐标
						lineObject.startYposition = Convert.ToSingle(Math.Round((anchorPoints[0].Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));  //起点坐标
						lineObject.endXposition = Convert.ToSingle(Math.Round((anchorPoints[1].X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
						lineObject.endYposition = Convert.ToSingle(Math.Round((anchorPoints[1].Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
						lineObject.lineWidth = tmplinewidth;
						lineObject.lineDashStyle = 0;
						lineObject.lineColor = Color.Black;
						lineObject.fillRectangle = false;
						lineObject.ForeColor = Color.Black;
      
				        lineObject.lineclass = tmpnum;
				        // New lines and rectangles drawn by dragging always get a 0.3 width,
				        // converted to dots as for tables.
				        lineObject.LineWidth = (int)(tmplinewidth * (printerInfo.printerdpi / 25.4f) + 0.5f);
            			lineObject.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						lineObject.ObjectName = "Line" + tmpnum + "-" + lineObject.id.ToString();
						
						MarkModified();
						lock (syncLock)
						{
							labelObjects.Add(lineObject);
						} 
		          
		          		anchorPoints.Clear();
		          		
						selectedIndex = 0;
												
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
					}
					else if (selectedIndex == 61)
					{
						if (Math.Abs(cursorPoint.X - anchorPoints[0].X) < 5 && Math.Abs(cursorPoint.Y - anchorPoints[0].Y) < 5)
						{
						    Rectangle rectinflate = new Rectangle(cursorPoint, new Size(1, 1));
		                    rectinflate.Inflate(5, 5);
		       				designPanel.Invalidate(rectinflate);
		          
		       				anchorPoints.Clear();
							selectedIndex = 0;
							designPanel.Cursor = System.Windows.Forms.Cursors.Default;
							
							return;
						}

					    anchorPoints.Add(cursorPoint);
					    // The corners are normalized to min and max, so a drag in any direction
					    // stores the start as the top-left corner: anchor (200,80) and end
					    // (120,150) give start (120,80) and end (200,150). The constructor still
					    // receives the raw anchor order.
					    int tmprectanglexpos, tmprectangleypos;
					    int tmprectanglexend, tmprectangleyend;
					    //normalize 
						tmprectanglexpos = (anchorPoints[0].X < anchorPoints[1].X) ? anchorPoints[0].X : anchorPoints[1].X;
						tmprectangleypos = (anchorPoints[0].Y < anchorPoints[1].Y) ? anchorPoints[0].Y : anchorPoints[1].Y;
					    tmprectanglexend = (anchorPoints[0].X >= anchorPoints[1].X) ? anchorPoints[0].X : anchorPoints[1].X;
					    tmprectangleyend = (anchorPoints[0].Y >= anchorPoints[1].Y) ? anchorPoints[0].Y : anchorPoints[1].Y;
					    
					    float tmplinewidth = 0.3f;

					    LabelObject rectangleObject = new LabelObject(anchorPoints[0], anchorPoints[1]);

                        maxObjectId++;
                        rectangleObject.id = maxObjectId;
						rectangleObject.enable = true;
						rectangleObject.objectclass = 2; //rectangle
						rectangleObject.rectangleclass = 0;
						rectangleObject.cornerRadius = 2; 

						rectangleObject.startXposition = Convert.ToSingle(Math.Round((tmprectanglexpos - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2)); //起点坐标
						rectangleObject.startYposition = Convert.ToSingle(Math.Round((tmprectangleypos - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));  //起点坐标
						rectangleObject.endXposition = Convert.ToSingle(Math.Round((tmprectanglexend - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
						rectangleObject.endYposition = Convert.ToSingle(Math.Round((tmprectangleyend - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
						rectangleObject.lineWidth = tmplinewidth;
						rectangleObject.lineDashStyle = 0;
						rectangleObject.lineColor = Color.Black;
						rectangleObject.fillRectangle = false;
						rectangleObject.ForeColor = Color.Black;
      
				        rectangleObject.LineWidth = (int)(tmplinewidth * (printerInfo.printerdpi / 25.4f) + 0.5f);
            			rectangleObject.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            			rectangleObject.rectangleclass = 0;
            			rectangleObject.CornerRadius = (int)(2 * (printerInfo.printerdpi / 25.4f) + 0.5f);
						rectangleObject.ObjectName = "Rectangle" + "-" + rectangleObject.id.ToString(); 
						
						MarkModified();
						lock (syncLock)
						{
							labelObjects.Add(rectangleObject);
						} 
		          
		          		anchorPoints.Clear();
		          		
						selectedIndex = 0;
						
						designPanel.Cursor = System.Windows.Forms.Cursors.Default;
					}
					else
					{
						// Box selection. A release with no movement gives a zero-size rectangle,
						// and Rectangle.Contains excludes the right and bottom edges, so nothing
						// is selected. Hits are only added: Shift does not remove objects here.
						anchorPoints.Add(cursorPoint);
					    
					    int tmpx1, tmpy1;
					    int tmpx2, tmpy2;
					    //normalize 
					    tmpx1 = (anchorPoints[0].X < anchorPoints[1].X) ? anchorPoints[0].X : anchorPoints[1].X;
					    tmpy1 = (anchorPoints[0].Y < anchorPoints[1].Y) ? anchorPoints[0].Y : anchorPoints[1].Y;
					    tmpx2 = (anchorPoints[0].X >= anchorPoints[1].X) ? anchorPoints[0].X : anchorPoints[1].X;
					    tmpy2 = (anchorPoints[0].Y >= anchorPoints[1].Y) ? anchorPoints[0].Y : anchorPoints[1].Y;
					    
					    Rectangle selrect;					    
					    selrect = Rectangle.FromLTRB(tmpx1, tmpy1, tmpx2, tmpy2);
					    
					    //框选对象
		          		foreach (LabelObject labelObject in labelObjects)
		          		{
		          			// Lines are tested only by their endpoints, mapped from label units
		          			// back to pixels through UnitScale / 25.4 times zoomFactor and
		          			// rounded. A line that crosses the box with both ends outside is not
		          			// selected.
		          			if (labelObject.ObjectName.IndexOf("Line") != -1) //直线
		          			{
		          				float tmpsx = labelBounds.Left + (float)(labelObject.startXposition * UnitScale / 25.4f * zoomFactor);
							    float tmpsy = labelBounds.Top + (float)(labelObject.startYposition * UnitScale / 25.4f * zoomFactor);
							    float tmpex = labelBounds.Left + (float)(labelObject.endXposition * UnitScale / 25.4f * zoomFactor);
							    float tmpey = labelBounds.Top + (float)(labelObject.endYposition * UnitScale / 25.4f * zoomFactor);
							    
							    Point p1 = new Point((int)(tmpsx + 0.5f), (int)(tmpsy + 0.5f));
							    Point p2 = new Point((int)(tmpex + 0.5f), (int)(tmpey + 0.5f)); 
							    
							    if (selrect.Contains(p1) || selrect.Contains(p2)) //开始坐标、结束坐标
							    {
							    	if (!selectedObjects.Contains(labelObject))
								    {
								        selectedObjects.Add(labelObject);
								    }
							    }
		          			}
		          			else
		          			{
		          				// Other objects are selected if any of the four corners or four
		          				// edge midpoints of GetBound lies in the box. A box that sits
		          				// wholly inside an object touches none of these points and misses
		          				// it.
		          				Rectangle r = labelObject.GetBound();
							    
							    Point tl = new Point(r.Left, r.Top);
							    Point tr = new Point(r.Right, r.Top);
							    Point br = new Point(r.Right, r.Bottom);
							    Point bl = new Point(r.Left, r.Bottom);
							    Point tc = new Point(r.Left + (int)(r.Width / (float)2), r.Top);
							    Point rc = new Point(r.Right, r.Top + (int)(r.Height / (float)2));
							    Point bc = new Point(r.Left + (int)(r.Width / (float)2), r.Bottom);
							    Point lc = new Point(r.Left, r.Top + (int)(r.Height / (float)2));
							    
							    if (selrect.Contains(tl) || selrect.Contains(tr) || selrect.Contains(br) || selrect.Contains(bl) ||
							    	selrect.Contains(tc) || selrect.Contains(rc) || selrect.Contains(bc) || selrect.Contains(lc))
							    {
							    	if (!selectedObjects.Contains(labelObject))
							        {
							            selectedObjects.Add(labelObject);
							        }
							    }
		          			}
		        		}
		        		
		        		anchorPoints.Clear();
		        		// Called even when the box caught nothing, so the selection views follow
		        		// the current selectedObjects.
		        		NewSelectObject();
					}
				}
				
				// Also reached when the selection is empty and no anchor is pending, which then
				// only repaints.
				designPanel.Invalidate();
				
				return;
			}
			 
			// Release after pressing an object. The empty catch absorbs any exception from the
			// undo or redo calls, so the release finishes without error.
			try
			{
				// If saveRequested is still false as the press left it, the top undo entry is
				// removed. Once it is true, the label is marked modified, the save button is
				// enabled and the redo history is cleared.
				if (saveRequested == false)
				{   
					undoStack.Pop();
				}
				else
				{
					isModified = true;
					SetSavetoolStripButton(true);
					redoStack.Clear();
				}
			}
			catch
			{
				
			}
		}
        #endregion
    }
}
