/*
 * Sends JSON request/response messages through VideoOS.Platform messaging, and checks MIP security
 * permissions before panel, group, zone and output commands run. SendMessage packs the galaxy id,
 * command, text and type into a RequestResponseMessage and serializes it as the message data. Each
 * validator follows the same two-step pattern: the item must first pass the generic read action,
 * and then a command-specific action. A null userSID checks the current user, while a non-null SID
 * checks that user instead. The last action tried is kept so that a denial message can name it.
 */
using Newtonsoft.Json;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Definitions;
using TORDABEX.SIA;
using System;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace GalaxyMonitor
{
    class PluginUtils
    {
        /// <summary>
        /// messageId becomes the id of the outgoing Message. Send failures are logged with the
        /// galaxy id and never reach the caller, so a caller cannot tell whether delivery happened.
        /// </summary>
        internal static void SendMessage(MessageCommunication messageCommunication, string galaxyId, string messageId, string command, string messageText, Background.RequestResponseMessageType messageType)
        {
            Background.RequestResponseMessage responseMessage = new Background.RequestResponseMessage();
            responseMessage.GalaxyId = galaxyId;
            responseMessage.Command = command;
            responseMessage.MessageText = messageText;
            responseMessage.MessageType = messageType;
            try
            {
                Message message = new Message(messageId);

                message.Data = JsonConvert.SerializeObject(responseMessage);
                // With a MessageCommunication, the message is transmitted through that channel
                // with null destination, source and related-FQID arguments. Without one, it goes
                // through the environment manager's local SendMessage.
                if (messageCommunication != null)
                {
                    messageCommunication.TransmitMessage(message, null, null, null);
                }
                else
                {
                    EnvironmentManager.Instance.SendMessage(message);
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(LoggerDefinitions.LogSources.MilestonePlugin_Admin, new Exception($"GalaxyMonitorItemManager - Error to send message for Galaxy '{galaxyId}'", exception));
            }
        }

        /// <summary>
        /// isPanel only picks between the panel and group wording of the result text. The caller
        /// supplies the action names that Set-type and Unset-type commands require. For example,
        /// ForceSet with a null userSID checks GENERIC_READ and then securityActionSet for the
        /// current user. If that second check throws, the message names securityActionSet.
        /// </summary>
        internal static bool ValidatePermissions_ForPanelOrGroup(Item galaxyOrGroupItem, bool isPanel, string userSID, SIACommands.GroupCommands command, string securityActionSet, string securityActionUnset, out string accessMessage)
        {
            // The placeholder gives the variable a value before the try block, so the catch block
            // may legally format it.
            string securityActionName = "<unknown>";
            try
            {
                securityActionName = GalaxyMonitorCommonDefinitions.SecurityActions.GENERIC_READ;
                if (userSID == null)
                {
                    SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName);
                }
                else
                {
                    SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName, userSID);
                }
                // Read access has already passed at this point, so a command that falls to the
                // default case is rejected without any further check.
                switch (command)
                {
                    case SIACommands.GroupCommands.Set:
                    case SIACommands.GroupCommands.ForceSet:
                    case SIACommands.GroupCommands.AbortSet:
                    case SIACommands.GroupCommands.PartialSet:
                        {
                            // Set, ForceSet, AbortSet and PartialSet all need the same
                            // caller-supplied set action.
                            securityActionName = securityActionSet;
                            if (userSID == null)
                            {
                                SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName);
                            }
                            else
                            {
                                SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName, userSID);
                            }
                        }
                        break;

                    case SIACommands.GroupCommands.Unset:
                    case SIACommands.GroupCommands.SystemReset:
                        {
                            // Unset and SystemReset share the unset action.
                            securityActionName = securityActionUnset;
                            if (userSID == null)
                            {
                                SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName);
                            }
                            else
                            {
                                SecurityAccess.CheckPermission(galaxyOrGroupItem, securityActionName, userSID);
                            }
                        }
                        break;

                    default:
                        {
                            // Any other group command, for example one not listed above, yields an
                            // access-error text naming the item and command rather than a
                            // not-authorized text.
                            if (isPanel)
                            {
                                accessMessage = string.Format(Properties.UISmartClientMessages.AccessErrorForPanel, galaxyOrGroupItem.Name, command.ToString());
                            }
                            else
                            {
                                accessMessage = string.Format(Properties.UISmartClientMessages.AccessErrorForGroup, galaxyOrGroupItem.Name, command.ToString());
                            }
                            return false;
                        }
                }

                // The granted text is returned only when both checks completed without throwing.
                accessMessage = Properties.UISmartClientMessages.AccessGranted;
                return true;
            }
            catch (NotAuthorizedMIPException exc)
            {
                // Only NotAuthorizedMIPException is turned into a false result; any other
                // exception from CheckPermission propagates to the caller. securityActionName
                // still holds the action that failed, which is either GENERIC_READ or the
                // command-specific one.
                if (isPanel)
                {
                    accessMessage = string.Format(Properties.UISmartClientMessages.NotAuthorizedForPanel, exc.Message, galaxyOrGroupItem.Name, command.ToString(), securityActionName);
                }
                else
                {
                    accessMessage = string.Format(Properties.UISmartClientMessages.NotAuthorizedForGroup, exc.Message, galaxyOrGroupItem.Name, command.ToString(), securityActionName);
                }
                return false;
            }
        }

        /// <summary>
        /// This mirrors the panel/group check, but the write action is fixed to GALAXY_ZONE_WRITE
        /// instead of being passed in.
        /// </summary>
        internal static bool ValidatePermissions_ForZone(Item zoneItem, string userSID, SIACommands.ZoneCommands command, out string accessMessage)
        {
            string securityActionName = "<unknown>";
            try
            {
                securityActionName = GalaxyMonitorCommonDefinitions.SecurityActions.GENERIC_READ;
                if (userSID == null)
                {
                    SecurityAccess.CheckPermission(zoneItem, securityActionName);
                }
                else
                {
                    SecurityAccess.CheckPermission(zoneItem, securityActionName, userSID);
                }
                switch (command)
                {
                    // Omit and Unomit are the only zone commands that can be granted.
                    case SIACommands.ZoneCommands.Omit:
                    case SIACommands.ZoneCommands.Unomit:
                        {
                            securityActionName = GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_ZONE_WRITE;
                            if (userSID == null)
                            {
                                SecurityAccess.CheckPermission(zoneItem, securityActionName);
                            }
                            else
                            {
                                SecurityAccess.CheckPermission(zoneItem, securityActionName, userSID);
                            }
                        }
                        break;

                    default:
                        {
                            // Every other zone command is refused here, after read access has
                            // succeeded.
                            accessMessage = string.Format(Properties.UISmartClientMessages.AccessErrorForZone, zoneItem.Name, command.ToString());
                            return false;
                        }
                }

                accessMessage = Properties.UISmartClientMessages.AccessGranted;
                return true;
            }
            catch (NotAuthorizedMIPException exception)
            {
                // The format arguments are the exception text, the zone name, the command and the
                // action that was denied.
                accessMessage = string.Format(Properties.UISmartClientMessages.NotAuthorizedForZone, exception.Message, zoneItem.Name, command.ToString(), securityActionName);
                return false;
            }
        }

        /// <summary>
        /// This has the same structure as the zone check, with GALAXY_OUTPUT_WRITE as the write
        /// action. The enum is used under the name OuputCommands as declared.
        /// </summary>
        internal static bool ValidatePermissions_ForOutput(Item outputItem, string userSID, SIACommands.OuputCommands command, out string accessMessage)
        {
            string securityActionName = "<unknown>";
            try
            {
                securityActionName = GalaxyMonitorCommonDefinitions.SecurityActions.GENERIC_READ;
                if (userSID == null)
                {
                    SecurityAccess.CheckPermission(outputItem, securityActionName);
                }
                else
                {
                    SecurityAccess.CheckPermission(outputItem, securityActionName, userSID);
                }
                switch (command)
                {
                    // Only On and Off can pass. Any other output command returns false with the
                    // access-error text.
                    case SIACommands.OuputCommands.On:
                    case SIACommands.OuputCommands.Off:
                        {
                            securityActionName = GalaxyMonitorCommonDefinitions.SecurityActions.GALAXY_OUTPUT_WRITE;
                            if (userSID == null)
                            {
                                SecurityAccess.CheckPermission(outputItem, securityActionName);
                            }
                            else
                            {
                                SecurityAccess.CheckPermission(outputItem, securityActionName, userSID);
                            }
                        }
                        break;

                    default:
                        {
                            accessMessage = string.Format(Properties.UISmartClientMessages.AccessErrorForOutput, outputItem.Name, command.ToString());
                            return false;
                        }
                }

                accessMessage = Properties.UISmartClientMessages.AccessGranted;
                return true;
            }
            catch (NotAuthorizedMIPException exception)
            {
                // If read access was denied, securityActionName is still GENERIC_READ. In that
                // case the message names the read action, not the output write action.
                accessMessage = string.Format(Properties.UISmartClientMessages.NotAuthorizedForOutput, exception.Message, outputItem.Name, command.ToString(), securityActionName);
                return false;
            }
        }
    }
}
