namespace TORDABEX.Galaxy.Common.Configurations
{
    /// <summary>
    /// Keys for per-item panel settings; Ethernet_ entries apply to a network link and RS232_
    /// entries to a serial link.
    /// </summary>
    public enum GalaxyItemPropertiesKeys
    {
        GalaxyId,
        CommunicationModule,

        Ethernet_GalaxyIP,        // Galaxy IP Address
        Ethernet_ClientPort,      // Galaxy Port number to use by our computer
        Ethernet_ListenerPort,    // our Listener's Port number
        
        RS232_PortName,
        RS232_BaudRate,
        RS232_Parity,
        RS232_DataBits,
        RS232_StopBits,
        RS232_Handshake,
        RS232_ReadTimeout,
        RS232_WriteTimeout,

        ProtocolPin,
        GalaxyModelCode,
        GalaxyModelDescription,
        GroupZoneOutputId,

        DevMode_TimeOutToCheckRS232Handshake,

        LastTimeStampUpdate,
        ZoneType,
    }
}
