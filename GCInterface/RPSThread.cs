using System.Threading;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// A named background thread: it never keeps the program alive on its own.
    /// </summary>
    public class RPSThread
    {
        private readonly Thread m_Thread;

        public RPSThread(string aName, ThreadStart aStart)
        {
            m_Thread = new Thread(aStart);
            m_Thread.Name = aName;
            m_Thread.IsBackground = true;
        }

        public void Start()
        {
            m_Thread.Start();
        }

        /// <summary>
        /// Waits for the thread to end.
        /// </summary>
        public void Join()
        {
            m_Thread.Join();
        }
    }
}
