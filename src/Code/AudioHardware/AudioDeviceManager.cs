/*
 * Keeps live lists of audio capture and render devices by subscribing to Windows DeviceWatcher
 * arrival, removal, update and enumeration-completed events, and to MediaDevice
 * default-device-change notifications. Each handler takes the shared lock vsn.ng.synchronization
 * and updates CaptureDevices or RenderDevices and the per-device IsDefaultCommunicationDevice
 * flag. It then passes a delegate to StartThread that takes the same lock again and raises
 * CaptureDeviceCollectionModified or RenderDeviceCollectionModified. Removing a device also clears
 * the matching id in Settings. Start must be called before Cancel, since the watcher fields are
 * only set in Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Vsn.Ng;
using Vsn.Ng.LogTrace;
using Windows.Devices.Enumeration;
using Windows.Media.Devices;

namespace WelbeTix.Code.AudioHardware
{
    /// <summary>
    /// Singleton over the two audio device watchers. All list changes and event raises happen while
    /// holding vsn.ng.synchronization, so readers that take that same lock see a list that no
    /// handler is changing.
    /// </summary>
    public class AudioDeviceManager
    {
        /// <summary>
        /// Both delegates have the standard EventHandler shape. Every raise in this class passes
        /// this as sender and null as the event args.
        /// </summary>
        public delegate void CaptureDeviceCollectionModifiedEventHandler(object sender, EventArgs e);
        public delegate void RenderDeviceCollectionModifiedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Filled only by the watcher handlers below. The list is empty until the first Added event
        /// after Start, and entries are appended in arrival order.
        /// </summary>
        public List<DeviceInfo> CaptureDevices { get; private set; }
        public List<DeviceInfo> RenderDevices { get; private set; }

        public event CaptureDeviceCollectionModifiedEventHandler CaptureDeviceCollectionModified;
        public event RenderDeviceCollectionModifiedEventHandler RenderDeviceCollectionModified;

        /// <summary>
        /// There is one watcher per device class, each bound to its own set of four handlers below.
        /// </summary>
        private DeviceWatcher _CaptureDevicesWatcher;
        private DeviceWatcher _RenderDevicesWatcher;

        /// <summary>
        /// Built once during type initialization. The private constructor keeps this the only
        /// instance.
        /// </summary>
        public static readonly AudioDeviceManager Instance = new AudioDeviceManager();

        private AudioDeviceManager()
        {
            using(CLogTrace.FunctionEntry(0))
            {
                CaptureDevices = new List<DeviceInfo>();
                RenderDevices = new List<DeviceInfo>();
            }
        }

        /// <summary>
        /// Handlers are attached before each watcher's Start call, so the Added events of the
        /// initial enumeration, which precede EnumerationCompleted, are not missed.
        /// </summary>
        public void Start()
        {
            using(CLogTrace.FunctionEntry(0))
            {
                // Create DeviceWatcher instances to watch device arrival and removal events
                _CaptureDevicesWatcher = DeviceInformation.CreateWatcher(DeviceClass.AudioCapture);
                _CaptureDevicesWatcher.Added               += CaptureDevicesWatcher_DeviceAdded;
                _CaptureDevicesWatcher.Removed             += CaptureDevicesWatcher_DeviceRemoved;
                _CaptureDevicesWatcher.Updated             += CaptureDevicesWatcher_DeviceUpdated;
                _CaptureDevicesWatcher.EnumerationCompleted += CaptureDevicesWatcher_DeviceEnumerationCompleted;
                _CaptureDevicesWatcher.Start();

                _RenderDevicesWatcher = DeviceInformation.CreateWatcher(DeviceClass.AudioRender);
                _RenderDevicesWatcher.Added               += RenderDevicesWatcher_DeviceAdded;
                _RenderDevicesWatcher.Removed             += RenderDevicesWatcher_DeviceRemoved;
                _RenderDevicesWatcher.Updated             += RenderDevicesWatcher_DeviceUpdated;
                _RenderDevicesWatcher.EnumerationCompleted += RenderDevicesWatcher_DeviceEnumerationCompleted;
                _RenderDevicesWatcher.Start();

                // These are static MediaDevice events, so this instance stays subscribed until
                // Cancel removes the handlers.
                MediaDevice.DefaultAudioRenderDeviceChanged += MediaDevice_DefaultAudioRenderDeviceChanged;
                MediaDevice.DefaultAudioCaptureDeviceChanged += MediaDevice_DefaultAudioCaptureDeviceChanged;
            }
        }

        /// <summary>
        /// Handlers are detached before Stop is called. The lists keep whatever entries they held
        /// at that point.
        /// </summary>
        public void Cancel()
        {
            using(CLogTrace.FunctionEntry(0))
            {
                _CaptureDevicesWatcher.Added                -= CaptureDevicesWatcher_DeviceAdded;
                _CaptureDevicesWatcher.Removed              -= CaptureDevicesWatcher_DeviceRemoved;
                _CaptureDevicesWatcher.Updated              -= CaptureDevicesWatcher_DeviceUpdated;
                _CaptureDevicesWatcher.EnumerationCompleted -= CaptureDevicesWatcher_DeviceEnumerationCompleted;
                _RenderDevicesWatcher.Added                -= RenderDevicesWatcher_DeviceAdded;
                _RenderDevicesWatcher.Removed              -= RenderDevicesWatcher_DeviceRemoved;
                _RenderDevicesWatcher.Updated              -= RenderDevicesWatcher_DeviceUpdated;
                _RenderDevicesWatcher.EnumerationCompleted -= RenderDevicesWatcher_DeviceEnumerationCompleted;
                _CaptureDevicesWatcher.Stop();
                _RenderDevicesWatcher.Stop();

                MediaDevice.DefaultAudioRenderDeviceChanged -= MediaDevice_DefaultAudioRenderDeviceChanged;
                MediaDevice.DefaultAudioCaptureDeviceChanged -= MediaDevice_DefaultAudioCaptureDeviceChanged;
            }
        }

        /// <summary>
        /// Uses the Communications role, the same role whose change events rewrite
        /// IsDefaultCommunicationDevice, so flags set on arrival and flags set on change agree.
        /// </summary>
        public string GetDefaultRenderDeviceId()
        {
            using(CLogTrace.FunctionEntry(0))
            {
                // Get the device id of the system's default communications render device
                return MediaDevice.GetDefaultAudioRenderId(AudioDeviceRole.Communications);
            }
        }

        public string GetDefaultCaptureDeviceId()
        {
            using(CLogTrace.FunctionEntry(0))
            {
                // Get the device id of the system's default communications capture device
                return MediaDevice.GetDefaultAudioCaptureId(AudioDeviceRole.Communications);
            }
        }

        /// <summary>
        /// Logs the new default. For the Communications role it then rewrites every capture entry's
        /// flag and notifies subscribers; changes for other roles are only logged.
        /// </summary>
        private void MediaDevice_DefaultAudioCaptureDeviceChanged(object sender, DefaultAudioCaptureDeviceChangedEventArgs args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Id  ", args.Id);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Role", args.Role);

                // An empty Id is logged as having no default. Otherwise the name comes from
                // CaptureDevices, and an Id not yet listed logs a null name through the ?.
                // operator.
                if(args.Id == string.Empty)
                    vsn.ng.logtrace.Trace("No default CaptureDevice available");
                else
                    vsn.ng.logtrace.Trace("Default CaptureDevice: {0}", CaptureDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);

                if(args.Role == AudioDeviceRole.Communications)
                {
                    // Example: with entries A and B and args.Id equal to B, A's flag becomes false
                    // and B's becomes true. An Id that matches no entry clears every flag.
                    CaptureDevices.ForEach(x => x.IsDefaultCommunicationDevice = x.Id == args.Id);
                    // Subscribers are invoked from the delegate given to StartThread, which takes
                    // the shared lock again, rather than from inside this handler.
                    vsn.ng.threadpool.StartThread("DefaultCaptureDeviceChanged", 
                    delegate()
                    {
                        lock(vsn.ng.synchronization) 
                        using(CLogTrace.FunctionEntry(0))
                        {
                            if(CaptureDeviceCollectionModified != null)
                                CaptureDeviceCollectionModified(this, null);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Does the same for render devices: the same logging and the same Communications-only flag
        /// rewrite, with the raise going to RenderDeviceCollectionModified.
        /// </summary>
        private void MediaDevice_DefaultAudioRenderDeviceChanged(object sender, DefaultAudioRenderDeviceChangedEventArgs args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Id  ", args.Id);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Role", args.Role);

                if(args.Id == string.Empty)
                    vsn.ng.logtrace.Trace("No default RenderDevice available");
                else
                    vsn.ng.logtrace.Trace("Default RenderDevice: {0}", RenderDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);

                if(args.Role == AudioDeviceRole.Communications)
                {
                    RenderDevices.ForEach(x => x.IsDefaultCommunicationDevice = x.Id == args.Id);
                    vsn.ng.threadpool.StartThread("DefaultRenderDeviceChanged", 
                    delegate()
                    {
                        lock(vsn.ng.synchronization) 
                        using(CLogTrace.FunctionEntry(0))
                        {
                            if(RenderDeviceCollectionModified != null)
                                RenderDeviceCollectionModified(this, null);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Fires once the watcher's initial pass is done. It changes no list and only adds one more
        /// collection-modified raise after the initial set.
        /// </summary>
        private void RenderDevicesWatcher_DeviceEnumerationCompleted(DeviceWatcher sender, object args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.threadpool.StartThread("RenderDevicesWatcher_DeviceEnumerationCompleted", 
                delegate()
                {
                    lock(vsn.ng.synchronization) 
                    using(CLogTrace.FunctionEntry(0))
                    {
                        if(RenderDeviceCollectionModified != null)
                            RenderDeviceCollectionModified(this, null);
                    }
                });
            }
        }

        /// <summary>
        /// Updates leave RenderDevices unchanged, so a renamed device keeps its old Name. The
        /// handler only logs the Id and the listed name.
        /// </summary>
        private void RenderDevicesWatcher_DeviceUpdated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name", RenderDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);
                CLogTrace.Instance.Log("Audio device update received for Render device: {0}", args.Id);
            }
        }

        /// <summary>
        /// Removes every entry with the removed Id and clears Settings.RenderDeviceId if it named
        /// one of them. It raises the collection event unless a removed entry was the default
        /// communication device.
        /// </summary>
        private void RenderDevicesWatcher_DeviceRemoved(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name", RenderDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);

                bool removedWasDefault = false;
                // Matches are gathered first and removed in a second loop, because removing from
                // RenderDevices inside its own foreach would throw InvalidOperationException.
                List<DeviceInfo> itemsToRemove = new List<DeviceInfo>();
                foreach(DeviceInfo deviceInfo in RenderDevices)
                {
                    if(deviceInfo.Id == args.Id)
                    {
                        itemsToRemove.Add(deviceInfo);
                        if(deviceInfo.IsDefaultCommunicationDevice)
                            removedWasDefault = true;
                    }
                }
                foreach(DeviceInfo deviceInfo in itemsToRemove)
                {
                    RenderDevices.Remove(deviceInfo);
                    // A stored render selection that points at the removed device is reset to an
                    // empty string.
                    if(Settings.RenderDeviceId == deviceInfo.Id)
                        Settings.RenderDeviceId = "";
                }

                // When a removed entry was flagged as the default, no collection event is raised
                // from here.
                if(removedWasDefault == false)
                {
                    vsn.ng.threadpool.StartThread("RenderDevicesWatcher_DeviceRemoved", 
                    delegate()
                    {
                        lock(vsn.ng.synchronization) 
                        using(CLogTrace.FunctionEntry(0))
                        {
                            if(RenderDeviceCollectionModified != null)
                                RenderDeviceCollectionModified(this, null);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Appends without checking for an existing entry with the same Id. A repeated Added
        /// therefore leaves duplicates, which the removal handler later drops together.
        /// </summary>
        private void RenderDevicesWatcher_DeviceAdded(DeviceWatcher sender, DeviceInformation args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name      ", args.Name);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Id        ", args.Id);
                vsn.ng.logtrace.TraceFunctionParameter(0, "IsDefault ", args.IsDefault);
                vsn.ng.logtrace.TraceFunctionParameter(0, "IsEnabled ", args.IsEnabled);

                // The flag comes from asking MediaDevice for the current Communications render id
                // at the moment of arrival. Example: if that id equals the added Id the entry gets
                // true, otherwise false, and a later default change rewrites it.
                if(GetDefaultRenderDeviceId() == args.Id)
                    RenderDevices.Add(new DeviceInfo(args.Id, args.Name, true));
                else
                    RenderDevices.Add(new DeviceInfo(args.Id, args.Name, false));

                // Each arrival raises RenderDeviceCollectionModified once, so the initial
                // enumeration gives one raise per device plus one from EnumerationCompleted.
                vsn.ng.threadpool.StartThread("RenderDevicesWatcher_DeviceAdded", 
                delegate()
                {
                    lock(vsn.ng.synchronization) 
                    using(CLogTrace.FunctionEntry(0))
                    {
                        if(RenderDeviceCollectionModified != null)
                            RenderDeviceCollectionModified(this, null);
                    }
                });
            }
        }

        /// <summary>
        /// Does the same as the render EnumerationCompleted handler, but raises
        /// CaptureDeviceCollectionModified.
        /// </summary>
        private void CaptureDevicesWatcher_DeviceEnumerationCompleted(DeviceWatcher sender, object args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.threadpool.StartThread("CaptureDevicesWatcher_DeviceEnumerationCompleted", 
                delegate()
                {
                    lock(vsn.ng.synchronization) 
                    using(CLogTrace.FunctionEntry(0))
                    {
                        if(CaptureDeviceCollectionModified != null)
                            CaptureDeviceCollectionModified(this, null);
                    }
                });
            }
        }

        /// <summary>
        /// Like the render update handler, this only logs and leaves CaptureDevices as it is.
        /// </summary>
        private void CaptureDevicesWatcher_DeviceUpdated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name", CaptureDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);
                CLogTrace.Instance.Log("Audio device update received for Render device: {0}", args.Id);
            }
        }

        /// <summary>
        /// Uses the same two-pass removal as for render devices, but clears
        /// Settings.CaptureDeviceId and also logs the update's Properties.
        /// </summary>
        private void CaptureDevicesWatcher_DeviceRemoved(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Id        ", args.Id);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Properties", args.Properties);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name      ", CaptureDevices.FirstOrDefault(x => x.Id == args.Id)?.Name);

                bool removedWasDefault = false;
                List<DeviceInfo> itemsToRemove = new List<DeviceInfo>();
                foreach(DeviceInfo deviceInfo in CaptureDevices)
                {
                    if(deviceInfo.Id == args.Id)
                    {
                        itemsToRemove.Add(deviceInfo);
                        if(deviceInfo.IsDefaultCommunicationDevice)
                            removedWasDefault = true;
                    }
                }
                foreach(DeviceInfo deviceInfo in itemsToRemove)
                {
                    CaptureDevices.Remove(deviceInfo);
                    if(Settings.CaptureDeviceId == deviceInfo.Id)
                        Settings.CaptureDeviceId = "";
                }

                // No event is raised when a removed entry was the default communication capture
                // device.
                if(removedWasDefault == false)
                {
                    vsn.ng.threadpool.StartThread("CaptureDevicesWatcher_DeviceRemoved", 
                    delegate()
                    {
                        lock(vsn.ng.synchronization) 
                        using(CLogTrace.FunctionEntry(0))
                        {
                            if(CaptureDeviceCollectionModified != null)
                                CaptureDeviceCollectionModified(this, null);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Flags the new entry by comparing it with GetDefaultCaptureDeviceId and raises
        /// CaptureDeviceCollectionModified once per arrival.
        /// </summary>
        private void CaptureDevicesWatcher_DeviceAdded(DeviceWatcher sender, DeviceInformation args)
        {
            lock(vsn.ng.synchronization) 
            using(CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Name      ", args.Name);
                vsn.ng.logtrace.TraceFunctionParameter(0, "Id        ", args.Id);
                vsn.ng.logtrace.TraceFunctionParameter(0, "IsDefault ", args.IsDefault);
                vsn.ng.logtrace.TraceFunctionParameter(0, "IsEnabled ", args.IsEnabled);

                if(GetDefaultCaptureDeviceId() == args.Id)
                    CaptureDevices.Add(new DeviceInfo(args.Id, args.Name, true));
                else
                    CaptureDevices.Add(new DeviceInfo(args.Id, args.Name, false));

                vsn.ng.threadpool.StartThread("CaptureDevicesWatcher_DeviceAdded", 
                delegate()
                {
                    lock(vsn.ng.synchronization) 
                    using(CLogTrace.FunctionEntry(0))
                    {
                        if(CaptureDeviceCollectionModified != null)
                            CaptureDeviceCollectionModified(this, null);
                    }
                });
            }
        }
    }
}
