/*
 * Lays out one PlayerUI panel per player in server order. All panels share one
 * PlayerUISharedResource. Panels are looked up by index when a whole player list arrives, and by
 * UniqueId value for single-player changes. MyUID marks which panel is this client's.
 */
using System.Windows.Forms;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// The last round's panels, one PlayerUI a player, in the order the server lists them.
    /// </summary>
    public class PlayerUIContainer : FlowLayoutPanel
    {
        private readonly PlayerUISharedResource m_SharedResource = new PlayerUISharedResource();
        private UniqueId m_MyUID;

        public PlayerUIContainer()
        {
            AutoScroll = true;
        }

        public int Count
        {
            get { return Controls.Count; }
        }

        /// <summary>
        /// This client's player, whose panel is marked.
        /// </summary>
        public UniqueId MyUID
        {
            get { return m_MyUID; }
            // Setting MyUID re-marks every panel at once.
            set { m_MyUID = value; UpdateUI(); }
        }

        /// <summary>
        /// A panel for a player not known yet.
        /// </summary>
        public void AddPlayer()
        {
            AddPlayer(new PlayerData());
        }

        public void AddPlayer(PlayerData aPlayer)
        {
            PlayerUI lPlayerUI = new PlayerUI(m_SharedResource);
            lPlayerUI.Player = aPlayer;
            Controls.Add(lPlayerUI);
        }

        /// <summary>
        /// Shows each player in the panel of the same index.
        /// </summary>
        public void UpdatePlayersUI(PlayerData[] aPlayers)
        {
            // Only the shorter of the two lengths is used: with 3 players and 2 panels, the third
            // player is skipped. No panels are added, and the IsItMe marks are not refreshed here.
            for (int i = 0; i < aPlayers.Length && i < Count; i++)
            {
                ((PlayerUI)Controls[i]).Player = aPlayers[i];
            }
        }

        public void UpdateUI()
        {
            foreach (PlayerUI lPlayerUI in Controls)
            {
                // UniqueId compares by value, so a different object carrying the same id still
                // marks the panel.
                lPlayerUI.IsItMe = m_MyUID != null && lPlayerUI.Player.UID == m_MyUID;
            }
        }

        public void PlayerPlayed(UniqueId aPlayerID)
        {
            PlayerUI lPlayerUI = Find(aPlayerID);
            if (lPlayerUI != null)
            {
                lPlayerUI.PlayerPlayed(true);
            }
        }

        public void ResetPlayerPlayed()
        {
            foreach (PlayerUI lPlayerUI in Controls)
            {
                lPlayerUI.PlayerPlayed(false);
            }
        }

        public void RemovePlayerUI(UniqueId aPlayerID)
        {
            PlayerUI lPlayerUI = Find(aPlayerID);
            if (lPlayerUI != null)
            {
                // The panel is disposed after removal, so it must not be reused.
                Controls.Remove(lPlayerUI);
                lPlayerUI.Dispose();
            }
        }

        private PlayerUI Find(UniqueId aPlayerID)
        {
            foreach (PlayerUI lPlayerUI in Controls)
            {
                // This returns the first panel whose player has the same id value, or null when
                // there is none.
                if (lPlayerUI.Player.UID == aPlayerID)
                {
                    return lPlayerUI;
                }
            }
            return null;
        }
    }
}
