using System;
using System.Drawing;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Smart Client view layout with one view item filling the view (layout units are 1/1000).
    /// </summary>
    public class GalaxyMonitorViewLayout : ViewLayout
    {
        public override Guid Id => GalaxyMonitorDefinition.GalaxyMonitorViewLayoutId;

        public override string DisplayName => "GalaxyMonitor";

        public override Image Icon => GalaxyMonitorDefinition.TreeNodeImage;

        public override Rectangle[] Rectangles => new[] { new Rectangle(0, 0, 999, 999) };
    }
}
