/*
 * Panel arm state; Unknown is 0, so it is the default value.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum GalaxyStatus
    {
        Unknown = 0,
        Enable = 1, //Set
        Disable = 2  //Unset
    }
}
