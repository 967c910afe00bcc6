// Stand-in for the video platform's SDK (VideoOS.Platform.Background): background plug-ins and
// the Event Server's item status notification.
using System;
using System.Collections.Generic;

namespace VideoOS.Platform.Background
{
    public abstract class BackgroundPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public virtual List<EnvironmentType> TargetEnvironments => new List<EnvironmentType> { EnvironmentType.Service };
    }

    public class EventServerControl
    {
        public static EventServerControl Instance { get; } = new EventServerControl();

        /// <summary>Stores the item's new state (its map icon) and prints it.</summary>
        public void ItemStatusChanged(Item item)
        {
            var stored = Configuration.Instance.GetItemConfiguration(Guid.Empty, item.FQID.Kind, item.FQID.ObjectId);
            if (stored != null)
            {
                stored.MapIconKey = item.MapIconKey;
                Configuration.Instance.SaveItemConfiguration(Guid.Empty, stored);
            }
            Console.WriteLine($"status {item.Name}: {item.MapIconKey}");
        }
    }
}
