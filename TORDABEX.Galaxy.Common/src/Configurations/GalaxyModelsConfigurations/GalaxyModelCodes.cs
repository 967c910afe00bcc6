/*
 * Supported panel model codes; config modelcode attributes and GetModel(string) match them by
 * name.
 */
namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations
{
    public enum GalaxyModelCodes
    {
        GD048 = 0,
        GD096,
        GD264,
        GD520,
        FX020,
        FX050,
        FX100,
        Generic,
    }
}
