using GalaxyMonitor.Admin.ItemsUserControls;
using GalaxyMonitor.Properties;
using Newtonsoft.Json;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using static TORDABEX.SIA.SIACommands;
using static TORDABEX.SIA.SIAEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;

namespace GalaxyMonitor.Admin.ItemsManagement
{
    /// <summary>
    /// Tree item for a Galaxy panel. It copies every property of the wrapped item so callers
    /// reading properties see the same values.
    /// </summary>
    public class GalaxyMonitorItem : VideoOS.Platform.Item
    {
        public GalaxyMonitorItem(VideoOS.Platform.Item item)
      : base(item.FQID, item.Name)
        {
            foreach (string key in item.Properties.Keys)
                this.Properties[key] = item.Properties[key];
            this.Enabled = item.Enabled;
        }

        /// <summary>
        /// Children are listed in this order: zones, then groups, then outputs, each fetched by its
        /// own kind under this item.
        /// </summary>
        public override List<VideoOS.Platform.Item> GetChildren()
        {
            List<VideoOS.Platform.Item> ItemList = new List<VideoOS.Platform.Item>();

            List<VideoOS.Platform.Item> Zones = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, this, GalaxyMonitorDefinition.GalaxyMonitorZoneKind);
            List<VideoOS.Platform.Item> Outputs = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, this, GalaxyMonitorDefinition.GalaxyMonitorOutputKind);
            List<VideoOS.Platform.Item> Groups = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, this, GalaxyMonitorDefinition.GalaxyMonitorGroupKind);

            ItemList.AddRange(Zones);
            ItemList.AddRange(Groups);
            ItemList.AddRange(Outputs);
            return ItemList;
        }

        public override HasChildren HasChildren
        {
            get
            {
                // GetChildren always returns a list, even an empty one, so this reports Yes even
                // when there are no zones, groups or outputs.
                if (GetChildren() == null)
                    return HasChildren.No;
                else
                    return HasChildren.Yes;
            }
            set
            {
                base.HasChildren = value;
            }
        }
    }

    /// <summary>
    /// The ItemManager for all configurations of Galaxy Monitor items.
    /// Inheriting from ItemManager (which inherits from PluginManager).
    /// The functions Init() and Close() are called whenever the plug-in is reinitialized.
    /// The plugin is being reinitiated always when changed are performed (set in other parts of the framework)
    /// </summary>
    public class GalaxyMonitorItemManager : VideoOS.Platform.Admin.ItemManager
    {
        private GalaxyMonitorUserControl _userControl;
        private Guid _kind;
        private int _maxItems;

        /// <summary>
        /// Token from RegisterReceiver. Close unregisters it.
        /// </summary>
        private object _receiverTriggerCommand;
        private MessageCommunication _messageCommunication;

        #region ItemManager Specific properties

        public int MaxItems
        {
            get { return _maxItems; }
            set { _maxItems = value; }
        }
        #endregion

        /// <summary>
        /// Constructor that receives the kind from the plugin definition
        /// </summary>
        /// <param name="kind">plugin manager kind</param>
        public GalaxyMonitorItemManager(Guid kind)
        {
            _kind = kind;
        }

        #region Override ItemManager methods
        /// <summary>
        /// Called when the plug-in is loaded. Registers the receiver for trigger commands sent by clients.
        /// </summary>
        public override void Init()
        {
            // The filter covers every TriggerCommand. The receiver then drops messages whose
            // destination kind is not this manager's kind.
            _receiverTriggerCommand = EnvironmentManager.Instance.RegisterReceiver(new MessageReceiver(TriggerCommand_MessageReceiver), new MessageIdFilter(MessageId.Control.TriggerCommand));
            // Channel used to tell clients that a command was denied. It is bound to the master
            // site's server.
            _messageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
        }

        /// <summary>
        /// This is called to do cleanup operations in the plugin manager when the plugin is closing
        /// </summary>
        public override void Close()
        {
            EnvironmentManager.Instance.UnRegisterReceiver(_receiverTriggerCommand);
        }

        #region User control generation
        /// <summary>
        /// Generate the user control that is used to display details about a selected item in Management Client.
        /// </summary>
        /// <returns>A UserControl</returns>
        public override UserControl GenerateDetailUserControl()
        {
            _userControl = new GalaxyMonitorUserControl();
            _userControl.ConfigurationChangedByUser += ConfigurationChangedByUserHandler;
            return _userControl;
        }

        /// <summary>
        /// Releases the assigned user control
        /// </summary>
        public override void ReleaseUserControl()
        {
            if (_userControl != null)
            {
                _userControl.ConfigurationChangedByUser -= ConfigurationChangedByUserHandler;
                _userControl = null;
            }
        }

        /// <summary>
        /// Called when the user control should clear all fields and empty all lists.
        /// </summary>
        public override void ClearUserControl()
        {
            CurrentItem = null;
            if (_userControl != null)
                _userControl.ClearContent();
        }

        /// <summary>
        /// Called when the user control should fill itself with the data that belongs to the current item.
        /// </summary>
        /// <param name="item"></param>
        public override void FillUserControl(Item item)
        {
            CurrentItem = item;
            if (_userControl != null)
                _userControl.FillContent(item);
        }

        /// <summary>
        /// Called when a new item is being added in the configuration tree.
        /// </summary>
        /// <param name="parentItem">The parent item where this item is added (for instance a camera)</param>
        /// <param name="suggestedFQID">Suggested configuration FQID - add this item to the configuration in the CreateItem() method.</param>
        /// <returns>User control with pre-defined configuration content, which is added to the pop-up window where the name of the item typed in.</returns>
        public override UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID)
        {
            return new GalaxyMonitorAddUserControl();
        }

        public override bool ValidateAddUserControl(UserControl addUserControl)
        {
            return true;
        }
        #endregion

        #region Name handling
        /// <summary>
        /// Called when the control is asked to return the name that was typed into one of the name fields.
        /// </summary>
        /// <returns>The name entered in one of the name fields.</returns>
        public override string GetItemName()
        {
            if (_userControl != null)
                return _userControl.DisplayName;
            return "";
        }

        /// <summary>
        /// Called when the user control should update one of its name selection fields to show the name given
        /// </summary>
        /// <param name="name"></param>
        public override void SetItemName(string name)
        {
            if (_userControl != null)
                _userControl.DisplayName = name;
        }
        #endregion

        #region Item creation, validation and saving

        /// <summary>
        /// Called when the item name is changed and the name should be updated in the configuration.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateAndSaveUserControl()
        {
            // Both a current item and an open detail control are needed. Otherwise a message box
            // is shown and the save reports failure.
            if (CurrentItem != null && _userControl != null)
            {
                string message;
                if (_userControl.ConfigurationIsValid(out message))
                {
                    IEnumerable<string> galaxiesToAdd;
                    IEnumerable<string> galaxiesToRemove;
                    IEnumerable<string> galaxiesToLeave;
                    // The control works out which galaxy connections to add, remove or leave
                    // unchanged, and the saver acts on those lists.
                    _userControl.UpdateItem(CurrentItem, out galaxiesToAdd, out galaxiesToRemove, out galaxiesToLeave);

                    GalaxyMonitorItemSaver saver = new GalaxyMonitorItemSaver(CurrentItem, galaxiesToAdd, galaxiesToRemove, galaxiesToLeave, _userControl);
                    saver.Run();
                    _userControl.ShowSaveProgressStart(saver);

                    // The result is whatever FinishedOk holds after Run and after the progress
                    // display has started.
                    return saver.FinishedOk;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(message);
                    return false;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(UIMessagesAndLabels.MSG_ITEMNULL);
                return false;
            }
        }

        /// <summary>
        /// Called when a new item is being added to the configuration. Creates and returns a new item with the name "Enter a name", and fills the user control
        /// </summary>
        /// <param name="parentItem">Item that the new item is associated with</param>
        /// <param name="suggestedFQID">Suggested fully qualified ID to use</param>
        /// <returns>New item just added to the configuration</returns>
        public override Item CreateItem(Item parentItem, FQID suggestedFQID)
        {
            // The placeholder name is saved straight away. The user renames it later through the
            // detail control.
            CurrentItem = new GalaxyMonitorItem(new Item(suggestedFQID, "Enter a name"));
            if (_userControl != null)
                _userControl.FillContent(CurrentItem);
            Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
            return CurrentItem;
        }

        /// <summary>
        /// Called when a new item is being added to the configuration. Creates and returns a new item with the name typed in the add user control.
        /// </summary>
        /// <param name="parentItem"></param>
        /// <param name="suggestedFQID"></param>
        /// <param name="addUserControl"></param>
        /// <returns></returns>
        public override Item CreateItem(Item parentItem, FQID suggestedFQID, UserControl addUserControl)
        {
            CurrentItem = new GalaxyMonitorItem(new Item(suggestedFQID, ((GalaxyMonitorAddUserControl)addUserControl).ItemName));
            Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
            return CurrentItem;
        }

        /// <summary>
        /// Called when an item should be deleted from the configuration.
        /// </summary>
        /// <param name="item"></param>
        public override void DeleteItem(Item item)
        {
            if (item != null)
            {
                // Children are deleted before the parent so that none of them is left pointing at
                // a deleted item.
                foreach (VideoOS.Platform.Item childItem in item.GetChildren())
                    Configuration.Instance.DeleteItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, childItem);

                Configuration.Instance.DeleteItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, item);
            }
        }
        #endregion

        /// <summary>
        /// This method is called by Management Client each time it needs to populate the tree nodes with configuration items. Can be called multiple times...
        /// </summary>
        /// <returns></returns>
        public override List<Item> GetItems()
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, _kind).Select(i => (Item)new GalaxyMonitorItem(i)).ToList();
        }

        /// <summary>
        /// This method is called by Management Client at the children list and child status is asked.
        /// The childs of an item can be asked at wathever level in the hierarchy of the tree structure
        /// </summary>
        /// <param name="parentItem">Parent item igual to the Galaxy Monitor item</param>
        /// <returns>List with the childs that the parent item (GalaxyMonitorItem) should have</returns>
        public override List<Item> GetItems(Item parentItem)
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, parentItem, _kind).Select(i => (Item)new GalaxyMonitorItem(i)).ToList();
        }

        /// <summary>
        /// Called by Image Server to obtain a specific configuration item.
        /// </summary>
        /// <param name="fqid"></param>
        /// <returns></returns>
        public override Item GetItem(FQID fqid)
        {
            Item item = Configuration.Instance.GetItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _kind, fqid.ObjectId);
            return item == null ? null : new GalaxyMonitorItem(item);
        }

        /// <summary>
        /// Set this event group at the plugin definition. So this is only executed by Management Client
        /// Create the genetic event at the Galaxy Monitor plugin and the events to send by the plugin defined at
        /// GalaxyEventTypes. If event configuration is modified, restart management client, to update EventTypes list and 
        /// take effect   
        /// </summary>
        internal EventGroup eventGroup = new EventGroup { ID = GalaxyMonitorDefinition.EventGroupId, Name = UIMessagesAndLabels.GalaxyEventGroupName };
        public override System.Collections.ObjectModel.Collection<EventGroup> GetKnownEventGroups(System.Globalization.CultureInfo culture)
        {
            return new System.Collections.ObjectModel.Collection<EventGroup> { eventGroup };
        }

        /// <summary>
        /// Gets the known event types to the event source. Collection of event types supported by the event source.
        /// </summary>
        public override System.Collections.ObjectModel.Collection<EventType> GetKnownEventTypes(System.Globalization.CultureInfo culture)
        {
            System.Collections.ObjectModel.Collection<EventType> eventTypes = new System.Collections.ObjectModel.Collection<EventType>();

            // Each type's message text is the enum name, and its default source kind is Hardware.
            foreach (EventTypes eventType in GalaxyEventTypes.GetEventsToSend())
            {
                eventTypes.Add(new EventType()
                {
                    GroupID = GalaxyMonitorDefinition.EventGroupId,
                    ID = GalaxyEventTypes.GetGuidId(eventType),
                    Message = eventType.ToString(),
                    DefaultSourceKind = Kind.Hardware,
                    SourceKinds = GalaxyEventTypes.GetSourceKinds(eventType)
                });
            }

            return eventTypes;
        }

        /// <summary>
        /// Returns the OperationalState of the item. Used to adding images in the management application tree.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns>State of the item.</returns>
        public override OperationalState GetOperationalState(Item item)
        {
            return OperationalState.Ok;
        }       

        public override bool IsContextMenuValid(string command)
        {          
            // Only ADD is restricted, by the license check on the items that already exist. Every
            // other context menu command is always allowed.
            if (command == "ADD")
            {   //execute only when is an 'add' action - is to manage licenses
                int maxLicenseZones;
                string licenseMessage;
                if (TORDABEX.License.GalaxyMonitor.GalaxyLicenseManager.Instance.IsValidAddNew(GetItems(), out maxLicenseZones, out licenseMessage))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }            
        }
        #endregion

        #region Handle TriggerCommand from client

        /// <summary>
        /// This dictionary is static and shared by all instances, but nothing reads it or writes
        /// to it.
        /// </summary>
        static readonly Dictionary<string, System.Threading.Tasks.Task> _updateStatusIsInProgress = new Dictionary<string, System.Threading.Tasks.Task>();
        private object TriggerCommand_MessageReceiver(VideoOS.Platform.Messaging.Message message, FQID destination, FQID sender)
        {
            // All item managers receive every TriggerCommand, so checking the destination kind
            // keeps this one to panel commands.
            if (destination.Kind != _kind) // Is this message meant for a Galaxy Monitor panel?
                return null;

            try
            {   //is for a galaxy
                Item galaxyItem = GetItem(destination);
                string galaxyId = galaxyItem.GetProperty(GalaxyItemPropertiesKeys.GalaxyId);
                // The message data must be a GroupCommands name. If it is null or not a valid
                // name, Enum.Parse throws, and the inner catch logs it.
                string groupCommand = message.Data as string;

                try
                {
                    GroupCommands GalaxyCommand = (GroupCommands)Enum.Parse(typeof(GroupCommands), groupCommand);

                    string accessMessage;
                    // The sender's ObjectIdString is passed as the user SID. Set-type commands
                    // need GALAXY_SET and unset-type commands need GALAXY_UNSET.
                    if (PluginUtils.ValidatePermissions_ForPanelOrGroup(galaxyItem, true, sender.ObjectIdString, GalaxyCommand, GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_SET, GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_UNSET, out accessMessage))
                    {
                        CommandState responseState;
                        // The response state is not used, so the outcome of the command is not
                        // reported from here.
                        GalaxiesManager.Instance.SendCommandToGroup(galaxyId, GalaxyCommand, out responseState);
                    }
                    else
                    {
                        // Denials are sent back as an AccessDeniedMessageId message carrying
                        // galaxyId, groupCommand and accessMessage as a JSON RequestResponseMessage.
                        PluginUtils.SendMessage(_messageCommunication, galaxyId, GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied, groupCommand, accessMessage, Background.RequestResponseMessageType.AccessDenied); // Send to client/s that the request is a denied this galaxy
                        Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Admin, accessMessage);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, "Error requesting status for galaxy " + galaxyId + ", command " + groupCommand, ex);
                }
            }
            catch (Exception ex)
            {
                TORDABEX.Galaxy.Common.Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, ex);
            }

            // Always returns null. The receiver produces no reply message.
            return null;
        }    
        #endregion
    }
}
