using System.Windows.Controls;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// View item shown in the Smart Client: the name of the panel chosen in its properties.
    /// </summary>
    public class GalaxyMonitorViewItemWpfUserControl : ViewItemWpfUserControl
    {
        private readonly GalaxyMonitorViewItemManager _viewItemManager;
        private readonly TextBlock _panelName = new TextBlock();

        public GalaxyMonitorViewItemWpfUserControl(GalaxyMonitorViewItemManager viewItemManager)
        {
            _viewItemManager = viewItemManager;
            Content = _panelName;
        }

        public override void Init()
        {
            _panelName.Text = _viewItemManager.SelectedPanelName;
        }
    }
}
