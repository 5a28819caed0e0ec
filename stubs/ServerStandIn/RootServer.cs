// Stand-in for the root server, which this project does not hold: it serves ServerRoot.xml,
// which names the hub, over HTTP.
using System;
using System.Net;
using System.Text;
using RockPaperScissors.GCInterface;

namespace RockPaperScissors.ServerStandIn
{
    public class RootServer
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly byte[] m_ServerRoot;

        public RootServer(int aPort, string aHubAddress, int aHubPort)
        {
            m_Listener.Prefixes.Add("http://localhost:" + aPort + "/");
            m_ServerRoot = Encoding.UTF8.GetBytes("<ServerRoot><ServerHubAddress>" + aHubAddress
                + "</ServerHubAddress><ServerHubPort>" + aHubPort + "</ServerHubPort></ServerRoot>");
        }

        public void Start()
        {
            m_Listener.Start();
            new RPSThread("Root Server", Serve).Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext lContext = m_Listener.GetContext();
                    if (lContext.Request.Url.AbsolutePath == "/ServerRoot.xml")
                    {
                        lContext.Response.ContentType = "text/xml";
                        lContext.Response.OutputStream.Write(m_ServerRoot, 0, m_ServerRoot.Length);
                    }
                    else
                    {
                        lContext.Response.StatusCode = 404;
                    }
                    lContext.Response.Close();
                }
            }
            catch (Exception ex)
            {
                // Stop closes the listener, which ends the wait for a request.
                Logger.InstanceData().LogInfo("Root server stopped : " + ex.Message);
            }
        }
    }
}
