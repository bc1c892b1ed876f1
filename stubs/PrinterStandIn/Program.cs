// Stands in for a network label printer: raw print data on one port, the status query on another.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrinterStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1. Every connection to the raw port is one job: the RFID reverse channel
    /// takes the jobs meant for it, every other job is appended to the output file (OnRawData).
    /// Every connection to the status port gets the status answer (an ASCII integer, 0 = ready)
    /// once the query has arrived.
    /// Usage: PrinterStandIn [rawPort=9100] [statusPort=59100] [outputFile=printer-standin.bin] [status=0]
    /// </summary>
    public class Printer
    {
        public int RawPort = 9100;
        public int StatusPort = 59100;
        public string OutputFile = "printer-standin.bin";
        public string Status = "0";
        public RfidReverseChannel Rfid = new RfidReverseChannel();

        private readonly object fileLock = new object();

        public static void Main(string[] args)
        {
            Printer printer = new Printer();
            if (args.Length > 0) printer.RawPort = int.Parse(args[0]);
            if (args.Length > 1) printer.StatusPort = int.Parse(args[1]);
            if (args.Length > 2) printer.OutputFile = args[2];
            if (args.Length > 3) printer.Status = args[3];
            printer.Start();
            Console.WriteLine("printer stand-in: raw data on 127.0.0.1:" + printer.RawPort + " -> " + Path.GetFullPath(printer.OutputFile) + ", status on 127.0.0.1:" + printer.StatusPort + " answers " + printer.Status);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Listen(this.RawPort, ServeRaw);
            Listen(this.StatusPort, ServeStatus);
        }

        private static void Listen(int port, Action<TcpClient> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => { using (client) { serve(client); } }) { IsBackground = true }.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void ServeRaw(TcpClient client)
        {
            MemoryStream job = new MemoryStream();
            client.GetStream().CopyTo(job);
            OnRawData(job.ToArray());
        }

        /// <summary>What the printer does with one job: an RFID query is answered, print data is written to the output file.</summary>
        protected virtual void OnRawData(byte[] data)
        {
            if (this.Rfid.Receive(data))
            {
                return;
            }
            lock (this.fileLock)
            {
                using (FileStream file = new FileStream(this.OutputFile, FileMode.Append, FileAccess.Write))
                {
                    file.Write(data, 0, data.Length);
                }
            }
        }

        private void ServeStatus(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            client.ReceiveTimeout = 3000;
            byte[] query = new byte[1024];
            try
            {
                stream.Read(query, 0, query.Length);
            }
            catch (IOException)
            {
            }
            byte[] answer = Encoding.ASCII.GetBytes(this.Status);
            stream.Write(answer, 0, answer.Length);
        }
    }
}
