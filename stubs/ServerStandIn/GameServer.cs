// Stand-in for a game server, which this project does not hold: players register, play rounds
// with a break between them, chat, and are told the results.
using System;
using System.Collections.Generic;
using System.Threading;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ServerStandIn
{
    public class GameServer : StandInServer
    {
        /// <summary>
        /// A player; a bot has no connection.
        /// </summary>
        private class Player
        {
            public PlayerData Data;
            public StandInConnection Connection;
            public RPSData.MoveLst Move = RPSData.MoveLst.NOTHING;
        }

        private readonly string m_szName;
        private readonly int m_Port;
        private readonly string m_szPassword;
        private readonly TimeSpan m_RoundMaxTime;
        private readonly TimeSpan m_BreakMaxTime;
        private readonly List<Player> m_Players = new List<Player>();
        private readonly Random m_Random = new Random();
        private Timer m_Timer;
        private ulong m_NextID = 1;
        private bool m_bBreak;
        private DateTime m_PhaseStart = DateTime.Now;
        private int m_RoundPlayed;

        public GameServer(string aName, int aPort, string aPassword, bool aWithBot, TimeSpan aRoundMaxTime, TimeSpan aBreakMaxTime) : base(aPort)
        {
            m_szName = aName;
            m_Port = aPort;
            m_szPassword = aPassword;
            m_RoundMaxTime = aRoundMaxTime;
            m_BreakMaxTime = aBreakMaxTime;
            if (aWithBot)
            {
                Player lBot = NewPlayer("Bot", null);
                lBot.Data.Bot = true;
                m_Players.Add(lBot);
            }
        }

        public override void Start()
        {
            base.Start();
            StartRound();
            m_Timer = new Timer(Tick, null, 1000, 1000);
        }

        public override void Stop()
        {
            m_Timer.Dispose();
            base.Stop();
        }

        /// <summary>
        /// This server as the hub lists it.
        /// </summary>
        public ServerInfo Info()
        {
            lock (m_Lock)
            {
                ServerInfo lInfo = new ServerInfo();
                lInfo.m_szName = m_szName;
                lInfo.m_szIPAdress = "localhost";
                lInfo.m_Port = m_Port;
                lInfo.m_PlayerList = m_Players.ConvertAll(aPlayer => aPlayer.Data.Name).ToArray();
                return lInfo;
            }
        }

        /// <summary>
        /// The typed command "kick NAME": the player is told, the others too, and it is dropped.
        /// </summary>
        public void Kick(string aName)
        {
            lock (m_Lock)
            {
                Player lPlayer = m_Players.Find(aPlayer => aPlayer.Data.Name == aName);
                if (lPlayer != null)
                {
                    Remove(lPlayer, "You were kicked by the server");
                }
            }
        }

        /// <summary>
        /// The typed command "close": every client is told to close.
        /// </summary>
        public void CloseClients()
        {
            lock (m_Lock)
            {
                SendAll(new MsgCloseClientPush());
            }
        }

        protected override void OnMessage(StandInConnection aFrom, BinnaryMessage aMessage)
        {
            Player lPlayer = m_Players.Find(aPlayer => aPlayer.Connection == aFrom);
            switch (aMessage.PayLoad)
            {
                case BinnaryMessageID.MsgRegisterPlayerReq:
                    if (lPlayer == null)
                    {
                        Register(aFrom, (MsgRegisterPlayerReq)aMessage);
                    }
                    break;
                case BinnaryMessageID.MsgUnRegisterPlayerReq:
                    if (lPlayer != null)
                    {
                        Remove(lPlayer, lPlayer.Data.Name + " left the game");
                    }
                    break;
                case BinnaryMessageID.MsgSetPlayerKeyReq:
                    RPSData.MoveLst lMove = ((MsgSetPlayerKeyReq)aMessage).MoveLst;
                    if (lPlayer != null && !m_bBreak && lMove >= RPSData.MoveLst.Rock && lMove <= RPSData.MoveLst.Scissors)
                    {
                        Play(lPlayer, lMove);
                    }
                    break;
                case BinnaryMessageID.MsgSendMessagePush:
                    if (lPlayer != null)
                    {
                        MsgSendChatMessagePush lChat = new MsgSendChatMessagePush();
                        lChat.Message = lPlayer.Data.Name + " : " + ((MsgSendMessagePush)aMessage).Message;
                        SendAll(lChat);
                    }
                    break;
                case BinnaryMessageID.MsgGetPlayerStatsReq:
                    aFrom.Send(new MsgGetPlayerStatsResp());
                    break;
            }
        }

        protected override void OnClosed(StandInConnection aConnection)
        {
            Player lPlayer = m_Players.Find(aPlayer => aPlayer.Connection == aConnection);
            if (lPlayer != null)
            {
                Remove(lPlayer, lPlayer.Data.Name + " left the game");
            }
        }

        private Player NewPlayer(string aName, StandInConnection aConnection)
        {
            Player lPlayer = new Player();
            lPlayer.Connection = aConnection;
            lPlayer.Data = new PlayerData();
            lPlayer.Data.UID = new UniqueId(m_NextID++);
            lPlayer.Data.Name = string.IsNullOrEmpty(aName) ? "Player" + lPlayer.Data.UID : aName;
            return lPlayer;
        }

        private void Register(StandInConnection aFrom, MsgRegisterPlayerReq aRequest)
        {
            MsgRegisterPlayerResp lResp = new MsgRegisterPlayerResp();
            if ((aRequest.GamePassword ?? "") != m_szPassword)
            {
                lResp.ConnectionFailed = true;
                lResp.Message = "Wrong server password";
                aFrom.Send(lResp);
                return;
            }
            Player lPlayer = NewPlayer(aRequest.PlayerName, aFrom);
            lResp.UniqueId = lPlayer.Data.UID;
            aFrom.Send(lResp);

            MsgAddNewPlayer lAdd = new MsgAddNewPlayer();
            lAdd.Player = lPlayer.Data;
            MsgGetNumberOfPlayerResp lNumber = new MsgGetNumberOfPlayerResp();
            lNumber.NumberOfPlayer = m_Players.Count + 1;
            SendAll(lAdd, lNumber);
            m_Players.Add(lPlayer);

            // The newcomer gets the whole game as it stands.
            aFrom.Send(AllPlayersData());
            if (m_bBreak)
            {
                aFrom.Send(BreakInfo(MsgBreakInfo.EBreakMode.BreakNotification));
            }
            foreach (Player lOther in m_Players)
            {
                if (lOther.Move != RPSData.MoveLst.NOTHING)
                {
                    aFrom.Send(Played(lOther));
                }
            }
        }

        private void Remove(Player aPlayer, string aReason)
        {
            MsgKickedPlayer lKicked = new MsgKickedPlayer();
            lKicked.PlayerID = aPlayer.Data.UID;
            lKicked.KickedReason = aReason;
            SendAll(lKicked);
            m_Players.Remove(aPlayer);
            MsgGetNumberOfPlayerResp lNumber = new MsgGetNumberOfPlayerResp();
            lNumber.NumberOfPlayer = m_Players.Count;
            SendAll(lNumber);
            if (aPlayer.Connection != null)
            {
                aPlayer.Connection.Close();
            }
        }

        private void Play(Player aPlayer, RPSData.MoveLst aMove)
        {
            aPlayer.Move = aMove;
            if (aPlayer.Connection != null)
            {
                MsgSetPlayerKeyResp lResp = new MsgSetPlayerKeyResp();
                lResp.PlayerID = aPlayer.Data.UID;
                lResp.MoveLst = aMove;
                aPlayer.Connection.Send(lResp);
            }
            SendAll(Played(aPlayer));
        }

        private void Tick(object aState)
        {
            lock (m_Lock)
            {
                TimeSpan lElapsed = DateTime.Now - m_PhaseStart;
                if (!m_bBreak && lElapsed >= m_RoundMaxTime)
                {
                    EndRound();
                }
                else if (m_bBreak && lElapsed >= m_BreakMaxTime)
                {
                    StartRound();
                }
                lElapsed = DateTime.Now - m_PhaseStart;
                MsgGetCriticalDataResp lData = new MsgGetCriticalDataResp();
                lData.ServerTime = DateTime.Now;
                lData.RoundPlayed = m_RoundPlayed;
                lData.RoundMaxTime = m_RoundMaxTime;
                lData.BreakMaxTime = m_BreakMaxTime;
                lData.RoundTime = m_bBreak ? m_RoundMaxTime : lElapsed;
                lData.BreakTime = m_bBreak ? lElapsed : TimeSpan.Zero;
                SendAll(lData);
            }
        }

        private void StartRound()
        {
            m_bBreak = false;
            m_PhaseStart = DateTime.Now;
            foreach (Player lPlayer in m_Players)
            {
                lPlayer.Move = RPSData.MoveLst.NOTHING;
            }
            SendAll(BreakInfo(MsgBreakInfo.EBreakMode.BreakOver));
            foreach (Player lBot in m_Players.FindAll(aPlayer => aPlayer.Data.Bot))
            {
                Play(lBot, (RPSData.MoveLst)m_Random.Next(3));
            }
        }

        /// <summary>
        /// With exactly two kinds of move played, the kind that beats the other wins.
        /// </summary>
        private void EndRound()
        {
            bool[] lPlayed = new bool[3];
            MsgLastRoundStats lStats = new MsgLastRoundStats();
            lStats.RoundNumber = ++m_RoundPlayed;
            foreach (Player lPlayer in m_Players)
            {
                if (lPlayer.Data.Bot)
                {
                    lStats.NumberOfBot++;
                }
                else
                {
                    lStats.NumberOfHuman++;
                }
                if (lPlayer.Move != RPSData.MoveLst.NOTHING)
                {
                    lPlayed[(int)lPlayer.Move] = true;
                    (lPlayer.Data.Bot ? lStats.NumberOfMoveByBot : lStats.NumberOfMoveByHuman)[(int)lPlayer.Move]++;
                }
            }
            // Paper beats rock, scissors beat paper, rock beats scissors: the winner is the move
            // one step after the loser.
            RPSData.MoveLst lWinner = RPSData.MoveLst.NOTHING;
            for (int i = 0; i < 3; i++)
            {
                if (lPlayed[i] && lPlayed[(i + 2) % 3] && !lPlayed[(i + 1) % 3])
                {
                    lWinner = (RPSData.MoveLst)i;
                }
            }
            foreach (Player lPlayer in m_Players)
            {
                lPlayer.Data.PreviousKey = lPlayer.Move;
                lPlayer.Data.Won = lPlayer.Move != RPSData.MoveLst.NOTHING && lPlayer.Move == lWinner;
                if (lPlayer.Data.Won)
                {
                    lPlayer.Data.Score++;
                }
            }
            m_bBreak = true;
            m_PhaseStart = DateTime.Now;
            SendAll(new MsgRoundDonePush(), lStats, AllPlayersData(), BreakInfo(MsgBreakInfo.EBreakMode.BreakNotification));
        }

        private MsgGetAllPlayersDataResp AllPlayersData()
        {
            MsgGetAllPlayersDataResp lAll = new MsgGetAllPlayersDataResp();
            lAll.PlayersData = m_Players.ConvertAll(aPlayer => aPlayer.Data).ToArray();
            return lAll;
        }

        private static MsgBreakInfo BreakInfo(MsgBreakInfo.EBreakMode aMode)
        {
            MsgBreakInfo lInfo = new MsgBreakInfo();
            lInfo.BreakMode = aMode;
            return lInfo;
        }

        private static MsgPlayerPlayed Played(Player aPlayer)
        {
            MsgPlayerPlayed lPlayed = new MsgPlayerPlayed();
            lPlayed.PlayerID = aPlayer.Data.UID;
            return lPlayed;
        }

        private void SendAll(params BinnaryMessage[] aMessages)
        {
            foreach (Player lPlayer in m_Players)
            {
                if (lPlayer.Connection != null)
                {
                    lPlayer.Connection.Send(aMessages);
                }
            }
        }
    }
}
