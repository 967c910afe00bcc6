using System.Collections.Generic;
using System.Linq;
using TORDABEX.Galaxy.Common.Definitions;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{
    /// <summary>
    /// Built-in panel models, used when the configuration file has none. Dimension lists follow
    /// the numbering of Configurations.GalaxyModel; Flex ids are 0 BB Z, with 8 zones or 4
    /// outputs per bus address, as GalaxyModelExtensions reads them.
    /// </summary>
    class StaticBuilder
    {
        internal static IList<IGalaxyModel> GetModels()
        {
            return new List<IGalaxyModel>
            {
                Dimension(GalaxyModelCodes.Generic, "Galaxy Generic", Configurations.GalaxyModelCodes.GD520, 32, 520, 260),
                Dimension(GalaxyModelCodes.GD048, "Galaxy Dimension GD-48", Configurations.GalaxyModelCodes.GD048, 8, 48, 24),
                Dimension(GalaxyModelCodes.GD096, "Galaxy Dimension GD-96", Configurations.GalaxyModelCodes.GD096, 16, 96, 48),
                Dimension(GalaxyModelCodes.GD264, "Galaxy Dimension GD-264", Configurations.GalaxyModelCodes.GD264, 32, 264, 132),
                Dimension(GalaxyModelCodes.GD520, "Galaxy Dimension GD-520", Configurations.GalaxyModelCodes.GD520, 32, 520, 260),
                Flex(GalaxyModelCodes.FX020, "Galaxy Flex FX020", 4, 20, 8),
                Flex(GalaxyModelCodes.FX050, "Galaxy Flex FX050", 8, 50, 16),
                Flex(GalaxyModelCodes.FX100, "Galaxy Flex FX100", 16, 100, 32),
            };
        }

        private static GalaxyModel Dimension(GalaxyModelCodes code, string description, Configurations.GalaxyModelCodes numbering, int groups, int zones, int outputs)
        {
            var lists = new Configurations.GalaxyModel(numbering, description, groups, zones, outputs);
            return Create(code, description, lists.GetGroups(), lists.GetZones(), lists.GetOutputs());
        }

        private static GalaxyModel Flex(GalaxyModelCodes code, string description, int groups, int zones, int outputs)
        {
            // Flex takes its group numbering from GD048. Its zones and outputs are not taken from
            // this list (both are 0) but built by FlexIds.
            var lists = new Configurations.GalaxyModel(Configurations.GalaxyModelCodes.GD048, description, groups, 0, 0);
            return Create(code, description, lists.GetGroups(), FlexIds(zones, GalaxyConstants.ZONES_PER_EXPANDER), FlexIds(outputs, GalaxyConstants.OUTPUTS_PER_EXPANDER));
        }

        /// <summary>For example 10 zones give 0001..0008, 0011, 0012.</summary>
        private static List<string> FlexIds(int count, int perBusAddress)
        {
            // The index within a bus address is a single digit, so perBusAddress must be 9 or less
            // to keep ids 4 characters long. For example, 8 outputs at 4 per address give
            // 0001..0004 and 0011..0014.
            return Enumerable.Range(0, count).Select(i => "0" + (i / perBusAddress).ToString("00") + (i % perBusAddress + 1)).ToList();
        }

        private static GalaxyModel Create(GalaxyModelCodes code, string description, List<string> groups, List<string> zones, List<string> outputs)
        {
            // The counts are taken from the lists, so the declared sizes always match the ids that
            // are set.
            var model = new GalaxyModel(code, description, groups.Count, zones.Count, outputs.Count);
            model.SetGroups(groups);
            model.SetZones(zones);
            model.SetOutputs(outputs);
            return model;
        }
    }
}
