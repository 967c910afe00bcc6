/*
 * Holds the connection, protocol and tuning values for one panel and builds them in two ways:
 * Default copies them from application settings, and From parses them from a dictionary of stored
 * item properties. The chosen module type decides which group of connection values matters, and
 * GalaxyId reads that group's identifier. Apart from the two settable properties, an instance
 * cannot change once built. The two builders fill different subsets: Default leaves the panel IP
 * and model code unset, while From leaves most custom and dev-mode values unset.
 */
using TORDABEX.Galaxy.Common.Properties;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace TORDABEX.Galaxy.Common.Configurations
{
    /// <summary>
    /// Connection, protocol and tuning settings for one panel. Instances come only from Default or
    /// From.
    /// </summary>
    public class GalaxySettings
    {
        /// <summary>
        /// Being private, it still lets the object initializer in Default assign the private
        /// setters, since that code sits inside the class.
        /// </summary>
        private GalaxySettings()
        {
        }

        /// <summary>
        /// Both GalaxyId and From branch on this value, so a new module type needs a case in each
        /// or they throw.
        /// </summary>
        public CommunicationModuleType CommunicationModuleType { get; private set; }

        /// <summary>
        /// Identifies the panel by IP for Ethernet or by port name for RS232. It throws for any
        /// other module type.
        /// </summary>
        public string GalaxyId
        {
            get
            {
                if (CommunicationModuleType == CommunicationModuleType.Ethernet)
                {
                    // For an instance from Default this is null, because Default never assigns
                    // Ethernet_GalaxyIP.
                    return Ethernet_GalaxyIP;
                }
                else if (CommunicationModuleType == CommunicationModuleType.RS232)
                {
                    return RS232_PortName;
                }

                throw new NotImplementedException();
            }
        }

        #region Ethernet settings

        /// <summary>
        /// Assigned only by From, and only when the module type is Ethernet.
        /// </summary>
        public string Ethernet_GalaxyIP { get; private set; }

        /// <summary>
        /// Parsed with int.Parse in From with no range check, so a value such as 70000 is accepted
        /// here.
        /// </summary>
        public int Ethernet_ListenerPort { get; private set; }

        public int Ethernet_ClientPort { get; private set; }

        #endregion

        #region RS232 setings

        public string RS232_PortName { get; private set; }

        public int RS232_BaudRate { get; private set; }

        /// <summary>
        /// In From, this and the other two serial enums are parsed from their member names, for
        /// example "None" for Parity.
        /// </summary>
        public Parity RS232_Parity { get; private set; }

        public int RS232_Databits { get; private set; }

        public StopBits RS232_StopBits { get; private set; }

        public Handshake RS232_Handshake { get; private set; }

        public int RS232_ReadTimeout { get; private set; }

        public int RS232_WriteTimeout { get; private set; }

        #endregion

        #region Protocol settings

        /// <summary>
        /// Default takes this from the Default_Pin setting; From requires the key for both module
        /// types.
        /// </summary>
        public string ProtocolPIN { get; private set; }

        /// <summary>
        /// Never assigned by Default, so an instance from there holds the enum value zero.
        /// </summary>
        public GalaxyModelsConfigurations.GalaxyModelCodes ModelCode { get; private set; }

        #endregion

        #region Custom Configuration

        /// <summary>
        /// DefaultZoneType and DevMode_Enable_CommModuleComboBox have public setters. They are the
        /// only properties that can change after creation.
        /// </summary>
        public int DefaultZoneType { get; set; }

        /// <summary>
        /// Assigned only by Default; an instance from From holds null in all three tag formats.
        /// </summary>
        public string CustomTagFormat_ForSIAMessage { get; private set; }

        public string CustomTagFormat_ForGalaxyDisconnected { get; private set; }

        public string CustomTagFormat_ForSourceMessageDescription { get; private set; }

        public bool DevMode_Enable { get; private set; }

        public string DevMode_MessagesFolder { get; private set; }

        /// <summary>
        /// Stored in settings as milliseconds: a stored 5000 becomes a five-second TimeSpan. From
        /// leaves TimeSpan.Zero.
        /// </summary>
        public TimeSpan DevMode_CheckGalaxyConnectionInterval { get; private set; }

        public bool DevMode_SendParentItemIfCantFindChildItem { get; private set; }

        public bool DevMode_AddNotFoundEventByDefault { get; private set; }

        public string DevMode_PrefixForInternalZoneNumber { get; private set; }

        /// <summary>
        /// This is the only dev-mode value that From sets.
        /// </summary>
        public int DevMode_TimeOutToCheckRS232Handshake { get; private set; }

        public bool DevMode_CheckStatusForOutputState { get; private set; }

        public int DevMode_IntervalTimer_Zones { get; private set; }

        public int DevMode_IntervalTimer_Groups { get; private set; }

        public bool DevMode_UpdateStatusOfZones_OneByOne { get; private set; }

        /// <summary>
        /// Settable, so a caller can change it after creation without affecting any other instance.
        /// </summary>
        public bool DevMode_Enable_CommModuleComboBox { get; set; }

        #endregion

        /// <summary>
        /// Builds a new instance from application settings on every read. ModelCode and
        /// Ethernet_GalaxyIP are not set here and keep their defaults.
        /// </summary>
        public static GalaxySettings Default
        {
            // Every read re-reads all of CommonSettings, so a change to DefaultZoneType on a
            // returned instance is lost on the next read.
            get
            {
                return new GalaxySettings
                {
                    CommunicationModuleType = (CommunicationModuleType)CommonSettings.Default.CommunicationModuleType,

                    RS232_PortName = CommonSettings.Default.RS232_PortName,
                    Ethernet_ClientPort = CommonSettings.Default.Ethernet_ClientPort,
                    Ethernet_ListenerPort = CommonSettings.Default.Ethernet_ListenerPort,
                    RS232_BaudRate = CommonSettings.Default.RS232_BaudRate,
                    RS232_Parity = CommonSettings.Default.RS232_Parity,
                    RS232_Databits = CommonSettings.Default.RS232_Databits,
                    RS232_StopBits = CommonSettings.Default.RS232_StopBits,
                    RS232_Handshake = CommonSettings.Default.RS232_Handshake,
                    RS232_ReadTimeout = CommonSettings.Default.RS232_ReadTimeout,
                    RS232_WriteTimeout = CommonSettings.Default.RS232_WriteTimeout,

                    ProtocolPIN = CommonSettings.Default.Default_Pin,

                    CustomTagFormat_ForSIAMessage = CommonSettings.Default.CustomTagFormat_ForSIAMessage,
                    CustomTagFormat_ForGalaxyDisconnected = CommonSettings.Default.CustomTagFormat_ForGalaxyDisconnected,
                    CustomTagFormat_ForSourceMessageDescription = CommonSettings.Default.CustomTagFormat_ForSourceMessageDescription,

                    DevMode_Enable = CommonSettings.Default.DevMode_Enable,
                    DevMode_MessagesFolder = CommonSettings.Default.DevMode_MessagesFolder,
                    DevMode_CheckGalaxyConnectionInterval = TimeSpan.FromMilliseconds(CommonSettings.Default.DevMode_CheckGalaxyConnectionInterval),
                    DevMode_SendParentItemIfCantFindChildItem = CommonSettings.Default.DevMode_SendParentItemIfCantFindChildItem,
                    DevMode_AddNotFoundEventByDefault = CommonSettings.Default.DevMode_AddNotFoundEventByDefault,
                    DevMode_PrefixForInternalZoneNumber = CommonSettings.Default.DevMode_PrefixForInternalZoneNumber,
                    DevMode_TimeOutToCheckRS232Handshake = CommonSettings.Default.DevMode_TimeOutToCheckRS232Handshake,
                    DevMode_CheckStatusForOutputState = CommonSettings.Default.DevMode_CheckStatusForOutputState,
                    DevMode_IntervalTimer_Zones = CommonSettings.Default.DevMode_IntervalTimer_Zones,
                    DevMode_IntervalTimer_Groups = CommonSettings.Default.DevMode_IntervalTimer_Groups,
                    DevMode_UpdateStatusOfZones_OneByOne = CommonSettings.Default.DevMode_UpdateStatusOfZones_OneByOne,
                    DevMode_Enable_CommModuleComboBox = CommonSettings.Default.DevMode_Enable_CommModuleComboBox
                };
            }
        }

        /// <summary>
        /// Builds settings from stored item properties. A missing required key throws
        /// KeyNotFoundException, and a bad number or enum text throws FormatException or
        /// ArgumentException.
        /// </summary>
        public static GalaxySettings From(Dictionary<string, string> properties)
        {
            // Each dictionary key below is the name of a GalaxyItemPropertiesKeys member as
            // returned by ToString, for example "RS232_BaudRate".
            GalaxySettings settings = new GalaxySettings();

            // Only the fields of the chosen module are read. The other module's fields stay at
            // their defaults.
            settings.CommunicationModuleType = (CommunicationModuleType)Enum.Parse(typeof(CommunicationModuleType), properties[GalaxyItemPropertiesKeys.CommunicationModule.ToString()]);

            // The module type is parsed first because it decides which keys are required; an
            // Ethernet property set needs no RS232 keys.
            if (settings.CommunicationModuleType == CommunicationModuleType.Ethernet)
            {
                settings.Ethernet_GalaxyIP = properties[GalaxyItemPropertiesKeys.Ethernet_GalaxyIP.ToString()];
                // The client port is read before the listener port; a missing or non-numeric value
                // in either stops the build with an exception.
                settings.Ethernet_ClientPort = int.Parse(properties[GalaxyItemPropertiesKeys.Ethernet_ClientPort.ToString()]);
                settings.Ethernet_ListenerPort = int.Parse(properties[GalaxyItemPropertiesKeys.Ethernet_ListenerPort.ToString()]);
            }
            else if (settings.CommunicationModuleType == CommunicationModuleType.RS232)
            {
                // All eight serial keys are required once RS232 is chosen; the first one that is
                // absent throws and no instance is returned.
                settings.RS232_PortName = properties[GalaxyItemPropertiesKeys.RS232_PortName.ToString()];
                settings.RS232_BaudRate = int.Parse(properties[GalaxyItemPropertiesKeys.RS232_BaudRate.ToString()]);
                settings.RS232_Parity = (Parity)Enum.Parse(typeof(Parity), properties[GalaxyItemPropertiesKeys.RS232_Parity.ToString()]);
                settings.RS232_Databits = int.Parse(properties[GalaxyItemPropertiesKeys.RS232_DataBits.ToString()]);
                settings.RS232_StopBits = (StopBits)Enum.Parse(typeof(StopBits), properties[GalaxyItemPropertiesKeys.RS232_StopBits.ToString()]);
                settings.RS232_Handshake = (Handshake)Enum.Parse(typeof(Handshake), properties[GalaxyItemPropertiesKeys.RS232_Handshake.ToString()]);
                settings.RS232_ReadTimeout = int.Parse(properties[GalaxyItemPropertiesKeys.RS232_ReadTimeout.ToString()]);
                settings.RS232_WriteTimeout = int.Parse(properties[GalaxyItemPropertiesKeys.RS232_WriteTimeout.ToString()]);
            }
            else
            {
                // Thrown before the PIN or model code is read, so an unknown module type fails
                // even when those keys are present.
                throw new NotImplementedException();
            }

            // Read as raw text with no parsing, so an empty string is stored as it is.
            settings.ProtocolPIN = properties[GalaxyItemPropertiesKeys.ProtocolPin.ToString()];

            // Only DevMode_TimeOutToCheckRS232Handshake falls back to Default. The other custom
            // and dev-mode values stay at type defaults here.
            settings.ModelCode = (GalaxyModelsConfigurations.GalaxyModelCodes)Enum.Parse(typeof(GalaxyModelsConfigurations.GalaxyModelCodes), properties[GalaxyItemPropertiesKeys.GalaxyModelCode.ToString()]);

            // Only a missing key triggers the fallback; a key that is present with empty text goes
            // on to int.Parse and throws FormatException.
            if (!properties.ContainsKey(GalaxyItemPropertiesKeys.DevMode_TimeOutToCheckRS232Handshake.ToString()))
            {
                // Reading Default builds a complete new instance from application settings just to
                // take this one value.
                settings.DevMode_TimeOutToCheckRS232Handshake = GalaxySettings.Default.DevMode_TimeOutToCheckRS232Handshake;
            }
            else
            {
                // For example, the text "3000" becomes 3000; the unit is whatever the consumer of
                // this value expects.
                settings.DevMode_TimeOutToCheckRS232Handshake = int.Parse(properties[GalaxyItemPropertiesKeys.DevMode_TimeOutToCheckRS232Handshake.ToString()]);
            }

            // The returned instance has null or zero for every field that this method did not
            // assign.
            return settings;
        }
    }
}
