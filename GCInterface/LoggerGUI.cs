/*
 * Shows the log in a list box. The constructor copies the entries logged so far and subscribes to
 * Logger.EntryAdded. Each new entry is handed to m_Poster, because the event is raised on
 * whichever thread logged.
 */
using System.Windows.Forms;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The log's view: the entries so far, then each new one as it comes.
    /// </summary>
    public class LoggerGUI : UserControl
    {
        private readonly UIThreadPoster m_Poster = new UIThreadPoster();
        private readonly ListBox m_ListBox = new ListBox();

        public LoggerGUI()
        {
            m_ListBox.Dock = DockStyle.Fill;
            m_ListBox.HorizontalScrollbar = true;
            m_ListBox.Items.AddRange(Logger.InstanceData().Entries);
            Controls.Add(m_ListBox);
            Logger.InstanceData().EntryAdded += Logger_EntryAdded;
        }

        private void Logger_EntryAdded(string aEntry)
        {
            m_Poster.Post(delegate
            {
                // A posted entry can run after the control was disposed, and touching the list box
                // then would fail.
                if (!IsDisposed)
                {
                    m_ListBox.Items.Add(aEntry);
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The singleton logger outlives this control and would keep calling it unless the
                // handler is removed.
                Logger.InstanceData().EntryAdded -= Logger_EntryAdded;
                m_Poster.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
