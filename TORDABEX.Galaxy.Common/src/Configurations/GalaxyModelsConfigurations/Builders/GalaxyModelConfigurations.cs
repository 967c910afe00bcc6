/*
 * Maps the GalaxyModelConfigurations config section and exposes its galaxymodels child as the
 * collection that ConfigurationFileBuilder reads models from.
 */
using System.Configuration;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{

    class GalaxyModelConfigurations : ConfigurationSection
    {
        [ConfigurationProperty("galaxymodels")]
        public GalaxyModelsElementCollection Models
        {
            get
            {
                return this["galaxymodels"] as GalaxyModelsElementCollection;
            }
        }
    }
}
