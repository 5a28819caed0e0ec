/*
 * Declares the messages between a client and a game server. Each constructor passes its own id to
 * BinnaryMessage, and BinaryMessageFactory uses that id to pick the class for a received frame.
 * The public fields, in declaration order, are the body, so adding, removing or reordering a field
 * changes the format for both ends. Several messages have no field and travel as their id alone.
 * Others nest MsgClientSystemInformation, PlayerData or UniqueId values, which are written as
 * their own public fields.
 */
using System;

namespace RockPaperScissors.GCInterface
{
    // The messages of a game server: client requests first, then the server's answers and pushes.

    public class MsgRegisterPlayerReq : BinnaryMessage
    {
        /// <summary>
        /// A nested message is written as a null flag plus its fields, not framed with its own id.
        /// </summary>
        public MsgClientSystemInformation ClientInfo;
        public string UserName;
        public string SessionID;
        public string PlayerName;
        public string GamePassword;

        /// <summary>
        /// The parameterless constructor is required: RegisterAll, Create and ReadValue build
        /// messages with Activator.CreateInstance.
        /// </summary>
        public MsgRegisterPlayerReq() : base(BinnaryMessageID.MsgRegisterPlayerReq) { }
    }

    public class MsgUnRegisterPlayerReq : BinnaryMessage
    {
        /// <summary>
        /// No fields, so its frame is a body length of 0 followed by the id.
        /// </summary>
        public MsgUnRegisterPlayerReq() : base(BinnaryMessageID.MsgUnRegisterPlayerReq) { }
    }

    public class MsgRenewRegistrationPush : BinnaryMessage
    {
        public MsgRenewRegistrationPush() : base(BinnaryMessageID.MsgRenewRegistrationPush) { }
    }

    public class MsgSetPlayerKeyReq : BinnaryMessage
    {
        public RPSData.MoveLst MoveLst;

        public MsgSetPlayerKeyReq() : base(BinnaryMessageID.MsgSetPlayerKeyReq) { }

        /// <summary>
        /// Chains to this() so the id is set before MoveLst.
        /// </summary>
        public MsgSetPlayerKeyReq(RPSData.MoveLst aMove) : this()
        {
            MoveLst = aMove;
        }
    }

    public class MsgSendMessagePush : BinnaryMessage
    {
        public string Message;

        public MsgSendMessagePush() : base(BinnaryMessageID.MsgSendMessagePush) { }

        public MsgSendMessagePush(string aMessage) : this()
        {
            Message = aMessage;
        }
    }

    public class MsgGetPlayerStatsReq : BinnaryMessage
    {
        public MsgGetPlayerStatsReq() : base(BinnaryMessageID.MsgGetPlayerStatsReq) { }
    }

    /// <summary>
    /// What a client tells of the machine it runs on.
    /// </summary>
    public class MsgClientSystemInformation : BinnaryMessage
    {
        public enum EClientType
        {
            Unknown,
            GUIClient,
        }

        /// <summary>
        /// CreateWithData never sets ClientType or IPAdress, so they go out as Unknown (0) and null
        /// unless the caller fills them.
        /// </summary>
        public EClientType ClientType;
        public string MachineName;
        public string OSVersion;
        public string UserName;
        public string IPAdress;

        public MsgClientSystemInformation() : base(BinnaryMessageID.MsgClientSystemInformation) { }

        /// <summary>
        /// The information of this machine.
        /// </summary>
        public static MsgClientSystemInformation CreateWithData()
        {
            MsgClientSystemInformation lInfo = new MsgClientSystemInformation();
            lInfo.MachineName = Environment.MachineName;
            lInfo.OSVersion = Environment.OSVersion.ToString();
            lInfo.UserName = Environment.UserName;
            return lInfo;
        }
    }

    public class MsgRegisterPlayerResp : BinnaryMessage
    {
        public bool ConnectionFailed;
        public string Message;
        /// <summary>
        /// Written as a null flag plus UniqueId's public fields.
        /// </summary>
        public UniqueId UniqueId;

        public MsgRegisterPlayerResp() : base(BinnaryMessageID.MsgRegisterPlayerResp) { }
    }

    public class MsgGetAllPlayersDataResp : BinnaryMessage
    {
        /// <summary>
        /// Starts as an empty array, so an unfilled response sends a flag and length 0 rather than
        /// null. A sender that assigns null still makes the reader get null.
        /// </summary>
        public PlayerData[] PlayersData = new PlayerData[0];

