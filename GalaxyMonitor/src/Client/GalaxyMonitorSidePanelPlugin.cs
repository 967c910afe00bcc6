/*
 * Registers a side panel for the client's built-in Live and Playback workspaces, in their Normal
 * state only. Each GenerateWpfUserControl call returns a new GalaxyMonitorSidePanelWpfUserControl.
 */
using System;
using System.Collections.Generic;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    public class GalaxyMonitorSidePanelPlugin : SidePanelPlugin
    {
        private List<SidePanelPlaceDefinition> _sidePanelPlaceDefinitions;

        public override void Init()
        {
            // The place list is built only here, so SidePanelPlaceDefinitions returns null until
            // Init has run.
            _sidePanelPlaceDefinitions = new List<SidePanelPlaceDefinition>()
            {
                new SidePanelPlaceDefinition()
                {
                    WorkSpaceId = ClientControl.LiveBuildInWorkSpaceId,
                    WorkSpaceStates = new List<WorkSpaceState>() { WorkSpaceState.Normal}
                },
                new SidePanelPlaceDefinition()
                {
                    WorkSpaceId = ClientControl.PlaybackBuildInWorkSpaceId,
                    WorkSpaceStates = new List<WorkSpaceState>() { WorkSpaceState.Normal}
                }
            };
        }

        public override void Close()
        {
        }

        public override SidePanelWpfUserControl GenerateWpfUserControl()
        {
            // No reference to the control is kept, so each call gets an independent instance.
            return new GalaxyMonitorSidePanelWpfUserControl();
        }

        /// <summary>
        /// Gets the value set in design time
        /// </summary>
        public override Guid Id => GalaxyMonitorDefinition.GalaxyMonitorSidePanel;

        public override string Name => "GalaxyMonitor Side panel";

        public override List<SidePanelPlaceDefinition> SidePanelPlaceDefinitions => _sidePanelPlaceDefinitions;
    }
}
