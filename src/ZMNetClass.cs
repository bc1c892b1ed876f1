/*
 * Talks to a networked printer over TCP, either sending a query and turning the reply into an
 * integer status, or pushing a raw byte payload. Both paths start an asynchronous connect and
 * block on the shared receivedone event for up to the caller's timeout, and each callback signals
 * that event when its step ends. The status path repeats the same reset, begin and wait sequence
 * for its send and its receive, and readsomesACB gathers the reply chunks into porbuffer. Because
 * the event and buffers are instance fields, one instance handles one exchange at a time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LannoVel
{
	public class ZMNetClass
	{
		/// <summary>
		/// Each async step resets this event before it starts and then waits on it. Every callback
		/// sets it whether its step succeeded or failed.
		/// </summary>
		private ManualResetEvent receivedone = new ManualResetEvent(false);

		/// <summary>
		/// Holds the whole status reply across chained receives and is cleared before each receive.
		/// </summary>
		private List<byte> porbuffer = new List<byte>();

		/// <summary>
		/// A receive that fills all 1024 bytes is taken as a sign that more data may follow.
		/// </summary>
		private byte[] readbuf = new byte[1024];

		/// <summary>The printer's raw data port.</summary>
		public int netport = PrinterClass.NetPort;

		/// <summary>The printer's status port.</summary>
		public int statusport = PrinterClass.NetStatusPort;

		/// <summary>
		/// Queries the status port (59100) and returns the printer's code. Failures are negative:
		/// -201 for an empty IP, -202 for no connection within the timeout, -203 for any exception
		/// such as an unparsable IP, and -204 for an empty reply.
		/// </summary>
		public int GetPrinterStatusByNet(string printerip, int timeoutms)
		{
			if (string.IsNullOrEmpty(printerip))
			{
				return -201;
			}
			string reply = "";
			try
			{
				IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(printerip), statusport);
				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.SendTimeout = timeoutms;
				socket.ReceiveTimeout = timeoutms;
				receivedone.Reset();
				socket.BeginConnect(endPoint, new AsyncCallback(needACB), socket);
				// The wait's result is ignored, so a timeout and a failed connect both show up as
				// Connected being false.
				receivedone.WaitOne(timeoutms, false);
				if (!socket.Connected)
				{
					return -202;
				}
				receivedone.Reset();
				byte[] query = Encoding.ASCII.GetBytes(LocalizedText.StringTable.GetString(230228));
				socket.BeginSend(query, 0, query.Length, SocketFlags.None, new AsyncCallback(SendCallback), socket);
				// The wait's outcome is not checked, so the receive starts even if the send has
				// not finished within the timeout.
				receivedone.WaitOne(timeoutms, false);
				porbuffer.Clear();
				receivedone.Reset();
				socket.BeginReceive(readbuf, 0, readbuf.Length, SocketFlags.None, new AsyncCallback(readsomesACB), socket);
				// This single timeout covers the whole chain of receives that readsomesACB may
				// start.
				receivedone.WaitOne(timeoutms, false);
				if (porbuffer.Count > 0)
				{
					string text = Encoding.UTF8.GetString(porbuffer.ToArray());
					if (!string.IsNullOrEmpty(text))
					{
						reply = text;
					}
				}
				socket.Shutdown(SocketShutdown.Both);
				socket.Close();
				int status = -204;
				if (!string.IsNullOrEmpty(reply))
				{
					try
					{
						// int.Parse accepts surrounding whitespace, so a reply of "12\r\n" yields
						// 12.
						status = int.Parse(reply);
					}
					catch
					{
						// For a non-numeric reply the status is the first character's ASCII code,
						// so "A" gives 65. A non-ASCII character encodes as '?' and gives 63.
						status = Encoding.ASCII.GetBytes(reply)[0];
					}
				}
				return status;
			}
			catch (Exception)
			{
				return -203;
			}
		}

		/// <summary>
		/// Sends to the raw data port (9100). True only means the connection and Send succeeded.
		/// </summary>
		public bool SendBytestoPrinterByNet(string printerip, byte[] data, int timeoutms)
		{
			if (printerip == null || printerip.Length == 0)
			{
				return false;
			}
			try
			{
				IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(printerip), netport);
				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.SendTimeout = timeoutms;
				socket.ReceiveTimeout = timeoutms;
				receivedone.Reset();
				socket.BeginConnect(endPoint, new AsyncCallback(needACB), socket);
				receivedone.WaitOne(timeoutms, false);
				if (!socket.Connected)
				{
					return false;
				}
				// Send is synchronous and bounded by SendTimeout. A null payload, a timeout or a
				// socket error throws, and the method then returns false.
				socket.Send(data);
				socket.Shutdown(SocketShutdown.Both);
				socket.Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void needACB(IAsyncResult res)
		{
			try
			{
				((Socket)res.AsyncState).EndConnect(res);
			}
			catch (Exception)
			{
			}
			finally
			{
				// Setting the event in finally wakes the caller even when EndConnect throws, and
				// the caller then decides by Connected.
				receivedone.Set();
			}
		}

		private void readsomesACB(IAsyncResult res)
		{
			try
			{
				Socket socket = (Socket)res.AsyncState;
				int count = socket.EndReceive(res);
				if (count > 0)
				{
					for (int i = 0; i < count; i++)
					{
						porbuffer.Add(readbuf[i]);
					}
					// For example, replies of 1024 and then 10 bytes leave 1034 bytes in
					// porbuffer. A reply of exactly 1024 bytes starts another receive, which ends
					// only on more data, a count of 0, an error or the caller's timeout.
					if (count == readbuf.Length)
					{
						socket.BeginReceive(readbuf, 0, readbuf.Length, SocketFlags.None, new AsyncCallback(readsomesACB), socket);
					}
					else
					{
						receivedone.Set();
					}
				}
				else
				{
					receivedone.Set();
				}
			}
			catch (Exception)
			{
				receivedone.Set();
			}
		}

		private void SendCallback(IAsyncResult ar)
		{
			try
			{
				((Socket)ar.AsyncState).EndSend(ar);
			}
			catch (Exception)
			{
			}
			finally
			{
				receivedone.Set();
			}
		}
	}
}
