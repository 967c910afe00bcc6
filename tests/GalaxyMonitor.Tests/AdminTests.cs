// The Management Client's work through the plug-in's own managers and controls: load,
// configure a panel, edit, add and delete items, the licence gate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalaxyMonitor.Admin.ItemsUserControls;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.License.GalaxyMonitor;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using Xunit;
using GalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModel;
using GalaxyModelCodes = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModelCodes;
using IGalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.IGalaxyModel;
using Config = VideoOS.Platform.Configuration;
using Icons = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions.Icons;
using Kinds = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions;

namespace GalaxyMonitor.Tests
{
    /// <summary>
    /// Drives the ItemManager that plugin.Manager returns for each kind, the WinForms detail
    /// controls those managers build, and the items they leave in Configuration. The collection
    /// attribute makes these tests share one PluginFixture with the panel tests and keeps them from
    /// running in parallel with those tests. Controls are filled on Support.OnWinFormsThread inside
    /// a form that is already shown, and fields are reached by control name through Find. Results
    /// are read back from the store rather than the screen. Validation and Label use reflection to
    /// reach the control's non-public check and the plug-in's resource strings.
    /// </summary>
    [Collection(PluginCollection.Name)]
    public class AdminTests
    {
        /// <summary>
        /// Shared across the collection, so whatever a test leaves in the plug-in, such as a Close
        /// followed by Init, is seen by later tests.
        /// </summary>
        private readonly PluginFixture plugin;

        public AdminTests(PluginFixture plugin)
        {
            this.plugin = plugin;
        }

        [Fact]
        public void Init_gives_the_panel_node_with_group_zone_output_nodes_their_menus_and_map_icons()
        {
            // The count is taken before Close and Init and compared after them, which checks that
            // a second Init leaves the SecurityActions list the same size rather than adding to
            // it.
            int actions = plugin.Definition.SecurityActions.Count;
            plugin.Definition.Close(); // the host closes and inits the plug-in again, as after a new login
            plugin.Definition.Init();
            Assert.Equal(actions, plugin.Definition.SecurityActions.Count);
            // Assert.Single fails if there are no top-level nodes or several. The child kinds must
            // come in the order group, zone, output, because Assert.Equal compares sequences
            // element by element.
            ItemNode panel = Assert.Single(plugin.Definition.ItemNodes);
            Assert.Equal(Kinds.GalaxyMonitorKind, panel.Kind);
            Assert.Equal(new[] { Kinds.GalaxyMonitorGroupKind, Kinds.GalaxyMonitorZoneKind, Kinds.GalaxyMonitorOutputKind }, panel.ChildNodes.Select(n => n.Kind));

            // The expected commands for each kind are compared in order; the panel and group kinds
            // offer the same five set commands.
            var menus = new Dictionary<Guid, string[]>
            {
                { Kinds.GalaxyMonitorKind, new[] { "Set", "Unset", "PartialSet", "AbortSet", "ForceSet" } },
                { Kinds.GalaxyMonitorGroupKind, new[] { "Set", "Unset", "PartialSet", "AbortSet", "ForceSet" } },
                { Kinds.GalaxyMonitorZoneKind, new[] { "Omit", "Unomit" } },
                { Kinds.GalaxyMonitorOutputKind, new[] { "On", "Off" } },
            };
            // Only presence is checked: each key listed for a kind must give a non-null entry in
            // that node's MapIconDictionary, and any other keys are ignored.
            var icons = new Dictionary<Guid, Guid[]>
            {
                { Kinds.GalaxyMonitorKind, new[] { Icons.Galaxy_Enable } },
                { Kinds.GalaxyMonitorGroupKind, new[] { Icons.Group_Set, Icons.Group_Unset, Icons.Group_Partialset, Icons.Unknown } },
                { Kinds.GalaxyMonitorZoneKind, new[] { Icons.Zone_Volume_Alarm, Icons.Zone_Volume_Closed_Ok, Icons.Zone_Volume_Omit, Icons.Zone_UnknownStatus } },
                { Kinds.GalaxyMonitorOutputKind, new[] { Icons.Output_On, Icons.Output_Off } },
            };
            // Every node must be one of the four kinds above, because indexing a Dictionary with a
            // missing key throws KeyNotFoundException.
            foreach (ItemNode node in plugin.Nodes)
            {
                Assert.Equal(menus[node.Kind], node.ContextMenu.Select(c => c.Command));
                Assert.All(icons[node.Kind], key => Assert.NotNull(node.MapIconDictionary[key]));
            }
        }

