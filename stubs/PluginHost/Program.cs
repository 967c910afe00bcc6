// Stand-in for the video platform's host programs (the Management Client and the Event Server),
// which can't be had here. It does the host's part and no more: it loads the plug-in's
// definition, calls Init, creates and inits each item node's manager, starts the background
// plug-ins of its environment, and offers
//   admin   --config <file>  the Management Client's window: item tree, help page, and the detail
//                            control of the selected item with Save, Add and Delete;
//   service --config <file>  the Event Server's part: it reads typed lines
//                            "trigger <item> <command> [user]", "events", "quit"
//                            and prints what the plug-in sends.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalaxyMonitor;
using TORDABEX.Galaxy.Common.Definitions;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using Message = VideoOS.Platform.Messaging.Message;

namespace PluginHost
{
    static class Program
    {
        internal static PluginDefinition Definition;
        internal static readonly List<ItemNode> Nodes = new List<ItemNode>();

        [STAThread]
        static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : "";
            int configIndex = Array.IndexOf(args, "--config");
            if ((mode != "admin" && mode != "service") || configIndex < 0 || configIndex + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: PluginHost.exe admin|service --config <file>");
                return 2;
            }
            Configuration.FilePath = Path.GetFullPath(args[configIndex + 1]);
            EnvironmentManager.Instance.EnvironmentType = mode == "admin" ? EnvironmentType.Administration : EnvironmentType.Service;
            MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);

            Definition = new GalaxyMonitorDefinition();
            Definition.Init();
            AddNodes(Definition.ItemNodes);
            foreach (ItemNode node in Nodes)
            {
                node.ItemManager.Init();
            }
            var backgroundPlugins = Definition.BackgroundPlugins.Where(p => p.TargetEnvironments.Contains(EnvironmentManager.Instance.EnvironmentType)).ToList();
            foreach (var plugin in backgroundPlugins)
            {
                plugin.Init();
            }

            if (mode == "admin")
            {
                Application.Run(new AdminWindow());
            }
            else
            {
                RunService();
            }

