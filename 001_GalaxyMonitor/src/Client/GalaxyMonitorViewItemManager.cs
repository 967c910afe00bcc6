using System;
using System.Collections.Generic;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Class contains methods that the environment will call at various times.
    /// </summary>
    public class GalaxyMonitorViewItemManager : ViewItemManager
    {
        private Guid _someid;
        private string _someName;
        private List<Item> _configItems;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GalaxyMonitorViewItemManager()
            : base("GalaxyMonitorViewItemManager")
        { }

        /// <summary>
        /// Method called by framework to notify properties of ViewItem / ViewItemManager have been loaded.
        /// </summary>
        public override void PropertiesLoaded()
        {
            // Returns null when the view item has never been configured, and in that case no
            // selection is restored.
            string svalue = GetProperty("SelectedGUID");

            // The list is loaded before the selection is restored, because the SomeId setter looks
            // up the item name in it.
            _configItems = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, GalaxyMonitorDefinition.GalaxyMonitorKind);

            // A malformed stored string makes the Guid constructor throw a FormatException here.
            if (svalue != null && _configItems != null)
                SomeId = new Guid(svalue);
        }

        /// <summary>
        /// Generate the WPF control that will represent this ViewItem at display time - implement to return instance of your UserControl
        /// </summary>
        /// <returns>This dummy implementation returns a reference to the dummy user control included in this sample.</returns>
        public override ViewItemWpfUserControl GenerateViewItemWpfUserControl()
        {
            return new GalaxyMonitorViewItemWpfUserControl(this);
        }

         /// <summary>
        /// Generate the WPF control that will be shown for setup / configuration time - implement to return instance of your UserControl
        /// </summary>
        /// <returns>This dummy implementation returns a reference to the dummy user control included in this sample.</returns>
        public override PropertiesWpfUserControl GeneratePropertiesWpfUserControl()
        {
           return new GalaxyMonitorPropertiesWpfUserControl(this);
        }

        

        /// <summary>
        /// Some demo configuration property.
        /// </summary>
        public List<Item> ConfigItems
        {
            get { return _configItems; }
        }
        
        public Guid SomeId
        {
            get { return _someid; }
            set
            {
                // Storing the Guid as a string keeps the choice saved with the view.
                // SaveProperties then persists it on every assignment, including the one made
                // while properties are loading.
                _someid = value;
                SetProperty("SelectedGUID", _someid.ToString());
                if (_configItems != null)
                {
                    // When no configuration item matches, SomeName keeps its previous value, so it
                    // can show a stale name. If two items share the ObjectId, the last match wins.
                    foreach (Item i in _configItems)
                    {
                        if (i.FQID.ObjectId == _someid)
                        {
                            SomeName = i.Name;
                        }
                    }
                }
                SaveProperties();
            }
        }

        public string SomeName
        {
            get { return _someName; }
            set { _someName = value; }
        }
    }
}
