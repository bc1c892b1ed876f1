/*
 * Drives the program's printer forms from xUnit tests against a fake printer on the loopback
 * address. TestPrinter listens on raw port 9100 and status port 59100 and records each job. After
 * a job that carries a reply address, it connects back with the answer to the next job.
 * DialogAnswerer clicks through the modal dialogs the forms open. The tests build forms, reach
 * private fields and methods by reflection, press buttons or call handlers, then read the jobs
 * back with Job(i), which pumps the message loop while it waits. The tests that call
 * LabelHelpers.NetPrinterFile save CommonClass.ProgramDataPath first and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>
    /// The printer forms against a printer on 127.0.0.1 (the address the user types): the raw
    /// port 9100 and status port 59100 that ZMNetClass uses, and the RFID reverse channel.
    /// </summary>
    public class PrinterFormsTests
    {
        /// <summary>The CUPS queue .ci/run makes for the printer at 127.0.0.1 (device socket://127.0.0.1:9100).</summary>
        private const string CupsNetworkQueue = "LabelNet";

        /// <summary>
        /// A printer in the test: keeps each raw-port job, answers the status port with "0" and,
        /// after a "{START port|ip END}" job, connects back with the answer for the next job.
        /// </summary>
        private sealed class TestPrinter : IDisposable
        {
            /// <summary>
            /// Both listeners are bound in field initialisers, so a TestPrinter exists only once it
            /// holds both loopback ports; a second instance waits in Listen, up to about 10 s,
            /// until the first one is disposed.
            /// </summary>
            private readonly TcpListener raw = Listen(9100);
            private readonly TcpListener status = Listen(59100);
            /// <summary>
            /// Maps the trimmed text of a job to the reply written on the reverse connection; an
            /// empty string gives a connection that closes with no bytes.
            /// </summary>
            private readonly Func<string, string> answer;
            /// <summary>
            /// When set, jobs that the channel's Receive accepts are consumed by it and never reach
            /// Jobs or the reply logic.
            /// </summary>
            private readonly PrinterStandIn.RfidReverseChannel rfid;
            /// <summary>
            /// Endpoint taken from the last START job; only the raw-loop thread touches it, and it
            /// is cleared once a reply has been sent.
            /// </summary>
            private IPEndPoint replyTo;
            /// <summary>
            /// Raw bytes of each recorded job in arrival order; the raw thread adds and Job reads,
            /// both under a lock on this list.
            /// </summary>
            public readonly List<byte[]> Jobs = new List<byte[]>();
            /// <summary>Set: the printer takes the jobs but never connects back.</summary>
            public bool Silent;

            /// <summary>A printer whose RFID queries the printer stand-in's reverse channel answers.</summary>
            public TestPrinter(PrinterStandIn.RfidReverseChannel rfid) : this(c => "")
            {
                this.rfid = rfid;
            }

            public TestPrinter(Func<string, string> answer)
            {
                this.answer = answer;
                // Background threads, so a loop still blocked in AcceptTcpClient never keeps the
                // test process alive; Dispose ends them by stopping the listeners.
                new Thread(RawLoop) { IsBackground = true }.Start();
                new Thread(StatusLoop) { IsBackground = true }.Start();
            }

            private static TcpListener Listen(int port)
            {
                // Retries while the port is still held, for example by a previous test's printer:
                // attempts 0-49 sleep 200 ms on a SocketException, and the 51st failure
                // propagates, so the wait is about 10 s at most.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        TcpListener l = new TcpListener(IPAddress.Loopback, port);
                        l.Start();
                        return l;
                    }
                    catch (SocketException) when (i < 50)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            private void RawLoop()
            {
                // Any exception ends the loop silently; Stop in Dispose makes the blocked
                // AcceptTcpClient throw, and that is how the thread ends.
                try
                {
                    while (true)
                    {
                        // One connection is one job: CopyTo reads until the sender closes its
                        // side, so the code under test must close the connection before the job is
                        // seen.
                        using (TcpClient c = raw.AcceptTcpClient())
                        {
                            MemoryStream ms = new MemoryStream();
                            c.GetStream().CopyTo(ms);
                            byte[] job = ms.ToArray();
                            // The UTF-8 text is used only for matching and for the answer
                            // function; Jobs keeps the raw bytes.
                            string text = Encoding.UTF8.GetString(job);
                            if (rfid != null && rfid.Receive(job)) continue;
                            Match m = Regex.Match(text, @"\{START (\d+)\|([0-9.]+) END\}");
                            if (m.Success)
                            {
                                replyTo = new IPEndPoint(IPAddress.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value));
                            }
                            else if (replyTo != null && !Silent)
                            {
                                // The reverse connection is opened only after the whole following
                                // job has arrived, and it is closed right after the answer is
                                // written, which ends the stream on the listening side.
                                using (TcpClient back = new TcpClient())
                                {
                                    back.Connect(replyTo);
                                    byte[] reply = Encoding.UTF8.GetBytes(answer(text.Trim()));
                                    back.GetStream().Write(reply, 0, reply.Length);
                                }
                                // Clearing the endpoint means later jobs get an answer only after
                                // a new START.
                                replyTo = null;
                            }
                            lock (Jobs) Jobs.Add(job);
                        }
                    }
                }
                catch (Exception) { }
            }

            private void StatusLoop()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient c = status.AcceptTcpClient())
                        {
                            // A single Read of up to 64 bytes takes the status query, whatever it
                            // holds, and the answer is always the one byte "0".
                            c.GetStream().Read(new byte[64], 0, 64);
                            c.GetStream().Write(Encoding.ASCII.GetBytes("0"), 0, 1);
                        }
                    }
                }
                catch (Exception) { }
            }

            /// <summary>The text of job i, waiting up to 5 s for it.</summary>
            public string Job(int i)
            {
                // Polls 100 times at 50 ms, about 5 s in all. DoEvents keeps this thread's message
                // loop running, so forms and the DialogAnswerer timer on the same thread can still
                // act while a job is awaited.
                for (int t = 0; t < 100; t++)
                {
                    // ISO-8859-1 maps each byte to one char, so string lengths and indexes equal
                    // byte counts; the PCX decoding and the image length check below rely on this.
                    lock (Jobs) if (Jobs.Count > i) return Encoding.GetEncoding("iso-8859-1").GetString(Jobs[i]);
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                throw new TimeoutException("the printer got no job " + i);
            }

            public void Dispose()
            {
                raw.Stop();
                status.Stop();
            }
        }

        /// <summary>Answers each dialog the code opens: presses its accept, Yes or OK button.</summary>
        private sealed class DialogAnswerer : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks on the UI thread and only while a message loop runs, such as
            /// the loop of a modal ShowDialog or the DoEvents in Job.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            private readonly HashSet<Form> known = new HashSet<Form>();
            public readonly List<string> Seen = new List<string>();

            public DialogAnswerer()
            {
                // Forms already open when the answerer is made are never touched; only dialogs
                // that appear later are answered.
                foreach (Form f in Application.OpenForms) known.Add(f);
                timer.Tick += (s, e) =>
                {
                    // OpenForms is copied first because clicking or closing a dialog changes the
                    // collection during the loop.
                    List<Form> open = new List<Form>();
                    foreach (Form f in Application.OpenForms) open.Add(f);
                    foreach (Form f in open)
                    {
                        // Only visible modal forms are answered, each one once, and one dialog per
                        // tick, so stacked dialogs are answered 200 ms apart.
                        if (known.Contains(f) || !f.Visible || !f.Modal) continue;
                        known.Add(f);
                        Seen.Add(f.GetType().Name);
                        // Preference order: the form's AcceptButton, then any button with
                        // DialogResult.Yes, then one with OK; a dialog with none of these is
                        // simply closed.
                        Button b = f.AcceptButton as Button ?? FindButton(f, DialogResult.Yes) ?? FindButton(f, DialogResult.OK);
                        if (b != null) b.PerformClick(); else f.Close();
                        return;
                    }
                };
                timer.Start();
            }

            /// <summary>
            /// Depth-first search through nested containers such as panels; the first match in
            /// control order wins.
            /// </summary>
            private static Button FindButton(Control c, DialogResult result)
            {
                foreach (Control child in c.Controls)
                {
                    if (child is Button b && b.DialogResult == result) return b;
                    Button inner = FindButton(child, result);
                    if (inner != null) return inner;
                }
                return null;
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Reflection helpers that look members up on the object's runtime type, so private members
        /// declared in a base class are not found. Call sees only non-public instance methods, and
        /// an exception thrown inside the method arrives wrapped in TargetInvocationException.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void SetField(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// Builds the printerport text for a network printer at ip by putting string table entry
        /// 117516 in front of it; the driver records below and the label test's assertion use the
        /// same form.
        /// </summary>
        private static string Net(string ip)
        {
            return LocalizedText.StringTable.GetString(117516) + ip;
        }

        /// <summary>
        /// All settings are assigned before Show, so any code run when the form loads already has
        /// them; Show is modeless, so the test keeps control and must close the form itself.
        /// </summary>
        private static NetPrinterSettingForm ShowNetPrinterForm(bool add)
        {
            NetPrinterSettingForm form = new NetPrinterSettingForm
            {
                addprinter = add,
                PrinterName = "LannoVel_Port01",
                PrinterPort = "TCP://127.0.0.1",
                PrinterDPI = "203",
                PrintSpeed = 4,
                PrintDarkness = 10,
                LabelHaveGap = true,
                PageDirection = 1
            };
            form.Show();
            return form;
        }

        [Fact]
        public void NetPrinterSendUGoesToTheStoredPort()
        {
            using (TestPrinter printer = new TestPrinter(c => ""))
            {
                NetPrinterSettingForm form = ShowNetPrinterForm(false);
                // Selecting tab 1 first makes the button visible: Button.PerformClick does nothing
                // for a control that cannot be selected.
                Field<TabControl>(form, "tabControl").SelectedIndex = 1;
                Field<Button>(form, "btnSendU").PerformClick();
                Assert.Equal("U\r\n", printer.Job(0));
                form.Close();
            }
        }

        [Fact]
        public void NetPrinterInitialPositionAsksThenSends()
        {
            using (TestPrinter printer = new TestPrinter(c => ""))
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                NetPrinterSettingForm form = ShowNetPrinterForm(false);
                Field<TabControl>(form, "tabControl").SelectedIndex = 1;
                Field<Button>(form, "btnInitialPosition").PerformClick();
                Assert.Equal("^@\r\n", printer.Job(0));
                // Exactly one modal dialog appeared and was answered.
                Assert.Single(answerer.Seen);
                form.Close();
            }
        }

        [Fact]
        public void NetPrinterAddProposesDefaultsAndOkReturnsYes()
        {
            NetPrinterSettingForm form = ShowNetPrinterForm(true);
            Field<TextBox>(form, "txtPort").Text = "127.0.0.1";
            Field<Button>(form, "btnOK").PerformClick();
            Assert.Equal(DialogResult.Yes, form.DialogResult);
            Assert.Equal("LannoVel_Port01", form.PrinterName);
            Assert.Equal("127.0.0.1", form.PrinterPort);
            Assert.Equal("203", form.PrinterDPI);
            Assert.Equal(2, form.PrintSpeed);
            Assert.Equal(12, form.PrintDarkness);
        }

        [Fact]
        public void RfidQueryIsAnsweredOverTheReverseChannel()
        {
            using (TestPrinter printer = new TestPrinter(c => c == "IsExistRFID" ? "[1,PRODUCT V2.37,1,EPC start addr 32]\n" : ""))
            {
                RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
                // The arguments are the printer address, the command and a timeout in ms. The form
                // sends a START job naming its listenPort, then the command, and returns what the
                // printer sends back on that port.
                string reply = (string)Call(form, "ExchangeCommandWithTimeout", "127.0.0.1", "IsExistRFID\r\n", 3000);
                Assert.Equal("[1,PRODUCT V2.37,1,EPC start addr 32]\n", reply);
                int port = Field<int>(form, "listenPort");
                Assert.StartsWith("{START " + port + "|127.0.0.1 END}", printer.Job(0));
                Assert.Equal("IsExistRFID\r\n", printer.Job(1));
                // the listener is stopped again: the port can be listened on
                TcpListener again = new TcpListener(IPAddress.Loopback, port);
                again.Start();
                again.Stop();
            }
        }

        [Fact]
        public void RfidQueryWithoutPrinterStopsItsListener()
        {
            // no printer: nothing listens on the raw port
            new TestPrinter(c => "").Dispose();
            // Creating and disposing a TestPrinter waits until no earlier test holds ports 9100
            // and 59100, then leaves them closed, so the connection to the printer fails and the
            // query returns an empty string.
            RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
            Assert.Equal("", (string)Call(form, "ExchangeCommandWithTimeout", "127.0.0.1", "IsExistRFID\r\n", 1000));
            // a second query listens on the same port again instead of failing with "address in use"
            Assert.Equal("", (string)Call(form, "ExchangeCommandWithTimeout", "127.0.0.1", "IsExistRFID\r\n", 1000));
        }

        [Fact]
        public void RfidQueryToAPrinterThatNeverAnswersEndsAtItsTimeout()
        {
            using (TestPrinter printer = new TestPrinter(c => "") { Silent = true })
            {
                RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
                // Run on a task so that a query which never returns fails the 10 s wait instead of
                // blocking the test. The printer records both jobs but never connects back, so
                // only the form's own 1000 ms timeout can end the query.
                System.Threading.Tasks.Task<object> query = System.Threading.Tasks.Task.Run(() => Call(form, "ExchangeCommandWithTimeout", "127.0.0.1", "IsExistRFID\r\n", 1000));
                Assert.True(query.Wait(10000), "the query still waits for the printer");
                Assert.Equal("", (string)query.Result);
            }
        }

        [Fact]
        public void RfidSetPositionSendsPositionAndMode()
        {
            using (TestPrinter printer = new TestPrinter(c => ""))
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
                // networkAddress is the printer address the form sends to; setting it directly
                // points the form at the test printer.
                SetField(form, "networkAddress", "127.0.0.1");
                form.PositionXUpDown.Value = 10;
                form.PositionYUpDown.Value = 20;
                form.ModeUpDown.Value = 1;
                Call(form, "CalibrateClick", null, EventArgs.Empty);
                // X 10, Y 20 and mode 1 go out in one job as ESC X10,20 and ESC W1, each ending in
                // CRLF; two dialogs were answered along the way.
                Assert.Equal("\u001BX10,20\r\n\u001BW1\r\n", printer.Job(0));
                Assert.Equal(2, answerer.Seen.Count);
            }
        }

        [Fact]
        public void RfidTypedTextIsSentWithOneCrPerLine()
        {
            using (TestPrinter printer = new TestPrinter(c => ""))
            {
                RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
                SetField(form, "networkAddress", "127.0.0.1");
                Field<TextBox>(form, "labelTextBox").Text = "A\r\nB";
                Call(form, "PrintTextLabel", null, EventArgs.Empty);
                // The textbox's CRLF between lines becomes a single CR, and the last line gets a
                // CR too, so "A\r\nB" is sent as "A\rB\r".
                Assert.Equal("A\rB\r", printer.Job(0));
            }
        }

        [Fact]
        public void RfidScanKeepsTheCalibrationResultToSave()
        {
            // The printer answers only the command text from string table entry 234124, once
            // trimmed, and the form must keep that answer unchanged in xmlcalibrationresult.
            string graph = LocalizedText.StringTable.GetString(234124);
            using (TestPrinter printer = new TestPrinter(c => c == graph ? "levels 1 2 3\n" : ""))
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                RFIDCalibrationForm form = new RFIDCalibrationForm { ThisPrinterInfo = new PrinterInfo() };
                SetField(form, "networkAddress", "127.0.0.1");
                Call(form, "ReadRfidAndPrint");
                Assert.Equal("levels 1 2 3\n", Field<string>(form, "xmlcalibrationresult"));
            }
        }

        [Fact]
        public void AdvancedSettingsResetButtonRestoresDefaults()
        {
            PrinterSettingAdvancedForm form = new PrinterSettingAdvancedForm { ThisPrinterInfo = new PrinterInfo() };
            // The answerer covers only Show, answering any modal dialog opened while the form
            // comes up; it is disposed before the reset is tested.
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                form.Show();
            }
            Field<TextBox>(form, "generalTextBox2").Text = "9.9";
            Field<Button>(form, "aboutButton4").PerformClick();
            // aboutButton4 puts the default 3.0 back in place of the typed 9.9.
            Assert.Equal("3.0", Field<TextBox>(form, "generalTextBox2").Text);
            form.Close();
        }

        [Fact]
        public void AdvancedSettingsChosenPrinterTakesTheUsbSerial()
        {
            PrinterInfo info = new PrinterInfo();
            PrinterSettingAdvancedForm form = new PrinterSettingAdvancedForm { ThisPrinterInfo = info };
            // The driver record names device path /dev/usb/lp1 while the USB list holds lp0 and
            // lp1, so choosing P1 must match by device path and take SN1, not the first entry's
            // SN0.
            CommonClass.PrinterDriverINFO driver = new CommonClass.PrinterDriverINFO { printername = "P1", printerport = Net("127.0.0.1"), printerstatus = "Ready", printerdpi = 300, printerdevpath = "/dev/usb/lp1" };
            SetField(form, "driverPrinters", new List<CommonClass.PrinterDriverINFO> { driver });
            SetField(form, "usbPrinters", new List<CommonClass.PrinterUSBINFO>
            {
                new CommonClass.PrinterUSBINFO { printerdevpath = "/dev/usb/lp0", printermbsn = "SN0" },
                new CommonClass.PrinterUSBINFO { printerdevpath = "/dev/usb/lp1", printermbsn = "SN1" }
            });
            ComboBox combo = Field<ComboBox>(form, "printerComboBox");
            combo.Items.Add("P1");
            // Setting SelectedIndex raises the combo box's change handler, which fills the
            // PrinterInfo given as ThisPrinterInfo, so info shows the result.
            combo.SelectedIndex = 0;
            Assert.Equal("P1", info.printername);
            Assert.Equal(300, info.printerdpi);
            Assert.Equal("SN1", info.printermbsn);
            Assert.Equal("/dev/usb/lp1", info.printerdevpath);
        }

        [Fact]
        public void AdvancedSettingsFlushSendsBothStagesToTheChosenPrinter()
        {
            // ProgramDataPath is saved before the setup call and restored in finally, so what the
            // test leaves there does not reach later tests.
            string saved = CommonClass.ProgramDataPath;
            LabelHelpers.NetPrinterFile("LannoVel_Port01");
            try
            {
                using (TestPrinter printer = new TestPrinter(c => ""))
                using (DialogAnswerer answerer = new DialogAnswerer())
                {
                    PrinterSettingAdvancedForm form = new PrinterSettingAdvancedForm { ThisPrinterInfo = new PrinterInfo() };
                    // A USB printer is chosen first, then the network printer.
                    SetField(form, "driverPrinters", new List<CommonClass.PrinterDriverINFO>
                    {
                        new CommonClass.PrinterDriverINFO { printername = "P1", printerport = "USB001", printerstatus = "Ready", printerdpi = 203, printerdevpath = "/dev/usb/lp1" },
                        new CommonClass.PrinterDriverINFO { printername = "LannoVel_Port01", printerport = Net("127.0.0.1"), printerstatus = "Ready", printerdpi = 203 }
                    });
                    SetField(form, "usbPrinters", new List<CommonClass.PrinterUSBINFO> { new CommonClass.PrinterUSBINFO { printerdevpath = "/dev/usb/lp1", printermbsn = "SN1" } });
                    ComboBox combo = Field<ComboBox>(form, "printerComboBox");
                    combo.Items.AddRange(new object[] { "P1", "LannoVel_Port01" });
                    // Choosing the USB printer first and then the network printer checks that the
                    // second choice replaces the USB details, so the commands reach 127.0.0.1.
                    combo.SelectedIndex = 0;
                    combo.SelectedIndex = 1;
                    Call(form, "PrintTestLabel", null, EventArgs.Empty);
                    // The flush arrives as two separate jobs, one per connection, and Job(1)
                    // succeeds only if the second stage reached the same printer.
                    Assert.Equal("!U1JZ;CANCELALLJ", printer.Job(0));
                    Assert.Equal("!U1J;CANCEL ALL", printer.Job(1));
                }
            }
            finally
            {
                CommonClass.ProgramDataPath = saved;
            }
        }

        [Fact]
        public void ImageIsStoredInTheNetworkPrinter()
        {
            // The directory ends with a separator because it is joined to file names by plain
            // concatenation, as in dir + "LOGO.pcx" below.
            string dir = Path.Combine(Path.GetTempPath(), "lv-img-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            MemoryStream png = new MemoryStream();
            // A blank 16x8 bitmap saved as PNG gives the form image data to convert.
            using (Bitmap bmp = new Bitmap(16, 8))
            {
                bmp.Save(png, ImageFormat.Png);
            }
            using (TestPrinter printer = new TestPrinter(c => ""))
            {
                SaveImageToPrinterForm form = new SaveImageToPrinterForm
                {
                    ImageObject = new LabelObject { imagedata = png.ToArray(), imagename = "LOGO" },
                    ThisPrinterInfo = new PrinterInfo { printerport = Net("127.0.0.1") },
                    WorkPath = dir
                };
                form.Show();
                // Accepting makes the form write LOGO.pcx into WorkPath and send one job: a header
                // from string table entries with the image name and the PCX size in decimal, then
                // the PCX bytes, then a trailer.
                form.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                byte[] pcx = File.ReadAllBytes(dir + "LOGO.pcx");
                string head = LocalizedText.StringTable.GetString(165644) + "LOGO" + LocalizedText.StringTable.GetString(162422)
                    + LocalizedText.StringTable.GetString(165654) + "LOGO" + LocalizedText.StringTable.GetString(5718) + pcx.Length + LocalizedText.StringTable.GetString(108408);
                Assert.StartsWith(head, printer.Job(0));
                // The job's length must equal header chars plus PCX bytes plus trailer chars,
                // which holds because Job decodes one char per byte; for example, a 300-byte PCX
                // with a 40-char header and a 2-char trailer gives 342.
                Assert.Equal(head.Length + pcx.Length + LocalizedText.StringTable.GetString(108408).Length, printer.Job(0).Length);
            }
        }

        // LABELFORM-BEGIN
        /// <summary>A label window whose printer the user chose in the program's list.</summary>
        private static LabelForm LabelOn(string printer)
        {
            // A label holding one filled box, then the printer picked by name from the program's
            // list; if ChoosePrinter returns false, the test fails here.
            LabelForm label = PrintTests.Label(PrintTests.FilledBox(), 1, 1);
            Assert.True(LabelHelpers.ChoosePrinter(label, printer));
            return label;
        }

        [Fact]
        public void FilePrinterFromTheListTakesSettingsAndTheLabelSheet()
        {
            string saved = CommonClass.ProgramDataPath;
            // NetPrinterFile returns the directory in which the printer's settings file is read
            // back below.
            string dir = LabelHelpers.NetPrinterFile("LannoVel_Port01");
            try
            {
                using (TestPrinter printer = new TestPrinter(c => ""))
                {
                    LabelForm label = LabelOn("LannoVel_Port01");
                    Assert.Equal(Net("127.0.0.1"), label.ThisPrinterInfo.printerport);
                    // The handler returns true for the forms it deals with. Here it handles only
                    // the network settings form: it sends U from tab 1, then sets speed 3 on tab 0
                    // and presses OK.
                    using (LabelDialogs dialogs = new LabelDialogs(f =>
                    {
                        if (!(f is NetPrinterSettingForm)) return false;
                        Field<TabControl>(f, "tabControl").SelectedIndex = 1;
                        Field<Button>(f, "btnSendU").PerformClick();
                        Field<TabControl>(f, "tabControl").SelectedIndex = 0;
                        Field<ComboBox>(f, "cmbSpeed").Text = "3";
                        Field<Button>(f, "btnOK").PerformClick();
                        return true;
                    }))
                    {
                        label.PrinterSetting();
                        Assert.Equal(new[] { "NetPrinterSettingForm" }, dialogs.Seen);
                        Assert.Equal("U\r\n", printer.Job(0));
                        string sep = LocalizedText.StringTable.Get(39882);
                        // OK saves a single line of seven values joined by the separator from
                        // string table entry 39882; the speed 3 typed in the dialog is the fourth
                        // value.
                        Assert.Equal(new[] { string.Join(sep, "LannoVel_Port01", "203", "127.0.0.1", "3", "10", "1", "True") },
                            File.ReadAllLines(dir + LocalizedText.StringTable.Get(117422)));
                        // File > Print asks the printer's status, then sends the sheet as printer commands.
                        label.PrintLabel(true, false);
                        // Job(1), because Job(0) was the U command sent from the dialog.
                        string text = printer.Job(1);
                        Assert.StartsWith(LocalizedText.StringTable.GetString(165404), text);
                        // The sheet as a 1-bit PCX image (version 5, RLE, 1 bit), its rows runs of one
                        // byte, 8 pixels a byte, bit 1 white: white where the label is empty, black in
                        // the box (10-30 mm across, 10-20 mm down, 203 dpi).
                        int pcx = text.IndexOf("\x0A\x05\x01\x01");
                        byte[] data = Encoding.GetEncoding("iso-8859-1").GetBytes(text);
                        List<byte> pixels = new List<byte>();
                        // Image data starts after the 128-byte PCX header, and the job's last byte
                        // is left out. A byte of 0xC0 or more is a run: its low 6 bits are the
                        // count and the next byte is the value, so C3 FF yields three 0xFF.
                        // data[++i] is evaluated before data[i - 1], so the count comes from the
                        // run byte.
                        for (int i = pcx + 128; i < data.Length - 1; i++)
                            pixels.AddRange(data[i] >= 0xC0 ? Enumerable.Repeat(data[++i], data[i - 1] & 0x3F) : new[] { data[i] });
                        // Bytes per scan line, little-endian at header offsets 66-67.
                        int line = data[pcx + 66] | data[pcx + 67] << 8;
                        Assert.Equal(0xFF, pixels[0]);
                        // Row 120 lies inside the box, since 10-20 mm at 203 dpi is rows 80-159.
                        // Byte 20 covers pixels 160-167, inside 10-30 mm across (pixels 80-239),
                        // so all eight are black and the byte is 0x00.
                        Assert.Equal(0x00, pixels[120 * line + 20]);
                        // Printing opened no dialog besides the settings form.
                        Assert.Single(dialogs.Seen);
                    }
                    // Clearing isModified means Close does not treat the label as holding unsaved
                    // changes.
                    LabelHelpers.Set(label, "isModified", false);
                    label.Close();
                }
            }
            finally
            {
                CommonClass.ProgramDataPath = saved;
            }
        }

        [Fact]
        public void EveryCopyOfAJobSendsTheLabelImage()
        {
            string saved = CommonClass.ProgramDataPath;
            LabelHelpers.NetPrinterFile("LannoVel_Port01");
            try
            {
                using (TestPrinter printer = new TestPrinter(c => ""))
                {
                    LabelForm label = LabelOn("LannoVel_Port01");
                    // printCount 2 and copyCount 2 make four sheets, each expected as its own job
                    // with a PCX header.
                    LabelHelpers.Set(label, "printCount", 2);
                    LabelHelpers.Set(label, "copyCount", 2);
                    LabelHelpers.Set(label, "printOrder", 1);
                    label.PrintLabel(true, false);
                    // Two copies of two labels, each sheet with its image (a PCX header): the
                    // second copy does not recall the image that the first one deleted.
                    for (int i = 0; i < 4; i++)
                        Assert.Contains("\x0A\x05\x01\x01", printer.Job(i));
                    LabelHelpers.Set(label, "isModified", false);
                    label.Close();
                }
            }
            finally
            {
                CommonClass.ProgramDataPath = saved;
            }
        }

        [Fact]
        public void CupsNetworkQueueTakesSettingsCalibrationAndImages()
        {
            // The test passes without doing anything when the CUPS queue is not installed on the
            // machine.
            if (!System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().Contains(CupsNetworkQueue)) return;
            PrinterStandIn.RfidReverseChannel rfid = new PrinterStandIn.RfidReverseChannel();
            // Jobs that the reverse channel's Receive accepts are not recorded, so indexes 0-2
            // below count only the jobs it leaves.
            using (TestPrinter printer = new TestPrinter(rfid))
            {
                LabelForm label = LabelOn(CupsNetworkQueue);
                Assert.Equal("TCP127.0.0.1", label.ThisPrinterInfo.printerport);
                Assert.Equal(203, label.ThisPrinterInfo.printerdpi);
                // Option > Printer settings: the advanced settings send a command through the queue.
                using (LabelDialogs dialogs = new LabelDialogs(f =>
                {
                    if (!(f is PrinterSettingAdvancedForm)) return false;
                    Field<TextBox>(f, "advancedTextBox1").Text = "~T";
                    Call(f, "SendRawCommand", null, EventArgs.Empty);
                    f.Close();
                    return true;
                }))
                {
                    label.PrinterSetting();
                    Assert.Empty(dialogs.Unexpected);
                }
                Assert.Equal("~T\r\n", printer.Job(0));
                // This answerer is disposed by hand once the calibration form is done, so it is no
                // longer running when the image dialog opens.
                DialogAnswerer answerer = new DialogAnswerer();
                // Option > RFID calibration finds the queue's network printer, sets the position and reads it back.
                label.RFIDCalibration();
                // The calibration form is modeless, so the test finds it among the open forms;
                // Single fails if none or several are open.
                RFIDCalibrationForm form = Application.OpenForms.OfType<RFIDCalibrationForm>().Single();
                Assert.Equal("127.0.0.1", Field<string>(form, "networkAddress"));
                form.PositionXUpDown.Value = 10;
                form.PositionYUpDown.Value = 20;
                Call(form, "CalibrateClick", null, EventArgs.Empty);
                // Mode was left at its default here, so the job ends in ESC W0.
                Assert.Equal("\u001BX10,20\r\n\u001BW0\r\n", printer.Job(1));
                form.PositionXUpDown.Value = 0;
                // X is zeroed first, so reading 10 afterwards shows that LoadPrinterAndRfidState
                // loaded the value again.
                Assert.True((bool)Call(form, "LoadPrinterAndRfidState"));
                Assert.Equal(10, form.PositionXUpDown.Value);
                answerer.Dispose();
                form.Close();
                // Right-click > save image to printer stores the image through the queue.
                MemoryStream png = new MemoryStream();
                new Bitmap(16, 8).Save(png, ImageFormat.Png);
                ((List<LabelObject>)LabelHelpers.Get(label, "selectedObjects")).Add(new LabelObject { imagedata = png.ToArray(), imagename = "LOGO" });
                label.savefilepathname = Path.GetTempPath() + "lv-image.label";
                using (new LabelDialogs(f =>
                {
                    // The handler presses the save form's accept button and claims only that form.
                    if (f is SaveImageToPrinterForm) f.AcceptButton.PerformClick();
                    return f is SaveImageToPrinterForm;
                }))
                {
                    Call(label, "OnSaveImageToPrinterClick", null, EventArgs.Empty);
                }
                // Job(2) is the stored image, starting with the same header text and name as in
                // ImageIsStoredInTheNetworkPrinter.
                Assert.StartsWith(LocalizedText.StringTable.GetString(165644) + "LOGO", printer.Job(2));
                LabelHelpers.Set(label, "isModified", false);
                label.Close();
            }
        }
        [Fact]
        public void LabelRfidCalibrationOpensForTheLabelsPrinter()
        {
            // A fresh label with no printer chosen.
            LabelForm label = new LabelForm();
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                label.RFIDCalibration();
                RFIDCalibrationForm form = null;
                foreach (Form f in Application.OpenForms)
                {
                    // If several calibration forms are open, the last one in OpenForms is taken.
                    if (f is RFIDCalibrationForm r) form = r;
                }
                Assert.NotNull(form);
                // Same checks reference identity: the calibration form works on the label's own
                // PrinterInfo object, so any change it makes shows in the label.
                Assert.Same(label.ThisPrinterInfo, form.ThisPrinterInfo);
                form.Close();
            }
        }
        // LABELFORM-END
    }
}
