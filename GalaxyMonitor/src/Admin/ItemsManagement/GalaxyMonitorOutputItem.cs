using GalaxyMonitor.Admin.ItemsUserControls;
using GalaxyMonitor.Properties;
using Newtonsoft.Json;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using static TORDABEX.SIA.SIACommands;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;

namespace GalaxyMonitor.Admin.ItemsManagement
{
    /// <summary>
    /// Output item that keeps its parent panel, so the panel's connection id can be reached through
    /// GetParent.
    /// </summary>
    public class GalaxyMonitorOutputItem : VideoOS.Platform.Item
    {
        private GalaxyMonitorItem _parentItem;
        public GalaxyMonitorOutputItem(FQID fqid, string name, Item parentItem)
            : base(fqid, name)
        {
            // The parent must be a GalaxyMonitorItem or null. Any other item type makes this cast
            // throw.
            _parentItem = (GalaxyMonitorItem)parentItem;
        }

        public override Item GetParent()
        {
            return _parentItem;
        }

        public override HasChildren HasChildren
        {
            get
            {
                return HasChildren.No;
            }
            set
            {
                base.HasChildren = value;
            }
        }
    }

    /// <summary>
    /// The ItemManager for all configurations of Galaxy Monitor outputs.
    /// Inheriting from ItemManager (which inherits from PluginManager).
    /// The functions Init() and Close() are called whenever the plug-in is reinitialized.
    /// The plugin is being reinitiated always when changed are performed (set in other parts of the framework)
    /// </summary>
    public class GalaxyMonitorOutputItemManager : VideoOS.Platform.Admin.ItemManager
    {
        private GalaxyMonitorOutputUserControl _userControl;
        private Guid _kind;
        private object _receiverTriggerCommand;
        private MessageCommunication _messageCommunication;

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyMonitorOutputItemManager(Guid galaxyMonitorOutputKind)
        {
            _kind = galaxyMonitorOutputKind;
        }

        #region Override ItemManager methods
        /// <summary>
        /// Called when the plug-in is loaded. Registers the receiver for trigger commands sent by clients.
        /// </summary>
        public override void Init()
        {
            _receiverTriggerCommand = EnvironmentManager.Instance.RegisterReceiver(new MessageReceiver(TriggerCommand_MessageReceiver), new MessageIdFilter(MessageId.Control.TriggerCommand));
            _messageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
        }

        /// <summary>
        /// Called when the plug-in is closing. Unregisters the receiver that Init registered.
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
            _userControl = new GalaxyMonitorOutputUserControl();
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
            // Assumes the detail control exists whenever CurrentItem is set, because _userControl
            // is not null-checked. The save always reports success.
            if (CurrentItem != null)
            {
                _userControl.UpdateItem(CurrentItem);
                Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
            }

            return true;
        }

