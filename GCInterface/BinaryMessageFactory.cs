using System;
using System.Collections.Generic;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Builds the message class that belongs to an id, so received bytes become the right type.
    /// </summary>
    public static class BinaryMessageFactory
    {
        private static readonly Dictionary<BinnaryMessageID, Type> s_Types = new Dictionary<BinnaryMessageID, Type>();

        /// <summary>
        /// Registers every message class of this library under its id.
        /// </summary>
        public static void RegisterAll()
        {
            lock (s_Types)
            {
                foreach (Type lType in typeof(BinnaryMessage).Assembly.GetTypes())
                {
                    if (lType.IsSubclassOf(typeof(BinnaryMessage)) && !lType.IsAbstract)
                    {
                        BinnaryMessage lMessage = (BinnaryMessage)Activator.CreateInstance(lType);
                        s_Types[lMessage.PayLoad] = lType;
                    }
                }
            }
        }

        /// <summary>
        /// A new, empty message of the id's type, or null for an id nobody registered.
        /// </summary>
        public static BinnaryMessage Create(BinnaryMessageID aID)
        {
            Type lType;
            lock (s_Types)
            {
                if (!s_Types.TryGetValue(aID, out lType))
                {
                    return null;
                }
            }
            return (BinnaryMessage)Activator.CreateInstance(lType);
        }
    }
}
