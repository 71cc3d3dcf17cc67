/*
 * Keeps a JSON file that maps service names to port numbers, so that servers can register the port
 * they listen on and clients can look it up or watch it change. Each instance is immutable: Add
 * and Remove return new settings, or the same instance when nothing changed, and AddAndSave and
 * RemoveAndSave write the file only in the first case. Register and Unregister hold an update
 * mutex around the whole load, modify and save, while each single read or write holds a second
 * mutex. ServicePortChanged combines the current port with re-reads triggered by a file watcher.
 */
using Alririo.Collections.Immutable;
using Alririo.Diagnostics;
using Alririo.IO;
using Alririo.Json;
using Alririo.Reactive.IO;
using Alririo.Reactive.Linq;
using Alririo.Threading;
using Newtonsoft.Json;
using System;
using System.Collections.Immutable;
using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Alririo.Grpc
{
    public class GrpcSettings
    {
        public static readonly string DefaultPath = Path.Combine(SpecialDirectories.CompanyApplicationData,
                                                                 ".alririo-grpc-settings.json");

        public static GrpcSettings Register(string serviceName, int port)
        {
            // Holding UpdateLockName from Load to the save means no other registration can load
            // between this load and this save.
            using (new SessionMutex(true, UpdateLockName, false))
            {
                return Load().AddAndSave(serviceName, port);
            }
        }

        public static GrpcSettings Unregister(string serviceName)
        {
            using (new SessionMutex(true, UpdateLockName, false))
            {
                return Load().RemoveAndSave(serviceName);
            }
        }

        public static int GetPort(string serviceName, string path = null)
        {
            // Returns 0 when the name is absent, and also when the file cannot be read or parsed,
            // since Load then yields empty settings.
            return Load(path).ports.TryGetValue(serviceName, out int port) ? port : 0;
        }

        public static GrpcSettings Parse(string json)
        {
            return JsonConvert.DeserializeObject<GrpcSettings>(json);
        }

        public static GrpcSettings Load(string path = null)
        {
            try
            {
                // Any exception from reading or parsing, such as a missing or locked file or bad
                // JSON, gives empty settings instead of propagating.
                return Parse(ReadSafe(path ?? DefaultPath));
            }
            catch (Exception)
            {
                return new GrpcSettings();
            }
        }

        public static IObservable<Unit> Changed(IScheduler scheduler = null)
        {
            return Changed(DefaultPath, scheduler);
        }

        public static IObservable<Unit> Changed(string path, IScheduler scheduler = null)
        {
            // The watcher is built inside Create, so each subscriber gets its own; disposing a
            // subscription disposes the Changed subscription, the handle returned by Start and the
            // watcher itself.
            return
                Observable
                   .Create<Unit>(o =>
                    {
                        var watcher =
                            new ObservableFileSystemWatcher(Path.GetDirectoryName(path),
                                                            Path.GetFileName(path),
                                                            scheduler);

                        return
                            new CompositeDisposable(watcher.Changed.ToVoid()
                                                           .Subscribe(o),
                                                    watcher.Start(),
                                                    watcher);
                    });
        }

        public static IObservable<int> ServicePortChanged(string serviceName, IScheduler scheduler = null)
        {
            return ServicePortChanged(serviceName, DefaultPath, scheduler);
        }

        public static IObservable<int> ServicePortChanged(string serviceName, string path,
                                                          IScheduler scheduler = null)
        {
            // Defer reads the port at subscription time rather than when this method is called, so
            // each subscriber starts from the current value.
            var first = Observable.Defer(() => Observable.Return(GetPort(serviceName, path)));

            var changed =
                Changed(path, scheduler)
                   .Select(_ => GetPort(serviceName, path));

            // Because changed is subscribed before first, the watcher is already running when the
            // initial port is read; DistinctUntilChanged then drops change events that leave this
            // service's port the same.
            return
                Observable.Merge(changed, first)
                          .DistinctUntilChanged()
                          .Trace("GrpcSettings.Service",
                                 port => $"{serviceName} registered at port {port}");
        }


        public GrpcSettings() :
            this(ImmutableDictionary<string, int>.Empty)
        {
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, unlike GetPort, which returns 0.
        /// </summary>
        public int this[string serviceName] => ports[serviceName];

        public GrpcSettings Add(string serviceName, int port)
        {
            return WithPorts(ports.SetOrAdd(serviceName, port));
        }

        public GrpcSettings Remove(string serviceName)
        {
            return WithPorts(ports.Remove(serviceName));
        }

        /// <summary>
        /// Serialized as the only JSON member, named "ports", which maps each service name to its
        /// port.
        /// </summary>
        [JsonProperty]
        private readonly ImmutableDictionary<string, int> ports;
        /// <summary>
        /// Held only for the span of a single file read or write.
        /// </summary>
        private const string LockName = "66359254B54A46358FADDCA0C5706AC7";
        /// <summary>
        /// Held from the read to the write of a registration, so that two services registering at
        /// once do not overwrite each other.
        /// </summary>
        private const string UpdateLockName = LockName + ".update";

        [JsonConstructor]
        private GrpcSettings(ImmutableDictionary<string, int> ports)
        {
            this.ports = ports;
        }
        
        /// <summary>
        /// A failed delete is traced and ignored, so an old file that cannot be removed never stops
        /// the type from initializing.
        /// </summary>
        static GrpcSettings()
        {
            string productPath = Path.Combine(SpecialDirectories.ProductApplicationData, ".alririo-grpc-settings.json");

            // The only path we still use is DefaultPath -- delete this possibly old setting
            if (File.Exists(productPath))
            {
                try
                {
                    File.Delete(productPath);
                }
                catch (Exception e)
                {
                    TraceMT.WriteLine(e.FormatMessage());
                }
            }
        }

        private GrpcSettings WithPorts(ImmutableDictionary<string, int> newPorts)
        {
            // ImmutableDictionary returns the same instance when nothing changed, for example when
            // removing an absent name; returning this lets the save methods skip writing.
            if (ReferenceEquals(newPorts, ports))
            {
                return this;
            }

            return new GrpcSettings(newPorts);
        }

        private GrpcSettings AddAndSave(string serviceName, int port)
        {
            var settings = Add(serviceName, port);

            // Only changed settings are written and traced.
            if (!ReferenceEquals(settings, this))
            {
                settings.Save();

                TraceMT.WriteLine($"#### {serviceName} registered at port {port}");
            }
            return settings;
        }

        private GrpcSettings RemoveAndSave(string serviceName)
        {
            var settings = Remove(serviceName);

            if (!ReferenceEquals(settings, this))
            {
                settings.Save();

                TraceMT.WriteLine($"#### {serviceName} unregistered");
            }
            return settings;
        }

        private string Serialize()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        private void Save(string path = null)
        {
            WriteSafe(path ?? DefaultPath, Serialize());
        }

        /// <summary>
        /// LockName is a different mutex from UpdateLockName, so Register can take it while already
        /// holding the update lock, and plain readers such as GetPort can read while a registration
        /// is in progress.
        /// </summary>
        private static string ReadSafe(string path)
        {
            using (new SessionMutex(true, LockName, false))
            {
                return File.ReadAllText(path);
            }
        }

        private static void WriteSafe(string path, string content)
        {
            using (new SessionMutex(true, LockName, false))
            {
                File.WriteAllText(path, content);
            }
        }
    }
}
