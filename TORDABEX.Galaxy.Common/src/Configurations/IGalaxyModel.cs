/*
 * Describes a model by its code and text, and lists its groups, zones and outputs as strings.
 */
using System.Collections.Generic;

namespace TORDABEX.Galaxy.Common.Configurations
{
    public interface IGalaxyModel
    {
        GalaxyModelCodes ModelCode { get; }
        string Description { get; }

        List<string> GetGroups();
        List<string> GetZones();
        List<string> GetOutputs();
    }
}
