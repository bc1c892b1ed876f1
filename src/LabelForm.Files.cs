/*
 * Saves a label window to a .label file and manages the file's password protection. SaveLabel and
 * SaveAsLabel choose the path. WriteLabelFile writes what getSaveFileData builds and then marks
 * the window saved. getSaveFileData turns the objects, the selection, the printer driver data and
 * every layout, data and print setting into JSON, then compresses each part with zlib behind a
 * text header. FileSecurity asks for the current password, shows the protection dialog and passes
 * the choice to SetFileSecurity, which sets the three security fields and marks the label changed.
 * The remaining helpers fetch resource strings, parse JSON, and compress or inflate the sections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace LannoVel
{
    /// <summary>
    /// Window title suffix of label files.
    /// </summary>
    public static class LabelFormConfig
    {
        /// <summary>
        /// Removed from the file name to form the window title; Replace removes every occurrence,
        /// not only the final extension.
        /// </summary>
        public const string temporaryfilename = ".label";
    }

    /// <summary>
    /// Saving a label and its file security: the writer mirrors OpenLabel (LabelForm.OpenFile.cs) and
    /// OpenLabelStream (LabelForm.OpenStream.cs) section by section.
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Saves to the label's own file, or asks for one when the label has none yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveLabel()
        {
            // An empty path means no write has succeeded yet, so the dialog picks a path;
            // otherwise the existing file is overwritten in place without asking.
            if (string.IsNullOrEmpty(this.savefilepathname))
            {
                this.SaveAsLabel();
                return;
            }
            this.WriteLabelFile(this.savefilepathname);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveAsLabel()
        {
            // The filter follows the UI language: any language code starting with zh gets the
            // Chinese text, every other code gets the English text, and both accept only *.label.
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                this.saveFileDialog1.Filter = "标签文件(*.label)|*.label";
            }
            else
            {
                this.saveFileDialog1.Filter = "label file(*.label)|*.label";
            }
            // The window title is offered as the default name; after a save, WriteLabelFile sets
            // that title to the file name without .label.
            this.saveFileDialog1.FileName = this.Text;
            // Cancelling the dialog leaves the path, the title and the modified flag untouched.
            if (this.saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.WriteLabelFile(this.saveFileDialog1.FileName);
        }

        private void WriteLabelFile(string filename)
        {
            try
            {
                // A null result would stop here before any write. getSaveFileData as written
                // returns an array or throws, and a throw lands in the catch below.
                byte[] filedata = this.getSaveFileData();
                if (filedata == null)
                {
                    return;
                }
                // The whole file is replaced in one call. The path, title and modified flag change
                // only after the write succeeds, so a failed write leaves the label marked
                // unsaved. Example: Shelf.label gives the title Shelf.
                File.WriteAllBytes(filename, filedata);
                this.savefilepathname = filename;
                this.Text = Path.GetFileName(filename).Replace(LabelFormConfig.temporaryfilename, "");
                this.isModified = false;
                this.SetSavetoolStripButton(false);
            }
            catch (Exception exp)
            {
                // Any failure, whether in serialization, driver data or the disk write, is shown
                // as a message box with the exception text and is not rethrown.
                MessageBox.Show(exp.Message, LabelForm.GetResourceString("opensavemsgboxtitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
        }

        /// <summary>
        /// The label file's bytes: the header text up to a zero byte, then the compressed sections
        /// (parameters, objects, selected indexes, printer driver data) whose lengths the header
        /// and the parameters give.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] getSaveFileData()
        {
            if (this.printerInfo == null)
            {
                // ThisPrinterInfo can set this to null; the fresh PrinterInfo keeps the reads
                // below from failing, and the window keeps it afterwards.
                this.printerInfo = new PrinterInfo();
            }
            byte[] objectdata;
            // labelObjects is serialized while the static syncLock is held, so no other code that
            // takes the same lock runs during it. The JSON is encoded with
            // CommonClass.softwareencoding before it is compressed.
            lock (LabelForm.syncLock)
            {
                objectdata = LabelForm.CompressData(CommonClass.softwareencoding.GetBytes(JsonConvert.SerializeObject(this.labelObjects)));
            }
            byte[] selecteddata = null;
            // The selection section is written only when something is selected. Otherwise
            // selectedIndexLength is 0, which tells the reader the section is absent.
            if (this.selectedIndexes != null && this.selectedIndexes.Count > 0)
            {
                selecteddata = LabelForm.CompressData(CommonClass.softwareencoding.GetBytes(JsonConvert.SerializeObject(this.selectedIndexes)));
            }
            byte[] printerdrvdata = null;
            // Driver data is saved only when driverless printing is off, a printer is named, and
            // its port is null or lacks the " -> " marker. A null or empty result from
            // GetPrinterDriverData also leaves the section out.
            if (!CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(this.printerInfo.printername) && (this.printerInfo.printerport == null || this.printerInfo.printerport.IndexOf(" -> ") == -1))
            {
                byte[] driverdata = CommonClass.GetPrinterDriverData(this.printerInfo.printername);
                if (driverdata != null && driverdata.Length != 0)
                {
                    // The raw driver bytes are kept on printerInfo too, so saving changes the
                    // window's printer state as well as producing bytes.
                    this.printerInfo.printerdrvdata = driverdata;
                    printerdrvdata = LabelForm.CompressData(driverdata);
                }
            }

            LabelParameter labelparameter = new LabelParameter();
            labelparameter.printerName = this.printerInfo.printername;
            // Example: a currentPrinterDpi of 300 is saved even if printerInfo says 203. Only a
            // value of 0 or less falls back to printerInfo.printerdpi.
            labelparameter.printerDPI = (this.currentPrinterDpi > 0) ? this.currentPrinterDpi : this.printerInfo.printerdpi;
            labelparameter.printSpeed = this.printerInfo.printSpeed;
            labelparameter.printDarkness = this.printerInfo.printDarkness;
            labelparameter.labelhavegap = this.printerInfo.labelhavegap;
            labelparameter.pageDirection = this.printerInfo.pageDirection;
            labelparameter.labelwidth = this.labelWidth;
            labelparameter.labelheight = this.labelHeight;
            labelparameter.labelcolumngap = this.labelColumnGap;
            labelparameter.labelrowgap = this.labelRowGap;
            labelparameter.labelcolumnnum = this.labelColumnCount;
            labelparameter.labelrownum = this.labelRowCount;
            labelparameter.leftoffset = this.leftOffset;
            labelparameter.topoffset = this.topOffset;
            labelparameter.pageleftedges = this.pageLeftEdges;
            labelparameter.pagerightedges = this.pageRightEdges;
            labelparameter.pagestartlocation = this.pageStartLocation;
            labelparameter.pagelabelorder = this.pageLabelOrder;
            labelparameter.labelshape = this.labelShape;
            labelparameter.databasetype = this.databaseInfo.databasetype;
            labelparameter.databasefilename = this.databaseInfo.databasefilename;
            labelparameter.sheetselectedindex = this.databaseInfo.sheetselectedindex;
            labelparameter.isFirstRowColumn = this.databaseInfo.isFirstRowColumn;
            labelparameter.splitsymboltype = this.databaseInfo.splitsymboltype;
            labelparameter.splitsymbolstring = this.databaseInfo.splitsymbolstring;
            labelparameter.databaseselectedrowindex = this.databaseInfo.databaseselectedrowindex;
            labelparameter.datasourcename = this.odbcInfo.datasourcename;
            labelparameter.loginname = this.odbcInfo.loginname;
            labelparameter.loginpass = this.odbcInfo.loginpass;
            labelparameter.selectedtablename = this.odbcInfo.selectedtablename;
            labelparameter.printnum = this.printCount;
            labelparameter.copynum = this.copyCount;
            labelparameter.printorder = this.printOrder;
            labelparameter.currentDatabaseRecordIndex = this.currentRecordIndex;
            labelparameter.recordsusedtips = this.recordsUsedTips;
            labelparameter.renewvar = this.keepObjectsCache;
            labelparameter.copynumfromdatabase = this.copyCountFromDatabase;
            labelparameter.databasefield = this.DataColumnIndex;
            labelparameter.reverse = this.PrintInverted;
            labelparameter.mirrorprint = this.MirrorImage;
            labelparameter.filepassword = this.filePassword;
            labelparameter.filepasswordhowtouse = this.filePasswordUsage;
            labelparameter.filepermissions = this.filepermissions;
            // These three are compressed sizes, which let the reader cut the object, selection and
            // driver sections apart after the parameters. The parameters' own length goes in the
            // header instead, because the parameters must be read first.
            labelparameter.LabelObjectListLength = objectdata.Length;
            labelparameter.selectedIndexLength = (selecteddata == null) ? 0 : selecteddata.Length;
            labelparameter.printerdrvdataLength = (printerdrvdata == null) ? 0 : printerdrvdata.Length;
            byte[] parameterdata = LabelForm.CompressData(CommonClass.softwareencoding.GetBytes(JsonConvert.SerializeObject(labelparameter)));

            // OpenLabel splits the header on "*****" (field 1 the version, field 3 the parameter
            // length in hex), OpenLabelStream on "lscoderlscoder" (field 3 the length): the header
            // carries both forms so that one file opens either way.
            CommonClass.file_Head filehead = default(CommonClass.file_Head);
            filehead.fileflag = "LannoVel";
            filehead.fileversion = "5.32";
            filehead.copyright = "LannoVel label";
            // Uppercase hex with no prefix or padding: a 300-byte parameter section gives 12C.
            string lengthhex = parameterdata.Length.ToString("X");
            // With that length, the header is LannoVel*****5.32*****LannoVel label*****12C*****
            // followed by LannoVellscoderlscoder5.32lscoderlscoderLannoVel labellscoderlscoder12C.
            // The trailing empty field ends the first form with a separator, so field 3 of that
            // split is exactly 12C and does not run into the second form.
            string headtext = string.Join("*****", new string[] { filehead.fileflag, filehead.fileversion, filehead.copyright, lengthhex, "" })
                + string.Join("lscoderlscoder", new string[] { filehead.fileflag, filehead.fileversion, filehead.copyright, lengthhex });

            using (MemoryStream memoryStream = new MemoryStream())
            {
                byte[] headdata = CommonClass.softwareencoding.GetBytes(headtext);
                memoryStream.Write(headdata, 0, headdata.Length);
                // A single zero byte ends the header text; everything after it is binary, starting
                // with the parameter section.
                memoryStream.WriteByte(0);
                memoryStream.Write(parameterdata, 0, parameterdata.Length);
                // The section order is fixed: parameters, objects, then selection and driver data
                // when present. This matches the order in which the reader uses the saved lengths.
                memoryStream.Write(objectdata, 0, objectdata.Length);
                if (selecteddata != null)
                {
                    memoryStream.Write(selecteddata, 0, selecteddata.Length);
                }
                if (printerdrvdata != null)
                {
                    memoryStream.Write(printerdrvdata, 0, printerdrvdata.Length);
                }
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Sets the label's file protection. A label that has a password asks for it first. The
        /// choices: none; the password is asked when the label opens (filepasswordhowtouse 1);
        /// the label opens read-only (filepermissions 1) until its protection is changed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FileSecurity()
        {
            // An existing password must be entered first; closing that prompt with anything but
            // Yes leaves every setting unchanged. Without a password, the dialog opens straight
            // away.
            if (!string.IsNullOrEmpty(this.filePassword))
            {
                FileSecurityPWDInputForm fileSecurityPWDInputForm = new FileSecurityPWDInputForm();
                fileSecurityPWDInputForm.filepassword = this.filePassword;
                fileSecurityPWDInputForm.ShowDialog();
                if (fileSecurityPWDInputForm.DialogResult != DialogResult.Yes)
                {
                    return;
                }
            }
            using (FileSecuritySettingForm settingForm = new FileSecuritySettingForm())
            {
                settingForm.Password = this.filePassword;
                // The current state maps back to a dialog choice: no password gives 0, password
                // asked on open gives 1, and any other password state gives 2.
                if (string.IsNullOrEmpty(this.filePassword))
                {
                    settingForm.Protection = 0;
                }
                else
                {
                    settingForm.Protection = (this.filePasswordUsage == 1) ? 1 : 2;
                }
                // Only the dialog's OK button produces Yes; Cancel and closing the window both
                // abandon the change.
                if (settingForm.ShowDialog() != DialogResult.Yes)
                {
                    return;
                }
                // The dialog's values are read before the using block disposes it.
                this.SetFileSecurity(settingForm.Protection, settingForm.Password);
            }
        }

        /// <summary>
        /// protection 0 none, 1 password to open, 2 read-only without the password.
        /// </summary>
        private void SetFileSecurity(int protection, string password)
        {
            // Choosing a protection but leaving the password empty counts as no protection and
            // clears all three fields.
            if (protection == 0 || string.IsNullOrEmpty(password))
            {
                this.filePassword = "";
                this.filePasswordUsage = 0;
                this.filepermissions = 0;
            }
            else
            {
                this.filePassword = password;
                // Example: protection 1 gives usage 1 and permissions 0; protection 2 gives usage
                // 0 and permissions 1. Both keep the password.
                this.filePasswordUsage = (protection == 1) ? 1 : 0;
                this.filepermissions = (protection == 2) ? 1 : 0;
            }
            // Every call marks the label modified and enables Save, even when nothing changed; the
            // new protection reaches the disk only with the next save.
            this.isModified = true;
            this.SetSavetoolStripButton(true);
        }

        /// <summary>
        /// Sets mainForm's buttons to a newly opened label: record navigation with records,
        /// undo/redo with history, cut/copy with a selection.
        /// </summary>
        private void UpdateToolStripItems()
        {
            // Record navigation is enabled only when a data table is loaded and has at least one
            // row.
            this.SetDatabasetoolStripButton(this.dataTable != null && this.dataTable.Rows.Count > 0);
            this.UpdateUndoRedoButtons();
            this.SetCutCopytoolStripButton(this.selectedObjects.Count > 0);
        }

        /// <summary>
        /// The window's text for a key of LabelForm's resources; the key itself where none is held.
        /// </summary>
        internal static string GetResourceString(string name)
        {
            string text = null;
            try
            {
                // A new ResourceManager for LabelForm's resources is created on every call. A
                // missing resource set is swallowed, so callers still get text.
                text = new ResourceManager(typeof(LabelForm)).GetString(name);
            }
            catch (MissingManifestResourceException)
            {
            }
            // Falls back to the key itself, so a missing entry shows as its name instead of null.
            return text ?? name;
        }

        private static object DeserializeText(Type type, string text)
        {
            // Json.NET parses the text into the runtime type given and returns object, which the
            // caller must cast.
            return JsonConvert.DeserializeObject(text, type);
        }

        /// <summary>
        /// A section of a label file read by OpenLabel: zlib data inflated.
        /// </summary>
        private static byte[] Decompress(byte[] data)
        {
            // Null and empty input are returned as they are, without running the inflater.
            if (data == null || data.Length == 0)
            {
                return data;
            }
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // A ZOutputStream built without a compression level inflates what is written to
                // it. Close flushes the last output into memoryStream, which is why ToArray comes
                // after it.
                zlib.ZOutputStream outZStream = new zlib.ZOutputStream(memoryStream);
                outZStream.Write(data, 0, data.Length);
                outZStream.Close();
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// A section of a label received as bytes (OpenLabelStream): the same zlib data.
        /// </summary>
        private static byte[] UnionDataSet(byte[] data)
        {
            return LabelForm.Decompress(data);
        }

        /// <summary>
        /// The writer's side of Decompress.
        /// </summary>
        private static byte[] CompressData(byte[] data)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Given a level, the same stream deflates instead and produces the zlib data
                // Decompress reads; Z_DEFAULT_COMPRESSION leaves the level choice to the library.
                zlib.ZOutputStream outZStream = new zlib.ZOutputStream(memoryStream, zlib.zlibConst.Z_DEFAULT_COMPRESSION);
                outZStream.Write(data, 0, data.Length);
                outZStream.Close();
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The protection dialog of FileSecurity.
        /// </summary>
        private sealed class FileSecuritySettingForm : Form
        {
            /// <summary>
            /// One radio button per protection value, so a button's index is the value that
            /// Protection reads and writes.
            /// </summary>
            private readonly RadioButton[] protectionButtons = new RadioButton[3];
            private readonly TextBox passwordBox = new TextBox();

            public FileSecuritySettingForm()
            {
                bool zh = CommonClass.LannoVelLanguage.StartsWith("zh");
                string[] texts = zh
                    ? new string[] { "不保护", "打开时需要密码", "无密码只能查看和打印" }
                    : new string[] { "No protection", "Password to open", "Read-only without password" };
                // The buttons stack 26 pixels apart starting at y 12, which puts the third at 64,
                // above the password row at 92.
                for (int i = 0; i < 3; i++)
                {
                    this.protectionButtons[i] = new RadioButton();
                    this.protectionButtons[i].Text = texts[i];
                    this.protectionButtons[i].Location = new Point(12, 12 + i * 26);
                    this.protectionButtons[i].Size = new Size(280, 22);
                    this.protectionButtons[i].Name = "protection" + i;
                    this.Controls.Add(this.protectionButtons[i]);
                }
                Label passwordLabel = new Label();
                passwordLabel.Text = zh ? "密码:" : "Password:";
                passwordLabel.Location = new Point(12, 95);
                passwordLabel.AutoSize = true;
                this.passwordBox.Location = new Point(100, 92);
                this.passwordBox.Size = new Size(192, 21);
                this.passwordBox.Name = "passwordBox";
                // Typed characters are masked with the system password character.
                this.passwordBox.UseSystemPasswordChar = true;
                Button okButton = new Button();
                okButton.Text = zh ? "确定" : "OK";
                okButton.Name = "okButton";
                okButton.Location = new Point(136, 126);
                okButton.Size = new Size(75, 25);
                // OK sets Yes by hand before closing, and FileSecurity checks for it. Cancel
                // relies on its own DialogResult of No, which the form takes when that button is
                // clicked.
                okButton.Click += delegate
                {
                    this.DialogResult = DialogResult.Yes;
                    this.Close();
                };
                Button cancelButton = new Button();
                cancelButton.Text = zh ? "取消" : "Cancel";
                cancelButton.Name = "cancelButton";
                cancelButton.Location = new Point(217, 126);
                cancelButton.Size = new Size(75, 25);
                cancelButton.DialogResult = DialogResult.No;
                this.Controls.Add(passwordLabel);
                this.Controls.Add(this.passwordBox);
                this.Controls.Add(okButton);
                this.Controls.Add(cancelButton);
                // Enter triggers OK and Escape triggers Cancel.
                this.AcceptButton = okButton;
                this.CancelButton = cancelButton;
                this.ClientSize = new Size(304, 162);
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Name = "FileSecuritySettingForm";
                this.Text = zh ? "文件安全" : "File security";
            }

            public int Protection
            {
                get
                {
                    // The first checked button gives the value; with none checked, as before the
                    // setter runs, the result is 0.
                    for (int i = 0; i < 3; i++)
                    {
                        if (this.protectionButtons[i].Checked)
                        {
                            return i;
                        }
                    }
                    return 0;
                }
                // Only 0 to 2 are valid, and any other value throws from the array index. Checking
                // one button unchecks the others in the same container.
                set { this.protectionButtons[value].Checked = true; }
            }

            public string Password
            {
                get { return this.passwordBox.Text; }
                set { this.passwordBox.Text = value; }
            }
        }
    }
}
