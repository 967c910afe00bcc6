using System;
using System.Windows.Controls;

using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Settings page holding one value that is saved through the plugin property store.
    /// </summary>
    public class GalaxyMonitorSettingsPanelPlugin : SettingsPanelPlugin
    {
        private UserControl _userControl;

        /// <summary>
        /// Gets the value set in design time
        /// </summary>
        public override Guid Id => GalaxyMonitorDefinition.GalaxyMonitorSettingsPanel;

        public override string Title => "GalaxyMonitor";

        public override void Close()
        {
        }

        public override void CloseUserControl()
        {
            _userControl = null;
        }

        /// <summary>
        /// Override this method to create a User Control
        /// The system will call this method everytime
        /// </summary>
        /// <returns>Created user control</returns>
        public override UserControl GenerateUserControl()
        {
            // A new control is built on every call; the previous one is only released by
            // CloseUserControl.
            _userControl = new GalaxyMonitorSettingsPanelControl(this);
            return _userControl;
        }

        public override void Init()
        {
            // Loads the stored properties once when the plugin starts, before any control reads
            // them.
            LoadProperties(false);
        }
        /// <summary>
        /// Implement this method to save your data when the administrator click 'OK' or 'Apply'
        /// </summary>
        /// <param name="errorMessage">The error description</param>
        /// <returns>
        /// <c>true</c> if settings were successfully saved; otherwise <c>false</c>.
        /// </returns>
        public override bool TrySaveChanges(out string errorMessage)
        {
            // Saving never fails here, so callers always get true and an empty error message.
            SaveProperties(false);
            errorMessage = string.Empty;
            return true;
        }
    }
}
