/*
 * Reads the model list from the GalaxyModelConfigurations section of the running executable's
 * config file. It returns the entries as IGalaxyModel, or null when that section is missing or of
 * another type.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{
    class ConfigurationFileBuilder
    {
        internal static IList<IGalaxyModel> GetModels()
        {
            // The configuration is the host executable's config file, not this library's own.
            var myConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            GalaxyModelConfigurations section = myConfig.GetSection("GalaxyModelConfigurations") as GalaxyModelConfigurations;

            if (section != null)
            {
                return section.Models.OfType<IGalaxyModel>().ToList();
            }
            // GalaxyModel.GetModels treats this null, like an empty list, as a cue to fall back to
            // StaticBuilder.
            return null;
        }
    }
}
