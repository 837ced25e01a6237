// Stand-in for the part of System.Management (WMI) that FormInterface uses: Mono's
// System.Management throws NotImplementedException in `new WqlEventQuery(...)`, so the
// interface form could not open. Here the watcher does not run the query: it raises
// EventArrived whenever a serial device node (a name starting with "tty") appears under /dev,
// which is the event FormInterface waits for before it re-reads the port list.
using System;
using System.IO;

namespace System.Management
{
    /// <summary>An event query; the text is kept but not interpreted.</summary>
    public class WqlEventQuery
    {
        private readonly string queryText;

        public WqlEventQuery(string queryOrEventClassName)
        {
            queryText = queryOrEventClassName;
        }

        public override string ToString()
        {
            return queryText;
        }
    }

    /// <summary>Arguments of EventArrived; carries nothing the program reads.</summary>
    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs()
        {
        }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    /// <summary>
    /// Raises EventArrived (on a thread-pool thread, as WMI does on its own thread) each time a
    /// /dev/tty* entry is created, for example the /dev/ttyUSB7 link of the virtual line.
    /// </summary>
    public class ManagementEventWatcher : IDisposable
    {
        private const string DeviceFolder = "/dev";
        private const string DeviceFilter = "tty*";

        private readonly WqlEventQuery query;
        private FileSystemWatcher fileWatcher;

        public event EventArrivedEventHandler EventArrived;

        public ManagementEventWatcher(WqlEventQuery query)
        {
            this.query = query;
        }

        public void Start()
        {
            if (fileWatcher == null)
            {
                try
                {
                    fileWatcher = new FileSystemWatcher(DeviceFolder, DeviceFilter);
                    fileWatcher.NotifyFilter = NotifyFilters.FileName;
                    fileWatcher.IncludeSubdirectories = false;
                    fileWatcher.Created += OnDeviceCreated;
                }
                catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is PlatformNotSupportedException || ex is UnauthorizedAccessException)
                {
                    // Without a watchable /dev the form still works; it only misses hot-plug.
                    Console.Error.WriteLine("ManagementEventWatcher: cannot watch " + DeviceFolder + " for '" + query + "': " + ex.Message);
                    fileWatcher = null;
                    return;
                }
            }
            fileWatcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            if (fileWatcher != null)
            {
                fileWatcher.EnableRaisingEvents = false;
            }
        }

        public void Dispose()
        {
            if (fileWatcher != null)
            {
                fileWatcher.EnableRaisingEvents = false;
                fileWatcher.Created -= OnDeviceCreated;
                fileWatcher.Dispose();
                fileWatcher = null;
            }
        }

        private void OnDeviceCreated(object sender, FileSystemEventArgs e)
        {
            EventArrived?.Invoke(this, new EventArrivedEventArgs());
        }
    }
}