        [Fact]
        public void Adding_a_panel_is_refused_without_a_valid_licence()
        {
            // Starts from the configuration that Support.WriteConfiguration writes, which holds no
            // valid licence. The panel manager refuses ADD, and the licence manager returns false
            // with a non-empty reason.
            Support.WriteConfiguration();
            Assert.False(plugin.Manager(Kinds.GalaxyMonitorKind).IsContextMenuValid("ADD"));
            Assert.False(GalaxyLicenseManager.Instance.IsValid(out string message));
            Assert.False(string.IsNullOrEmpty(message));
        }

        [Fact]
        public void Configure_a_panel_refuses_missing_fields_and_saves_shows_and_removes_the_checked_children()
        {
            Support.WriteConfiguration();
            Guid panelId = Guid.NewGuid();
            // This is a top-level panel (ParentId Guid.Empty) with no properties, so no model or
            // address is stored before the control opens.
            Support.Save(Kinds.GalaxyMonitorKind, panelId, Guid.Empty, "Panel1", new Dictionary<string, string>());
            ItemManager manager = plugin.Manager(Kinds.GalaxyMonitorKind);
            var fqid = new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, panelId, FolderType.No, Kinds.GalaxyMonitorKind);

            Support.OnWinFormsThread(() =>
            {
                using (var window = new Form())
                {
                    GalaxyMonitorUserControl control = Open(manager, fqid, window);
                    // With no model stored, the control selects Generic.
                    Assert.Equal(GalaxyModelCodes.Generic, ((IGalaxyModel)Find<ComboBox>(control, "cboModels").SelectedItem).ModelCode);

                    // Each invalid case is checked twice: the control's own check must report the
                    // expected message, and ValidateAndSaveUserControl must return false. The IP
                    // address is filled while the name is empty, so the name message is the one
                    // reported.
                    Find<TextBox>(control, "txtName").Text = "";
                    Find<TextBox>(control, "txtIPAddress").Text = "127.0.0.1";
                    Assert.Equal(Label("MSG_ItemNameRequired"), Validation(control));
                    Assert.False(manager.ValidateAndSaveUserControl());
                    Find<TextBox>(control, "txtName").Text = "Panel1";
                    Find<TextBox>(control, "txtIPAddress").Text = "";
                    Assert.Equal(Label("MSG_GalaxyIPRequired"), Validation(control));
                    Assert.False(manager.ValidateAndSaveUserControl());
                    // With RS232 chosen, the empty IP address is no longer the field reported, and
                    // an empty port list makes the port name the missing one.
                    Find<ComboBox>(control, "cboCommModule").SelectedItem = "RS232";
                    Find<ComboBox>(control, "cboRS232_Portname").DataSource = new string[0]; // a machine with no serial port
                    Assert.Equal(Label("MSG_PortNameRequired"), Validation(control));
                    Assert.False(manager.ValidateAndSaveUserControl());
                    // The test goes back to Ethernet before the valid save; Support.Get confirms
                    // that the three refused saves stored no properties.
                    Find<ComboBox>(control, "cboCommModule").SelectedItem = "Ethernet";
                    Assert.Empty(Support.Get(Kinds.GalaxyMonitorKind, panelId).Properties); // nothing saved

                    Find<TextBox>(control, "txtIPAddress").Text = "127.0.0.1";
                    ComboBox models = Find<ComboBox>(control, "cboModels");
                    models.SelectedIndex = models.Items.Cast<IGalaxyModel>().ToList().FindIndex(m => m.ModelCode == GalaxyModelCodes.GD048);
                    // The ids A1, A2, 1001 and 1002 must be listed once GD048 is chosen, or Check
                    // throws.
                    Check(Find<CheckedListBox>(control, "checkedListBoxGroups"), "A1", "A2");
                    Check(Find<CheckedListBox>(control, "checkedListBoxZones"), "1001", "1002");
                    Assert.True(manager.ValidateAndSaveUserControl());

                    // Clearing and releasing the control, emptying the form and opening a new
                    // control makes the assertions below read what FillUserControl loads from the
                    // store, not what the first control still showed.
                    manager.ClearUserControl();
                    manager.ReleaseUserControl();
                    window.Controls.Clear();
                    control = Open(manager, fqid, window);
                    Assert.Equal(GalaxyModelCodes.GD048, ((IGalaxyModel)Find<ComboBox>(control, "cboModels").SelectedItem).ModelCode);
                    Assert.Equal(new[] { "A1", "A2" }, Find<CheckedListBox>(control, "checkedListBoxGroups").CheckedItems.Cast<string>());
                    Assert.Equal(new[] { "1001", "1002" }, Find<CheckedListBox>(control, "checkedListBoxZones").CheckedItems.Cast<string>());
                    Assert.Empty(Find<CheckedListBox>(control, "checkedListBoxOutputs").CheckedItems);
                    // Zone 1001 is renamed directly in the store between the two saves; the final
                    // checks show that the second save keeps that zone and its new name.
                    Item renamed = Config.Instance.GetItemConfigurations(Kinds.GalaxyMonitorPluginId, Support.Get(Kinds.GalaxyMonitorKind, panelId), Kinds.GalaxyMonitorZoneKind).Single(z => z.Name == "1001");
                    renamed.Name = "Front door";
                    Config.Instance.SaveItemConfiguration(Kinds.GalaxyMonitorPluginId, renamed);
                    CheckedListBox groups = Find<CheckedListBox>(control, "checkedListBoxGroups");
                    // Unchecking A2 before the second save leaves A1 as the only stored group.
                    groups.SetItemChecked(groups.Items.IndexOf("A2"), false);
                    Assert.True(manager.ValidateAndSaveUserControl());
                    manager.ClearUserControl();
                    manager.ReleaseUserControl();
                }
            });

