namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum ZoneAlarmStatus
    {
        /// <summary>
        /// Values start at 1. There is no zero member, so a default value matches no name.
        /// </summary>
        Alarm = 1,//All expanders
        Closed_Ok = 2, //All expanders
        Omit = 3, //FLEX only
        Unknown = 4 //FLEX only
    }
}
