using System;
using System.IO;
using System.Net.Sockets;
using TORDABEX.Galaxy.Common;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// TCP link to the panel at Ethernet_GalaxyIP:Ethernet_ClientPort.
    /// </summary>
    internal class EthernetModule : CommunicationModule
    {
        private readonly string host;
        private readonly int port;
        private TcpClient client;

        internal EthernetModule(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        internal override string Description => $"{host}:{port}";

        /// <summary>
        /// Connects with a time limit of DEFAULT_TIMEOUT, so an unreachable address does not
        /// block the caller for the system's connect timeout.
        /// </summary>
        internal override Stream Open()
        {
            Close();

            var tcp = new TcpClient();
            try
            {
                IAsyncResult pending = tcp.BeginConnect(host, port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(DEFAULT_TIMEOUT))
                {
                    throw new TimeoutException($"No connection to {Description} within {DEFAULT_TIMEOUT} ms");
                }
                tcp.EndConnect(pending);

                tcp.NoDelay = true;
                NetworkStream stream = tcp.GetStream();
                stream.ReadTimeout = DEFAULT_TIMEOUT;
                stream.WriteTimeout = DEFAULT_TIMEOUT;

                client = tcp;
                Logger.LogDebug(LoggerDefinitions.LogSources.EthernetModule, $"Connected to {Description}");
                return stream;
            }
            catch
            {
                tcp.Close();
                throw;
            }
        }

        /// <summary>
        /// A socket that polls readable while no request is pending has either been closed by the
        /// panel (nothing available) or holds bytes nobody asked for; in both cases the link is
        /// reopened.
        /// </summary>
        internal override bool IsReadyForRequest()
        {
            if (client == null || !client.Connected)
            {
                return false;
            }

            try
            {
                Socket socket = client.Client;
                if (socket.Poll(0, SelectMode.SelectRead))
                {
                    if (socket.Available == 0)
                    {
                        Logger.LogDebug(LoggerDefinitions.LogSources.EthernetModule, $"Link to {Description} was closed by the panel");
                    }
                    else
                    {
                        Logger.LogError(LoggerDefinitions.LogSources.EthernetModule, $"{socket.Available} unexpected bytes waiting on the link to {Description}");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.EthernetModule, $"Link to {Description} is not usable", ex);
                return false;
            }
        }

        internal override void Close()
        {
            if (client != null)
            {
                client.Close();
                client = null;
                Logger.LogDebug(LoggerDefinitions.LogSources.EthernetModule, $"Link to {Description} closed");
            }
        }
    }
}
