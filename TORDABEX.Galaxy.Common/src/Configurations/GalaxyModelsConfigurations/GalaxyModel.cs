/*
 * Supplies the list of known panel models, cached in a static field after the first load, plus a
 * fixed-value IGalaxyModel for models built in code. GetModels tries the executable's config file
 * first through ConfigurationFileBuilder. If that gives null or an empty list, it falls back to
 * StaticBuilder. Both GetModel overloads filter that same cached list. Instances keep the counts
 * passed to the constructor, while their id lists stay null until the internal setters are called.
 */
using System.Collections.Generic;
using System.Linq;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations
{
    public class GalaxyModel : IGalaxyModel
    {
        /// <summary>
        /// The lock makes concurrent first callers wait, so only one of them loads and fills the
        /// cache.
        /// </summary>
        private static readonly object locker = new object();

        private List<string> groups = null;
        private List<string> zones = null;
        private List<string> outputs = null;

        public static IGalaxyModel GetModel(string code)
        {
            // Compares against the enum name, for example "GD096". SingleOrDefault gives null when
            // nothing matches and throws if two entries share a code.
            return GetModels()
                .Where(g => g.ModelCode.ToString() == code)
                .SingleOrDefault();
        }

        public static IGalaxyModel GetModel(GalaxyModelCodes code)
        {
            return GetModels()
                .Where(g => g.ModelCode == code)
                .SingleOrDefault();
        }


        /// <summary>
        /// Shared by every caller and never reloaded once it is set, so a changed config file is
        /// not seen while the process runs.
        /// </summary>
        private static IList<IGalaxyModel> models;

        public static IList<IGalaxyModel> GetModels()
        {
            lock (locker)
            {
                if (models != null)
                    return models;

                models = ConfigurationFileBuilder.GetModels();
                if (models != null && models.Count > 0)
                {
                    Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Admin, "Galaxys configuration readed from FILE");

                    return models;
                }

                // Whatever StaticBuilder returns is cached as it is; only a null cache makes a
                // later call load again.
                models = StaticBuilder.GetModels();
                Logger.LogInfo(LoggerDefinitions.LogSources.MilestonePlugin_Admin, "Galaxys configuration readed from STATIC CODE");

                return models;
            }
        }

        public int GroupsCount { get; private set; }
        public int ZonesCount { get; private set; }
        public int OutputsCount { get; private set; }
        public GalaxyModelCodes ModelCode { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// The counts are taken as given and are not checked against the lists passed to the
        /// setters later.
        /// </summary>
        public GalaxyModel(GalaxyModelCodes modelcode, string description, int groups, int zones, int outputs)
        {
            ModelCode = modelcode;
            Description = description;
            GroupsCount = groups;
            ZonesCount = zones;
            OutputsCount = outputs;
        }

        internal void SetGroups(List<string> groups)
        {
            this.groups = groups;
        }

        internal void SetZones(List<string> zones)
        {
            this.zones = zones;
        }
        internal void SetOutputs(List<string> outputs)
        {
            this.outputs = outputs;
        }

        /// <summary>
        /// Returns null unless SetGroups was called, and otherwise returns the stored list itself;
        /// GetZones and GetOutputs behave the same way.
        /// </summary>
        public List<string> GetGroups()
        {
            return groups;
        }
        public List<string> GetZones()
        {
            return zones;
        }
        public List<string> GetOutputs()
        {
            return outputs;
        }
    }
}
