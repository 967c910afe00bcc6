using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.SIA;
using TORDABEX.SIA.Constants;
using static TORDABEX.SIA.SIACommands;
using CommunicationModuleType = TORDABEX.Galaxy.Common.Configurations.CommunicationModuleType;
using GalaxySettings = TORDABEX.Galaxy.Common.Configurations.GalaxySettings;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// Talks to every connected panel: one command link per panel, keyed by GalaxySettings.GalaxyId,
    /// and one event listener per Ethernet listener port, shared by the panels that use it.
    /// Requests are Control blocks whose data start with a Constants.Commands string; group, zone
    /// and output ids are turned into panel numbers with GalaxyModelExtensions for the panel's
    /// model. The bool results are true when the panel gave an answer (Ack, Reject or data); no
    /// answer, a broken link, an unknown panel id or an id that cannot be converted give false with
    /// CommandState.Error (status queries then give Unknown).
    /// </summary>
    public class GalaxiesManager
    {
        /// <summary>
        /// Group number that addresses the whole panel in an SA request.
        /// </summary>
        private const int WHOLE_PANEL = 0;

        private const int MAX_GROUP_NUMBER = 99;
        private const int MAX_ZONE_OR_OUTPUT_NUMBER = 999;

        private const string LAST_CHANGE_FORMAT = "yyyyMMddHHmmss";

        private readonly object sync = new object();
        private readonly Dictionary<string, GalaxyClient> clients = new Dictionary<string, GalaxyClient>();
        private readonly Dictionary<int, GalaxyListener> listeners = new Dictionary<int, GalaxyListener>();
        private long registrations;

        private GalaxiesManager()
        {
        }

        public static GalaxiesManager Instance { get; } = new GalaxiesManager();

        /// <summary>
        /// Raised on a listener thread with (panel GalaxyId, parsed event message) for each event a
        /// panel sends. An exception thrown by a subscriber is logged and does not reach the
        /// listener or the other subscribers.
        /// </summary>
        public event Action<string, SIAMessage> EventReceived;

        #region Connections

        /// <summary>
        /// Registers the panel under settings.GalaxyId, replacing (and closing) an older entry with
        /// that id, and for Ethernet starts the listener on Ethernet_ListenerPort unless one runs
        /// there already. The command link opens on the first request, so a panel that is down
        /// does not make this fail; nothing here throws.
        /// </summary>
        public void Connect(GalaxySettings settings)
        {
            if (settings == null)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, "Connect called without settings");
                return;
            }

            GalaxyClient client;
            try
            {
                client = new GalaxyClient(settings, Interlocked.Increment(ref registrations));
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy settings ({settings.CommunicationModuleType}) cannot be used, not connected", ex);
                return;
            }

            if (string.IsNullOrEmpty(client.GalaxyId))
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy settings ({settings.CommunicationModuleType}) give no galaxy id (IP or port name), not connected");
                return;
            }

            if (client.Model == null)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {client.GalaxyId}: no model with code {settings.ModelCode}, zone and output ids cannot be converted");
            }

            GalaxyClient replaced;
            lock (sync)
            {
                clients.TryGetValue(client.GalaxyId, out replaced);
                clients[client.GalaxyId] = client;

                StopUnusedListeners();
                if (settings.CommunicationModuleType == CommunicationModuleType.Ethernet)
                {
                    EnsureListener(settings.Ethernet_ListenerPort, settings.Ethernet_GalaxyIP);
                }
            }

            // Retire waits for a request in progress on the old link, so it runs outside the lock.
            replaced?.Retire();

            string link = settings.CommunicationModuleType == CommunicationModuleType.Ethernet
                ? $"Ethernet {settings.Ethernet_GalaxyIP}:{settings.Ethernet_ClientPort}, listener port {settings.Ethernet_ListenerPort}"
                : $"RS232 {settings.RS232_PortName}";
            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {client.GalaxyId} {(replaced != null ? "reconnected" : "connected")}: {link}, model {settings.ModelCode}");
        }

        public void DisconnectAll()
        {
            List<GalaxyClient> all;
            lock (sync)
            {
                all = clients.Values.ToList();
                clients.Clear();
                StopUnusedListeners();
            }

            foreach (GalaxyClient client in all)
            {
                client.Retire();
            }
            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxiesManager, $"All galaxies disconnected ({all.Count})");
        }

        /// <summary>
        /// Called under the lock. A panel at a loopback address can only reach a listener on
        /// loopback, so that is where its listener listens.
        /// </summary>
        private void EnsureListener(int port, string galaxyIP)
        {
            if (listeners.ContainsKey(port))
            {
                return;
            }
            if (port <= 0 || port > IPEndPoint.MaxPort)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Listener port {port} is not valid, no events will be received on it");
                return;
            }

            IPAddress address = IPAddress.TryParse(galaxyIP, out IPAddress ip) && IPAddress.IsLoopback(ip) ? IPAddress.Loopback : IPAddress.Any;
            var listener = new GalaxyListener(port, address, ResolveGalaxyId, RaiseEventReceived);
            try
            {
                listener.Start();
                listeners.Add(port, listener);
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, $"Listener on port {port} could not start, no events will be received on it until the next Connect", ex);
            }
        }

        /// <summary>
        /// Called under the lock.
        /// </summary>
        private void StopUnusedListeners()
        {
            var used = new HashSet<int>(clients.Values
                .Where(c => c.Settings.CommunicationModuleType == CommunicationModuleType.Ethernet)
                .Select(c => c.Settings.Ethernet_ListenerPort));

            foreach (int port in listeners.Keys.Where(p => !used.Contains(p)).ToList())
            {
                listeners[port].Stop();
                listeners.Remove(port);
            }
        }

        /// <summary>
        /// The Ethernet panel on this listener port whose Ethernet_GalaxyIP is the sender's
        /// address; when none matches, the first panel connected on the port; null when no panel
        /// uses the port.
        /// </summary>
        private string ResolveGalaxyId(int port, IPAddress remoteAddress)
        {
            List<GalaxyClient> onPort;
            lock (sync)
            {
                onPort = clients.Values
                    .Where(c => c.Settings.CommunicationModuleType == CommunicationModuleType.Ethernet && c.Settings.Ethernet_ListenerPort == port)
                    .OrderBy(c => c.RegistrationOrder)
                    .ToList();
            }

            foreach (GalaxyClient client in onPort)
            {
                if (HasAddress(client.Settings.Ethernet_GalaxyIP, remoteAddress))
                {
                    return client.GalaxyId;
                }
            }

            GalaxyClient first = onPort.FirstOrDefault();
            if (first != null)
            {
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Event from {remoteAddress} on port {port} matches no galaxy address, given to galaxy {first.GalaxyId}");
                return first.GalaxyId;
            }
            return null;
        }

        /// <summary>
        /// Compares an address text (IP, or a host name that is resolved) with the sender's
        /// address.
        /// </summary>
        private static bool HasAddress(string hostOrIp, IPAddress address)
        {
            if (string.IsNullOrEmpty(hostOrIp))
            {
                return false;
            }

            IPAddress parsed;
            if (IPAddress.TryParse(hostOrIp, out parsed))
            {
                return parsed.Equals(address);
            }

            try
            {
                return Dns.GetHostAddresses(hostOrIp).Any(a => a.Equals(address));
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy address '{hostOrIp}' cannot be resolved", ex);
                return false;
            }
        }

        /// <summary>
        /// Calls each subscriber on its own, so one that throws does not stop the others.
        /// </summary>
        private void RaiseEventReceived(string galaxyId, SIAMessage message)
        {
            Action<string, SIAMessage> handlers = EventReceived;
            if (handlers == null)
            {
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Event from galaxy {galaxyId} has no subscriber");
                return;
            }

            foreach (Action<string, SIAMessage> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(galaxyId, message);
                }
                catch (Exception ex)
                {
                    Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, $"A subscriber failed on event <<{message.DataAsString}>> from galaxy {galaxyId}", ex);
                }
            }
        }

        #endregion

        #region Requests

        /// <summary>
        /// True when the panel answers a VN (panel version) request; a Reject, also of the PIN,
        /// counts as an answer.
        /// </summary>
        public bool IsAlive(string galaxyId)
        {
            GalaxyClient client = GetClient(galaxyId, "IsAlive");
            if (client == null)
            {
                return false;
            }

            SIAMessage answer;
            CommandState state;
            bool answered = client.Request(BlockCodes.Control, Commands.GetPanelVersion, out answer, out state);
            if (answered && state == CommandState.Accepted && answer.DataAsString.StartsWith(Commands.GetPanelVersion))
            {
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId} is alive, version '{answer.DataAsString.Substring(Commands.GetPanelVersion.Length)}'");
            }
            else if (answered)
            {
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId} is alive, it answered {answer.BlockCode} to the version request");
            }
            return answered;
        }

        /// <summary>
        /// Command for the whole panel (group number 00).
        /// </summary>
        public bool SendCommandToGroup(string galaxyId, GroupCommands command, out CommandState state)
        {
            return SendGroupCommand(galaxyId, command, WHOLE_PANEL, "whole panel", out state);
        }

        /// <summary>
        /// Command for one group, by its id from the model's list ("A1" .. "D8").
        /// </summary>
        public bool SendCommandToGroup(string galaxyId, GroupCommands command, out CommandState state, string groupId)
        {
            int groupNumber = ConvertGroupId(galaxyId, groupId);
            if (groupNumber < 0)
            {
                state = CommandState.Error;
                return false;
            }
            return SendGroupCommand(galaxyId, command, groupNumber, "group " + groupId, out state);
        }

        private bool SendGroupCommand(string galaxyId, GroupCommands command, int groupNumber, string target, out CommandState state)
        {
            string data = Commands.SetUnsetReset + groupNumber.ToString("00") + ((int)command).ToString();
            return SendCommand(galaxyId, $"{command} {target}", data, out state);
        }

        public bool SendCommandToZone(string galaxyId, ZoneCommands command, string zoneId, out CommandState state)
        {
            state = CommandState.Error;
            int zoneNumber = ConvertZoneId(galaxyId, zoneId);
            if (zoneNumber < 0)
            {
                return false;
            }

            string data = Commands.OmitZones + zoneNumber.ToString("000") + ((int)command).ToString();
            return SendCommand(galaxyId, $"{command} zone {zoneId}", data, out state);
        }

        public bool SendCommandToOutput(string galaxyId, OuputCommands command, string outputId, out CommandState state)
        {
            state = CommandState.Error;
            int outputNumber = ConvertOutputId(galaxyId, outputId);
            if (outputNumber < 0)
            {
                return false;
            }

            string data = Commands.SetOutput + outputNumber.ToString("000") + ((int)command).ToString();
            return SendCommand(galaxyId, $"{command} output {outputId}", data, out state);
        }

        /// <summary>
        /// Both states are set to Unknown unless the panel answers with the zone's states.
        /// </summary>
        public bool GetStatusOfZone(string galaxyId, string zoneId, ref ZoneStates_OpenClose openClose, ref ZoneStates_OmitUnomit omitUnomit)
        {
            openClose = ZoneStates_OpenClose.Unknown;
            omitUnomit = ZoneStates_OmitUnomit.Unknown;

            int zoneNumber = ConvertZoneId(galaxyId, zoneId);
            if (zoneNumber < 0)
            {
                return false;
            }

            // Answer: ZS + zone(3) + open/close state(2) + omit state(1).
            string prefix = Commands.ZoneState + zoneNumber.ToString("000");
            string values;
            bool answered = QueryState(galaxyId, $"state of zone {zoneId}", prefix, 3, out values);
            if (values != null)
            {
                openClose = ToEnum(values.Substring(0, 2), ZoneStates_OpenClose.Unknown);
                omitUnomit = ToEnum(values.Substring(2, 1), ZoneStates_OmitUnomit.Unknown);
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: zone {zoneId} is {openClose}, {omitUnomit}");
            }
            return answered;
        }

        /// <summary>
        /// lastChange is the panel's time of the output's last change as yyyyMMddHHmmss, or empty
        /// when the panel gave no state.
        /// </summary>
        public bool GetStatusOfOutput(string galaxyId, string outputId, out OuputStates state, out string lastChange)
        {
            state = OuputStates.Unknown;
            lastChange = string.Empty;

            int outputNumber = ConvertOutputId(galaxyId, outputId);
            if (outputNumber < 0)
            {
                return false;
            }

            // Answer: OS + output(3) + state(1) + last change(14).
            string prefix = Commands.OutputState + outputNumber.ToString("000");
            string values;
            bool answered = QueryState(galaxyId, $"state of output {outputId}", prefix, 1 + LAST_CHANGE_FORMAT.Length, out values);
            if (values != null)
            {
                state = ToEnum(values.Substring(0, 1), OuputStates.Unknown);
                lastChange = values.Substring(1);
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: output {outputId} is {state} since {lastChange}");
            }
            return answered;
        }

        public bool GetStatusOfGroup(string galaxyId, string groupId, out GroupStates state)
        {
            state = GroupStates.Unknown;

            int groupNumber = ConvertGroupId(galaxyId, groupId);
            if (groupNumber < 0)
            {
                return false;
            }

            // Answer: GS + group(2) + state(1).
            string prefix = Commands.GroupState + groupNumber.ToString("00");
            string values;
            bool answered = QueryState(galaxyId, $"state of group {groupId}", prefix, 1, out values);
            if (values != null)
            {
                state = ToEnum(values, GroupStates.Unknown);
                Logger.LogDebug(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: group {groupId} is {state}");
            }
            return answered;
        }

        /// <summary>
        /// Sends a command that the panel answers with Ack or Reject.
        /// </summary>
        private bool SendCommand(string galaxyId, string what, string data, out CommandState state)
        {
            state = CommandState.Error;
            GalaxyClient client = GetClient(galaxyId, what);
            if (client == null)
            {
                return false;
            }

            SIAMessage answer;
            bool answered = client.Request(BlockCodes.Control, data, out answer, out state);
            if (answered && answer.BlockCode != BlockCodes.Ack && answer.BlockCode != BlockCodes.Reject)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({data}) got {answer.BlockCode} '{answer.DataAsString}' instead of Ack or Reject");
                state = CommandState.Error;
                return false;
            }

            if (answered)
            {
                Logger.LogInfo(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({data}) -> {state}");
            }
            else
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({data}) got no answer");
            }
            return answered;
        }

        /// <summary>
        /// Sends a state request (its data is the prefix the answer must repeat) and gives the
        /// valueLength characters that follow the prefix in the answer, or null when the panel
        /// rejected the request or did not answer with the expected data.
        /// </summary>
        private bool QueryState(string galaxyId, string what, string prefix, int valueLength, out string values)
        {
            values = null;
            GalaxyClient client = GetClient(galaxyId, what);
            if (client == null)
            {
                return false;
            }

            SIAMessage answer;
            CommandState state;
            if (!client.Request(BlockCodes.Control, prefix, out answer, out state))
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({prefix}) got no answer");
                return false;
            }

            if (state == CommandState.Rejected)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({prefix}) rejected");
                return true;
            }

            string data = answer.DataAsString;
            if (answer.BlockCode != BlockCodes.Control || data.Length != prefix.Length + valueLength || !data.StartsWith(prefix))
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {what} ({prefix}) got {answer.BlockCode} '{data}', not the expected answer");
                return false;
            }

            values = data.Substring(prefix.Length);
            return true;
        }

        /// <summary>
        /// Digits to an enum member; a text that is not a number or not a member gives unknown.
        /// </summary>
        private static T ToEnum<T>(string digits, T unknown) where T : struct
        {
            int value;
            if (int.TryParse(digits, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out value)
                && Enum.IsDefined(typeof(T), value))
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            return unknown;
        }

        #endregion

        #region Ids

        private GalaxyClient GetClient(string galaxyId, string what)
        {
            GalaxyClient client = null;
            lock (sync)
            {
                if (galaxyId != null)
                {
                    clients.TryGetValue(galaxyId, out client);
                }
            }

            if (client == null)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId} is not connected: {what} not sent");
            }
            return client;
        }

        /// <summary>
        /// Panel number of a group id, or -1 (logged) when the panel is unknown or the id is not
        /// a group id.
        /// </summary>
        private int ConvertGroupId(string galaxyId, string groupId)
        {
            GalaxyClient client = GetClient(galaxyId, "group " + groupId);
            if (client == null)
            {
                return -1;
            }

            // The group numbering is the same for every model, so it needs no model (Model may be
            // null here: the extension does not read it).
            int number = client.Model.ConvertGroupIdToNumber(groupId);
            if (number < 0 || number > MAX_GROUP_NUMBER)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: '{groupId}' is not a group id");
                return -1;
            }
            return number;
        }

        private int ConvertZoneId(string galaxyId, string zoneId)
        {
            return ConvertId(galaxyId, "zone", zoneId, (model, id) => model.ConvertZoneIdToNumber(id, false));
        }

        private int ConvertOutputId(string galaxyId, string outputId)
        {
            return ConvertId(galaxyId, "output", outputId, (model, id) => model.ConvertOutputIdToNumber(id, false));
        }

        /// <summary>
        /// Panel number of a zone or output id, or -1 (logged) when the panel or its model is
        /// unknown or the id cannot be converted.
        /// </summary>
        private int ConvertId(string galaxyId, string kind, string id, Func<IGalaxyModel, string, int> convert)
        {
            GalaxyClient client = GetClient(galaxyId, $"{kind} {id}");
            if (client == null)
            {
                return -1;
            }
            if (client.Model == null)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId} has no known model: {kind} {id} cannot be converted");
                return -1;
            }

            int number;
            try
            {
                number = convert(client.Model, id);
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: {kind} id '{id}' cannot be converted for model {client.Model.ModelCode}", ex);
                return -1;
            }

            if (number < 0 || number > MAX_ZONE_OR_OUTPUT_NUMBER)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxiesManager, $"Galaxy {galaxyId}: '{id}' is not a {kind} id of model {client.Model.ModelCode}");
                return -1;
            }
            return number;
        }

        #endregion
    }
}
