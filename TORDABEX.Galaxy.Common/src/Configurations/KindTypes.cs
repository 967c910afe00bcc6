/*
 * GalaxyKind and PanelKind share the value 1, so they compare equal.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum KindTypes
    {
        PluginId = 0,
        GalaxyKind = 1,
        PanelKind = 1,
        GroupKind = 2,
        ZoneKind = 3,
        OutputKind = 4
    }
}
