using System;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class LabelForm
    {
        /// <summary>
        /// Adds an RFID object (menu "add RFID"): the RFID dialog opens on a new object, as the
        /// double-click opens it on an existing one; Yes adds the object and takes back the
        /// label's read-ID settings, anything else gives back the id.
        /// </summary>
        public void SetNewRFID()
        {
            LabelObject rfidObject = new LabelObject();
            maxObjectId++;
            rfidObject.id = maxObjectId;

            if (EditRfidObject(rfidObject, true))
            {
                rfidObject.ObjectName = "RFID-" + rfidObject.id.ToString();
                MarkModified();
                lock (syncLock)
                {
                    labelObjects.Add(rfidObject);
                }
                this.drawnObjectCount++;
            }
            else
            {
                maxObjectId--;
            }
            this.designPanel.Invalidate();
        }

        /// <summary>
        /// Opens the RFID dialog on an object with the label's RFID and read-ID settings; Yes takes
        /// them back and returns true.
        /// </summary>
        private bool EditRfidObject(LabelObject labelObject, bool newSet)
        {
            RFIDPropertyForm rfidForm = new RFIDPropertyForm();
            rfidForm.RfidNewSet = newSet;
            rfidForm.LabelObjectList = this.labelObjects;
            rfidForm.RFIDObject = labelObject;
            rfidForm.LabelDatabase = this.dataTable;
            rfidForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
            rfidForm.RFIDEncodertype = this.rfidEncoderType;

            // 读ID专用
            rfidForm.ReadIDOnly_type = this.readIdType;
            rfidForm.RFIDerrortimes = this.rfidErrorTimes;
            rfidForm.ReadIDTimeout = this.readIdTimeout;

            rfidForm.HFmodulepower = this.hfModulePower;
            rfidForm.ReadIDSave2File = this.readIdSaveToFile;
            rfidForm.ReadIDSave2File_path = this.readIdSaveFilePath;
            rfidForm.ReadIDSave2FileFormat = this.readIdSaveFileFormat;
            // ReadIDPost2URL_URL is static on CommonClass, so accepting the dialog changes
            // it for every label, not just this form.
            rfidForm.ReadIDPost2URL_URL = CommonClass.ReadIDPost2URL_URL;

            rfidForm.ThisPrinterInfo = this.printerInfo;
            rfidForm.LabelHeight = this.labelHeight;
            rfidForm.LabelRowGap = this.labelRowGap;
            rfidForm.LabelRowNum = this.labelRowCount;
            rfidForm.ShowDialog();
            if (rfidForm.DialogResult != DialogResult.Yes)
            {
                return false;
            }
            // RFID and read-ID settings are copied back only when the dialog returns
            // Yes.
            this.rfidEncoderType = rfidForm.RFIDEncodertype;
            this.readIdType = rfidForm.ReadIDOnly_type;
            this.rfidErrorTimes = rfidForm.RFIDerrortimes;
            this.readIdTimeout = rfidForm.ReadIDTimeout;
            this.hfModulePower = rfidForm.HFmodulepower;
            this.readIdSaveToFile = rfidForm.ReadIDSave2File;
            this.readIdSaveFilePath = rfidForm.ReadIDSave2File_path;
            this.readIdSaveFileFormat = rfidForm.ReadIDSave2FileFormat;
            CommonClass.ReadIDPost2URL_URL = rfidForm.ReadIDPost2URL_URL;
            return true;
        }
    }
}
