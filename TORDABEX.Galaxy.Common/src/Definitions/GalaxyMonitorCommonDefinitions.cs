/*
 * Holds shared constants for the Galaxy monitor: the plugin and item-kind GUIDs, security action
 * names, icon GUIDs, a message id and application names. It also holds the lookups that build
 * permission lists per item kind and pick an icon from a reported state. Everything is static or
 * const, so nothing needs constructing and there is no call order to respect. The icon lookups
 * switch on the group, zone and output state enums and throw NotImplementedException for any value
 * they do not handle. Adding a member to one of those enums therefore needs a matching case here.
 */
using TORDABEX.Galaxy.Common.Properties;
using static TORDABEX.SIA.SIACommands;
using System;
using System.Collections.Generic;
using VideoOS.Platform.Admin;

namespace TORDABEX.Galaxy.Common.Definitions
{
    /// <summary>
    /// Serves only as a container for static members; an instance carries no data.
    /// </summary>
    public class GalaxyMonitorCommonDefinitions
    {
        #region STATIC MEMBERS

        /// <summary>
        /// The kind GUIDs differ only in the first digit of their last group. The icon GUIDs below
        /// reuse that prefix and vary the trailing number, so every value must stay distinct across
        /// both sets.
        /// </summary>
        public static readonly Guid GalaxyMonitorPluginId = new Guid("6a1af100-0000-0000-1111-000000000000");

        public static readonly Guid GalaxyMonitorKind = new Guid("6a1af100-0000-0000-1111-100000000000");
        public static readonly Guid GalaxyMonitorGroupKind = new Guid("6a1af100-0000-0000-1111-200000000000");
        public static readonly Guid GalaxyMonitorZoneKind = new Guid("6a1af100-0000-0000-1111-300000000000");
        public static readonly Guid GalaxyMonitorOutputKind = new Guid("6a1af100-0000-0000-1111-400000000000");

        #region Securities Actions

        /// <summary>
        /// Holds action names plus factory methods that pair each name with a UI label for one item
        /// kind. Every list they build starts with GENERIC_READ.
        /// </summary>
        public class SecurityActions
        {
            public const string GENERIC_READ = "GENERIC_READ";

            public const string GALAXY_SET = "GALAXY_SET";
            public const string GALAXY_UNSET = "GALAXY_UNSET";

            public const string GALAXY_GROUP_SET = "GALAXY_GROUP_SET";
            public const string GALAXY_GROUP_UNSET = "GALAXY_GROUP_UNSET";

            /// <summary>
            /// The string value, not the constant's name, is the action key: GALAXY_OUTPUT_WRITE
            /// holds "GALAXY_OUTPUT_USE", and GALAXY_ZONE_WRITE likewise holds a USE value.
            /// </summary>
            public const string GALAXY_OUTPUT_WRITE = "GALAXY_OUTPUT_USE";

            public const string GALAXY_ZONE_WRITE = "GALAXY_ZONE_USE";

            /// <summary>
            /// Groups get read, set and unset; each call builds a fresh list, so callers may change
            /// it without affecting later calls.
            /// </summary>
            public static List<SecurityAction> GetGroupSecurityActions()
            {
                return new List<SecurityAction>()
                {
                    new SecurityAction(SecurityActions.GENERIC_READ, UIMessagesAndLabels.LBL_CMD_GENERIC_READ),
                    new SecurityAction(SecurityActions.GALAXY_GROUP_SET, UIMessagesAndLabels.LBL_CMD_GROUP_SET),
                    new SecurityAction(SecurityActions.GALAXY_GROUP_UNSET, UIMessagesAndLabels.LBL_CMD_GROUP_UNSET)
                };
            }

            /// <summary>
            /// Zones get only read plus one write action, with no set or unset.
            /// </summary>
            public static List<SecurityAction> GetZoneSecurityActions()
            {
                return new List<SecurityAction>()
                {
                    new SecurityAction(SecurityActions.GENERIC_READ, UIMessagesAndLabels.LBL_CMD_GENERIC_READ),
                    new SecurityAction(SecurityActions.GALAXY_ZONE_WRITE, UIMessagesAndLabels.LBL_CMD_ZONE_WRITE)
                };
            }

            /// <summary>
            /// Outputs mirror zones: read plus one write action.
            /// </summary>
            public static List<SecurityAction> GetOutputSecurityActions()
            {
                return new List<SecurityAction>()
                {
                    new SecurityAction(SecurityActions.GENERIC_READ, UIMessagesAndLabels.LBL_CMD_GENERIC_READ),
                    new SecurityAction(SecurityActions.GALAXY_OUTPUT_WRITE, UIMessagesAndLabels.LBL_CMD_OUTPUT_WRITE)
                };
            }

