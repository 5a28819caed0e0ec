/*
 * Holds, as one lazily created instance, where the server hub is according to the root server.
 * Fetch downloads an XML document from the URL in the app settings and reads the hub's address and
 * port from it. It records whether that worked, so callers read ServerRootReachable before using
 * the address.
 */
using System;
using System.Configuration;
using System.Net;
using System.Xml;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// What the root server says: where the server hub is. The root's address is the program's
    /// setting ServerRootURL.
    /// </summary>
    public class ServerRootConfig
    {
        private static ServerRootConfig s_Instance;
        private static readonly object s_Lock = new object();

        private bool m_bServerRootReachable;
        private string m_szServerHubAddress = "";
        private int m_ServerHubPort;

        private ServerRootConfig()
        {
        }

        /// <summary>
        /// The one config; the first call fetches the root.
        /// </summary>
        public static ServerRootConfig Instance()
        {
            lock (s_Lock)
            {
                if (s_Instance == null)
                {
                    s_Instance = new ServerRootConfig();
                    // The first Instance call fetches while holding s_Lock, so it and any
                    // concurrent Instance call can wait up to the request timeout.
                    s_Instance.Fetch();
                }
                return s_Instance;
            }
        }

        public bool ServerRootReachable
        {
            get { return m_bServerRootReachable; }
        }

        public string ServerHubAddress
        {
            get { return m_szServerHubAddress; }
        }

        public int ServerHubPort
        {
            get { return m_ServerHubPort; }
        }

        /// <summary>
        /// Fetches ServerRoot.xml again; true when the root answered with the hub's address.
        /// </summary>
        public bool Fetch()
        {
            string lURL = ConfigurationManager.AppSettings["ServerRootURL"];
            try
            {
                HttpWebRequest lRequest = (HttpWebRequest)WebRequest.Create(lURL);
                // The response has to come within 5000 ms, or GetResponse throws and the root
                // counts as unreachable.
                lRequest.Timeout = 5000;
                XmlDocument lDocument = new XmlDocument();
                using (WebResponse lResponse = lRequest.GetResponse())
                {
                    lDocument.Load(lResponse.GetResponseStream());
                }
                // A missing node makes SelectSingleNode return null, and the exception that
                // follows lands in the catch below. If the port fails to parse, the address has
                // already been replaced.
                m_szServerHubAddress = lDocument.SelectSingleNode("/ServerRoot/ServerHubAddress").InnerText;
                m_ServerHubPort = int.Parse(lDocument.SelectSingleNode("/ServerRoot/ServerHubPort").InnerText);
                m_bServerRootReachable = true;
            }
            catch (Exception ex)
            {
                Logger.InstanceData().LogError("Root server " + lURL + " not reachable : " + ex.Message);
                // Any failure, including a missing ServerRootURL setting, only clears the flag.
                // The last fetched address and port are kept.
                m_bServerRootReachable = false;
            }
            return m_bServerRootReachable;
        }
    }
}
