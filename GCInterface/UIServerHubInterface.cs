using System.Threading;
using System.Windows.Forms;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Puts the server hub interface on a form: the hub's events come again as this control's
    /// ServerHubInterfaceEvent, on the thread that made the control.
    /// </summary>
    public class UIServerHubInterface : UserControl
    {
        public event ServerHubInterfaceDelegate ServerHubInterfaceEvent;

        private readonly SynchronizationContext m_Context;
        private readonly ServerHubInterface m_ServerHubInterface = ServerHubInterface.Instance();

        public UIServerHubInterface()
        {
            m_Context = UIContext.Current();
            m_ServerHubInterface.ServerHubInterfaceEvent += Relay;
        }

        public ServerHubInterface ServerHubInterface
        {
            get { return m_ServerHubInterface; }
        }

        private void Relay(object aSender, ServerHubInterfaceEventArgs aMessage)
        {
            m_Context.Post(aState =>
            {
                if (!IsDisposed && ServerHubInterfaceEvent != null)
                {
                    ServerHubInterfaceEvent(aSender, aMessage);
                }
            }, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ServerHubInterface.ServerHubInterfaceEvent -= Relay;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The UI thread's context, whether or not a message loop already runs on it.
    /// </summary>
    internal static class UIContext
    {
        public static SynchronizationContext Current()
        {
            return SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
        }
    }
}
