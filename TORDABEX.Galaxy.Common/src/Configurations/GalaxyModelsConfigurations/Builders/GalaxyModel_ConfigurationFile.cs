/*
 * Holds one galaxymodel config element: a model code, a description, and semicolon-separated lists
 * of group, zone and output ids. The counts are not stored; each one is derived by splitting its
 * list every time it is read. Every getter parses the raw attribute string again, so the lists and
 * counts always match the loaded attributes.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{
    class GalaxyModel_ConfigurationFile : ConfigurationElement, IGalaxyModel
    {
        /// <summary>
        /// The model code is also the key under which GalaxyModelsElementCollection indexes this
        /// element.
        /// </summary>
        [ConfigurationProperty("modelcode", IsRequired = true, IsKey = true)]
        public GalaxyModelCodes ModelCode
        {
            get { return (GalaxyModelCodes)this["modelcode"]; }
            set { this["modelcode"] = value; }
        }

        /// <summary>
        /// All five attributes are marked IsRequired, so loading the config fails when a
        /// galaxymodel element omits any one of them.
        /// </summary>
        [ConfigurationProperty("description", IsRequired = true, IsKey = true)]
        public string Description
        {
            get { return (string)this["description"]; }
            set { this["description"] = value; }
        }

        [ConfigurationProperty("groups", IsRequired = true, IsKey = true)]
        public string Groups
        {
            get { return (string)this["groups"]; }
            set { this["groups"] = value; }
        }

        [ConfigurationProperty("zones", IsRequired = true, IsKey = true)]
        public string Zones
        {
            get { return (string)this["zones"]; }
            set { this["zones"] = value; }
        }

        [ConfigurationProperty("outputs", IsRequired = true, IsKey = true)]
        public string Outputs
        {
            get { return (string)this["outputs"]; }
            set { this["outputs"] = value; }
        }

        /// <summary>
        /// Each count splits its list again, so a zones value of "Z1;Z2;;Z3" gives ZonesCount 3.
        /// </summary>
        public int GroupsCount { get { return GetGroups().Count; } }

        public int ZonesCount { get { return GetZones().Count; } }

        public int OutputsCount { get { return GetOutputs().Count; } }

        /// <summary>
        /// Each call builds a new list, so a caller that changes the result does not change the
        /// element.
        /// </summary>
        public List<string> GetGroups()
        {
            return Parse(Groups);
        }
        public List<string> GetZones()
        {
            return Parse(Zones);
        }
        public List<string> GetOutputs()
        {
            return Parse(Outputs);
        }

        /// <summary>
        /// Splits on ';' and drops empty entries, so "A1;;B2;" gives [A1, B2]. Null or empty input
        /// gives an empty list, never null. Entries are not trimmed, so " B2" keeps its leading
        /// space.
        /// </summary>
        private List<string> Parse(string items)
        {
            if (string.IsNullOrEmpty(items))
                return new List<string>();

            return items.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
