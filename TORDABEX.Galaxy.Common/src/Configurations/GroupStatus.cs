/*
 * Group arm state; Unknown is 0, so it is the default value.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum GroupStatus
    {
        Unknown = 0,
        Set = 1,
        Unset = 2,
        Partialset = 3
    }
}
