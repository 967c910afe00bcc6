using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORDABEX.Galaxy.Common;
using TORDABEX.SIA;
using TORDABEX.SIA.Constants;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// Accepts the panels' event connections on one TCP port (Ethernet_ListenerPort) and reads
    /// their frames: every valid frame is acknowledged; an Id block gives the account of the
    /// connection; a NewEvent or OldEvent block is parsed into an event that waits for its
    /// EventDescriptor block, and is raised when the descriptor comes, when the next event comes,
    /// when the connection ends, or when the panel sends nothing more for DESCRIPTOR_WAIT ms.
    /// </summary>
    internal class GalaxyListener
    {
        /// <summary>
        /// How long a parsed event waits for its EventDescriptor block before it is raised alone.
        /// </summary>
        private const int DESCRIPTOR_WAIT = 3000;

        /// <summary>
        /// Time limit for the rest of a frame once its first byte came, and for writing an Ack.
        /// </summary>
        private const int FRAME_TIMEOUT = 5000;

        private const int POLL_INTERVAL_MICROSECONDS = 200 * 1000;

        private const int ACCEPT_RETRY_DELAY = 500;

        private readonly Func<int, IPAddress, string> resolveGalaxyId;
        private readonly Action<string, SIAMessage> raiseEvent;
        private readonly List<TcpClient> connections = new List<TcpClient>();
        private readonly IPAddress address;
        private TcpListener listener;
        private Thread acceptThread;
        private volatile bool stopping;

        /// <param name="resolveGalaxyId">Gives the panel id for (listener port, sender address),
        /// or null when no panel uses the port.</param>
        /// <param name="raiseEvent">Called with (panel id, event) on the connection's thread.</param>
        /// <param name="address">Address to listen on: loopback for a panel on this machine, else
        /// all addresses.</param>
        internal GalaxyListener(int port, IPAddress address, Func<int, IPAddress, string> resolveGalaxyId, Action<string, SIAMessage> raiseEvent)
        {
            Port = port;
            this.address = address;
            this.resolveGalaxyId = resolveGalaxyId;
            this.raiseEvent = raiseEvent;
        }

        internal int Port { get; }

        /// <summary>
        /// Starts listening on the address. Throws SocketException when the port cannot be
        /// bound.
        /// </summary>
        internal void Start()
        {
            listener = new TcpListener(address, Port);
            listener.Start();

            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = $"GalaxyListener {Port}" };
            acceptThread.Start();
            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyListener, $"Listening for galaxy events on port {Port}");
        }

        /// <summary>
        /// Stops accepting and closes the open connections; their pending events are raised by
        /// their threads as the connections end.
        /// </summary>
        internal void Stop()
        {
            stopping = true;
            listener?.Stop();

            lock (connections)
            {
                foreach (TcpClient connection in connections)
                {
                    connection.Close();
                }
                connections.Clear();
            }
            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyListener, $"Listener on port {Port} stopped");
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient connection;
                try
                {
                    connection = listener.AcceptTcpClient();
                }
                catch (SocketException ex) when (!stopping)
                {
                    // A connection that failed while being accepted; the listener itself goes on.
                    Logger.LogError(LoggerDefinitions.LogSources.GalaxyListener, $"Listener on port {Port}: accept failed ({ex.SocketErrorCode}), still listening");
                    Thread.Sleep(ACCEPT_RETRY_DELAY);
                    continue;
                }
                catch (Exception ex)
                {
                    if (!stopping)
                    {
                        Logger.LogException(LoggerDefinitions.LogSources.GalaxyListener, $"Listener on port {Port} stopped accepting", ex);
                    }
                    return;
                }

                lock (connections)
                {
                    connections.Add(connection);
                }
                var thread = new Thread(() => HandleConnection(connection)) { IsBackground = true, Name = $"GalaxyListener {Port} connection" };
                thread.Start();
            }
        }

        private void HandleConnection(TcpClient connection)
        {
            IPEndPoint remote = null;
            IPAddress remoteAddress = null;
            string accountId = null;
            SIAMessage pending = null;
            DateTime pendingSince = DateTime.MinValue;

            try
            {
                remote = (IPEndPoint)connection.Client.RemoteEndPoint;
                remoteAddress = remote.Address.IsIPv4MappedToIPv6 ? remote.Address.MapToIPv4() : remote.Address;
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: connection from {remote}");

                NetworkStream stream = connection.GetStream();
                stream.ReadTimeout = FRAME_TIMEOUT;
                stream.WriteTimeout = FRAME_TIMEOUT;
                Socket socket = connection.Client;

                while (!stopping)
                {
                    // Wait for the next frame without a read timeout, so an idle connection stays
                    // open, while a pending event is not held back longer than DESCRIPTOR_WAIT.
                    if (!socket.Poll(POLL_INTERVAL_MICROSECONDS, SelectMode.SelectRead))
                    {
                        if (pending != null && (DateTime.UtcNow - pendingSince).TotalMilliseconds >= DESCRIPTOR_WAIT)
                        {
                            Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: no descriptor from {remote} for the pending event");
                            Raise(pending, remoteAddress, accountId);
                            pending = null;
                        }
                        continue;
                    }

                    SIAMessage frame = SIAFrameTransport.ReadFrame(stream);
                    if (frame == null)
                    {
                        break;
                    }

                    byte checksum;
                    string checksumMessage;
                    if (!frame.CheckChecksum(out checksum, out checksumMessage))
                    {
                        Logger.LogError(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: frame <<{frame.RawMessageAsString}>> from {remote} rejected: {checksumMessage}");
                        SIAFrameTransport.WriteFrame(stream, BlockCodes.Reject, null);
                        continue;
                    }

                    SIAFrameTransport.WriteFrame(stream, BlockCodes.Ack, null);

                    switch (frame.BlockCode)
                    {
                        case BlockCodes.Id:
                            accountId = frame.DataAsString;
                            Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: {remote} is account {accountId}");
                            break;

                        case BlockCodes.NewEvent:
                        case BlockCodes.OldEvent:
                            if (pending != null)
                            {
                                Raise(pending, remoteAddress, accountId);
                            }
                            pending = ParseEvent(frame, remote, accountId);
                            pendingSince = DateTime.UtcNow;
                            break;

                        case BlockCodes.EventDescriptor:
                            if (pending != null)
                            {
                                pending.EventDescriptor = frame.DataAsString;
                                Raise(pending, remoteAddress, accountId);
                                pending = null;
                            }
                            else
                            {
                                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: descriptor '{frame.DataAsString}' from {remote} follows no parsed event");
                            }
                            break;

                        default:
                            Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: block {frame.BlockCode} '{frame.DataAsString}' from {remote} acknowledged, not used");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!stopping)
                {
                    Logger.LogException(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: connection from {remote} failed", ex);
                }
            }
            finally
            {
                lock (connections)
                {
                    connections.Remove(connection);
                }
                connection.Close();
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: connection from {remote} ended");
            }

            if (pending != null)
            {
                Raise(pending, remoteAddress, accountId);
            }
        }

        /// <summary>
        /// Returns the parsed event, or null (logged) when the data cannot be parsed, for example
        /// an event code the SIA library does not know.
        /// </summary>
        private SIAMessage ParseEvent(SIAMessage frame, IPEndPoint remote, string accountId)
        {
            frame.GalaxyEndPoint = remote;
            try
            {
                string error;
                if (frame.Parse(out error))
                {
                    return frame;
                }
                Logger.LogError(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: event <<{frame.DataAsString}>> from {remote} (account {accountId}) skipped: {error}");
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: event <<{frame.DataAsString}>> from {remote} (account {accountId}) skipped", ex);
            }
            return null;
        }

        private void Raise(SIAMessage message, IPAddress remoteAddress, string accountId)
        {
            if (message == null)
            {
                return;
            }

            string galaxyId = resolveGalaxyId(Port, remoteAddress);
            if (galaxyId == null)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxyListener, $"Port {Port}: no galaxy is connected for event <<{message.DataAsString}>> from {remoteAddress}, skipped");
                return;
            }

            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyListener, $"Galaxy {galaxyId} (account {accountId}): event {message.EventCode} group {message.GroupNumber} zone {message.ZoneNumber} user {message.UserNumber} '{message.EventDescriptor}'");
            raiseEvent(galaxyId, message);
        }
    }
}
