/*
 * Output state; Unknown is 0, so it is the default value.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum OutputStatus
    {
        Unknown = 0,
        On = 1,
        Off = 2,
    }
}
