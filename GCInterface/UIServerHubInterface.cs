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

        private readonly UIThreadPoster m_Poster = new UIThreadPoster();
        private readonly ServerHubInterface m_ServerHubInterface = ServerHubInterface.Instance();

        public UIServerHubInterface()
        {
            m_ServerHubInterface.ServerHubInterfaceEvent += Relay;
        }

        public ServerHubInterface ServerHubInterface
        {
            get { return m_ServerHubInterface; }
        }

        private void Relay(object aSender, ServerHubInterfaceEventArgs aMessage)
        {
            m_Poster.Post(delegate
            {
                if (!IsDisposed && ServerHubInterfaceEvent != null)
                {
                    ServerHubInterfaceEvent(aSender, aMessage);
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ServerHubInterface.ServerHubInterfaceEvent -= Relay;
                m_Poster.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
