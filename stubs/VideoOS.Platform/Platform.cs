// Stand-in for the video platform's SDK (assembly VideoOS.Platform), which no registry serves.
// It holds only the types and members the plug-in calls or overrides, and does the host's part of
// the work for real: items kept in an XML file shared between runs (Configuration), messages
// delivered to registered receivers, permissions checked against the roles in that file.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;

namespace VideoOS.Platform
{
    /// <summary>
    /// Items find their parent and children by asking Configuration.Instance for stored items whose
    /// ObjectId or ParentId matches, so the tree and HasChildren (unless it was set by hand) follow
    /// the XML file at the moment of the call. SecurityAccess reads a user's rights through
    /// Configuration.GetRights. EnvironmentManager hands each sent message to the receivers
    /// registered under the filter's message id.
    /// </summary>
    public enum FolderType { No, SystemDefined, UserDefined }
    public enum HasChildren { No, Yes }
    public enum Category { DefaultType }
    public enum ItemsAllowed { None, One, Many, Manual }
    public enum EnvironmentType { SmartClient, Administration, Service, Standalone }

    public static class Kind
    {
        public static readonly Guid Hardware = new Guid("5a1e6c3d-0000-0000-0000-000000000001");
    }

    public class ServerId
    {
        public ServerId(Guid id) { Id = id; }
        public Guid Id { get; }
    }

    public class FQID
    {
        public FQID() { }
        public FQID(ServerId serverId, Guid parentId, Guid objectId, FolderType folderType, Guid kind)
        {
            ServerId = serverId; ParentId = parentId; ObjectId = objectId; FolderType = folderType; Kind = kind;
        }
        public ServerId ServerId { get; set; }
        public Guid ParentId { get; set; }
        public Guid ObjectId { get; set; }
        public string ObjectIdString { get; set; }
        public FolderType FolderType { get; set; }
        public Guid Kind { get; set; }
    }

    public class Item
    {
        private HasChildren? _hasChildren;

        public Item() { FQID = new FQID(); }
        public Item(FQID fqid, string name) { FQID = fqid; Name = name; }
        public Item(ServerId serverId, Guid parentId, Guid objectId, string name, FolderType folderType, Guid kind)
            : this(new FQID(serverId, parentId, objectId, folderType, kind), name) { }

        public FQID FQID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
        public Guid MapIconKey { get; set; }

        /// <summary>The stored item whose ObjectId is this item's ParentId, or null.</summary>
        public virtual Item GetParent()
        {
            return FQID.ParentId == Guid.Empty ? null : Configuration.Instance.FindItem(FQID.ParentId);
        }

        /// <summary>The stored items whose ParentId is this item's ObjectId.</summary>
        public virtual List<Item> GetChildren()
        {
            return Configuration.Instance.FindChildren(FQID.ObjectId);
        }

        public virtual HasChildren HasChildren
        {
            get { return _hasChildren ?? (GetChildren().Count > 0 ? HasChildren.Yes : HasChildren.No); }
            set { _hasChildren = value; }
        }
    }

    public class NotAuthorizedMIPException : Exception
    {
        public NotAuthorizedMIPException(string message) : base(message) { }
    }

    /// <summary>
    /// The configuration store: one XML file (FilePath), read and written on each call so that
    /// the Management Client's and the Event Server's processes share it. It also keeps the roles:
    /// &lt;user sid="..." rights="GENERIC_READ GALAXY_SET ..."/&gt; ("*" grants all), and the
    /// current user in the root's currentUser attribute.
    /// </summary>
    public class Configuration
    {
        private static readonly object locker = new object();
        public static string FilePath { get; set; } = "configuration.xml";
        public static Configuration Instance { get; } = new Configuration();

        private XDocument Load()
        {
            return File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("configuration"));
        }

        private static Item ToItem(XElement e)
        {
            var item = new Item(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Parse((string)e.Attribute("parentId") ?? Guid.Empty.ToString()),
                                Guid.Parse((string)e.Attribute("objectId")), (string)e.Attribute("name"), FolderType.No, Guid.Parse((string)e.Attribute("kind")));
            item.Enabled = (bool?)e.Attribute("enabled") ?? true;
            item.MapIconKey = Guid.Parse((string)e.Attribute("mapIconKey") ?? Guid.Empty.ToString());
            foreach (var p in e.Elements("property"))
                item.Properties[(string)p.Attribute("key")] = (string)p.Attribute("value");
            return item;
        }

        private List<Item> Select(Func<XElement, bool> where)
        {
            lock (locker)
                return Load().Root.Elements("item").Where(where).Select(ToItem).ToList();
        }

        private static Guid Attr(XElement e, string name)
        {
            return Guid.Parse((string)e.Attribute(name) ?? Guid.Empty.ToString());
        }

        public List<Item> GetItemConfigurations(Guid pluginId, Item parentItem, Guid kind)
        {
            return Select(e => Attr(e, "kind") == kind && (parentItem == null || Attr(e, "parentId") == parentItem.FQID.ObjectId));
        }

        public Item GetItemConfiguration(Guid pluginId, Guid kind, Guid objectId)
        {
            return Select(e => Attr(e, "kind") == kind && Attr(e, "objectId") == objectId).FirstOrDefault();
        }

        internal Item FindItem(Guid objectId)
        {
            return Select(e => Attr(e, "objectId") == objectId).FirstOrDefault();
        }

        internal List<Item> FindChildren(Guid parentId)
        {
            return Select(e => Attr(e, "parentId") == parentId);
        }

