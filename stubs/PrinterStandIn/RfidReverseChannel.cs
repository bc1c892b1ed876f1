// Stands in for an RFID label printer's reverse channel (RFIDCalibrationForm's network queries).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace PrinterStandIn
{
    /// <summary>
    /// The program asks an RFID printer over the raw port in two jobs: first "{START port|ip END}"
    /// (where it listens), then the query ("IsExistRFID\r\n" ...). The printer connects back to
    /// that address and answers in comma fields, ending with '\n'. The settings jobs (ESC 'X'
    /// "x,y", ESC 'W' "mode", U+00FA "02" "state,profile,3,state") change what later answers say.
    /// Feed every raw-port job to Receive.
    /// </summary>
    public sealed class RfidReverseChannel
    {
        public string Version = "PRODUCT V2.37";
        public int EpcStart = 32;
        public bool CalibrationEnabled = true;
        public bool CheckEnabled = true;
        public int PositionX;
        public int PositionY;
        public int Mode;
        public int WorkState;
        public int LinkProfile;
        public string WriteFormat = "1";

        private IPEndPoint replyTo;

        private readonly object gate = new object();

        private static readonly Regex ServerInfo = new Regex(@"\{START (\d+)\|([0-9.]+) END\}");

        /// <summary>
        /// Takes one raw-port job; true when it was for the RFID channel (the address, or the
        /// query that follows it). Settings jobs change the state and count as print data. The
        /// jobs may be served on parallel threads, so a query waits briefly for its address.
        /// </summary>
        public bool Receive(byte[] data)
        {
            // Latin-1 keeps every byte as one character, so ESC codes and 0xFA stay recognisable
            // (0xC3 0xBA is 0xFA sent as UTF-8).
            string text = Encoding.GetEncoding("iso-8859-1").GetString(data).Replace("\u00C3\u00BA", "\u00FA");
            Match m = ServerInfo.Match(text);
            IPEndPoint to;
            lock (gate)
            {
                if (m.Success)
                {
                    replyTo = new IPEndPoint(IPAddress.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value));
                    Monitor.PulseAll(gate);
                    return true;
                }
                ApplySettings(text);
                // A query is a short text line (known or not); print and settings data are not.
                if (replyTo == null && text.Length <= 64 && text.IndexOf('\u001B') < 0)
                {
                    Monitor.Wait(gate, 500);
                }
                if (replyTo == null)
                {
                    return false;
                }
                to = replyTo;
                replyTo = null;
            }
            Reply(to, Answer(text.Trim()));
            return true;
        }

        /// <summary>The answer to a query, "" for one this printer does not know.</summary>
        public string Answer(string command)
        {
            switch (command)
            {
                case "IsExistRFID":
                    return "[1," + Version + ",1,EPC start addr " + EpcStart + "]\n";
                case "GET_ID":
                    return "1," + WriteFormat + "\n";
                case "GET_CALIBRATION":
                    return (CalibrationEnabled ? "1" : "0") + "," + (CheckEnabled ? "1" : "0") + "\n";
                case "RATE_OF_LOSS":
                    return "0," + PositionY + ",0,0," + PositionX + "," + PositionX + "," + PositionY + "," + Mode + "\n";
                case "GET_WORK_STATE":
                    return "0," + WorkState + "\n";
            }
            return "";
        }

        private void ApplySettings(string text)
        {
            foreach (Match m in Regex.Matches(text, "\u001BX(\\d+),(\\d+)\r\n"))
            {
                PositionX = int.Parse(m.Groups[1].Value);
                PositionY = int.Parse(m.Groups[2].Value);
            }
            foreach (Match m in Regex.Matches(text, "\u001BW(\\d+)\r\n"))
            {
                Mode = int.Parse(m.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(text, "\u00FA02(\\d+),(\\d+),3,\\d+\r\n"))
            {
                WorkState = int.Parse(m.Groups[1].Value);
                LinkProfile = int.Parse(m.Groups[2].Value);
            }
        }

        private static void Reply(IPEndPoint to, string answer)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(to);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("RFID reply to " + to + " failed: " + ex.Message);
            }
        }
    }
}
