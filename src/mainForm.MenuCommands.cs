/*
 * Routes the main window's menu, toolbar and drag-and-drop commands to the active MDI child, which
 * each command casts to LabelForm. Most handlers check that a child is active and call one
 * LabelForm method. Drawing-tool handlers set a cursor and a LabelObjectModel code, and skip forms
 * whose filepermissions is 1. The three language handlers store the choice in CommonClass and the
 * registry, then close every label window, collect their saved paths in CommonClass.labelfileslist
 * and reopen them. The remaining handlers merge the child's tool strip into sharedToolStrip, open
 * printer and RFID dialogs, or open files dropped onto the window.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing;
using Microsoft.Win32;
#pragma warning disable 618,612,414

namespace LannoVel
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Re-reads ActiveMdiChild after each Close because closing one child activates the next.
        /// The loop ends once no child is active, or at a child whose close was cancelled.
        /// </summary>
        private void CloseAllChildren(object sender, EventArgs e)
        {
            for (Form child = ActiveMdiChild; child != null; child = ActiveMdiChild)
            {
                child.Close();
                if (!child.IsDisposed)
                {
                    break;
                }
            }
        }

        private void PrintActiveLabel(object sender, EventArgs e)
        {
            // ActiveMdiChild is null when no child is open, and casting null gives null, so the
            // handler then does nothing.
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // Both flags are passed as true; what they control is decided inside
                // LabelForm.PrintLabel.
                labelForm.PrintLabel(true, true);
            }
        }

        private void PreviewActiveLabel(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.PreviewLabel();
            }
        }

        private void OpenPdfPrintForm(object sender, EventArgs e)
        {
            // Each click builds a new PrinterInfo and a new PdfPrintForm shown without a modal
            // loop. Nothing is stored on mainForm, so repeated clicks can leave several such
            // windows open.
            PrinterInfo printerInfo = new PrinterInfo();
            new PdfPrintForm { ThisPrinterInfo = printerInfo }.Show();
        }

        private void DisableToolbarSetting(object sender, EventArgs e)
        {
            // HideToolbarClick makes the same SetToolbarSetting(false) call, so both menu entries
            // have one effect.
            SetToolbarSetting(false);
        }

        private void ExitMenuClick(object sender, EventArgs e)
        {
            // Closing the MDI parent also starts closing its children, and any child that cancels
            // its own closing keeps the main window open.
            Close();
        }

        private void RefreshLabelLayout(object sender, EventArgs e)
        {
            // Despite the handler's name, it only shows the open-label dialog.
            ShowOpenLabelDialog();
        }

        private void UndoAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // Undo, Redo, Cut, Copy, Paste, Select All, Delete, Group and Ungroup all forward
                // to the active label in the same way, and none of them checks filepermissions.
                labelForm.Undo();
            }
        }

        private void RedoAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.Redo();
            }
        }

        private void CutAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.CutObject();
            }
        }

        private void CopyAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.CopyObject();
            }
        }

        private void PasteAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.PasteObject();
            }
        }

        private void SelectAllAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.selectAllObject();
            }
        }

        private void DeleteAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.deleteObject();
            }
        }

        private void GroupAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.groupObject();
            }
        }

        private void UngroupAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.degroupObject();
            }
        }

        private void ApplyLabelSizeZero(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // The three size handlers differ only in the argument, 0, 1 or -1, and
                // SetLabelsize decides what each value does.
                labelForm.SetLabelsize(0);
            }
        }

        private void ApplyLabelSizeOne(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.SetLabelsize(1);
            }
        }

        private void ApplyLabelSizeMinusOne(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                labelForm.SetLabelsize(-1);
            }
        }

        private void SetDatabaseClick(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // With filepermissions equal to 1 the database setting is refused silently. The
                // drawing-tool handlers and AddRfidAction apply the same gate.
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                labelForm.SetDataBase();
            }
        }

        private void SelectRecordAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // Record selection has no filepermissions check, so it also runs on labels where
                // SetDataBase is blocked.
                labelForm.SelectRecord();
            }
        }

        private void SetLanguageAndRestoreLayout(object sender, EventArgs e)
        {
            try
            {
                // The shared language value is stored before SetLang and setFormTitle run, and
                // before the registry is touched. A registry failure therefore leaves the
                // in-memory language already changed.
                CommonClass.LannoVelLanguage = LocalizedText.StringTable.GetString(23192);
                CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(192752));
                SetLang(LocalizedText.StringTable.GetString(23192), this, typeof(mainForm));
                setFormTitle();
                try
                {
                    // Each key is opened writable (second argument true), because values are
                    // written and subkeys created beneath them.
                    RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(LocalizedText.StringTable.GetString(180688), true);
                    RegistryKey vendorKey = softwareKey.OpenSubKey(LocalizedText.StringTable.GetString(180708), true);
                    RegistryKey productKey = vendorKey.OpenSubKey(LocalizedText.StringTable.GetString(180726), true);
                    // The product key and its settings key are created when absent. The other keys
                    // are only opened, so if one is missing a null dereference throws and this
                    // catch logs it.
                    if (productKey == null)
                    {
                        productKey = vendorKey.CreateSubKey(LocalizedText.StringTable.GetString(180726));
                    }
                    // CreateSubKey opens the settings key if it exists and creates it otherwise,
                    // so this step needs no null check.
                    RegistryKey settingsKey = productKey.CreateSubKey(LocalizedText.StringTable.GetString(180754));
                    // The language entry is written as a string value under the settings key, so
                    // the choice is kept in the current user's registry hive.
                    settingsKey.SetValue(LocalizedText.StringTable.GetString(190382), LocalizedText.StringTable.GetString(23192));
                    settingsKey.Close();
                    productKey.Close();
                    vendorKey.Close();
                    softwareKey.Close();
                }
                catch (Exception ex)
                {
                    // Registry errors are only logged, and the handler goes on to rearrange and
                    // reopen the windows.
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(192814) + ex.Message);
                }
                LayoutMdi(MdiLayout.TileVertical);
                // The shared list is emptied first, so it holds only the paths of windows closed
                // by this call.
                CommonClass.labelfileslist.Clear();
                for (LabelForm labelForm = ActiveMdiChild as LabelForm; labelForm != null; labelForm = ActiveMdiChild as LabelForm)
                {
                    labelForm.Close();
                    // Paths are deduplicated and empty ones skipped. For example, two windows
                    // showing the same saved file add one entry, and a never-saved label with an
                    // empty path adds none and is not reopened.
                    if (!string.IsNullOrEmpty(labelForm.savefilepathname) && !CommonClass.labelfileslist.Contains(labelForm.savefilepathname))
                    {
                        CommonClass.labelfileslist.Add(labelForm.savefilepathname);
                    }
                    // A label whose close was cancelled stays open; the loop stops there.
                    if (!labelForm.IsDisposed)
                    {
                        break;
                    }
                }
                // Files reopen in the order their windows were closed. If a close was cancelled,
                // that window stays open and its path may still have been added, so the same file
                // can then appear twice.
                foreach (string path in CommonClass.labelfileslist)
                {
                    OpenLabelFile(path);
                }
            }
            catch (Exception ex)
            {
                // Any other exception ends the sequence at that point and is reported in an error
                // box with the exception text appended.
                MessageBox.Show(LocalizedText.StringTable.GetString(192838) + ex.Message, LocalizedText.StringTable.GetString(192870), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same sequence as SetLanguageAndRestoreLayout, with string entry 190424 as the language
        /// and its own log and error entries.
        /// </summary>
        private void SetAlternateLanguageAndRestoreLayout(object sender, EventArgs e)
        {
            try
            {
                CommonClass.LannoVelLanguage = LocalizedText.StringTable.GetString(190424);
                CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(192890));
                SetLang(LocalizedText.StringTable.GetString(190424), this, typeof(mainForm));
                setFormTitle();
                try
                {
                    RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(LocalizedText.StringTable.GetString(180688), true);
                    RegistryKey vendorKey = softwareKey.OpenSubKey(LocalizedText.StringTable.GetString(180708), true);
                    RegistryKey productKey = vendorKey.OpenSubKey(LocalizedText.StringTable.GetString(180726), true);
                    if (productKey == null)
                    {
                        productKey = vendorKey.CreateSubKey(LocalizedText.StringTable.GetString(180726));
                    }
                    RegistryKey settingsKey = productKey.CreateSubKey(LocalizedText.StringTable.GetString(180754));
                    // The stored value matches the language set above, so the registry and
                    // CommonClass.LannoVelLanguage agree after a successful run.
                    settingsKey.SetValue(LocalizedText.StringTable.GetString(190382), LocalizedText.StringTable.GetString(190424));
                    settingsKey.Close();
                    productKey.Close();
                    vendorKey.Close();
                    softwareKey.Close();
                }
                catch (Exception ex)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(192962) + ex.Message);
                }
                LayoutMdi(MdiLayout.TileVertical);
                CommonClass.labelfileslist.Clear();
                for (LabelForm labelForm = ActiveMdiChild as LabelForm; labelForm != null; labelForm = ActiveMdiChild as LabelForm)
                {
                    labelForm.Close();
                    if (!string.IsNullOrEmpty(labelForm.savefilepathname) && !CommonClass.labelfileslist.Contains(labelForm.savefilepathname))
                    {
                        CommonClass.labelfileslist.Add(labelForm.savefilepathname);
                    }
                    // A label whose close was cancelled stays open; the loop stops there.
                    if (!labelForm.IsDisposed)
                    {
                        break;
                    }
                }
                foreach (string path in CommonClass.labelfileslist)
                {
                    OpenLabelFile(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(192990) + ex.Message, LocalizedText.StringTable.GetString(193018), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same sequence again, with string entry 190442 as the language value.
        /// </summary>
        private void SetThirdLanguageAndRestoreLayout(object sender, EventArgs e)
        {
            try
            {
                CommonClass.LannoVelLanguage = LocalizedText.StringTable.GetString(190442);
                CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(193034));
                SetLang(LocalizedText.StringTable.GetString(190442), this, typeof(mainForm));
                setFormTitle();
                try
                {
                    RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(LocalizedText.StringTable.GetString(180688), true);
                    RegistryKey vendorKey = softwareKey.OpenSubKey(LocalizedText.StringTable.GetString(180708), true);
                    RegistryKey productKey = vendorKey.OpenSubKey(LocalizedText.StringTable.GetString(180726), true);
                    if (productKey == null)
                    {
                        productKey = vendorKey.CreateSubKey(LocalizedText.StringTable.GetString(180726));
                    }
                    RegistryKey settingsKey = productKey.CreateSubKey(LocalizedText.StringTable.GetString(180754));
                    // Writes entry 190442 under the same value name used by the other two language
                    // handlers, so the last choice made wins.
                    settingsKey.SetValue(LocalizedText.StringTable.GetString(190382), LocalizedText.StringTable.GetString(190442));
                    settingsKey.Close();
                    productKey.Close();
                    vendorKey.Close();
                    softwareKey.Close();
                }
                catch (Exception ex)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(193096) + ex.Message);
                }
                LayoutMdi(MdiLayout.TileVertical);
                CommonClass.labelfileslist.Clear();
                for (LabelForm labelForm = ActiveMdiChild as LabelForm; labelForm != null; labelForm = ActiveMdiChild as LabelForm)
                {
                    labelForm.Close();
                    if (!string.IsNullOrEmpty(labelForm.savefilepathname) && !CommonClass.labelfileslist.Contains(labelForm.savefilepathname))
                    {
                        CommonClass.labelfileslist.Add(labelForm.savefilepathname);
                    }
                    // A label whose close was cancelled stays open; the loop stops there.
                    if (!labelForm.IsDisposed)
                    {
                        break;
                    }
                }
                foreach (string path in CommonClass.labelfileslist)
                {
                    OpenLabelFile(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(193120) + ex.Message, LocalizedText.StringTable.GetString(193230), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void SetRulersVisible(object sender, EventArgs e)
        {
            // Always passes true, so this handler can only show the rulers, never hide them.
            UpdateRulers(true);
        }

        private void ShowFileSecurity(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // With a label open, the security dialog is owned by that label and no message box
                // appears.
                labelForm.FileSecurity();
                return;
            }
            // Without an active label, the language prefix picks the error text: entry 23192 gives
            // one message, entry 38406 another, and any other language gets the third. All three
            // use caption 39750.
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(193298), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(193322), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show(LocalizedText.StringTable.GetString(193346), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void ShowPrinterSettings(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                // Printer settings come from the active label; without one, the same three
                // language-specific error messages as ShowFileSecurity are shown.
                labelForm.PrinterSetting();
                return;
            }
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(193298), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(193322), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show(LocalizedText.StringTable.GetString(193346), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void RunRfidCalibration(object sender, EventArgs e)
        {
            // Starts empty and stays empty when the language matches neither prefix.
            string message = "";
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                message = LocalizedText.StringTable.GetString(193442);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                message = LocalizedText.StringTable.GetString(193544);
            }
            // The text is the message chosen above when the language begins with entry 38406, and
            // entry 193646 otherwise.
            string text = CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? message : LocalizedText.StringTable.GetString(193646);
            // The caption uses a different rule: entry 193898 for a language starting with entry
            // 23192, and entry 193850 for all others.
            string caption = CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(193898) : LocalizedText.StringTable.GetString(193850);
            // Only OK continues; Cancel or closing the box ends the handler.
            if (MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                LabelForm labelForm = (LabelForm)ActiveMdiChild;
                if (labelForm != null)
                {
                    // An open label runs its own calibration, and the return skips the standalone
                    // form.
                    labelForm.RFIDCalibration();
                    return;
                }
                // With no label open, a standalone calibration form gets a new PrinterInfo and is
                // shown with mainForm as its owner.
                new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() }.Show(this);
            }
        }

        private void OpenHelpDocument(object sender, EventArgs e)
        {
            try
            {
                // The help file path is CommonClass.currentDirectory joined directly to a string
                // entry, so currentDirectory must end with a separator unless the entry starts
                // with one.
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                {
                    Process.Start(CommonClass.currentDirectory + LocalizedText.StringTable.GetString(193918));
                }
                else
                {
                    // Any language not starting with entry 23192 opens the second help document.
                    Process.Start(CommonClass.currentDirectory + LocalizedText.StringTable.GetString(193964));
                }
            }
            catch (Exception ex)
            {
                // A missing file or absent viewer makes Process.Start throw, and the exception
                // text is shown instead of crashing the menu handler.
                MessageBox.Show(ex.Message, LocalizedText.StringTable.GetString(194010), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ShowAboutDialog(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            // ShowDialog blocks the main window until the About box closes.
            aboutForm.ShowDialog();
        }

        private void SetTextTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.TextIcon();
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 31;
            }
        }

        private void SetBarcodeTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.BarcodeIcon();
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 11;
            }
        }

        private void SetQrCodeTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.QrCodeIcon();
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 21;
            }
        }

        private void SetLineTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                // The line cursor is read from a resource property rather than a method call, as
                // with the rectangle and image tools.
                Bitmap cursorImage = LannoVel.Properties.Resources.line;
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 41;
            }
        }

        private void SetBoxTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.BoxIcon();
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 51;
            }
        }

        private void SetRectangleTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.rectangle;
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 61;
            }
        }

        private void SetShapeTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.ShapeIcon();
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 81;
            }
        }

        private void SetImageTool(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                Bitmap cursorImage = LannoVel.Properties.Resources.image;
                labelForm.SetCursor(cursorImage);
                labelForm.LabelObjectModel = 71;
            }
        }

        private void AddRfidAction(object sender, EventArgs e)
        {
            LabelForm labelForm = (LabelForm)ActiveMdiChild;
            if (labelForm != null)
            {
                if (labelForm.filepermissions == 1)
                {
                    return;
                }
                // Adding an RFID element goes through a LabelForm method directly rather than
                // through a LabelObjectModel code, and it is gated by filepermissions like the
                // drawing tools.
                labelForm.SetNewRFID();
            }
        }

        private void HideToolbarClick(object sender, EventArgs e)
        {
            // Identical to DisableToolbarSetting.
            SetToolbarSetting(false);
        }

        private void MergeChildToolStrip(object sender, EventArgs e)
        {
            // The strip holds items only while a child's strip is merged into it (Mono refuses to
            // revert a strip that holds no merge).
            if (sharedToolStrip.Items.Count > 0)
            {
                // The previous child's items are removed before any new merge, so items from two
                // children never stack up.
                ToolStripManager.RevertMerge(sharedToolStrip);
            }
            // With no active child the strip is left empty, and its Visible setting is not changed
            // here.
            if (ActiveMdiChild == null)
            {
                return;
            }
            // The active child is expected to implement IMergeToolStrip, and its strip is read
            // through that interface.
            IMergeToolStrip mergeSource = ActiveMdiChild as IMergeToolStrip;
            // A child without a strip of its own leaves sharedToolStrip empty, again without
            // changing its visibility.
            if (mergeSource.MergeToolStrip == null)
            {
                return;
            }
            ToolStripManager.Merge(mergeSource.MergeToolStrip, sharedToolStrip);
            // The shared strip is shown only if the merge actually added items. For example, a
            // child strip with three items makes it visible, and one with none hides it.
            if (sharedToolStrip.Items.Count > 0)
            {
                sharedToolStrip.Visible = true;
                return;
            }
            sharedToolStrip.Visible = false;
        }

        private void HandleFileDragEnter(object sender, DragEventArgs e)
        {
            // Only file-list drags are accepted. Setting None for anything else makes Windows show
            // the no-drop cursor, and no DragDrop event follows.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        private void HandleFileDrop(object sender, DragEventArgs e)
        {
            // Each dropped path is passed to OpenLabelFile in the order Explorer supplies it. No
            // extension is checked here, so that method has to deal with files that are not
            // labels.
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop, false))
            {
                OpenLabelFile(path);
            }
        }
    }
}
