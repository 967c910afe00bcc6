/*
 * Registers the plug-in's parts with the VideoOS platform. A static constructor loads the
 * tree-node images from resources. Init then sets up logging, validates the license for the
 * executing assembly, collects security actions and builds one panel item node holding group, zone
 * and output child nodes, each with a map icon, a lazily filled icon dictionary and a context menu
 * of command names. Smart Client-only plug-ins are added through a separate method, and a
 * background plug-in is added in every environment. The overridden list properties hand out the
 * same list instances that Close empties, so Close is expected to run between two Init calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GalaxyMonitor.Admin;
using GalaxyMonitor.Admin.ItemsManagement;
using GalaxyMonitor.Background;
using GalaxyMonitor.Client;
using GalaxyMonitor.Properties;
using TORDABEX.License.GalaxyMonitor;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.SIA;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;

namespace GalaxyMonitor
{
    #region GalaxyMonitorIconsDefinitions

    /// <summary>
    /// Maps icon-state Guids to Icon resources, one static dictionary per item kind. Each getter
    /// fills its dictionary on its first call and afterwards returns that same instance, so every
    /// ItemNode given a dictionary shares one object.
    /// </summary>
    internal class GalaxyMonitorIconsDefinitions
    {
        /// <summary>
        /// Static, so these dictionaries live for the whole process and are shared by all callers
        /// of the getters below.
        /// </summary>
        private static readonly Dictionary<Guid, Icon> GalaxyDictionary = new Dictionary<Guid, Icon>();
        private static readonly Dictionary<Guid, Icon> GroupDictionary = new Dictionary<Guid, Icon>();
        private static readonly Dictionary<Guid, Icon> ZoneDictionary = new Dictionary<Guid, Icon>();
        private static readonly Dictionary<Guid, Icon> OutputDictionary = new Dictionary<Guid, Icon>();


        internal static Dictionary<Guid, Icon> GetGalaxyDictionary()
        {
            // An empty dictionary doubles as the "not yet filled" flag. Nothing removes entries,
            // so after the first call the adds are skipped and the filled dictionary is returned
            // as is.
            if (GalaxyDictionary.Count == 0)
            {
                GalaxyDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Galaxy_Enable, Resources.Icon_Galaxy_Enabled);
                GalaxyDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Galaxy_Disable, Resources.Icon_Galaxy_Disabled);
            }
            return GalaxyDictionary;
        }

        /// <summary>
        /// Same lazy pattern as GetGalaxyDictionary, with the three group states plus the shared
        /// Unknown key.
        /// </summary>
        internal static Dictionary<Guid, Icon> GetGroupDictionary()
        {
            if (GroupDictionary.Count == 0)
            {
                GroupDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Group_Set, Resources.Icon_Group_v3_Set);
                GroupDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Group_Unset, Resources.Icon_Group_v3_Unset);
                GroupDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Group_Partialset, Resources.Icon_Group_v3_Partialset);
                // The Unknown key also appears in the zone and output dictionaries, but each is a
                // separate dictionary, so the repeated key never collides.
                GroupDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Unknown, Resources.Icon_Unknown);
            }
            return GroupDictionary;
        }

        /// <summary>
        /// Builds the largest map: an unknown-status entry, the Unknown entry, and three states for
        /// each of five detector types.
        /// </summary>
        internal static Dictionary<Guid, Icon> GetZoneDictionary()
        {
            if (ZoneDictionary.Count == 0)
            {
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_UnknownStatus, Resources.Icon_Zone_UnknownStatus);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Unknown, Resources.Icon_Unknown);

                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_Volume_Alarm, Resources.Icon_Zone_Volume_Alarm);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_Volume_Closed_Ok, Resources.Icon_Zone_Volume_Closed_Ok);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_Volume_Omit, Resources.Icon_Zone_Volume_Omit);

                // Magnetic contact, glass break, panic button and seismic detector reuse the three
                // volume images; only their key Guids differ. Dictionary.Add throws
                // ArgumentException on a repeated key, so every Icons constant used here must be a
                // distinct Guid.
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_MagneticContact_Alarm, Resources.Icon_Zone_Volume_Alarm);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_MagneticContact_Closed_Ok, Resources.Icon_Zone_Volume_Closed_Ok);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_MagneticContact_Omit, Resources.Icon_Zone_Volume_Omit);

                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_GlassBreak_Alarm, Resources.Icon_Zone_Volume_Alarm);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_GlassBreak_Closed_Ok, Resources.Icon_Zone_Volume_Closed_Ok);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_GlassBreak_Omit, Resources.Icon_Zone_Volume_Omit);

                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_PanicButton_Alarm, Resources.Icon_Zone_Volume_Alarm);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_PanicButton_Closed_Ok, Resources.Icon_Zone_Volume_Closed_Ok);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_PanicButton_Omit, Resources.Icon_Zone_Volume_Omit);

                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_SeismicDetector_Alarm, Resources.Icon_Zone_Volume_Alarm);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_SeismicDetector_Closed_Ok, Resources.Icon_Zone_Volume_Closed_Ok);
                ZoneDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Zone_SeismicDetector_Omit, Resources.Icon_Zone_Volume_Omit);
            }
            return ZoneDictionary;
        }

        /// <summary>
        /// Same lazy pattern for outputs: on, off and Unknown.
        /// </summary>
        internal static Dictionary<Guid, Icon> GetOutputDictionary()
        {
            if (OutputDictionary.Count == 0)
            {
                // Output_On is shown with the closed-output image and Output_Off with the open
                // one; Init uses the open image as the output node's default MapIcon.
                OutputDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Output_On, Resources.Icon_Output_Closed);
                OutputDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Output_Off, Resources.Icon_Output_Open);
                OutputDictionary.Add(GalaxyMonitorCommonDefinitions.Icons.Unknown, Resources.Icon_Unknown);
            }
            return OutputDictionary;
        }
    }

    #endregion

    /// <summary>
    /// The platform reads the plug-in through the overridden members below. Init fills the instance
    /// lists, and Close clears all of them except _viewLayouts.
    /// </summary>
    public class GalaxyMonitorDefinition : PluginDefinition
    {
        #region Attributes

        /// <summary>
        /// Each list is created once per instance. The properties return these exact objects, so
        /// clearing or refilling them changes what the platform sees without replacing the
        /// reference.
        /// </summary>
        private List<BackgroundPlugin> _backgroundPlugins = new List<BackgroundPlugin>();
        private List<ViewItemPlugin> _viewItemPlugins = new List<ViewItemPlugin>();
        private List<ItemNode> _itemNodes = new List<ItemNode>();
        private List<SecurityAction> _securityActions = new List<SecurityAction>();
        private List<WorkSpacePlugin> _workSpacePlugins = new List<WorkSpacePlugin>();

        /// <summary>
        /// Filled by the field initializer rather than by Init, and never cleared by Close, so this
        /// one layout stays registered across Close and Init.
        /// </summary>
        private List<ViewLayout> _viewLayouts = new List<ViewLayout>
        {
            new GalaxyMonitorViewLayout()
        };

        private List<string> _messageIdStrings = new List<string>();
        private List<SidePanelPlugin> _sidePanelPlugins = new List<SidePanelPlugin>();
        private List<SettingsPanelPlugin> _settingsPanelPlugins = new List<SettingsPanelPlugin>();
        private List<ViewItemToolbarPlugin> _viewItemToolbarPlugins = new List<ViewItemToolbarPlugin>();

        /// <summary>
        /// Static images assigned once in the static constructor and shared by every instance; the
        /// item nodes built in Init take their tree images from here.
        /// </summary>
        private static Image _topTreeNodeImage;
        private static Image _treeNodeGalaxyImage;
        private static Image _treeNodeGroupImage;
        private static Image _treeNodeZoneImage;
        private static Image _treeNodeOutputImage;

        /// <summary>
        /// The plug-in id and the four kind Guids come from the common definitions, while the
        /// remaining ids are literals local to this class. Changing any of these values changes the
        /// identity the platform sees for that registration.
        /// </summary>
        internal static Guid GalaxyMonitorPluginId = GalaxyMonitorCommonDefinitions.GalaxyMonitorPluginId;
        internal static Guid GalaxyMonitorSidePanel = new Guid("7248420c-2d83-4439-bf95-9573641d271f");
        internal static Guid GalaxyMonitorViewItemPlugin = new Guid("f9add8a3-7222-4c30-a143-1e87c7c4543c");
        internal static Guid GalaxyMonitorSettingsPanel = new Guid("af10a7f0-fc33-4ec4-9ae3-65551fcd3a7d");
        internal static Guid GalaxyMonitorBackgroundPlugin = new Guid("bbba6398-8da8-4114-9117-3f645c52004d");
        internal static Guid GalaxyMonitorWorkSpacePluginId = new Guid("12a994cf-07a1-4618-8bb2-3e7af393f027");
        internal static Guid GalaxyMonitorWorkSpaceViewItemPluginId = new Guid("4717f459-ac25-43da-a734-6fe52b51df75");
        internal static Guid GalaxyMonitorTabPluginId = new Guid("071a5ee0-d8b0-4133-be7d-38d7820892fd");

        internal static Guid GalaxyMonitorViewLayoutId = new Guid("bf846969-69fc-4b9a-a9ef-f4d49e95bfa6");
        internal static Guid GalaxyMonitorWorkSpaceToolbarPluginId = new Guid("6A1AF100-2222-2222-2222-222222222222");
        internal static Guid GalaxyMonitorViewItemToolbarPluginId = new Guid("6A1AF100-3333-3333-3333-333333333333");
        internal static Guid GalaxyMonitorToolsOptionDialogPluginId = new Guid("6A1AF100-4444-4444-4444-444444444444");
        internal static Guid GalaxyMonitorKind = GalaxyMonitorCommonDefinitions.GalaxyMonitorKind;
        internal static Guid GalaxyMonitorGroupKind = GalaxyMonitorCommonDefinitions.GalaxyMonitorGroupKind;
        internal static Guid GalaxyMonitorZoneKind = GalaxyMonitorCommonDefinitions.GalaxyMonitorZoneKind;
        internal static Guid GalaxyMonitorOutputKind = GalaxyMonitorCommonDefinitions.GalaxyMonitorOutputKind;
        internal static Guid EventGroupId = new Guid("6A1AF100-5555-5555-5555-555555555555");
        /// <summary>
        /// Holds the control most recently returned by GenerateUserControl; each call replaces it.
        /// </summary>
        private UserControl _treeNodeInfoUserControl;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once before the type is first used, so the images are set before Init passes them
        /// to the item nodes.
        /// </summary>
        static GalaxyMonitorDefinition()
        {
            //Assigns logos for topNode 
            _topTreeNodeImage = Resources.LogoTORDABEXLetrasSmall;

            _treeNodeGalaxyImage = Resources.galaxy;
            _treeNodeGroupImage = Resources.group;
            _treeNodeZoneImage = Resources.detector;
            _treeNodeOutputImage = Resources.switchOutput;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the panel image, not the logo that the Icon property returns.
        /// </summary>
        internal static Image TreeNodeImage { get { return _treeNodeGalaxyImage; } }

        #endregion

        #region Methods

        public override void Init()
        {
            // Logging goes to the platform log and not to the Windows event viewer; both flags are
            // set before InitializeLog4Net is called.
            Logger.LogInMilestone = true;
            Logger.LogInEventViewer = false;
            Logger.InitializeLog4Net();

            //Validate the license o activation key
            GalaxyLicenseManager.Validate(Assembly.GetExecutingAssembly());


            // AddRange appends without clearing first, so running Init again without Close would
            // list every action twice. Each item node below gets its own fresh call to the same
            // getters instead of a slice of this list.
            _securityActions.AddRange(GalaxyMonitorCommonDefinitions.SecurityActions.GetGroupSecurityActions());
            _securityActions.AddRange(GalaxyMonitorCommonDefinitions.SecurityActions.GetZoneSecurityActions());
            _securityActions.AddRange(GalaxyMonitorCommonDefinitions.SecurityActions.GetOutputSecurityActions());
            _securityActions.AddRange(GalaxyMonitorCommonDefinitions.SecurityActions.GetGalaxySecurityActions());

            #region Group, Zone, Output & Galaxy nodes inits

            //Group nodes initialization
            ItemNode groupItemNode = new ItemNode(GalaxyMonitorGroupKind, GalaxyMonitorKind, UIMessagesAndLabels.DIC_GROUP, _treeNodeGroupImage, UIMessagesAndLabels.DIC_GROUPS, _treeNodeGroupImage, Category.DefaultType, true, ItemsAllowed.Manual,
                                                  new GalaxyMonitorGroupItemManager(GalaxyMonitorGroupKind), null, GalaxyMonitorCommonDefinitions.SecurityActions.GetGroupSecurityActions())
            {
                MapIcon = Resources.Icon_Group_v3_Unknown,
                MapIconDictionary = GalaxyMonitorIconsDefinitions.GetGroupDictionary(),
                ContextMenu = new Collection<MapAlarmContextMenu>()
                {
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Set, SIACommands.GroupCommands.Set.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Unset, SIACommands.GroupCommands.Unset.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_PartialSet, SIACommands.GroupCommands.PartialSet.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_AbortSet, SIACommands.GroupCommands.AbortSet.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_ForceSet, SIACommands.GroupCommands.ForceSet.ToString(), null)}

                }
            };

            //Zone nodes initialization
            ItemNode zoneItemNode = new ItemNode(GalaxyMonitorZoneKind, GalaxyMonitorKind, UIMessagesAndLabels.DIC_ZONE, _treeNodeZoneImage, UIMessagesAndLabels.DIC_ZONES, _treeNodeZoneImage, Category.DefaultType, true, ItemsAllowed.Manual,
                                                 new GalaxyMonitorZoneItemManager(GalaxyMonitorZoneKind), null, GalaxyMonitorCommonDefinitions.SecurityActions.GetZoneSecurityActions())
            {
                MapIcon = Resources.Icon_Zone_UnknownStatus,
                MapIconDictionary = GalaxyMonitorIconsDefinitions.GetZoneDictionary(),
                ContextMenu = new Collection<MapAlarmContextMenu>()
                {
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Omit, SIACommands.ZoneCommands.Omit.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Unomit, SIACommands.ZoneCommands.Unomit.ToString(), null)},
                }
            };

            //Output nodes initialization
            ItemNode outputItemNode = new ItemNode(GalaxyMonitorOutputKind, GalaxyMonitorKind, UIMessagesAndLabels.DIC_OUTPUT, _treeNodeOutputImage, UIMessagesAndLabels.DIC_OUTPUTS, _treeNodeOutputImage, Category.DefaultType, true, ItemsAllowed.Manual,
                                                   new GalaxyMonitorOutputItemManager(GalaxyMonitorOutputKind), null, GalaxyMonitorCommonDefinitions.SecurityActions.GetOutputSecurityActions())
            {
                MapIcon = Resources.Icon_Output_Open,
                MapIconDictionary = GalaxyMonitorIconsDefinitions.GetOutputDictionary(),
                ContextMenu = new Collection<MapAlarmContextMenu>()
                {
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_On, SIACommands.OuputCommands.On.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Off, SIACommands.OuputCommands.Off.ToString(), null)}
                }
            };


            //Galaxy panel node initialization
            List<ItemNode> childNodes = new List<ItemNode> { groupItemNode, zoneItemNode, outputItemNode };

            // Guid.Empty as the parent makes this the top-level node. childNodes places the group,
            // zone and output nodes under it, and each of those names GalaxyMonitorKind as its
            // parent kind. Its context menu uses the group command names, so a Set chosen on a
            // panel carries the same command string as a Set chosen on a group.
            ItemNode galaxyItemNode = new ItemNode(GalaxyMonitorKind, Guid.Empty, UIMessagesAndLabels.DIC_PANEL, _treeNodeGalaxyImage, UIMessagesAndLabels.DIC_PANELS,
                                                    _treeNodeGalaxyImage, Category.DefaultType, true,
                                                    ItemsAllowed.Manual, new GalaxyMonitorItemManager(GalaxyMonitorKind),
                                                    childNodes, 
                                                    GalaxyMonitorCommonDefinitions.SecurityActions.GetGalaxySecurityActions())
            {
                MapIcon = Resources.Icon_Galaxy_Enabled,
                MapIconDictionary = GalaxyMonitorIconsDefinitions.GetGalaxyDictionary(),
                ContextMenu = new Collection<MapAlarmContextMenu>()
                {
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Set, SIACommands.GroupCommands.Set.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_Unset, SIACommands.GroupCommands.Unset.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_PartialSet, SIACommands.GroupCommands.PartialSet.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_AbortSet, SIACommands.GroupCommands.AbortSet.ToString(), null)},
                    { new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_ForceSet, SIACommands.GroupCommands.ForceSet.ToString(), null)}
                }
            };

            #endregion


            // The SystemReset entry is appended only when the dev-mode setting is on. It goes onto
            // the panel node's menu after construction, so the group node's menu never has it.
            if (GalaxySettings.Default.DevMode_Enable)
            {
                galaxyItemNode.ContextMenu.Add(new MapAlarmContextMenu(UIMessagesAndLabels.Command_Menu_SystemReset, SIACommands.GroupCommands.SystemReset.ToString(), null));
            }

            // The list is replaced rather than appended to, so the panel node is the only
            // top-level node; the three child kinds reach the platform only through its
            // childNodes.
            _itemNodes = new List<ItemNode> { galaxyItemNode };

            // The side panel, view item, settings panel and view-item toolbar are registered only
            // in the Smart Client environment. Other environments get none of them.
            if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
            {
                AddSmartClientPlugins();
            }

            #region Background plugins incialization

            //Always is in background
            _backgroundPlugins.Add(new GalaxyMonitorBackgroundPlugin());

            #endregion

        }

        /// <summary>
        /// Kept out of Init, so that Init runs on a host without WPF, where these WPF-based
        /// plug-in types can't be loaded.
        /// </summary>
        private void AddSmartClientPlugins()
        {
            // Each of these lists gets exactly one instance per Init, and only when the
            // environment check in Init passes.
            _sidePanelPlugins.Add(new GalaxyMonitorSidePanelPlugin());
            _viewItemPlugins.Add(new GalaxyMonitorViewItemPlugin());
            _settingsPanelPlugins.Add(new GalaxyMonitorSettingsPanelPlugin());
            _viewItemToolbarPlugins.Add(new GalaxyMonitorViewItemToolbarPlugin());
        }

        /// <summary>
        /// Close empties the item nodes, security actions, view items, side panel, settings panel,
        /// toolbar, background and workspace plug-ins and message ids, so that Init builds them anew.
        /// </summary>
        public override void Close()
        {
            // Everything Init adds is cleared here; _viewLayouts is left untouched because it is
            // filled once at construction rather than in Init.
            _itemNodes.Clear();
            _securityActions.Clear();
            _sidePanelPlugins.Clear();
            _settingsPanelPlugins.Clear();
            _viewItemToolbarPlugins.Clear();
            _viewItemPlugins.Clear();
            _backgroundPlugins.Clear();
            _workSpacePlugins.Clear();
            _messageIdStrings.Clear();
        }

        #endregion

        #region Properties Override

        /// <summary>
        /// Returns the list Close clears.
        /// </summary>
        public override List<string> PluginDefinedMessageIds { get { return _messageIdStrings; } }

        /// <summary>
        /// The setter discards the value, so assigning SecurityActions has no effect; the getter
        /// always returns the list filled in Init.
        /// </summary>
        public override List<SecurityAction> SecurityActions { get { return _securityActions; } set { } }

        public override Guid Id { get { return GalaxyMonitorPluginId; } }

        /// <summary>
        /// Guid.Empty, so no shared node id is declared.
        /// </summary>
        public override Guid SharedNodeId { get { return Guid.Empty; } }

        public override string Name { get { return UIMessagesAndLabels.LBL_PluginName; } }

        public override string Manufacturer { get { return "TORDABEX"; } }

        /// <summary>
        /// A fixed string, not read from the assembly's version attributes.
        /// </summary>
        public override string VersionString { get { return "1.0.0.0"; } }

        /// <summary>
        /// The logo set in the static constructor, distinct from the panel image returned by
        /// TreeNodeImage.
        /// </summary>
        public override Image Icon { get { return _topTreeNodeImage; } }

        public override List<ItemNode> ItemNodes { get { return _itemNodes; } }

        #region UserControl Generation and Overrides

        /// <summary>
        /// Creates a new HelpPage on every call and keeps only the latest one in the field.
        /// </summary>
        public override UserControl GenerateUserControl()
        {
            _treeNodeInfoUserControl = new HelpPage();
            return _treeNodeInfoUserControl;
        }

        /// <summary>
        /// False, so the returned control does not claim the entire panel.
        /// </summary>
        public override bool UserControlFillEntirePanel { get { return false; } }

        #endregion

        #region ViewItem Plugin

        public override List<ViewItemPlugin> ViewItemPlugins { get { return _viewItemPlugins; } }

        #endregion

        #region Workspace Plugin

        /// <summary>
        /// Init adds no workspace plug-ins, so this list stays empty.
        /// </summary>
        public override List<WorkSpacePlugin> WorkSpacePlugins { get { return _workSpacePlugins; } }

        #endregion

        #region ViewLayout

        public override List<ViewLayout> ViewLayouts { get { return _viewLayouts; } }

        #endregion

        #region SidePanel

        public override List<SidePanelPlugin> SidePanelPlugins { get { return _sidePanelPlugins; } }

        public override List<SettingsPanelPlugin> SettingsPanelPlugins { get { return _settingsPanelPlugins; } }

        public override List<ViewItemToolbarPlugin> ViewItemToolbarPlugins { get { return _viewItemToolbarPlugins; } }

        #endregion

        #region Background

        /// <summary>
        /// Holds the single background plug-in that Init adds in every environment.
        /// </summary>
        public override List<BackgroundPlugin> BackgroundPlugins { get { return _backgroundPlugins; } }

        #endregion

        #endregion
    }
}
