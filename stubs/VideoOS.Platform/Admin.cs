// Stand-in for the video platform's SDK (VideoOS.Platform.Admin): item tree nodes and the item
// manager base class that the Management Client drives.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using VideoOS.Platform.Data;

namespace VideoOS.Platform.Admin
{
    public enum OperationalState { Ok, Warning, Error, Disabled }

    public class SecurityAction
    {
        public SecurityAction(string id, string name) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
    }

    public class MapAlarmContextMenu
    {
        /// <summary>
        /// Only the command is kept here; the display text and tag passed in are dropped, unlike
        /// the SDK's class, which exposes them again as properties.
        /// </summary>
        public MapAlarmContextMenu(string displayText, string command, object tag) { Command = command; }
        public string Command { get; }
    }

    public class ItemNode
    {
        public ItemNode(Guid kind, Guid parentKind, string name, Image image, string namePlural, Image imagePlural,
                        Category category, bool includeInExport, ItemsAllowed itemsAllowed, ItemManager itemManager,
                        List<ItemNode> childNodes, List<SecurityAction> securityActions)
        {
            // This stub keeps only the kind, the names, the item manager and the child nodes, and
            // drops the other arguments, such as the parent kind, images, category and security
            // actions, which the SDK's ItemNode keeps. A null child list becomes an empty list
            // here.
            Kind = kind; Name = name; NamePlural = namePlural; ItemManager = itemManager; ChildNodes = childNodes ?? new List<ItemNode>();
        }
        public Guid Kind { get; }
        public string Name { get; }
        public string NamePlural { get; }
        public ItemManager ItemManager { get; }
        public List<ItemNode> ChildNodes { get; }
        public Icon MapIcon { get; set; }
        public Dictionary<Guid, Icon> MapIconDictionary { get; set; }
        public Collection<MapAlarmContextMenu> ContextMenu { get; set; }
    }

    /// <summary>Base of the plug-in's item managers; the host calls these while showing and editing items.</summary>
    public abstract class ItemManager
    {
        public Item CurrentItem { get; set; }

        /// <summary>Set when a detail control reports a change the user made.</summary>
        public bool ConfigurationChanged { get; set; }

        protected void ConfigurationChangedByUserHandler(object sender, EventArgs e)
        {
            ConfigurationChanged = true;
        }

        public virtual void Init() { }
        public virtual void Close() { }
        public virtual UserControl GenerateDetailUserControl() => null;
        public virtual void ReleaseUserControl() { }
        public virtual void ClearUserControl() { }
        public virtual void FillUserControl(Item item) { CurrentItem = item; }
        public virtual UserControl GenerateAddUserControl(Item parentItem, FQID suggestedFQID) => null;
        public virtual bool ValidateAddUserControl(UserControl addUserControl) => true;
        public virtual string GetItemName() => "";
        public virtual void SetItemName(string name) { }
        public virtual bool ValidateAndSaveUserControl() => true;
        public abstract Item CreateItem(Item parentItem, FQID suggestedFQID);
        public virtual Item CreateItem(Item parentItem, FQID suggestedFQID, UserControl addUserControl) => CreateItem(parentItem, suggestedFQID);
        public abstract void DeleteItem(Item item);
        public abstract List<Item> GetItems();
        public virtual List<Item> GetItems(Item parentItem) => GetItems();
        public abstract Item GetItem(FQID fqid);
        public virtual Collection<EventGroup> GetKnownEventGroups(CultureInfo culture) => new Collection<EventGroup>();
        public virtual Collection<EventType> GetKnownEventTypes(CultureInfo culture) => new Collection<EventType>();
        public virtual OperationalState GetOperationalState(Item item) => OperationalState.Ok;
        public virtual bool IsContextMenuValid(string command) => true;
    }
}
