/*
 * Runs the main window's start-up sequence when the form loads. It finds the program and data
 * folders, turns on debug logging when a marker file is present, and keeps the agent,
 * software-type and machine-symbol records as small files in the data folder. It then builds the
 * shared printer DPI table and loads the saved print settings. A command line with /p prints a
 * label file and ends the program before the window is used. Otherwise the handler loads the file
 * history, checks the renewal record, picks the UI language, registers change events, decides on
 * driverless USB printing and starts a background thread with the stored cloud credentials. Most
 * results go into static CommonClass fields that later steps read, so the order of the steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data;
using System.Resources;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using Timer = System.Timers.Timer;

using LannoVel.Properties;

using System.Data.OleDb;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using System.Drawing;

using System.Data.Common;

using static LannoVel.CommonClass;
using Thread = System.Threading.Thread;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.ServiceProcess;
using lsfacilitate;

namespace LannoVel
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Load handler for the main form. A step that start-up cannot survive shows a message,
        /// closes the form, calls Application.Exit and returns. These are the data-folder test, the
        /// folder creation, and the symbol step when both its lookup and its write fail. Most other
        /// failures are logged through saveToDebugFile, and start-up goes on with whatever values
        /// were already set.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            CommonClass.checklannoveldll();
            CommonClass.checkzmcodedll();

            // currentDirectory keeps the trailing separator, so "C:\Tools\LannoVel\app.exe" gives
            // "C:\Tools\LannoVel\". Every path built below appends a bare file name to it.
            CommonClass.currentDirectory = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // Any one of these four files in the program folder turns on debug logging. The flag
            // is set before the first saveToDebugFile call, so every log call in this method sees
            // its final value.
            if (System.IO.File.Exists(CommonClass.currentDirectory + "debug.lsf") == true ||
                System.IO.File.Exists(CommonClass.currentDirectory + "debug.xml") == true ||
                System.IO.File.Exists(CommonClass.currentDirectory + "debug.txt") == true ||
                System.IO.File.Exists(CommonClass.currentDirectory + "debug.LBX") == true)
            {
                // A missing marker file does not clear the flag, so isDebug keeps whatever value
                // it already had.
                CommonClass.isDebug = true;
            }
            CommonClass.saveToDebugFile("载入主窗体");
            CommonClass.saveToDebugFile("设置ProgramDataPath..");
            // Writing lannovelver.txt tests whether the folder is writable. The shared
            // application-data folder is tried first and the per-user folder second, and
            // ProgramDataPath keeps whichever one succeeded.
            try
            {
                // ProgramDataPath is assigned before the write test. If the test throws, the catch
                // replaces the value. If both tests throw, start-up ends and the value is never
                // used.
                CommonClass.ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The numbers passed to StringTable.Get are lookup keys. Most log texts, file
                // names and separators in this method come from that table.
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(181738));
                Byte[] initData;
                // The test text is encoded with softwareencoding, the same encoding used to read
                // and write the agent, type and symbol records below.
                initData = CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.Get(181788));
                // FileMode.Create truncates an existing file, so each start replaces the test file
                // instead of appending to it. A backslash is added before the name because
                // GetFolderPath returns the folder without a trailing separator.
                using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + "\\labelsoftver.txt", FileMode.Create))
                {
                    fStream.Write(initData, 0, initData.Length);
                }
                CommonClass.saveToDebugFile("判断通过CommonApplicationData ProgramData是否可写 OK.");
            }
            catch
            {
                CommonClass.saveToDebugFile("发生错误.");
                try
                {
                    // ApplicationData is the current user's roaming folder. Every later path in
                    // this method is built on whichever of the two folders passed the write test.
                    CommonClass.ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(181940));
                    Byte[] initData;
                    initData = CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.Get(181788));
                    using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + "\\labelsoftver.txt", FileMode.Create))
                    {
                        fStream.Write(initData, 0, initData.Length);
                    }
                    CommonClass.saveToDebugFile("判断通过ApplicationData ProgramData是否可写 OK.");
                }
                catch
                {
                    CommonClass.saveToDebugFile("发生错误.");
                    string errorInfo = "";
                    // LannoVelLanguage has not yet been read from the registry here. The messages
                    // shown before the language step below use the value CommonClass starts with.
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        errorInfo = "由于您的电脑配置问题,程序数据目录无法写入数据,请您以管理员身份运行程序.";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        errorInfo = "Due to your computer configuration, the program data directory cannot be written. Please run the program as an administrator.";
                    }
                    else
                    {
                        errorInfo = "Due to your computer configuration, the program data directory cannot be written. Please run the program as an administrator.";
                    }
                    // The extra advice is added for any folder path containing "Program" or
                    // "program", which also matches folder names that only contain the word.
                    if (CommonClass.currentDirectory.IndexOf("Program") != -1 || CommonClass.currentDirectory.IndexOf("program") != -1)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            errorInfo += "还有您的程序安装在专门的程序目录,建议您的程序安装在非专门的程序目录,新建一个名称为LannoVelV5的解压缩目录.";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            errorInfo += "Also your program is installed in a dedicated program directory, it is recommended that your program is not installed in a dedicated program directory.";
                        }
                        else
                        {
                            errorInfo += "Also your program is installed in a dedicated program directory, it is recommended that your program is not installed in a dedicated program directory.";
                        }
                    }
                    // The caption comes from the string table, while the message text was chosen
                    // above from the language field and the folder path.
                    MessageBox.Show(errorInfo, LocalizedText.StringTable.Get(39750), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Close does not end this handler. The return is needed so the remaining
                    // start-up steps do not run against an unusable data folder.
                    this.Close();
                    // Application.Exit asks the message loops to end but does not leave this
                    // method, which still has to return by itself.
                    Application.Exit();
                    return;
                }
            }
            try
            {
                // The data folder and its lscj and styles subfolders are created if they are
                // missing. A failure here ends start-up in the same way as an unwritable data
                // folder.
                if (System.IO.Directory.Exists(CommonClass.ProgramDataPath + "\\百事沟通数据") == false)
                {
                    // CreateDirectory also creates missing parent folders, so the first call can
                    // build the whole data folder path in one step.
                    System.IO.Directory.CreateDirectory(CommonClass.ProgramDataPath + "\\百事沟通数据");
                }
                if (System.IO.Directory.Exists(CommonClass.ProgramDataPath + "\\百事沟通数据\\lscj") == false)
                {
                    System.IO.Directory.CreateDirectory(CommonClass.ProgramDataPath + "\\百事沟通数据\\lscj");
                }
                if (System.IO.Directory.Exists(CommonClass.ProgramDataPath + "\\百事沟通数据\\styles") == false)
                {
                    System.IO.Directory.CreateDirectory(CommonClass.ProgramDataPath + "\\百事沟通数据\\styles");
                }
            }
            catch (Exception eerr)
            {
                // The message is picked by the language field alone and has the exception text
                // appended, so the user sees which folder operation failed.
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show("程序数据目录无法写入数据,请您以管理员身份运行程序." + eerr.Message, LocalizedText.StringTable.Get(182722), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    MessageBox.Show("The program data directory cannot be written. Please run the program as an administrator." + eerr.Message, LocalizedText.StringTable.Get(182722), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("无法移动模板文件夹或创建新的分页文件夹,请您以管理员身份运行程序." + eerr.Message, LocalizedText.StringTable.Get(182722), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Close();
                Application.Exit();
                return;
            }
            // softagentid decides the direction. A value of 0 reads the stored agent id, and a
            // value above 10 writes it. Values from 1 to 10, and negative values, leave the file
            // untouched.
            if (CommonClass.softagentid == 0)
            {
                // When the file is missing, softagentid stays 0.
                if (System.IO.File.Exists(CommonClass.ProgramDataPath + @"\agentver.txt"))
                {
                    try
                    {
                        string fileContent = "";
                        // FileMode.Open needs an existing file. The whole record is read in one
                        // Read call into a buffer sized from the file length.
                        using (FileStream aFile = new FileStream(CommonClass.ProgramDataPath + @"\agentver.txt", FileMode.Open))
                        {
                            int readLength = (int)aFile.Length;
                            // An empty file leaves fileContent empty, which skips the parsing and
                            // keeps the id at its current value.
                            if (readLength > 0)
                            {
                                byte[] source = new byte[readLength];
                                aFile.Read(source, 0, source.Length);
                                fileContent = CommonClass.softwareencoding.GetString(source);
                            }
                        }
                        if (!string.IsNullOrEmpty(fileContent))
                        {
                            // The file holds "id_date_time", as written below, so field 1 is the
                            // date alone and the time plays no part in the age check. An id is
                            // adopted only when it is above 10 and the record is under 730 days
                            // old.
                            string[] arrtmp = fileContent.Split(new string[] { "_" }, StringSplitOptions.None);
                            // A record without "_" throws on the second field, and a non-numeric
                            // id or a bad date throws in int.Parse or DateTime.Parse. Each case
                            // goes to the catch, which only logs, so softagentid stays 0.
                            int od = int.Parse(arrtmp[0]);
                            DateTime oldt = DateTime.Parse(arrtmp[1]);
                            // For example, a stored id of 25 dated 729 days ago is adopted, while
                            // the same id dated 730 days ago is not. A stored id from 1 to 10 is
                            // never adopted, however recent it is.
                            TimeSpan diffds = DateTime.Now - oldt;
                            if (od > 10 && diffds.Days < 730)
                            {
                                CommonClass.softagentid = od;
                            }
                        }
                    }
                    catch (Exception eagenttxt)
                    {
                        CommonClass.saveToDebugFile("设置时使用的代理商查询本地记录 " + eagenttxt.Message);
                    }
                }
            }
            else if (CommonClass.softagentid > 10)
            {
                // An existing file is read here only to compare ids. If it cannot be read or its
                // id cannot be parsed, the catch logs the error and the file is not rewritten.
                if (System.IO.File.Exists(CommonClass.ProgramDataPath + @"\agentver.txt"))
                {
                    try
                    {
                        string fileContent = "";
                        using (FileStream aFile = new FileStream(CommonClass.ProgramDataPath + @"\agentver.txt", FileMode.Open))
                        {
                            int readLength = (int)aFile.Length;
                            if (readLength > 0)
                            {
                                byte[] source = new byte[readLength];
                                aFile.Read(source, 0, source.Length);
                                fileContent = CommonClass.softwareencoding.GetString(source);
                            }
                        }
                        if (!string.IsNullOrEmpty(fileContent))
                        {
                            string[] arrtmp = fileContent.Split(new string[] { "_" }, StringSplitOptions.None);
                            // Only the id field is parsed in this branch. A record whose date is
                            // malformed is therefore kept unchanged as long as its id matches.
                            int od = int.Parse(arrtmp[0]);
                            // The file is rewritten only when the id changes. An unchanged id
                            // keeps its original date, so its 730-day age keeps growing.
                            if (CommonClass.softagentid != od)
                            {
                                // The rewritten record starts a new 730-day window from the
                                // current time, because the reading branch measures age from this
                                // date.
                                DateTime dt2 = DateTime.Now;
                                // For example, id 25 is stored as "25_", then a four-digit year,
                                // two-digit month and day joined by "-", then "_" and the time as
                                // HH:mm:ss.
                                byte[] encodedBytes = CommonClass.softwareencoding.GetBytes(CommonClass.softagentid.ToString() + "_" + dt2.Year.ToString("0000") + "-" + dt2.Month.ToString("00") + "-" + dt2.Day.ToString("00") + "_" + dt2.Hour.ToString("00") + ":" + dt2.Minute.ToString("00") + ":" + dt2.Second.ToString("00"));
                                // FileMode.Create replaces the whole file, so the old date is
                                // dropped together with the old id.
                                using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + @"\agentver.txt", FileMode.Create))
                                {
                                    fStream.Write(encodedBytes, 0, encodedBytes.Length);
                                }
                            }
                        }
                    }
                    catch (Exception eagenttxt)
                    {
                        CommonClass.saveToDebugFile("设置时由代理商查询本地记录 " + eagenttxt.Message);
                    }
                }
                else
                {
                    // With no file yet, the first start with an id above 10 creates the record,
                    // dated now.
                    try
                    {
                        DateTime dt2 = DateTime.Now;
                        // The record is written in the same "id_date_time" layout as the rewrite
                        // above, so the reading branch can split it on "_".
                        byte[] encodedBytes = CommonClass.softwareencoding.GetBytes(CommonClass.softagentid.ToString() + "_" + dt2.Year.ToString("0000") + "-" + dt2.Month.ToString("00") + "-" + dt2.Day.ToString("00") + "_" + dt2.Hour.ToString("00") + ":" + dt2.Minute.ToString("00") + ":" + dt2.Second.ToString("00"));
                        using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + @"\agentver.txt", FileMode.Create))
                        {
                            fStream.Write(encodedBytes, 0, encodedBytes.Length);
                        }
                    }
                    catch (Exception eagenttxt)
                    {
                        CommonClass.saveToDebugFile("设置时由代理商写入本地记录 " + eagenttxt.Message);
                    }
                }
            }

            // A softwaretype of 0 reads the stored type, accepting only a value above 0 from a
            // record under 730 days old. Any other value sets the driver name prefix and
            // overwrites the record with a fresh date on every start.
            if (CommonClass.softwaretype == 0)
            {
                if (System.IO.File.Exists(CommonClass.ProgramDataPath + @"\softver.txt"))
                {
                    try
                    {
                        string fileContent = "";
                        using (FileStream aFile = new FileStream(CommonClass.ProgramDataPath + @"\softver.txt", FileMode.Open))
                        {
                            int readLength = (int)aFile.Length;
                            if (readLength > 0)
                            {
                                byte[] source = new byte[readLength];
                                aFile.Read(source, 0, source.Length);
                                fileContent = CommonClass.softwareencoding.GetString(source);
                            }
                        }
                        if (!string.IsNullOrEmpty(fileContent))
                        {
                            string[] arrtmp = fileContent.Split(new string[] { "_" }, StringSplitOptions.None);
                            // A non-numeric type, a missing date field or an unparsable date
                            // throws and is only logged, and softwaretype stays 0.
                            int nd = int.Parse(arrtmp[0]);
                            DateTime oldt = DateTime.Parse(arrtmp[1]);
                            TimeSpan diffds = DateTime.Now - oldt;
                            // For example, a stored type of 2 dated 100 days ago is adopted. A
                            // stored 0 or a negative type is ignored even when the record is
                            // recent.
                            if (nd > 0 && diffds.Days < 730)
                            {
                                // Adopting a stored type here does not set the driver name prefix.
                                // Only a type that is already non-zero when this step begins
                                // reaches that assignment.
                                CommonClass.softwaretype = nd;
                            }
                        }
                    }
                    catch (Exception esofttype)
                    {
                        CommonClass.saveToDebugFile("设置时使用的软件类型查询本地记录 " + esofttype.Message);
                    }
                }
            }
            else
            {
                // The renewal check below can clear this prefix again.
                CommonClass.printerdrivernamepre = @"HMprinter-";
                try
                {
                    DateTime dt2 = DateTime.Now;
                    // A negative softwaretype also takes this branch, so it is written to the
                    // record as it stands.
                    byte[] encodedBytes = CommonClass.softwareencoding.GetBytes(CommonClass.softwaretype.ToString() + "_" + dt2.Year.ToString("0000") + "-" + dt2.Month.ToString("00") + "-" + dt2.Day.ToString("00") + "_" + dt2.Hour.ToString("00") + ":" + dt2.Minute.ToString("00") + ":" + dt2.Second.ToString("00"));
                    using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + @"\softver.txt", FileMode.Create))
                    {
                        fStream.Write(encodedBytes, 0, encodedBytes.Length);
                    }
                }
                catch (Exception e_)
                {
                    CommonClass.saveToDebugFile("设置时由软件类型写入本地记录 " + e_.Message);
                }
            }

            // findsym becomes true only when a stored record decrypted to a non-empty string and
            // passed the field check. Its value decides whether a new symbol is generated and
            // written below.
            bool findsym = false;
            try
            {
                CommonClass.saveToDebugFile("本地记录设置码..");
                if (System.IO.File.Exists(CommonClass.ProgramDataPath + @"\winver.txt"))
                {
                    string fileContent = "";
                    CommonClass.saveToDebugFile("本地记录设置码存在文件..");
                    using (FileStream aFile = new FileStream(CommonClass.ProgramDataPath + @"\winver.txt", FileMode.Open))
                    {
                        int readLength = (int)aFile.Length;
                        if (readLength > 0)
                        {
                            byte[] source = new byte[readLength];
                            aFile.Read(source, 0, source.Length);
                            fileContent = CommonClass.softwareencoding.GetString(source);
                        }
                    }
                    if (!string.IsNullOrEmpty(fileContent))
                    {
                        // The decrypted record has the form "symbol_ticks_symbol", as written
                        // below, and is accepted only when its first and third fields match. A
                        // record with fewer than three fields throws and is logged, and a new
                        // symbol is then generated. A symbol that itself contains "_" can never
                        // pass this test, so it would be regenerated on every start.
                        string deHM1 = CommonClass.my_LSGetEn.LSGetDeString(fileContent);
                        // An empty decryption result skips the field check, so findsym stays false
                        // and a new symbol is made.
                        if (!string.IsNullOrEmpty(deHM1))
                        {
                            string[] arrtmp = deHM1.Split(new string[] { "_" }, StringSplitOptions.None);
                            // For example, a decrypted "ABC_637_ABC" splits into ABC, 637 and ABC
                            // and is accepted with symbol ABC. "ABC_637_ABD" is rejected because
                            // its first and third fields differ.
                            if (string.Compare(arrtmp[0], arrtmp[2]) == 0)
                            {
                                CommonClass.computerSymbol = arrtmp[0];
                                findsym = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                CommonClass.saveToDebugFile("读取设置码记录失败..");
            }
            if (!findsym)
            {
                // errosym records that the symbol lookup threw and the random fallback is in use.
                // It is read only if the write below also fails.
                bool errosym = false;
                try
                {
                    // This is reached only when no valid stored symbol was found.
                    CommonClass.computerSymbol = lsfacilitate.GetComputerSymbol.symbol();
                    CommonClass.saveToDebugFile("通过线程生成时的标志符 " + CommonClass.computerSymbol);
                }
                catch (Exception eNOsym)
                {
                    errosym = true;
                    // The fallback symbol gets an 8-digit suffix from 10000000 to 99999998,
                    // because the upper bound of Next is exclusive. Seeding from a new Guid keeps
                    // two quick starts from producing the same value.
                    CommonClass.computerSymbol = "ErrorSymbol" + new Random(Guid.NewGuid().GetHashCode()).Next(10000000, 99999999).ToString();
                    CommonClass.saveToDebugFile("通过线程生成标志符失败 " + eNOsym.Message + " 新标志符 " + CommonClass.computerSymbol);
                }
                try
                {
                    CommonClass.saveToDebugFile("写设置码记录..");
                    // The ticks between the two copies of the symbol make each written record
                    // different, while it still passes the first-equals-third test on the next
                    // start.
                    string wrtextsym = CommonClass.computerSymbol + "_" + System.DateTime.Now.Ticks.ToString() + "_" + CommonClass.computerSymbol;
                    // The record is encrypted once before it is written, matching the single
                    // LSGetDeString call used when it is read back.
                    string deHMsym = CommonClass.my_LSGetEn.LSGetEnString(wrtextsym);

                    // The encrypted text is stored with softwareencoding, the same encoding the
                    // read step uses to turn the bytes back into a string.
                    byte[] encodedBytes = CommonClass.softwareencoding.GetBytes(deHMsym);
                    // FileMode.Create truncates any earlier record, including one that failed the
                    // field check.
                    using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + @"\winver.txt", FileMode.Create))
                    {
                        fStream.Write(encodedBytes, 0, encodedBytes.Length);
                    }
                }
                catch (Exception w1)
                {
                    CommonClass.saveToDebugFile("写设置码记录失败..");
                    // Start-up stops only when both the symbol lookup and the write failed. If
                    // only the write failed, the in-memory symbol is used for this run and a new
                    // one is generated next time.
                    if (errosym)
                    {
                        CommonClass.saveToDebugFile("因通过程序获取标志符不成功,且不能写磁盘文件, 不能允许使用.." + w1.Message + LocalizedText.StringTable.Get(183688));
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show("程序进入函数不成功,退出...", "软件启动时发生严重错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            MessageBox.Show("It's an critical error.try to isntall again...", "software start wrong", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("The program enters the function unsuccessfully and exits...", "Critical Error When Software Starting", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        this.Close();
                        Application.Exit();
                        return;
                    }
                    else
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show("您的电脑防范软件阻止了程序写入本地配置文件, 请您使用管理员权限启动程序解决此问题,软件运行结束以后,您可以还原操作系统的文件操作权限设置.", "软件启动", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            MessageBox.Show("The program of your computer prevents the program from writing local configuration file.Please use the administrator permission to start the program to solve this problem.After running the software, you can restore the permission settings of the operating system files.", "program starting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            MessageBox.Show("您的电脑防范软件阻止了程序写入本地配置文件, 请您使用管理员权限启动程序解决此问题,软件运行结束以后,您可以还原操作系统的文件操作权限设置.", "软件启动", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            // The symbol is logged on every path that reaches this point, whether it was read,
            // generated or the fallback.
            CommonClass.saveToDebugFile(CommonClass.computerSymbol);
            #region DPI表格初始化
            // Columns and rows are cleared first, so a second load rebuilds the table instead of
            // adding duplicates. Each row pairs a string with one of three second-column values,
            // and rows keep the order in which they are added.
            CommonClass.PrinterDpiTable.Rows.Clear();
            CommonClass.PrinterDpiTable.Columns.Clear();
            // The columns are named "_" and "__"; code reading the table must use these names or
            // positions 0 and 1.
            CommonClass.PrinterDpiTable.Columns.Add("_");
            CommonClass.PrinterDpiTable.Columns.Add("__");
            // Each row's second value is one of a few string-table entries reused across many
            // rows. The first value of each row comes from its own entry.
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(174584), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(184956), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(184986), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185014), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185034), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185056), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185076), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185098), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185118), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185140), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185160), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185182), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185204), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185228), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185250), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185274), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185294), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185316), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185336), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185358), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185378), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185400), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185420), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185442), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185462), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185484), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185504), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185526), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185546), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185568), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185588), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185610), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185630), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185652), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185672), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185694), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185714), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185736), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185756), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185778), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185800), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185824), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185842), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185862), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185882), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185902), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185922), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185940), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185960), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(185980), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186000), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186020), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186040), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186058), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186078), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186098), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186116), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186136), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186158), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186180), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186200), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186222), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186240), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186258), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186282), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186314), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186346), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186364), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186382), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186400), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186420), LocalizedText.StringTable.Get(184976) });
            // These sixteen consecutive rows are the only ones whose second value is this third
            // entry. Every other row uses one of the first two.
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186440), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186460), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186482), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186504), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186524), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186544), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186564), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186584), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186604), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186624), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186646), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186664), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186684), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186704), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186724), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186744), LocalizedText.StringTable.Get(17698) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186764), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186798), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186832), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186856), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186880), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186906), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186924), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186942), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186962), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(186982), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187002), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187024), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187046), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187068), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187090), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187114), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187138), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187162), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187190), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187222), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187254), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187276), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187298), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187324), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187350), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187380), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187410), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187440), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187470), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187500), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187530), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187560), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187590), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187620), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187650), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187668), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187688), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187708), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187728), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187748), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187766), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187786), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187806), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187826), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187846), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187866), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187886), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187906), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187924), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187944), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187964), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(187984), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188004), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188024), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188042), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188062), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188082), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188102), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188122), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188140), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188160), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188180), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188200), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188220), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188238), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188258), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188278), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188298), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188318), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188338), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188360), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188382), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188404), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188442), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188476), LocalizedText.StringTable.Get(184946) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188500), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188524), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188552), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188568), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188604), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188640), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188658), LocalizedText.StringTable.Get(184976) });
            CommonClass.PrinterDpiTable.Rows.Add(new object[] { LocalizedText.StringTable.Get(188678), LocalizedText.StringTable.Get(184976) });
            #endregion
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188696));
            // A Graphics created for the null window handle measures the desktop, so dpi is
            // the desktop's horizontal DPI.
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // dpi is a form field, not a local, so the measured value outlives this handler
                // for the rest of the form's code.
                dpi = g.DpiX;
            }
            // Settings are loaded before the command line is handled, so a command-line print uses
            // the saved label layout and printer options.
            savedPrintSpeed = Settings.Default.printspeed;
            savedPrintDarkness = Settings.Default.printdarkness;
            savedLabelWidth = Settings.Default.labelwidth;
            savedLabelHeight = Settings.Default.labelheight;
            savedLabelHaveGap = Settings.Default.labelhavegap;
            savedLabelColumnGap = Settings.Default.labelcolumngap;
            savedLabelRowGap = Settings.Default.labelrowgap;
            savedLabelColumnNum = Settings.Default.labelcolumnnum;
            savedLabelRowNum = Settings.Default.labelrownum;
            savedLeftOffset = Settings.Default.leftoffset;
            savedTopOffset = Settings.Default.topoffset;
            savedPageLeftEdges = Settings.Default.pageleftedges;
            savedPageRightEdges = Settings.Default.pagerightedges;
            savedPageStartLocation = Settings.Default.pagestartlocation;
            savedPageLabelOrder = Settings.Default.pagelabelorder;
            // These two settings go straight into CommonClass instead of form fields.
            // UsePrinterNoDriver can change again, through the /p switch or through the USB
            // printer check further down.
            CommonClass.UsePrinterNoDriver = Settings.Default.UsePrinterNoDriver;
            CommonClass.printSleepSeconds = Settings.Default.printSleepSeconds;
            // This first pass runs only when a file and at least one switch are given.
            // startupArgs[0] is the label file, and each later argument is matched as a switch by
            // its first two characters, in either letter case.
            if (startupArgs != null)
            {
                if (startupArgs.Length > 1)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188718));
                    // Any exception in this pass, such as a non-numeric /n value, is swallowed.
                    // Start-up then continues to the normal window without printing.
                    try
                    {
                        // startupArgs[0] is always taken as the label file, whatever it contains.
                        // A switch placed first would be treated as the file name.
                        string fileongocmd = startupArgs[0].ToString();
                        string incpagecmdvalue = "";
                        bool isprintpage = false;
                        // Switches are read from left to right, so a repeated switch keeps the
                        // value of its last occurrence.
                        for (int ij = 1; ij < startupArgs.Length; ij++)
                        {
                            // An argument that matches none of the switches is skipped without a
                            // message.
                            incpagecmdvalue = startupArgs[ij].ToString();
                            // Only the first two characters are compared, so "/print" also counts
                            // as "/p". Without a colon it selects no printer but still turns
                            // printing on.
                            if (incpagecmdvalue.StartsWith("/p") || incpagecmdvalue.StartsWith("/P"))
                            {
                                if (incpagecmdvalue.IndexOf(":") != -1)
                                {
                                    // "/p:name" selects a printer and turns off driverless
                                    // printing. A name containing ":" keeps only the part between
                                    // the first and second colon. A plain "/p" still prints.
                                    CommonClass.printernameCMD = incpagecmdvalue.Split(new String[] { ":" }, StringSplitOptions.None)[1];
                                    CommonClass.UsePrinterNoDriver = false;
                                }
                                isprintpage = true;
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/r") || incpagecmdvalue.StartsWith("/R"))
                            {
                                // "/r" values start after three characters, so "/r:abcd" (7
                                // characters) is the shortest accepted and gives "abcd".
                                if (incpagecmdvalue.Length >= 7)
                                {
                                    // Substring(3) drops the switch and the character after it
                                    // without checking that this character is a colon, so
                                    // "/r=abcd" also gives "abcd".
                                    CommonClass.docparametersCMD = incpagecmdvalue.Substring(3);
                                }
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/n") || incpagecmdvalue.StartsWith("/N"))
                            {
                                // "/n" and "/s" need at least one character after a
                                // three-character prefix, for example "/n:5" gives 5. A value that
                                // is not a number throws.
                                if (incpagecmdvalue.Length >= 4)
                                {
                                    // For example, "/n:12" gives 12 and "/n:-3" gives -3, since
                                    // int.Parse accepts a sign. "/n:" alone is only three
                                    // characters and is ignored.
                                    CommonClass.printnumCMD = int.Parse(incpagecmdvalue.Substring(3));
                                }
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/s") || incpagecmdvalue.StartsWith("/S"))
                            {
                                if (incpagecmdvalue.Length >= 4)
                                {
                                    // /s follows the same length rule and parsing as /n, but
                                    // stores its value in copynumCMD.
                                    CommonClass.copynumCMD = int.Parse(incpagecmdvalue.Substring(3));
                                }
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/v") || incpagecmdvalue.StartsWith("/V"))
                            {
                                // /v sets only CMDpreview and not isprintpage. Without /p,
                                // start-up therefore continues to the window with the flag still
                                // set.
                                CommonClass.CMDpreview = true;
                                continue;
                            }
                        }
                        // Command-line printing runs before USB detection, licence renewal,
                        // history and language loading, and the form closes straight after it.
                        // None of those steps run in this mode, so driverless printing keeps the
                        // saved setting unless /p: named a printer.
                        if (isprintpage)
                        {
                            // CMDprint is set before PrintLabelFile runs, so it is already true
                            // for the whole call.
                            CommonClass.CMDprint = true;
                            PrintLabelFile(fileongocmd);
                            // Closing inside Load would hand Application.Run a disposed window; the
                            // program ends as soon as its message loop runs.
                            this.BeginInvoke(new MethodInvoker(Application.Exit));
                            return;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // This runs only on the normal path, because a command-line print has already returned
            // above.
            setShowProLabels(false);
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188740));
            // setItems holds the setup menu's items as they stand after setShowProLabels(false).
            foreach (ToolStripItem tsitem in menuOption.DropDownItems)
            {
                // setItems receives references to the same ToolStripItem objects that stay in the
                // menu, not copies of them.
                setItems.Add(tsitem);
            }
            try
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188764));
                // Each OpenSubKey returns null when its key is missing, so the next call throws
                // and the history falls back to the file below. Up to eight values, suffixed 0 to
                // 7, are read in order, and missing ones are skipped.
                Microsoft.Win32.RegistryKey rkl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LocalizedText.StringTable.Get(180688));
                Microsoft.Win32.RegistryKey rkl1 = rkl.OpenSubKey(LocalizedText.StringTable.Get(180708));
                Microsoft.Win32.RegistryKey rkl2 = rkl1.OpenSubKey(LocalizedText.StringTable.Get(180726));
                Microsoft.Win32.RegistryKey rkl3 = rkl2.OpenSubKey(LocalizedText.StringTable.Get(180754));
                // The four parent keys are the same ones opened again further down for the stored
                // language, so both lookups share one registry path.
                Microsoft.Win32.RegistryKey rklhis = rkl3.OpenSubKey(LocalizedText.StringTable.Get(188798));
                if (rklhis != null)
                {
                    for (int ih = 0; ih < 8; ih++)
                    {
                        // Each value name is a string-table prefix followed by one digit, so ih =
                        // 3 reads the prefix plus "3".
                        object fileNewObject = rklhis.GetValue(LocalizedText.StringTable.Get(188834) + ih.ToString("0"));
                        if (fileNewObject != null)
                        {
                            CommonClass.labelfileshistorylist.Add(fileNewObject.ToString());
                        }
                    }
                    rklhis.Close();
                }
                rkl3.Close();
                rkl2.Close();
                rkl1.Close();
                rkl.Close();
            }
            catch (Exception ehis)
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188844) + ehis.Message);
            }
            // The file is used only when the registry gave no entries. Blank lines are skipped and
            // duplicates are kept.
            if (CommonClass.labelfileshistorylist.Count == 0)
            {
                try
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188884));
                    string hisfullPath = CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(188916);
                    if (System.IO.File.Exists(hisfullPath))
                    {
                        // StreamReader detects a byte order mark and otherwise reads UTF-8, unlike
                        // the record files above, which are decoded with softwareencoding.
                        using (StreamReader hisreader = new StreamReader(hisfullPath))
                        {
                            string hisLine;
                            while ((hisLine = hisreader.ReadLine()) != null)
                            {
                                if (!string.IsNullOrEmpty(hisLine))
                                {
                                    CommonClass.labelfileshistorylist.Add(hisLine);
                                }
                            }
                        }
                    }
                }
                catch (Exception errfilelist)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188984) + errfilelist.Message);
                }
            }
            // The renewal record is read only while defaultysms is below 1, so a value already set
            // before this point skips the whole check.
            if (CommonClass.defaultysms < 1)
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(189022));
                try
                {
                    string fileContent = "";
                    // A missing or empty file leaves fileContent empty, which skips the whole
                    // check without a log entry.
                    if (System.IO.File.Exists(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(40344)))
                    {
                        using (FileStream aFile = new FileStream(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(40344), FileMode.Open))
                        {
                            int readLength = (int)aFile.Length;
                            if (readLength > 0)
                            {
                                byte[] source = new byte[readLength];
                                aFile.Read(source, 0, source.Length);
                                fileContent = CommonClass.softwareencoding.GetString(source);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(fileContent))
                    {
                        // The file content is decrypted twice; an empty result skips the check.
                        string deHM = CommonClass.my_LSGetEn.LSGetDeString(CommonClass.my_LSGetEn.LSGetDeString(fileContent));
                        if (!string.IsNullOrEmpty(deHM))
                        {
                            // This separator comes from the string table. The same entry is used
                            // to rebuild this record below and to split the cloud credentials
                            // later.
                            string[] arrtmp = deHM.Split(new string[] { LocalizedText.StringTable.Get(40332) }, StringSplitOptions.None);
                            // Field 0 is the licence value compared with the machine symbol. Field
                            // 1 is the number later copied into defaultysms, and field 2 is the
                            // start date.
                            string printedValue = arrtmp[0];
                            int defaultpagenum1 = int.Parse(arrtmp[1]);
                            int localadayspage = CommonClass.allowdaysPro;
                            string startDatetimeString = arrtmp[2];
                            // Every "0:", "1:" and "2:" anywhere in the start field is removed,
                            // then everything from the first "|" on is dropped. Only then is the
                            // rest parsed as a date.
                            startDatetimeString = startDatetimeString.Replace("0:", "").Replace("1:", "").Replace("2:", "");
                            if (startDatetimeString.IndexOf("|") != -1)
                            {
                                startDatetimeString = startDatetimeString.Substring(0, startDatetimeString.IndexOf("|"));
                            }
                            DateTime startDatetime = DateTime.Parse(startDatetimeString);
                            DateTime endDatetime = startDatetime;
                            // Fields four and five are optional. Without the fourth, the allowed
                            // days come from allowdaysPro; without the fifth, the end date equals
                            // the start date. Fewer than three fields, or an unparsable number or
                            // date, throws and is only logged, leaving defaultysms unchanged.
                            if (arrtmp.Length >= 4)
                            {
                                localadayspage = int.Parse(arrtmp[3]);
                            }
                            if (arrtmp.Length >= 5)
                            {
                                endDatetime = DateTime.Parse(arrtmp[4]);
                            }
                            // jhsymbol's result is what the licence value must equal. It is
                            // compared with a 32-character part of longer values, or passed to
                            // checkVerifyCode16 for a 16-character value.
                            string sysSymbolString = lsfacilitate.GetComputerSymbol.jhsymbol(1, CommonClass.computerSymbol);
                            bool isused = false;
                            // The licence value is matched by its length, and the order of these
                            // tests matters. A 36-character value keeps its last 32 characters. A
                            // value of 78 or more takes 32 characters from index 5, and one of 74
                            // to 77 takes 32 from index 4. A value of exactly 16 is handed to
                            // checkVerifyCode16. Any other length leaves isused false, so the
                            // record is ignored. Testing the 74 case before the 78 case would send
                            // every long value to offset 4.
                            if (printedValue.Length == 36)
                            {
                                // For example, a 36-character value drops its first 4 characters
                                // before the comparison.
                                printedValue = printedValue.Substring(printedValue.Length - 32);
                                if (string.Compare(sysSymbolString, printedValue) == 0)
                                {
                                    isused = true;
                                }
                            }
                            else if (printedValue.Length >= 78)
                            {
                                // For example, an 80-character value is compared using its
                                // characters 5 to 36, and the rest is ignored.
                                printedValue = printedValue.Substring(5, 32);
                                if (string.Compare(sysSymbolString, printedValue) == 0)
                                {
                                    isused = true;
                                }
                            }
                            else if (printedValue.Length >= 74)
                            {
                                // For example, a 75-character value is compared using its
                                // characters 4 to 35.
                                printedValue = printedValue.Substring(4, 32);
                                if (string.Compare(sysSymbolString, printedValue) == 0)
                                {
                                    isused = true;
                                }
                            }
                            else if (printedValue.Length == 16 && CommonClass.checkVerifyCode16(printedValue, sysSymbolString, false) > 0)
                            {
                                isused = true;
                            }
                            bool haverecord = false;
                            if (isused)
                            {
                                // TimeSpan.Days truncates toward zero, so an end date less than a
                                // day ahead still counts as reached here. The fifth field holds
                                // the time of the last successful start, so a clock set back
                                // before that time gives 0 remaining days.
                                if ((DateTime.Now - endDatetime).Days >= 0)
                                {
                                    // For example, 365 allowed days and a start 400 days ago give
                                    // -35. Then no page value is adopted and the record is not
                                    // rewritten, yet haverecord still becomes true.
                                    TimeSpan ts = DateTime.Now - startDatetime;
                                    if (ts.Days < 0)
                                    {
                                        CommonClass.remaindaysPro = 0;
                                    }
                                    else
                                    {
                                        // The remaining days are the allowed days minus the whole
                                        // days since the start date. For example, 365 allowed days
                                        // and a start 300 days ago give 65. A start date in the
                                        // future gives 0 instead.
                                        CommonClass.remaindaysPro = localadayspage - ts.Days;
                                        // haverecord only records that the count came from the
                                        // start date, whatever the count is. The renewal reminder
                                        // below appears only when it stays false, that is, when
                                        // the end or start date lies in the future.
                                        haverecord = true;
                                    }
                                }
                                else
                                {
                                    // This branch leaves haverecord false, so the renewal reminder
                                    // below is shown and no page value is adopted.
                                    CommonClass.remaindaysPro = 0;
                                }
                                if (CommonClass.remaindaysPro > 0)
                                {
                                    // The warning appears for 1 to 6 remaining days, and 7 or more
                                    // days show nothing.
                                    if (CommonClass.remaindaysPro < 7)
                                    {
                                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                        {
                                            MessageBox.Show("警告,在续费之前剩余天数: " + CommonClass.remaindaysPro.ToString() + " 天", "剩余天数提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                                        {
                                            MessageBox.Show("Warning,the remaining days before renewing: " + CommonClass.remaindaysPro.ToString() + " days", "The remaining days", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        else
                                        {
                                            MessageBox.Show("警告,在续费之前剩余天数: " + CommonClass.remaindaysPro.ToString() + " 天", "剩余天数提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                    // The stored page value is adopted only while days remain;
                                    // otherwise defaultysms keeps its earlier value.
                                    CommonClass.defaultysms = defaultpagenum1;
                                    // A stored page value below 1 is still adopted, but it leaves
                                    // the driver name prefix as it was.
                                    if (CommonClass.defaultysms >= 1)
                                    {
                                            // Clearing the prefix here overrides the "HMprinter-"
                                            // value set earlier for a non-zero softwaretype, so
                                            // this step must stay after that one.
                                            CommonClass.printerdrivernamepre = "";
                                    }
                                    try
                                    {
                                        // The record is rewritten with the same first three
                                        // fields, the day count actually used and the current time
                                        // as the new fifth field. The day count is the stored one,
                                        // or allowdaysPro when the file had only three fields. The
                                        // time uses the invariant format. The whole string is
                                        // encrypted twice, to mirror the double decryption on
                                        // read.
                                        string nowregstring = CommonClass.my_LSGetEn.LSGetEnString(arrtmp[0] + LocalizedText.StringTable.Get(40332) + arrtmp[1] + LocalizedText.StringTable.Get(40332) + arrtmp[2] + LocalizedText.StringTable.Get(40332) + localadayspage.ToString() + LocalizedText.StringTable.Get(40332) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                                        string nowregstrings = CommonClass.my_LSGetEn.LSGetEnString(nowregstring);
                                        // This record is written as UTF-8 bytes rather than with
                                        // softwareencoding.
                                        byte[] encodedBytes = System.Text.Encoding.UTF8.GetBytes(nowregstrings);
                                        using (FileStream fStream = new FileStream(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(40344), FileMode.Create))
                                        {
                                            fStream.Write(encodedBytes, 0, encodedBytes.Length);
                                        }
                                    }
                                    catch
                                    {
                                        // A write failure shows this Chinese message whatever the
                                        // language, and it does not undo the page value already
                                        // adopted.
                                        MessageBox.Show("无法写入文件, 请以管理员权限重新启动程序", "续费失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (!haverecord)
                                {
                                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                                    {
                                        MessageBox.Show("您已经超过续费日期,请您及时续费,谢谢！", "续费提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                                    {
                                        MessageBox.Show("You have exceeded the renewal date, please renew in time, thank you.", "Renewal reminder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    else
                                    {
                                        MessageBox.Show("您已经超过续费日期,请您及时续费,谢谢！", "续费提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any parse or index failure in the record ends here and is logged without
                    // telling the user. Values assigned before the failure stay set.
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(189810));
                }
            }
            System.Version osVersion = WindowsVer.GetSystemVersion();
            // Major or minor versions not listed here leave osName unchanged. These strings are
            // matched by substring when events are added below, so renaming them changes which
            // events are registered.
            switch (osVersion.Major)
            {
                case 5:
                    switch (osVersion.Minor)
                    {
                        case 0:
                            osName = "Microsoft Windows 2000";
                            break;
                        case 1:
                            osName = "Microsoft Windows XP";
                            break;
                        case 2:
                            osName = "Microsoft Windows Server 2003";
                            break;
                    }
                    break;
                case 6:
                    switch (osVersion.Minor)
                    {
                        case 0:
                            osName = "Windows Vista";
                            break;
                        case 1:
                            osName = "Windows 7";
                            break;
                        case 2:
                            osName = "Microsoft Windows 8";
                            break;
                        case 3:
                            osName = "Microsoft Windows 8.1";
                            break;
                    }
                    break;
                case 10:
                    // Builds from 22000 on are labelled Windows 11 alone, and the event check
                    // below does not match that label.
                    if (osVersion.Build < 22000)
                    {
                        osName = "Windows 10 or Windows 11";
                    }
                    else
                    {
                        osName = "Windows 11";
                    }
                    break;
            }
            // cultureName is read before SetLang runs below, so it holds the thread culture as it
            // was when the form loaded.
            cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            // For example, Windows 7 on a 64-bit system with the en-US culture gives "Windows 7
            // 64-bit en-US system".
            if (Is64BitOperatingSystem.Is64BitOS)
            {
                CommonClass.sysmsg = osName + " 64-bit " + cultureName + " system";
            }
            else
            {
                CommonClass.sysmsg = osName + " 32-bit " + cultureName + " system";
            }
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190118) + CommonClass.sysmsg);
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190154));
            try
            {
                Microsoft.Win32.RegistryKey llmRegLegacy1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LocalizedText.StringTable.Get(190182));
                // Opening the last key for writing needs write access under HKEY_LOCAL_MACHINE.
                // Without it, or with any key in the chain missing, the exception is only logged.
                // A missing value converts to 0 and is left unset.
                Microsoft.Win32.RegistryKey llmRegLegacy2 = llmRegLegacy1.OpenSubKey(LocalizedText.StringTable.Get(190202)).OpenSubKey(LocalizedText.StringTable.Get(190224)).OpenSubKey(LocalizedText.StringTable.Get(190242)).OpenSubKey(LocalizedText.StringTable.Get(190274)).OpenSubKey(LocalizedText.StringTable.Get(190294), true);
                if (System.Convert.ToInt32(llmRegLegacy2.GetValue(LocalizedText.StringTable.Get(190310))) != 0)
                {
                    llmRegLegacy2.SetValue(LocalizedText.StringTable.Get(190310), 0);
                }
                llmRegLegacy1.Close();
            }
            catch (Exception e2)
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190332) + e2.Message);
            }
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190366));
            // titleobj stays null when the value or any key in the chain is missing, and a null
            // value selects the default language below.
            Object titleobj = null;
            try
            {
                Microsoft.Win32.RegistryKey rkl = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LocalizedText.StringTable.Get(180688));
                Microsoft.Win32.RegistryKey rkl1 = rkl.OpenSubKey(LocalizedText.StringTable.Get(180708));
                Microsoft.Win32.RegistryKey rkl2 = rkl1.OpenSubKey(LocalizedText.StringTable.Get(180726));
                Microsoft.Win32.RegistryKey rkl3 = rkl2.OpenSubKey(LocalizedText.StringTable.Get(180754));
                // Only the last key is tested for null. A missing parent key makes the next
                // OpenSubKey call throw, and the catch leaves titleobj null.
                if (rkl3 != null)
                {
                    titleobj = rkl3.GetValue(LocalizedText.StringTable.Get(190382));
                    rkl3.Close();
                }
                rkl2.Close();
                rkl1.Close();
                rkl.Close();
            }
            catch (Exception e2)
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190402) + e2.Message);
            }
            if (titleobj == null)
            {
                // With no stored language, a culture name starting with "zh" gives zh-CN, and any
                // other culture gives en-US.
                if (cultureName.StartsWith("zh"))
                {
                    if (cultureName.StartsWith("zh"))
                    {
                        SetLang("zh-CN", this, typeof(mainForm));
                        // The renewal messages above ran before this assignment, so they used the
                        // language field's starting value. Later messages use the value set here.
                        CommonClass.LannoVelLanguage = "zh-CN";
                    }
                    else
                    {
                        SetLang("en-US", this, typeof(mainForm));
                        CommonClass.LannoVelLanguage = "en-US";
                    }
                }
                else
                {
                    SetLang("en-US", this, typeof(mainForm));
                    CommonClass.LannoVelLanguage = "en-US";
                }
            }
            else
            {
                // The stored language string is used as it is for both SetLang and
                // LannoVelLanguage.
                string currentLanguage = titleobj.ToString();
                // Any stored string is accepted, so a value such as "fr-FR" reaches SetLang
                // unchanged. Later message choices then fall to their third branch.
                SetLang(currentLanguage, this, typeof(mainForm));
                CommonClass.LannoVelLanguage = currentLanguage;
            }
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190450));
            // This first event is added on every system, whatever osName holds.
            AddChangeEvents(LocalizedText.StringTable.Get(190466));
            // "Microsoft Windows 8" also matches 8.1. Windows 11 at build 22000 or later does not
            // match, so it gets only the first event.
            if (osName.IndexOf("Microsoft Windows 8") != -1 || osName.IndexOf("Windows 10 or Windows 11") != -1)
            {
                AddChangeEvents(LocalizedText.StringTable.Get(190484));
                AddChangeEvents(LocalizedText.StringTable.Get(190514));
            }
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190530));
            // The USB printer list is built on every normal start, and its count decides the
            // driverless mode below.
            printerList = CommonClass.GetUSBPrinters();
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190560) + printerList.Count.ToString());
            // A saved driverless setting survives only when at least one USB printer is found;
            // otherwise it is worked out again below.
            if (CommonClass.UsePrinterNoDriver && printerList.Count > 0)
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(175194));
            }
            else
            {
                CommonClass.UsePrinterNoDriver = false;
                // needNoSdk counts the drivers for which Checkifneedverify returns false.
                // Driverless mode is switched on only when that count is 0 and a USB printer
                // exists. For example, two drivers that both need verification plus one USB
                // printer turn it on. With no drivers at all the count is also 0.
                int needNoSdk = 0;
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190592));
                List<CommonClass.PrinterDriverINFO> printerDrivers = CommonClass.GetPrinterDrivers(0);
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190628) + printerDrivers.Count.ToString());
                if (printerDrivers.Count > 0)
                {
                    foreach (CommonClass.PrinterDriverINFO pdriverA in printerDrivers)
                    {
                        if (CommonClass.Checkifneedverify(pdriverA.printername))
                        {
                            continue;
                        }
                        else
                        {
                            needNoSdk++;
                            continue;
                        }
                    }
                }
                // For example, a single driver that does not need verification keeps driverless
                // mode off, even when USB printers are present.
                if (needNoSdk == 0 && printerList.Count > 0)
                {
                    CommonClass.UsePrinterNoDriver = true;
                }
            }

            // pinfo keeps its default fields when softwaretype is above 0, when no credential file
            // exists, or when reading the file fails before its fields are set.
            CommonClass.CloudUserInfo pinfo = new CommonClass.CloudUserInfo();
            #region 加载云账户信息
            // The cloud login items are hidden when softwaretype is above 0; a zero or negative
            // type loads the stored credentials.
            if (CommonClass.softwaretype > 0)
            {
                // softwaretype may have been adopted from softver.txt earlier in this method, and
                // an adopted type hides these items too.
                cloudLoginMenuItem.Visible = false;
                cloudUserMenuItem.Visible = false;
            }
            else
            {
                try
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190662));
                    // The credential file name comes from the string table and is joined to
                    // ProgramDataPath, as with the other record files.
                    if (System.IO.File.Exists(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764)))
                    {
                        string fileContent1 = "";
                        using (FileStream aFile1 = new FileStream(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764), FileMode.Open))
                        {
                            int readLength1 = (int)aFile1.Length;
                            if (readLength1 > 0)
                            {
                                byte[] source1 = new byte[readLength1];
                                aFile1.Read(source1, 0, source1.Length);
                                fileContent1 = CommonClass.softwareencoding.GetString(source1);
                            }
                        }
                        if (!string.IsNullOrEmpty(fileContent1))
                        {
                            // The content is decrypted twice. Field 0 is the password, field 2 the
                            // user name, and field 1 is not used. Fewer than three fields throws
                            // after the password is already set, leaving pinfo with a password and
                            // no user name.
                            string deHM1 = CommonClass.my_LSGetEn.LSGetDeString(CommonClass.my_LSGetEn.LSGetDeString(fileContent1));
                            string[] arrtmp = deHM1.Split(new string[] { LocalizedText.StringTable.Get(40332) }, StringSplitOptions.None);
                            pinfo.userpass = arrtmp[0];
                            pinfo.username = arrtmp[2];
                        }
                    }
                }
                catch (Exception e111r15)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190694) + e111r15.Message);
                }
            }
            #endregion
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190726));
            // The thread gets pinfo even when no credentials were loaded. A new Thread is a
            // foreground thread by default, so RunBackgroundTasks keeps the process alive after
            // the form closes until it returns.
            Thread newThread = new Thread(RunBackgroundTasks);
            // Start passes pinfo as the thread's object argument, so RunBackgroundTasks must
            // accept an object parameter and cast it back.
            newThread.Start(pinfo);
            // This second pass also runs for a lone file argument. It reapplies /r, /n and /s but
            // not /p or /v; with two or more arguments those values were already set by the first
            // pass.
            if (startupArgs != null)
            {
                if (startupArgs.Length >= 1)
                {
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(188718));
                    try
                    {
                        // A lone argument is taken as the file with no switches, so the loop below
                        // does not run.
                        string fileongocmd = startupArgs[0].ToString();
                        string incpagecmdvalue = "";
                        for (int ij = 1; ij < startupArgs.Length; ij++)
                        {
                            incpagecmdvalue = startupArgs[ij].ToString();
                            if (incpagecmdvalue.StartsWith("/r") || incpagecmdvalue.StartsWith("/R"))
                            {
                                if (incpagecmdvalue.Length >= 7)
                                {
                                    CommonClass.docparametersCMD = incpagecmdvalue.Substring(3);
                                }
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/n") || incpagecmdvalue.StartsWith("/N"))
                            {
                                if (incpagecmdvalue.Length >= 4)
                                {
                                    CommonClass.printnumCMD = int.Parse(incpagecmdvalue.Substring(3));
                                }
                                continue;
                            }
                            else if (incpagecmdvalue.StartsWith("/s") || incpagecmdvalue.StartsWith("/S"))
                            {
                                if (incpagecmdvalue.Length >= 4)
                                {
                                    CommonClass.copynumCMD = int.Parse(incpagecmdvalue.Substring(3));
                                }
                                continue;
                            }
                        }
                        this.Opacity = 100.0;
                        // An empty first argument starts a new label instead of opening a file.
                        // Errors here are only logged.
                        if (fileongocmd != null && fileongocmd.Length > 0)
                        {
                            setlabel_size_edit(fileongocmd);
                        }
                        else
                        {
                            CreatNewlabel(true, "");
                        }
                    }
                    catch (Exception e3)
                    {
                        CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190764) + e3.Message);
                    }
                }
            }
            else
            {
                CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190808));
                this.Opacity = 100.0;
                // With no arguments at all, a new label is created at once, using the same call as
                // for an empty file argument.
                CreatNewlabel(true, "");
            }
            this.Opacity = 100.0;
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190822));
            // The title is set last, after the language and the licence state have been applied.
            setFormTitle();
            // This final log entry is written after every load step has run on the normal path.
            CommonClass.saveToDebugFile(LocalizedText.StringTable.Get(190862));
        }
    }
}