            /// <summary>
            /// The panel as a whole gets read, set and unset, paralleling the group actions but
            /// under separate names.
            /// </summary>
            public static List<SecurityAction> GetGalaxySecurityActions()
            {
                return new List<SecurityAction>()
                {
                    new SecurityAction(SecurityActions.GENERIC_READ, UIMessagesAndLabels.LBL_CMD_GENERIC_READ),
                    new SecurityAction(SecurityActions.GALAXY_SET, UIMessagesAndLabels.LBL_CMD_GALAXY_SET),
                    new SecurityAction(SecurityActions.GALAXY_UNSET, UIMessagesAndLabels.LBL_CMD_GALAXY_UNSET)
                };
            }
        }

        #endregion Securities Actions

        #region Icons

        /// <summary>
        /// These icon GUIDs are the keys that the GetIconKey overloads return for each state.
        /// </summary>
        public class Icons
        {
            /// <summary>
            /// Returned for unknown group and output states; zones use Zone_UnknownStatus instead.
            /// </summary>
            public static readonly Guid Unknown = new Guid("6a1af100-0000-0000-1111-123412341234");

            public static readonly Guid Galaxy_Enable = new Guid("6a1af100-0000-0000-1111-100000000001");
            public static readonly Guid Galaxy_Disable = new Guid("6a1af100-0000-0000-1111-100000000002");

            public static readonly Guid Group_Set = new Guid("6a1af100-0000-0000-1111-200000000001");
            public static readonly Guid Group_Unset = new Guid("6a1af100-0000-0000-1111-200000000002");
            public static readonly Guid Group_Partialset = new Guid("6a1af100-0000-0000-1111-200000000003");

            public static readonly Guid Zone_UnknownStatus = new Guid("6a1af100-0000-0000-1111-300000000001");

            /// <summary>
            /// Each zone type has an Omit, an Alarm and a Closed_Ok icon, and the zone overload of
            /// GetIconKey chooses among them.
            /// </summary>
            public static readonly Guid Zone_Volume_Omit = new Guid("6a1af100-0000-0000-1111-300000000012");
            public static readonly Guid Zone_Volume_Alarm = new Guid("6a1af100-0000-0000-1111-300000000013");
            public static readonly Guid Zone_Volume_Closed_Ok = new Guid("6a1af100-0000-0000-1111-300000000014");

            public static readonly Guid Zone_MagneticContact_Omit = new Guid("6a1af100-0000-0000-1111-300000000022");
            public static readonly Guid Zone_MagneticContact_Alarm = new Guid("6a1af100-0000-0000-1111-300000000023");
            public static readonly Guid Zone_MagneticContact_Closed_Ok = new Guid("6a1af100-0000-0000-1111-300000000024");

            public static readonly Guid Zone_GlassBreak_Omit = new Guid("6a1af100-0000-0000-1111-300000000032");
            public static readonly Guid Zone_GlassBreak_Alarm = new Guid("6a1af100-0000-0000-1111-300000000033");
            public static readonly Guid Zone_GlassBreak_Closed_Ok = new Guid("6a1af100-0000-0000-1111-300000000034");

            public static readonly Guid Zone_PanicButton_Omit = new Guid("6a1af100-0000-0000-1111-300000000042");
            public static readonly Guid Zone_PanicButton_Alarm = new Guid("6a1af100-0000-0000-1111-300000000043");
            public static readonly Guid Zone_PanicButton_Closed_Ok = new Guid("6a1af100-0000-0000-1111-300000000044");

            public static readonly Guid Zone_SeismicDetector_Omit = new Guid("6a1af100-0000-0000-1111-300000000052");
            public static readonly Guid Zone_SeismicDetector_Alarm = new Guid("6a1af100-0000-0000-1111-300000000053");
            public static readonly Guid Zone_SeismicDetector_Closed_Ok = new Guid("6a1af100-0000-0000-1111-300000000054");

            public static readonly Guid Output_On = new Guid("6a1af100-0000-0000-1111-400000000001");
            public static readonly Guid Output_Off = new Guid("6a1af100-0000-0000-1111-400000000002");

            /// <summary>
            /// Maps each handled GroupStates value to its icon; any other value throws
            /// NotImplementedException.
            /// </summary>
            public static Guid GetIconKey(GroupStates state)
            {
                switch (state)
                {
                    case GroupStates.Set:
                        return Group_Set;

                    case GroupStates.Unset:
                        return Group_Unset;

                    case GroupStates.PartialSet:
                        return Group_Partialset;

                    case GroupStates.Unknown:
                        return Unknown;

                    default:
                        throw new NotImplementedException();
                }
            }

