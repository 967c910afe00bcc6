// The Event Server's work against the panel stand-in on 127.0.0.1: map commands, rights,
// panel events, polled states and a silent panel, and the answers of GalaxiesManager, RS232
// included.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using TORDABEX.SIA;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using Xunit;
using static TORDABEX.SIA.SIACommands;
using Icons = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions.Icons;
using Kinds = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions;

namespace GalaxyMonitor.Tests
{
    /// <summary>
    /// Each test gets fresh TestPanel ids, a PanelProcess device on two free ports, and a receiver
    /// that copies the EventHeader of every NewEventCommand message into a list. A test starts the
    /// single background plug-in and sends commands through Support.Trigger or raw lines through
    /// device.Send. It reads results from GalaxiesManager's states, the stored items' MapIconKey
    /// and the collected events, waiting with Support.Until where results come later.
    /// GalaxiesManagerTests calls GalaxiesManager directly.
    /// </summary>
    [Collection(PluginCollection.Name)]
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// The key under which GalaxiesManager knows this panel: its IP address.
        /// </summary>
        private const string GalaxyId = "127.0.0.1";
        private readonly PluginFixture plugin;
        private readonly PanelProcess device;
        private readonly TestPanel panel;
        /// <summary>
        /// Filled on the receiver's side and read by the test, so every access takes lock(events).
        /// </summary>
        private readonly List<EventHeader> events = new List<EventHeader>();
        private readonly IDisposable eventReceiver;
        /// <summary>
        /// Set only by StartBackground; Dispose closes it only when a test started it.
        /// </summary>
        private BackgroundPlugin background;

