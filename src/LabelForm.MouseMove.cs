/*
 * Turns pointer movement over the label design panel into edits of LabelObject fields. It converts
 * between panel pixels and label units through labelBounds, labelWidth, labelHeight, zoomFactor
 * and UnitScale. Resizing reads base values from fields this code never writes, such as
 * barcodeHeight, fontSize, hScale, startX and circularRadius, and adds the total displacement from
 * dragOrigin, so each event recomputes the target instead of adding to the last one. Only plain
 * moving reassigns dragOrigin and so accumulates step by step. Resize logic is split first by
 * object kind, found by a lookup string inside ObjectName, then by direction 0 to 3, then by
 * hoverHandle 1 to 8. Results go straight into the selected LabelObject, after which saveRequested
 * is raised and designPanel is invalidated.
 */
using StringTable;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class LabelForm : Form, mainForm.IMergeToolStrip
	{
		/// <summary>
		/// Handles every mouse move over the design canvas. In order, it stops when the editor is
		/// locked or filepermissions is 1. It then reports the pointer in millimetres. If the panel
		/// holds capture, it moves, Ctrl-copies or resizes the selection. Otherwise, when
		/// selectedIndex is 0, it picks the cursor for what is under the pointer. The hover cursor
		/// and the value left in hoverHandle are the state the next drag reads, so the hover and
		/// drag code must stay in step.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleCanvasMouseMove(object sender, MouseEventArgs e)
		{
			// Both guards return before the position report, so a locked editor or filepermissions
			// of 1 also stops ShowMousePosition updates, not just editing.
			if (isLocked)
			{
				return;
			}
			if (filepermissions == 1)
			{
				return;
			}
			// ShowMousePosition is an optional delegate; with nothing attached the report is
			// skipped, but dragging and hover feedback still run.
			if (ShowMousePosition != null)
			{
				// Subtracting the label rectangle's corner makes the label's top-left the zero
				// point, so positions left of or above the label come out negative and are
				// reported as they are.
				int canvasX = e.X - labelBounds.Left;
				int canvasY = e.Y - labelBounds.Top;
				// Pixels are divided by zoomFactor, multiplied by 25.4, divided by UnitScale and
				// rounded to two places. Example: canvasX 120, zoomFactor 1.5 and UnitScale 200
				// give 80, then 2032, then 10.16.
				float millimeterX = System.Convert.ToSingle(Math.Round((double)((float)canvasX / zoomFactor * 25.4f / UnitScale), 2));
				float millimeterY = System.Convert.ToSingle(Math.Round((double)((float)canvasY / zoomFactor * 25.4f / UnitScale), 2));
				PointF cursorPosition = new PointF(millimeterX, millimeterY);
				ShowMousePosition(cursorPosition);
			}
			// While the panel holds capture, this block owns the event and always returns after
			// invalidating. The hover code below never runs mid-drag, so hoverHandle keeps the
			// value it had when the drag began.
			if (designPanel.Capture)
			{
				// Editing needs at least one selected object. When anchorPoints holds exactly one
				// entry, the drag falls to the else branch and only records the pointer, even with
				// a selection.
				if (selectedObjects.Count > 0 && anchorPoints.Count != 1)
				{
					int moveX = e.X - dragOrigin.X;
					int moveY = e.Y - dragOrigin.Y;
					// This is a dead zone of 2 pixels on each axis. dragOrigin is not touched
					// here, so small jitters add up until one axis exceeds 2. From (100,100),
					// (102,101) is ignored, while (103,101) acts on the full 3 and 1 pixel
					// offsets. Below the zone saveRequested stays unset, but the panel is still
					// invalidated.
					if (Math.Abs(moveX) > 2 || Math.Abs(moveY) > 2)
					{
						// The cursor chosen before the button went down decides between moving and
						// resizing. In the hover code below, SizeAll is set only when
						// FindObjectNear finds an object, and resize arrows only when a handle was
						// hit.
						if (Cursor == Cursors.SizeAll)
						{
							// Holding Ctrl on the first move past the dead zone duplicates the
							// selection once. Clearing isDragging makes later moves fail this test
							// and take the else path, so the originals in selectedObjects move
							// while the new copies stay where the originals started.
							if (Control.ModifierKeys == Keys.Control && isDragging)
							{
								// The copies are appended while syncLock is held. Each gets an id
								// one above maxObjectId, so with maxObjectId 12 and two selected
								// objects the copies get 13 and 14.
								lock (syncLock)
								{
									foreach (LabelObject item in selectedObjects)
									{
										// The id is replaced before the copy joins labelObjects,
										// so the copy does not keep its source's id.
										LabelObject copy = item.Clone();
										maxObjectId++;
										copy.id = maxObjectId;
										labelObjects.Add(copy);
									}
								}
								// dragOrigin is left unchanged on this path. The next move
								// therefore measures from the same point and shifts the originals
								// by the whole displacement so far.
								isDragging = false;
							}
							else
							{
								// Each pass adds the same step to all six stored coordinates, so
								// position fields and start/end fields stay in step whichever ones
								// an object uses. Objects with disallowdrag stay put while the
								// rest of the selection moves.
								foreach (LabelObject item in selectedObjects)
								{
									if (item.disallowdrag)
									{
										continue;
									}
									// offsetX and offsetY equal moveX and moveY and come from the
									// same event for every object, so all movable objects get an
									// identical shift.
									int offsetX = e.X - dragOrigin.X;
									int offsetY = e.Y - dragOrigin.Y;
									// The pixel step is divided by the label's pixel size,
									// multiplied by its size in label units and rounded to two
									// places. Example: a 3 pixel step on a 400 pixel wide label
									// with labelWidth 100 gives 0.75. Rounding happens on every
									// step, because dragOrigin is reset below.
									float shiftX = System.Convert.ToSingle(Math.Round((float)offsetX / (float)labelBounds.Width * labelWidth, 2));
									float shiftY = System.Convert.ToSingle(Math.Round((float)offsetY / (float)labelBounds.Height * labelHeight, 2));
									item.Xposition += shiftX;
									item.Yposition += shiftY;
									item.startXposition += shiftX;
									item.startYposition += shiftY;
									item.endXposition += shiftX;
									item.endYposition += shiftY;
								}
								// Resetting dragOrigin makes moving incremental: each event adds
								// only the distance since the last applied one. The resize code
								// never resets it and computes from totals instead.
								dragOrigin = e.Location;
							}
						}
						else if (selectedObjects.Count == 1)
						{
							// Resizing works on exactly one object. With several selected and a
							// resize cursor, nothing changes, but saveRequested is still raised
							// below.
							LabelObject labelObject = selectedObjects[0];
							// Returning here also skips Invalidate and saveRequested, so the
							// canvas is not repainted for this event.
							if (labelObject.disallowdrag)
							{
								return;
							}
							// The object kind is found by checking whether ObjectName contains a
							// string fetched from StringLookup by id. The ids are tested in order
							// and the first match wins, so a name containing two of these strings
							// takes the earlier branch.
							if (labelObject.ObjectName.IndexOf(StringLookup.GetString(140964)) != -1)
							{
								// lineX and lineY start at zero, but every branch below sets both,
								// so the zeros never reach SetLinePoint.
								int lineX = 0;
								int lineY = 0;
								// lineclass pins one axis. With 2 the start point's X is kept and
								// only the pointer's Y is followed; with 1 the start point's Y is
								// kept and only X is followed; any other value follows the pointer
								// freely. The hover code shows SizeNS, SizeWE or SizeNWSE to
								// match.
								if (labelObject.lineclass == 2)
								{
									lineX = labelObject.StartPoint.X;
									lineY = e.Y;
								}
								else if (labelObject.lineclass == 1)
								{
									lineX = e.X;
									lineY = labelObject.StartPoint.Y;
								}
								else
								{
									lineX = e.X;
									lineY = e.Y;
								}
								Point linePoint = new Point(lineX, lineY);
								// hoverHandle, left by the last hover, tells SetLinePoint which
								// point to move. The stored label-unit coordinates are rebuilt
								// from StartPoint and EndPoint afterwards, so they must be read
								// after this call.
								labelObject.SetLinePoint(hoverHandle, linePoint);
								// Each stored coordinate is the point's pixel offset from
								// labelBounds, converted to label units and rounded to two places.
								// Both ends are rewritten even though only one moved.
								labelObject.startXposition = System.Convert.ToSingle(Math.Round((float)(labelObject.StartPoint.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
								labelObject.startYposition = System.Convert.ToSingle(Math.Round((float)(labelObject.StartPoint.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
								labelObject.endXposition = System.Convert.ToSingle(Math.Round((float)(labelObject.EndPoint.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
								labelObject.endYposition = System.Convert.ToSingle(Math.Round((float)(labelObject.EndPoint.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
							}
							else if (labelObject.ObjectName.IndexOf(StringLookup.GetString(140976)) != -1)
							{
								// For this kind, start and end hold two opposite corners, and each
								// handle moves one or two edges. Start coordinates come from the
								// pointer's absolute position, while end coordinates are endX or
								// endY plus the total displacement. Grabbing a start handle
								// off-centre therefore snaps that edge to the pointer.
								int deltaX = e.X - dragOrigin.X;
								int deltaY = e.Y - dragOrigin.Y;
								// Handle 1 moves the start corner on both axes. Each guard turns a
								// stored coordinate back into pixels, rounded to the nearest
								// pixel, and refuses moves that bring the two edges within 10
								// pixels. Example: endX 20, UnitScale 200 and zoomFactor 1 give
								// 157.98, then 157; with labelBounds.Left 30 the edge sits at 187,
								// so any e.X above 177 returns. A refused move skips the repaint
								// and saveRequested.
								if (hoverHandle == 1)
								{
									if (e.X > labelBounds.Left + (int)(endX * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									if (e.Y > labelBounds.Top + (int)(endY * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									// Start values are the pointer's own label-unit position,
									// computed like the move conversion, so they do not depend on
									// startX or startY.
									labelObject.startYposition = System.Convert.ToSingle(Math.Round((float)(e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
									labelObject.startXposition = System.Convert.ToSingle(Math.Round((float)(e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
								}
								else if (hoverHandle == 2)
								{
									// Handle 2 moves the start Y edge and the end X edge, so it is
									// checked against startX on the left and endY below.
									if (e.X < labelBounds.Left + (int)(startX * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									if (e.Y > labelBounds.Top + (int)(endY * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									labelObject.startYposition = System.Convert.ToSingle(Math.Round((float)(e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
									// End values add the rounded total displacement to the base
									// endX. The change is therefore measured from where the drag
									// began, not from the last event.
									labelObject.endXposition = endX + System.Convert.ToSingle(Math.Round((float)deltaX / (float)labelBounds.Width * labelWidth, 2));
								}
								else if (hoverHandle == 3)
								{
									// Handle 3 moves only end coordinates, both from base values
									// plus the displacement, and checks them against startX and
									// startY.
									if (e.X < labelBounds.Left + (int)(startX * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									if (e.Y < labelBounds.Top + (int)(startY * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									labelObject.endXposition = endX + System.Convert.ToSingle(Math.Round((float)deltaX / (float)labelBounds.Width * labelWidth, 2));
									labelObject.endYposition = endY + System.Convert.ToSingle(Math.Round((float)deltaY / (float)labelBounds.Height * labelHeight, 2));
								}
								else if (hoverHandle == 4)
								{
									// Handle 4 mirrors handle 2: end Y comes from the displacement
									// and start X from the pointer.
									if (e.X > labelBounds.Left + (int)(endX * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									if (e.Y < labelBounds.Top + (int)(startY * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									labelObject.endYposition = endY + System.Convert.ToSingle(Math.Round((float)deltaY / (float)labelBounds.Height * labelHeight, 2));
									labelObject.startXposition = System.Convert.ToSingle(Math.Round((float)(e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
								}
								else if (hoverHandle == 5)
								{
									// Handles 5 to 8 each move one edge: 5 the start Y, 6 the end
									// X, 7 the end Y and 8 the start X. Each has the matching
									// single 10 pixel guard.
									if (e.Y > labelBounds.Top + (int)(endY * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									labelObject.startYposition = System.Convert.ToSingle(Math.Round((float)(e.Y - labelBounds.Top) / (float)labelBounds.Height * labelHeight, 2));
								}
								else if (hoverHandle == 6)
								{
									if (e.X < labelBounds.Left + (int)(startX * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									labelObject.endXposition = endX + System.Convert.ToSingle(Math.Round((float)deltaX / (float)labelBounds.Width * labelWidth, 2));
								}
								else if (hoverHandle == 7)
								{
									if (e.Y < labelBounds.Top + (int)(startY * UnitScale / 25.4f * zoomFactor + 0.5f) + 10)
									{
										return;
									}
									labelObject.endYposition = endY + System.Convert.ToSingle(Math.Round((float)deltaY / (float)labelBounds.Height * labelHeight, 2));
								}
								else if (hoverHandle == 8)
								{
									if (e.X > labelBounds.Left + (int)(endX * UnitScale / 25.4f * zoomFactor + 0.5f) - 10)
									{
										return;
									}
									labelObject.startXposition = System.Convert.ToSingle(Math.Round((float)(e.X - labelBounds.Left) / (float)labelBounds.Width * labelWidth, 2));
								}
							}
							else if (labelObject.ObjectName.IndexOf(StringLookup.GetString(140946)) != -1)
							{
								// For this kind, barcodeheight grows along one axis and
								// barcodescale along the other, and direction decides which. In
								// direction 0 height is vertical and scale horizontal, and
								// direction 1 swaps them. Directions 2 and 3 repeat 0 and 1 but
								// tie the stored position to the opposite edges. Corner handles 1
								// to 4 combine the height step of their vertical or horizontal
								// side with the scale step of the other side.
								if (labelObject.direction == 0)
								{
									if (hoverHandle == 7)
									{
										// Handle 7 grows the height with a downward drag from the
										// base barcodeHeight. The top stays put, so Yposition is
										// left alone.
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 5)
									{
										// oldHeight is the value left by the previous move, not
										// the base, so the Yposition shift adds only this move's
										// change. Example: base 10, previous 11 and new 12 move
										// Yposition up by 1. Over the drag the shifts sum to the
										// full change, keeping the bottom edge fixed. Heights
										// under 1 are refused here so the position does not drift.
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Height * labelHeight, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Yposition += oldHeight - labelObject.barcodeheight;
										}
									}
									else if (hoverHandle == 6)
									{
										// moduleSize is the pixel width of one unit of
										// barcodescale within the selection. The pixel drag
										// divided by it gives scale steps, which pass through
										// RoundToHalf before and after being added to the base.
										// Example: a selection 120 pixels wide at barcodeScale 2
										// gives 60, so a 90 pixel drag adds 1.5 before
										// RoundToHalf.
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 8)
									{
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										// Growing toward the left also needs the position moved.
										// With barcodealign 0, Xposition is recomputed so the
										// right edge at selectionBounds.Right stays fixed.
										// Example: Right 400, labelBounds.Left 50, moduleSize 60
										// and new scale 3 give 400 - 50 - 180 = 170 pixels, which
										// are then converted to label units. Other barcodealign
										// values leave Xposition alone.
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
									else if (hoverHandle == 1)
									{
										// Handle 1 is handle 5's height step followed by handle
										// 8's scale step. The two are independent, so one may be
										// refused while the other applies.
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Height * labelHeight, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Yposition += oldHeight - labelObject.barcodeheight;
										}
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
									else if (hoverHandle == 2)
									{
										// Handle 2 pairs the top-edge height step with the
										// right-edge scale step, which needs no position change.
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Height * labelHeight, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Yposition += oldHeight - labelObject.barcodeheight;
										}
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 3)
									{
										// Handle 3 pairs the bottom height step with the right
										// scale step, so neither part moves the position.
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 4)
									{
										// Handle 4 pairs the bottom height step with the left
										// scale step, so only the scale part can move Xposition.
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
								}
								else if (labelObject.direction == 1)
								{
									// Direction 1 puts height on the horizontal axis and scale on
									// the vertical one, so selectionBounds.Height sets moduleSize.
									// Height grows from the right handle 6 with no shift, and from
									// the left handle 8 with a shift.
									if (hoverHandle == 6)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 8)
									{
										float oldHeight = labelObject.barcodeheight;
										// A leftward drag grows the height horizontally. The
										// Xposition shift uses the previous move's height, as
										// direction 0's top handle does, so the right edge stays
										// in place.
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Xposition += oldHeight - labelObject.barcodeheight;
										}
									}
									else if (hoverHandle == 5)
									{
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 7)
									{
										// Growing scale from the bottom handle with barcodealign 0
										// sets Yposition to the selection's top plus the new
										// extent. The top stays fixed, and the stored Y lands at
										// the far end. Example: Top 100, labelBounds.Top 20,
										// moduleSize 40 and scale 2.5 give 180 pixels before
										// conversion.
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
									else if (hoverHandle == 1)
									{
										// Handle 1 takes its scale step from the top edge without
										// a position change and its height step from the left edge
										// with the Xposition shift. Corner handles 2 to 4 follow
										// the same split by side.
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Xposition += oldHeight - labelObject.barcodeheight;
										}
									}
									else if (hoverHandle == 2)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 3)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Xposition += oldHeight - labelObject.barcodeheight;
										}
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
								}
								else if (labelObject.direction == 2)
								{
									// Direction 2 mirrors direction 0: height still grows
									// vertically and scale horizontally, but the position now
									// follows the bottom and right edges. Top handle 5 and left
									// handle 8 change size without moving the position, while
									// bottom handle 7 and right handle 6 move it.
									if (hoverHandle == 5)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 7)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											// Subtracting old minus new moves Yposition down by
											// the growth, the reverse of direction 0, so the
											// stored Y follows the dragged bottom edge.
											labelObject.Yposition -= oldHeight - labelObject.barcodeheight;
										}
									}
									else if (hoverHandle == 8)
									{
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 6)
									{
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												// With barcodealign 0, Xposition becomes the
												// selection's left edge plus the new extent in
												// pixels. The left edge stays fixed and the stored X
												// lands on the right edge.
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
									else if (hoverHandle == 1)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Width * labelWidth, 2));
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 2)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.Y - e.Y) / (float)labelBounds.Width * labelWidth, 2));
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
									else if (hoverHandle == 3)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Yposition -= oldHeight - labelObject.barcodeheight;
										}
										int shift = e.X - dragOrigin.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newX = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + moduleSize * labelObject.barcodescale) / (float)labelBounds.Width * labelWidth, 2));
												labelObject.Xposition = newX;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.Y - dragOrigin.Y) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Yposition -= oldHeight - labelObject.barcodeheight;
										}
										int shift = dragOrigin.X - e.X;
										float moduleSize = selectionBounds.Width / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
								}
								else if (labelObject.direction == 3)
								{
									// Direction 3 mirrors direction 1. Left handle 8 grows height
									// with no shift, and right handle 6 moves Xposition with the
									// growth. Top handle 5 moves Yposition to keep the bottom
									// edge, and bottom handle 7 changes scale only.
									if (hoverHandle == 8)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 6)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											// Xposition rises with the growth here, so the stored
											// X follows the right edge as height grows to the
											// right.
											labelObject.Xposition -= oldHeight - labelObject.barcodeheight;
										}
									}
									else if (hoverHandle == 5)
									{
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												// Yposition becomes the selection's bottom minus the
												// new extent, so the bottom edge stays fixed while
												// the top moves.
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
									else if (hoverHandle == 7)
									{
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 1)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
									else if (hoverHandle == 2)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Xposition -= oldHeight - labelObject.barcodeheight;
										}
										int shift = dragOrigin.Y - e.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										float newScale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
										if (newScale >= 1f)
										{
											labelObject.barcodescale = newScale;
											if (labelObject.barcodealign == 0)
											{
												float newY = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - moduleSize * labelObject.barcodescale) / (float)labelBounds.Height * labelHeight, 2));
												labelObject.Yposition = newY;
											}
										}
									}
									else if (hoverHandle == 3)
									{
										float oldHeight = labelObject.barcodeheight;
										float newHeight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(e.X - dragOrigin.X) / (float)labelBounds.Width * labelWidth, 2));
										if (newHeight >= 1f)
										{
											labelObject.barcodeheight = newHeight;
											labelObject.Xposition -= oldHeight - labelObject.barcodeheight;
										}
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
									else if (hoverHandle == 4)
									{
										labelObject.barcodeheight = barcodeHeight + System.Convert.ToSingle(Math.Round((float)(dragOrigin.X - e.X) / (float)labelBounds.Width * labelWidth, 2));
										int shift = e.Y - dragOrigin.Y;
										float moduleSize = selectionBounds.Height / barcodeScale;
										labelObject.barcodescale = RoundToHalf(barcodeScale + RoundToHalf((float)shift / moduleSize));
									}
								}
								// These clamps run after every direction and handle, so a value
								// set above without a check still ends at least 1. A direction
								// outside 0 to 3 changes nothing and passes through untouched.
								if (labelObject.barcodeheight < 1f)
								{
									labelObject.barcodeheight = 1f;
								}
								if (labelObject.barcodescale < 1f)
								{
									labelObject.barcodescale = 1f;
								}
							}
							else if (labelObject.ObjectName.IndexOf(StringLookup.GetString(116230)) != -1)
							{
								float textonlyWidth = 0f;
								float textonlyHeight = 0f;
								// The resolved text is measured twice: once with a font at the
								// object's current fontsize and once at the base fontSize, both
								// multiplied by zoomFactor. fontsize is only updated further down,
								// so textonlyWidth and textonlyHeight reflect the size left by the
								// previous move.
								string text = ResolveVariableValues(labelObjects, labelObject.datachild_IDs, labelObject.Variables, labelObject.processasciicontrolchar);
								Font font = null;
								try
								{
									// fontstyle values 0 to 4 select regular, bold, italic, bold
									// italic and underline.
									switch (labelObject.fontstyle)
									{
									case 0:
										font = CreateFont(labelObject.textfont, labelObject.fontsize * zoomFactor, FontStyle.Regular);
										break;
									case 1:
										font = CreateFont(labelObject.textfont, labelObject.fontsize * zoomFactor, FontStyle.Bold);
										break;
									case 2:
										font = CreateFont(labelObject.textfont, labelObject.fontsize * zoomFactor, FontStyle.Italic);
										break;
									case 3:
										font = CreateFont(labelObject.textfont, labelObject.fontsize * zoomFactor, FontStyle.Italic | FontStyle.Bold);
										break;
									case 4:
										font = CreateFont(labelObject.textfont, labelObject.fontsize * zoomFactor, FontStyle.Underline);
										break;
									}
								}
								catch
								{
									// If CreateFont throws, the default font name is used at the
									// same size, and the style is dropped to regular.
									font = CreateFont(CommonClass.defaultfontname, labelObject.fontsize * zoomFactor, FontStyle.Regular);
								}
								// MeasureTextBlock takes chargap, linegap and linegapindex along
								// with the font, so spacing settings are part of the measured
								// width and height.
								SizeF textSize = MeasureTextBlock(text, font, labelObject.chargap, labelObject.linegap, labelObject.linegapindex);
								textonlyWidth = textSize.Width;
								textonlyHeight = textSize.Height;
								Font referenceFont = null;
								try
								{
									switch (labelObject.fontstyle)
									{
									case 0:
										referenceFont = CreateFont(labelObject.textfont, fontSize * zoomFactor, FontStyle.Regular);
										break;
									case 1:
										referenceFont = CreateFont(labelObject.textfont, fontSize * zoomFactor, FontStyle.Bold);
										break;
									case 2:
										referenceFont = CreateFont(labelObject.textfont, fontSize * zoomFactor, FontStyle.Italic);
										break;
									case 3:
										referenceFont = CreateFont(labelObject.textfont, fontSize * zoomFactor, FontStyle.Italic | FontStyle.Bold);
										break;
									case 4:
										referenceFont = CreateFont(labelObject.textfont, fontSize * zoomFactor, FontStyle.Underline);
										break;
									}
								}
								catch
								{
									referenceFont = CreateFont(CommonClass.defaultfontname, fontSize * zoomFactor, FontStyle.Regular);
								}
								// referenceSize is the text's size at the base fontSize. Dividing
								// it by the current size gives the factor that keeps one dimension
								// steady while the font changes.
								SizeF referenceSize = MeasureTextBlock(text, referenceFont, labelObject.chargap, labelObject.linegap, labelObject.linegapindex);
								// Each handle changes either fontsize, which scales both
								// dimensions, or charHZoom, which stretches only along the text.
								// In direction 0 the side handles 6 and 8 stretch, while the
								// corners and handles 5 and 7 resize the font. texttype picks the
								// behaviour within a handle: 0 changes size or stretch, 1 changes
								// textwidth from a side handle, and 2 changes circularradius from
								// a corner.
								if (labelObject.direction == 0)
								{
									if (hoverHandle == 1)
									{
										if (labelObject.texttype == 0)
										{
											// Font size follows the drag divided by the text
											// length times zoomFactor, so longer text needs more
											// pixels per point. Example: base 10, a 24 pixel
											// leftward drag, 6 characters and zoom 2 give 10 + 24
											// / 12 = 12, then rounded to one decimal. Dragging the
											// top-left corner outward is a leftward drag, hence
											// origin minus pointer.
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												// With texttextalign 0, Xposition goes to the
												// selection's right edge minus the stretched text
												// width, keeping the right edge in place. Yposition
												// is always reset to keep the bottom edge.
												labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
										else if (labelObject.texttype == 2)
										{
											// For texttype 2, the new radius scales the base
											// circularRadius by the pointer's distance from the
											// opposite corner over the selection size. The smaller
											// of the two ratios wins, with a floor of 3. Example:
											// base 10, selection 100 by 80, distances 120 and 88
											// give 12 and 11, so 11.
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											// X and Y move back by twice the change in radius, so
											// dragging the top-left corner outward shifts the
											// start up and left. In the example above, both move
											// back by 2.
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 2)
									{
										if (labelObject.texttype == 0)
										{
											// Handle 2 grows with a rightward drag, so the left
											// edge needs no X change; Y is reset to keep the
											// bottom edge.
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 3)
									{
										// Handle 3 moves the bottom-right corner, away from the
										// position, so no position is rewritten.
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										// Handle 4 grows with a leftward drag and, with
										// texttextalign 0, keeps the right edge in place as handle
										// 1 does. Y is left alone because the top stays.
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 5)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.Y - e.Y) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											// After the font resize, charHZoom is scaled by the
											// base-size measure over the current one, so the text
											// gets taller while its width stays about the same.
											// Example: charHorizontalZoom 1, reference height 20
											// and current height 25 give 0.8. The 0.2 floor keeps
											// the stretch from collapsing.
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
									}
									else if (hoverHandle == 6)
									{
										if (labelObject.texttype == 0)
										{
											// charHZoom scales by how much the measured width
											// grows under the drag. Example: base 1, a 200 pixel
											// width and a 50 pixel drag give 1.25. Only texttype 0
											// stretches; texttype 1 changes textwidth instead.
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (e.X - dragOrigin.X)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
										else if (labelObject.texttype == 1)
										{
											// textwidth scales with the pointer's distance from
											// the selection's left edge, compared with where the
											// drag began. Example: textWidth 40, Left 100, origin
											// X 300 and pointer 350 give 40 * 250 / 200 = 50. A
											// start closer than 3 pixels to the edge returns
											// instead of dividing by a tiny or zero distance, and
											// the result has a floor of 3.
											int anchorDistance = dragOrigin.X - selectionBounds.Left;
											if (anchorDistance < 3)
											{
												return;
											}
											labelObject.textwidth = textWidth * (e.X - selectionBounds.Left) / anchorDistance;
											if (labelObject.textwidth < 3f)
											{
												labelObject.textwidth = 3f;
											}
										}
									}
									else if (hoverHandle == 7)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.Y - dragOrigin.Y) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											// Handle 7 uses the width ratio where handle 5 uses
											// the height ratio. Both shrink charHZoom as the font
											// grows.
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Width / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
									}
									else if (hoverHandle == 8 && labelObject.texttype == 0)
									{
										// Handle 8 stretches toward the left. With texttextalign
										// 0, Xposition is recomputed from the new stretch so the
										// right edge stays put.
										labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (dragOrigin.X - e.X)) / textonlyWidth;
										if (labelObject.charHZoom < 0.2f)
										{
											labelObject.charHZoom = 0.2f;
										}
										if (labelObject.texttextalign == 0)
										{
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
										}
									}
								}
								else if (labelObject.direction == 1)
								{
									// Direction 1 swaps the roles. Vertical handles 5 and 7
									// stretch through charHZoom, and top handle 5 sets textwidth
									// for other text types. Side handles 6 and 8 resize the font
									// and correct charHZoom.
									if (hoverHandle == 1)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											// In this direction textonlyHeight is used as the
											// horizontal extent, so Xposition is placed to keep
											// the right edge at selectionBounds.Right.
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyHeight) / (float)labelBounds.Width * labelWidth, 2));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 2)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 3)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												// With texttextalign 0, Yposition is the selection
												// top plus the stretched text width, which puts the
												// stored Y at the far end of the run.
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Height * labelHeight, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyHeight) / (float)labelBounds.Width * labelWidth, 2));
											if (labelObject.texttextalign == 0)
											{
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Height * labelHeight, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 5)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (dragOrigin.Y - e.Y)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
										else
										{
											// For types other than 0, the top handle scales
											// textwidth by the distance from the selection's
											// bottom, the fixed edge here. It uses the same 3
											// pixel start guard and floor of 3.
											int anchorDistance = selectionBounds.Bottom - dragOrigin.Y;
											if (anchorDistance < 3)
											{
												return;
											}
											labelObject.textwidth = textWidth * (selectionBounds.Bottom - e.Y) / anchorDistance;
											if (labelObject.textwidth < 3f)
											{
												labelObject.textwidth = 3f;
											}
										}
									}
									else if (hoverHandle == 7)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (e.Y - dragOrigin.Y)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											if (labelObject.texttextalign == 0)
											{
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
										}
									}
									else if (hoverHandle == 6)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
									}
									else if (hoverHandle == 8 && labelObject.texttype == 0)
									{
										// Handle 8 here resizes the font from a leftward drag,
										// corrects charHZoom, and sets Xposition from the right
										// edge minus textonlyHeight.
										labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
										labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
										if (labelObject.charHZoom < 0.2f)
										{
											labelObject.charHZoom = 0.2f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
									}
								}
								else if (labelObject.direction == 2)
								{
									// Direction 2 mirrors direction 0, and the position is tied to
									// the right and bottom of the text. Handles that leave those
									// edges still, such as 1, 5 and 8, do not touch the position.
									// Handles that move the right or bottom edge, such as 2, 3, 4,
									// 6 and 7, rewrite it.
									if (hoverHandle == 1)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 2)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												// Xposition becomes the selection's left plus the
												// stretched width, so the left edge stays and the
												// stored X follows the right end.
												labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 3)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											// Handle 4 here moves the bottom edge, so Yposition is
											// the selection top plus the text height, which puts
											// the stored Y at the bottom.
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 5)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.Y - e.Y) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Width / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
									}
									else if (hoverHandle == 7)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.Y - dragOrigin.Y) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
									}
									else if (hoverHandle == 6)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (e.X - dragOrigin.X)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											if (labelObject.texttextalign == 0)
											{
												labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Width * labelWidth, 2));
											}
										}
									}
									else if (hoverHandle == 8)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (dragOrigin.X - e.X)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
										else
										{
											// textwidth scales with the distance from the
											// selection's right edge, which stays fixed, under the
											// same guard and floor.
											int anchorDistance = selectionBounds.Right - dragOrigin.X;
											if (anchorDistance < 3)
											{
												return;
											}
											labelObject.textwidth = textWidth * (selectionBounds.Right - e.X) / anchorDistance;
											if (labelObject.textwidth < 3f)
											{
												labelObject.textwidth = 3f;
											}
										}
									}
								}
								else if (labelObject.direction == 3)
								{
									// Direction 3 mirrors direction 1, with the position tied to
									// the bottom and left. Handles 2, 3 and 6 rewrite X. Handles
									// 1, 2 and 5 rewrite Y when texttextalign is 0.
									if (hoverHandle == 1)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											if (labelObject.texttextalign == 0)
											{
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Height * labelHeight, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 2)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyHeight) / (float)labelBounds.Width * labelWidth, 2));
											if (labelObject.texttextalign == 0)
											{
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Height * labelHeight, 2));
											}
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (selectionBounds.Bottom - e.Y) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Yposition = posY - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 3)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyHeight) / (float)labelBounds.Width * labelWidth, 2));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (e.X - selectionBounds.Left) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
										}
									}
									else if (hoverHandle == 4)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										}
										else if (labelObject.texttype == 2)
										{
											float radiusByWidth = (selectionBounds.Right - e.X) * circularRadius / selectionBounds.Width;
											float radiusByHeight = (e.Y - selectionBounds.Top) * circularRadius / selectionBounds.Height;
											float radius = ((radiusByWidth > radiusByHeight) ? radiusByHeight : radiusByWidth);
											labelObject.circularradius = radius;
											if (labelObject.circularradius < 3f)
											{
												labelObject.circularradius = 3f;
											}
											labelObject.Xposition = posX - 2f * (labelObject.circularradius - circularRadius);
										}
									}
									else if (hoverHandle == 5)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (dragOrigin.Y - e.Y)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											if (labelObject.texttextalign == 0)
											{
												// Stretching from the top moves the top edge, so
												// Yposition is recomputed to keep the bottom fixed,
												// placing the stored Y at the top end of the run.
												labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - textonlyWidth * labelObject.charHZoom) / (float)labelBounds.Height * labelHeight, 2));
											}
										}
									}
									else if (hoverHandle == 7)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.charHZoom = charHorizontalZoom * (textonlyWidth + (e.Y - dragOrigin.Y)) / textonlyWidth;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
										}
										else
										{
											// textwidth scales with the distance from the
											// selection's top, with the same guard and floor as
											// the other texttype 1 handles.
											int anchorDistance = dragOrigin.Y - selectionBounds.Top;
											if (anchorDistance < 3)
											{
												return;
											}
											labelObject.textwidth = textWidth * (e.Y - selectionBounds.Top) / anchorDistance;
											if (labelObject.textwidth < 3f)
											{
												labelObject.textwidth = 3f;
											}
										}
									}
									else if (hoverHandle == 6)
									{
										if (labelObject.texttype == 0)
										{
											labelObject.fontsize = fontSize + (e.X - dragOrigin.X) / (text.Length * zoomFactor);
											labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
											labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
											if (labelObject.charHZoom < 0.2f)
											{
												labelObject.charHZoom = 0.2f;
											}
											labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + textonlyHeight) / (float)labelBounds.Height * labelHeight, 2));
										}
									}
									else if (hoverHandle == 8 && labelObject.texttype == 0)
									{
										labelObject.fontsize = fontSize + (dragOrigin.X - e.X) / (text.Length * zoomFactor);
										labelObject.fontsize = System.Convert.ToSingle(Math.Round(labelObject.fontsize, 1));
										labelObject.charHZoom = charHorizontalZoom * referenceSize.Height / textonlyHeight;
										if (labelObject.charHZoom < 0.2f)
										{
											labelObject.charHZoom = 0.2f;
										}
									}
								}
								// The font floor of 2 applies after every direction and handle,
								// including when fontsize was not touched.
								if (labelObject.fontsize < 2f)
								{
									labelObject.fontsize = 2f;
								}
							}
							else if (labelObject.ObjectName.IndexOf(StringLookup.GetString(41750)) != -1)
							{
								// For this kind, hscale and vscale grow by the drag over the
								// selection size, times the base, so dragging by a full
								// selectionWidth doubles hscale. Example: hScale 1, selectionWidth
								// 200 and a 50 pixel drag give 1.25. Only corner handles 1 to 4
								// are handled; edge handles change nothing but still raise
								// saveRequested.
								if (labelObject.direction == 0)
								{
									if (hoverHandle == 1)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = dragOrigin.Y - e.Y;
										// The deltas are signed so that a drag away from the
										// opposite corner is positive. Dragging inward gives a
										// negative increment, and the 0.05 floors keep the scales
										// from reaching zero or below.
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										// With aspectRatio set, vscale gets the same increment as
										// hscale, and the vertical drag is ignored.
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										// The new pixel width is selectionWidth times the scale
										// ratio, and subtracting it from the right edge keeps that
										// edge fixed. Example: Right 500, labelBounds.Left 100,
										// selectionWidth 200 and ratio 1.25 give 150 pixels before
										// conversion. Yposition does the same for the bottom.
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 2)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 3)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
									}
									else if (hoverHandle == 4)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
									}
								}
								else if (labelObject.direction == 1)
								{
									// Direction 1 swaps the axes: the vertical drag drives hscale
									// and the horizontal drag drives vscale, still divided by
									// selectionWidth and selectionHeight. Only handles 3 and 4
									// rewrite positions. They place Y at the selection top plus
									// the new height and keep the right edge as in direction 0.
									if (hoverHandle == 1)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaY / (float)selectionWidth;
										float scaleY = vScale * (float)deltaX / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
									}
									else if (hoverHandle == 2)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaY / (float)selectionWidth;
										float scaleY = vScale * (float)deltaX / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
									}
									else if (hoverHandle == 3)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaY / (float)selectionWidth;
										float scaleY = vScale * (float)deltaX / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 4)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaY / (float)selectionWidth;
										float scaleY = vScale * (float)deltaX / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Right - labelBounds.Left - (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
								}
								else if (labelObject.direction == 2)
								{
									// Direction 2 keeps direction 0's axes but ties the position
									// to the right and bottom. Handles 2, 3 and 4 rewrite X or Y
									// as the left or top edge plus the new size, and handle 1
									// changes only the scales.
									if (hoverHandle == 1)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
									}
									else if (hoverHandle == 2)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 3)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 4)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Top - labelBounds.Top + (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
								}
								else if (labelObject.direction == 3)
								{
									// Direction 3 uses direction 0's axes for handles 1 to 3 and
									// direction 1's swap for handle 4. Handle 1 rewrites Y from
									// the bottom, handle 2 rewrites both, handle 3 rewrites X from
									// the left, and handle 4 rewrites neither.
									if (hoverHandle == 1)
									{
										int deltaX = dragOrigin.X - e.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 2)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = dragOrigin.Y - e.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
										labelObject.Yposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Bottom - labelBounds.Top - (float)selectionHeight * labelObject.vscale / vScale) / (float)labelBounds.Height * labelHeight, 2));
									}
									else if (hoverHandle == 3)
									{
										int deltaX = e.X - dragOrigin.X;
										int deltaY = e.Y - dragOrigin.Y;
										float scaleX = hScale * (float)deltaX / (float)selectionWidth;
										float scaleY = vScale * (float)deltaY / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
										labelObject.Xposition = System.Convert.ToSingle(Math.Round((float)(selectionBounds.Left - labelBounds.Left + (float)selectionWidth * labelObject.hscale / hScale) / (float)labelBounds.Width * labelWidth, 2));
									}
									else if (hoverHandle == 4)
									{
										int deltaY = e.Y - dragOrigin.Y;
										int deltaX = dragOrigin.X - e.X;
										float scaleX = hScale * (float)deltaY / (float)selectionWidth;
										float scaleY = vScale * (float)deltaX / (float)selectionHeight;
										if (labelObject.aspectRatio)
										{
											scaleY = scaleX;
										}
										labelObject.hscale = hScale + scaleX;
										if (labelObject.hscale < 0.05f)
										{
											labelObject.hscale = 0.05f;
										}
										labelObject.vscale = vScale + scaleY;
										if (labelObject.vscale < 0.05f)
										{
											labelObject.vscale = 0.05f;
										}
									}
								}
							}
						}
						// Raised after any move past the dead zone that did not return early, even
						// when no branch changed a value.
						saveRequested = true;
					}
				}
				else
				{
					// With nothing selected, or during a box selection or drawing drag, only the pointer
					// position is kept for the repaint.
					cursorPoint = e.Location;
				}
				// Repaints on every captured move, including moves inside the dead zone and the
				// case where only cursorPoint is recorded.
				designPanel.Invalidate();
				return;
			}
			// Hover feedback runs only when selectedIndex is 0. FindObjectAtPoint writes
			// hoverHandle by reference, and the resize code reads that same value. So the handle
			// found on the last hover before the button goes down decides which resize runs.
			if (selectedIndex == 0)
			{
				// The handle found here picks the resize cursor. A null result falls back to
				// FindObjectNear, whose hit sets SizeAll and so enables moving on the next drag.
				LabelObject hoveredObject = FindObjectAtPoint(labelObjects, ref hoverHandle, e.X, e.Y);
				if (hoveredObject != null)
				{
					// Objects matching the same lookup string as the two-point resize branch get
					// their cursor from lineclass alone, whatever handle was hit.
					if (hoveredObject.ObjectName.IndexOf(StringLookup.GetString(140964)) != -1)
					{
						if (hoveredObject.lineclass == 1)
						{
							Cursor = Cursors.SizeWE;
							return;
						}
						if (hoveredObject.lineclass == 2)
						{
							Cursor = Cursors.SizeNS;
							return;
						}
						Cursor = Cursors.SizeNWSE;
						return;
					}
					// Corner pairs share a diagonal cursor and edge pairs a straight one. A handle
					// outside 1 to 8 leaves the cursor as it was.
					if (hoverHandle == 1 || hoverHandle == 3)
					{
						Cursor = Cursors.SizeNWSE;
						return;
					}
					if (hoverHandle == 2 || hoverHandle == 4)
					{
						Cursor = Cursors.SizeNESW;
						return;
					}
					if (hoverHandle == 5 || hoverHandle == 7)
					{
						Cursor = Cursors.SizeNS;
						return;
					}
					if (hoverHandle == 6 || hoverHandle == 8)
					{
						Cursor = Cursors.SizeWE;
						return;
					}
				}
				else if (FindObjectNear(labelObjects, e.X, e.Y) != null)
				{
					Cursor = Cursors.SizeAll;
				}
				else
				{
					// Default is not SizeAll, so a drag started here with one object selected
					// enters the resize branch with whatever value hoverHandle holds.
					Cursor = Cursors.Default;
				}
			}
		}
	}
}
