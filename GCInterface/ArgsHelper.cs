using System;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Reads "name=value" arguments of the command line.
    /// </summary>
    public class ArgsHelper
    {
        private readonly string[] m_Args;

        public ArgsHelper(string[] aArgs)
        {
            m_Args = aArgs;
        }

        /// <summary>
        /// The value given to aName, or null when the command line has none.
        /// </summary>
        public string GetValue(string aName)
        {
            foreach (string lArg in m_Args)
            {
                int lEqual = lArg.IndexOf('=');
                if (lEqual > 0 && string.Equals(lArg.Substring(0, lEqual), aName, StringComparison.OrdinalIgnoreCase))
                {
                    return lArg.Substring(lEqual + 1);
                }
            }
            return null;
        }
    }
}
