using System.Threading;
using System.Windows.Forms;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The log's view: the entries so far, then each new one as it comes.
    /// </summary>
    public class LoggerGUI : UserControl
    {
        private readonly SynchronizationContext m_Context;
        private readonly ListBox m_ListBox = new ListBox();

        public LoggerGUI()
        {
            m_Context = UIContext.Current();
            m_ListBox.Dock = DockStyle.Fill;
            m_ListBox.HorizontalScrollbar = true;
            m_ListBox.Items.AddRange(Logger.InstanceData().Entries);
            Controls.Add(m_ListBox);
            Logger.InstanceData().EntryAdded += Logger_EntryAdded;
        }

        private void Logger_EntryAdded(string aEntry)
        {
            m_Context.Post(aState =>
            {
                if (!IsDisposed)
                {
                    m_ListBox.Items.Add(aEntry);
                }
            }, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Logger.InstanceData().EntryAdded -= Logger_EntryAdded;
            }
            base.Dispose(disposing);
        }
    }
}
