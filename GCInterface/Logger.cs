using System;
using System.Collections.Generic;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The program's log. It keeps every entry, so a view opened later shows the old ones, and
    /// tells its listeners of each new one.
    /// </summary>
    public class Logger
    {
        public delegate void EntryAddedDelegate(string aEntry);

        /// <summary>
        /// Raised on the thread that logged.
        /// </summary>
        public event EntryAddedDelegate EntryAdded;

        private static readonly Logger s_Instance = new Logger();
        private readonly List<string> m_Entries = new List<string>();

        private Logger()
        {
        }

        public static Logger InstanceData()
        {
            return s_Instance;
        }

        /// <summary>
        /// A copy of the entries so far.
        /// </summary>
        public string[] Entries
        {
            get { lock (m_Entries) { return m_Entries.ToArray(); } }
        }

        public void LogInfo(string aMessage)
        {
            Add("Info", aMessage);
        }

        public void LogError(string aMessage)
        {
            Add("Error", aMessage);
        }

        public void LogException(Exception aException)
        {
            Add("Exception", aException.ToString());
        }

        private void Add(string aLevel, string aMessage)
        {
            string lEntry = DateTime.Now.ToString("HH:mm:ss") + " " + aLevel + " : " + aMessage;
            lock (m_Entries)
            {
                m_Entries.Add(lEntry);
            }
            EntryAddedDelegate lHandler = EntryAdded;
            if (lHandler != null)
            {
                lHandler(lEntry);
            }
        }
    }
}
