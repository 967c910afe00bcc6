/*
 * Collection of galaxymodel elements keyed by model code. While the config loads, the
 * configuration system calls CreateNewElement for each galaxymodel child and GetElementKey to
 * index it. The indexer then looks entries up by that same key.
 */
using System.Configuration;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.Builders
{
    class GalaxyModelsElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Pass a GalaxyModelCodes value, since that is what GetElementKey stores. A key that is
        /// not present gives null.
        /// </summary>
        public IGalaxyModel this[object key]
        {
            get
            {
                return this.BaseGet(key) as IGalaxyModel;
            }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means the children are plain galaxymodel elements, with no
                // add/remove/clear tags.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return "galaxymodel";
            }
        }

        /// <summary>
        /// The match is ordinal and case-sensitive, so "GalaxyModel" is not treated as an element.
        /// </summary>
        protected override bool IsElementName(string elementName)
        {
            bool isElement = false;

            if (!string.IsNullOrEmpty(elementName))
                isElement = elementName.Equals("galaxymodel");

            return isElement;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new GalaxyModel_ConfigurationFile();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The cast holds because CreateNewElement only ever creates
            // GalaxyModel_ConfigurationFile.
            return ((GalaxyModel_ConfigurationFile)element).ModelCode;
        }
    }
}