        public void SaveItemConfiguration(Guid pluginId, Item item)
        {
            lock (locker)
            {
                var doc = Load();
                doc.Root.Elements("item").Where(e => Attr(e, "objectId") == item.FQID.ObjectId).Remove();
                doc.Root.Add(new XElement("item",
                    new XAttribute("pluginId", pluginId), new XAttribute("kind", item.FQID.Kind),
                    new XAttribute("objectId", item.FQID.ObjectId), new XAttribute("parentId", item.FQID.ParentId),
                    new XAttribute("name", item.Name ?? ""), new XAttribute("enabled", item.Enabled),
                    new XAttribute("mapIconKey", item.MapIconKey),
                    item.Properties.Select(p => new XElement("property", new XAttribute("key", p.Key), new XAttribute("value", p.Value ?? "")))));
                doc.Save(FilePath);
            }
        }

        public void DeleteItemConfiguration(Guid pluginId, Item item)
        {
            lock (locker)
            {
                var doc = Load();
                doc.Root.Elements("item").Where(e => Attr(e, "objectId") == item.FQID.ObjectId).Remove();
                doc.Save(FilePath);
            }
        }

        /// <summary>The rights of a user: the root's currentUser when sid is null.</summary>
        internal ICollection<string> GetRights(string userSid)
        {
            lock (locker)
            {
                var root = Load().Root;
                string sid = userSid ?? (string)root.Attribute("currentUser");
                var user = root.Elements("user").FirstOrDefault(u => (string)u.Attribute("sid") == sid);
                return ((string)user?.Attribute("rights") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }

    public static class SecurityAccess
    {
        public static void CheckPermission(Item item, string securityAction)
        {
            CheckPermission(item, securityAction, null);
        }

        /// <summary>Throws NotAuthorizedMIPException when the user's role does not grant the action.</summary>
        public static void CheckPermission(Item item, string securityAction, string userSid)
        {
            var rights = Configuration.Instance.GetRights(userSid);
            if (!rights.Contains("*") && !rights.Contains(securityAction))
                throw new NotAuthorizedMIPException($"User '{userSid ?? "current user"}' has no right {securityAction} on '{item?.Name}'");
        }

        public static void RegisterItem(Item item) { }

        public static void UnregisterItem(Item item) { }
    }

    public class EnvironmentManager
    {
        private readonly Receivers _receivers = new Receivers();

        public static EnvironmentManager Instance { get; } = new EnvironmentManager();

        public EnvironmentType EnvironmentType { get; set; } = EnvironmentType.Service;
        /// <summary>
        /// A fixed server id, where the platform gives the site that the client or server is logged
        /// in to; every Item that Configuration reads back gets this ServerId.
        /// </summary>
        public FQID MasterSite { get; } = new FQID(new ServerId(new Guid("6a1af100-9999-0000-0000-000000000001")), Guid.Empty, Guid.Empty, FolderType.No, Guid.Empty);
        public bool TraceMessageCommunication { get; set; }

        /// <summary>Errors go to standard error; other entries are kept out of the console.</summary>
        public void Log(bool error, string where, string message)
        {
            // Entries that are not errors are dropped here, whereas the platform writes every
            // entry to its log.
            if (error)
                Console.Error.WriteLine($"[{where}] {message}");
        }

        public object RegisterReceiver(MessageReceiver receiver, MessageIdFilter filter)
        {
            return _receivers.Add(filter.MessageId, receiver);
        }

        public void UnRegisterReceiver(object registration)
        {
            _receivers.Remove(registration);
        }

        /// <summary>Delivers the message to every receiver registered for its id, in turn.</summary>
        public Collection<object> SendMessage(Message message, FQID destination = null, FQID sender = null)
        {
            return new Collection<object>(_receivers.Deliver(message, destination, sender));
        }
    }

    public class ViewAndLayoutItem
    {
        public static readonly Guid CameraBuiltinId = new Guid("5a1e6c3d-0000-0000-0000-000000000002");
    }

    /// <summary>What the host reads from a plug-in.</summary>
    public abstract class PluginDefinition
    {
        public abstract void Init();
        public abstract void Close();
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual string Manufacturer => "";
        public virtual string VersionString => "";
        public virtual Image Icon => null;
        public virtual Guid SharedNodeId => Guid.Empty;
        public virtual List<ItemNode> ItemNodes => new List<ItemNode>();
        public virtual List<string> PluginDefinedMessageIds => new List<string>();
        public virtual List<SecurityAction> SecurityActions { get; set; } = new List<SecurityAction>();
        public virtual System.Windows.Forms.UserControl GenerateUserControl() => null;
        public virtual bool UserControlFillEntirePanel => false;
        public virtual List<ViewItemPlugin> ViewItemPlugins => new List<ViewItemPlugin>();
        public virtual List<WorkSpacePlugin> WorkSpacePlugins => new List<WorkSpacePlugin>();
        public virtual List<ViewLayout> ViewLayouts => new List<ViewLayout>();
        public virtual List<SidePanelPlugin> SidePanelPlugins => new List<SidePanelPlugin>();
        public virtual List<SettingsPanelPlugin> SettingsPanelPlugins => new List<SettingsPanelPlugin>();
        public virtual List<ViewItemToolbarPlugin> ViewItemToolbarPlugins => new List<ViewItemToolbarPlugin>();
        public virtual List<BackgroundPlugin> BackgroundPlugins => new List<BackgroundPlugin>();
    }
}
