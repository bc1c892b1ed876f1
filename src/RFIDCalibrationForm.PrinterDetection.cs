/*
 * Builds the RFID calibration form's view of the connected printer and its RFID module. USB
 * printers are listed first; only when there are none does it fall back to driver printers on TCP
 * or COM ports. Both printer combo boxes get the same entries, and one index is chosen for both.
 * That index yields either a USB identifier or a network address, and every later query branches
 * on which of the two is set. It then runs a fixed sequence of RFID queries: presence and version,
 * calibration flags, current parameters, and for some versions the work state or write format.
 * Each failed step shows a dialog and returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {

        /// <summary>
        /// Returns true only when printer detection, the status check and every required RFID query
        /// succeed. Any exception is caught below, shown in a dialog and turned into false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool LoadPrinterAndRfidState()
        {
            CommonClass.saveToDebugFile(myres.GetString("msg375"));

            // Input controls are disabled for the whole detection run. The finally block
            // re-enables them on every exit, including the early returns and the catch path.
            mainTabs.Enabled = false;
            actionsGroup.Enabled = false;
            connectButton.Enabled = false;
            resetButton.Enabled = false;

            try
            {
                // Both selection handlers are detached while the lists are rebuilt and the
                // selected index is set. This keeps them from firing against half-filled combos.
                // They are attached again once the selection and the connection target are known.
                baudComboBox.SelectedIndexChanged -= OnPrinterSelectionChanged;
                backupPrinterCombo.SelectedIndexChanged -= OnPrinterIndexChanged;

                string errmsg = "";
                // driverPrinters is cleared on every call but only refilled when no USB printer is
                // found. So whenever USB printers exist, this list is empty.
                driverPrinters.Clear();
                usbPrinters = CommonClass.GetUSBPrinters();
                if (usbPrinters.Count == 0)
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg376"));
                    // Driver printers are only consulted as a fallback. The argument 1 is passed
                    // through unchanged to the driver enumeration.
                    List<CommonClass.PrinterDriverINFO> lstDriver = CommonClass.GetPrinterDrivers(1);
                    if (lstDriver.Count > 0)
                    {
                        for (int i = 0; i < lstDriver.Count; i++)
                        {
                            CommonClass.PrinterDriverINFO printer = lstDriver[i];
                            // Only ports that start with "TCP", or that contain "COM" followed by
                            // one to three digits, are kept. The regex is not anchored, so the COM
                            // pattern can match anywhere in the port string. For example, "COM3"
                            // is kept and "USB001" is dropped.
                            if (printer.printerport.StartsWith("TCP") || Regex.IsMatch(printer.printerport, @"COM\d{1,3}"))
                            {
                                driverPrinters.Add(printer);
                            }
                        }
                    }
                    // With no USB printer and no qualifying driver printer, there is nothing to
                    // calibrate. The method reports this and stops.
                    if (driverPrinters.Count == 0)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            errmsg = "检测不到打印机设备，请先连接打印机设备。";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            errmsg = "Can't detect any printer device, please connect the printer device first.";
                        }

                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? errmsg : "Can't detect any printer device, please connect the printer device first.", "Open RFID Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Logs the port of the printer the form was opened for, not one of the
                    // detected printers.
                    CommonClass.saveToDebugFile(myres.GetString("msg378") + thisPrinterInfo.printerport);
                }

                // Both combos are cleared and filled in the same order with identical text. A
                // single index is therefore valid for both.
                baudComboBox.Items.Clear();
                backupPrinterCombo.Items.Clear();

                if (usbPrinters.Count > 0)
                {
                    for (int i = 0; i < usbPrinters.Count; i++)
                    {
                        CommonClass.PrinterUSBINFO pnter = usbPrinters[i];
                        string printername = pnter.printername;
                        // Names containing a double backslash are reduced to the part after the
                        // first separator. For example, "a\\b" splits into ["a","b"] and becomes
                        // "b". A leading "\\host\q" splits into the single entry "host\q" because
                        // empty entries are removed, and that entry is kept.
                        if (printername.IndexOf(@"\\") != -1)
                        {
                            string[] temp = printername.Split(new string[] { @"\\" }, StringSplitOptions.RemoveEmptyEntries);
                            if (temp.Length > 1)
                            {
                                printername = temp[1];
                            }
                            else
                            {
                                printername = temp[0];
                            }
                        }
                        // The shortened name is stored back into the list at the same index, so
                        // the entry later read by index carries the trimmed name.
                        pnter.printername = printername;
                        usbPrinters[i] = pnter;
                        // USB entries read "name,port,serial". Driver entries below have only
                        // "name,port".
                        baudComboBox.Items.Add(pnter.printername + "," + pnter.printerport + "," + pnter.printermbsn);
                        backupPrinterCombo.Items.Add(pnter.printername + "," + pnter.printerport + "," + pnter.printermbsn);
                    }
                }
                else if (driverPrinters.Count > 0)
                {
                    for (int i = 0; i < driverPrinters.Count; i++)
                    {
                        CommonClass.PrinterDriverINFO pnter = driverPrinters[i];
                        baudComboBox.Items.Add(pnter.printername + "," + pnter.printerport);
                        backupPrinterCombo.Items.Add(pnter.printername + "," + pnter.printerport);
                    }
                }

                // 根据thisPrinterInfo指定的打印机名称来选定打印机
                usbPrinterName = "";
                networkAddress = "";
                // The search for the form's own printer runs only over driverPrinters, matching
                // with a case-sensitive, culture-sensitive name comparison. When USB printers are
                // present the list is empty, so lastSelectedIndex keeps whatever value it already
                // had. An empty target name skips matching entirely.
                for (int i = 0; i < driverPrinters.Count; i++)
                {
                    if (thisPrinterInfo.printername.Length > 0)
                    {
                        if (string.Compare(driverPrinters[i].printername, thisPrinterInfo.printername) == 0)
                        {
                            lastSelectedIndex = i;
                            break;
                        }
                    }
                }
                // A missing or stale index falls back to 0. At this point at least one combo entry
                // exists, so index 0 is always valid.
                if ((lastSelectedIndex == -1) || (lastSelectedIndex >= baudComboBox.Items.Count))
                {
                    lastSelectedIndex = 0;
                }
                // Set on both combos while their handlers are still detached, so no selection
                // event runs here.
                this.baudComboBox.SelectedIndex = lastSelectedIndex;
                backupPrinterCombo.SelectedIndex = lastSelectedIndex;

                // For USB the later queries use the serial field (printermbsn), not the printer
                // name.
                if (usbPrinters.Count > 0)
                {
                    usbPrinterName = usbPrinters[lastSelectedIndex].printermbsn;
                }
                else if (driverPrinters.Count > 0)
                {
                    // A "TCP" port gives its address directly once the prefix is removed and the
                    // rest trimmed. Any other port, such as a COM port, is resolved through
                    // GetPortIPaddress. If that yields nothing, both targets stay empty, every
                    // query below is skipped, and the first reply check reports the device as
                    // unsupported.
                    if (driverPrinters[lastSelectedIndex].printerport.StartsWith("TCP"))
                    {
                        networkAddress = driverPrinters[lastSelectedIndex].printerport.Replace("TCP", "").Trim();
                    }
                    else
                    {
                        string ipaddress = CommonClass.GetPortIPaddress(driverPrinters[lastSelectedIndex].printerport);
                        if (String.IsNullOrEmpty(ipaddress))
                        {
                            networkAddress = "";
                        }
                        else
                        {
                            networkAddress = ipaddress;
                        }
                    }
                }
                // Handlers are reattached only after the selection and the USB serial or network
                // address agree with each other.
                baudComboBox.SelectedIndexChanged += OnPrinterSelectionChanged;
                backupPrinterCombo.SelectedIndexChanged += OnPrinterIndexChanged;

                if (!CheckPrinterStatus())
                {
                    return false;
                }

                // One large buffer is reused by every USB query below. Its text is read only when
                // the call returns 0.
                StringBuilder rfidbuf = new StringBuilder(50000);
                string outMsg = "";
                // err starts at -1 and is only changed by USB calls. On the network path the error
                // dialogs therefore append -1.
                int err = -1;
                if (!String.IsNullOrEmpty(usbPrinterName))
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg388"));

                    // USB query code 1 asks whether an RFID module is present. A nonzero return
                    // leaves outMsg empty.
                    err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 1, rfidbuf, 1000);
                    if (err == 0)
                    {
                        outMsg = rfidbuf.ToString();
                    }
                }
                else if (!String.IsNullOrEmpty(networkAddress))
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg389") + networkAddress);
                    // Network form of the same presence query: a CRLF-terminated text command with
                    // a 3000 limit.
                    outMsg = ExchangeCommandWithTimeout(networkAddress, "IsExistRFID\r\n", 3000);
                    CommonClass.saveToDebugFile(myres.GetString("msg390") + outMsg);
                }
                // A usable reply must contain a comma. Brackets, double quotes and full-width
                // commas are stripped before splitting, so a bracketed JSON-like list becomes
                // plain fields. Field 1 carries the product/version text and field 3 the EPC start
                // address, so at least four fields are needed.
                if (!String.IsNullOrEmpty(outMsg) && (outMsg.IndexOf(",") != -1))
                {
                    outMsg = outMsg.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                    string[] str = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (str.Length < 4)
                    {
                        autoReconnect = false;
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            errmsg = "该打印机设备不支持RFID功能！";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            errmsg = "This printer device does not support RFID function!";
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "This printer device does not support RFID function!", "Open RFID Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // A version field starting with "PRODUCT" triggers an extra board query, code
                    // 11 or "GET_ID". A first ID field of "1" selects parity index 0. Any other
                    // value selects index 1, and a fifth field, when present, drives the auto-cut
                    // box inversely: "1" leaves it unchecked.
                    if (str[1].StartsWith("PRODUCT"))
                    {
                        // 查询RFD板ID
                        string cardid = "";
                        if (!String.IsNullOrEmpty(usbPrinterName))
                        {
                            CommonClass.saveToDebugFile(myres.GetString("msg391"));
                            err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 11, rfidbuf, 1000);
                            if (err == 0)
                            {
                                cardid = rfidbuf.ToString();
                            }
                        }
                        else if (!String.IsNullOrEmpty(networkAddress))
                        {
                            CommonClass.saveToDebugFile(myres.GetString("msg389") + networkAddress);
                            cardid = ExchangeCommandWithTimeout(networkAddress, "GET_ID\r\n", 3000);
                            CommonClass.saveToDebugFile(myres.GetString("msg390") + cardid);
                        }
                        if (!String.IsNullOrEmpty(cardid))
                        {
                            cardid = cardid.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                            string[] cstr = cardid.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            if (cstr.Length > 0)
                            {
                                serialSettingsLabel.Visible = true;
                                parityComboBox.Visible = true;
                                if (cstr[0].Equals("1"))
                                {
                                    parityComboBox.SelectedIndex = 0;
                                }
                                else
                                {
                                    parityComboBox.SelectedIndex = 1;

                                    if (cstr.Length >= 5)
                                    {
                                        autoCutCheckBox.Visible = true;
                                        if (cstr[4].Equals("1"))
                                        {
                                            autoCutCheckBox.Checked = false;
                                        }
                                        else
                                        {
                                            autoCutCheckBox.Checked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Versions without the "PRODUCT" prefix hide the board-dependent controls.
                        serialSettingsLabel.Visible = false;
                        parityComboBox.Visible = false;
                    }

                    // Both labels show the version text with "PRODUCT" and "VERSION" removed but
                    // any "v3" suffix kept. The later parameter step tests widthLabel.Text for
                    // that suffix.
                    widthLabel.Text = myres.GetString("msg380") + str[1].Replace("PRODUCT", "").Replace("VERSION", "");
                    connectLabel.Text = myres.GetString("msg380") + str[1].Replace("PRODUCT", "").Replace("VERSION", "");

                    // These controls start hidden and are shown again only for parsed versions
                    // above 2.3.
                    portNameLabel.Visible = false;
                    ipLabel.Visible = false;
                    copiesTextBox.Visible = false;
                    cancelButton.Visible = false;
                    // The suffix test is case-sensitive. A version ending in "v3" sets
                    // connectionMode 1, switches to the second tab and swaps which group box is
                    // enabled. Every other version uses mode 0 and the first tab.
                    if (str[1].EndsWith("v3"))
                    {
                        connectionMode = 1;        // V3
                        mainTabs.SelectedIndex = 1;
                        grpConfigurazioneReader.Enabled = false;
                        printerGroup.Enabled = true;
                    }
                    else
                    {
                        connectionMode = 0;
                        mainTabs.SelectedIndex = 0;
                        grpConfigurazioneReader.Enabled = true;
                        printerGroup.Enabled = false;
                    }

                    string prdVer = str[1];
                    // A "v<digits>" suffix is cut off, letters are stripped and then the first
                    // character is dropped before parsing. For example, "PRODUCT V2.37" becomes
                    // " 2.37", then "2.37", giving 2.37, and "PRODUCT V2.36v26" gives 2.36.
                    // Parsing uses the invariant culture, so '.' is the decimal separator whatever
                    // the system locale. Text that still isn't a number throws and ends in the
                    // general error dialog.
                    prdVer = Regex.Replace(Regex.Replace(prdVer, @"v\d+$", ""), "[a-zA-Z]", "");
                    if (Regex.IsMatch(prdVer, @"\.\d{1}"))
                    {
                        prdVer = prdVer.Substring(1, prdVer.Length - 1);
                        labelScale = float.Parse(prdVer, CultureInfo.InvariantCulture.NumberFormat);
                        // The exact float comparison holds because "2.36" parsed with the
                        // invariant culture gives the same float as the literal 2.36f. Since the
                        // "v" suffix was removed before parsing, the original field is checked
                        // again to refine the value. For example, "…2.36v28" gives 2.366, which
                        // meets the 2.366 threshold for the write-format query further down.
                        if (labelScale == 2.36f)
                        {
                            if (str[1].EndsWith("v26"))
                            {
                                labelScale = 2.364f;
                            }
                            else if (str[1].EndsWith("v27"))
                            {
                                labelScale = 2.365f;
                            }
                            else if (str[1].EndsWith("v28"))
                            {
                                labelScale = 2.366f;
                            }
                        }
                    }
                    // If the version text had no dot followed by a digit, labelScale is not
                    // assigned here. The comparison then uses the value it held before this call.
                    if (labelScale > 2.3f)
                    {
                        portNameLabel.Visible = true;
                        ipLabel.Visible = true;
                        copiesTextBox.Visible = true;
                        cancelButton.Visible = true;
                    }

                    // Field 3 must read "EPC start addr " followed by an integer. For example,
                    // "EPC start addr 32" gives 32. Anything else throws and ends in the general
                    // error dialog.
                    printDpi = System.Convert.ToInt32(str[3].Replace("EPC start addr ", ""));

                    // The full field 3 text, prefix included, is shown. A localized lead-in is
                    // added only for Chinese and English.
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        offsetLabel.Text = "当前设定 - " + str[3];
                        printerNameLabel.Text = "当前设定 - " + str[3];
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        offsetLabel.Text = "Setting - " + str[3];
                        printerNameLabel.Text = "Setting - " + str[3];
                    }
                    else
                    {
                        offsetLabel.Text = str[3];
                        printerNameLabel.Text = str[3];
                    }

                }
                else
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        errmsg = "该打印机设备不支持RFID功能！";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        errmsg = "This printer device does not support RFID function!";
                    }
                    // Reached when the presence reply is empty or has no comma. The error code is
                    // appended, which is -1 on the network path or when the USB call never ran.
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "该打印机设备不支持RFID功能！") + err.ToString(), myres.GetString("msg392"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // 查询RFID参数1
                if (!String.IsNullOrEmpty(usbPrinterName))
                {
                    // outMsg is reset before the USB call so that a failed call cannot reuse the
                    // previous reply. The network path always overwrites it.
                    CommonClass.saveToDebugFile(myres.GetString("msg399"));
                    outMsg = "";
                    err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 2, rfidbuf, 1000);
                    if (err == 0)
                    {
                        outMsg = rfidbuf.ToString();
                    }
                }
                else if (!String.IsNullOrEmpty(networkAddress))
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg400") + networkAddress);
                    outMsg = ExchangeCommandWithTimeout(networkAddress, "GET_CALIBRATION\r\n", 3000);
                    CommonClass.saveToDebugFile(myres.GetString("msg401") + outMsg);
                }
                // The calibration reply needs at least two fields; "1" means enabled for each
                // flag. A reply like "1," splits into a single field, so reading field 1 throws
                // and goes to the general error dialog.
                if (!String.IsNullOrEmpty(outMsg) && (outMsg.IndexOf(",") != -1))
                {
                    outMsg = outMsg.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                    string[] str = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        speedLabel.Text = str[0].Equals("1") ? "  启用" : "  禁用";
                        portInfoLabel.Text = str[0].Equals("1") ? "  启用" : "  禁用";
                        heightLabel.Text = str[1].Equals("1") ? "  启用" : "  禁用";
                        hostLabel.Text = str[1].Equals("1") ? "  启用" : "  禁用";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        speedLabel.Text = str[0].Equals("1") ? "  Enabled" : "  Disabled";
                        portInfoLabel.Text = str[0].Equals("1") ? "  Enabled" : "  Disabled";
                        heightLabel.Text = str[1].Equals("1") ? "  Enabled" : "  Disabled";
                        hostLabel.Text = str[1].Equals("1") ? "  Enabled" : "  Disabled";
                    }
                    else
                    {
                        speedLabel.Text = str[0].Equals("1") ? "means to enable" : "means to disable";
                        portInfoLabel.Text = str[0].Equals("1") ? "means to enable" : "means to disable";
                        heightLabel.Text = str[1].Equals("1") ? "means to enable" : "means to disable";
                        hostLabel.Text = str[1].Equals("1") ? "means to enable" : "means to disable";
                    }
                }
                else
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        errmsg = "该打印机设备不支持RFID功能！";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        errmsg = "This printer device does not support RFID function!";
                    }
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "该打印机设备不支持RFID功能！") + err.ToString(), myres.GetString("msg392"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }


                // 查询RFID参数2
                if (!String.IsNullOrEmpty(usbPrinterName))
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg402"));
                    outMsg = "";
                    // Code 5, or "RATE_OF_LOSS" over the network, reads the current parameters. A
                    // successful USB call that returns empty text shows a firmware warning without
                    // returning. Execution then continues to the missing-reply check below, so a
                    // second error dialog follows and the method returns false.
                    err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 5, rfidbuf, 1000);
                    if (err == 0)
                    {
                        outMsg = rfidbuf.ToString();
                        if (String.IsNullOrEmpty(outMsg))
                        {
                            autoReconnect = false;
                            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                            {
                                errmsg = "读取不到当前最优RFID参数，请确认打印机是否已升级为最新老化固件！";
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                            {
                                errmsg = "Read current optimal RFID parameters failed, please confirm that the printer has been upgraded to the latest aging firmware!";
                            }
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "读取不到当前最优RFID参数，请确认打印机是否已升级为最新老化固件！", myres.GetString("msg404"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(networkAddress))
                {
                    CommonClass.saveToDebugFile(myres.GetString("msg400") + networkAddress);
                    outMsg = ExchangeCommandWithTimeout(networkAddress, "RATE_OF_LOSS\r\n", 3000);
                    CommonClass.saveToDebugFile(myres.GetString("msg401") + outMsg);
                }
                if (!String.IsNullOrEmpty(outMsg) && (outMsg.IndexOf(",") != -1))
                {
                    outMsg = outMsg.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                    string[] str = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    // portNames gets its own split of the same cleaned reply, holding the same
                    // fields as str.
                    portNames = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    // The v3 branch uses field 1 as an index into driverComboBox, with negatives
                    // clamped to 0. It then asks for the work state, code 7 or "GET_WORK_STATE",
                    // whose field 1 replaces the default calibration mode of 0. Indexes or numbers
                    // outside the combo's range throw and are handled by the outer catch.
                    if (widthLabel.Text.EndsWith("v3"))
                    {
                        int iVal = int.Parse(str[1]);
                        if (iVal < 0)
                        {
                            iVal = 0;
                        }
                        driverComboBox.SelectedIndex = iVal;
                        calibrationModeCombo.SelectedIndex = 0;

                        if (!String.IsNullOrEmpty(usbPrinterName))
                        {
                            CommonClass.saveToDebugFile(myres.GetString("msg395"));
                            outMsg = "";
                            err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 7, rfidbuf, 1000);
                            if (err == 0)
                            {
                                outMsg = rfidbuf.ToString();
                            }
                        }
                        else if (!String.IsNullOrEmpty(networkAddress))
                        {
                            CommonClass.saveToDebugFile(myres.GetString("msg397") + networkAddress);
                            outMsg = ExchangeCommandWithTimeout(networkAddress, "GET_WORK_STATE\r\n", 3000);
                            CommonClass.saveToDebugFile(myres.GetString("msg398") + outMsg);
                        }
                        if (!String.IsNullOrEmpty(outMsg) && (outMsg.IndexOf(",") != -1))
                        {
                            outMsg = outMsg.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                            str = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            calibrationModeCombo.SelectedIndex = int.Parse(str[1]);
                        }
                        else
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                            {
                                errmsg = "该打印机设备不支持RFID功能！";
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                            {
                                errmsg = "This printer device does not support RFID function!";
                            }
                            MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "该打印机设备不支持RFID功能！") + err.ToString(), myres.GetString("msg392"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    else
                    {
                        // Field 1 sets Y, field 4 (if present) sets X and field 7 (if present)
                        // sets the mode, each clamped to at least 0. NumericUpDown also throws
                        // when a value exceeds its maximum, which ends in the general error
                        // dialog.
                        int iVal = 0;
                        int intVal = int.Parse(str[1]);
                        if (intVal < 0)
                        {
                            intVal = 0;
                        }
                        this.PositionYUpDown.Value = intVal;
                        if (str.Length > 4)
                        {
                            iVal = int.Parse(str[4]);
                            if (iVal < 0)
                            {
                                iVal = 0;
                            }
                            this.PositionXUpDown.Value = iVal;
                        }
                        else
                        {
                            this.PositionXUpDown.Value = 0;
                        }
                        if (str.Length > 7)
                        {
                            int intVal2 = int.Parse(str[7]);
                            if (intVal2 < 0)
                            {
                                intVal2 = 0;
                            }
                            ModeUpDown.Value = intVal2;
                        }
                        else
                        {
                            ModeUpDown.Value = 0;
                        }
                        // Mode 2 can only come from field 7, so fields 5 and 6 are guaranteed to
                        // exist. For example, "a,10,b,c,5,20,30,2" first sets Y=10, X=5 and mode
                        // 2, then X=20 and Y=30. These two values are not clamped.
                        if (ModeUpDown.Value == 2)
                        {
                            iVal = int.Parse(str[5]);
                            intVal = int.Parse(str[6]);
                            this.PositionXUpDown.Value = iVal;
                            this.PositionYUpDown.Value = intVal;
                        }
                    }
                }
                else
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        errmsg = "该打印机设备不支持RFID功能！";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        errmsg = "This printer device does not support RFID function!";
                    }
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? errmsg : "该打印机设备不支持RFID功能！") + err.ToString(), myres.GetString("msg392"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Only versions parsed at 2.366 or higher query the write format. This reuses code
                // 11 or "GET_ID", the same query as the board ID above.
                if (labelScale >= 2.366f)
                {
                    // 查询RFID写入格式(条码格式)
                    if (!String.IsNullOrEmpty(usbPrinterName))
                    {
                        CommonClass.saveToDebugFile(myres.GetString("msg407"));
                        outMsg = "";
                        err = HanXinEncoder.ZM_GetUHFRfidStateMul(1, usbPrinterName, 11, rfidbuf, 1000);
                        if (err == 0)
                        {
                            outMsg = rfidbuf.ToString();
                        }
                    }
                    else if (!String.IsNullOrEmpty(networkAddress))
                    {
                        CommonClass.saveToDebugFile(myres.GetString("msg389") + networkAddress);
                        outMsg = ExchangeCommandWithTimeout(networkAddress, "GET_ID\r\n", 3000);
                        CommonClass.saveToDebugFile(myres.GetString("msg390") + outMsg);
                    }
                    if (!String.IsNullOrEmpty(outMsg) && (outMsg.IndexOf(",") != -1))
                    {
                        outMsg = outMsg.Replace("[", "").Replace("]", "").Replace("\"", "").Replace("，", "");
                        try
                        {
                            string[] str = outMsg.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            // Only a reply of exactly two fields changes the controls. A first
                            // field of "DM" selects index 9, and any other reply selects the item
                            // matching field 2, or index 0 when it is not listed. Replies of other
                            // lengths leave visibility unchanged.
                            if ((outMsg.IndexOf(",") != -1) && (str.Length == 2))
                            {
                                comLabel.Visible = true;
                                mediaTypeCombo.Visible = true;
                                if (str[0].Equals("DM"))
                                {
                                    mediaTypeCombo.SelectedIndex = 9;
                                }
                                else
                                {
                                    if (mediaTypeCombo.Items.Contains(str[1]))
                                    {
                                        mediaTypeCombo.SelectedItem = str[1];
                                    }
                                    else
                                    {
                                        mediaTypeCombo.SelectedIndex = 0;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Failures here, such as index 9 being outside the combo's item range,
                            // only hide the format controls and do not fail detection.
                            comLabel.Visible = false;
                            mediaTypeCombo.Visible = false;
                        }
                    }
                }
                // All required queries succeeded and the form has been filled from their replies.
                return true;
            }
            catch (Exception et)
            {
                // Any exception from parsing, indexing or device calls lands here, including
                // NumericUpDown range errors and malformed numbers. The exception text is shown
                // and false is returned.
                MessageBox.Show(et.Message, myres.GetString("msg392"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs after every return and every exception path, so the controls disabled at
                // the start always come back.
                mainTabs.Enabled = true;
                actionsGroup.Enabled = true;
                connectButton.Enabled = true;
                resetButton.Enabled = true;
            }
        }
    }
}
