/*
 * Handlers behind the label designer's context menu and property controls, all acting on the
 * selected objects and the ordered labelObjects list. Clipboard, grouping and label-setup handlers
 * only forward to the form's own methods. The four z-order handlers share one pattern: find the
 * single selected object by reference, call PushUndoState, move it within labelObjects while
 * holding the static syncLock, then repaint designPanel. The properties handler picks a
 * type-specific dialog from the object's name and keeps the undo snapshot only when that dialog
 * returns Yes. OnPrintClick2 renders the whole sheet to a bitmap and sends it to the printer as an
 * image block, then sends a command block that refers to that image by the same name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using static LannoVel.mainForm;
using LannoVel;
using System.Globalization;

namespace LannoVel
{
	public partial class LabelForm : Form, IMergeToolStrip
	{
        /// <summary>
        /// The cut, copy, paste, delete and select-all handlers ignore their sender and event
        /// arguments and simply forward to the matching form method.
        /// </summary>
        private void OnCutClick(object a, EventArgs b)
        {
            this.CutObject();
        }

        private void OnCopyClick(object a, EventArgs b)
        {
            this.CopyObject();
        }

        private void OnPasteClick(object a, EventArgs b)
        {
            this.PasteObject();
        }

        private void OnDeleteClick(object a, EventArgs b)
        {
            this.deleteObject();
        }

        private void OnSelectAllClick(object a, EventArgs b)
        {
            this.selectAllObject();
        }

        private void OnBringToFrontClick(object a, EventArgs b)
        {
            // Reordering needs exactly one selected object; with none or several selected, the
            // click does nothing.
            if (this.selectedObjects.Count != 1)
            {
                return;
            }
            LabelObject labelObject = this.selectedObjects[0];
            // The search compares references, so num stays -1 when the selected object is not in
            // labelObjects.
            int num = -1;
            for (int i = 0; i < this.labelObjects.Count; i++)
            {
                if (labelObject == this.labelObjects[i])
                {
                    num = i;
                    break;
                }
            }
            if (num > -1)
            {
                // The undo snapshot is taken before the list changes and outside the lock, so undo
                // restores the earlier order.
                this.PushUndoState();
                object obj;
                // The move happens under the static syncLock, so any other code that takes the
                // same lock never sees the list with the object removed but not yet added back.
                Monitor.Enter(obj = LabelForm.syncLock);
                try
                {
                    // Remove followed by Add moves the object to the end of the list. For example,
                    // [A,B,C] with A selected becomes [B,C,A].
                    this.labelObjects.Remove(labelObject);
                    this.labelObjects.Add(labelObject);
                }
                finally
                {
                    Monitor.Exit(obj);
                }
                this.designPanel.Invalidate();
            }
        }

        private void OnBringForwardClick(object a, EventArgs b)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }
            LabelObject labelObject = this.selectedObjects[0];
            int num = -1;
            for (int i = 0; i < this.labelObjects.Count; i++)
            {
                if (labelObject == this.labelObjects[i])
                {
                    num = i;
                    break;
                }
            }
            // An object that is already last has nowhere to go, so the method returns without
            // pushing an undo state.
            if (num >= this.labelObjects.Count - 1)
            {
                return;
            }
            this.PushUndoState();
            object obj;
            Monitor.Enter(obj = LabelForm.syncLock);
            try
            {
                // Once the object at num is removed, inserting at num+1 places it after its old
                // upper neighbour. For example, [A,B,C] with B at 1 becomes [A,C] and then
                // [A,C,B].
                this.labelObjects.Remove(labelObject);
                this.labelObjects.Insert(num + 1, labelObject);
            }
            finally
            {
                Monitor.Exit(obj);
            }
            this.designPanel.Invalidate();
        }

        private void OnSendBackwardClick(object a, EventArgs b)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }
            LabelObject labelObject = this.selectedObjects[0];
            int num = -1;
            for (int i = 0; i < this.labelObjects.Count; i++)
            {
                if (labelObject == this.labelObjects[i])
                {
                    num = i;
                    break;
                }
            }
            // This check covers both an object that is already first (num 0) and one that was not
            // found (num -1).
            if (num <= 0)
            {
                return;
            }
            this.PushUndoState();
            object obj;
            Monitor.Enter(obj = LabelForm.syncLock);
            try
            {
                this.labelObjects.Remove(labelObject);
                // After removal, inserting at num-1 puts the object before its old lower
                // neighbour. For example, [A,B,C] with B at 1 becomes [B,A,C].
                this.labelObjects.Insert(num - 1, labelObject);
            }
            finally
            {
                Monitor.Exit(obj);
            }
            this.designPanel.Invalidate();
        }

        private void OnSendToBackClick(object a, EventArgs b)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }
            LabelObject labelObject = this.selectedObjects[0];
            int num = -1;
            for (int i = 0; i < this.labelObjects.Count; i++)
            {
                if (labelObject == this.labelObjects[i])
                {
                    num = i;
                    break;
                }
            }
            // Only a missing object returns here. An object already at index 0 is removed and
            // reinserted at index 0, which leaves the order unchanged.
            if (num <= -1)
            {
                return;
            }
            this.PushUndoState();
            object obj;
            Monitor.Enter(obj = LabelForm.syncLock);
            try
            {
                this.labelObjects.Remove(labelObject);
                this.labelObjects.Insert(0, labelObject);
            }
            finally
            {
                Monitor.Exit(obj);
            }
            this.designPanel.Invalidate();
        }

        private void OnGroupClick(object a, EventArgs b)
        {
            this.groupObject();
        }

        private void OnDegroupClick(object a, EventArgs b)
        {
            this.degroupObject();
        }

        private void OnPropertiesClick(object a, EventArgs b)
        {
            // Only the first selected object is edited, even when several objects are selected.
            if (this.selectedObjects.Count < 1)
            {
                return;
            }
            LabelObject labelObject = this.selectedObjects[0];
            if (labelObject == null)
            {
                return;
            }
            // The snapshot is pushed before the dialog opens. Each branch below pops it again
            // unless the dialog returns Yes, so cancelling leaves the undo history as it was.
            this.PushUndoState();
            string objectName = labelObject.ObjectName;
            // The name tests run in order and the first match wins. An object whose name contains
            // none of the tested strings opens no dialog, but its snapshot stays on undoStack
            // because no branch pops it.
            if (objectName.IndexOf(LocalizedText.StringTable.GetString(140946)) != -1)
            {
                // Each dialog receives the object itself together with the full object list, the
                // data table and the current record index, so it works on live form state.
                BarcodePropertyForm barcodePropertyForm = new BarcodePropertyForm();
                barcodePropertyForm.PrinterDpi = this.printerInfo.printerdpi;
                barcodePropertyForm.BarcodeNewSet = false;
                barcodePropertyForm.LabelObjectList = this.labelObjects;
                barcodePropertyForm.BarcodeObject = labelObject;
                barcodePropertyForm.LabelDatabase = this.dataTable;
                barcodePropertyForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                barcodePropertyForm.RFIDEncodertype = this.rfidEncoderType;
                // The dialog is modal, so DialogResult is read only after the user closes it.
                barcodePropertyForm.ShowDialog();
                // Yes clears redoStack; any other result, including closing the dialog, pops the
                // top entry of undoStack.
                if (barcodePropertyForm.DialogResult == DialogResult.Yes)
                {
                    this.redoStack.Clear();
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            else if (objectName.IndexOf(LocalizedText.StringTable.GetString(116230)) != -1)
            {
                TextPropertyForm textPropertyForm = new TextPropertyForm();
                textPropertyForm.TextNewSet = false;
                textPropertyForm.LabelObjectList = this.labelObjects;
                textPropertyForm.TextObject = labelObject;
                textPropertyForm.LabelDatabase = this.dataTable;
                textPropertyForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                textPropertyForm.RFIDEncodertype = this.rfidEncoderType;
                textPropertyForm.ShowDialog();
                if (textPropertyForm.DialogResult == DialogResult.Yes)
                {
                    this.redoStack.Clear();
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            else if (objectName.IndexOf(LocalizedText.StringTable.GetString(140964)) != -1)
            {
                LinePropertyForm linePropertyForm = new LinePropertyForm();
                linePropertyForm.LabelObjectList = this.labelObjects;
                linePropertyForm.LineRectObject = labelObject;
                linePropertyForm.ShowDialog();
                if (linePropertyForm.DialogResult == DialogResult.Yes)
                {
                    this.redoStack.Clear();
                    // After a confirmed line edit, selectedIndex is reset to 0.
                    this.selectedIndex = 0;
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            else if (objectName.IndexOf(LocalizedText.StringTable.GetString(140976)) != -1)
            {
                // This branch opens the same LinePropertyForm as the line branch. On Yes, it also
                // copies the edited values back onto the designer object.
                LinePropertyForm linePropertyForm2 = new LinePropertyForm();
                linePropertyForm2.LabelObjectList = this.labelObjects;
                linePropertyForm2.LineRectObject = labelObject;
                linePropertyForm2.ShowDialog();
                if (linePropertyForm2.DialogResult == DialogResult.Yes)
                {
                    this.redoStack.Clear();
                    this.selectedIndex = 0;
                    labelObject.ForeColor = linePropertyForm2.LineRectObject.lineColor;
                    // This treats lineWidth as millimetres, converts it to screen pixels at
                    // GraphicsDpi, scales by zoomFactor and rounds by adding 0.5 before
                    // truncating. For example, 0.5 mm at 96 dpi and zoom 1 gives 1.89, then 2.39,
                    // then 2.
                    labelObject.LineWidth = (int)(linePropertyForm2.LineRectObject.lineWidth * this.GraphicsDpi / 25.4f * this.zoomFactor + 0.5f);
                    // Dash codes 0 to 4 map to Solid, Dash, DashDot, DashDotDot and Dot. Any other
                    // code leaves LineStyle as it was.
                    if (linePropertyForm2.LineRectObject.lineDashStyle == 0)
                    {
                        labelObject.LineStyle = DashStyle.Solid;
                    }
                    else if (linePropertyForm2.LineRectObject.lineDashStyle == 1)
                    {
                        labelObject.LineStyle = DashStyle.Dash;
                    }
                    else if (linePropertyForm2.LineRectObject.lineDashStyle == 2)
                    {
                        labelObject.LineStyle = DashStyle.DashDot;
                    }
                    else if (linePropertyForm2.LineRectObject.lineDashStyle == 3)
                    {
                        labelObject.LineStyle = DashStyle.DashDotDot;
                    }
                    else if (linePropertyForm2.LineRectObject.lineDashStyle == 4)
                    {
                        labelObject.LineStyle = DashStyle.Dot;
                    }
                    labelObject.fillRectangle = linePropertyForm2.LineRectObject.fillRectangle;
                    labelObject.rectangleclass = linePropertyForm2.LineRectObject.rectangleclass;
                    // The corner radius uses the same millimetre-to-pixel conversion. For example,
                    // 2 mm at 96 dpi and zoom 1.5 gives 7.56 × 1.5 = 11.34, then 11.84, then 11.
                    labelObject.CornerRadius = (int)(linePropertyForm2.LineRectObject.cornerRadius * this.GraphicsDpi / 25.4f * this.zoomFactor + 0.5f);
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            else if (objectName.IndexOf(LocalizedText.StringTable.GetString(41750)) != -1)
            {
                ImagePropertyForm imagePropertyForm = new ImagePropertyForm();
                imagePropertyForm.LabelObjectList = this.labelObjects;
                imagePropertyForm.ImageObject = labelObject;
                imagePropertyForm.LabelDatabase = this.dataTable;
                imagePropertyForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                imagePropertyForm.PrinterDpi = this.printerInfo.printerdpi;
                imagePropertyForm.LabelWidth = this.labelWidth;
                imagePropertyForm.LabelHeight = this.labelHeight;
                // Unlike the other dialogs, this one is shown with the form as its owner.
                imagePropertyForm.ShowDialog(this);
                if (imagePropertyForm.DialogResult == DialogResult.Yes)
                {
                    this.redoStack.Clear();
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            else if (objectName.IndexOf(LocalizedText.StringTable.GetString(140998)) != -1)
            {
                // The RFID dialog also gets the form's encoder, retry, power and timeout settings
                // plus the label height, row gap and row count.
                RFIDPropertyForm rfidpropertyForm = new RFIDPropertyForm();
                rfidpropertyForm.RfidNewSet = false;
                rfidpropertyForm.LabelObjectList = this.labelObjects;
                rfidpropertyForm.RFIDObject = labelObject;
                rfidpropertyForm.LabelDatabase = this.dataTable;
                rfidpropertyForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
                rfidpropertyForm.RFIDEncodertype = this.rfidEncoderType;
                rfidpropertyForm.RFIDerrortimes = this.rfidErrorTimes;
                rfidpropertyForm.HFmodulepower = this.hfModulePower;
                rfidpropertyForm.ReadIDTimeout = this.readIdTimeout;
                rfidpropertyForm.ThisPrinterInfo = this.printerInfo;
                rfidpropertyForm.LabelHeight = this.labelHeight;
                rfidpropertyForm.LabelRowGap = this.labelRowGap;
                rfidpropertyForm.LabelRowNum = this.labelRowCount;
                rfidpropertyForm.ShowDialog();
                if (rfidpropertyForm.DialogResult == DialogResult.Yes)
                {
                    // The form-wide RFID settings are taken back from the dialog only on Yes. On
                    // any other result, the form keeps its previous values.
                    this.rfidEncoderType = rfidpropertyForm.RFIDEncodertype;
                    this.rfidErrorTimes = rfidpropertyForm.RFIDerrortimes;
                    this.readIdTimeout = rfidpropertyForm.ReadIDTimeout;
                    this.hfModulePower = rfidpropertyForm.HFmodulepower;
                    this.redoStack.Clear();
                }
                else
                {
                    this.undoStack.Pop();
                }
            }
            // The panel is repainted whatever the dialog result, and even when no branch matched.
            this.designPanel.Invalidate();
        }

        private void OnLabelSetupClick(object a, EventArgs b)
        {
            this.LabelSetup(false);
        }

        private void OnFontSizeKeyPress(object a, KeyPressEventArgs b)
        {
            // Only the Enter key, delivered as a carriage return, applies the size. Other
            // keystrokes just type into the box.
            if (b.KeyChar != '\r')
            {
                return;
            }
            float num = 10f;
            string text = this.fontSizeBox.Text;
            // Empty text returns quietly, without any message.
            if (text == null || text.Length == 0)
            {
                return;
            }
            try
            {
                // The invariant culture is used, so "10.5" parses while "10,5" throws and shows
                // the error box. The initial 10f is always either overwritten here or never used.
                num = float.Parse(text, NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(167242), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                return;
            }
            if (this.selectedObjects.Count <= 0)
            {
                return;
            }
            // Each selected object whose size differs gets its own PushUndoState call. Changing
            // three objects therefore pushes three undo entries.
            foreach (LabelObject labelObject in this.selectedObjects)
            {
                // Objects that already have this size are skipped and do not trigger PushUndoState.
                if (labelObject.fontsize != num)
                {
                    this.PushUndoState();
                    labelObject.fontsize = num;
                }
            }
            this.designPanel.Invalidate();
        }

        private void OnSaveImageToPrinterClick(object a, EventArgs b)
        {
            // This uses the first selected object without checking the count, so a selection must
            // exist before this handler runs.
            LabelObject imageObject = this.selectedObjects[0];
            // The work path is savefilepathname up to and including the last separator string.
            // When the separator is absent, LastIndexOf returns -1, the +1 gives length 0, and the
            // desktop fallback below is used.
            string text = this.savefilepathname.Substring(0, this.savefilepathname.LastIndexOf(LocalizedText.StringTable.GetString(7998)) + 1);
            if (text.Length == 0)
            {
                // The fallback is the desktop folder followed by the same separator, so WorkPath
                // always ends in the separator.
                text = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + LocalizedText.StringTable.GetString(7998);
            }
            SaveImageToPrinterForm saveImageToPrinterForm = new SaveImageToPrinterForm();
            saveImageToPrinterForm.ImageObject = imageObject;
            saveImageToPrinterForm.ThisPrinterInfo = this.printerInfo;
            saveImageToPrinterForm.WorkPath = text;
            saveImageToPrinterForm.ShowDialog();
            // Only a Yes result leads to the completion message. Any other result just returns.
            if (saveImageToPrinterForm.DialogResult != DialogResult.Yes)
            {
                return;
            }
            // The message text is chosen by the LannoVelLanguage prefix. Two prefixes are told
            // apart here.
            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(167890) : LocalizedText.StringTable.GetString(167862), LocalizedText.StringTable.GetString(99154), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Printing needs two confirmations in a row, and both must be Yes. Declining either one
        /// returns before anything is rendered.
        /// </summary>
        private void OnPrintClick2(object a, EventArgs b)
        {
            string text = "";
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                text = LocalizedText.StringTable.GetString(167908);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                text = LocalizedText.StringTable.GetString(167964);
            }
            // The localized text is shown only when the language starts with the 38406 entry.
            // Otherwise the fixed 168020 string is shown.
            if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text : LocalizedText.StringTable.GetString(168020), LocalizedText.StringTable.GetString(99154), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
            {
                return;
            }
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                text = LocalizedText.StringTable.GetString(168190);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                text = LocalizedText.StringTable.GetString(168386);
            }
            // The second prompt uses the same language rule, with a warning icon and a different
            // caption.
            if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text : LocalizedText.StringTable.GetString(168582), LocalizedText.StringTable.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The sheet width adds both page margins, every label column, and one gap fewer
                // than the column count. For example, two 40 mm columns with a 2 mm gap and 1 mm
                // margins give 1 + 1 + 80 + 2 = 84 mm.
                float width = this.pageLeftEdges + this.pageRightEdges + this.labelWidth * this.labelColumnCount + this.labelColumnGap * (float)(this.labelColumnCount - 1);
                // The height counts rows and the gaps between them, without margins. For example,
                // one 30 mm row gives 30 mm.
                float height = this.labelHeight * this.labelRowCount + this.labelRowGap * (float)(this.labelRowCount - 1);
                // These convert millimetres to printer dots with rounding. At 203 dpi, 84 mm gives
                // 671.34, then 671.84, then 671 dots, and 30 mm gives 239.76, then 240.26, then
                // 240.
                int width2 = (int)(width * this.printerInfo.printerdpi / 25.4f + 0.5f);
                int height2 = (int)(height * this.printerInfo.printerdpi / 25.4f + 0.5f);
                Bitmap bitmap = new Bitmap(width2, height2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // The bitmap's resolution is set to the printer dpi so that RenderLabelSheet draws
                // in printer dots rather than screen pixels.
                bitmap.SetResolution((float)this.printerInfo.printerdpi, (float)this.printerInfo.printerdpi);
                Graphics graphics = Graphics.FromImage(bitmap);
                string drawCommands;
                this.RenderLabelSheet(graphics, this.labelObjects, this.printerInfo, out drawCommands, true);
                graphics.Dispose();
                // For page direction 2, the image is rotated 90 degrees and width and height are
                // swapped, so the dimension commands below describe the rotated image.
                if (this.printerInfo.pageDirection == 2)
                {
                    bitmap = this.RotateImage(bitmap, 90);
                    float num = width;
                    width = height;
                    height = num;
                }
                // The colour rendering is reduced to a 1bpp bitmap, and BMPtoPCX packs it into the
                // byte payload that is sent below.
                Bitmap monoBitmap = CommonClass.ConvertBMPTo1bpp(bitmap, 0, false);
                byte[] array = new BMPtoPCX
                {
                    BmpImage = monoBitmap
                }.GetPcxByte();
                // text2 names the image in the download block and again in the command block,
                // which links the two sends.
                string text2 = LocalizedText.StringTable.GetString(169148);
                // The header carries the payload length in bytes as decimal text, so the length
                // field always matches the binary data appended right after it.
                string s2 = string.Concat(new string[]
                {
                    LocalizedText.StringTable.GetString(169170),
                    text2,
                    LocalizedText.StringTable.GetString(169186),
                    text2,
                    LocalizedText.StringTable.GetString(5718),
                    array.Length.ToString(),
                    LocalizedText.StringTable.GetString(108408)
                });
                List<byte> list = new List<byte>();
                list.AddRange(CommonClass.softwareencoding.GetBytes(s2));
                // The block is assembled as header, raw image bytes, a terminator and a trailer
                // naming text2. The same encoding is used for every text part.
                list.AddRange(array);
                list.AddRange(CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.GetString(108408)));
                list.AddRange(CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.GetString(169210) + text2 + LocalizedText.StringTable.GetString(169232)));
                byte[] bytes = list.ToArray();
                bool flag;
                // UsePrinterNoDriver chooses between writing to the device path and sending
                // through the named printer. The same choice is repeated for the second block.
                if (CommonClass.UsePrinterNoDriver)
                {
                    flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, bytes, false);
                }
                else
                {
                    flag = PrinterClass.SendBytesToPrinter(this.printerInfo.printername, bytes, LocalizedText.StringTable.GetString(169254), false);
                }
                // On a failed image send, the message language follows the LannoVelLanguage
                // prefix, and the second block is never built.
                if (!flag)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                    {
                        MessageBox.Show(LocalizedText.StringTable.GetString(169282));
                        return;
                    }
                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                    {
                        MessageBox.Show(LocalizedText.StringTable.GetString(169300));
                        return;
                    }
                    MessageBox.Show(LocalizedText.StringTable.GetString(169318));
                    return;
                }
                else
                {
                    // The thread pauses half a second after a successful image send, before the
                    // command block is built and sent.
                    Thread.Sleep(500);
                    int num2 = this.printerInfo.printSpeed;
                    int num3 = this.printerInfo.printDarkness;
                    bool flag2 = this.printerInfo.labelhavegap;
                    string value = "";
                    value += LocalizedText.StringTable.GetString(169356);
                    value += LocalizedText.StringTable.GetString(169368);
                    value += LocalizedText.StringTable.GetString(169396);
                    value += LocalizedText.StringTable.GetString(165404);
                    // Speeds 1 to 8 each append their own command string. Any other value appends
                    // no speed command.
                    if (num2 == 1)
                    {
                        value += LocalizedText.StringTable.GetString(165428);
                    }
                    else if (num2 == 2)
                    {
                        value += LocalizedText.StringTable.GetString(165442);
                    }
                    else if (num2 == 3)
                    {
                        value += LocalizedText.StringTable.GetString(165456);
                    }
                    else if (num2 == 4)
                    {
                        value += LocalizedText.StringTable.GetString(165470);
                    }
                    else if (num2 == 5)
                    {
                        value += LocalizedText.StringTable.GetString(165484);
                    }
                    else if (num2 == 6)
                    {
                        value += LocalizedText.StringTable.GetString(165498);
                    }
                    else if (num2 == 7)
                    {
                        value += LocalizedText.StringTable.GetString(165512);
                    }
                    else if (num2 == 8)
                    {
                        value += LocalizedText.StringTable.GetString(165526);
                    }
                    // The darkness value is written as plain decimal text between the command
                    // prefix and the terminator.
                    value = value + LocalizedText.StringTable.GetString(7198) + num3.ToString() + LocalizedText.StringTable.GetString(108408);
                    // The width in dots is recomputed from the possibly swapped width. With the
                    // earlier example and no rotation, this writes 671.
                    value = value + LocalizedText.StringTable.GetString(8838) + ((int)(width * this.printerInfo.printerdpi / 25.4f + 0.5f)).ToString() + LocalizedText.StringTable.GetString(108408);
                    // labelhavegap chooses which suffix follows the height value. The height
                    // number itself is the same in both branches.
                    if (flag2)
                    {
                        value = value + LocalizedText.StringTable.GetString(7558) + ((int)(height * this.printerInfo.printerdpi / 25.4f + 0.5f)).ToString() + LocalizedText.StringTable.GetString(165540);
                    }
                    else
                    {
                        value = value + LocalizedText.StringTable.GetString(7558) + ((int)(height * this.printerInfo.printerdpi / 25.4f + 0.5f)).ToString() + LocalizedText.StringTable.GetString(163634);
                    }
                    value += LocalizedText.StringTable.GetString(165554);
                    // This references the image downloaded earlier by the same text2 name.
                    value = value + LocalizedText.StringTable.GetString(165664) + text2 + LocalizedText.StringTable.GetString(162422);
                    value += LocalizedText.StringTable.GetString(145478);
                    value += LocalizedText.StringTable.GetString(169424);
                    value += LocalizedText.StringTable.GetString(169436);
                    value += LocalizedText.StringTable.GetString(169448);
                    byte[] array2 = CommonClass.softwareencoding.GetBytes(value);
                    try
                    {
                        // A copy of the command block is written to the desktop, named from the
                        // form's Text plus a fixed suffix. A failure here only shows the exception
                        // message and does not stop the printer send below.
                        var fileStream = new System.IO.FileStream(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + LocalizedText.StringTable.GetString(7998) + this.Text + LocalizedText.StringTable.GetString(146132), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fileStream.Write(array2, 0, array2.Length);
                        fileStream.Dispose();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, LocalizedText.StringTable.GetString(142442), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    }
                    if (CommonClass.UsePrinterNoDriver)
                    {
                        flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, array2, false);
                    }
                    else
                    {
                        flag = PrinterClass.SendBytesToPrinter(this.printerInfo.printername, array2, LocalizedText.StringTable.GetString(146154), false);
                    }
                    // Failure messages for the second send follow the same language-prefix order
                    // as the first, and each branch returns.
                    if (!flag)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            MessageBox.Show(LocalizedText.StringTable.GetString(146180));
                            return;
                        }
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            MessageBox.Show(LocalizedText.StringTable.GetString(146202));
                            return;
                        }
                        MessageBox.Show(LocalizedText.StringTable.GetString(146224));
                        return;
                    }
                    else
                    {
                        // On success, the message again depends on the language prefix. The last
                        // fallback uses a different caption entry from the other two.
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            MessageBox.Show(LocalizedText.StringTable.GetString(169484), LocalizedText.StringTable.GetString(146330), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            MessageBox.Show(LocalizedText.StringTable.GetString(169544), LocalizedText.StringTable.GetString(146330), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        MessageBox.Show(LocalizedText.StringTable.GetString(169604), LocalizedText.StringTable.GetString(146640), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
        }
	}
}