            // This runs after the WinForms work. The panel holds the IP address under GalaxyId and
            // the model code as the text GD048, and GalaxySettings.From reads the same id back.
            Item panel = Support.Get(Kinds.GalaxyMonitorKind, panelId);
            Assert.Equal(("127.0.0.1", "GD048"), (panel.GetProperty(GalaxyItemPropertiesKeys.GalaxyId), panel.GetProperty(GalaxyItemPropertiesKeys.GalaxyModelCode)));
            Assert.Equal("127.0.0.1", GalaxySettings.From(panel.Properties).GalaxyId);
            // Ids sorts the children's ids, so these comparisons do not depend on store order. No
            // outputs were checked, so none are stored.
            Assert.Equal(new[] { "A1" }, Ids(panel, Kinds.GalaxyMonitorGroupKind));
            Assert.Equal(new[] { "1001", "1002" }, Ids(panel, Kinds.GalaxyMonitorZoneKind));
            Assert.Contains("Front door", Config.Instance.GetItemConfigurations(Kinds.GalaxyMonitorPluginId, panel, Kinds.GalaxyMonitorZoneKind).Select(z => z.Name));
            Assert.Empty(Ids(panel, Kinds.GalaxyMonitorOutputKind));
        }

        [Fact]
        public void Edit_zone_type_add_zone_and_group_by_hand_show_output_and_delete_panel_with_children()
        {
            // TestPanel's ids (Id, Zone1001, Output1001) are used below as ObjectIds of stored
            // items; no device process is started in this test.
            int[] ports = Support.FreePorts(2);
            var panel = new TestPanel(ports[0], ports[1]);
            FQID Fqid(Guid kind, Guid id, Guid parent) => new FQID(EnvironmentManager.Instance.MasterSite.ServerId, parent, id, FolderType.No, kind);
            ItemManager zones = plugin.Manager(Kinds.GalaxyMonitorZoneKind), outputs = plugin.Manager(Kinds.GalaxyMonitorOutputKind);
            ItemManager groups = plugin.Manager(Kinds.GalaxyMonitorGroupKind), panels = plugin.Manager(Kinds.GalaxyMonitorKind);

            Support.OnWinFormsThread(() =>
            {
                using (var window = new Form())
                {
                    window.Controls.Add(zones.GenerateDetailUserControl());
                    window.Show();
                    // Zone 1001's type is changed through the combo box and saved; the check after
                    // the form closes reads it back with the zone's id.
                    zones.FillUserControl(zones.GetItem(Fqid(Kinds.GalaxyMonitorZoneKind, panel.Zone1001, panel.Id)));
                    Find<ComboBox>(window, "cboZoneType").SelectedItem = ZoneType.MagneticContact.ToString();
                    Assert.True(zones.ValidateAndSaveUserControl());
                    // CreateItem under the stored panel gives a zone with a fresh ObjectId. Saving
                    // it unchanged stores the default zone type Volume.
                    Item byHand = zones.CreateItem(panels.GetItem(Fqid(Kinds.GalaxyMonitorKind, panel.Id, Guid.Empty)), Fqid(Kinds.GalaxyMonitorZoneKind, Guid.NewGuid(), panel.Id));
                    zones.FillUserControl(byHand);
                    Assert.True(zones.ValidateAndSaveUserControl());
                    Assert.Equal("Volume", Support.Get(Kinds.GalaxyMonitorZoneKind, byHand.FQID.ObjectId).GetProperty(GalaxyItemPropertiesKeys.ZoneType));
                    zones.ReleaseUserControl();

                    window.Controls.Clear();
                    // The output manager must build the output control, and filling it with output
                    // 1001 shows that id in txtId.
                    UserControl output = outputs.GenerateDetailUserControl();
                    Assert.IsType<GalaxyMonitorOutputUserControl>(output);
                    window.Controls.Add(output);
                    outputs.FillUserControl(outputs.GetItem(Fqid(Kinds.GalaxyMonitorOutputKind, panel.Output1001, panel.Id)));
                    Assert.Equal("1001", Find<TextBox>(output, "txtId").Text);
                    outputs.ReleaseUserControl();
                }
            });
            Item zone = Support.Get(Kinds.GalaxyMonitorZoneKind, panel.Zone1001);
            Assert.Equal(("MagneticContact", "1001"), (zone.GetProperty(GalaxyItemPropertiesKeys.ZoneType), zone.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)));

