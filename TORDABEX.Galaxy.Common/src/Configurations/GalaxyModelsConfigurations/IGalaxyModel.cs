/*
 * Common view of a panel model. Config-file models derive their counts from their id lists, while
 * GalaxyModel stores counts and lists separately.
 */
using System.Collections.Generic;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations
{
    public interface IGalaxyModel
    {
        int GroupsCount { get; }
        int ZonesCount { get; }
        int OutputsCount { get; }
        GalaxyModelCodes ModelCode { get; }

        string Description { get; }
        List<string> GetGroups();
        List<string> GetZones();
        List<string> GetOutputs();
    }
}
