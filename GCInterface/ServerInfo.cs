using System;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// A game server as the hub lists it.
    /// </summary>
    public class ServerInfo
    {
        public string m_szName = "";
        public string m_szIPAdress = "";
        public int m_Port;
        public string[] m_PlayerList = new string[0];
        public long mPingMSec;

        /// <summary>
        /// Whatever the user of this info attaches to it; not sent.
        /// </summary>
        [NonSerialized]
        public object Tag;
    }
}
