/*
 * Runs the main form's background work. A loop ticks once per second to refresh the online flag,
 * show a one-time popup, and upload label and RFID print counts to a SQL Server stored procedure.
 * At start-up, counts left from an earlier session are restored from nested registry keys under
 * the current user, or from a Base64 file under ProgramDataPath with fields separated by "%split%"
 * if the registry read fails. After a successful upload the in-memory counters are zeroed, and in
 * the start-up pass the registry values are reset too. The title helpers build the window text
 * from language, mode and version settings, moving to the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Web;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Reflection;
using System.Text;
using System.Data.SqlClient;

namespace LannoVel
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Runs until CommonClass.isExitSoft becomes true; the flag is checked once per second. The
        /// online check comes first because SyncPrintCounts only uploads when computerOnline is
        /// true, so the first upload of restored counts depends on it. In the loop, num counts
        /// ticks. It is checked every 300 ticks (about five minutes) and counts are uploaded every
        /// 600 ticks. When num passes 9999 it is reset to 0, and since 0 is a multiple of both,
        /// both actions also run on that tick. For example, the online checks at 9900 and then 0
        /// are only 101 ticks apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunBackgroundTasks(object sender)
        {
            CommonClass.computerOnline = CommonClass.CheckOnLine();

            CommonClass.CloudLoginProcess(sender);

            getSystemCounter();

            SyncPrintCounts(true);

            clearupidfiles();

            int num = 0;

            bool isfirstgg = true;

            while (CommonClass.isExitSoft == false)
            {
                try
                {
                    // The wrap keeps num bounded; every period stays a divisor of the 10000-tick
                    // cycle only for 600 and 300 at the reset tick, as traced above.
                    num++;
                    if (num > 9999)
                    {
                        num = 0;
                    }

                    if (num % 300 == 0)
                    {
                        CommonClass.computerOnline = CommonClass.CheckOnLine();
                    }

                    // isfirstgg limits the popup to the first multiple of 18, about 18 seconds
                    // after the loop starts. The flag is cleared even when no image or URL is set,
                    // so a popup made available later is never shown by this loop.
                    if (num % 18 == 0 && isfirstgg)
                    {
                        if (popupImage != null && !string.IsNullOrEmpty(popupUrl))
                        {
                            // BeginInvoke runs the modal dialog on the form's thread without
                            // blocking this loop, which keeps ticking while the dialog is open.
                            System.Windows.Forms.MethodInvoker mi = new System.Windows.Forms.MethodInvoker(ShowPopupForm);
                            this.BeginInvoke(mi);
                        }
                        isfirstgg = false;
                    }

                    if (num % 600 == 0)
                    {
                        SyncPrintCounts(false);
                    }
                }
                catch
                {

                }
                // Exceptions inside a tick are swallowed, so one failing step never ends the loop;
                // the sleep sets the tick length used by all the periods above.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// With myinit true, it first restores counts saved by an earlier session, then uploads.
        /// Otherwise it only uploads the counts already in CommonClass. Nothing is sent unless at
        /// least one count is above zero and the computer is online. A successful upload zeroes
        /// both counters. After three failed attempts it returns and the counts stay in memory for
        /// the next call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SyncPrintCounts(bool myinit)
        {
            if (myinit)
            {
                // The four subkeys are opened read-only in sequence. A missing key yields null and
                // the next OpenSubKey throws; a missing or non-integer value makes the int cast
                // throw. Either way control moves to the file fallback.
                try
                {
                    RegistryKey root = Registry.CurrentUser.OpenSubKey(
                        CommonClass.my_LSGetEn.LSGetDeString("3ibPVrfrnCM8W"));
                    RegistryKey delroot = root.OpenSubKey(
                        CommonClass.my_LSGetEn.LSGetDeString("Ln6SZuKhiHi"));
                    RegistryKey deluserroot = delroot.OpenSubKey(
                        CommonClass.my_LSGetEn.LSGetDeString("6sMdu8fwSfeS"));
                    RegistryKey objSubKey = deluserroot.OpenSubKey(
                        CommonClass.my_LSGetEn.LSGetDeString("iVBkAlAurkK"));
                    CommonClass.printednum_Label = (int)objSubKey.GetValue(
                        CommonClass.my_LSGetEn.LSGetDeString("ZHHydnuFK0I"));
                    CommonClass.printednum_RFID = (int)objSubKey.GetValue(
                        CommonClass.my_LSGetEn.LSGetDeString("QFnR3pdzEAW"));
                    CommonClass.mainFormStatusLabel = ((string)objSubKey.GetValue(
                        CommonClass.my_LSGetEn.LSGetDeString("hsVr1ceq5Ix")));
                    objSubKey.Close();
                    deluserroot.Close();
                    delroot.Close();
                    root.Close();
                }
                catch
                {
                    // Fallback path: the file text is read as UTF-8, Base64-decoded, read again as
                    // UTF-8 and split on "%split%". For example, the decoded text
                    // "12%split%3%split%ok" sets 12 labels, 3 RFID tags and status "ok".
                    string fname = CommonClass.ProgramDataPath + CommonClass.my_LSGetEn.LSGetDeString("wl7KrH7rsR");
                    if (File.Exists(fname))
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(fname, FileMode.Open))
                            {
                                int fl = (int)fs.Length;
                                // An empty file is skipped and the current counter values are
                                // kept.
                                if (fl > 0)
                                {
                                    byte[] buffer = new byte[fl];
                                    fs.Read(buffer, 0, buffer.Length);
                                    string securekey = Encoding.UTF8.GetString(buffer);
                                    byte[] keyarray = Convert.FromBase64String(securekey);
                                    securekey = Encoding.UTF8.GetString(keyarray);
                                    string[] spidata = securekey.Split(new string[] { "%split%" },
                                        StringSplitOptions.None);
                                    // Fewer than three fields leaves the counters untouched. A
                                    // non-numeric count makes int.Parse throw, which is logged
                                    // below with the file name.
                                    if (spidata.Length >= 3)
                                    {
                                        CommonClass.printednum_Label = int.Parse(spidata[0]);
                                        CommonClass.printednum_RFID = int.Parse(spidata[1]);
                                        CommonClass.mainFormStatusLabel = spidata[2];
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            CommonClass.saveToDebugFile(
                                CommonClass.my_LSGetMsg.LSGetSpecialString("d9uiH")
                                + fname + ".   " + e.Message);
                        }
                    }
                }
            }

            // Uploads only when there is something to report; with both counters at zero no
            // connection is attempted.
            if (CommonClass.printednum_RFID > 0 || CommonClass.printednum_Label > 0)
            {
                if (CommonClass.computerOnline)
                {
                    try
                    {
                        string tempip = "";
                        string templocation = "";
                        // computerIPandLocation is expected as "ip%split%location". Without the
                        // marker, both parameters are sent as empty strings.
                        if (!string.IsNullOrEmpty(CommonClass.computerIPandLocation)
                            && CommonClass.computerIPandLocation.IndexOf("%split%") != -1)
                        {
                            string[] spidata
                                = CommonClass.computerIPandLocation.Split(
                                new string[] { "%split%" },
                                StringSplitOptions.None);
                            tempip = spidata[0];
                            templocation = spidata[1];
                        }
                        string templsver = CommonClass.sysmsg;
                        string mycons = CommonClass.my_LSGetEn.LSGetDeString("AwpldvD2Fy");

                        // trynum counts failed attempts across iterations. A third failure returns
                        // without sending, so the counts survive for the periodic retry from
                        // RunBackgroundTasks.
                        int trynum = 0;
                        while (true)
                        {
                            // Each attempt builds a fresh connection; continue leaves the using
                            // block, disposing the failed connection before the next try.
                            using (SqlConnection conn = new SqlConnection(mycons))
                            {
                                try
                                {
                                    conn.Open();
                                    if (conn.State != ConnectionState.Open)
                                    {
                                        trynum = trynum + 1;
                                        if (trynum < 3)
                                        {
                                            Thread.Sleep(1000);
                                            continue;
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }

                                    SqlCommand cmd = new SqlCommand(
                                        CommonClass.my_LSGetEn.LSGetDeString("vnkBcUeT1QjE1Jmt9SveD2G0Re"), conn);
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    // The size of this parameter follows the length of
                                    // computerSymbol, while the IP and location are capped at 20
                                    // and 50 characters.
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("ozGiOjgGM"),
                                            SqlDbType.NVarChar,
                                            CommonClass.computerSymbol.Length)).Value = CommonClass.computerSymbol;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("I96sjzPgvN"),
                                            SqlDbType.NVarChar, 20)).Value = tempip;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("M5bqr1Y64iY"),
                                            SqlDbType.NVarChar, 50)).Value = templocation;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("nSZiqg2vawO"),
                                            SqlDbType.NVarChar, 50)).Value =
                                        CommonClass.softwareversion + ".db." + templsver;
                                    // Only the first entry of printerList is reported. When the
                                    // list is empty, the same three parameters are sent as empty
                                    // strings, so the procedure always receives the same parameter
                                    // set.
                                    if (printerList.Count > 0)
                                    {
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("Dgv6fiB4gD"),
                                                SqlDbType.NVarChar, 20)).Value = printerList[0].printermbsn;
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("1xqCTQI1qA"),
                                                SqlDbType.NVarChar, 50)).Value = printerList[0].printername;
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("XHfebojdfWBp1E"),
                                                SqlDbType.NVarChar, 20)).Value = printerList[0].printerport;
                                    }
                                    else
                                    {
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("Dgv6fiB4gD"),
                                                SqlDbType.NVarChar, 20)).Value = "";
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("1xqCTQI1qA"),
                                                SqlDbType.NVarChar, 50)).Value = "";
                                        cmd.Parameters.Add(
                                            new SqlParameter(
                                                CommonClass.my_LSGetEn.LSGetDeString("XHfebojdfWBp1E"),
                                                SqlDbType.NVarChar, 20)).Value = "";
                                    }
                                    // The size comes from mainFormStatusLabel.Length. If that
                                    // value is null, this line throws and the catch below counts
                                    // it as a failed attempt.
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("BTvkXmq1Me"),
                                            SqlDbType.NVarChar, CommonClass.mainFormStatusLabel.Length)).Value
                                            = CommonClass.mainFormStatusLabel;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("QpMKK6YnGH6Oxgv9tFR"),
                                            SqlDbType.Int)).Value
                                            = CommonClass.printednum_Label;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("cQOic4n1plL4U0mc"),
                                            SqlDbType.Int)).Value
                                            = CommonClass.printednum_RFID;
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("wd57NIafUd24"),
                                            SqlDbType.NVarChar)).Value
                                            = CommonClass.softwareversion.ToString() + ".db." + CommonClass.defaultysms.ToString();
                                    cmd.Parameters.Add(
                                        new SqlParameter(
                                            CommonClass.my_LSGetEn.LSGetDeString("HxDwJ2v3P8N4a2A6"),
                                            SqlDbType.NVarChar)).Value
                                            = "";
                                    cmd.ExecuteNonQuery();
                                    cmd.Dispose();

                                    // Only the start-up pass clears the stored values, so counts
                                    // restored from the registry are not restored and sent a
                                    // second time on the next start. Failures here are ignored
                                    // because the upload has already happened.
                                    if (myinit)
                                    {
                                        try
                                        {
                                            RegistryKey root = Registry.CurrentUser.OpenSubKey(
                                                CommonClass.my_LSGetEn.LSGetDeString("3ibPVrfrnCM8W"), true);
                                            RegistryKey delroot = root.OpenSubKey(
                                                CommonClass.my_LSGetEn.LSGetDeString("Ln6SZuKhiHi"), true);
                                            RegistryKey deluserroot = delroot.OpenSubKey(
                                                CommonClass.my_LSGetEn.LSGetDeString("6sMdu8fwSfeS"), true);
                                            RegistryKey objSubKey = deluserroot.OpenSubKey(
                                                CommonClass.my_LSGetEn.LSGetDeString("iVBkAlAurkK"), true);
                                            objSubKey.SetValue(
                                                CommonClass.my_LSGetEn.LSGetDeString("ZHHydnuFK0I"), 0);
                                            objSubKey.SetValue(
                                                CommonClass.my_LSGetEn.LSGetDeString("QFnR3pdzEAW"), 0);
                                            objSubKey.SetValue(
                                                CommonClass.my_LSGetEn.LSGetDeString("hsVr1ceq5Ix"), "");
                                            objSubKey.Close();
                                            deluserroot.Close();
                                            delroot.Close();
                                            root.Close();
                                        }
                                        catch
                                        { }
                                    }

                                    // Zeroing happens only after ExecuteNonQuery returned, so
                                    // counts reach zero only after the upload succeeded.
                                    CommonClass.printednum_RFID = 0;
                                    CommonClass.printednum_Label = 0;

                                }
                                catch
                                {
                                    trynum = trynum + 1;
                                    if (trynum < 3)
                                    {
                                        Thread.Sleep(1000);
                                        continue;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                // Reached only after a successful upload, ending the retry loop.
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any other failure, such as a malformed connection string, is swallowed.
                        // The counters are not reset, so they are sent on a later call.
                        string m = e.Message;
                    }
                }
            }

        }

        /// <summary>
        /// Keeps at most 60 files matching the pattern in CommonClass.currentDirectory. Full paths
        /// are sorted with the default string comparer and the lowest-sorting surplus is deleted.
        /// For example, 75 matches gives cc = 15, so the first 15 sorted paths are removed. Any
        /// error, such as a locked file, stops further deletion and is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void clearupidfiles()
        {
            try
            {
                int biglognum = 60;

                string fname = "";

                DirectoryInfo dib = new DirectoryInfo(CommonClass.currentDirectory);
                FileInfo[] lfil = dib.GetFiles(CommonClass.my_LSGetEn.LSGetDeString("ogwTCFgVJzYp1Smz"));
                if (lfil.Length > biglognum)
                {
                    List<string> myfulnames = new List<string>();
                    for (int i = 0; i < lfil.Length; i++)
                    {
                        fname = lfil[i].FullName;
                        myfulnames.Add(fname);
                    }

                    myfulnames.Sort();

                    int cc = myfulnames.Count - biglognum;

                    for (int i = 0; i < cc; i++)
                    {
                        File.Delete(myfulnames[i]);
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Must run on the UI thread; RunBackgroundTasks reaches it through BeginInvoke. ShowDialog
        /// blocks only that thread until the popup closes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowPopupForm()
        {
            ggForm mygg = new ggForm();
            mygg.ggImage = popupImage;
            mygg.ggurl = popupUrl;
            mygg.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DoNothing()
        {
        }


        /// <summary>
        /// When called from a worker thread, Invoke calls this same method on the form's thread.
        /// There InvokeRequired is false, so setFormTitle2 runs there. Invoke waits until the title
        /// is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setFormTitle()
        {
            if (!InvokeRequired)
            {
                setFormTitle2();
            }
            else
            {
                SetFormTitleDelegate stcb = new SetFormTitleDelegate(setFormTitle);
                this.Invoke(stcb);
            }
        }

        /// <summary>
        /// The title is built as the cloud prefix tss, then the tsdate part when softwaretype is
        /// not 0, then a text chosen by language and defaultysms, then performancestr, a fixed
        /// string and softwareversion. For example, with softwaretype 0, a language not starting
        /// with "c", defaultysms 2, rfidworkingmode 0 and no cloud login, the title is the
        /// defaultysms-2 text followed by the fixed string and the version. Assumes
        /// LannoVelLanguage is not null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setFormTitle2()
        {
            string tss = "";
            // tss stays empty unless CloudLogin is true; its wording depends on whether the
            // language code starts with "c".
            if (CommonClass.CloudLogin)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("c"))
                {
                    tss = CommonClass.my_LSGetEn.LSGetDeString("KQsxGVPGRWO");
                }
                else
                {
                    tss = CommonClass.my_LSGetEn.LSGetDeString("Ji6syMws3qp7P");
                }
            }

            string performancestr = "";
            // Only modes 1 and 2 add text; any other rfidworkingmode leaves performancestr empty.
            if (CommonClass.rfidworkingmode == 1)
            {
                performancestr = CommonClass.my_LSGetEn.LSGetDeString("6lS0hcmHVGC0");
            }
            else if (CommonClass.rfidworkingmode == 2)
            {
                performancestr = CommonClass.my_LSGetEn.LSGetDeString("avcy1dnwzdxB");
            }

            if (CommonClass.softwaretype == 0)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("c"))
                {
                    // defaultysms selects among three texts: 1, 2, and every other value,
                    // including 0 and negatives.
                    if (CommonClass.defaultysms == 1)
                    {
                        this.Text = tss + CommonClass.my_LSGetEn.LSGetDeString("By2eVfKdi0H")
                            + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0")
                            + CommonClass.softwareversion;
                    }
                    else if (CommonClass.defaultysms == 2)
                    {
                        this.Text = tss + CommonClass.my_LSGetEn.LSGetDeString("HVejIFEYZM0lJ")
                            + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0")
                            + CommonClass.softwareversion;
                    }
                    else
                    {
                        this.Text = tss
                            + CommonClass.my_LSGetEn.LSGetDeString("HINLCrRvHZt5xIDl1S")
                            + performancestr
                            + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0")
                            + CommonClass.softwareversion;
                    }
                }
                else
                {
                    if (CommonClass.defaultysms == 1)
                    {
                        this.Text = tss + CommonClass.my_LSGetEn.LSGetDeString("NIwWmDaMVM0DH") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else if (CommonClass.defaultysms == 2)
                    {
                        this.Text = tss + CommonClass.my_LSGetEn.LSGetDeString("NTRQyBDzksh") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else
                    {
                        this.Text = tss + CommonClass.my_LSGetEn.LSGetDeString("zOFbcJubHvTbzlOXA") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                }
            }
            else
            {
                // For non-zero softwaretype, the entry assembly's file name without extension is
                // put right after tss. Renaming the executable changes the title.
                string tsdate = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
                if (CommonClass.LannoVelLanguage.StartsWith("c"))
                {
                    if (CommonClass.defaultysms == 1)
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("ZuTSfwOiGj1TK2fOGaQ4") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else if (CommonClass.defaultysms == 2)
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("xpblhgqcni7v1nztDTV") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("F4yTXV2unkOVxdzTyxzp") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                }
                else
                {
                    if (CommonClass.defaultysms == 1)
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("FqzrvJk8rIRIB5Lhfk2MrU") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else if (CommonClass.defaultysms == 2)
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("HlZaqgMIMPsbRjsizcbt") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                    else
                    {
                        this.Text = tss + tsdate + CommonClass.my_LSGetEn.LSGetDeString("Bh8taQmmYQj9TQk83wtm") + performancestr + CommonClass.my_LSGetEn.LSGetDeString("0kcVmJ2FzOe0") + CommonClass.softwareversion;
                    }
                }
            }
        }
    }
}
