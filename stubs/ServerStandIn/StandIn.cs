// Stand-in for the root server, the server hub and two game servers, which this project does
// not hold. It lets the client run on one machine: root on http://localhost:6900, hub on 6901,
// game servers on 6905 (no password, one bot) and 6906 (password "secret").
using System;
using System.IO;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ServerStandIn
{
    public class StandIn
    {
        public readonly RootServer Root;
        public readonly HubServer Hub;
        public readonly GameServer[] GameServers;

        /// <summary>
        /// The servers, with rounds and breaks of the given lengths.
        /// </summary>
        public StandIn(TimeSpan aRoundTime, TimeSpan aBreakTime)
        {
            GameServers = new GameServer[]
            {
                new GameServer("Stand-in Server", 6905, "", true, aRoundTime, aBreakTime),
                new GameServer("Stand-in Private Server", 6906, "secret", false, aRoundTime, aBreakTime),
            };
            string lUsers = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt");
            Hub = new HubServer(6901, lUsers, GameServers);
            Root = new RootServer(6900, "localhost", 6901);
        }

        public void Start()
        {
            foreach (GameServer lServer in GameServers)
            {
                lServer.Start();
            }
            Hub.Start();
            Root.Start();
        }

        public void Stop()
        {
            Root.Stop();
            Hub.Stop();
            foreach (GameServer lServer in GameServers)
            {
                lServer.Stop();
            }
        }

        /// <summary>
        /// Carries out a typed command: "kick NAME" or "close"; false for anything else.
        /// </summary>
        public bool Command(string aLine)
        {
            foreach (GameServer lServer in GameServers)
            {
                if (aLine.StartsWith("kick "))
                {
                    lServer.Kick(aLine.Substring(5).Trim());
                }
                else if (aLine.Trim() == "close")
                {
                    lServer.CloseClients();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Arguments: round=SECONDS (20 by default) and break=SECONDS (5 by default).
        /// </summary>
        public static void Main(string[] aArgs)
        {
            ArgsHelper lArgs = new ArgsHelper(aArgs);
            StandIn lStandIn = new StandIn(
                TimeSpan.FromSeconds(int.Parse(lArgs.GetValue("round") ?? "20")),
                TimeSpan.FromSeconds(int.Parse(lArgs.GetValue("break") ?? "5")));
            BinaryMessageFactory.RegisterAll();
            Logger.InstanceData().EntryAdded += Console.WriteLine;
            lStandIn.Start();
            Console.WriteLine("Stand-in servers running. Commands: kick NAME, close, quit");
            string lLine;
            while ((lLine = Console.ReadLine()) != null && lLine.Trim() != "quit")
            {
                if (!lStandIn.Command(lLine))
                {
                    Console.WriteLine("Unknown command : " + lLine);
                }
            }
            lStandIn.Stop();
        }
    }
}
