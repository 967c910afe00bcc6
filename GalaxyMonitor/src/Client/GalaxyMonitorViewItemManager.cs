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
        private Guid _selectedPanelId;
        private string _selectedPanelName;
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
            string storedId = GetProperty("SelectedGUID");

            // The list is loaded before the selection is restored, because the SelectedPanelId setter looks
            // up the item name in it.
            _configItems = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, null, GalaxyMonitorDefinition.GalaxyMonitorKind);

            // A malformed stored string makes the Guid constructor throw a FormatException here.
            if (storedId != null && _configItems != null)
                SelectedPanelId = new Guid(storedId);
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
        /// The configured panels that the selection is made from.
        /// </summary>
        public List<Item> ConfigItems
        {
            get { return _configItems; }
        }
        
        public Guid SelectedPanelId
        {
            get { return _selectedPanelId; }
            set
            {
                // Storing the Guid as a string keeps the choice saved with the view.
                // SaveProperties then persists it on every assignment, including the one made
                // while properties are loading.
                _selectedPanelId = value;
                SetProperty("SelectedGUID", _selectedPanelId.ToString());
                if (_configItems != null)
                {
                    // When no configuration item matches, SelectedPanelName keeps its previous value, so it
                    // can show a stale name. If two items share the ObjectId, the last match wins.
                    foreach (Item i in _configItems)
                    {
                        if (i.FQID.ObjectId == _selectedPanelId)
                        {
                            SelectedPanelName = i.Name;
                        }
                    }
                }
                SaveProperties();
            }
        }

        public string SelectedPanelName
        {
            get { return _selectedPanelName; }
            set { _selectedPanelName = value; }
        }
    }
}
