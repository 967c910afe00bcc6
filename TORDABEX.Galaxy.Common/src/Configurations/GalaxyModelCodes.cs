/*
 * Four model codes, valued 0 to 3 in declaration order.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum GalaxyModelCodes
    {
        GD048 ,
        GD096 ,
        GD264 ,
        GD520 
    }
}
