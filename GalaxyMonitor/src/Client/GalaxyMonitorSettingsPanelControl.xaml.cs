/*
 * Edits one plugin property under the fixed key "aSettingId" through a text box. The constructor
 * loads the stored value. Every text change stores the new text and saves at once, showing any
 * error message returned.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Interaction logic for GalaxyMonitorSettingsPanelControl.xaml
    /// </summary>
    public partial class GalaxyMonitorSettingsPanelControl : UserControl
    {
        private readonly GalaxyMonitorSettingsPanelPlugin _plugin;
        private const string _propertyId = "aSettingId";

        public GalaxyMonitorSettingsPanelControl(GalaxyMonitorSettingsPanelPlugin plugin)
        {
            _plugin = plugin;
            InitializeComponent();
            _aSettingTextBox.Text = _plugin.GetProperty(_propertyId);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            _plugin.SetProperty(_propertyId, _aSettingTextBox.Text);
            // Saving happens on each text change, not only when the administrator clicks OK or
            // Apply.
            if (!_plugin.TrySaveChanges(out var errorMessage)) MessageBox.Show(errorMessage);
        }
    }
}
