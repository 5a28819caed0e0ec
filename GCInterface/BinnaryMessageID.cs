namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// One id per message type, written at the head of each message.
    /// </summary>
    public enum BinnaryMessageID
    {
        // Game server to client
        MsgGetAllPlayersDataResp = 1,
        MsgGetNumberOfPlayerResp,
        MsgGetCriticalDataResp,
        MsgRegisterPlayerResp,
        MsgGetPlayerStatsResp,
        MsgGetMyPlayerDataResp,
        MsgCloseClientPush,
        MsgRoundDonePush,
        MsgSendChatMessagePush,
        MsgKickedPlayer,
        MsgSetPlayerKeyResp,
        MsgBreakInfo,
        MsgPlayerPlayed,
        MsgLastRoundStats,
        MsgAddNewPlayer,

        // Client to game server
        MsgRegisterPlayerReq = 100,
        MsgUnRegisterPlayerReq,
        MsgRenewRegistrationPush,
        MsgSetPlayerKeyReq,
        MsgSendMessagePush,
        MsgGetPlayerStatsReq,
        MsgClientSystemInformation,

        // Server hub
        LoginUserRequest = 200,
        LoginUserResponse,
        LogoutUserRequest,
        UpdateLoginUserInfo,
        RegisterClientRequest,
        UnRegisterClientRequest,
        ServerListRequest,
        ServerListResponse,
    }
}
