/*
 * Runs the StandIn servers in this process for the tests in the "StandIn" collection, created once
 * for that collection and disposed after it, and offers helpers that wait for ServerHubInterface
 * events. The assembly attribute turns off parallel runs for every test class, so the shared
 * servers, the interface singleton and the logger serve one test at a time.
 */
using System;
using System.Threading;
using RockPaperScissors.GCInterface;
using RockPaperScissors.ServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RockPaperScissors.Tests
{
    /// <summary>
    /// The stand-in servers on their ports, in this process, with 3 s rounds and 1 s breaks.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// Public and replaced by each Start, so after a restart, tests reach the new instance
        /// through this field.
        /// </summary>
        public StandIn StandIn;

        public StandInFixture()
        {
            // Message types are registered before the servers start, so both ends can decode.
            BinaryMessageFactory.RegisterAll();
            Start();
        }

        public void Start()
        {
            StandIn = new StandIn(TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(1));
            StandIn.Start();
        }

        public void Dispose()
        {
            StandIn.Stop();
        }

        /// <summary>
        /// The first event of the server hub interface that matches, told after aAction runs;
        /// null when none came in 10 s.
        /// </summary>
        public static ServerHubInterfaceEventArgs WaitEvent(Func<ServerHubInterfaceEventArgs, bool> aMatch, Action aAction = null)
        {
            ServerHubInterfaceEventArgs lFound = null;
            ManualResetEvent lSeen = new ManualResetEvent(false);
            ServerHubInterfaceDelegate lHandler = (aSender, aArgs) =>
            {
                // The null check keeps the first match, so later matching events cannot replace
                // it.
                if (lFound == null && aMatch(aArgs))
                {
                    lFound = aArgs;
                    lSeen.Set();
                }
            };
            ServerHubInterface.Instance().ServerHubInterfaceEvent += lHandler;
            if (aAction != null)
            {
                aAction();
            }
            // Waits up to 10 s; on timeout lFound stays null, which callers check with
            // Assert.NotNull.
            lSeen.WaitOne(10000);
            // Removed whether or not a match came, so handlers do not pile up on the singleton
            // across waits.
            ServerHubInterface.Instance().ServerHubInterfaceEvent -= lHandler;
            return lFound;
        }

        public static ServerHubInterfaceEventArgs WaitHub(bool aConnected)
        {
            // Matches only hub status events whose connected flag equals aConnected.
            return WaitEvent(a => a.Event == ServerHubInterfaceEventArgs.EventType.ServerHubEvent && a.ServerHubStatusConnected == aConnected);
        }
    }

    /// <summary>
    /// Binds this fixture to the name used in the test classes' Collection attribute.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
