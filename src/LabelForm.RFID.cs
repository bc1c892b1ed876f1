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

            RFIDPropertyForm rfidForm = new RFIDPropertyForm();
            rfidForm.RfidNewSet = true;
            rfidForm.LabelObjectList = this.labelObjects;
            rfidForm.RFIDObject = rfidObject;
            rfidForm.LabelDatabase = this.dataTable;
            rfidForm.CurrentDatabaseRecordIndex = this.currentRecordIndex;
            rfidForm.RFIDEncodertype = this.rfidEncoderType;
            rfidForm.ReadIDOnly_type = this.readIdType;
            rfidForm.RFIDerrortimes = this.rfidErrorTimes;
            rfidForm.ReadIDTimeout = this.readIdTimeout;
            rfidForm.HFmodulepower = this.hfModulePower;
            rfidForm.ReadIDSave2File = this.readIdSaveToFile;
            rfidForm.ReadIDSave2File_path = this.readIdSaveFilePath;
            rfidForm.ReadIDSave2FileFormat = this.readIdSaveFileFormat;
            rfidForm.ReadIDPost2URL_URL = CommonClass.ReadIDPost2URL_URL;
            rfidForm.ThisPrinterInfo = this.printerInfo;
            rfidForm.LabelHeight = this.labelHeight;
            rfidForm.LabelRowGap = this.labelRowGap;
            rfidForm.LabelRowNum = this.labelRowCount;
            rfidForm.ShowDialog();
            if (rfidForm.DialogResult == DialogResult.Yes)
            {
                this.rfidEncoderType = rfidForm.RFIDEncodertype;
                this.readIdType = rfidForm.ReadIDOnly_type;
                this.rfidErrorTimes = rfidForm.RFIDerrortimes;
                this.readIdTimeout = rfidForm.ReadIDTimeout;
                this.hfModulePower = rfidForm.HFmodulepower;
                this.readIdSaveToFile = rfidForm.ReadIDSave2File;
                this.readIdSaveFilePath = rfidForm.ReadIDSave2File_path;
                this.readIdSaveFileFormat = rfidForm.ReadIDSave2FileFormat;
                CommonClass.ReadIDPost2URL_URL = rfidForm.ReadIDPost2URL_URL;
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
    }
}
