/*
 * Helpers for the item managers: SendMessage serializes a payload to JSON and broadcasts it, and
 * three ValidatePermissions overloads, one each for group, zone and output commands, decide
 * whether a command may run. Each overload first checks GENERIC_READ and then a command-specific
 * security action. When a user SID is given it is passed to CheckPermission; otherwise the
 * overload without a SID is used. A refusal arrives as a NotAuthorizedMIPException and becomes a
 * false result with an explanatory accessMessage, and commands with no mapped action are refused
 * outright.
 */
using Newtonsoft.Json;
using TORDABEX.Galaxy.Common;
using TORDABEX.SIA.SIACommands;
using System;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Util;

namespace GalaxyMonitor.Admin.ItemsManagement
{
    internal class ItemManagementUtils
    {
        /// <summary>
        /// Failures are logged together with the galaxy id and never rethrown, so the caller gets
        /// no sign that a send failed.
        /// </summary>
        internal static void SendMessage(MessageCommunication messageCommunication, string galaxyId, string messageId, object requestData)
        {
            try
            {
                var msg = new VideoOS.Platform.Messaging.Message(messageId);

                // The payload travels as a JSON string in Data, so receivers must deserialize it
                // back into the matching type.
                msg.Data = JsonConvert.SerializeObject(requestData);

                // A null MessageCommunication falls back to the EnvironmentManager send path
                // instead of failing.
                if (messageCommunication != null)
                    messageCommunication.TransmitMessage(msg, null, null, null); // Send message to other clients
                else
                    EnvironmentManager.Instance.SendMessage(msg); // Sends the message from the Management application to the Mobile Server and from the Mobile Service to connected client
            }
            catch (Exception ex)
            {
                Logger.LogException(LoggerDefinitions.LogSources.ItemManagement, new Exception("GalaxyMonitorItemManager - Error to send message for Galaxy '" + galaxyId + "'", ex));
            }
        }

        internal static bool ValidatePermissions(Item galaxyOrGroupItem, string userSID, GroupCommands command, string securityActionSet, string securityActionUnset, out string accessMessage)
        {
            // Holds the action currently being checked so the catch block can name the step that
            // was refused: a denied Set reports securityActionSet, while a denied read reports
            // GENERIC_READ.
            string securityAction = "<unknown>";
            try
            {
                securityAction = "GENERIC_READ";
                // Read access is checked before any command-specific action; if it is refused, the
                // exception skips the switch entirely.
                if (userSID != null)
                    SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction, userSID);
                else
                    SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction);

                switch (command)
                {
                    // Arm, Set and Part all require the caller-supplied set action; Disarm and
                    // UnSet require the unset action.
                    case GroupCommands.Arm:
                    case GroupCommands.Set:
                    case GroupCommands.Part:
                        securityAction = securityActionSet;
                        if (userSID != null)
                            SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction, userSID);
                        else
                            SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction);
                        break;
                    case GroupCommands.Disarm:
                    case GroupCommands.UnSet:
                        securityAction = securityActionUnset;
                        if (userSID != null)
                            SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction, userSID);
                        else
                            SecurityAccess.CheckPermission(galaxyOrGroupItem, securityAction);
                        break;
                    // Any other command is refused without consulting SecurityAccess, so a new
                    // GroupCommands value needs its own case here before it can be permitted.
                    default:
                        accessMessage = "Security access not implemented for Galaxy " + galaxyOrGroupItem.Name + ", command: " + command.ToString();
                        return false;
                }

                accessMessage = "Access granted";
                return true;
            }
            catch (NotAuthorizedMIPException mipEx)
            {
                // Only NotAuthorizedMIPException is handled; any other exception thrown during the
                // checks propagates to the caller.
                accessMessage = mipEx.Message + " - Galaxy or group: " + galaxyOrGroupItem.Name + "; command: " + command.ToString() + "; action: " + securityAction;
                return false;
            }
        }

        internal static bool ValidatePermissions(Item zoneItem, string userSID, ZoneCommands command, out string accessMessage)
        {
            string securityAction = "<unknown>";
            try
            {
                securityAction = "GENERIC_READ";
                if (userSID != null)
                    SecurityAccess.CheckPermission(zoneItem, securityAction, userSID);
                else
                    SecurityAccess.CheckPermission(zoneItem, securityAction);

                switch (command)
                {
                    case ZoneCommands.Use:
                    case ZoneCommands.Bypass:
                        // Use and Bypass both require the same fixed zone action, so there is no
                        // separate permission for bypassing.
                        securityAction = "GALAXY_ZONE_USE";
                        if (userSID != null)
                            SecurityAccess.CheckPermission(zoneItem, securityAction, userSID);
                        else
                            SecurityAccess.CheckPermission(zoneItem, securityAction);
                        break;
                    default:
                        // The denial message names the zone and the command, so the caller can log
                        // it or relay it to the client.
                        accessMessage = "Security access not implemented for zone " + zoneItem.Name + ", command: " + command.ToString();
                        return false;
                }

                accessMessage = "Access granted";
                return true;
            }
            catch (NotAuthorizedMIPException mipEx)
            {
                accessMessage = mipEx.Message + " - Galaxy or group: " + zoneItem.Name + "; command: " + command.ToString() + "; action: " + securityAction;
                return false;
            }
        }

        internal static bool ValidatePermissions(Item outputItem, string userSID, OuputCommands command, out string accessMessage)
        {
            string securityAction = "<unknown>";
            try
            {
                securityAction = "GENERIC_READ";
                if (userSID != null)
                    SecurityAccess.CheckPermission(outputItem, securityAction, userSID);
                else
                    SecurityAccess.CheckPermission(outputItem, securityAction);

                switch (command)
                {
                    // Only Pulse and RestoreStandard have a mapped action; every other output
                    // command, On and Off included, reaches the default branch and is refused.
                    case OuputCommands.Pulse:
                    case OuputCommands.RestoreStandard:
                        securityAction = "GALAXY_OUTPUT_USE";
                        if (userSID != null)
                            SecurityAccess.CheckPermission(outputItem, securityAction, userSID);
                        else
                            SecurityAccess.CheckPermission(outputItem, securityAction);
                        break;
                    default:
                        accessMessage = "Security access not implemented for zone " + outputItem.Name + ", command: " + command.ToString();
                        return false;
                }

                // accessMessage is set on every return path, because the out parameter must be
                // assigned whether access is granted or refused.
                accessMessage = "Access granted";
                return true;
            }
            catch (NotAuthorizedMIPException mipEx)
            {
                accessMessage = mipEx.Message + " - Galaxy or group: " + outputItem.Name + "; command: " + command.ToString() + "; action: " + securityAction;
                return false;
            }
        }
    }
}
