/*
 * Runs one player's side of a networked rock-paper-scissors game inside a Windows Forms control.
 * Start stores the connection details and connects and registers the player on a thread-pool
 * thread. Meanwhile a modal Connecting dialog holds the UI. Start then reads the server's
 * registration reply and either stops or turns on the renewal timer. Socket callbacks arrive off
 * the UI thread: each decoded or built message is raised through m_evtMessageArrived, moved onto
 * the UI thread by GameForm_m_evtMessageArrived, and sent by payload id to a ProcessMessage
 * overload that updates buttons, lists, labels and chat. Moves, chat and refresh requests go out
 * through m_MessageHelper and m_Client, and Stop tears everything down once, ending with an
 * unregister on the server hub.
 */
#region Namespace

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RockPaperScissors.GCInterface;

#endregion

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// GameUserControl class
    /// </summary>
    public class GameUserControl : UserControl
    {
        #region Private Variable

        #region User Variable
        /// <summary>
        /// Keys for the three moves, in move order. HandleKeyUp sends the index of the matching key
        /// cast to RPSData.MoveLst. The Rock button sends Keys.A, so index 0 is what that button
        /// plays, then S for Paper and D for Scissors.
        /// </summary>
        private readonly Keys[] m_PlayerKeyList = new Keys[3];
        #endregion

        #region Message Helper and Logger
        /// <summary>
        /// Turns outgoing messages into bytes and splits received bytes back into messages; Stop
        /// disposes it, so it can't be used after a stop.
        /// </summary>
        private readonly MessageHelper m_MessageHelper = new MessageHelper(false);
        private readonly Logger m_Logger = Logger.InstanceData();
        #endregion

        #region Membership Var
        /// <summary>
        /// Server address as typed, either a name or name:port; Connect splits it on the colon.
        /// </summary>
        private string m_szHostName = "";
        /// <summary>
        /// Sent as the game password in the player registration and as the password for client
        /// register and unregister on the server hub.
        /// </summary>
        private string m_szServerPassword = "";
        /// <summary>
        /// Used as the player name in the registration request and as the user name towards the
        /// server hub.
        /// </summary>
        private string m_szPlayerName = "";
        #endregion

        #region Game Block
        /// <summary>
        /// Zero until the registration reply arrives. Start then takes the server-given id, which
        /// key confirmations, kicks and the win check compare against.
        /// </summary>
        private UniqueId m_MyID;
        /// <summary>
        /// Created once in the constructor and handed to every ProcessData call as the way to write
        /// bytes to the socket.
        /// </summary>
        private MessageHelper.SendDataDelegate mSendDelegate;
        private RPSSocket m_Client;
        /// <summary>
        /// Set at the top of Start and never cleared, so a control starts only once; Stop does
        /// nothing unless it is set.
        /// </summary>
        private bool m_bStarted;
        /// <summary>
        /// Set once by Stop. It keeps Stop from running twice, makes the message handler drop
        /// messages and keeps the timer from sending renewals.
        /// </summary>
        private bool m_bStoped;
        /// <summary>
        /// Set by a round-done push and cleared by the next all-players reply in which this player
        /// is listed as having won.
        /// </summary>
        private bool m_bRoundDoneEvent;
        /// <summary>
        /// Filled by the registration reply on the UI thread; Start reads it after the Connecting
        /// dialog closes, and null means the dialog closed without a reply.
        /// </summary>
        private MsgRegisterPlayerResp mRegisterPlayerResp;
        /// <summary>
        /// Modal dialog shown while Connect runs; closing it, by the user or by the registration
        /// reply, lets Start go on past ShowDialog.
        /// </summary>
        private Connecting mConnectDialog;
        private ServerHubInterface mServerHub = ServerHubInterface.Instance();
        private PlayerUIContainer playerUIContainer;
        /// <summary>
        /// True between a break notification and break-over; it chooses which countdown the
        /// critical-data reply computes and which label shows it.
        /// </summary>
        private bool mBreakMode;
        /// <summary>
        /// Keeps RegisterClient from registering with the server hub more than once; nothing resets
        /// it.
        /// </summary>
        private bool mRegistered;
        #endregion

        #region Session Information
        /// <summary>
        /// Passed in the player registration request together with the session id.
        /// </summary>
        private string m_szUserName = "";
        private string m_szSessionID = "";
        #endregion

        #endregion // PrivateVariable

        #region Public Event

        /// <summary>
        /// Signature of the internal message event through which every decoded or built message
        /// reaches the UI.
        /// </summary>
        private delegate void MessageArrivedDelegate(BinnaryMessage aMessage);

        /// <summary>
        /// Subscribed to GameForm_m_evtMessageArrived in Start; socket callbacks raise it with
        /// BeginInvoke so the receiving thread doesn't wait for the handling.
        /// </summary>
        private event MessageArrivedDelegate m_evtMessageArrived;

        #endregion // Public Event

        #region Constructor
        /// <summary>
        /// The constructor, initialize all visible components
        /// </summary>
        public GameUserControl()
        {
            InitializeComponent();
            // The delegate is made once so the same instance goes to every ProcessData call.
            mSendDelegate = m_MessageHelper_DataToSend;
            // A, S and D fill indexes 0, 1 and 2, which HandleKeyUp sends as move values.
            m_PlayerKeyList[0] = Keys.A;
            m_PlayerKeyList[1] = Keys.S;
            m_PlayerKeyList[2] = Keys.D;
            // The break panel stays hidden until a break notification arrives.
            groupBoxNewRound.Visible = false;

        }
        #endregion //Constructor
        
        #region Life System
        /// <summary>
        /// Shuts the session down once, only after Start. It stops the timer, closes any pending
        /// connect dialog, tells the game server the player is leaving if the socket is still
        /// connected, and drops the socket and message helper. It then unregisters the client from
        /// the server hub, reopening the hub connection first if needed, and disposes the control.
        /// </summary>
        public void Stop()
        {
            if (!m_bStoped && m_bStarted)
            {
                if (timerPollServer != null)
                {
                    // Stopping the timer first keeps a tick from sending renewals while the socket
                    // is torn down.
                    timerPollServer.Enabled = false;
                }
                // Set before the teardown, so messages still queued on the UI thread are dropped
                // and a Stop reached again through a close push returns at once.
                m_bStoped = true;
                if (mConnectDialog != null)
                {
                    mConnectDialog.Close();
                }
                if (m_MessageHelper != null && m_Client != null && m_Client.Connected)
                {
                    // The leaving request is sent only while the socket is connected, and before
                    // the socket is disposed.
                    m_Client.Send(m_MessageHelper.SendMessage(new MsgUnRegisterPlayerReq()));
                }
                if (m_Client != null)
                {
                    m_Client.Dispose();
                }
                m_MessageHelper.Dispose();

                //Inform the manager that we are leaving
                MsgUnRegisterClientReq lUnRegisterClient = new MsgUnRegisterClientReq();
                lUnRegisterClient.UserName = m_szPlayerName;
                lUnRegisterClient.Password = m_szServerPassword;
                lUnRegisterClient.ClientInfo = MsgClientSystemInformation.CreateWithData();
                lUnRegisterClient.ClientInfo.ClientType = MsgClientSystemInformation.EClientType.GUIClient;
                // The hub connection may have dropped since registration, so it is reopened before
                // unregistering.
                if (!mServerHub.IsConnected)
                {
                    mServerHub.ReConnect();
                }
                mServerHub.UnRegisterClient(lUnRegisterClient);
                // Disposes the control itself, so the owner can't reuse it after a stop.
                Dispose();
            }
        }
        /// <summary>
        /// Dispose all resources
        /// </summary>
        public new void Dispose()
        {
            // Hides the inherited Dispose and forwards to it, which in turn reaches the protected
            // Dispose(bool) below.
            base.Dispose();
        }
        /// <summary>
        /// Start the gameForm
        /// </summary>
        /// <param name="a_szHostName">Host name of the server</param>
        /// <param name="a_szServerPassword">The Server Password</param>
        /// <param name="a_szPlayerName">The player to identify this player</param>
        /// <param name="a_szUserName">its user name</param>
        /// <param name="a_szSessionID"></param>
        public void Start(string a_szHostName, string a_szServerPassword, string a_szPlayerName, string a_szUserName, string a_szSessionID)
        {
            // Only the first call does anything. The caller's thread stays in the modal dialog
            // until Connect's outcome returns as a registration reply or the user closes the
            // dialog. The result is then read from mRegisterPlayerResp.
            if (!m_bStarted)
            {
                try
                {
                    m_bStarted = true;
                    m_szHostName = a_szHostName;
                    m_szServerPassword = a_szServerPassword;
                    m_szPlayerName = a_szPlayerName;
                    m_szUserName = a_szUserName;
                    m_szSessionID = a_szSessionID;

                    // Built now but sent only after a successful registration, once the remote
                    // address is filled in.
                    MsgClientSystemInformation lInfo = MsgClientSystemInformation.CreateWithData();
                    lInfo.ClientType = MsgClientSystemInformation.EClientType.GUIClient;

                    // Zero until the server assigns the real id.
                    m_MyID = new UniqueId((ulong)0);
                    // The handler is attached before the socket callbacks below are wired, so any
                    // callback from the new socket finds it.
                    m_evtMessageArrived += GameForm_m_evtMessageArrived;
                    if (m_Client != null)
                    {
                        m_Client.Dispose();
                    }
                    // A fresh socket for this start; its lost, data and disposed callbacks all end
                    // up in m_evtMessageArrived.
                    m_Client = new RPSSocket("Client Socket");
                    m_Client.ConnectionLost += m_Client_ConnectionLost;
                    m_Client.DataArrived += m_Client_DataArrived;
                    m_Client.DisposedSocket += m_Client_DisposedSocket;
                    Cursor = Cursors.WaitCursor;
                    
                    if (mConnectDialog != null)
                    {
                        mConnectDialog.Close();
                    }
                    mConnectDialog = new Connecting();
                    // Connect runs on a pool thread so the modal dialog can pump messages. The
                    // registration reply is moved back to this thread and closes the dialog, which
                    // ends ShowDialog.
                    ThreadPool.QueueUserWorkItem(Connect);
                    mConnectDialog.ShowDialog();
                    Cursor = Cursors.Default;
                    
                    // No stored reply means the dialog closed without one.
                    if (mRegisterPlayerResp == null)
                    {
                        // Cancelled from Connection Dialog
                        Stop();
                    }
                    else if (mRegisterPlayerResp.ConnectionFailed)
                    {
                        // A failed reply can come from Connect itself when the socket can't
                        // connect; its message is shown after the session is stopped.
                        Stop();
                        if (mRegisterPlayerResp.ConnectionFailed && mRegisterPlayerResp.Message != null)
                        {
                            MessageBox.Show(mRegisterPlayerResp.Message);
                        }
                    }
                    else
                    {
                        if (mRegisterPlayerResp.ConnectionFailed)
                        {
                            Stop();
                            MessageBox.Show(mRegisterPlayerResp.Message);
                        }
                        else
                        {
                            // The timer is held off while the first renewal with the client
                            // information is sent, then turned on to send a plain renewal every
                            // 5000 ms.
                            timerPollServer.Enabled = false;
                            m_MyID = mRegisterPlayerResp.UniqueId;
                            playerUIContainer.MyUID = m_MyID;
                            // The address the socket connected to goes into the client information
                            // sent with that first renewal.
                            lInfo.IPAdress = m_Client.RemoteEndPoint.ToString();

                            m_Client.Send(m_MessageHelper.SendMessage(
                                  new MsgRenewRegistrationPush()
                                , lInfo)
                                );

                            timerPollServer.Enabled = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure stops the session and is rethrown to the caller with the
                    // original message appended; the original exception is not attached as the
                    // inner one.
                    Stop();
                    throw new Exception("Can not connect to server : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Handler for the servers' alive status. An alive report retries hub registration, and a
        /// dead report does nothing.
        /// </summary>
        public void RPSServersStatusChange(object sender, bool aAlive)
        {
            if (aAlive)
            {
                RegisterClient();
            }
        }
        
        /// <summary>
        /// Registers this client with the server hub at most once, and only when both the hub and
        /// the server root are reported reachable. If the reconnect fails, mRegistered stays false
        /// so the next call tries again.
        /// </summary>
        private void RegisterClient()
        {
            if (!mRegistered && mServerHub.ServerHubReachable && ServerRootConfig.Instance().ServerRootReachable)
            {
                if (!mServerHub.IsConnected)
                {
                    mServerHub.ReConnect();
                }
                if (mServerHub.IsConnected)
                {
                    MsgRegisterClientReq lClientReg = new MsgRegisterClientReq();
                    lClientReg.UserName = m_szPlayerName;
                    lClientReg.Password = m_szServerPassword;
                    lClientReg.ClientInfo = MsgClientSystemInformation.CreateWithData();
                    lClientReg.ClientInfo.ClientType = MsgClientSystemInformation.EClientType.GUIClient;
                    mServerHub.RegisterClient(lClientReg);
                    mRegistered = true;
                    m_Logger.LogInfo("Registered Client to ServerHub");
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It registers with the server hub if it can, connects the
        /// game socket and sends the player registration. On failure it builds a failed reply and
        /// passes it to the message handler, which moves it to the UI thread to close the dialog.
        /// </summary>
        private void Connect(object state)
        {
            // even it is call each time we get a reply from ServerRoot, it wont do it again and again.
            RegisterClient();
            MsgRegisterPlayerReq lMsgRegister = new MsgRegisterPlayerReq();
            lMsgRegister.ClientInfo = MsgClientSystemInformation.CreateWithData();
            lMsgRegister.UserName = m_szUserName;
            lMsgRegister.SessionID = m_szSessionID;
            lMsgRegister.PlayerName = m_szPlayerName;
            lMsgRegister.GamePassword = m_szServerPassword;

            // Host is "name" or "name:port"; for example "server:7000" gives port 7000, and
            // "server" alone gives the default 6905. An empty or non-numeric port leaves port 0,
            // which the socket can't reach, so it ends as a failed connection below.
            string[] lHostSplit = m_szHostName.Split(':');
            string lHostName = lHostSplit[0];
            int lHostPort = 0;
            if (lHostSplit.Length > 1)
            {
                int.TryParse(lHostSplit[1], out lHostPort);
            }
            else
            {
                // Default port
                lHostPort = 6905;
            }
                
            // The registration reply to this request comes back through DataArrived.
            if (m_Client.Connect(lHostName, lHostPort))
            {
                m_Client.Send(m_MessageHelper.SendMessage(lMsgRegister));
            }
            else
            {
                MsgRegisterPlayerResp lResp = new MsgRegisterPlayerResp();
                lResp.ConnectionFailed = true;
                lResp.Message = "Can not connect to server";
                // Called directly from the pool thread. The handler sees InvokeRequired and posts
                // the reply to the UI thread.
                GameForm_m_evtMessageArrived(lResp);
            }
        }

        /// <summary>
        /// A disposed socket is reported as a close push, which leads to Stop; once m_bStoped is
        /// set the push is ignored.
        /// </summary>
        private void m_Client_DisposedSocket(RPSSocket aSender)
        {
            m_evtMessageArrived.BeginInvoke(new MsgCloseClientPush(), null, null);
        }

        /// <summary>
        /// Copies the received bytes into an exact-length buffer, lets m_MessageHelper decode zero
        /// or more complete messages, and raises each one asynchronously. A false result from
        /// ProcessData logs the sender and closes the socket, while exceptions are only logged.
        /// </summary>
        private void m_Client_DataArrived(RPSSocket aSender, byte[] aData, int aDataLength)
        {
            byte[] lData;
            BinnaryMessage[] lMessages = null;
            try
            {
                lData = new byte[aDataLength];
                // The copy is cut to aDataLength: a 4096-byte buffer holding 37 bytes yields a
                // 37-byte array.
                Array.Copy(aData, lData, aDataLength);
                // mSendDelegate is passed in, giving the helper a way to write to the socket while
                // decoding.
                if (m_MessageHelper.ProcessData(mSendDelegate, lData, aDataLength, ref lMessages))
                {
                    if (lMessages != null)
                    {
                        foreach (BinnaryMessage lCur in lMessages)
                        {
                            // Each message is raised asynchronously on its own, so handlers may
                            // start in any order; they are handled on the UI thread in the order
                            // they reach it.
                            m_evtMessageArrived.BeginInvoke(lCur, null, null);
                        }
                    }
                }
                else
                {
                    Logger.InstanceData().LogError("Closing connection due to bad data received : " + aSender.RemoteEndPoint.ToString());
                    aSender.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.InstanceData().LogException(ex);
            }
        }

        private void m_Client_ConnectionLost(RPSSocket aSender)
        {
            // A lost connection is treated as a close push, so the session stops.
            m_evtMessageArrived.BeginInvoke(new MsgCloseClientPush(), null, null);
        }
        #endregion // Life System

        #region Processing
        /// <summary>
        /// Make sure that the message is handle by this thread.
        /// </summary>
        /// <param name="aMessage">The message.</param>
        private void GameForm_m_evtMessageArrived(BinnaryMessage aMessage)
        {

            // Entry point for every message. Off the UI thread it posts itself again through the
            // control's BeginInvoke. On the UI thread it casts the message by payload id and calls
            // the matching ProcessMessage. Messages after Stop are dropped, and exceptions from
            // handlers are logged, not rethrown.
            try
            {
                // So if you want to be sure that the form is not close before proceeding...
                if (!m_bStoped)
                {
                    if (InvokeRequired)
                    {
                        // Control.BeginInvoke queues the call on the UI thread and returns at
                        // once, so the calling pool thread never waits.
                        BeginInvoke(m_evtMessageArrived, aMessage);
                    }
                    else
                    {
                        if (aMessage != null)
                        {
                            switch (aMessage.PayLoad)
                            {
                                case BinnaryMessageID.MsgGetAllPlayersDataResp:
                                    ProcessMessage((MsgGetAllPlayersDataResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgGetNumberOfPlayerResp:
                                    ProcessMessage((MsgGetNumberOfPlayerResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgGetCriticalDataResp:
                                    ProcessMessage((MsgGetCriticalDataResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgRegisterPlayerResp:
                                    ProcessMessage((MsgRegisterPlayerResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgGetPlayerStatsResp:
                                    ProcessMessage((MsgGetPlayerStatsResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgGetMyPlayerDataResp:
                                    ProcessMessage((MsgGetMyPlayerDataResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgCloseClientPush:
                                    ProcessMessage((MsgCloseClientPush)aMessage);
                                    break;
                                case BinnaryMessageID.MsgRoundDonePush:
                                    ProcessMessage((MsgRoundDonePush)aMessage);
                                    break;
                                case BinnaryMessageID.MsgSendChatMessagePush:
                                    ProcessMessage((MsgSendChatMessagePush)aMessage);
                                    break;
                                case BinnaryMessageID.MsgKickedPlayer:
                                    ProcessMessage((MsgKickedPlayer)aMessage);
                                    break;
                                case BinnaryMessageID.MsgSetPlayerKeyResp:
                                    ProcessMessage((MsgSetPlayerKeyResp)aMessage);
                                    break;
                                case BinnaryMessageID.MsgBreakInfo:
                                    ProcessMessage((MsgBreakInfo)aMessage);
                                    break;
                                case BinnaryMessageID.MsgPlayerPlayed:
                                    ProcessMessage((MsgPlayerPlayed)aMessage);
                                    break;
                                case BinnaryMessageID.MsgLastRoundStats:
                                    ProcessMessage((MsgLastRoundStats)aMessage);
                                    break;
                                case BinnaryMessageID.MsgAddNewPlayer:
                                    ProcessMessage((MsgAddNewPlayer)aMessage);
                                    break;
                                default:
                                    // A payload without a case here fails an assertion in debug
                                    // builds and is otherwise ignored.
                                    Debug.Assert(false);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // So message will be sent
                Logger.InstanceData().LogException(ex);
                // However, the exception is not..
            }
        }

        private void ProcessMessage(MsgAddNewPlayer aMessage)
        {
            // A new player goes both into the last-round panel and into the pending list;
            // AddPlayer skips ids already listed.
            this.playerUIContainer.AddPlayer(aMessage.Player);
            AddPlayer(aMessage.Player);
        }

        private void ProcessMessage(MsgSetPlayerKeyResp aMessage)
        {
            // Only confirmations for this player count. The chosen move's button is turned off and
            // the other two on, so the current pick shows and another move can still be sent.
            // Other move values leave the buttons as they are.
            if(aMessage.PlayerID == m_MyID)
            {
                switch (aMessage.MoveLst)
                {
                    case RPSData.MoveLst.Rock: 
                        buttonRock.Enabled = false;
                        buttonPaper.Enabled = true;
                        buttonScissors.Enabled = true;
                        break;
                    case RPSData.MoveLst.Paper:
                        buttonPaper.Enabled = false;
                        buttonRock.Enabled = true;
                        buttonScissors.Enabled = true;
                        break;
                    case RPSData.MoveLst.Scissors:
                        buttonScissors.Enabled = false;
                        buttonRock.Enabled = true;
                        buttonPaper.Enabled = true;
                        break;
                }
                
            }
        }
        private void ProcessMessage(MsgBreakInfo aMessage)
        {
            
            // A break notification turns off the three move buttons and swaps the round panel for
            // the break countdown. Break-over does the reverse, and any other mode changes
            // nothing.
            if (aMessage.BreakMode == MsgBreakInfo.EBreakMode.BreakNotification)
            {
                mBreakMode = true;
                buttonRock.Enabled = false;
                buttonPaper.Enabled = false;
                buttonScissors.Enabled = false;
                groupBoxRound.Visible = false;
                groupBoxNewRound.Visible = true;
            }
            else if (aMessage.BreakMode == MsgBreakInfo.EBreakMode.BreakOver)
            {
                mBreakMode = false;
                buttonRock.Enabled = true;
                buttonPaper.Enabled = true;
                buttonScissors.Enabled = true;
                groupBoxRound.Visible = true;
                groupBoxNewRound.Visible = false;
            }
        }

        private void ProcessMessage(MsgPlayerPlayed aMessage)
        {
            // Removes the first pending entry whose tag equals the player id, then marks that
            // player as played in the panel.
            for(int i=0; i<listViewPlayerLeftToPlay.Items.Count; i++)
            {
                if(((UniqueId)listViewPlayerLeftToPlay.Items[i].Tag) == aMessage.PlayerID)
                {
                    listViewPlayerLeftToPlay.Items.RemoveAt(i);
                    break;
                }    
            }
            this.playerUIContainer.PlayerPlayed(aMessage.PlayerID);
        }

        private void ProcessMessage(MsgLastRoundStats aMessage)
        {
            // Writes one summary line to chat. Move counts are indexed 0, 1 and 2 and printed
            // under R, P and S, and the totals add humans and bots. For example, 3 humans and 2
            // bots with human moves 1,1,1 and bot moves 2,0,0 print Total(   5) -> R( 3) P( 1) S(
            // 1). The widths pad short numbers but don't cut long ones.
            System.Text.StringBuilder lSB = new System.Text.StringBuilder(255);

            lSB.AppendFormat("Round({0,4}): ", aMessage.RoundNumber);
            lSB.AppendFormat("Total({0,4}) -> R({1,2}) P({2,2}) S({3,2}) - ", aMessage.NumberOfHuman + aMessage.NumberOfBot, 
                aMessage.NumberOfMoveByHuman[0]+ aMessage.NumberOfMoveByBot[0], 
                aMessage.NumberOfMoveByHuman[1]+ aMessage.NumberOfMoveByBot[1], 
                aMessage.NumberOfMoveByHuman[2]+ aMessage.NumberOfMoveByBot[2]);
            lSB.AppendFormat("Human({0,4}) -> R({1,2}) P({2,2}) S({3,2}) - ", aMessage.NumberOfHuman, 
                aMessage.NumberOfMoveByHuman[0], 
                aMessage.NumberOfMoveByHuman[1], 
                aMessage.NumberOfMoveByHuman[2]);
            lSB.AppendFormat("Bot({0,4}) -> R({1,2}) P({2,2}) S({3,2})", aMessage.NumberOfBot, 
                aMessage.NumberOfMoveByBot[0], 
                aMessage.NumberOfMoveByBot[1], 
                aMessage.NumberOfMoveByBot[2]);

            chatUI.AddMessage(lSB.ToString());
        }

        private void ProcessMessage(MsgRegisterPlayerResp aMessage)
        {
            // Stores the reply for Start and closes the Connecting dialog, which lets Start return
            // from ShowDialog. This runs on the UI thread because it is dispatched from the
            // message handler.
            mRegisterPlayerResp = aMessage;
            mConnectDialog.Close();
        }
        private void ProcessMessage(MsgGetMyPlayerDataResp aMessage)
        {
        }
        private void ProcessMessage(MsgCloseClientPush aMessage)
        {
            // A close push, whether from the server or built from a lost or disposed socket, stops
            // the session.
            Stop();
        }
        private void ProcessMessage(MsgRoundDonePush aMessage)
        {
            // Records that a round ended, for the win check in the all-players reply, and clears
            // every player's played mark.
            m_bRoundDoneEvent = true;
            this.playerUIContainer.ResetPlayerPlayed();
        }
        private void ProcessMessage(MsgSendChatMessagePush aMessage)
        {
            // Chat text is added as received, through the public ReceiveMessage.
            ReceiveMessage(aMessage.Message);
        }
        private void ProcessMessage(MsgKickedPlayer aMessage)
        {
            // Handles a player leaving. If it is this player, KickedPlayer stops the session and
            // shows the reason. The player's panel entry and matching pending entries are removed
            // whether or not the id is this player's.
            UniqueId lToDelete = aMessage.PlayerID;

            if (lToDelete != null)
            {
                // Kicked
                KickedPlayer(lToDelete, aMessage.KickedReason);
            }
            playerUIContainer.RemovePlayerUI(aMessage.PlayerID);

            for (int i = 0; i < listViewPlayerLeftToPlay.Items.Count; i++)
            {
                if (aMessage.PlayerID == (UniqueId)listViewPlayerLeftToPlay.Items[i].Tag)
                {
                    listViewPlayerLeftToPlay.Items.RemoveAt(i);
                }
            }
        }
        private void ProcessMessage(MsgGetNumberOfPlayerResp aMessage)
        {
            MsgGetNumberOfPlayerResp lResp = aMessage;

            if (lResp != null)
            {
                // Grows the panel to the reported count by adding empty slots; a smaller count
                // removes nothing. With a panel of 2 and a count of 5, the loop runs for i = 2, 3,
                // 4 and adds 3 slots.
                int lNbrPlayer = lResp.NumberOfPlayer;
                if (playerUIContainer.Count != lNbrPlayer)
                {
                    for (int i = playerUIContainer.Count; i < lNbrPlayer; i++)
                    {
                        playerUIContainer.AddPlayer();
                    }
                }
                playerUIContainer.UpdateUI();
            }
        }
        private void ProcessMessage(MsgGetPlayerStatsResp aMessage)
        {
        }
        private void AddPlayer(PlayerData aPlayer)
        {
            // Adds a pending entry named after the player and tagged with its id, unless an entry
            // with an equal id is already listed.
            bool lExist = false;
            for (int i = 0; i < listViewPlayerLeftToPlay.Items.Count; i++)
            {
                if (aPlayer.UID == (UniqueId)listViewPlayerLeftToPlay.Items[i].Tag)
                {
                    lExist = true;
                }
            }
            if (!lExist)
            {
                ListViewItem lNewItem = new ListViewItem(aPlayer.Name);
                lNewItem.Tag = aPlayer.UID;
                listViewPlayerLeftToPlay.Items.Add(lNewItem);
            }
        }
        private void ProcessMessage(MsgGetAllPlayersDataResp aMessage)
        {
            // Rebuilds the round view from the full player list. When the counts differ, the panel
            // is first resized through the number-of-players handler. The pending list is then
            // cleared and refilled, and the panel gets the new data.
            MsgGetAllPlayersDataResp lResp = aMessage;
            if (lResp != null)
            {
                if (lResp.PlayersData.Length != playerUIContainer.Count)
                {
                    MsgGetNumberOfPlayerResp lTmp = new MsgGetNumberOfPlayerResp();
                    lTmp.NumberOfPlayer = lResp.PlayersData.Length;
                    ProcessMessage(lTmp);
                }
                this.listViewPlayerLeftToPlay.Items.Clear();
                playerUIContainer.UpdatePlayersUI(lResp.PlayersData);

                for (int j = 0; j < lResp.PlayersData.Length; j++)
                {
                    AddPlayer(lResp.PlayersData[j]);
                    PlayerData lPlayerData = lResp.PlayersData[j];
                    if (lPlayerData != null)
                    {
                        // Compares the raw UID values; when this player won and a round-done push
                        // is pending, the flag is cleared so the match happens once per round.
                        if (m_MyID.UID == lPlayerData.UID.UID && lPlayerData.Won && m_bRoundDoneEvent)
                        {
                            try
                            {
                                m_bRoundDoneEvent = false;
                            }
                            catch (Exception e)
                            {
                                HandleError(e);
                            }
                        }
                    }
                }
                playerUIContainer.UpdateUI();
            }
        }
        private void ProcessMessage(MsgGetCriticalDataResp aMessage)
        {
            // Shows server time, player count and rounds played, then the seconds left in the
            // current round or break, whichever mBreakMode selects. The time left is rounded to
            // whole seconds and held at zero or above. With a round maximum of 30 s and 12.6 s
            // elapsed, 17.4 is left and shown as 17.
            MsgGetCriticalDataResp lResp = aMessage;
            DateTime lServerTime = lResp.ServerTime;

            // The parts are not zero-padded, so 09:05:03 shows as 9:5:3.
            statusBarTheBar.Panels[0].Text = "Time : "
                + lServerTime.Hour + ":" + lServerTime.Minute + ":" + lServerTime.Second;
            // The count comes from the local panel, not from this reply.
            statusBarTheBar.Panels[1].Text = "Nbr Player : " + playerUIContainer.Count;
            statusBarTheBar.Panels[2].Text = "Round Played : " + lResp.RoundPlayed;

            TimeSpan lDuration;

            if (mBreakMode)
            {
                lDuration = lResp.BreakMaxTime - lResp.BreakTime;
            }
            else
            {
                lDuration = lResp.RoundMaxTime - lResp.RoundTime;
            }

            // A negative span means the deadline has passed; it is shown as 0.
            if (lDuration.TotalSeconds < 0)
            {
                lDuration = TimeSpan.FromSeconds(0);
            }
            // Math.Round rounds halves to the even number by default, so 2.5 s shows as 2 and 3.5
            // s as 4.
            int lTotalSecond = (int)Math.Round(lDuration.TotalSeconds);

            if (lTotalSecond < 0)
            {
                lTotalSecond = 0;
            }
            if (mBreakMode)
            {
                labelBreakTime.Text = lTotalSecond.ToString();
            }
            else
            {
                labelTimeLeft.Text = lTotalSecond.ToString();
                
            }
        }
        #endregion // Processing

        #region bytes to send
        private void m_MessageHelper_DataToSend(byte[] byteArrayToSend)
        {
            // Send callback for m_MessageHelper; bytes are dropped while there is no socket.
            if (m_Client != null)
            {
                m_Client.Send(byteArrayToSend);
            }
        }
        #endregion // bytes to send

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the poll timer, so disposing it releases the timer too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void GameForm_Load(object sender, EventArgs e)
        {
        }

        private void BindPlayerData()
        {
            // Asks the game server for player stats; it needs the socket that Start creates.
            m_Client.Send(m_MessageHelper.SendMessage(new MsgGetPlayerStatsReq()));  
        }

        private void HandleKeyUp(Keys a_Key)
        {
            // Finds the key's index in m_PlayerKeyList and sends that index as the move, while
            // keys not in the list send nothing. For example, S is at index 1, so move value 1 is
            // sent.
            for (int i = 0; i < m_PlayerKeyList.Length; i++)
            {
                if (a_Key == m_PlayerKeyList[i])
                {
                    m_Client.Send(m_MessageHelper.SendMessage(new MsgSetPlayerKeyReq((RPSData.MoveLst)i)));  
                    break;
                }
            }
        }

        private void GameForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Keyboard play takes the same path as the buttons.
            HandleKeyUp(e.KeyCode);
        }
        private void UpdatePlayerOption()
        {
        }

        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void buttonClientOptionApply_Click(object sender, EventArgs e)
        {
        }

        private void HandleError(Exception ex)
        {
            // Errors are only logged.
            m_Logger.LogException(ex);
        }

        private void timerPollServer_Tick(object sender, EventArgs e)
        {
            // Every tick, unless stopped, renews the player's registration with the game server,
            // then retries hub registration, which does nothing once it has succeeded.
            if (!m_bStoped)
            {
                m_Client.Send(m_MessageHelper.SendMessage(new MsgRenewRegistrationPush()));
            }
            RegisterClient();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            BindPlayerData();
        }

        private void chatUI_SendMessage(object sender, ChatUI.MessageEventArgs e)
        {
            // Sends the typed text to the game server as a chat push.
            m_Client.Send(m_MessageHelper.SendMessage(new MsgSendMessagePush(e.Message)));
        }

        public void ReceiveMessage(string a_szMessage)
        {
            chatUI.AddMessage(a_szMessage);
        }

        public void KickedPlayer(UniqueId a_UID, string aKickedReason)
        {
            // Only a kick aimed at this player ends the session. The reason is shown after Stop,
            // by which time the control has been disposed.
            if (a_UID == m_MyID)
            {
                Stop();
                //Display a windows explaining the person was kicked.
                MessageBox.Show(aKickedReason, "Warning");
            }
        }

        private void buttonRock_Click(object sender, EventArgs e)
        {
            // The buttons reuse the key mapping: Rock sends the key at index 0, Paper index 1 and
            // Scissors index 2.
            HandleKeyUp(Keys.A);
        }

        private void buttonPaper_Click(object sender, EventArgs e)
        {
            HandleKeyUp(Keys.S);
        }

        private void buttonScissors_Click(object sender, EventArgs e)
        {
            HandleKeyUp(Keys.D);
        }

        #region Component Designer generated code

        private IContainer components;
        /// <summary>
        /// Ticks every 5000 ms once Start turns it on; it is a Forms timer, so its ticks run on the
        /// UI thread.
        /// </summary>
        private System.Windows.Forms.Timer timerPollServer;
        private StatusBar statusBarTheBar;
        private StatusBarPanel statusBarPanelTime;
        private StatusBarPanel statusBarPanelNbrPlayer;
        private StatusBarPanel statusBarPanelRound;
        private GroupBox groupBoxRound;
        private Button buttonScissors;
        private Button buttonPaper;
        private Button buttonRock;
        private Label labelTimeLeft;
        private SplitContainer splitContainerGame;
        private ChatUI chatUI;
        private GroupBox groupBox1;
        private ListView listViewPlayerLeftToPlay;
        private ColumnHeader columnHeaderPlayerLeft;
        private GroupBox groupBoxNewRound;
        private Label labelBreakTime;
        private Panel panel1;
        private Panel panelMainGame;

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.statusBarTheBar = new StatusBar();
            this.statusBarPanelTime = new StatusBarPanel();
            this.statusBarPanelNbrPlayer = new StatusBarPanel();
            this.statusBarPanelRound = new StatusBarPanel();
            this.splitContainerGame = new SplitContainer();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.playerUIContainer = new PlayerUIContainer();
            this.groupBoxRound = new GroupBox();
            this.listViewPlayerLeftToPlay = new ListView();
            this.columnHeaderPlayerLeft = new ColumnHeader();
            this.labelTimeLeft = new Label();
            this.buttonScissors = new Button();
            this.buttonPaper = new Button();
            this.buttonRock = new Button();
            this.groupBoxNewRound = new GroupBox();
            this.labelBreakTime = new Label();
            this.chatUI = new ChatUI();
            this.timerPollServer = new System.Windows.Forms.Timer(this.components);
            this.panelMainGame = new Panel();
            ((ISupportInitialize)(this.statusBarPanelTime)).BeginInit();
            ((ISupportInitialize)(this.statusBarPanelNbrPlayer)).BeginInit();
            ((ISupportInitialize)(this.statusBarPanelRound)).BeginInit();
            this.splitContainerGame.Panel1.SuspendLayout();
            this.splitContainerGame.Panel2.SuspendLayout();
            this.splitContainerGame.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxRound.SuspendLayout();
            this.groupBoxNewRound.SuspendLayout();
            this.panelMainGame.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBarTheBar
            // 
            this.statusBarTheBar.Location = new Point(0, 442);
            this.statusBarTheBar.Name = "statusBarTheBar";
            this.statusBarTheBar.Panels.AddRange(new StatusBarPanel[] {
                this.statusBarPanelTime,
                this.statusBarPanelNbrPlayer,
                this.statusBarPanelRound});
            this.statusBarTheBar.ShowPanels = true;
            this.statusBarTheBar.Size = new Size(575, 22);
            this.statusBarTheBar.TabIndex = 1;
            // 
            // statusBarPanelTime
            // 
            this.statusBarPanelTime.AutoSize = StatusBarPanelAutoSize.Contents;
            this.statusBarPanelTime.Name = "statusBarPanelTime";
            this.statusBarPanelTime.Text = "Time :";
            this.statusBarPanelTime.Width = 46;
            // 
            // statusBarPanelNbrPlayer
            // 
            this.statusBarPanelNbrPlayer.AutoSize = StatusBarPanelAutoSize.Contents;
            this.statusBarPanelNbrPlayer.Name = "statusBarPanelNbrPlayer";
            this.statusBarPanelNbrPlayer.Text = "Number Player :";
            this.statusBarPanelNbrPlayer.Width = 96;
            // 
            // statusBarPanelRound
            // 
            this.statusBarPanelRound.AutoSize = StatusBarPanelAutoSize.Contents;
            this.statusBarPanelRound.Name = "statusBarPanelRound";
            this.statusBarPanelRound.Text = "RoundPlayed";
            this.statusBarPanelRound.Width = 82;
            // 
            // splitContainerGame
            // 
            this.splitContainerGame.Dock = DockStyle.Fill;
            this.splitContainerGame.Location = new Point(0, 0);
            this.splitContainerGame.Name = "splitContainerGame";
            this.splitContainerGame.Orientation = Orientation.Horizontal;
            this.splitContainerGame.Panel1.Controls.Add(this.panel1);
            this.splitContainerGame.Panel1.Controls.Add(this.groupBox1);
            this.splitContainerGame.Panel1.Controls.Add(this.groupBoxRound);
            this.splitContainerGame.Panel1.Controls.Add(this.groupBoxNewRound);
            this.splitContainerGame.Panel1MinSize = 200;
            this.splitContainerGame.Panel2.Controls.Add(this.chatUI);
            this.splitContainerGame.Panel2MinSize = 100;
            this.splitContainerGame.Size = new Size(575, 442);
            this.splitContainerGame.SplitterDistance = 290;
            this.splitContainerGame.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel1.BackColor = Color.DarkRed;
            this.panel1.Location = new Point(172, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(10, 367);
            this.panel1.TabIndex = 14;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.playerUIContainer);
            this.groupBox1.Location = new Point(188, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(384, 284);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Last Round";
            // 
            // playerUIContainer
            // 
            this.playerUIContainer.BackColor = Color.Transparent;
            this.playerUIContainer.Dock = DockStyle.Fill;
            this.playerUIContainer.ForeColor = SystemColors.ControlText;
            this.playerUIContainer.Location = new Point(3, 16);
            this.playerUIContainer.Name = "playerUIContainer";
            this.playerUIContainer.Size = new Size(378, 265);
            this.playerUIContainer.TabIndex = 3;
            // 
            // groupBoxRound
            // 
            this.groupBoxRound.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxRound.BackColor = Color.Transparent;
            this.groupBoxRound.Controls.Add(this.listViewPlayerLeftToPlay);
            this.groupBoxRound.Controls.Add(this.labelTimeLeft);
            this.groupBoxRound.Controls.Add(this.buttonScissors);
            this.groupBoxRound.Controls.Add(this.buttonPaper);
            this.groupBoxRound.Controls.Add(this.buttonRock);
            this.groupBoxRound.Location = new Point(3, 3);
            this.groupBoxRound.Name = "groupBoxRound";
            this.groupBoxRound.Size = new Size(163, 285);
            this.groupBoxRound.TabIndex = 4;
            this.groupBoxRound.TabStop = false;
            this.groupBoxRound.Text = "Current Round";
            // 
            // listViewPlayerLeftToPlay
            // 
            this.listViewPlayerLeftToPlay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewPlayerLeftToPlay.BackgroundImage = global::RockPaperScissors.ClientGUI.Properties.Resources.listViewBackground;
            this.listViewPlayerLeftToPlay.BackgroundImageTiled = true;
            this.listViewPlayerLeftToPlay.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderPlayerLeft});
            this.listViewPlayerLeftToPlay.Location = new Point(-4, 142);
            this.listViewPlayerLeftToPlay.Name = "listViewPlayerLeftToPlay";
            this.listViewPlayerLeftToPlay.Size = new Size(167, 146);
            this.listViewPlayerLeftToPlay.TabIndex = 8;
            this.listViewPlayerLeftToPlay.UseCompatibleStateImageBehavior = false;
            this.listViewPlayerLeftToPlay.View = View.Details;
            // 
            // columnHeaderPlayerLeft
            // 
            this.columnHeaderPlayerLeft.Text = "Pending Players";
            this.columnHeaderPlayerLeft.Width = 150;
            // 
            // labelTimeLeft
            // 
            this.labelTimeLeft.AutoEllipsis = true;
            this.labelTimeLeft.BackColor = Color.Transparent;
            this.labelTimeLeft.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTimeLeft.Location = new Point(87, 19);
            this.labelTimeLeft.Name = "labelTimeLeft";
            this.labelTimeLeft.Size = new Size(82, 120);
            this.labelTimeLeft.TabIndex = 7;
            this.labelTimeLeft.Text = "0";
            this.labelTimeLeft.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonScissors
            // 
            this.buttonScissors.BackColor = Color.Red;
            this.buttonScissors.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonScissors.ForeColor = Color.Snow;
            this.buttonScissors.Location = new Point(6, 103);
            this.buttonScissors.Name = "buttonScissors";
            this.buttonScissors.Size = new Size(75, 36);
            this.buttonScissors.TabIndex = 2;
            this.buttonScissors.Text = "&Scissors";
            this.buttonScissors.UseVisualStyleBackColor = false;
            this.buttonScissors.Click += new EventHandler(this.buttonScissors_Click);
            // 
            // buttonPaper
            // 
            this.buttonPaper.BackColor = Color.Red;
            this.buttonPaper.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonPaper.ForeColor = Color.Snow;
            this.buttonPaper.Location = new Point(6, 61);
            this.buttonPaper.Name = "buttonPaper";
            this.buttonPaper.Size = new Size(75, 36);
            this.buttonPaper.TabIndex = 1;
            this.buttonPaper.Text = "&Paper";
            this.buttonPaper.UseVisualStyleBackColor = false;
            this.buttonPaper.Click += new EventHandler(this.buttonPaper_Click);
            // 
            // buttonRock
            // 
            this.buttonRock.BackColor = Color.Red;
            this.buttonRock.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonRock.ForeColor = Color.Snow;
            this.buttonRock.Location = new Point(6, 19);
            this.buttonRock.Name = "buttonRock";
            this.buttonRock.Size = new Size(75, 36);
            this.buttonRock.TabIndex = 0;
            this.buttonRock.Text = "&Rock";
            this.buttonRock.UseVisualStyleBackColor = false;
            this.buttonRock.Click += new EventHandler(this.buttonRock_Click);
            // 
            // groupBoxNewRound
            // 
            this.groupBoxNewRound.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxNewRound.Controls.Add(this.labelBreakTime);
            this.groupBoxNewRound.Location = new Point(3, 3);
            this.groupBoxNewRound.Name = "groupBoxNewRound";
            this.groupBoxNewRound.Size = new Size(169, 285);
            this.groupBoxNewRound.TabIndex = 13;
            this.groupBoxNewRound.TabStop = false;
            this.groupBoxNewRound.Text = "New Round";
            // 
            // labelBreakTime
            // 
            this.labelBreakTime.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelBreakTime.Font = new Font("Microsoft Sans Serif", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelBreakTime.Location = new Point(6, 13);
            this.labelBreakTime.Name = "labelBreakTime";
            this.labelBreakTime.Size = new Size(157, 269);
            this.labelBreakTime.TabIndex = 0;
            this.labelBreakTime.Text = "0";
            this.labelBreakTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chatUI
            // 
            this.chatUI.BackColor = Color.Transparent;
            this.chatUI.Dock = DockStyle.Fill;
            this.chatUI.Location = new Point(0, 0);
            this.chatUI.MinimumSize = new Size(180, 90);
            this.chatUI.Name = "chatUI";
            this.chatUI.RightToLeft = RightToLeft.No;
            this.chatUI.Size = new Size(575, 148);
            this.chatUI.TabIndex = 4;
            this.chatUI.SendMessage += new ChatUI.MessageEventHandler(this.chatUI_SendMessage);
            // 
            // timerPollServer
            // 
            this.timerPollServer.Interval = 5000;
            this.timerPollServer.Tick += new EventHandler(this.timerPollServer_Tick);
            // 
            // panelMainGame
            // 
            this.panelMainGame.BackColor = Color.Transparent;
            this.panelMainGame.BackgroundImage = global::RockPaperScissors.ClientGUI.Properties.Resources.listViewBackground;
            this.panelMainGame.Controls.Add(this.splitContainerGame);
            this.panelMainGame.Dock = DockStyle.Fill;
            this.panelMainGame.Location = new Point(0, 0);
            this.panelMainGame.Name = "panelMainGame";
            this.panelMainGame.Size = new Size(575, 442);
            this.panelMainGame.TabIndex = 6;
            // 
            // GameUserControl
            // 
            this.BackgroundImage = global::RockPaperScissors.ClientGUI.Properties.Resources.listViewBackground;
            this.Controls.Add(this.panelMainGame);
            this.Controls.Add(this.statusBarTheBar);
            this.Name = "GameUserControl";
            this.Size = new Size(575, 464);
            this.Load += new EventHandler(this.GameForm_Load);
            this.KeyUp += new KeyEventHandler(this.GameForm_KeyUp);
            ((ISupportInitialize)(this.statusBarPanelTime)).EndInit();
            ((ISupportInitialize)(this.statusBarPanelNbrPlayer)).EndInit();
            ((ISupportInitialize)(this.statusBarPanelRound)).EndInit();
            this.splitContainerGame.Panel1.ResumeLayout(false);
            this.splitContainerGame.Panel2.ResumeLayout(false);
            this.splitContainerGame.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxRound.ResumeLayout(false);
            this.groupBoxNewRound.ResumeLayout(false);
            this.panelMainGame.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
