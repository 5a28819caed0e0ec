namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Game values shared by the client and the servers.
    /// </summary>
    public static class RPSData
    {
        /// <summary>
        /// A move; the value of each is its index in the key list and in the image arrays.
        /// </summary>
        public enum MoveLst
        {
            Rock = 0,
            Paper = 1,
            Scissors = 2,
            NOTHING = -1,
        }
    }
}
