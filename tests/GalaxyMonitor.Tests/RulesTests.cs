// The rules the plug-in rests on: SIA frames, panel models, panel settings, event filtering by
// settings and rights.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.SIA;
using TORDABEX.SIA.Constants;
using VideoOS.Platform;
using Xunit;
using GalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModel;
using GalaxyModelCodes = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModelCodes;
using IGalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.IGalaxyModel;
using static TORDABEX.SIA.SIACommands;
using Kinds = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions;

namespace GalaxyMonitor.Tests
{
    [Collection(PluginCollection.Name)]
    public class RulesTests
    {
        /// <summary>
        /// Parsing later in this class reads this payload as hour 12, minute 34, group 01, user
        /// 001, event code BA and zone 1001; its 25 characters give a 28-byte frame.
        /// </summary>
        private const string EventData = "ti12:34/ri01/id001/BA1001";

        [Fact]
        public void Sia_frame_has_length_and_ack_header_and_checksum_and_reads_back()
        {
            // The second out value is the error text, which the first assertion ignores because
            // creation must succeed.
            Assert.True(SIAMessageBuilder.CreateMessage(BlockCodes.NewEvent, EventData, out byte[] frame, out _));
            // The frame is one length byte, one block-code byte, the data, then one checksum byte,
            // so it is the data length plus 3.
            Assert.Equal(EventData.Length + 3, frame.Length);
            // The length byte holds the data length plus 64: for this payload, 25 + 64 = 89.
            Assert.Equal(EventData.Length + 64, frame[0]);
            Assert.Equal((byte)BlockCodes.NewEvent, frame[1]);
            // The checksum starts at 0xFF and XORs every earlier byte, header included, so a
            // single flipped bit anywhere changes it.
            Assert.Equal((byte)frame.Take(frame.Length - 1).Aggregate(0xFF, (x, b) => x ^ b), frame[frame.Length - 1]);
            // With false as the first argument the header has no 64 added, so an empty Ack frame
            // starts with 0.
            SIAMessageBuilder.CreateMessage(false, BlockCodes.Ack, null, out byte[] ack, out _);
            Assert.Equal(new byte[] { 0, (byte)BlockCodes.Ack, 0xFF ^ (byte)BlockCodes.Ack }, ack);

            var message = new SIAMessage(frame);
            Assert.True(message.CheckChecksum(out _, out _));
            Assert.Equal(BlockCodes.NewEvent, message.BlockCode);
            Assert.Equal(EventData, message.DataAsString);

            // The frame is cloned so the untouched original stays valid for the checks above.
            byte[] corrupted = (byte[])frame.Clone();
            // Byte 5 lies inside the data, since data starts at byte 2, so only the checksum can
            // reveal the change.
            corrupted[5] ^= 0x01;
            Assert.False(new SIAMessage(corrupted).CheckChecksum(out _, out _));
            // Parse reports a bad checksum by returning false with a message, not by throwing.
            Assert.False(new SIAMessage(corrupted).Parse(out string error));
            Assert.NotEmpty(error);

            Assert.False(SIAMessageBuilder.CreateMessage(BlockCodes.EventDescriptor, new string('x', 64), out _, out error)); // no room in the header
            Assert.NotEmpty(error);
            // This two-byte frame has no data and no checksum byte, yet ToString still returns
            // readable text.
            Assert.Contains("block code", new SIAMessage(new byte[] { 0x40, (byte)BlockCodes.Ack }).ToString()); // a truncated frame is logged
        }

        [Fact]
        public void Sia_event_parse_reads_time_group_user_code_zone_and_refuses_unknown_codes()
        {
            // Each call rebuilds the frame from the same payload, so these checks do not depend on
            // the earlier test.
            SIAMessageBuilder.CreateMessage(BlockCodes.NewEvent, EventData, out byte[] frame, out _);
            var message = new SIAMessage(frame);
            Assert.True(message.Parse(out string error), error);
            Assert.Equal(("12", "34", "01", "001"), (message.Hour, message.Minute, message.GroupNumber, message.UserNumber));
            Assert.Equal(("BA", SIAEvents.EventTypes.Burglary_Alarm, "1001"), (message.EventCode, message.EventType, message.ZoneNumber));

            // Parse also accepts data that is only the event code and zone, and a zone of two
            // digits.
            foreach (var (data, zone) in new[] { ("BA1001", "1001"), ("ti12:34/ri01/id001/BA12", "12") }) // no time, a short zone
            {
                SIAMessageBuilder.CreateMessage(BlockCodes.NewEvent, data, out byte[] shortFrame, out _);
                var parsed = new SIAMessage(shortFrame);
                Assert.True(parsed.Parse(out error), error);
                Assert.Equal(("BA", zone), (parsed.EventCode, parsed.ZoneNumber));
            }

            SIAMessageBuilder.CreateMessage(BlockCodes.NewEvent, "ti12:34/ri01/id001/ZZ1001", out byte[] unknown, out _);
            // An unknown event code makes Parse throw ApplicationException instead of returning
            // false with an error.
            Assert.Throws<ApplicationException>(() => new SIAMessage(unknown).Parse(out _));
        }

