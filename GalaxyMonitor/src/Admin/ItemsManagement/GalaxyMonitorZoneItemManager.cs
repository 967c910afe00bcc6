/*
 * Manages zone items of one kind in the plugin's configuration and handles trigger commands sent
 * to them. The item methods create, list, fetch, save and delete items under the plugin id, and
 * bind a detail user control to the item being edited. CurrentItem is shared state:
 * FillUserControl, ClearUserControl and CreateItem set it, and ValidateAndSaveUserControl reads
 * it. Init must run before commands arrive, because it registers the message receiver and obtains
 * the master site's message communication; Close unregisters the receiver. For a command aimed at
 * a zone of this kind, the receiver parses the command and checks the sender's permissions. It
 * then sends the command to the zone's galaxy, reads the zone state back and refreshes the zone's
 * map icon and status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalaxyMonitor.Admin.ItemsUserControls;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.Galaxy.Communication;
using TORDABEX.SIA;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;
using Font = System.Drawing.Font;
using SystemFonts = System.Drawing.SystemFonts;

namespace GalaxyMonitor.Admin.ItemsManagement
{
    public class GalaxyMonitorZoneItemManager : ItemManager
    {
        /// <summary>
        /// Null until GenerateDetailUserControl runs, and null again after ReleaseUserControl.
        /// </summary>
        private GalaxyMonitorZoneUserControl _userControl;
        /// <summary>
        /// This kind filters every configuration lookup and every incoming trigger command.
        /// </summary>
        private Guid _kind;

        /// <summary>
        /// Token from RegisterReceiver, which Close needs in order to unregister.
        /// </summary>
        private object _receiverTriggerCommand;
        /// <summary>
        /// Used only to send access-denied replies from the trigger-command receiver.
        /// </summary>
        private MessageCommunication _messageCommunication;

        public GalaxyMonitorZoneItemManager(Guid galaxyMonitorZoneKind)
        {
            _kind = galaxyMonitorZoneKind;
        }

        public override void Init()
        {
            //register for TriggerCommand mip message
            _receiverTriggerCommand = EnvironmentManager.Instance.RegisterReceiver(TriggerCommand_MessageReceiver, new MessageIdFilter(MessageId.Control.TriggerCommand));
            _messageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
        }

        public override void Close()
        {
            EnvironmentManager.Instance.UnRegisterReceiver(_receiverTriggerCommand);
        }

        public override UserControl GenerateDetailUserControl()
        {
            _userControl = new GalaxyMonitorZoneUserControl();
            // Unsubscribed in ReleaseUserControl, so a released control no longer pushes changes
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
            {
                _userControl.FillContent(item);
            }
        }

        public override UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID)
        {
            return new GalaxyMonitorAddUserControl();
        }

        public override bool ValidateAddUserControl(UserControl addUserControl)
        {
            return true;
        }

        public override string GetItemName()
        {
            if (_userControl != null)
                return _userControl.DisplayName;
            // With no detail control there is no name to read, so an empty name is returned.
            return "";
        }

        public override void SetItemName(string name)
        {
            if (_userControl != null)
                _userControl.DisplayName = name;
        }

        public override bool ValidateAndSaveUserControl()
        {
            if (CurrentItem != null)
            {
                // Copies the control's values into the item before it is persisted.
                _userControl.UpdateItem(CurrentItem);
                Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, CurrentItem);
            }
            return true;
        }

        public override Item CreateItem(Item parentItem, FQID suggestedFQID)
        {
            // The placeholder name stays until the user edits it. The item is saved and registered
            // for security access at once, before any save from the detail control.
            CurrentItem = new GalaxyMonitorZoneItem(suggestedFQID, "Enter a name", parentItem);

            if (_userControl != null)
            {
                _userControl.FillContent(CurrentItem);
            }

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

        public override List<Item> GetItems()
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId,  null, _kind);
        }

        public override List<Item> GetItems(Item parentItem)
        {
            return Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, parentItem, _kind);
        }

        public override Item GetItem(FQID fqid)
        {
            // Only the ObjectId of the FQID is used; the lookup is by plugin id, kind and object
            // id.
            return Configuration.Instance.GetItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _kind, fqid.ObjectId);
        }

        private object TriggerCommand_MessageReceiver(Message message, FQID destination, FQID sender)
        {
            // The receiver filter matches only the message id, so this check drops commands aimed
            // at items of other kinds.
            if (destination.Kind != _kind)
                return null;

            try
            {
                var zone = GetItem(destination);
                // The galaxy id comes from the zone's parent item, and the zone id from the zone's
                // own properties.
                var galaxyId = zone.GetParent().GetProperty(GalaxyItemPropertiesKeys.GalaxyId);

                var command = message.Data as string;
                var zoneId = zone.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId);
                var zoneType = zone.GetProperty<ZoneType>(GalaxyItemPropertiesKeys.ZoneType);

                try
                {
                    // The message text must name a ZoneCommands member; Enum.Parse is
                    // case-sensitive and also accepts numeric strings. A null or unknown text
                    // throws here and is logged by the inner catch.
                    var zoneCommand = (SIACommands.ZoneCommands) Enum.Parse(typeof (SIACommands.ZoneCommands), command);
                    string accessDeniedMessage;

                    if (PluginUtils.ValidatePermissions_ForZone(zone, sender.ObjectIdString, zoneCommand, out accessDeniedMessage))
                    {
                        SIACommands.CommandState state;
                        GalaxiesManager.Instance.SendCommandToZone(galaxyId, zoneCommand, zoneId, out state);

                        // These start at their defaults, and GetStatusOfZone fills them through
                        // ref.
                        SIACommands.ZoneStates_OpenClose zoneState_openClose = default(SIACommands.ZoneStates_OpenClose);
                        SIACommands.ZoneStates_OmitUnomit zoneState_omitUnomit = default(SIACommands.ZoneStates_OmitUnomit);
                        GalaxiesManager.Instance.GetStatusOfZone(galaxyId, zoneId, ref zoneState_openClose, ref zoneState_omitUnomit);
                        // The icon key is derived from the omit state, the open/close state and
                        // the zone type. ItemStatusChanged then tells the event server that the
                        // zone changed.
                        zone.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.GetIconKey(zoneState_omitUnomit, zoneState_openClose, zoneType);
                        EventServerControl.Instance.ItemStatusChanged(zone);
                    }
                    else
                    {
                        // A denied command is reported to the sender over the master site's
                        // message communication, carrying galaxy id, command and reason.
                        PluginUtils.SendMessage(_messageCommunication, galaxyId, GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied, command, accessDeniedMessage, Background.RequestResponseMessageType.AccessDenied);
                        Logger.LogInfo(LoggerDefinitions.LogSources.GalaxiesManager, accessDeniedMessage);
                    }
                }
                catch (Exception ex)
                {
                    // This catch covers parse, permission, send and status failures once galaxy
                    // and zone ids are known.
                    Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, "Error requesting status for galaxy " + galaxyId + ", zone " + zoneId + ", command " + command, ex);
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures before the ids are read, such as GetItem
                // returning null or a zone without a parent, which throw NullReferenceException.
                Logger.LogException(LoggerDefinitions.LogSources.GalaxiesManager, ex);
            }

            // The message gets no reply object; a denied sender is answered only through the
            // separate access-denied message.
            return null;
        }

    }
}
