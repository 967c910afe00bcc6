/*
 * Wraps a zone configuration entry as a tree node under a panel item, built either from an
 * existing item or from an FQID and name, and ends the branch there.
 */
using GalaxyMonitor.Properties;
using Newtonsoft.Json;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using static TORDABEX.SIA.SIACommands;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;

namespace GalaxyMonitor.Admin.ItemsManagement
{
    /// <summary>
    /// Zone item that keeps its parent panel. A parent that is not a GalaxyMonitorItem makes the
    /// cast throw. Zones never report children.
    /// </summary>
    public class GalaxyMonitorZoneItem : VideoOS.Platform.Item
    {
        private GalaxyMonitorItem _parentItem;
        /// <summary>
        /// Only the FQID and name are taken from the given item; unlike GalaxyMonitorItem, its
        /// Properties and Enabled flag are not copied.
        /// </summary>
        public GalaxyMonitorZoneItem(VideoOS.Platform.Item item, Item parentItem)
      : base(item.FQID, item.Name)
        {
            // A null parent is accepted, and GetParent then returns null.
            _parentItem = (GalaxyMonitorItem)parentItem;
        }

        public GalaxyMonitorZoneItem(FQID fqid, string name, Item parentItem)
      : base(fqid, name)
        {
            _parentItem = (GalaxyMonitorItem)parentItem;
        }

        public override Item GetParent()
        {
            return _parentItem;
        }

        public override HasChildren HasChildren
        {
            get
            {
                // Fixed at No, so the tree shows zones as leaves.
                return HasChildren.No;
            }
            set
            {
                base.HasChildren = value;
            }
        }
    }
}
