/*
 * Maps a config section holding a galaxymodels collection of galaxymodel elements onto
 * IGalaxyModel objects. GalaxyModelConfigurations exposes the collection.
 * GalaxyModelsElementCollection creates a GalaxyModelElement for each galaxymodel entry and keys
 * it by model code. Each element reads its attributes and splits the groups, zones and outputs
 * attributes on semicolons into id lists. Configured models therefore list their ids explicitly,
 * whereas the built-in models generate them from counts.
 */
using TORDABEX.Galaxy.Common.Properties;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace TORDABEX.Galaxy.Common.Configurations
{
    internal class GalaxyModelConfigurations : ConfigurationSection
    {
        [ConfigurationProperty("galaxymodels")]
        public GalaxyModelsElementCollection Models => this["galaxymodels"] as GalaxyModelsElementCollection;
    }

    internal class GalaxyModelsElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// BasicMap lets entries appear as plain galaxymodel elements with no add/remove/clear
        /// tags; ElementName supplies that tag name.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType => ConfigurationElementCollectionType.BasicMap;

        protected override string ElementName => "galaxymodel";

        /// <summary>
        /// Looks an entry up by the key that GetElementKey returns, the model code, and yields null
        /// when no entry matches.
        /// </summary>
        public IGalaxyModel this[object key] => BaseGet(key) as IGalaxyModel;

        /// <summary>
        /// Only the exact, case-sensitive name galaxymodel counts as an entry; null and empty names
        /// are rejected.
        /// </summary>
        protected override bool IsElementName(string elementName)
        {
            bool isElement = false;

            if (!string.IsNullOrEmpty(elementName))
            {
                isElement = elementName.Equals("galaxymodel");
            }

            return isElement;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new GalaxyModelElement();
        }

        /// <summary>
        /// Keys the collection by model code, the same key the indexer looks up.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((GalaxyModelElement)element).ModelCode;
        }
    }

    public class GalaxyModelElement : ConfigurationElement, IGalaxyModel
    {       
        /// <summary>
        /// The configuration system converts the attribute text into the enum. IsRequired makes the
        /// section fail to load when the attribute is missing.
        /// </summary>
        [ConfigurationProperty("modelcode", IsRequired = true, IsKey = true)]
        public GalaxyModelCodes ModelCode
        {
            get
            {
                return (GalaxyModelCodes)this["modelcode"];
            }
            set
            {
                this["modelcode"] = value;
            }
        }

        [ConfigurationProperty("description", IsRequired = true, IsKey = true)]
        public string Description
        {
            get
            {
                return (string)this["description"];
            }
            set
            {
                this["description"] = value;
            }
        }

        #region

        /// <summary>
        /// Groups, Zones and Outputs hold semicolon-separated id lists, e.g. "A1;A2;B1", which
        /// Parse turns into lists.
        /// </summary>
        [ConfigurationProperty("groups", IsRequired = true, IsKey = true)]
        public string Groups
        {
            get
            {
                return (string)this["groups"];
            }
            set
            {
                this["groups"] = value;
            }
        }

        [ConfigurationProperty("zones", IsRequired = true, IsKey = true)]
        public string Zones
        {
            get
            {
                return (string)this["zones"];
            }
            set
            {
                this["zones"] = value;
            }
        }

        [ConfigurationProperty("outputs", IsRequired = true, IsKey = true)]
        public string Outputs
        {
            get
            {
                return (string)this["outputs"];
            }
            set
            {
                this["outputs"] = value;
            }
        }

        #endregion

        public List<string> GetGroups()
        {
            return Parse(Groups);
        }

        public List<string> GetOutputs()
        {
            return Parse(Outputs);
        }

        public List<string> GetZones()
        {
            return Parse(Zones);
        }

        /// <summary>
        /// Splits on ';' and drops empty pieces, so "A1;;A2;" gives A1 and A2, and null or empty
        /// text gives an empty list. Pieces are not trimmed, so spaces around ids are kept.
        /// </summary>
        private List<string> Parse(string items)
        {
            if (string.IsNullOrEmpty(items))
            {
                return new List<string>();
            }

            return items.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