        public MsgGetAllPlayersDataResp() : base(BinnaryMessageID.MsgGetAllPlayersDataResp) { }
    }

    public class MsgGetNumberOfPlayerResp : BinnaryMessage
    {
        public int NumberOfPlayer;

        public MsgGetNumberOfPlayerResp() : base(BinnaryMessageID.MsgGetNumberOfPlayerResp) { }
    }

    /// <summary>
    /// The server's clock and how far the round or the break has gone.
    /// </summary>
    public class MsgGetCriticalDataResp : BinnaryMessage
    {
        /// <summary>
        /// ServerTime goes as DateTime.ToBinary, and each TimeSpan as its tick count.
        /// </summary>
        public DateTime ServerTime;
        public int RoundPlayed;
        public TimeSpan RoundTime;
        public TimeSpan RoundMaxTime;
        public TimeSpan BreakTime;
        public TimeSpan BreakMaxTime;

        public MsgGetCriticalDataResp() : base(BinnaryMessageID.MsgGetCriticalDataResp) { }
    }

    public class MsgGetPlayerStatsResp : BinnaryMessage
    {
        public MsgGetPlayerStatsResp() : base(BinnaryMessageID.MsgGetPlayerStatsResp) { }
    }

    public class MsgGetMyPlayerDataResp : BinnaryMessage
    {
        public MsgGetMyPlayerDataResp() : base(BinnaryMessageID.MsgGetMyPlayerDataResp) { }
    }

    public class MsgCloseClientPush : BinnaryMessage
    {
        public MsgCloseClientPush() : base(BinnaryMessageID.MsgCloseClientPush) { }
    }

    public class MsgRoundDonePush : BinnaryMessage
    {
        public MsgRoundDonePush() : base(BinnaryMessageID.MsgRoundDonePush) { }
    }

    public class MsgSendChatMessagePush : BinnaryMessage
    {
        public string Message;

        public MsgSendChatMessagePush() : base(BinnaryMessageID.MsgSendChatMessagePush) { }
    }

    public class MsgKickedPlayer : BinnaryMessage
    {
        public UniqueId PlayerID;
        public string KickedReason;

        public MsgKickedPlayer() : base(BinnaryMessageID.MsgKickedPlayer) { }
    }

    public class MsgSetPlayerKeyResp : BinnaryMessage
    {
        public UniqueId PlayerID;
        /// <summary>
        /// Sent as an int, with NOTHING as -1.
        /// </summary>
        public RPSData.MoveLst MoveLst;

        public MsgSetPlayerKeyResp() : base(BinnaryMessageID.MsgSetPlayerKeyResp) { }
    }

    public class MsgBreakInfo : BinnaryMessage
    {
        public enum EBreakMode
        {
            BreakNotification,
            BreakOver,
        }

        /// <summary>
        /// Written as its int value: BreakNotification 0, BreakOver 1.
        /// </summary>
        public EBreakMode BreakMode;

        public MsgBreakInfo() : base(BinnaryMessageID.MsgBreakInfo) { }
    }

    public class MsgPlayerPlayed : BinnaryMessage
    {
        public UniqueId PlayerID;

        public MsgPlayerPlayed() : base(BinnaryMessageID.MsgPlayerPlayed) { }
    }

    /// <summary>
    /// How the last round was played; the move counts are indexed by move.
    /// </summary>
    public class MsgLastRoundStats : BinnaryMessage
    {
        public int RoundNumber;
        public int NumberOfHuman;
        public int NumberOfBot;
        /// <summary>
        /// One slot per move, indexed by MoveLst value: Rock 0, Paper 1, Scissors 2; NOTHING (-1)
        /// has no slot. The array length goes on the wire, so a received array has the sender's
        /// length, not necessarily 3.
        /// </summary>
        public int[] NumberOfMoveByHuman = new int[3];
        public int[] NumberOfMoveByBot = new int[3];

        public MsgLastRoundStats() : base(BinnaryMessageID.MsgLastRoundStats) { }
    }

    public class MsgAddNewPlayer : BinnaryMessage
    {
        /// <summary>
        /// Written as a flag, then Name, Score, Bot, PreviousKey, Won and UID in that order.
        /// </summary>
        public PlayerData Player;

        public MsgAddNewPlayer() : base(BinnaryMessageID.MsgAddNewPlayer) { }
    }
}
