// Stand-in for the hub and game servers, which this project does not hold: the TCP side they
// share. Each connection reads frames with GCInterface's MessageHelper.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ServerStandIn
{
    /// <summary>
    /// One client of a stand-in server.
    /// </summary>
    public class StandInConnection
    {
        private readonly TcpClient m_Client;
        private readonly MessageHelper m_MessageHelper = new MessageHelper(true);

        public StandInConnection(TcpClient aClient)
        {
            m_Client = aClient;
        }

        public void Send(params BinnaryMessage[] aMessages)
        {
            try
            {
                byte[] lData = m_MessageHelper.SendMessage(aMessages);
                m_Client.GetStream().Write(lData, 0, lData.Length);
            }
            catch (Exception ex)
            {
                Logger.InstanceData().LogError("Send failed : " + ex.Message);
            }
        }

        public void Close()
        {
            m_Client.Close();
        }

        /// <summary>
        /// Reads until the client leaves or sends bad data, handing on each message.
        /// </summary>
        public void Read(Action<StandInConnection, BinnaryMessage> aOnMessage)
        {
            byte[] lBuffer = new byte[8192];
            try
            {
                int lRead;
                while ((lRead = m_Client.GetStream().Read(lBuffer, 0, lBuffer.Length)) > 0)
                {
                    BinnaryMessage[] lMessages = null;
                    if (!m_MessageHelper.ProcessData(null, lBuffer, lRead, ref lMessages))
                    {
                        break;
                    }
                    foreach (BinnaryMessage lMessage in lMessages ?? new BinnaryMessage[0])
                    {
                        aOnMessage(this, lMessage);
                    }
                }
            }
            catch (Exception)
            {
                // A closed connection ends the read like the client leaving does.
            }
            m_Client.Close();
        }
    }

    /// <summary>
    /// A TCP server on localhost that hands each client's messages to its subclass.
    /// </summary>
    public abstract class StandInServer
    {
        private readonly TcpListener m_Listener;
        protected readonly object m_Lock = new object();
        protected readonly List<StandInConnection> m_Connections = new List<StandInConnection>();

        protected StandInServer(int aPort)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, aPort);
        }

        public virtual void Start()
        {
            m_Listener.Start();
            new RPSThread("Accept " + m_Listener.LocalEndpoint, Accept).Start();
        }

        public virtual void Stop()
        {
            m_Listener.Stop();
            lock (m_Lock)
            {
                foreach (StandInConnection lConnection in m_Connections.ToArray())
                {
                    lConnection.Close();
                }
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    StandInConnection lConnection = new StandInConnection(m_Listener.AcceptTcpClient());
                    lock (m_Lock)
                    {
                        m_Connections.Add(lConnection);
                    }
                    new RPSThread("Stand-in Client", () => Serve(lConnection)).Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(StandInConnection aConnection)
        {
            aConnection.Read((aFrom, aMessage) =>
            {
                lock (m_Lock)
                {
                    OnMessage(aFrom, aMessage);
                }
            });
            lock (m_Lock)
            {
                m_Connections.Remove(aConnection);
                OnClosed(aConnection);
            }
        }

        /// <summary>
        /// Called under m_Lock for each message.
        /// </summary>
        protected abstract void OnMessage(StandInConnection aFrom, BinnaryMessage aMessage);

        /// <summary>
        /// Called under m_Lock once a client is gone.
        /// </summary>
        protected abstract void OnClosed(StandInConnection aConnection);
    }
}