        [Fact]
        public void Builtin_models_list_their_ids_and_convert_them_to_panel_numbers()
        {
            // GD048 is one of the built-in models, so no config file is needed for these lists.
            IGalaxyModel gd48 = GalaxyModel.GetModel(GalaxyModelCodes.GD048);
            Assert.Equal((8, 48, 24), (gd48.GetGroups().Count, gd48.GetZones().Count, gd48.GetOutputs().Count));
            Assert.Equal(("A1", "1001", "1001"), (gd48.GetGroups()[0], gd48.GetZones()[0], gd48.GetOutputs()[0]));
            // Zone and output ids of this model map to panel numbers, the first id 1001 giving 1.
            Assert.Equal((1, 1), (gd48.ConvertZoneIdToNumber("1001", false), gd48.ConvertOutputIdToNumber("1001", false)));
            Assert.NotNull(GalaxyModel.GetModel(GalaxyModelCodes.Generic));

            IGalaxyModel flex = GalaxyModel.GetModel(GalaxyModelCodes.FX050);
            // Every listed FX050 id is converted, so a single bad mapping lowers the distinct
            // counts below.
            List<int> zones = flex.GetZones().Select(z => flex.ConvertZoneIdToNumber(z, false)).ToList();
            List<int> outputs = flex.GetOutputs().Select(o => flex.ConvertOutputIdToNumber(o, false)).ToList();
            // 50 distinct numbers between 1 and 999 means no two zone ids collide and none maps to
            // an error value.
            Assert.Equal(50, zones.Distinct().Count(n => n > 0 && n < 1000));
            Assert.Equal(16, outputs.Distinct().Count(n => n > 0 && n < 1000));
            Assert.Equal((9, 44, 22), (flex.ConvertZoneIdToNumber("0011", false), flex.ConvertZoneIdToNumber("0034", false), flex.ConvertOutputIdToNumber("0032", false)));

            // Valid ids fit the letter's offset times 8 plus the digit: B1 = 1×8+1 = 9 and D8 =
            // 3×8+8 = 32. A letter past D, a digit past 8 or an empty id gives -1.
            Assert.Equal(new[] { 1, 9, 32, -1, -1, -1 }, new[] { "A1", "B1", "D8", "E1", "A9", "" }.Select(g => gd48.ConvertGroupIdToNumber(g)));
            // The reverse conversion returns null for 0 and 33, which lie outside this model's 32
            // groups.
            Assert.Equal(new[] { "A1", "D8", null, null }, new[] { 1, 32, 0, 33 }.Select(n => gd48.ConvertGroupNumberToId(n)));
        }

