/*
 * Declares the requests and responses of the server hub. Each constructor fixes its id from the
 * 200 range of BinnaryMessageID, and the public fields, in declaration order, form the body that
 * BinnaryMessage writes and reads.
 */
namespace RockPaperScissors.GCInterface
{
    // The messages of the server hub.

    public class MsgLoginUserReq : BinnaryMessage
    {
        public string UserName;
        public string Password;
        public MsgClientSystemInformation ClientInformation;

        public MsgLoginUserReq() : base(BinnaryMessageID.LoginUserRequest) { }
    }

    public class MsgLoginUserResp : BinnaryMessage
    {
        public bool LoginAccepted;
        public string UserName;
        public string Password;
        public string EMail;
        public int RoundPlayed;
        public int Score;
        public string SessionID;

        public MsgLoginUserResp() : base(BinnaryMessageID.LoginUserResponse) { }
    }

    public class MsgLogoutUserReq : BinnaryMessage
    {
        /// <summary>
        /// ClientInformation comes first here but last in MsgLoginUserReq. Only each message's own
        /// order matters on the wire, so the two need not match.
        /// </summary>
        public MsgClientSystemInformation ClientInformation;
        public string UserName;
        public string Password;

        public MsgLogoutUserReq() : base(BinnaryMessageID.LogoutUserRequest) { }
    }

    public class MsgUpdateLoginUserInfo : BinnaryMessage
    {
        public MsgClientSystemInformation ClientInformation;
        public string SessionID;
        public string UserName;
        public string Password;

        public MsgUpdateLoginUserInfo() : base(BinnaryMessageID.UpdateLoginUserInfo) { }
    }

    public class MsgRegisterClientReq : BinnaryMessage
    {
        public string UserName;
        public string Password;
        public MsgClientSystemInformation ClientInfo;

        public MsgRegisterClientReq() : base(BinnaryMessageID.RegisterClientRequest) { }
    }

    public class MsgUnRegisterClientReq : BinnaryMessage
    {
        public string UserName;
        public string Password;
        public MsgClientSystemInformation ClientInfo;

        public MsgUnRegisterClientReq() : base(BinnaryMessageID.UnRegisterClientRequest) { }
    }

    public class MsgServerListReq : BinnaryMessage
    {
        /// <summary>
        /// No fields, so the request is the id alone.
        /// </summary>
        public MsgServerListReq() : base(BinnaryMessageID.ServerListRequest) { }
    }

    public class MsgServerListResp : BinnaryMessage
    {
        /// <summary>
        /// No initializer, so an unset list goes out as a single false flag and reads back as null.
        /// </summary>
        public ServerInfo[] ServerInfoList;

        public MsgServerListResp() : base(BinnaryMessageID.ServerListResponse) { }
    }
}
