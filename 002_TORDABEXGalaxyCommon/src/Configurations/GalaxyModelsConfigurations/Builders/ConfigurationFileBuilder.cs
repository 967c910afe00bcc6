using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{
    /// <summary>
    /// Reads model definitions from the executable's own configuration file.
    /// </summary>
    class ConfigurationFileBuilder
    {
        internal static IList<IGalaxyModel> GetModels()
        {
            // The configuration is opened by this assembly's location, so it comes from the host
            // executable's config file and not from a library config.
            var myConfig = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            GalaxyModelConfigurations _section = myConfig.GetSection("GalaxyModelConfigurations") as GalaxyModelConfigurations;

            if (_section != null)
            {
                return _section.Models.OfType<IGalaxyModel>().ToList();
            }
            // A null result makes GalaxyModel.GetModels fall back to the built-in definitions.
            return null;
        }
    }
}