        /// <summary>
        /// Called when a new item is being added to the configuration. Creates and returns a new item with the name "Enter a name", and fills the user control
        /// </summary>
        /// <param name="parentItem">Item that the new item is associated with</param>
        /// <param name="suggestedFQID">Suggested fully qualified ID to use</param>
        /// <returns>New item just added to the configuration</returns>
        public override Item CreateItem(Item parentItem, FQID suggestedFQID)
        {
            CurrentItem = new GalaxyMonitorOutputItem(suggestedFQID, "Enter a name", parentItem);
            if (_userControl != null)
                _userControl.FillContent(CurrentItem);

            Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
            // Outputs are registered with security access so that GALAXY_OUTPUT_USE can be checked
            // per item. DeleteItem unregisters them.
            SecurityAccess.RegisterItem(CurrentItem);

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
                Configuration.Instance.DeleteItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, item);
                SecurityAccess.UnregisterItem(item);
            }
        }
        #endregion

        /// <summary>
        /// This method is called by Management Client each time it needs to populate the tree nodes with configuration items. Can be called multiple times...
        /// </summary>
        /// <returns></returns>
        public override List<Item> GetItems()
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, _kind);
        }

        /// <summary>
        /// This method is called by Management Client at the children list and child status is asked.
        /// The childs of an item can be asked at wathever level in the hierarchy of the tree structure
        /// </summary>
        /// <param name="parentItem">Parent item igual to the Galaxy Monitor item</param>
        /// <returns>List with the childs that the parent item (GalaxyMonitorItem) should have</returns>
        public override List<Item> GetItems(Item parentItem)
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, parentItem, _kind);
        }

        /// <summary>
        /// Called by Image Server to obtain a specific configuration item.
        /// </summary>
        /// <param name="fqid"></param>
        /// <returns></returns>
        public override Item GetItem(FQID fqid)
        {
            return Configuration.Instance.GetItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _kind, fqid.ObjectId);
        }
        #endregion

        #region Handle TriggerCommand from client
        private object TriggerCommand_MessageReceiver(VideoOS.Platform.Messaging.Message message, FQID destination, FQID sender)
        {
            if (destination.Kind != _kind) // Is this message meant for a Galaxy Monitor Output?
                return null;

            try
            {
                Item OutputItem = GetItem(destination);
                // The connection id comes from the parent panel. This needs GetParent to return
                // the GalaxyMonitorItem rather than null.
                string galaxyId = OutputItem.GetParent().GetProperty(GalaxyItemPropertiesKeys.GalaxyId);
                string outputCommand = message.Data as string;
                string outputId = OutputItem.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId);

                try
                {
                    // The data must be an OuputCommands name. If it is not, Enum.Parse throws, and
                    // the inner catch logs it with the output id.
                    OuputCommands command = (OuputCommands)Enum.Parse(typeof(OuputCommands), outputCommand);

                    string accessMessage;
                    if(PluginUtils.ValidatePermissions_ForOutput(OutputItem, sender.ObjectIdString, command, out accessMessage))
                    {
                        bool hasCommandResponse;
                        CommandState commandResponseState;
                        hasCommandResponse = GalaxiesManager.Instance.SendCommandToOutput(galaxyId, command, outputId, out commandResponseState);

                        // When this setting is on, the icon comes from the panel's reported output
                        // state. It is only updated if the command got a response and the status
                        // query succeeded.
                        if (GalaxySettings.Default.DevMode_CheckStatusForOutputState)
                        {
                            // Force to update status after command is sent
                            bool hasStatus;
                            OuputStates outputState;
                            string lastChange;
                            hasStatus = GalaxiesManager.Instance.GetStatusOfOutput(galaxyId, outputId, out outputState, out lastChange);
                            if (hasCommandResponse && hasStatus)
                            {
                                OutputItem.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.GetIconKey(outputState);
                                VideoOS.Platform.Background.EventServerControl.Instance.ItemStatusChanged(OutputItem);
                            }
                        }
                        else
                        {
                            // No status query after command change
                            if (command == OuputCommands.On)
                                OutputItem.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.GetIconKey(OuputStates.On);
                            else if (command == OuputCommands.Off)
                                OutputItem.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.GetIconKey(OuputStates.Off);
                            else
                                OutputItem.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.GetIconKey(OuputStates.Unknown);

                            // Notifies the event server so that maps pick up the new MapIconKey.
                            VideoOS.Platform.Background.EventServerControl.Instance.ItemStatusChanged(OutputItem);
                        }
                    }
                    else
                    {
                        PluginUtils.SendMessage(_messageCommunication, galaxyId, GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied, outputCommand, accessMessage, Background.RequestResponseMessageType.AccessDenied); // Send to client/s that the request is a denied this galaxy
                        Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Admin, accessMessage);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, "Error requesting status for galaxy " + galaxyId + ",output " + outputId + ", command " + outputCommand, ex);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, ex);
            }

            return null;
        }
        #endregion
    }
}
