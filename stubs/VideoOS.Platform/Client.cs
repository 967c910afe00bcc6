// Stand-in for the video platform's SDK (VideoOS.Platform.Client): the Smart Client's plug-in
// bases. The WPF controls derive from WPF's UserControl; they compile here but run only on a host
// that has WPF.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VideoOS.Platform.Client
{
    public enum WorkSpaceState { Normal, Maximized }
    public enum ToolbarPluginOverflowMode { AsNeeded, NeverInOverflow, AlwaysInOverflow }
    public enum SmartClientMessageDataType { Info, Warning, Error }
    public enum SmartClientMessageDataPriority { Low, Medium, High }

    public static class ClientControl
    {
        public static readonly Guid LiveBuildInWorkSpaceId = new Guid("5a1e6c3d-0000-0000-0000-000000000003");
        public static readonly Guid PlaybackBuildInWorkSpaceId = new Guid("5a1e6c3d-0000-0000-0000-000000000004");
    }

    public class SmartClientMessageData
    {
        public object MessageId { get; set; }
        public string Message { get; set; }
        public SmartClientMessageDataType MessageType { get; set; }
        public SmartClientMessageDataPriority Priority { get; set; }
        public bool IsClosable { get; set; }
    }

    /// <summary>Keeps named string properties, as the host keeps them for a view item or settings panel.</summary>
    public abstract class PropertyOwner
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        public string GetProperty(string key) => _properties.TryGetValue(key, out var v) ? v : null;
        public void SetProperty(string key, string value) { _properties[key] = value; }
    }

    public abstract class ViewItemManager : PropertyOwner
    {
        protected ViewItemManager(string type) { Type = type; }
        public string Type { get; }
        public virtual void PropertiesLoaded() { }
        /// <summary>
        /// Empty in this stub, so values set with SetProperty stay in memory only. The SDK's
        /// SaveProperties stores the view item's properties in its configuration.
        /// </summary>
        public void SaveProperties() { }
        public virtual ViewItemWpfUserControl GenerateViewItemWpfUserControl() => null;
        public virtual PropertiesWpfUserControl GeneratePropertiesWpfUserControl() => null;
    }

    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract Image Icon { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemManager GenerateViewItemManager();
    }

    public abstract class WorkSpacePlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
    }

    public abstract class ViewLayout
    {
        public abstract Guid Id { get; }
        public abstract string DisplayName { get; }
        public abstract Image Icon { get; }
        public abstract Rectangle[] Rectangles { get; }
    }

    public class SidePanelPlaceDefinition
    {
        public Guid WorkSpaceId { get; set; }
        public List<WorkSpaceState> WorkSpaceStates { get; set; }
    }

    public abstract class SidePanelPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract SidePanelWpfUserControl GenerateWpfUserControl();
        public abstract List<SidePanelPlaceDefinition> SidePanelPlaceDefinitions { get; }
    }

    public abstract class SettingsPanelPlugin : PropertyOwner
    {
        public abstract Guid Id { get; }
        public abstract string Title { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract System.Windows.Controls.UserControl GenerateUserControl();
        public abstract void CloseUserControl();
        public abstract bool TrySaveChanges(out string errorMessage);
        /// <summary>
        /// Both methods are empty in this stub, so nothing is read or stored. The SDK loads and
        /// saves the panel's properties here, either for the current user or shared, as userPrivate
        /// chooses.
        /// </summary>
        protected void LoadProperties(bool userPrivate) { }
        protected void SaveProperties(bool userPrivate) { }
    }

    public class ViewItemToolbarPlaceDefinition
    {
        public List<Guid> ViewItemIds { get; set; } = new List<Guid>();
        public List<Guid> WorkSpaceIds { get; set; } = new List<Guid>();
        public List<WorkSpaceState> WorkSpaceStates { get; set; } = new List<WorkSpaceState>();
    }

    public abstract class ViewItemToolbarPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual ToolbarPluginOverflowMode ToolbarPluginOverflowMode => ToolbarPluginOverflowMode.AsNeeded;
        public ViewItemToolbarPlaceDefinition ViewItemToolbarPlaceDefinition { get; } = new ViewItemToolbarPlaceDefinition();
        public abstract void Init();
        public abstract void Close();
        public abstract ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance();
    }

    public abstract class ViewItemToolbarPluginInstance
    {
        public string Title { get; set; }
        public string Tooltip { get; set; }
        public abstract void Init(Item viewItemInstance, Item window);
        public abstract void Activate();
        public abstract void Close();
    }

    public class ViewItemWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }

    public class PropertiesWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }

    public class SidePanelWpfUserControl : System.Windows.Controls.UserControl
    {
        public virtual void Init() { }
        public virtual void Close() { }
    }
}
