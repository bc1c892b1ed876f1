/*
 * Checks ZMNetClass's raw TCP printing and its status query against a loopback TcpListener. The
 * listener binds to port 0, and the class's netport or statusport is pointed at the port the
 * system chose. For sending, a background task accepts one client and copies its stream to the
 * end. For status, StatusAnswer reads the query, replies with fixed text and returns what the
 * class parsed. The last test covers an empty address and a port with nothing listening.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    public class ZMNetClassTests
    {
        [Fact]
        public void SendBytestoPrinterByNet_delivers_the_bytes_to_the_data_port()
        {
            // Port 0 lets the system pick a free port; the real one is read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<byte[]> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // CopyTo returns only once the client closes its side, so a finished task
                        // shows that the class closed the connection after sending.
                        client.GetStream().CopyTo(ms);
                        return ms.ToArray();
                    }
                });
                ZMNetClass net = new ZMNetClass();
                net.netport = ((IPEndPoint)listener.LocalEndpoint).Port;
                byte[] data = Encoding.ASCII.GetBytes("^XA^FDtest^FS^XZ");
                Assert.True(net.SendBytestoPrinterByNet("127.0.0.1", data, 3000));
                Assert.True(received.Wait(5000));
                Assert.Equal(data, received.Result);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Runs one status query against a listener that answers with the given text and returns
        /// the class's result, after checking that the query sent was string table entry 230228.
        /// </summary>
        private static int StatusAnswer(string answer)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> query = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[256];
                        // A single Read of up to 256 bytes takes the query, which must arrive in
                        // one piece for the comparison to hold.
                        int n = stream.Read(buffer, 0, buffer.Length);
                        byte[] reply = Encoding.ASCII.GetBytes(answer);
                        stream.Write(reply, 0, reply.Length);
                        return Encoding.ASCII.GetString(buffer, 0, n);
                    }
                });
                ZMNetClass net = new ZMNetClass();
                net.statusport = ((IPEndPoint)listener.LocalEndpoint).Port;
                int status = net.GetPrinterStatusByNet("127.0.0.1", 3000);
                // Result waits for the listener task, so the query text is compared only after the
                // reply was sent.
                Assert.Equal(LocalizedText.StringTable.GetString(230228), query.Result);
                return status;
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void GetPrinterStatusByNet_sends_the_query_and_reads_a_numeric_status()
        {
            // Numeric answers parse as numbers: "0" gives 0 and "4" gives 4.
            Assert.Equal(0, StatusAnswer("0"));
            Assert.Equal(4, StatusAnswer("4"));
        }

        [Fact]
        public void GetPrinterStatusByNet_gives_the_first_byte_of_a_non_numeric_answer()
        {
            // "A" is not a number, so the result is its first byte, 65.
            Assert.Equal(65, StatusAnswer("A"));
        }

        [Fact]
        public void GetPrinterStatusByNet_reports_no_address_and_no_connection()
        {
            ZMNetClass net = new ZMNetClass();
            // An empty address gives -201.
            Assert.Equal(-201, net.GetPrinterStatusByNet("", 1000));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The port is taken and the listener stopped at once, so nothing listens there and the
            // connection attempt gives -202.
            net.statusport = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.Equal(-202, net.GetPrinterStatusByNet("127.0.0.1", 1000));
        }
    }
}
