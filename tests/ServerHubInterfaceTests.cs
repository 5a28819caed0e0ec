/*
 * Tests the ServerHubInterface singleton against the fixture's root and hub servers: status
 * events, login, the server list and recovery after the servers stop. The tests wait for events
 * through StandInFixture.WaitEvent, and most of them first wait for a hub-connected event. They
 * share the fixture with ClientJobTests through the "StandIn" collection.
 */
using System.Linq;
using RockPaperScissors.GCInterface;
using Xunit;
using EventType = RockPaperScissors.GCInterface.ServerHubInterfaceEventArgs.EventType;

namespace RockPaperScissors.Tests
{
    [Collection("StandIn")]
    public class ServerHubInterfaceTests
    {
        private readonly StandInFixture m_Fixture;

        public ServerHubInterfaceTests(StandInFixture aFixture)
        {
            m_Fixture = aFixture;
        }

        [Fact]
        public void ReachesRootAndHubAndTellsBothStatuses()
        {
            Assert.NotNull(StandInFixture.WaitEvent(a => a.Event == EventType.RootServerEvent && a.RootServerConnected));
            Assert.NotNull(StandInFixture.WaitHub(true));
            // The reachability flag must agree with the events received.
            Assert.True(ServerHubInterface.Instance().ServerHubReachable);
        }

        [Fact]
        public void LoginIsAcceptedAndAWrongPasswordRefused()
        {
            Assert.NotNull(StandInFixture.WaitHub(true));
            MsgLoginUserReq lRequest = new MsgLoginUserReq();
            lRequest.UserName = "alice";
            lRequest.Password = "wonderland";
            MsgLoginUserResp lAccepted = null;
            // The handler is attached before LoginUser runs, so the SessionChange event that the
            // login raises cannot be missed.
            Assert.NotNull(StandInFixture.WaitEvent(a => a.Event == EventType.SessionChange,
                () => lAccepted = ServerHubInterface.Instance().LoginUser(lRequest)));
            Assert.True(lAccepted.LoginAccepted);
            Assert.Equal("alice@example.org", lAccepted.EMail);
            Assert.Equal(42, lAccepted.Score);
            Assert.Equal(120, lAccepted.RoundPlayed);
            // The returned session ID must be one that the hub itself holds.
            Assert.True(m_Fixture.StandIn.Hub.Sessions.ContainsKey(lAccepted.SessionID));

            lRequest.Password = "wrong";
            MsgLoginUserResp lRefused = ServerHubInterface.Instance().LoginUser(lRequest);
            Assert.False(lRefused.LoginAccepted);
            // A refused login must carry no session ID.
            Assert.Null(lRefused.SessionID);
        }

        [Fact]
        public void ServerListHoldsBothServersAndTheirPlayers()
        {
            Assert.NotNull(StandInFixture.WaitHub(true));
            ServerHubInterfaceEventArgs lList = StandInFixture.WaitEvent(
                a => a.Event == EventType.MessageEvent && a.Message.PayLoad == BinnaryMessageID.ServerListResponse,
                () => ServerHubInterface.Instance().GetServerList());
            // Ordering by port makes the index checks independent of the order the hub sends.
            ServerInfo[] lServers = ((MsgServerListResp)lList.Message).ServerInfoList.OrderBy(s => s.m_Port).ToArray();
            Assert.Equal(new[] { 6905, 6906 }, lServers.Select(s => s.m_Port));
            Assert.Equal(new[] { "Bot" }, lServers[0].m_PlayerList);
            Assert.Empty(lServers[1].m_PlayerList);
        }

        [Fact]
        public void RootUnreachableIsToldAndRetried()
        {
            Assert.NotNull(StandInFixture.WaitHub(true));
            // Stopping the servers inside WaitEvent catches the disconnect event that the stop
            // causes.
            ServerHubInterfaceEventArgs lLost = StandInFixture.WaitEvent(
                a => a.Event == EventType.RootServerEvent && !a.RootServerConnected, () => m_Fixture.StandIn.Stop());
            Assert.NotNull(lLost);
            Assert.False(ServerRootConfig.Instance().ServerRootReachable);
            Assert.False(ServerHubInterface.Instance().ServerHubReachable);

            // Start builds a new StandIn, so later tests have servers again; the interface must
            // then reconnect without any further call.
            m_Fixture.Start();
            Assert.NotNull(StandInFixture.WaitHub(true));
            Assert.True(ServerRootConfig.Instance().ServerRootReachable);
        }
    }
}
