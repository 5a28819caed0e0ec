/*
 * Carries one event from the server hub interface: its kind, the root and hub statuses at the
 * moment it was built, and a hub message. The message is set for MessageEvent and SessionChange
 * and is null for status events. A status that has not been learned yet is reported as false.
 */
using System;

namespace RockPaperScissors.GCInterface
{
    public delegate void ServerHubInterfaceDelegate(object sender, ServerHubInterfaceEventArgs aMessage);

    /// <summary>
    /// What the server hub interface tells: a status learned or changed, or a hub message.
    /// </summary>
    public class ServerHubInterfaceEventArgs : EventArgs
    {
        public enum EventType
        {
            RootServerEvent,
            ServerHubEvent,
            AliveChange,
            MessageEvent,
            SessionChange,
        }

        public EventType Event;
        public bool RootServerConnected;
        public bool ServerHubStatusConnected;
        public BinnaryMessage Message;

        public ServerHubInterfaceEventArgs(EventType aEvent, bool aRootServerConnected, bool aServerHubStatusConnected, BinnaryMessage aMessage)
        {
            Event = aEvent;
            RootServerConnected = aRootServerConnected;
            ServerHubStatusConnected = aServerHubStatusConnected;
            Message = aMessage;
        }
    }
}
