// Stand-in for the server hub, which this project does not hold: logins checked against
// users.txt, sessions, client registrations and the list of the game servers.
using System;
using System.Collections.Generic;
using System.IO;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ServerStandIn
{
    public class HubServer : StandInServer
    {
        /// <summary>
        /// A logged in user's session.
        /// </summary>
        public class Session
        {
            public string UserName;
            public DateTime LastRefresh;
        }

        private readonly Dictionary<string, string[]> m_Users = new Dictionary<string, string[]>();
        private readonly GameServer[] m_GameServers;

        /// <summary>
        /// Open sessions by session id.
        /// </summary>
        public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

        /// <summary>
        /// Registered clients and the name they registered with.
        /// </summary>
        public readonly Dictionary<StandInConnection, string> Clients = new Dictionary<StandInConnection, string>();

        public HubServer(int aPort, string aUsersFile, GameServer[] aGameServers) : base(aPort)
        {
            m_GameServers = aGameServers;
            // Each line: name;password;e-mail;score;rounds played
            foreach (string lLine in File.ReadAllLines(aUsersFile))
            {
                string[] lFields = lLine.Split(';');
                if (!lLine.StartsWith("#") && lFields.Length == 5)
                {
                    m_Users[lFields[0]] = lFields;
                }
            }
        }

        protected override void OnMessage(StandInConnection aFrom, BinnaryMessage aMessage)
        {
            switch (aMessage.PayLoad)
            {
                case BinnaryMessageID.LoginUserRequest:
                    Login(aFrom, (MsgLoginUserReq)aMessage);
                    break;
                case BinnaryMessageID.LogoutUserRequest:
                    MsgLogoutUserReq lLogout = (MsgLogoutUserReq)aMessage;
                    if (Known(lLogout.UserName, lLogout.Password))
                    {
                        foreach (KeyValuePair<string, Session> lSession in new List<KeyValuePair<string, Session>>(Sessions))
                        {
                            if (lSession.Value.UserName == lLogout.UserName)
                            {
                                Sessions.Remove(lSession.Key);
                            }
                        }
                    }
                    break;
                case BinnaryMessageID.UpdateLoginUserInfo:
                    MsgUpdateLoginUserInfo lUpdate = (MsgUpdateLoginUserInfo)aMessage;
                    Session lCurrent;
                    if (lUpdate.SessionID != null && Sessions.TryGetValue(lUpdate.SessionID, out lCurrent) && lCurrent.UserName == lUpdate.UserName)
                    {
                        lCurrent.LastRefresh = DateTime.Now;
                    }
                    break;
                case BinnaryMessageID.RegisterClientRequest:
                    Clients[aFrom] = ((MsgRegisterClientReq)aMessage).UserName;
                    break;
                case BinnaryMessageID.UnRegisterClientRequest:
                    Clients.Remove(aFrom);
                    break;
                case BinnaryMessageID.ServerListRequest:
                    MsgServerListResp lList = new MsgServerListResp();
                    lList.ServerInfoList = Array.ConvertAll(m_GameServers, aServer => aServer.Info());
                    aFrom.Send(lList);
                    break;
            }
        }

        protected override void OnClosed(StandInConnection aConnection)
        {
            Clients.Remove(aConnection);
        }

        private bool Known(string aUserName, string aPassword)
        {
            string[] lUser;
            return aUserName != null && m_Users.TryGetValue(aUserName, out lUser) && lUser[1] == aPassword;
        }

        private void Login(StandInConnection aFrom, MsgLoginUserReq aRequest)
        {
            MsgLoginUserResp lResp = new MsgLoginUserResp();
            lResp.UserName = aRequest.UserName;
            lResp.Password = aRequest.Password;
            lResp.LoginAccepted = Known(aRequest.UserName, aRequest.Password);
            if (lResp.LoginAccepted)
            {
                string[] lUser = m_Users[aRequest.UserName];
                lResp.EMail = lUser[2];
                lResp.Score = int.Parse(lUser[3]);
                lResp.RoundPlayed = int.Parse(lUser[4]);
                lResp.SessionID = Guid.NewGuid().ToString();
                Session lSession = new Session();
                lSession.UserName = aRequest.UserName;
                lSession.LastRefresh = DateTime.Now;
                Sessions[lResp.SessionID] = lSession;
            }
            aFrom.Send(lResp);
        }
    }
}
