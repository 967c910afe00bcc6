using System;
using System.Windows;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Defines View Item plugin for use in Smart Client view.
    /// </summary>
    public class GalaxyMonitorViewItemPlugin : ViewItemPlugin
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public GalaxyMonitorViewItemPlugin()
        { }

        /// <summary>
        /// Method called as part of loading the plugin - before use of plugin is started
        /// </summary>
        public override void Init()
        { }

        /// <summary>
        /// Method called as part of unloading plugin - after use of plugin has ended
        /// </summary>
        public override void Close()
        { }

        #region Properties for overall plugin

        /// <summary>
        /// Id of this plugin
        /// </summary>
        public override Guid Id
        {
            // This Guid identifies the plugin, so it must stay unchanged for saved views that
            // contain this item to keep resolving to it.
            get { return GalaxyMonitorDefinition.GalaxyMonitorViewItemPlugin; }
        }

        /// <summary>
        /// Icon used for this plugin
        /// </summary>
        public override System.Drawing.Image Icon
        {
            get { return GalaxyMonitorDefinition.TreeNodeImage; }
        }

        /// <summary>
        /// Name of this plugin
        /// </summary>
        public override string Name
        {
            // Shown to operators as the view item's name when they build views.
            get { return "GalaxyMonitor"; }
        }

        #endregion

        #region Methods for instances of the plugin

        /// <summary>
        /// Generate a new instance of a view item for use internally in the plugin
        /// </summary>
        /// <returns>This class implements ViewItemManager and is returned as reference for use elsewhere in plugin framework</returns>
        public override ViewItemManager GenerateViewItemManager()
        {
            // A new manager is created for each view item instance, so selection state is kept per
            // view item rather than shared across the plugin.
            return new GalaxyMonitorViewItemManager();
        }

        #endregion
    }
}
