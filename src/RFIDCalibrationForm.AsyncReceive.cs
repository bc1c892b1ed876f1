/*
 * Collects reply bytes from an asynchronous socket receive into the shared receivedBytes list and
 * reposts the receive until the reply looks complete. It then sets receiveDone so a waiting thread
 * can continue. The form's components are released on dispose.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml.Serialization;

namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {
        void ReceiveCallback(IAsyncResult asyncResult)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)asyncResult.AsyncState;

                int read = client.EndReceive(asyncResult);
                
                // Data was read from the client socket.
                
		if (read > 0)
                {
                    for (int i = 0; i < read; i++) receivedBytes.Add(receiveBuffer[i]);
                    

                    // A completely filled buffer may mean more data is still pending, so another
                    // receive is posted without checking for a terminator.
                    if (read == receiveBuffer.Length) 
                        client.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), client);
                    else
                    {
                        // A short read ending in '$', '@' or newline counts as a finished reply;
                        // otherwise the receive is reposted.
                        if (receiveBuffer[read - 1] == '$' || receiveBuffer[read - 1] == '@' || receiveBuffer[read - 1] == '\n' )
                            receiveDone.Set();
                        else client.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), client);
                    }

                }
                else receiveDone.Set();
            }
            catch (Exception)
            {
                // Signalling on failure keeps the waiting thread from blocking forever.
                receiveDone.Set();
            }

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