            /// <summary>
            /// The omit state decides first. An omitted zone shows its type's Omit icon whatever
            /// its open/close state. A zone that is not omitted picks Closed_Ok or Alarm from the
            /// open/close state and then the zone type, and Unknown in either state gives
            /// Zone_UnknownStatus without checking the type. For example, Unomit, Open and
            /// GlassBreak give Zone_GlassBreak_Alarm.
            /// </summary>
            public static Guid GetIconKey(ZoneStates_OmitUnomit stateOmitUnomit, ZoneStates_OpenClose stateOpenClose, Configurations.ZoneType zoneType)
            {
                switch (stateOmitUnomit)
                {
                    case ZoneStates_OmitUnomit.Omit:
                        {
                            // Here stateOpenClose is ignored. Only the zone type matters, and a
                            // type outside the five handled throws.
                            switch (zoneType)
                            {
                                case Configurations.ZoneType.Volume:
                                    return Zone_Volume_Omit;

                                case Configurations.ZoneType.GlassBreak:
                                    return Zone_GlassBreak_Omit;

                                case Configurations.ZoneType.MagneticContact:
                                    return Zone_MagneticContact_Omit;

                                case Configurations.ZoneType.PanicButton:
                                    return Zone_PanicButton_Omit;

                                case Configurations.ZoneType.SeismicDetector:
                                    return Zone_SeismicDetector_Omit;

                                default:
                                    throw new NotImplementedException();
                            }
                        }

                    case ZoneStates_OmitUnomit.Unomit:
                        {
                            // The open/close state picks the icon family here; the zone type picks
                            // the icon within that family.
                            switch (stateOpenClose)
                            {
                                // The closed states map to the Closed_Ok icons.
                                case ZoneStates_OpenClose.LowResistance:
                                case ZoneStates_OpenClose.Closed:
                                case ZoneStates_OpenClose.HighResistance:
                                case ZoneStates_OpenClose.Low_High_Closed:
                                    {
                                        // As in the other branches, a zone type outside the five
                                        // handled throws NotImplementedException.
                                        switch (zoneType)
                                        {
                                            case Configurations.ZoneType.Volume:
                                                return Zone_Volume_Closed_Ok;

                                            case Configurations.ZoneType.GlassBreak:
                                                return Zone_GlassBreak_Closed_Ok;

                                            case Configurations.ZoneType.MagneticContact:
                                                return Zone_MagneticContact_Closed_Ok;

                                            case Configurations.ZoneType.PanicButton:
                                                return Zone_PanicButton_Closed_Ok;

                                            case Configurations.ZoneType.SeismicDetector:
                                                return Zone_SeismicDetector_Closed_Ok;

                                            default:
                                                throw new NotImplementedException();
                                        }
                                    }

                                // The open, tamper, masked and fault states map to the Alarm icons.
                                case ZoneStates_OpenClose.TamperSC:
                                case ZoneStates_OpenClose.Open:
                                case ZoneStates_OpenClose.TamperOC:
                                case ZoneStates_OpenClose.Masked:
                                case ZoneStates_OpenClose.TamperCV:
                                case ZoneStates_OpenClose.Fault:
                                case ZoneStates_OpenClose.TamperOC_TamperSC_Open_Masked_Fault:
                                    {
                                        // Uses the same type-to-icon pattern as the closed branch,
                                        // returning the Alarm icons instead.
                                        switch (zoneType)
                                        {
                                            case Configurations.ZoneType.Volume:
                                                return Zone_Volume_Alarm;

                                            case Configurations.ZoneType.GlassBreak:
                                                return Zone_GlassBreak_Alarm;

                                            case Configurations.ZoneType.MagneticContact:
                                                return Zone_MagneticContact_Alarm;

                                            case Configurations.ZoneType.PanicButton:
                                                return Zone_PanicButton_Alarm;

                                            case Configurations.ZoneType.SeismicDetector:
                                                return Zone_SeismicDetector_Alarm;

                                            default:
                                                throw new NotImplementedException();
                                        }
                                    }

                                // An unknown open/close state returns before the zone type is
                                // examined, so any type is accepted here.
                                case ZoneStates_OpenClose.Unknown:
                                    return Zone_UnknownStatus;

                                default:
                                    throw new NotImplementedException();
                            }
                        }

                    // An unknown omit state also returns the zone-specific unknown icon, not
                    // Icons.Unknown.
                    case ZoneStates_OmitUnomit.Unknown:
                        return Zone_UnknownStatus;

                    default:
                        throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Maps each handled output state to the On, Off or shared Unknown icon; any other
            /// value throws NotImplementedException.
            /// </summary>
            public static Guid GetIconKey(OuputStates outputState)
            {
                switch (outputState)
                {
                    case OuputStates.Off:
                        return Output_Off;

                    case OuputStates.On:
                        return Output_On;

                    case OuputStates.Unknown:
                        return Unknown;

                    default:
                        throw new NotImplementedException();
                }
            }
        }

        #endregion Icons

        #region Messages

        public class MessagesIds
        {
            /// <summary>
            /// A string id that callers can use to refer to the access-denied message.
            /// </summary>
            public const string AccessDenied = "AccessDeniedMessageId";
        }

        #endregion Messages

        #endregion STATIC MEMBERS

        /// <summary>
        /// As const fields, these values are copied into referencing assemblies at compile time, so
        /// changing them requires rebuilding those callers; the same holds for the SecurityActions
        /// constants.
        /// </summary>
        public const string AppName = "MilestoneGalaxyMonitor";
        public const string WHERE = "Galaxy Monitor";
    }
}
