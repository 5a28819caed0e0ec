/*
 * Checks the message layer and helpers with no servers: every BinnaryMessage subclass round-trips
 * through MessageHelper, a frame split over two reads is completed, and malformed buffers are
 * refused. It also covers UniqueId equality, ArgsHelper, the XML data sets and RPSSocket events.
 * Fill and Dump build and compare messages by reflection over public, serialized fields, so new
 * messages and fields are covered without changing the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using RockPaperScissors.GCInterface;
using Xunit;

namespace RockPaperScissors.Tests
{
    public class ProtocolTests
    {
        public ProtocolTests()
        {
            // Runs before each test, so every message type is registered before any decoding.
            BinaryMessageFactory.RegisterAll();
        }

        [Fact]
        public void EveryMessageSurvivesSendAndReceiveWithAllItsFields()
        {
            Type[] lTypes = typeof(BinnaryMessage).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BinnaryMessage))).ToArray();
            // One subclass is required for each BinnaryMessageID value, so an id without a class,
            // or a class without an id, fails here.
            Assert.Equal(Enum.GetValues(typeof(BinnaryMessageID)).Length, lTypes.Length);
            BinnaryMessage[] lSent = lTypes.Select(t => (BinnaryMessage)Fill(t)).ToArray();

            BinnaryMessage[] lReceived = null;
            // All the messages are packed into one buffer and decoded in one ProcessData call, so
            // frames that follow each other back to back are tested too.
            byte[] lData = new MessageHelper(false).SendMessage(lSent);
            Assert.True(new MessageHelper(false).ProcessData(null, lData, lData.Length, ref lReceived));

            // Dump turns each message into text that lists every serialized field, so any field
            // that is lost or changed shows up in the comparison.
            Assert.Equal(lSent.Select(Dump), lReceived.Select(Dump));
        }

        [Fact]
        public void FrameSplitOverTwoReadsIsKeptAndCompleted()
        {
            MessageHelper lHelper = new MessageHelper(false);
            byte[] lData = lHelper.SendMessage(new MsgSendMessagePush("hello"), new MsgRoundDonePush());
            BinnaryMessage[] lMessages = null;

            // Given only the first 5 bytes, ProcessData must succeed but return no messages,
            // keeping the partial frame in the helper.
            Assert.True(lHelper.ProcessData(null, lData, 5, ref lMessages));
            Assert.Null(lMessages);
            byte[] lRest = lData.Skip(5).ToArray();
            // The rest goes to the same helper, which must join it with the bytes it kept and
            // return both messages in order.
            Assert.True(lHelper.ProcessData(null, lRest, lRest.Length, ref lMessages));

            Assert.Equal("hello", ((MsgSendMessagePush)lMessages[0]).Message);
            Assert.IsType<MsgRoundDonePush>(lMessages[1]);
        }

        [Theory]
        [InlineData(new byte[] { 0, 0, 0, 0, 0x39, 0x30, 0, 0 })]          // unknown id
        [InlineData(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 7, 0, 0, 0 })]    // negative length
        [InlineData(new byte[] { 1, 0, 0, 0, 104, 0, 0, 0, 1 })]           // string cut off
        [InlineData(new byte[] { 2, 0, 0, 0, 9, 0, 0, 0, 0, 0 })]          // bytes left over
        public void BadDataIsRefused(byte[] aData)
        {
            BinnaryMessage[] lMessages = null;
            // Each buffer must make ProcessData return false; an exception would also fail the
            // test.
            Assert.False(new MessageHelper(false).ProcessData(null, aData, aData.Length, ref lMessages));
        }

        [Fact]
        public void UniqueIdsCompareByValueAndTakeNull()
        {
            object lTag = new UniqueId(5);
            // The cast from object makes == use UniqueId's operator, so equal values must compare
            // equal even though the objects differ.
            Assert.True((UniqueId)lTag == new UniqueId(5));
            Assert.True(new UniqueId(5) != new UniqueId(6));
            // Null works on either side: a value is never equal to null, and null equals null.
            Assert.False(new UniqueId(5) == null);
            Assert.True((UniqueId)null == null);
        }

        [Theory]
        [InlineData("connect", "localhost:6905")]
        [InlineData("other", null)]
        public void ArgsHelperFindsNameEqualsValue(string aName, string aValue)
        {
            // Only name=value arguments are matched; "-x" has no '=', and a name that is not
            // present gives null.
            Assert.Equal(aValue, new ArgsHelper(new[] { "-x", "connect=localhost:6905" }).GetValue(aName));
        }

        [Fact]
        public void FavoritesAndBuddiesAreWrittenAndReadBackAsXml()
        {
            string lFile = Path.GetTempFileName();
            ServerData lServers = new ServerData();
            lServers.ServerDataTable.AddServerDataTableRow("localhost", 6905, "One");
            // A row that is added and then removed before writing must not reach the file, so
            // exactly one row is read back.
            lServers.ServerDataTable.RemoveServerDataTableRow(lServers.ServerDataTable.AddServerDataTableRow("gone", 1, "Gone"));
            lServers.WriteXml(lFile);
            ServerData lRead = new ServerData();
            lRead.ReadXml(lFile);
            Assert.Equal(1, lRead.ServerDataTable.Count);
            Assert.Equal(new object[] { "localhost", 6905, "One" },
                new object[] { lRead.ServerDataTable[0].IPAdress, lRead.ServerDataTable[0].PortNumber, lRead.ServerDataTable[0].Name });

            Buddies lBuddies = new Buddies();
            lBuddies.BuddiesTable.AddBuddiesTableRow("Bot");
            lBuddies.WriteXml(lFile);
            Buddies lReadBuddies = new Buddies();
            lReadBuddies.ReadXml(lFile);
            Assert.Equal("Bot", lReadBuddies.BuddiesTable[0].Name);
            File.Delete(lFile);
        }

        [Fact]
        public void SocketTalksToAListenerAndTellsLossAndDispose()
        {
            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            RPSSocket lSocket = new RPSSocket("Test");
            string lReceived = null;
            ManualResetEvent lArrived = new ManualResetEvent(false), lLost = new ManualResetEvent(false), lDisposed = new ManualResetEvent(false);
            // Only the first aLength bytes of the buffer hold the received data.
            lSocket.DataArrived += (s, aData, aLength) => { lReceived = Encoding.ASCII.GetString(aData, 0, aLength); lArrived.Set(); };
            lSocket.ConnectionLost += s => lLost.Set();
            lSocket.DisposedSocket += s => lDisposed.Set();

            Assert.True(lSocket.Connect("localhost", lPort));
            // Disposing the accepted peer closes the connection, which must raise ConnectionLost.
            using (TcpClient lPeer = lListener.AcceptTcpClient())
            {
                lPeer.GetStream().Write(Encoding.ASCII.GetBytes("ping"), 0, 4);
                Assert.True(lArrived.WaitOne(5000));
                Assert.Equal("ping", lReceived);
            }
            Assert.True(lLost.WaitOne(5000));
            lSocket.Dispose();
            Assert.True(lDisposed.WaitOne(5000));

            lListener.Stop();
            // Once the listener has stopped, Connect to the same port must return false.
            Assert.False(new RPSSocket("Nobody").Connect("localhost", lPort));
        }

        /// <summary>
        /// Builds a value of aType with every part set: fixed values for strings, bool, the integer
        /// types, DateTime and TimeSpan; an enum's second value; two-element arrays; and for any
        /// other type, a new instance whose public, serialized fields are filled recursively.
        /// </summary>
        private static object Fill(Type aType)
        {
            if (aType == typeof(string)) return "text";
            if (aType == typeof(bool)) return true;
            if (aType == typeof(int)) return 7;
            if (aType == typeof(long)) return 8L;
            if (aType == typeof(ulong)) return 9UL;
            if (aType == typeof(DateTime)) return new DateTime(2026, 12, 13, 10, 20, 30);
            if (aType == typeof(TimeSpan)) return TimeSpan.FromSeconds(12);
            // Takes index 1, not 0, so a field that fell back to its default would show in the
            // comparison; this needs at least two enum values.
            if (aType.IsEnum) return Enum.GetValues(aType).GetValue(1);
            if (aType.IsArray)
            {
                Array lArray = Array.CreateInstance(aType.GetElementType(), 2);
                for (int i = 0; i < 2; i++) lArray.SetValue(Fill(aType.GetElementType()), i);
                return lArray;
            }
            // UniqueId is built with its int constructor; any other type needs a public
            // parameterless constructor for Activator.
            object lObject = aType == typeof(UniqueId) ? new UniqueId(0) : Activator.CreateInstance(aType);
            foreach (FieldInfo lField in aType.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsNotSerialized))
            {
                lField.SetValue(lObject, Fill(lField.FieldType));
            }
            return lObject;
        }

        /// <summary>
        /// Writes a value as text recursively: simple values through string concatenation, arrays
        /// as [a,b], and other objects as TypeName{field=value,...} over the same fields that Fill
        /// sets.
        /// </summary>
        private static string Dump(object aValue)
        {
            if (aValue == null || aValue is string || aValue.GetType().IsPrimitive || aValue.GetType().IsEnum || aValue is DateTime || aValue is TimeSpan)
            {
                return "" + aValue;
            }
            if (aValue is Array)
            {
                return "[" + string.Join(",", ((Array)aValue).Cast<object>().Select(Dump)) + "]";
            }
            return aValue.GetType().Name + "{" + string.Join(",", aValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => !f.IsNotSerialized).Select(f => f.Name + "=" + Dump(f.GetValue(aValue)))) + "}";
        }
    }
}