            foreach (var plugin in backgroundPlugins)
            {
                plugin.Close();
            }
            foreach (ItemNode node in Nodes)
            {
                node.ItemManager.Close();
            }
            Definition.Close();
            return 0;
        }

        static void AddNodes(IEnumerable<ItemNode> nodes)
        {
            foreach (ItemNode node in nodes)
            {
                Nodes.Add(node);
                AddNodes(node.ChildNodes);
            }
        }

        static void RunService()
        {
            EnvironmentManager.Instance.RegisterReceiver((message, destination, sender) =>
            {
                EventHeader header = ((EventData)message.Data).EventHeader;
                Console.WriteLine($"event {header.Message} on {header.Source.Name}: {header.CustomTag}");
                return null;
            }, new MessageIdFilter(MessageId.Server.NewEventCommand));
            MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId).RegisterCommunicationFilter((message, destination, sender) =>
            {
                Console.WriteLine($"notice {message.MessageId}: {message.Data}");
                return null;
            }, new CommunicationIdFilter(GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied));

            Console.WriteLine("ready");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                if (words[0] == "events")
                {
                    foreach (EventType type in Nodes.SelectMany(n => n.ItemManager.GetKnownEventTypes(CultureInfo.CurrentCulture)))
                    {
                        Console.WriteLine($"eventtype {type.Message} {type.ID}");
                    }
                }
                else if (words[0] == "trigger" && words.Length >= 3)
                {
                    Trigger(words[1], words[2], words.Length > 3 ? words[3] : null);
                }
                else
                {
                    Console.WriteLine("commands: trigger <item|panel/item> <command> [user] | events | quit");
                }
            }
        }

        /// <summary>
        /// Sends the map's context-menu command to the item, as the sender the user's SID (none:
        /// the current user).
        /// </summary>
        static void Trigger(string path, string command, string user)
        {
            foreach (ItemNode node in Nodes)
            {
                foreach (Item item in node.ItemManager.GetItems())
                {
                    if (item.Name != path && item.GetParent()?.Name + "/" + item.Name != path)
                    {
                        continue;
                    }
                    if (node.ContextMenu == null || !node.ContextMenu.Any(c => c.Command == command))
                    {
                        Console.WriteLine($"no command {command} for {item.Name}; menu: {string.Join(" ", (node.ContextMenu ?? Enumerable.Empty<MapAlarmContextMenu>()).Select(c => c.Command))}");
                        return;
                    }
                    Console.WriteLine($"trigger {command} on {item.Name}");
                    EnvironmentManager.Instance.SendMessage(new Message(MessageId.Control.TriggerCommand, command), item.FQID, new FQID { ObjectIdString = user });
                    return;
                }
            }
            Console.WriteLine($"no item {path}");
        }
    }

    /// <summary>
    /// What a tree node stands for: a kind's folder (Item null) or an item of that kind.
    /// </summary>
    class NodeTag
    {
        public ItemNode Node;
        public Item Parent;
        public Item Item;
    }

    class AdminWindow : Form
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 280, HideSelection = false };
        private readonly Panel detail = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private ItemManager shown;

        public AdminWindow()
        {
            Text = "Management Client - " + Program.Definition.Name;
            Size = new Size(1100, 720);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            var save = new Button { Text = "Save" };
            var add = new Button { Text = "Add" };
            var delete = new Button { Text = "Delete" };
            buttons.Controls.AddRange(new Control[] { save, add, delete });
            Controls.Add(detail);
            Controls.Add(tree);
            Controls.Add(buttons);
            tree.AfterSelect += (s, e) => ShowSelected();
            Application.ThreadException += (s, e) =>
            {
                Console.Error.WriteLine(e.Exception);
                MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            save.Click += (s, e) => { if (shown != null && shown.ValidateAndSaveUserControl()) Reload(); };
            add.Click += (s, e) => AddItem();
            delete.Click += (s, e) => DeleteItem();
            Reload();
        }

        private NodeTag Selected => tree.SelectedNode?.Tag as NodeTag;

        private void Reload()
        {
            Guid selectedId = Selected?.Item?.FQID.ObjectId ?? Guid.Empty;
            tree.Nodes.Clear();
            TreeNode root = tree.Nodes.Add(Program.Definition.Name);
            AddFolders(root, Program.Definition.ItemNodes, null);
            root.ExpandAll();
            tree.SelectedNode = FindNode(tree.Nodes, selectedId) ?? root;
        }

        private void AddFolders(TreeNode parent, IEnumerable<ItemNode> nodes, Item parentItem)
        {
            foreach (ItemNode node in nodes)
            {
                TreeNode folder = parent.Nodes.Add(node.NamePlural);
                folder.Tag = new NodeTag { Node = node, Parent = parentItem };
                List<Item> items = parentItem == null ? node.ItemManager.GetItems() : node.ItemManager.GetItems(parentItem);
                foreach (Item item in items)
                {
                    TreeNode itemNode = folder.Nodes.Add(item.Name);
                    itemNode.Tag = new NodeTag { Node = node, Parent = parentItem, Item = item };
                    AddFolders(itemNode, node.ChildNodes, item);
                }
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, Guid objectId)
        {
            foreach (TreeNode node in nodes)
            {
                if ((node.Tag as NodeTag)?.Item?.FQID.ObjectId == objectId)
                {
                    return node;
                }
                TreeNode found = FindNode(node.Nodes, objectId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void ShowSelected()
        {
            if (shown != null)
            {
                shown.ClearUserControl();
                shown.ReleaseUserControl();
                shown = null;
            }
            List<Control> old = detail.Controls.Cast<Control>().ToList();
            detail.Controls.Clear();
            foreach (Control control in old)
            {
                control.Dispose();
            }
            NodeTag tag = Selected;
            if (tag == null)
            {
                detail.Controls.Add(Program.Definition.GenerateUserControl());
            }
            else if (tag.Item != null)
            {
                shown = tag.Node.ItemManager;
                UserControl control = shown.GenerateDetailUserControl();
                detail.Controls.Add(control);
                shown.FillUserControl(tag.Item);
            }
        }

        private void AddItem()
        {
            NodeTag tag = Selected;
            if (tag == null)
            {
                return;
            }
            ItemManager manager = tag.Node.ItemManager;
            if (!manager.IsContextMenuValid("ADD"))
            {
                MessageBox.Show("Adding " + tag.Node.Name + " is not allowed.", "Add", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var fqid = new FQID(EnvironmentManager.Instance.MasterSite.ServerId, tag.Parent?.FQID.ObjectId ?? Guid.Empty, Guid.NewGuid(), FolderType.No, tag.Node.Kind);
            UserControl addControl = manager.GenerateAddUserControl(tag.Parent, fqid);
            using (var dialog = new Form { Text = "Add " + tag.Node.Name, Size = new Size(320, 160) })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(addControl);
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                if (dialog.ShowDialog(this) != DialogResult.OK || !manager.ValidateAddUserControl(addControl))
                {
                    return;
                }
            }
            Item created = manager.CreateItem(tag.Parent, fqid, addControl);
            Reload();
            tree.SelectedNode = FindNode(tree.Nodes, created.FQID.ObjectId) ?? tree.SelectedNode;
        }

        private void DeleteItem()
        {
            NodeTag tag = Selected;
            if (tag?.Item != null)
            {
                tag.Node.ItemManager.DeleteItem(tag.Item);
                tree.SelectedNode = null;
                Reload();
            }
        }
    }
}
