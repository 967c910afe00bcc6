/*
 * Runs the plug-in's server-side work. Init subscribes to GalaxiesManager events, registers each
 * enabled panel and starts three self-rearming timers for group states, zone states and panel
 * liveness; Close undoes these in reverse order. Panel items and their settings are read again
 * from the configuration on every tick and every event rather than kept. Status ticks query each
 * enabled group or zone child and change its map icon only when the key differs. Panel events are
 * matched to a zone, group or panel item and sent as platform events through RaiseEvent, which the
 * liveness check also uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using TORDABEX.SIA;
using VideoOS.Platform;
using VideoOS.Platform.Background;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using static TORDABEX.SIA.SIACommands;
using GalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModel;

namespace GalaxyMonitor.Background
{
    /// <summary>
    /// Runs in the Event Server. It connects every enabled panel, turns the panels' events into
    /// platform events on the matching zone, group or panel, keeps the group and zone map icons in
    /// step with the panels' states and raises Galaxy_NoMessages for a panel that does not answer.
    /// </summary>
    public class GalaxyMonitorBackgroundPlugin : BackgroundPlugin
    {
        /// <summary>
        /// Holds only the timers started in Init. Close disposes them and empties the list.
        /// </summary>
        private readonly List<Timer> _timers = new List<Timer>();

        public override Guid Id => GalaxyMonitorDefinition.GalaxyMonitorBackgroundPlugin;

        public override string Name => "GalaxyMonitor BackgroundPlugin";

        public override List<EnvironmentType> TargetEnvironments => new List<EnvironmentType> { EnvironmentType.Service };

        public override void Init()
        {
            // Subscribed before any Connect. Connect starts the Ethernet listener, and an event
            // arriving with no subscriber would only be logged and lost.
            GalaxiesManager.Instance.EventReceived += GalaxyEventReceived;
            foreach (var panel in GetEnabledPanels())
            {
                // GalaxiesManager.Connect logs and returns instead of throwing, and the command
                // link opens on the first request. A panel that is down does not stop this loop,
                // and "connected" here means registered.
                GalaxiesManager.Instance.Connect(panel.Value);
                Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Galaxy '{panel.Key.Name}' ({panel.Value.GalaxyId}) connected");
            }

            GalaxySettings defaults = GalaxySettings.Default;
            StartTimer(UpdateGroupsStatus, defaults.DevMode_IntervalTimer_Groups);
            StartTimer(UpdateZonesStatus, defaults.DevMode_IntervalTimer_Zones);
            // The liveness interval is a TimeSpan turned into milliseconds: 30 seconds gives
            // 30000, and the cast drops any fraction.
            StartTimer(CheckGalaxiesConnection, (int)defaults.DevMode_CheckGalaxyConnectionInterval.TotalMilliseconds);
        }

        public override void Close()
        {
            // Disposing stops further runs. A run already in progress finishes, and its re-arm
            // throws ObjectDisposedException, which StartTimer swallows.
            foreach (Timer timer in _timers)
            {
                timer.Dispose();
            }
            _timers.Clear();
            // Unsubscribed before DisconnectAll, so events still arriving while panels are being
            // disconnected are not turned into platform events.
            GalaxiesManager.Instance.EventReceived -= GalaxyEventReceived;
            GalaxiesManager.Instance.DisconnectAll();
        }

        /// <summary>
        /// The timer is armed again only when the work ends, so two runs never overlap.
        /// </summary>
        private void StartTimer(Action work, int intervalMs)
        {
            Timer timer = null;
            // A due time of intervalMs with an Infinite period fires once, so the first run comes
            // one interval after Init, not at once.
            timer = new Timer(_ =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    // A failing run is logged here and still reaches the re-arm below, so one
                    // error does not stop the timer for good.
                    Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Error in {work.Method.Name}", ex);
                }
                try
                {
                    // Re-armed from the end of the work, so the interval runs from finish to next
                    // start: with 5000 ms and a 2000 ms run, starts are 7000 ms apart.
                    timer.Change(intervalMs, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                }
            }, null, intervalMs, Timeout.Infinite);
            _timers.Add(timer);
        }

        /// <summary>
        /// Enabled panel items with their settings. A panel whose settings can't be read is logged
        /// and left out.
        /// </summary>
        private List<KeyValuePair<Item, GalaxySettings>> GetEnabledPanels()
        {
            var panels = new List<KeyValuePair<Item, GalaxySettings>>();
            // Disabled items are filtered out before their settings are parsed.
            foreach (Item item in Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, GalaxyMonitorDefinition.GalaxyMonitorKind).Where(i => i.Enabled))
            {
                try
                {
                    // GalaxySettings.From may throw on bad properties. The catch keeps one panel
                    // from hiding the others, and the log repeats on every call.
                    panels.Add(new KeyValuePair<Item, GalaxySettings>(item, GalaxySettings.From(item.Properties)));
                }
                catch (Exception ex)
                {
                    Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Galaxy '{item.Name}' has wrong settings", ex);
                }
            }
            return panels;
        }

        private static List<Item> GetChildren(Item panel, Guid kind)
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, panel, kind).Where(i => i.Enabled).ToList();
        }

        private static void SetMapIcon(Item item, Guid iconKey)
        {
            // Compared first so unchanged states do not send ItemStatusChanged on every tick.
            if (item.MapIconKey != iconKey)
            {
                item.MapIconKey = iconKey;
                EventServerControl.Instance.ItemStatusChanged(item);
            }
        }

        private void UpdateGroupsStatus()
        {
            foreach (var panel in GetEnabledPanels())
            {
                foreach (Item group in GetChildren(panel.Key, GalaxyMonitorDefinition.GalaxyMonitorGroupKind))
                {
                    // The bool result is ignored. With no answer, an unknown panel or a bad id,
                    // state stays Unknown and the icon for Unknown is set.
                    GalaxiesManager.Instance.GetStatusOfGroup(panel.Value.GalaxyId, group.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId), out GroupStates state);
                    SetMapIcon(group, GalaxyMonitorCommonDefinitions.Icons.GetIconKey(state));
                }
            }
        }

        private void UpdateZonesStatus()
        {
            foreach (var panel in GetEnabledPanels())
            {
                foreach (Item zone in GetChildren(panel.Key, GalaxyMonitorDefinition.GalaxyMonitorZoneKind))
                {
                    // These starting values only satisfy ref; GetStatusOfZone resets both to
                    // Unknown before it queries.
                    ZoneStates_OpenClose openClose = ZoneStates_OpenClose.Unknown;
                    ZoneStates_OmitUnomit omitUnomit = ZoneStates_OmitUnomit.Unknown;
                    GalaxiesManager.Instance.GetStatusOfZone(panel.Value.GalaxyId, zone.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId), ref openClose, ref omitUnomit);
                    // The icon key depends on the omit state, the open/close state and the zone's
                    // configured ZoneType together.
                    SetMapIcon(zone, GalaxyMonitorCommonDefinitions.Icons.GetIconKey(omitUnomit, openClose, zone.GetProperty<ZoneType>(GalaxyItemPropertiesKeys.ZoneType)));
                }
            }
        }

        private void CheckGalaxiesConnection()
        {
            GalaxySettings defaults = GalaxySettings.Default;
            // IsAlive is false for no answer, a broken link or a panel not registered with
            // GalaxiesManager. A Reject still counts as alive.
            foreach (var panel in GetEnabledPanels().Where(p => !GalaxiesManager.Instance.IsAlive(p.Value.GalaxyId)))
            {
                Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Galaxy '{panel.Key.Name}' ({panel.Value.GalaxyId}) does not answer");
                // Raised on the panel item at every check while the panel stays silent. The text
                // fills {0} with the id, {1} with the name and {2} with local time now.
                RaiseEvent(panel.Key, SIAEvents.EventTypes.Galaxy_NoMessages, string.Format(defaults.CustomTagFormat_ForGalaxyDisconnected, panel.Value.GalaxyId, panel.Key.Name, DateTime.Now));
            }
        }

        /// <summary>
        /// The event goes to the zone whose id is the message's zone, else to the group whose
        /// number is the message's group, else, with DevMode_SendParentItemIfCantFindChildItem, to
        /// the panel. The text fills CustomTagFormat_ForSIAMessage with {0} the panel id, {1} its
        /// name, {2} the panel's time, {3} the event type, {4} the group, {5} the zone and {6} the
        /// event descriptor.
        /// </summary>
        private void GalaxyEventReceived(string galaxyId, SIAMessage message)
        {
            try
            {
                // Event codes that GalaxyEventTypes does not select are dropped before any
                // configuration is read.
                if (!GalaxyEventTypes.HasToSendEvent(message.EventCode))
                {
                    return;
                }
                // With no enabled panel of this id, FirstOrDefault gives the default pair, whose
                // Key is null.
                var panel = GetEnabledPanels().FirstOrDefault(p => p.Value.GalaxyId == galaxyId);
                if (panel.Key == null)
                {
                    Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Event {message.EventCode} from unknown Galaxy '{galaxyId}'");
                    return;
                }

                // A group number that does not parse as an int gives a null groupId, so no group
                // can match and {4} in the text is empty.
                string groupId = int.TryParse(message.GroupNumber, out int groupNumber) ? GalaxyModel.GetModel(panel.Value.ModelCode).ConvertGroupNumberToId(groupNumber) : null;
                // Zones are tried first and win over groups. Ids are compared as exact strings, so
                // the message's zone text must equal the stored id character for character.
                Item source = GetChildren(panel.Key, GalaxyMonitorDefinition.GalaxyMonitorZoneKind).FirstOrDefault(z => message.ZoneNumber != null && z.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId) == message.ZoneNumber)
                              ?? GetChildren(panel.Key, GalaxyMonitorDefinition.GalaxyMonitorGroupKind).FirstOrDefault(g => groupId != null && g.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId) == groupId);
                GalaxySettings defaults = GalaxySettings.Default;
                // The panel item is used only with this development setting; otherwise an
                // unmatched event is logged and dropped below.
                if (source == null && defaults.DevMode_SendParentItemIfCantFindChildItem)
                {
                    source = panel.Key;
                }
                if (source == null)
                {
                    Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"No item for event {message.EventCode} of Galaxy '{galaxyId}' (group {message.GroupNumber}, zone {message.ZoneNumber})");
                    return;
                }

                // The time is the message's Hour and Minute joined with a colon as received, with
                // no reformatting.
                string text = string.Format(defaults.CustomTagFormat_ForSIAMessage, galaxyId, panel.Key.Name, $"{message.Hour}:{message.Minute}", message.EventType, groupId, message.ZoneNumber, message.EventDescriptor);
                RaiseEvent(source, message.EventType, text);
            }
            catch (Exception ex)
            {
                // Any failure is logged here with the event code and the panel id, so it does not
                // reach GalaxiesManager's per-subscriber handler.
                Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Background, $"Error sending event {message.EventCode} of Galaxy '{galaxyId}'", ex);
            }
        }

        private static void RaiseEvent(Item source, SIAEvents.EventTypes eventType, string text)
        {
            // Each event gets a new Guid. Type and Message both carry the event type name, and
            // MessageId maps that type through GalaxyEventTypes.
            EventData eventData = new EventData
            {
                EventHeader = new EventHeader
                {
                    ID = Guid.NewGuid(),
                    Class = "Operational",
                    Type = eventType.ToString(),
                    Timestamp = DateTime.Now,
                    Message = eventType.ToString(),
                    MessageId = GalaxyEventTypes.GetGuidId(eventType),
                    Name = source.Name,
                    Source = new EventSource { FQID = source.FQID, Name = source.Name },
                    CustomTag = text
                }
            };
            // RelatedFqid ties the message to the source item, in addition to the Source set in
            // the header.
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.Server.NewEventCommand) { Data = eventData, RelatedFqid = source.FQID });
        }
    }
}
