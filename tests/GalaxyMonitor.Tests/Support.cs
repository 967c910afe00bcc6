// What the tests share: the plug-in joined once per process as the host joins it, the
// configuration file, in-memory settings, the panel stand-in process and a WinForms thread.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Properties;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Messaging;
using Xunit;
using Config = VideoOS.Platform.Configuration;
using Message = VideoOS.Platform.Messaging.Message;
using Kinds = TORDABEX.Galaxy.Common.Definitions.GalaxyMonitorCommonDefinitions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalaxyMonitor.Tests
{
    /// <summary>
    /// Through ICollectionFixture, xUnit creates one PluginFixture for every class marked with this
    /// collection and disposes it after the last of them.
    /// </summary>
    [CollectionDefinition(Name)]
    public class PluginCollection : ICollectionFixture<PluginFixture>
    {
        /// <summary>
        /// Test classes name this constant in their Collection attribute to share the fixture.
        /// </summary>
        public const string Name = "plug-in";
    }

    /// <summary>
    /// The host's part, done once per process: definition Init, then Init of every item node's
    /// manager.
    /// </summary>
    public sealed class PluginFixture : IDisposable
    {
        /// <summary>
        /// The order matters: the configuration path is set before anything reads it, messaging
        /// starts before Init, and the definition's Init runs before any manager's Init.
        /// </summary>
        public PluginFixture()
        {
            // The "N" format gives 32 hex digits without dashes, so each process gets its own
            // temporary file.
            Config.FilePath = Path.Combine(Path.GetTempPath(), "galaxymonitor-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            EnvironmentManager.Instance.EnvironmentType = EnvironmentType.Service;
            MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);
            Definition = new GalaxyMonitorDefinition();
            Definition.Init();
            AddNodes(Definition.ItemNodes);
            foreach (ItemNode node in Nodes)
                node.ItemManager.Init();
        }

        public GalaxyMonitorDefinition Definition { get; }
        public List<ItemNode> Nodes { get; } = new List<ItemNode>();

        /// <summary>
        /// Single throws if no node, or more than one node, has the kind.
        /// </summary>
        public ItemManager Manager(Guid kind) => Nodes.Single(n => n.Kind == kind).ItemManager;

        /// <summary>
        /// The walk is depth-first, so a parent node always comes before its children in Nodes.
        /// </summary>
        private void AddNodes(IEnumerable<ItemNode> nodes)
        {
            foreach (ItemNode node in nodes)
            {
                Nodes.Add(node);
                AddNodes(node.ChildNodes);
            }
        }

        /// <summary>
        /// Shutdown runs in reverse: managers close first, then the definition, then the temporary
        /// file is deleted.
        /// </summary>
        public void Dispose()
        {
            foreach (ItemNode node in Nodes)
                node.ItemManager.Close();
            Definition.Close();
            File.Delete(Config.FilePath);
        }
    }

    /// <summary>A panel with its group A1, zone 1001 (Volume) and output 1001, written to the configuration.</summary>
    public sealed class TestPanel
    {
        /// <summary>
        /// Fresh ids for each instance keep panels from different tests from colliding in the
        /// configuration.
        /// </summary>
        public readonly Guid Id = Guid.NewGuid(), GroupA1 = Guid.NewGuid(), Zone1001 = Guid.NewGuid(), Output1001 = Guid.NewGuid();

        public TestPanel(int clientPort, int listenerPort)
        {
            // The configuration file is rewritten with only the default users before the items are
            // saved.
            Support.WriteConfiguration();
            // The panel has no parent (Guid.Empty); the group, zone and output below use its Id as
            // their parent.
            Support.Save(Kinds.GalaxyMonitorKind, Id, Guid.Empty, "Panel1", Support.EthernetProperties(clientPort, listenerPort, "1234"));
            Support.Save(Kinds.GalaxyMonitorGroupKind, GroupA1, Id, "A1", Support.Props(GalaxyItemPropertiesKeys.GroupZoneOutputId, "A1"));
            Support.Save(Kinds.GalaxyMonitorZoneKind, Zone1001, Id, "1001", Support.Props(GalaxyItemPropertiesKeys.GroupZoneOutputId, "1001", GalaxyItemPropertiesKeys.ZoneType, "Volume"));
            Support.Save(Kinds.GalaxyMonitorOutputKind, Output1001, Id, "1001", Support.Props(GalaxyItemPropertiesKeys.GroupZoneOutputId, "1001"));
        }
    }

    public static class Support
    {
        /// <summary>A new configuration with roles: admin (all, the current user), guest (read only) and the given users.</summary>
        public static void WriteConfiguration(params (string sid, string rights)[] users)
        {
            // currentUser is admin, the user taken when no SID is given; admin's "*" stands for
            // all rights, and guest has only GENERIC_READ.
            var root = new XElement("configuration", new XAttribute("currentUser", "admin"),
                new XElement("user", new XAttribute("sid", "admin"), new XAttribute("rights", "*")),
                new XElement("user", new XAttribute("sid", "guest"), new XAttribute("rights", "GENERIC_READ")),
                users.Select(u => new XElement("user", new XAttribute("sid", u.sid), new XAttribute("rights", u.rights))));
            new XDocument(root).Save(Config.FilePath);
        }

        public static Item Save(Guid kind, Guid id, Guid parent, string name, Dictionary<string, string> properties)
        {
            var item = new Item(EnvironmentManager.Instance.MasterSite.ServerId, parent, id, name, FolderType.No, kind) { Properties = properties };
            Config.Instance.SaveItemConfiguration(Kinds.GalaxyMonitorPluginId, item);
            return item;
        }

        public static Item Get(Guid kind, Guid id) => Config.Instance.GetItemConfiguration(Kinds.GalaxyMonitorPluginId, kind, id);

        /// <summary>
        /// Only ObjectId is set on the FQID, so the children are looked up by that id alone.
        /// </summary>
        public static List<Item> ChildrenOf(Guid id) => new Item(new FQID { ObjectId = id }, "").GetChildren();

        /// <summary>
        /// The arguments come in key, value pairs, and both go through ToString, so enum keys
        /// become their names and ints their decimal text. A repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> Props(params object[] keyValues)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < keyValues.Length; i += 2)
                d[keyValues[i].ToString()] = keyValues[i + 1].ToString();
            return d;
        }

        /// <summary>
        /// GalaxyId and Ethernet_GalaxyIP both hold the loopback address, so the panel is reached
        /// on this host.
        /// </summary>
        public static Dictionary<string, string> EthernetProperties(int clientPort, int listenerPort, string pin) => Props(
            GalaxyItemPropertiesKeys.CommunicationModule, "Ethernet", GalaxyItemPropertiesKeys.GalaxyId, "127.0.0.1",
            GalaxyItemPropertiesKeys.Ethernet_GalaxyIP, "127.0.0.1", GalaxyItemPropertiesKeys.Ethernet_ClientPort, clientPort,
            GalaxyItemPropertiesKeys.Ethernet_ListenerPort, listenerPort, GalaxyItemPropertiesKeys.ProtocolPin, pin,
            GalaxyItemPropertiesKeys.GalaxyModelCode, "GD048");

        /// <summary>Ports free on 127.0.0.1 now, all different.</summary>
        public static int[] FreePorts(int count)
        {
            // Port 0 lets the OS choose. All listeners are started before any is stopped, so no
            // port is handed out twice.
            var listeners = Enumerable.Range(0, count).Select(_ => new TcpListener(IPAddress.Loopback, 0)).ToList();
            listeners.ForEach(l => l.Start());
            int[] ports = listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
            // The listeners are stopped before returning so that callers can bind the ports.
            listeners.ForEach(l => l.Stop());
            return ports;
        }

        /// <summary>Polls the condition until it holds or the time is up.</summary>
        public static bool Until(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is tested before the clock, so it runs at least once even with a zero
            // limit; the default 10000 ms allows about 200 tries at 50 ms each.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>Sets a CommonSettings value in memory; disposing restores it.</summary>
        public static IDisposable Setting(string name, object value)
        {
            // The old value is read before the write, so disposing puts back exactly what was
            // there.
            object old = CommonSettings.Default[name];
            CommonSettings.Default[name] = value;
            return new Undo(() => CommonSettings.Default[name] = old);
        }

        /// <summary>Adds the setting HasToSendEvent_&lt;eventType&gt; as the application's config file would; disposing removes it.</summary>
        public static IDisposable EventSetting(string eventType, string value)
        {
            string name = "HasToSendEvent_" + eventType;
            // The new property is application-scoped, read-only and uses value as its default. It
            // borrows the provider of DevMode_Enable so that it is read the way real settings are.
            var attributes = new SettingsAttributeDictionary { { typeof(ApplicationScopedSettingAttribute), new ApplicationScopedSettingAttribute() } };
            CommonSettings.Default.Properties.Add(new SettingsProperty(name, typeof(string), CommonSettings.Default.Properties["DevMode_Enable"].Provider,
                true, value, SettingsSerializeAs.String, attributes, false, false));
            return new Undo(() =>
            {
                // The cached value is removed along with the property, so a later read finds
                // neither.
                CommonSettings.Default.Properties.Remove(name);
                CommonSettings.Default.PropertyValues.Remove(name);
            });
        }

        /// <summary>Registers a receiver of a message id; disposing unregisters it.</summary>
        public static IDisposable Receive(string messageId, Action<Message, FQID> onMessage)
        {
            // The handler returns null and passes on only the message and its destination; the
            // sender is dropped.
            object registration = EnvironmentManager.Instance.RegisterReceiver((m, destination, sender) => { onMessage(m, destination); return null; }, new MessageIdFilter(messageId));
            return new Undo(() => EnvironmentManager.Instance.UnRegisterReceiver(registration));
        }

        public static void Trigger(Item item, string command, string user = null)
        {
            // The user's SID travels as the sender FQID's ObjectIdString.
            EnvironmentManager.Instance.SendMessage(new Message(MessageId.Control.TriggerCommand, command), item.FQID, new FQID { ObjectIdString = user });
        }

        /// <summary>
        /// Runs the action on the process's one WinForms thread (STA, with a message loop and
        /// its synchronization context), as the Management Client runs the plug-in's controls; a
        /// timer on that thread closes any message box that opens. One thread for all tests:
        /// Mono's WindowsFormsSynchronizationContext posts to the first WinForms thread only.
        /// </summary>
        public static void OnWinFormsThread(Action action)
        {
            // A failure on the WinForms thread is kept here and rethrown on the caller's thread
            // once the action ends.
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                // BeginInvoke queues the action on the host form's thread; the first call creates
                // that thread through the Lazy.
                WinFormsHost.Value.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                }));
                // The wait is capped at 60 s, so a hung action fails the test instead of blocking
                // it.
                Assert.True(done.Wait(60000), "the WinForms action did not end");
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Lazy's default mode is thread-safe, so at most one host thread is created.
        /// </summary>
        private static readonly Lazy<Form> WinFormsHost = new Lazy<Form>(() =>
        {
            Form host = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                // The context is installed before the form is created, so the form's thread posts
                // through it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                host = new Form();
                // Reading Handle creates the window now, which BeginInvoke needs before the
                // message loop starts.
                IntPtr handle = host.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // The matching forms are copied with ToList first, because closing a form
                    // changes OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                        form.Close();
                };
                timer.Start();
                // The signal is given before Application.Run; anything posted meanwhile waits in
                // the queue until the loop starts.
                ready.Set();
                // Run without a form keeps the loop going for the life of the process; because the
                // thread is a background thread, the process can still exit.
                Application.Run();
            }) { IsBackground = true, Name = "WinForms" };
            // The apartment state has to be set before Start to take effect.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return host;
        });

        /// <summary>
        /// Calls a non-public method (the product's build writes no InternalsVisibleTo); out
        /// values come back in args.
        /// </summary>
        public static object CallInternal(object target, string method, params object[] args)
        {
            // A Type target means a static call; any other object is searched by its runtime type.
            Type type = target as Type ?? target.GetType();
            // Only the name is given, so GetMethod throws AmbiguousMatchException if the type has
            // overloads of that name.
            MethodInfo info = type.GetMethod(method, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                // The inner exception is rethrown so tests see its real type, such as
                // KeyNotFoundException. The throw after it is never reached and only closes the
                // catch block.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Undo runs its action at most once; later Dispose calls do nothing.
        /// </summary>
        private sealed class Undo : IDisposable
        {
            private Action undo;
            public Undo(Action undo) { this.undo = undo; }
            public void Dispose() { undo?.Invoke(); undo = null; }
        }
    }

    /// <summary>
    /// The panel stand-in (GalaxyPanel.exe under Mono) on 127.0.0.1:Port; Dispose stops it
    /// ("quit", else kill).
    /// </summary>
    public sealed class PanelProcess : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Output events arrive on other threads, so every use of this list takes its lock.
        /// </summary>
        private readonly List<string> lines = new List<string>();
        /// <summary>
        /// The flag makes a second Dispose a no-op; the constructor's failure path may already have
        /// called it.
        /// </summary>
        private bool disposed;

        public PanelProcess(int port, string pin, int eventsPort)
        {
            Port = port;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalaxyPanel.exe");
            process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" --model GD048 --port {Port} --pin {pin} --events-to 127.0.0.1:{eventsPort}")
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
                }
            };
            // A null Data marks the end of the stream and is not stored.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add("stderr: " + e.Data); };
            process.Start();
            // Asynchronous reads can only begin after Start; the handlers above are already
            // attached.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Startup counts as done when a line containing "listening" and the port appears
            // within 20 s; otherwise the process is stopped and its output goes into the
            // exception.
            if (!WaitFor("listening " + Port, 20000))
            {
                Dispose();
                throw new InvalidOperationException("the panel did not start: " + Output);
            }
        }

        public int Port { get; }

        public string Output { get { lock (lines) return string.Join("\n", lines); } }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            // Flush sends the line at once instead of leaving it in the writer's buffer.
            process.StandardInput.Flush();
        }

        /// <summary>Waits until count printed lines contain the text.</summary>
        public bool WaitFor(string text, int milliseconds = 10000, int count = 1)
        {
            // With count 2, for example, the wait lasts until the text appears on a second line.
            return Support.Until(() => { lock (lines) return lines.Count(l => l.Contains(text)) >= count; }, milliseconds);
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            try
            {
                // "quit" is sent first and Kill is used only if the process has not exited after 5
                // s; the second wait lets a killed process finish exiting.
                if (!process.HasExited)
                {
                    Send("quit");
                    if (!process.WaitForExit(5000))
                        process.Kill();
                }
                process.WaitForExit(5000);
            }
            catch (Exception)
            {
                // If stopping threw, for example because the process exited before "quit" was
                // written, it is killed only if it is still running.
                if (!process.HasExited)
                    process.Kill();
            }
            process.Dispose();
        }
    }
}
