/*
 * Places a "GalaxyMonitor" toolbar entry on view items through the Smart Client toolbar plugin
 * framework. The plugin's Init sets where the entry may appear, and
 * GenerateViewItemToolbarPluginInstance creates a separate instance, whose Init stores the view
 * item and window it receives and sets its title and tooltip. Activate and Close do nothing in
 * either class.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    class GalaxyMonitorViewItemToolbarPluginInstance : ViewItemToolbarPluginInstance
    {
        Item _viewItemInstance;
        Item _window;
        public override void Init(Item viewItemInstance, Item window)
        {
            _viewItemInstance = viewItemInstance;
            _window = window;
            Title = "GalaxyMonitor";
            Tooltip = "GalaxyMonitor tooltip";
        }

        public override void Activate()
        {
        }

        public override void Close()
        {
        }
    }

    class GalaxyMonitorViewItemToolbarPlugin : ViewItemToolbarPlugin
    {
        public override Guid Id
        {
            get { return GalaxyMonitorDefinition.GalaxyMonitorViewItemToolbarPluginId; }
        }

        public override string Name
        {
            get { return "GalaxyMonitor"; }
        }

        public override ToolbarPluginOverflowMode ToolbarPluginOverflowMode
        {
            get { return ToolbarPluginOverflowMode.AsNeeded; }
        }

        public override void Init()
        {
                // When the Id still equals this fixed GUID, a warning box is shown, but Init goes
                // on to set the placement anyway.
                if (this.Id == new Guid("33333333-3333-3333-3333-333333333333"))
                {
                    MessageBox.Show("Default GUID has not been replaced for GalaxyMonitorViewItemToolbarPluginId!");
                }
                    // The entry appears only on built-in camera view items, in the live, playback
                    // and GalaxyMonitor workspaces, and only in the normal workspace state.
                    this.ViewItemToolbarPlaceDefinition.ViewItemIds = new List<Guid> { ViewAndLayoutItem.CameraBuiltinId };
                    this.ViewItemToolbarPlaceDefinition.WorkSpaceIds = new List<Guid> { ClientControl.LiveBuildInWorkSpaceId, ClientControl.PlaybackBuildInWorkSpaceId, GalaxyMonitorDefinition.GalaxyMonitorWorkSpacePluginId };
                    this.ViewItemToolbarPlaceDefinition.WorkSpaceStates = new List<WorkSpaceState> { WorkSpaceState.Normal };
        }

        public override void Close()
        {
        }

        public override ViewItemToolbarPluginInstance GenerateViewItemToolbarPluginInstance()
        {
            return new GalaxyMonitorViewItemToolbarPluginInstance();
        }
    }
}
