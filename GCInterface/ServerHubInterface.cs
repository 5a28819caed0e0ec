/*
 * Keeps one lazily created connection to the server hub and reports its state to listeners. Its
 * background thread checks once a second and, while there is no connection, fetches the hub's
 * address from the root again and tries to connect. Root and hub statuses are nullable fields
 * where null means not learned yet. Events are raised only when a status changes, and a newly
 * added handler gets the learned statuses replayed. Incoming bytes are split into messages by the
 * message helper and raised one by one. A login response also wakes the caller blocked in
 * LoginUser.
 */
using System;
using System.Threading;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The client's one connection to the server hub. A background thread asks the root where
    /// the hub is and connects to it whenever the hub is down; statuses and hub messages are told
    /// through ServerHubInterfaceEvent, on that thread or the socket's.
    /// </summary>
    public class ServerHubInterface : IDisposable
    {
        /// <summary>
        /// This is both the pause between connection checks in Run and the timeout of the wait on
        /// the quit event that ends the loop.
        /// </summary>
        private const int RetryMSec = 1000;
        /// <summary>
        /// LoginUser blocks its caller for at most 10 seconds while it waits for the hub's answer.
        /// </summary>
        private const int LoginTimeoutMSec = 10000;

        /// <summary>
        /// Dispose clears this field, so the next Instance call builds a new interface with a new
        /// thread.
        /// </summary>
        private static ServerHubInterface s_Instance;
        private static readonly object s_Lock = new object();

        /// <summary>
        /// Guards m_Handlers together with the status snapshot taken in the add accessor.
        /// </summary>
        private readonly object m_Lock = new object();
        // Apart from m_Lock, so a slow connect never holds up a handler being added.
        private readonly object m_ConnectLock = new object();
        private readonly MessageHelper m_MessageHelper = new MessageHelper(false);
        private readonly ManualResetEvent m_QuitEvent = new ManualResetEvent(false);
        /// <summary>
        /// The socket's thread sets this when a login response arrives, and LoginUser resets it
        /// before sending so an earlier answer cannot end the wait.
        /// </summary>
        private readonly AutoResetEvent m_LoginEvent = new AutoResetEvent(false);
        private ServerHubInterfaceDelegate m_Handlers;
        private RPSSocket m_Socket;
        /// <summary>
        /// Null means the status has not been learned yet, so the first SetRootStatus or
        /// SetHubStatus call always counts as a change and raises events.
        /// </summary>
        private bool? m_bRootReachable;
        private bool? m_bHubReachable;
        /// <summary>
        /// Written on the socket's thread in Socket_DataArrived and read by LoginUser after its
        /// wait ends.
        /// </summary>
        private MsgLoginUserResp m_LoginResp;

        private ServerHubInterface()
        {
            // The thread is a background thread, so it does not keep the program running even if
            // Dispose is never called.
            new RPSThread("Server Hub Interface", Run).Start();
        }

        public static ServerHubInterface Instance()
        {
            lock (s_Lock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new ServerHubInterface();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// A handler added after a status was learned is told that status at once.
        /// </summary>
        public event ServerHubInterfaceDelegate ServerHubInterfaceEvent
        {
            add
            {
                // The snapshot only decides which replays happen. NewArgs reads the current fields
                // again, and the handler runs outside m_Lock.
                bool? lRoot, lHub;
                lock (m_Lock)
                {
                    m_Handlers += value;
                    lRoot = m_bRootReachable;
                    lHub = m_bHubReachable;
                }
                if (lRoot.HasValue)
                {
                    // The replay goes only to the new handler, in the same order SetRootStatus and
                    // SetHubStatus use: the status event first, then AliveChange.
                    value(this, NewArgs(ServerHubInterfaceEventArgs.EventType.RootServerEvent, null));
                }
                if (lHub.HasValue)
                {
                    value(this, NewArgs(ServerHubInterfaceEventArgs.EventType.ServerHubEvent, null));
                }
                if (lRoot.HasValue || lHub.HasValue)
                {
                    value(this, NewArgs(ServerHubInterfaceEventArgs.EventType.AliveChange, null));
                }
            }
            remove
            {
                lock (m_Lock)
                {
                    m_Handlers -= value;
                }
            }
        }

        public bool ServerHubReachable
        {
            // A status not learned yet (null) reads as false.
            get { return m_bHubReachable == true; }
        }

        public bool IsConnected
        {
            // The local copy keeps the null check and the Connected read on the same socket even
            // if m_Socket is replaced meanwhile.
            get { RPSSocket lSocket = m_Socket; return lSocket != null && lSocket.Connected; }
        }

        /// <summary>
        /// Connects to the hub the root named, unless already connected.
        /// </summary>
        public void ReConnect()
        {
            // Serializes Run's calls with outside callers, so a second caller waits and then
            // returns at the IsConnected check.
            lock (m_ConnectLock)
            {
                if (IsConnected)
                {
                    return;
                }
                ServerRootConfig lRoot = ServerRootConfig.Instance();
                if (lRoot.ServerRootReachable)
                {
                    RPSSocket lSocket = new RPSSocket("Server Hub Socket");
                    // Handlers are attached before Connect, so data or a close on the new
                    // connection is not missed. Both close events go to Socket_Closed.
                    lSocket.DataArrived += Socket_DataArrived;
                    lSocket.ConnectionLost += Socket_Closed;
                    lSocket.DisposedSocket += Socket_Closed;
                    m_MessageHelper.Dispose();
                    // A socket that failed to connect is never stored, so m_Socket keeps the
                    // previous one. Socket_Closed compares against m_Socket and ignores events
                    // from other sockets.
                    if (lSocket.Connect(lRoot.ServerHubAddress, lRoot.ServerHubPort))
                    {
                        m_Socket = lSocket;
                    }
                }
            }
            // Called outside the lock, also when the root was unreachable. It raises events only
            // when the connected state differs from the last one reported.
            SetHubStatus(IsConnected);
        }

        public void GetServerList()
        {
            Send(new MsgServerListReq());
        }

        /// <summary>
        /// Logs in and waits for the hub's answer; null when none came.
        /// </summary>
        public MsgLoginUserResp LoginUser(MsgLoginUserReq aRequest)
        {
            // Both are cleared before sending, so neither a stale signal nor a previous response
            // is returned.
            m_LoginEvent.Reset();
            m_LoginResp = null;
            if (Send(aRequest))
            {
                // The wait's result is not checked. On a timeout, or when Send failed, m_LoginResp
                // is still null and null is returned.
                m_LoginEvent.WaitOne(LoginTimeoutMSec);
            }
            return m_LoginResp;
        }

        public void LogoutUser(MsgLogoutUserReq aRequest)
        {
            Send(aRequest);
        }

        public void UpdateClientLoginInfo(MsgUpdateLoginUserInfo aRequest)
        {
            Send(aRequest);
        }

        public void RegisterClient(MsgRegisterClientReq aRequest)
        {
            Send(aRequest);
        }

        public void UnRegisterClient(MsgUnRegisterClientReq aRequest)
        {
            Send(aRequest);
        }

        /// <summary>
        /// With no connected socket the message is logged and dropped rather than queued, and false
        /// is returned.
        /// </summary>
        private bool Send(BinnaryMessage aMessage)
        {
            RPSSocket lSocket = m_Socket;
            if (lSocket == null || !lSocket.Connected)
            {
                Logger.InstanceData().LogError("Server hub not connected, " + aMessage.PayLoad + " not sent");
                return false;
            }
            lSocket.Send(m_MessageHelper.SendMessage(aMessage));
            return true;
        }

        /// <summary>
        /// The first check runs at once. WaitOne then returns true only once m_QuitEvent is set,
        /// which ends the loop. Otherwise it times out after RetryMSec and the loop checks again.
        /// </summary>
        private void Run()
        {
            do
            {
                if (!IsConnected)
                {
                    // The hub's address is asked again, since it may be why the hub is lost.
                    ServerRootConfig lRoot = ServerRootConfig.Instance();
                    lRoot.Fetch();
                    SetRootStatus(lRoot.ServerRootReachable);
                    // ReConnect also updates the hub status, so a pass updates both statuses.
                    ReConnect();
                }
            }
            while (!m_QuitEvent.WaitOne(RetryMSec));
        }

        private void Socket_DataArrived(RPSSocket aSender, byte[] aData, int aDataLength)
        {
            BinnaryMessage[] lMessages = null;
            // When the helper rejects the data, the connection is ended instead of skipping the
            // bytes.
            if (!m_MessageHelper.ProcessData(null, aData, aDataLength, ref lMessages))
            {
                Logger.InstanceData().LogError("Closing server hub connection due to bad data received");
                aSender.Dispose();
                return;
            }
            // Null means the data did not complete any message, so there is nothing to raise yet.
            if (lMessages == null)
            {
                return;
            }
            foreach (BinnaryMessage lMessage in lMessages)
            {
                // Every message, login responses included, is first raised as MessageEvent. A
                // login response is then stored, wakes LoginUser, and is raised again as
                // SessionChange.
                Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.MessageEvent, lMessage));
                if (lMessage.PayLoad == BinnaryMessageID.LoginUserResponse)
                {
                    m_LoginResp = (MsgLoginUserResp)lMessage;
                    m_LoginEvent.Set();
                    Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.SessionChange, lMessage));
                }
            }
        }

        private void Socket_Closed(RPSSocket aSender)
        {
            // Only the current socket's close changes the hub status, so a late close from a
            // replaced socket is ignored.
            if (aSender == m_Socket)
            {
                SetHubStatus(false);
            }
        }

        private void SetRootStatus(bool aReachable)
        {
            // Comparing the nullable field with a bool: null then false counts as a change and
            // raises two events, while false then false raises nothing.
            if (m_bRootReachable != aReachable)
            {
                m_bRootReachable = aReachable;
                Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.RootServerEvent, null));
                Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.AliveChange, null));
            }
        }

        private void SetHubStatus(bool aReachable)
        {
            if (m_bHubReachable != aReachable)
            {
                m_bHubReachable = aReachable;
                Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.ServerHubEvent, null));
                Raise(NewArgs(ServerHubInterfaceEventArgs.EventType.AliveChange, null));
            }
        }

        private ServerHubInterfaceEventArgs NewArgs(ServerHubInterfaceEventArgs.EventType aEvent, BinnaryMessage aMessage)
        {
            // Statuses not learned yet are reported as false.
            return new ServerHubInterfaceEventArgs(aEvent, m_bRootReachable == true, m_bHubReachable == true, aMessage);
        }

        private void Raise(ServerHubInterfaceEventArgs aArgs)
        {
            // The local copy means a handler removed meanwhile cannot leave a null between the
            // check and the call. Handlers run on the raising thread, which is Run's thread or the
            // socket's.
            ServerHubInterfaceDelegate lHandlers = m_Handlers;
            if (lHandlers != null)
            {
                lHandlers(this, aArgs);
            }
        }

        /// <summary>
        /// Stops the thread and closes the connection; Instance() then makes a new interface.
        /// </summary>
        public void Dispose()
        {
            // Clearing the singleton first means Instance calls made during shutdown already get a
            // new interface.
            lock (s_Lock)
            {
                if (s_Instance == this)
                {
                    s_Instance = null;
                }
            }
            // Run ends at its next wait on the quit event. The thread is not joined.
            m_QuitEvent.Set();
            if (m_Socket != null)
            {
                m_Socket.Dispose();
            }
        }
    }
}
