namespace GalaxyMonitor.Background
{
    /// <summary>
    /// Kind of reply that PluginUtils.SendMessage sends to the clients.
    /// </summary>
    public enum RequestResponseMessageType
    {
        AccessDenied
    }

    /// <summary>
    /// Reply to a client's request, sent as JSON in the message data. The side panel reads these
    /// fields.
    /// </summary>
    public class RequestResponseMessage
    {
        public string GalaxyId { get; set; }
        public string Command { get; set; }
        public string MessageText { get; set; }
        public RequestResponseMessageType MessageType { get; set; }
    }
}
