/*
 * Wraps a TCP connection. Connect opens it with TcpClient and starts a named RPSThread running
 * Read. Read loops on Receive and raises DataArrived per chunk until the peer closes or receiving
 * fails. It then closes the socket and raises ConnectionLost, unless Dispose already ran, because
 * that closure was asked for. Dispose sets m_bDisposed under a lock so its close and
 * DisposedSocket happen once; Send logs failures instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// A TCP client socket that reads on its own thread and tells what it receives.
    /// </summary>
    public class RPSSocket : IDisposable
    {
        public delegate void DataArrivedDelegate(RPSSocket aSender, byte[] aData, int aDataLength);
        public delegate void SocketDelegate(RPSSocket aSender);

        /// <summary>
        /// Received bytes; the buffer is reused after the handlers return.
        /// </summary>
        public event DataArrivedDelegate DataArrived;
        /// <summary>
        /// The peer closed the connection or it failed.
        /// </summary>
        public event SocketDelegate ConnectionLost;
        /// <summary>
        /// Raised once, after Dispose.
        /// </summary>
        public event SocketDelegate DisposedSocket;

        private readonly string m_szName;
        private Socket m_Socket;
        private bool m_bDisposed;

        public RPSSocket(string aName)
        {
            m_szName = aName;
        }

        public bool Connected
        {
            // Copies the field first so the null test and the Connected read use the same socket.
            get { Socket lSocket = m_Socket; return !m_bDisposed && lSocket != null && lSocket.Connected; }
        }

        public EndPoint RemoteEndPoint
        {
            get { return m_Socket.RemoteEndPoint; }
        }

        /// <summary>
        /// Connects and starts reading; false when the server can't be reached.
        /// </summary>
        public bool Connect(string aHost, int aPort)
        {
            try
            {
                TcpClient lClient = new TcpClient();
                // Disables Nagle's algorithm so small frames are sent at once instead of being
                // held back.
                lClient.NoDelay = true;
                lClient.Connect(aHost, aPort);
                m_Socket = lClient.Client;
            }
            catch (Exception ex)
            {
                Logger.InstanceData().LogError(m_szName + " can not connect to " + aHost + ":" + aPort + " : " + ex.Message);
                return false;
            }
            // Dispose may run while Connect is blocked with m_Socket still null; the new socket is
            // then closed here and no reader starts.
            if (m_bDisposed)
            {
                m_Socket.Close();
                return false;
            }
            new RPSThread(m_szName + " Reader", Read).Start();
            return true;
        }

        public void Send(byte[] aData)
        {
            try
            {
                // Before a successful Connect, m_Socket is null; the resulting exception is caught
                // below and logged like any send failure.
                m_Socket.Send(aData);
            }
            catch (Exception ex)
            {
                Logger.InstanceData().LogError(m_szName + " send failed : " + ex.Message);
            }
        }

        private void Read()
        {
            // One 8192-byte buffer serves every Receive, so handlers must use or copy the bytes
            // before returning, as MessageHelper.ProcessData does by writing them into its pending
            // stream.
            byte[] lBuffer = new byte[8192];
            Socket lSocket = m_Socket;
            while (true)
            {
                int lRead;
                try
                {
                    // Returns 0 when the peer closes; an exception, such as after Dispose closed
                    // the socket, is treated the same way below.
                    lRead = lSocket.Receive(lBuffer);
                }
                catch (Exception)
                {
                    lRead = 0;
                }
                if (lRead <= 0)
                {
                    break;
                }
                // Handlers run on this reader thread, not the caller's.
                if (DataArrived != null)
                {
                    DataArrived(this, lBuffer, lRead);
                }
            }
            // Once disposed, the socket's own close is no loss.
            if (!m_bDisposed)
            {
                lSocket.Close();
                if (ConnectionLost != null)
                {
                    ConnectionLost(this);
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_bDisposed)
                {
                    return;
                }
                // Set under the lock so a second or concurrent Dispose returns above.
                m_bDisposed = true;
            }
            if (m_Socket != null)
            {
                // Closing makes the blocked Receive in Read fail, which ends the reader thread.
                m_Socket.Close();
            }
            if (DisposedSocket != null)
            {
                DisposedSocket(this);
            }
        }
    }
}
