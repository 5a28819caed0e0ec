using System.Windows.Forms;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ClientGUI
{
    /// <summary>
    /// A list of game servers: name, players, address and ping. Each item's Tag is its ServerInfo.
    /// </summary>
    public class ServerListControl : ListView
    {
        private const int PingColumn = 3;

        public ServerListControl()
        {
            Columns.Add("Server Name", 150);
            Columns.Add("Players", 60);
            Columns.Add("Address", 130);
            Columns.Add("Ping", 60);
        }

        public ListViewItem GenerateListViewItem(ServerInfo aServerInfo)
        {
            ListViewItem lItem = new ListViewItem(new string[] {
                aServerInfo.m_szName,
                aServerInfo.m_PlayerList.Length.ToString(),
                aServerInfo.m_szIPAdress + ":" + aServerInfo.m_Port,
                "" });
            lItem.Tag = aServerInfo;
            return lItem;
        }

        /// <summary>
        /// Shows the server's ping; may be called from any thread.
        /// </summary>
        public void UpdatePing(ServerInfo aServerInfo)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                foreach (ListViewItem lItem in Items)
                {
                    if (lItem.Tag == aServerInfo)
                    {
                        lItem.SubItems[PingColumn].Text = aServerInfo.mPingMSec + " ms";
                    }
                }
            });
        }
    }
}