            Item parent = panels.GetItem(Fqid(Kinds.GalaxyMonitorKind, panel.Id, Guid.Empty));
            Guid added = Guid.NewGuid();
            // A group created with the control from GenerateAddUserControl must then be listed
            // among the panel's groups.
            groups.CreateItem(parent, Fqid(Kinds.GalaxyMonitorGroupKind, added, panel.Id), groups.GenerateAddUserControl(parent, null));
            Assert.Contains(added, groups.GetItems(parent).Select(g => g.FQID.ObjectId));

            // Deleting the panel removes the panel item and every stored item whose ParentId is
            // the panel's id.
            panels.DeleteItem(parent);
            Assert.Null(Support.Get(Kinds.GalaxyMonitorKind, panel.Id));
            Assert.Empty(Support.ChildrenOf(panel.Id));
        }

        /// <summary>
        /// The control is added to a shown form before FillUserControl, so its data-bound combo
        /// boxes already have a BindingContext when they are filled.
        /// </summary>
        private static GalaxyMonitorUserControl Open(ItemManager manager, FQID fqid, Form window)
        {
            var control = (GalaxyMonitorUserControl)manager.GenerateDetailUserControl();
            window.Controls.Add(control);
            window.Show();
            manager.FillUserControl(manager.GetItem(fqid));
            return control;
        }

        /// <summary>
        /// Reads a non-public static property of the plug-in's resource class, so the expected
        /// messages follow the resource text.
        /// </summary>
        private static string Label(string name) => (string)typeof(GalaxyMonitorDefinition).Assembly
            .GetType("GalaxyMonitor.Properties.UIMessagesAndLabels").GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// Searches all nested controls; Single fails when the name is missing or appears more than
        /// once.
        /// </summary>
        private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

        /// <summary>
        /// ConfigurationIsValid must return false, and its out message comes back in args[0], so
        /// this helper suits only invalid states.
        /// </summary>
        private static string Validation(GalaxyMonitorUserControl control)
        {
            var args = new object[] { null };
            Assert.False((bool)Support.CallInternal(control, "ConfigurationIsValid", args));
            return (string)args[0];
        }

        /// <summary>
        /// IndexOf gives -1 for an id the list does not hold, and SetItemChecked then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void Check(CheckedListBox list, params string[] ids)
        {
            foreach (string id in ids)
                list.SetItemChecked(list.Items.IndexOf(id), true);
        }

        /// <summary>
        /// Reads the GroupZoneOutputId of a panel's stored children of one kind and sorts the ids
        /// with the default string comparer.
        /// </summary>
        private static string[] Ids(Item panel, Guid kind) => Config.Instance.GetItemConfigurations(Kinds.GalaxyMonitorPluginId, panel, kind)
            .Select(i => i.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)).OrderBy(s => s).ToArray();
    }
}
