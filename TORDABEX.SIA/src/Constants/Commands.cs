/*
 * Ten two-character command codes held as string constants; each can be passed as the data string
 * to SIAMessageBuilder.CreateMessage, which writes one byte per character.
 */
namespace TORDABEX.SIA.Constants
{
    /// <summary>
    /// Two-letter command strings carried as message data.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Built as frame data, "VN" gives a 5-byte frame whose header is 2, or 66 when an ack is
        /// requested.
        /// </summary>
        public const string GetPanelVersion = "VN";
        public const string GetGroupsReadyToSet = "RM";
        public const string ZoneState = "ZS";
        public const string EventUpdate = "EV";
        public const string TimeAndDate = "TD";
        public const string SetUnsetReset = "SA";
        public const string OmitZones = "SB";
        public const string SetOutput = "SO";
        public const string OutputState = "OS";
        public const string GroupState = "GS";
    }
}
