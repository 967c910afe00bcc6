using GalaxyMonitor.Properties;

namespace GalaxyMonitor.Admin.ItemsUserControls
{
    /// <summary>
    /// Editor for one output item: the group editor with the output caption.
    /// </summary>
    public class GalaxyMonitorOutputUserControl : GalaxyMonitorGroupUserControl
    {
        public GalaxyMonitorOutputUserControl()
            : base(UIMessagesAndLabels.DIC_OUTPUT + ":")
        {
        }
    }
}
