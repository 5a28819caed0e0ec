namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// One player of a game server as the last round left it.
    /// </summary>
    public class PlayerData
    {
        public string Name = "";
        public int Score;
        public bool Bot;
        public RPSData.MoveLst PreviousKey = RPSData.MoveLst.NOTHING;
        public bool Won;
        public UniqueId UID = new UniqueId(0);
    }
}
