/*
 * Models a group item that sits under a GalaxyMonitorItem parent in the admin tree, and manages
 * the configuration of such items. Init must run before trigger commands can be handled: it
 * registers the trigger-command receiver and gets the message channel that access-denied replies
 * use, and Close removes that receiver. The platform creates, fills and releases the detail
 * control, and CurrentItem, set by fill, clear and create, decides what ValidateAndSaveUserControl
 * writes back. Item lookups, lists and saves are scoped by the plugin id, and the lookups and
 * lists also by the kind given to the constructor.
 */
using System;
using System.Windows.Forms;
using GalaxyMonitor.Admin.ItemsUserControls;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using static TORDABEX.SIA.SIACommands;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace GalaxyMonitor.Admin.ItemsManagement
{
	public class GalaxyMonitorGroupItem : Item
	{
		private GalaxyMonitorItem _parentItem;

		public GalaxyMonitorGroupItem(FQID fqid, string name, Item parentItem)
			: base(fqid, name)
		{
			// The parent must be a GalaxyMonitorItem; the explicit cast throws
			// InvalidCastException for any other item type, while a null parent is stored as null.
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
				// The getter returns Yes whatever the setter stored in the base, so the tree shows
				// every group as expandable.
				return HasChildren.Yes;
			}
			set
			{
				base.HasChildren = value;
			}
		}
	}

	public class GalaxyMonitorGroupItemManager : ItemManager
	{
		private GalaxyMonitorGroupUserControl _userControl;

		/// <summary>
		/// Kind guid that filters trigger commands and scopes every GetItem and GetItems query to
		/// group items.
		/// </summary>
		private Guid _kind;
	    /// <summary>
	    /// Registration token returned by RegisterReceiver; Close passes it back to
	    /// UnRegisterReceiver.
	    /// </summary>
	    private object _receiverTriggerCommand;
        private MessageCommunication _messageCommunication;

	    public GalaxyMonitorGroupItemManager(Guid kind)
		{
			_kind = kind;
		}

		/// <summary>
		/// The Init method is called when the ItemManager is registered with the Configuration.
		/// </summary>
		public override void Init()
		{
            // Only TriggerCommand messages reach the handler; it then drops those whose
            // destination kind is not this manager's kind.
            _receiverTriggerCommand = EnvironmentManager.Instance.RegisterReceiver(TriggerCommand_MessageReceiver,
                                                                                   new MessageIdFilter(
                                                                                       MessageId.Control
                                                                                                .
                                                                                                TriggerCommand));
            // Channel to the master site's server, used by the handler to send the access-denied
            // reply.
            _messageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);

		}

		/// <summary>
		/// The Close method is called when the ItemManager is unregistered with the Configuration.
		/// </summary>
		public override void Close()
		{
			EnvironmentManager.Instance.UnRegisterReceiver(_receiverTriggerCommand);
		}

		public override System.Windows.Forms.UserControl GenerateDetailUserControl()
		{
			_userControl = new GalaxyMonitorGroupUserControl();
			// ReleaseUserControl removes this subscription, so a released control stops calling
			// into this manager.
			_userControl.ConfigurationChangedByUser += ConfigurationChangedByUserHandler;
			return _userControl;
		}
		public override void ReleaseUserControl()
		{
			if (_userControl != null)
			{
				_userControl.ConfigurationChangedByUser -= ConfigurationChangedByUserHandler;
				_userControl = null;
			}
		}

		public override void ClearUserControl()
		{
			// With CurrentItem null, ValidateAndSaveUserControl saves nothing.
			CurrentItem = null;
			if (_userControl != null)
				_userControl.ClearContent();
		}

		public override void FillUserControl(Item item)
		{
			CurrentItem = item;
			if (_userControl != null)
				_userControl.FillContent(item);
		}

		#region Add new item
		public override UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID)
		{
			// A new control is built on each call; its contents are not checked, since
			// ValidateAddUserControl always returns true.
			return new GalaxyMonitorAddUserControl();
		}

		public override bool ValidateAddUserControl(UserControl addUserControl)
		{
			return true;
		}
		#endregion

		public override string GetItemName()
		{
			if (_userControl != null)
				return _userControl.DisplayName;
			// Without a detail control there is no name to report, so an empty string is returned.
			return "";
		}

		public override void SetItemName(string name)
		{
			if (_userControl != null)
				_userControl.DisplayName = name;
		}

		public override bool ValidateAndSaveUserControl()
		{
			// if user control haven't loaded the configuration, CurrentItem == null.
			if (CurrentItem != null)
			{
				// The control's edits are copied into the item before the save, so the stored
				// configuration matches what the user entered.
				_userControl.UpdateItem(CurrentItem);
				Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
			}

			return true;
		}

		public override Item CreateItem(Item parentItem, FQID suggestedFQID)
		{
			// The item starts with a placeholder name and is filled into the detail control, if
			// one exists, so the user can replace it.
			CurrentItem = new GalaxyMonitorGroupItem(suggestedFQID, "Enter a name",  parentItem);

			if (_userControl != null)
				_userControl.FillContent(CurrentItem);

			// The new item is saved and registered with SecurityAccess at once; DeleteItem undoes
			// both steps.
			Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);

			SecurityAccess.RegisterItem(CurrentItem);

			return CurrentItem;
		}

		public override void DeleteItem(Item item)
		{
			if (item != null)
			{
				Configuration.Instance.DeleteItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, item);

				SecurityAccess.UnregisterItem(item);
			}
		}

		public override System.Collections.Generic.List<Item> GetItems()
		{
			// A null parent returns group items of this kind under any parent.
			return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, _kind);
		}

		public override System.Collections.Generic.List<Item> GetItems(Item parentItem)
		{
			return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, parentItem, _kind);
		}

		public override Item GetItem(FQID fqid)
		{
			// Only the ObjectId of the FQID is used, together with this manager's kind.
			return Configuration.Instance.GetItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _kind, fqid.ObjectId);
		}
        /// <summary>
        /// Handles a trigger command aimed at a group item: it finds the item, checks that the
        /// sender may run the command, and either sends the command to the panel or replies with
        /// access denied. It always returns null.
        /// </summary>
        private object TriggerCommand_MessageReceiver(Message message, FQID destination, FQID sender)
        {
            if (destination.Kind != _kind)
                return null;

            try
            {
                // GetItem looks up the item by the destination's ObjectId.
                var triggeredItem = GetItem(destination);
                // The galaxy id comes from the parent item. The group id is read from
                // GroupZoneOutputId, the key the saver stores the checked id under for every kind.
                var galaxyId = triggeredItem.GetParent().GetProperty(GalaxyItemPropertiesKeys.GalaxyId);
                var groupId = triggeredItem.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId);
                var groupCommand = message.Data as String;
                try
                {
                    // Enum.Parse is case-sensitive and throws for a name that is not in
                    // GroupCommands, or for null when the message data is not a string; the inner
                    // catch logs the failure with the galaxy, group and command.
                    var command = (GroupCommands)Enum.Parse(typeof(GroupCommands), groupCommand);
                    string errorMessage;
                    // The SET and UNSET actions are both passed so the helper can check the
                    // permission that matches the parsed command; errorMessage is filled for the
                    // denied branch.
                    if (PluginUtils.ValidatePermissions_ForPanelOrGroup(triggeredItem, false, sender.ObjectIdString, command, GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_GROUP_SET, GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_GROUP_UNSET, out errorMessage))
                    {
                        CommandState commandState;
                        // The resulting command state is not used here.
                        GalaxiesManager.Instance.SendCommandToGroup(galaxyId, command, out  commandState, groupId);
                    }
                    else
                    {
                        // The reply goes out on the channel opened in Init, tagged with the galaxy
                        // id and the command text, and the denial is also logged.
                        PluginUtils.SendMessage(_messageCommunication, galaxyId, GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied, groupCommand, errorMessage, Background.RequestResponseMessageType.AccessDenied);
                        Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Admin, errorMessage);
                    }
                }
                catch (Exception error)
                {
                    Logger.LogException(
                        LoggerDefinitions.LogSources.MilestonePlugin_Admin,
                        "Error requesting status for galaxy " + galaxyId + ",group " + groupId + ", command " + groupCommand,
                        error);
                }
            }
            catch (Exception error)
            {
                // Catches failures that happen before the galaxy id and group id are known, such as a
                // failed item or parent lookup.
                Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, error);
            }
            return null;
        }
        
    }
}
