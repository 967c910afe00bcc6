/*
 * Lets the user pick one of the view item manager's configuration items and stores that item's
 * object id in the manager's SelectedPanelId. Init fills the combo box from ConfigItems and
 * preselects the entry whose FQID.ObjectId matches the current SelectedPanelId. A selection change
 * writes the chosen id back to the manager. ComboBoxNode wraps each Item, and its ToString
 * supplies the Name shown in the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Interaction logic for GalaxyMonitorPropertiesWpfUserControl.xaml
    /// </summary>
    public partial class GalaxyMonitorPropertiesWpfUserControl : PropertiesWpfUserControl
    {
        private GalaxyMonitorViewItemManager _viewItemManager;

        public GalaxyMonitorPropertiesWpfUserControl(GalaxyMonitorViewItemManager viewItemManager)
        {
            _viewItemManager = viewItemManager;
            InitializeComponent();
        }

        public override void Init()
        {
            // When ConfigItems is null, the combo box is left as it is and no selection is made.
            if (_viewItemManager.ConfigItems != null)
                FillContent(_viewItemManager.ConfigItems, _viewItemManager.SelectedPanelId);
        }

        public override void Close()
        {
        }

        internal void FillContent(List<Item> config, Guid selectedId)
        {
            // Clearing first lets FillContent run again without duplicating entries.
            comboBoxID.Items.Clear();
            ComboBoxNode selectedNode = null;
            foreach (Item item in config)
            {
                ComboBoxNode node = new ComboBoxNode(item);
                comboBoxID.Items.Add(node);
                // If several items share the selected id, the last one in the list wins.
                if (node.Item.FQID.ObjectId == selectedId)
                    selectedNode = node;
            }
            // When no item matches, nothing is selected, because Clear has emptied the list.
            if (selectedNode != null)
                comboBoxID.SelectedItem = selectedNode;
        }

        private void comboBoxID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This also runs when FillContent sets SelectedItem, which writes the same id back.
            _viewItemManager.SelectedPanelId = ((ComboBoxNode)comboBoxID.SelectedItem).Item.FQID.ObjectId;
        }
    }

    internal class ComboBoxNode
    {
        internal Item Item { get; private set; }

        internal ComboBoxNode(Item item)
        {
            Item = item;
        }

        /// <summary>
        /// WPF calls ToString for each node to get its display text, so the combo box shows
        /// Item.Name.
        /// </summary>
        public override string ToString()
        {
            return Item.Name;
        }
    }
}