        [Fact]
        public void Models_come_from_the_GalaxyModelConfigurations_section_of_the_config_file()
        {
            GalaxyModel.GetModels(); // the process's list is read (and kept) before the file exists
            // The builder type is looked up by name because it is not public, so its methods are
            // called through reflection.
            Type builder = typeof(GalaxyModel).Assembly.GetType("TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders.ConfigurationFileBuilder");
            string path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; // the host program's config
            string hostConfig = File.ReadAllText(path);
            // A section is spliced in right after the opening tag, declaring one GD048 model with
            // two groups, one zone and one output.
            File.WriteAllText(path, hostConfig.Replace("<configuration>", @"<configuration>
  <configSections>
    <section name=""GalaxyModelConfigurations"" type=""TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders.GalaxyModelConfigurations, TORDABEX.Galaxy.Common"" />
  </configSections>
  <GalaxyModelConfigurations>
    <galaxymodels>
      <galaxymodel modelcode=""GD048"" description=""Small GD-48"" groups=""A1;A2"" zones=""1001"" outputs=""1001"" />
    </galaxymodels>
  </GalaxyModelConfigurations>"));
            try
            {
                // The builder reads the file on this call, so it sees the section written just
                // above.
                var models = (IList<IGalaxyModel>)Support.CallInternal(builder, "GetModels");
                IGalaxyModel model = Assert.Single(models);
                Assert.Equal((GalaxyModelCodes.GD048, "Small GD-48"), (model.ModelCode, model.Description));
                Assert.Equal(new[] { "A1", "A2" }, model.GetGroups());
                // Each count follows the length of its list: "A1;A2" split on ';' gives 2 groups.
                Assert.Equal((2, 1, 1), (model.GroupsCount, model.ZonesCount, model.OutputsCount));
            }
            finally
            {
                // The host config is restored in finally so a failed assertion cannot leave the
                // extra section for later tests.
                File.WriteAllText(path, hostConfig);
            }
            // Once the section is gone, the builder returns null rather than an empty list.
            Assert.Null(Support.CallInternal(builder, "GetModels"));
        }

        [Fact]
        public void Panel_settings_come_from_the_item_keys_of_its_link()
        {
            Dictionary<string, string> ethernet = Support.EthernetProperties(10005, 10002, "1234");
            GalaxySettings settings = GalaxySettings.From(ethernet);
            Assert.Equal((CommunicationModuleType.Ethernet, "127.0.0.1", 10005, 10002), (settings.CommunicationModuleType, settings.GalaxyId, settings.Ethernet_ClientPort, settings.Ethernet_ListenerPort));
            Assert.Equal(("1234", GalaxyModelCodes.GD048), (settings.ProtocolPIN, settings.ModelCode));

            Dictionary<string, string> serial = Rs232Properties("/dev/ttyGalaxy9");
            // For RS232, GalaxyId comes from the port name, and the text values are parsed into
            // the serial port enums.
            settings = GalaxySettings.From(serial);
            Assert.Equal((CommunicationModuleType.RS232, "/dev/ttyGalaxy9", 19200, 7), (settings.CommunicationModuleType, settings.GalaxyId, settings.RS232_BaudRate, settings.RS232_Databits));
            Assert.Equal((System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.Two), (settings.RS232_Parity, settings.RS232_StopBits));

            ethernet.Remove(GalaxyItemPropertiesKeys.ProtocolPin.ToString());
            // A missing key is not replaced by a default: the dictionary lookup throws
            // KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => GalaxySettings.From(ethernet));
            serial[GalaxyItemPropertiesKeys.RS232_Parity.ToString()] = "Sometimes";
            // A parity name that is not an enum member fails with ArgumentException.
            Assert.Throws<ArgumentException>(() => GalaxySettings.From(serial));
        }

        /// <summary>
        /// These are the RS232 key/value pairs of a link; numbers pass through Props' ToString, so
        /// every value reaches From as text.
        /// </summary>
        internal static Dictionary<string, string> Rs232Properties(string port) => Support.Props(
            GalaxyItemPropertiesKeys.CommunicationModule, "RS232", GalaxyItemPropertiesKeys.RS232_PortName, port,
            GalaxyItemPropertiesKeys.RS232_BaudRate, 19200, GalaxyItemPropertiesKeys.RS232_Parity, "Even",
            GalaxyItemPropertiesKeys.RS232_DataBits, 7, GalaxyItemPropertiesKeys.RS232_StopBits, "Two",
            GalaxyItemPropertiesKeys.RS232_Handshake, "None", GalaxyItemPropertiesKeys.RS232_ReadTimeout, 500,
            GalaxyItemPropertiesKeys.RS232_WriteTimeout, 500, GalaxyItemPropertiesKeys.ProtocolPin, "1234",
            GalaxyItemPropertiesKeys.GalaxyModelCode, "GD048");

        [Fact]
        public void Event_types_are_sent_unless_their_setting_turns_them_off()
        {
            // With no setting for an event type, its events are sent.
            Assert.True(GalaxyEventTypes.HasToSendEvent("BA"));
            Assert.Contains(SIAEvents.EventTypes.Burglary_Alarm, GalaxyEventTypes.GetEventsToSend());
            // Only HasToSendEvent_Burglary_Alarm is added, so the check below shows that BR, which
            // has no setting, stays on.
            using (Support.EventSetting("Burglary_Alarm", "False"))
            {
                Assert.False(GalaxyEventTypes.HasToSendEvent("BA"));
                Assert.True(GalaxyEventTypes.HasToSendEvent("BR"));
                Assert.DoesNotContain(SIAEvents.EventTypes.Burglary_Alarm, GalaxyEventTypes.GetEventsToSend());
            }
            // Disposing removes the setting, and BA is sent again, which shows the value is read
            // on each call.
            Assert.True(GalaxyEventTypes.HasToSendEvent("BA"));
        }

        [Fact]
        public void Commands_need_read_and_their_own_right_and_a_refusal_names_the_right()
        {
            // "blind" has every command right but no GENERIC_READ, so its refusals show that read
            // is checked first.
            Support.WriteConfiguration(("setter", "GENERIC_READ GALAXY_SET GALAXY_GROUP_SET"), ("unsetter", "GENERIC_READ GALAXY_UNSET"),
                ("zoner", "GENERIC_READ GALAXY_ZONE_USE"), ("outputter", "GENERIC_READ GALAXY_OUTPUT_USE"),
                ("blind", "GALAXY_SET GALAXY_UNSET GALAXY_GROUP_SET GALAXY_ZONE_USE GALAXY_OUTPUT_USE"));
            Type utils = typeof(GalaxyMonitorDefinition).Assembly.GetType("GalaxyMonitor.PluginUtils");
            // The item is named "P1" because refusal messages quote the item's name.
            var item = new Item(new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, Kinds.GalaxyMonitorKind), "P1");

            // The last element of args is the out message; reflection writes it back into the
            // array, and it is read only when access is refused.
            string Check(string method, string user, object command, bool isPanel = true)
            {
                // The panel or group check gets the two right names for set and unset; the zone
                // and output checks take only item, user and command.
                object[] args = method == "ValidatePermissions_ForPanelOrGroup"
                    ? new object[] { item, isPanel, user, command, "GALAXY_SET", "GALAXY_UNSET", null }
                    : new object[] { item, user, command, null };
                bool granted = (bool)Support.CallInternal(utils, method, args);
                string message = (string)args[args.Length - 1];
                return granted ? "granted" : message;
            }
            string Panel(string user, GroupCommands command) => Check("ValidatePermissions_ForPanelOrGroup", user, command);

            // Every set-type command needs GALAXY_SET, and the refusal names that right.
            foreach (GroupCommands set in new[] { GroupCommands.Set, GroupCommands.PartialSet, GroupCommands.ForceSet, GroupCommands.AbortSet })
            {
                Assert.Equal("granted", Panel("setter", set));
                Assert.Contains("permission GALAXY_SET refused", Panel("unsetter", set));
            }
            // Unset and SystemReset both need GALAXY_UNSET rather than GALAXY_SET.
            foreach (GroupCommands unset in new[] { GroupCommands.Unset, GroupCommands.SystemReset })
            {
                Assert.Equal("granted", Panel("unsetter", unset));
                Assert.Contains("permission GALAXY_UNSET refused", Panel("setter", unset));
            }
            Assert.Contains("permission GENERIC_READ refused", Panel("blind", GroupCommands.Set));
            Assert.Equal("granted", Panel(null, GroupCommands.Unset)); // no SID: the current user (admin)
            // With isPanel false the message refers to a group instead of a panel, still using the
            // item's name.
            Assert.Contains("to group 'P1' (permission GALAXY_UNSET refused)", Check("ValidatePermissions_ForPanelOrGroup", "setter", GroupCommands.Unset, false));

            // Omit and Unomit both need GALAXY_ZONE_USE, so output rights do not allow zone
            // commands.
            foreach (ZoneCommands zone in new[] { ZoneCommands.Omit, ZoneCommands.Unomit })
            {
                Assert.Equal("granted", Check("ValidatePermissions_ForZone", "zoner", zone));
                Assert.Contains("permission GALAXY_ZONE_USE refused", Check("ValidatePermissions_ForZone", "outputter", zone));
            }
            Assert.Contains("permission GENERIC_READ refused", Check("ValidatePermissions_ForZone", "blind", ZoneCommands.Omit));

            // Both output switches need GALAXY_OUTPUT_USE, so zone rights do not allow output
            // commands.
            foreach (OuputCommands output in new[] { OuputCommands.On, OuputCommands.Off })
            {
                Assert.Equal("granted", Check("ValidatePermissions_ForOutput", "outputter", output));
                Assert.Contains("permission GALAXY_OUTPUT_USE refused", Check("ValidatePermissions_ForOutput", "zoner", output));
            }
            Assert.Contains("permission GENERIC_READ refused", Check("ValidatePermissions_ForOutput", "blind", OuputCommands.On));
        }
    }
}