        public PanelTests(PluginFixture plugin)
        {
            this.plugin = plugin;
            int[] ports = Support.FreePorts(2);
            panel = new TestPanel(ports[0], ports[1]);
            device = new PanelProcess(ports[0], "1234", ports[1]);
            eventReceiver = Support.Receive(MessageId.Server.NewEventCommand, (m, d) => { lock (events) events.Add(((EventData)m.Data).EventHeader); });
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs after every test. The background
        /// plug-in is closed first, then the receiver, then the device.
        /// </summary>
        public void Dispose()
        {
            background?.Close();
            eventReceiver.Dispose();
            device.Dispose();
        }

        private void StartBackground()
        {
            // Single fails unless the plug-in offers exactly one background plug-in.
            background = plugin.Definition.BackgroundPlugins.Single();
            background.Init();
        }

        private Item Get(Guid kind, Guid id) => Support.Get(kind, id);

        /// <summary>
        /// Fails the test when GalaxiesManager has no state for the group, instead of returning a
        /// default.
        /// </summary>
        private static GroupStates GroupState(string groupId)
        {
            Assert.True(GalaxiesManager.Instance.GetStatusOfGroup(GalaxyId, groupId, out GroupStates state));
            return state;
        }

        /// <summary>
        /// True once Support.Until sees a collected header that matches; the list is read under its
        /// lock.
        /// </summary>
        private bool EventCame(Func<EventHeader, bool> match) => Support.Until(() => { lock (events) return events.Any(match); });

        [Fact]
        public void Map_commands_reach_the_panel_and_zone_and_output_icons_follow()
        {
            using (Support.Setting("DevMode_CheckStatusForOutputState", true))
            {
                StartBackground();
                Item group = Get(Kinds.GalaxyMonitorGroupKind, panel.GroupA1);
                // Set on the panel reaches both groups, while the following commands on group A1
                // leave A2 as Set.
                Support.Trigger(Get(Kinds.GalaxyMonitorKind, panel.Id), "Set");
                Assert.Equal((GroupStates.Set, GroupStates.Set), (GroupState("A1"), GroupState("A2")));
                Support.Trigger(group, "Unset");
                Assert.Equal((GroupStates.Unset, GroupStates.Set), (GroupState("A1"), GroupState("A2")));
                Support.Trigger(group, "PartialSet");
                Assert.Equal(GroupStates.PartialSet, GroupState("A1"));

                // After Omit and On, the stored zone and output carry the matching icons, and with
                // DevMode_CheckStatusForOutputState on, the manager reports output 1001 as On.
                Support.Trigger(Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001), "Omit");
                Assert.Equal(Icons.Zone_Volume_Omit, Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001).MapIconKey);
                Support.Trigger(Get(Kinds.GalaxyMonitorOutputKind, panel.Output1001), "On");
                Assert.Equal(Icons.Output_On, Get(Kinds.GalaxyMonitorOutputKind, panel.Output1001).MapIconKey);
                Assert.True(GalaxiesManager.Instance.GetStatusOfOutput(GalaxyId, "1001", out OuputStates output, out _));
                Assert.Equal(OuputStates.On, output);
            }
        }

        [Fact]
        public void A_command_without_its_right_is_not_sent_and_clients_get_an_access_denied_notice()
        {
            StartBackground();
            var notices = new List<JObject>(); // read by field name, as the side panel reads them
            MessageCommunication communication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
            // Catches AccessDenied messages on the master site's communication; returning null
            // sends no reply. The finally block removes the filter even when an assertion fails.
            object registration = communication.RegisterCommunicationFilter((m, d, s) =>
            {
                lock (notices) notices.Add(JObject.Parse((string)m.Data));
                return null;
            }, new CommunicationIdFilter(Kinds.MessagesIds.AccessDenied));
            try
            {
                foreach (ItemNode node in plugin.Nodes) // the host closes and inits the managers again after a change
                {
                    node.ItemManager.Close();
                    node.ItemManager.Init();
                }
                // One guest command per kind; none may reach the panel, so A1 stays Unset and the
                // zone and output icons stay Guid.Empty.
                Support.Trigger(Get(Kinds.GalaxyMonitorKind, panel.Id), "Set", "guest");
                Support.Trigger(Get(Kinds.GalaxyMonitorGroupKind, panel.GroupA1), "PartialSet", "guest");
                Support.Trigger(Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001), "Omit", "guest");
                Support.Trigger(Get(Kinds.GalaxyMonitorOutputKind, panel.Output1001), "On", "guest");
                Assert.Equal(GroupStates.Unset, GroupState("A1"));
                Assert.Equal(Guid.Empty, Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001).MapIconKey);
                Assert.Equal(Guid.Empty, Get(Kinds.GalaxyMonitorOutputKind, panel.Output1001).MapIconKey);

                // There must be one notice per refused command, in the order sent, each naming the
                // panel's GalaxyId.
                Assert.Equal(new[] { "Set", "PartialSet", "Omit", "On" }, notices.Select(n => (string)n["Command"]));
                Assert.All(notices, n => Assert.Equal(GalaxyId, (string)n["GalaxyId"]));
                // Single finds the right named in each MessageText and fails if none or several
                // match. In order, the notices must name GALAXY_SET for the panel,
                // GALAXY_GROUP_SET for the group, GALAXY_ZONE_USE for the zone and
                // GALAXY_OUTPUT_USE for the output.
                Assert.Equal(new[] { "GALAXY_SET", "GALAXY_GROUP_SET", "GALAXY_ZONE_USE", "GALAXY_OUTPUT_USE" },
                    notices.Select(n => new[] { "GALAXY_SET", "GALAXY_GROUP_SET", "GALAXY_ZONE_USE", "GALAXY_OUTPUT_USE" }.Single(r => ((string)n["MessageText"]).Contains($"permission {r} refused"))));

                // The same group command as admin goes through and adds no notice, so the count
                // stays at four.
                Support.Trigger(Get(Kinds.GalaxyMonitorGroupKind, panel.GroupA1), "PartialSet", "admin");
                Assert.Equal(GroupStates.PartialSet, GroupState("A1"));
                Assert.Equal(4, notices.Count);
            }
            finally
            {
                communication.UnRegisterCommunicationFilter(registration);
            }
        }

        [Fact]
        public void Panel_events_become_platform_events_on_their_zone_unless_their_type_is_turned_off()
        {
            StartBackground();
            // The BA line below must come back as a platform event with this MessageId and the
            // text Burglary_Alarm.
            Guid burglary = GalaxyEventTypes.GetGuidId(SIAEvents.EventTypes.Burglary_Alarm);
            device.Send("event BA 1001 A1 Intruder");
            // device.Output is the failure message, so a timeout shows what the device process
            // printed.
            Assert.True(EventCame(e => e.CustomTag.Contains("Intruder")), device.Output);
            EventHeader header;
            // By now exactly one event has been collected.
            lock (events) header = events.Single();
            // The source is the stored zone 1001 item, and the tag carries the group and the zone.
            Assert.Equal((panel.Zone1001, burglary, "Burglary_Alarm"), (header.Source.FQID.ObjectId, header.MessageId, header.Message));
            Assert.Contains("Group: A1; Zone: 1001", header.CustomTag);
            Assert.Contains(burglary, plugin.Manager(Kinds.GalaxyMonitorKind).GetKnownEventTypes(CultureInfo.InvariantCulture).Select(t => t.ID));

            // With Burglary_Alarm off, the type leaves the known event types. The device must
            // report event sent twice, counting the Intruder event, so the muted line went out.
            // The later Marker event must arrive before the check that no Muted event came.
            using (Support.EventSetting("Burglary_Alarm", "False"))
            {
                Assert.DoesNotContain(burglary, plugin.Manager(Kinds.GalaxyMonitorKind).GetKnownEventTypes(CultureInfo.InvariantCulture).Select(t => t.ID));
                device.Send("event BA 1001 A1 Muted");
                Assert.True(device.WaitFor("event sent", count: 2), device.Output);
                device.Send("event BR 1001 A1 Marker");
                Assert.True(EventCame(e => e.CustomTag.Contains("Marker")), device.Output);
            }
            lock (events)
                Assert.DoesNotContain(events, e => e.CustomTag.Contains("Muted"));
        }

        [Fact]
        public void Polled_states_move_the_map_icons_and_a_silent_panel_raises_Galaxy_NoMessages()
        {
            // The using blocks end after StartBackground, so the three settings are in force only
            // while it runs.
            using (Support.Setting("DevMode_IntervalTimer_Groups", 300))
            using (Support.Setting("DevMode_IntervalTimer_Zones", 300))
            using (Support.Setting("DevMode_CheckGalaxyConnectionInterval", 500.0))
                StartBackground();
            Guid noMessages = GalaxyEventTypes.GetGuidId(SIAEvents.EventTypes.Galaxy_NoMessages);

            // Polling moves group A1 to Group_Unset and zone 1001 to the closed icon; the zone
            // line from the device then moves it to the alarm icon.
            Assert.True(Support.Until(() => Get(Kinds.GalaxyMonitorGroupKind, panel.GroupA1).MapIconKey == Icons.Group_Unset));
            Assert.True(Support.Until(() => Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001).MapIconKey == Icons.Zone_Volume_Closed_Ok));
            device.Send("zone 1001 Open");
            Assert.True(Support.Until(() => Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001).MapIconKey == Icons.Zone_Volume_Alarm));
            // While the device answers, no Galaxy_NoMessages event may have come.
            lock (events)
                Assert.DoesNotContain(events, e => e.MessageId == noMessages);

            // Disposing the device silences the panel, and the connection check must then raise
            // Galaxy_NoMessages on the panel item itself.
            device.Dispose();
            Assert.True(EventCame(e => e.MessageId == noMessages && e.Source.FQID.ObjectId == panel.Id));
        }
    }

    /// <summary>
    /// Being in the same collection keeps these direct calls on the GalaxiesManager singleton from
    /// running alongside the tests above.
    /// </summary>
    [Collection(PluginCollection.Name)]
    public class GalaxiesManagerTests
    {
        [Fact]
        public void Commands_are_Accepted_by_the_panel_Rejected_for_a_wrong_pin_and_Error_without_a_link()
        {
            Support.WriteConfiguration();
            int[] ports = Support.FreePorts(2);
            var manager = GalaxiesManager.Instance;
            Dictionary<string, string> properties = Support.EthernetProperties(ports[0], ports[1], "1234");
            CommandState state;
            try
            {
                using (new PanelProcess(ports[0], "1234", ports[1]))
                {
                    manager.Connect(GalaxySettings.From(properties));
                    // A known group gives true and Accepted.
                    Assert.True(manager.SendCommandToGroup("127.0.0.1", GroupCommands.Set, out state, "A1"));
                    Assert.Equal(CommandState.Accepted, state);
                    Assert.True(manager.SendCommandToZone("127.0.0.1", ZoneCommands.Omit, "1999", out state)); // no such zone on a GD-48
                    Assert.Equal(CommandState.Rejected, state);
                    // An unknown zone gives true with Rejected, while the unknown group Z9 gives
                    // false with Error.
                    Assert.False(manager.SendCommandToGroup("127.0.0.1", GroupCommands.Set, out state, "Z9"));
                    Assert.Equal(CommandState.Error, state);

                    // Reconnecting with pin 9999, which the device was not started with, still
                    // gives true, but the command comes back Rejected. Reconnecting with 1234
                    // leaves the link alive.
                    properties[GalaxyItemPropertiesKeys.ProtocolPin.ToString()] = "9999";
                    manager.Connect(GalaxySettings.From(properties));
                    Assert.True(manager.SendCommandToGroup("127.0.0.1", GroupCommands.Set, out state, "A1"));
                    Assert.Equal(CommandState.Rejected, state);
                    properties[GalaxyItemPropertiesKeys.ProtocolPin.ToString()] = "1234";
                    manager.Connect(GalaxySettings.From(properties));
                    Assert.True(manager.IsAlive("127.0.0.1"));
                }
                // Once the device process is disposed, commands give false with Error, and IsAlive
                // is false.
                Assert.False(manager.SendCommandToGroup("127.0.0.1", GroupCommands.Set, out state, "A1"));
                Assert.Equal(CommandState.Error, state);
                Assert.False(manager.IsAlive("127.0.0.1"));

                // The RS232 panel is keyed by its port name, and a port that does not exist gives
                // false with Error.
                manager.Connect(GalaxySettings.From(RulesTests.Rs232Properties("/dev/ttyGalaxyMissing")));
                Assert.False(manager.SendCommandToOutput("/dev/ttyGalaxyMissing", OuputCommands.On, "1001", out state));
                Assert.Equal(CommandState.Error, state);
            }
            finally
            {
                // In finally, because GalaxiesManager.Instance outlives this test and is shared
                // with the rest of the collection.
                manager.DisconnectAll();
            }
        }
    }
}
