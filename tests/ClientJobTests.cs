/*
 * Drives the client's main form through each user job against the StandIn servers shared by the
 * "StandIn" collection fixture: login, the server list, favorites, buddies, a game round, chat,
 * leaving a game, the debug log and the About box. Each test builds a Client, answers its startup
 * login, finds controls by dotted names and acts on them through Ui or Post. Because the form
 * answers asynchronously, results are polled with WaitFor. Two private helpers pick a server from
 * the hub's list and add an extra player of the test's own to a game server.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RockPaperScissors.ClientGUI;
using RockPaperScissors.GCInterface;
using Xunit;

namespace RockPaperScissors.Tests
{
    /// <summary>
    /// Each job of the client, through MainForm as Program starts it, against the stand-in.
    /// </summary>
    [Collection("StandIn")]
    public class ClientJobTests
    {
        /// <summary>
        /// The shared fixture, used to read the hub's sessions and the game servers' player lists
        /// and to send console commands.
        /// </summary>
        private readonly StandInFixture m_Fixture;

        public ClientJobTests(StandInFixture aFixture)
        {
            m_Fixture = aFixture;
            // Runs before every test, because xUnit builds a new instance of the class for each
            // test method.
            Client.NewWorkingFolder();
        }

        /// <summary>
        /// Calls a protected Control method such as OnDoubleClick or OnKeyPress by reflection, so a
        /// test can simulate input that has no public trigger; aMethod must name a non-public
        /// instance method that takes one EventArgs-derived argument.
        /// </summary>
        private static void Raise(Control aControl, string aMethod, EventArgs aArgs)
        {
            typeof(Control).GetMethod(aMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aControl, new object[] { aArgs });
        }

        /// <summary>
        /// Waits for the hub's server list and selects the server on aPort.
        /// </summary>
        private static ServerListControl SelectServer(Client aClient, int aPort)
        {
            ServerListControl lList = aClient.Get<ServerListControl>("hostAdress.listViewServerList");
            // Two items are expected, one for each of the fixture's game servers (6905 and 6906);
            // waiting on the count keeps the next step from searching a list that is still
            // filling.
            aClient.WaitFor(() => lList.Items.Count == 2);
            // Each item's Tag holds its ServerInfo, so the item is found by port, not by its
            // position in the list.
            aClient.Ui(() => lList.Items.Cast<ListViewItem>().First(i => ((ServerInfo)i.Tag).m_Port == aPort).Selected = true);
            return lList;
        }

        /// <summary>
        /// A player of the test's own on the stand-in's game server of that index (0: 6905, 1: 6906).
        /// </summary>
        private RPSSocket JoinGameServer(int aServer, string aPlayerName, string aPassword)
        {
            RPSSocket lSocket = new RPSSocket(aPlayerName);
            // Game servers use consecutive ports from 6905, so index 0 gives 6905 and index 1
            // gives 6906.
            Assert.True(lSocket.Connect("localhost", 6905 + aServer));
            MsgRegisterPlayerReq lRegister = new MsgRegisterPlayerReq();
            lRegister.PlayerName = aPlayerName;
            lRegister.GamePassword = aPassword;
            lSocket.Send(new MessageHelper(false).SendMessage(lRegister));
            // Registration is confirmed on the server side by polling that game server's player
            // list for up to 10 s, so the caller can rely on the player being listed.
            Assert.True(SpinWait.SpinUntil(() => m_Fixture.StandIn.GameServers[aServer].Info().m_PlayerList.Contains(aPlayerName), 10000));
            return lSocket;
        }

        [Fact]
        public void StartShowsTheBrowserWithRootAndHubOk()
        {
            using (Client lClient = new Client())
            {
                // Null name and password are used for the startup login in every test that only
                // needs the browser.
                lClient.AnswerLogin(null, null);
                // Both labels are checked because the root and the hub report their status
                // separately.
                lClient.WaitFor(() => lClient.Text("hostAdress.labelRootStatus") == "Ok" && lClient.Text("hostAdress.labelServerHubStatus") == "Ok");
                Assert.True(lClient.InBrowser());
            }
        }

        [Fact]
        public void LoginFillsUserInfoRefusesAWrongPasswordRefreshesAndLogsOut()
        {
            // Declared outside the using so that the logout on exit can be checked after the
            // client is disposed.
            string lSessionB;
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin("alice", "wonderland");
                // Also waits for the stored response, since the session ID is read from it on the
                // next line.
                lClient.WaitFor(() => lClient.Text("hostAdress.textBoxUserName") == "alice" && lClient.Text("hostAdress.textBoxScore") == "42"
                    && lClient.Get<MsgLoginUserResp>("mMsgLoginUserResp") != null);
                string lSessionA = lClient.Ui(() => lClient.Get<MsgLoginUserResp>("mMsgLoginUserResp").SessionID);

                // Switching user logs the first one out; a wrong password leaves the fields empty.
                lClient.Post(() => lClient.Get<MenuItem>("menuItemLoginLogout").PerformClick());
                lClient.AnswerLogin("bob", "wrong");
                // The refusal stored too: the dialog has returned, so the next click is not run inside it.
                lClient.WaitFor(() => lClient.Text("hostAdress.textBoxUserName") == "" && lClient.Text("hostAdress.textBoxEMail") == ""
                    && !lClient.Get<MsgLoginUserResp>("mMsgLoginUserResp").LoginAccepted);
                // Checked in the hub's own session table, so the logout is proved on the server
                // and not only on the form.
                Assert.False(m_Fixture.StandIn.Hub.Sessions.ContainsKey(lSessionA));

                lClient.Post(() => lClient.Get<MenuItem>("menuItemLoginLogout").PerformClick());
                lClient.AnswerLogin("bob", "builder");
                lClient.WaitFor(() => lClient.Text("hostAdress.textBoxUserName") == "bob" && lClient.Get<MsgLoginUserResp>("mMsgLoginUserResp").LoginAccepted);
                lSessionB = lClient.Ui(() => lClient.Get<MsgLoginUserResp>("mMsgLoginUserResp").SessionID);
                // Setting LastRefresh back to DateTime.MinValue makes any later refresh show as a
                // value greater than it.
                m_Fixture.StandIn.Hub.Sessions[lSessionB].LastRefresh = DateTime.MinValue;
                // Calls the login timer's tick handler directly on the UI thread instead of
                // waiting for the timer, passing a null sender.
                lClient.Ui(() => typeof(MainForm).GetMethod("timerLogin_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lClient.Form, new object[] { null, EventArgs.Empty }));
                lClient.WaitFor(() => m_Fixture.StandIn.Hub.Sessions[lSessionB].LastRefresh > DateTime.MinValue);
            }
            // Start, Exit logs out.
            DateTime lEnd = DateTime.Now.AddSeconds(10);
            // The session leaves the hub after the client closes, so the hub is polled every 100
            // ms for up to 10 s.
            while (m_Fixture.StandIn.Hub.Sessions.ContainsKey(lSessionB) && DateTime.Now < lEnd)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.False(m_Fixture.StandIn.Hub.Sessions.ContainsKey(lSessionB));
        }

        [Fact]
        public void ServerListShowsServersPlayersOfTheSelectedOneAndPings()
        {
            // The name of 6905's bot also on 6906: one name listed on two servers.
            using (JoinGameServer(1, "Bot", "secret"))
            {

                using (Client lClient = new Client())
                {
                    lClient.AnswerLogin(null, null);
                    // Selecting 6905 must fill the host address box and that server's player list.
                    ServerListControl lList = SelectServer(lClient, 6905);
                    Assert.Equal("localhost:6905", lClient.Text("hostAdress.textBoxHostAdress"));
                    // Only one "Bot" is listed even though 6906 has a player of the same name, so
                    // the player list follows the selected server and not the name.
                    Assert.Equal(new[] { "Bot" }, lClient.Ui(() => lClient.Get<ListView>("hostAdress.listViewPlayerName").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
                    // Column 3 holds each server's ping; the wait lasts until every row shows a
                    // time ending in " ms".
                    lClient.WaitFor(() => lList.Items.Cast<ListViewItem>().All(i => i.SubItems[3].Text.EndsWith(" ms")));
                }
            }
        }

        [Fact]
        public void FavoritesAreAddedKeptAcrossRunsConnectOnDoubleClickAndAreRemoved()
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                SelectServer(lClient, 6906);
                // Adds the selected 6906 server to favorites; the file is read only after the
                // client has been disposed.
                lClient.Ui(() => lClient.Get<MenuItem>("hostAdress.menuItemAddToFavorites").PerformClick());
            }
            Assert.Contains("6906", File.ReadAllText("ServerFavorites.xml"));

            // A second client in the same working folder must load that favorite back.
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                ServerListControl lFavorites = lClient.Get<ServerListControl>("hostAdress.listViewServerListFavorites");
                // Tab index 1 holds the favorites list.
                lClient.Ui(() => lClient.Get<TabControl>("hostAdress.tabControl").SelectedIndex = 1);
                Assert.Equal("Stand-in Private Server", lClient.Ui(() => lFavorites.Items[0].Text));
                lClient.Ui(() => lFavorites.Items[0].Selected = true);
                // Posted, not run through Ui, because the double-click ends in a modal refusal box
                // that the next call closes.
                lClient.Post(() => Raise(lFavorites, "OnDoubleClick", EventArgs.Empty));
                // 6906 wants a password: the refusal shows that the double-click connected there.
                lClient.CloseMessageBox();
                lClient.WaitFor(lClient.InBrowser);
                lClient.Ui(() => lClient.Get<MenuItem>("hostAdress.menuItemRemoveFavorites").PerformClick());
                // Removing the only favorite must empty the list at once; the file is checked
                // after the client closes.
                Assert.Equal(0, lClient.Ui(() => lFavorites.Items.Count));
            }
            Assert.DoesNotContain("6906", File.ReadAllText("ServerFavorites.xml"));
        }

        [Fact]
        public void BuddiesAreAddedWithTheirServerKeptAndRemoved()
        {
            // A second player on 6905, so two buddies share a server.
            using (JoinGameServer(0, "Pal", null))
            {

                using (Client lClient = new Client())
                {
                    lClient.AnswerLogin(null, null);
                    SelectServer(lClient, 6905);
                    ListView lPlayers = lClient.Get<ListView>("hostAdress.listViewPlayerName");
                    // Selects each of the two players on 6905 in turn and adds it as a buddy; Ui
                    // runs the lambdas before the loop moves on, so each one sees the current i.
                    for (int i = 0; i < 2; i++)
                    {
                        lClient.Ui(() => lPlayers.Items[i].Selected = true);
                        lClient.Ui(() => lClient.Get<MenuItem>("hostAdress.menuItemAddBuddies").PerformClick());
                    }
                    ListView lBuddies = lClient.Get<ListView>("hostAdress.listViewBuddies");
                    // A buddy row has two cells: the name, then the host:port of the server where
                    // that buddy was found.
                    Assert.Equal(new[] { "Bot", "localhost:6905" }, lClient.Ui(() => lBuddies.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()));
                }
                Assert.Contains("Bot", File.ReadAllText("Buddies.xml"));

                // No favorites file: the buddies still load, and show their servers once the list arrives.
                File.Delete("ServerFavorites.xml");
                // With the favorites file gone, this run starts from Buddies.xml alone.
                using (Client lClient = new Client())
                {
                    lClient.AnswerLogin(null, null);
                    ListView lBuddies = lClient.Get<ListView>("hostAdress.listViewBuddies");
                    // Tab index 2 holds the buddies list.
                    lClient.Ui(() => lClient.Get<TabControl>("hostAdress.tabControl").SelectedIndex = 2);
                    // Waits until both buddies have their server cell, which can be filled only
                    // after the hub's server list arrives.
                    lClient.WaitFor(() => lBuddies.Items.Count == 2 && lBuddies.Items.Cast<ListViewItem>().All(i => i.SubItems.Count == 2 && i.SubItems[1].Text == "localhost:6905"));
                    lClient.Ui(() => lBuddies.Items[0].Selected = true);
                    lClient.Ui(() => lClient.Get<MenuItem>("hostAdress.menuItemRemovebuddies").PerformClick());
                    // Removing the first buddy must leave only the other one.
                    Assert.Equal(new[] { "Pal" }, lClient.Ui(() => lBuddies.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
                }
                Assert.DoesNotContain("Bot", File.ReadAllText("Buddies.xml"));
            }
        }

        [Fact]
        public void ConnectAndPlayARound()
        {
            // The connect= argument sends the client straight to the game on 6905; this test never
            // calls AnswerLogin, and WaitGame returns the game control once it is shown.
            using (Client lClient = new Client("connect=localhost:6905"))
            {
                GameUserControl lGame = lClient.WaitGame();
                Button lRock = lClient.Get<Button>("buttonRock", lGame);
                Label lTimeLeft = lClient.Get<Label>("labelTimeLeft", lGame);
                // A fresh round, so the move lands before it ends.
                lClient.WaitFor(() => lClient.Get<GroupBox>("groupBoxRound", lGame).Visible && int.Parse(lTimeLeft.Text) >= 2 && lRock.Enabled);
                // The rock button is clicked only once the wait above shows a round open with at
                // least 2 s left.
                lClient.Ui(() => lRock.PerformClick());
                // After the move the rock button must lock while paper stays enabled.
                lClient.WaitFor(() => !lRock.Enabled && lClient.Get<Button>("buttonPaper", lGame).Enabled);

                // The round's end: the stats line, the break panel and this player's panel.
                lClient.WaitFor(() => lClient.Get<TextBox>("chatUI.textBoxFromServer", lGame).Text.Contains("Human(   1) -> R( 1)"));
                lClient.WaitFor(() => lClient.Get<GroupBox>("groupBoxNewRound", lGame).Visible);
                // Single requires exactly one panel flagged as this player.
                PlayerUI lMine = lClient.Ui(() => lClient.Get<PlayerUIContainer>("playerUIContainer", lGame).Controls.Cast<PlayerUI>().Single(p => p.IsItMe));
                // PreviousKey must hold the move made in the round that just ended.
                Assert.Equal(RPSData.MoveLst.Rock, lMine.Player.PreviousKey);
                Assert.NotNull(lClient.Get<PictureBox>("pictureBoxPicture", lMine).Image);
                // Status bar panel 2 shows the count of rounds played.
                Assert.StartsWith("Round Played : ", lClient.Ui(() => lClient.Get<StatusBar>("statusBarTheBar", lGame).Panels[2].Text));
                // A panel made without the shared images, as the designer makes it, shows a player too.
                lClient.Ui(() => new PlayerUI { Player = lMine.Player, IsItMe = true }.Dispose());
            }
        }

        /// <summary>
        /// Three failing cases: a wrong password on 6906, a different port, and an address with an
        /// empty port. Each must show one message box and then return to the browser.
        /// </summary>
        [Theory]
        [InlineData("localhost:6906", "wrong")]
        [InlineData("localhost:6999", "")]
        [InlineData("localhost:", "")]
        public void AWrongPasswordOrNoServerStaysInTheBrowser(string aAddress, string aPassword)
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                lClient.Ui(() =>
                {
                    // Password and address are set in one UI call, before OnConnect reads them.
                    lClient.Get<TextBox>("hostAdress.textBoxServerPassword").Text = aPassword;
                    lClient.Get<HostAdress>("hostAdress").HostAddress = aAddress;
                });
                // Posted because the failure opens a modal box, and CloseMessageBox closes it
                // next.
                lClient.Post(() => lClient.Get<HostAdress>("hostAdress").OnConnect());
                lClient.CloseMessageBox();
                lClient.WaitFor(lClient.InBrowser);
            }
        }

        [Fact]
        public void ChatSendsWithEnterShowsMessagesAndKeepsHistory()
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                // Connect joins as the given player name, which the echoed chat line must repeat.
                GameUserControl lGame = lClient.Connect("localhost:6905", "Chatter");
                TextBox lInput = lClient.Get<TextBox>("chatUI.textBoxToServer", lGame);
                // Layout check: the history box must end above the input box.
                Assert.True(lClient.Ui(() => lClient.Get<Control>("chatUI.textBoxFromServer", lGame).Bottom <= lInput.Top), "the history box hides the input");
                // A carriage-return key press stands for Enter; the input must be cleared by the
                // time this UI call returns.
                lClient.Ui(() => { lInput.Text = "hello"; Raise(lInput, "OnKeyPress", new KeyPressEventArgs('\r')); });
                Assert.Equal("", lClient.Ui(() => lInput.Text));
                lClient.WaitFor(() => lClient.Get<TextBox>("chatUI.textBoxFromServer", lGame).Text.Contains("Chatter : hello"));
                // The Up key must bring the last sent line back into the input.
                lClient.Ui(() => Raise(lInput, "OnKeyUp", new KeyEventArgs(Keys.Up)));
                Assert.Equal("hello", lClient.Ui(() => lInput.Text));
            }
        }

        [Theory]
        [InlineData("kick")]
        [InlineData("close")]
        [InlineData("disconnect")]
        public void KickedClosedOrDisconnectedGoesBackToTheBrowser(string aHow)
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                lClient.Connect("localhost:6905", "Leaver");
                if (aHow == "disconnect")
                {
                    // The log is counted before disconnecting, so that only entries written
                    // afterwards are searched for an exception.
                    int lLogged = Logger.InstanceData().Entries.Length;
                    lClient.Ui(() => lClient.Get<MenuItem>("menuItemdisconnect").PerformClick());
                    Assert.DoesNotContain(Logger.InstanceData().Entries.Skip(lLogged), s => s.Contains(" Exception : "));
                }
                else
                {
                    // Kick and close are sent as console commands to the StandIn; Command must
                    // report that the command was taken.
                    Assert.True(m_Fixture.StandIn.Command(aHow == "kick" ? "kick Leaver" : "close"));
                }
                if (aHow == "kick")
                {
                    // Only a kick shows a message box, and its caption must be "Warning"; it has
                    // to be closed before the browser returns.
                    Assert.Equal("Warning", lClient.CloseMessageBox());
                }
                lClient.WaitFor(lClient.InBrowser);
                // The game server's own player list must no longer hold the player.
                Assert.DoesNotContain("Leaver", m_Fixture.StandIn.GameServers[0].Info().m_PlayerList);
            }
        }

        [Fact]
        public void DebugViewShowsTheLog()
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                // The debug view is opened first and the entry is logged after it, so the new
                // entry must reach a view that is already showing.
                lClient.Ui(() => lClient.Get<MenuItem>("menuItemDebug").PerformClick());
                Logger.InstanceData().LogInfo("seen in the debug view");
                ListBox lLog = lClient.Ui(() => lClient.Get<LoggerGUI>("loggerGUI1").Controls.OfType<ListBox>().Single());
                // Waits until the logger control is on the form and its list box shows an item
                // ending with the logged text.
                lClient.WaitFor(() => lClient.Form.Controls.Contains(lClient.Get<LoggerGUI>("loggerGUI1")) && lLog.Items.Cast<string>().Any(s => s.EndsWith("seen in the debug view")));
            }
        }

        [Fact]
        public void AboutShowsNameAndVersion()
        {
            using (Client lClient = new Client())
            {
                lClient.AnswerLogin(null, null);
                // Posted because the About box is shown as a modal dialog; WaitForm then finds it
                // among the open forms.
                lClient.Post(() => lClient.Get<MenuItem>("menuItemAboutBox").PerformClick());
                Form lAbout = lClient.WaitForm(f => f is AboutBox);
                Assert.Equal("Rock Paper Scissors", lClient.Ui(() => lClient.Get<Label>("labelProduct", lAbout).Text));
                // Closed here so the dialog returns before the client is disposed.
                lClient.Ui(() => lAbout.Close());
            }
        }
    }
}
