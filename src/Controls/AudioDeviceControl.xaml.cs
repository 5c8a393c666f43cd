/*
 * Shows two lists of audio devices, one for capture and one for render, and saves the user's
 * choice in Settings. When the control loads, SetCaptureDevice and SetRenderDevice copy each
 * device list from the AudioDeviceManager singleton, add a "Default Communication Device" entry,
 * bind the list to its combo box and pick the saved device or that default entry. It then
 * subscribes to the manager's collection-modified events, which rebuild a list on the UI
 * dispatcher. Unloading removes those subscriptions. The load, unload, refresh and selection
 * handlers all run under the shared vsn.ng.synchronization lock.
 */
using System;
using System.Collections.ObjectModel;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using WelbeTix.Code;

using Vsn.Ng.LogTrace;
using static Vsn.Vccb.Session.Call.Voip;
using AudioHardware = WelbeTix.Code.AudioHardware;

namespace WelbeTix.Controls;

/// <summary>
/// A user control that displays audio device selection options.
/// </summary>
public sealed partial class AudioDeviceControl : UserControl
{
    /// <summary>
    /// These lists are bound as combo box ItemsSource and are cleared and refilled in place on
    /// every refresh. Besides the manager's devices, each one can hold a "Default Communication
    /// Device" entry that has the same Id as one real device.
    /// </summary>
    private ObservableCollection<AudioHardware.DeviceInfo> visibleRenderDevices;
    private ObservableCollection<AudioHardware.DeviceInfo> visibleCaptureDevices;

    /// <summary>
    /// Defines a delegate to handle changes to the selected render device.
    /// </summary>
    /// <param name="sender">The source of the event, typically the audio device control.</param>
    /// <param name="e">An object containing event data.</param>
    public delegate void SelectedRenderDeviceChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines a delegate to handle changes to the selected capture device.
    /// </summary>
    /// <param name="sender">The source of the event, typically the audio device control.</param>
    /// <param name="e">An object containing event data.</param>
    public delegate void SelectedCaptureDeviceChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Occurs when a new audio device is selected.
    /// </summary>
    public event SelectedRenderDeviceChangedEventHandler SelectedRenderDeviceChanged;

    /// <summary>
    /// Occurs when a new audio device is selected.
    /// </summary>
    public event SelectedCaptureDeviceChangedEventHandler SelectedCaptureDeviceChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="AudioDeviceControl"/> class.
    /// </summary>
    public AudioDeviceControl()
    {
        this.InitializeComponent();

        this.visibleRenderDevices = new ObservableCollection<AudioHardware.DeviceInfo>();
        this.visibleCaptureDevices = new ObservableCollection<AudioHardware.DeviceInfo>();
    }

    /// <summary>
    /// Catches the Loaded event.
    /// </summary>
    /// <param name="sender">The control that was loaded.</param>
    /// <param name="e">Event arguments.</param>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // This takes the same lock as the refresh and selection handlers, so the first fill cannot
        // interleave with them.
        lock (vsn.ng.synchronization)
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // Both lists are filled before subscribing, so a collection-modified event can only
            // rebuild a list that is already bound.
            this.SetCaptureDevice();
            this.SetRenderDevice();
            AudioHardware.AudioDeviceManager.Instance.RenderDeviceCollectionModified
                += this.AudioDeviceManager_RenderDeviceCollectionModified;

            AudioHardware.AudioDeviceManager.Instance.CaptureDeviceCollectionModified
                += this.AudioDeviceManager_CaptureDeviceCollectionModified;
        }
    }

    /// <summary>
    /// Catches the Unloaded event.
    /// </summary>
    /// <param name="sender">The control that was unloaded.</param>
    /// <param name="e">Event arguments.</param>
    private void UserControl_Unloaded(object sender, RoutedEventArgs e)
    {
        lock (vsn.ng.synchronization)
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // The manager is a long-lived singleton, and its events hold a reference to this
            // control. Unsubscribing here stops refreshes from reaching an unloaded control and
            // lets the control be collected.
            AudioHardware.AudioDeviceManager.Instance.RenderDeviceCollectionModified
                -= this.AudioDeviceManager_RenderDeviceCollectionModified;

            AudioHardware.AudioDeviceManager.Instance.CaptureDeviceCollectionModified
                -= this.AudioDeviceManager_CaptureDeviceCollectionModified;
        }
    }

    private void SetCaptureDevice()
    {
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // If the manager has no capture devices while a VoIP call is active, the call is ended
            // with CaptureDeviceNotAvailable and the list is left as it was. With no active call,
            // the method goes on to rebuild.
            if (AudioHardware.AudioDeviceManager.Instance.CaptureDevices == null ||
                AudioHardware.AudioDeviceManager.Instance.CaptureDevices.Count == 0)
            {
                if (ActiveCalls.Instance.ActiveVoipCall != null)
                {
                    ActiveCalls.Instance.ActiveVoipCall.End(EndCauseEnum.CaptureDeviceNotAvailable);
                    return;
                }
            }

            // The list is rebuilt from scratch in manager order, so the selection is chosen again
            // below.
            this.visibleCaptureDevices.Clear();
            foreach (AudioHardware.DeviceInfo dev in AudioHardware.AudioDeviceManager.Instance.CaptureDevices)
            {
                this.visibleCaptureDevices.Add(dev);
            }

            // After the real devices, the entry matching the system default Id is added again
            // under the default name. Example: devices A (id "a") and B (id "b") with default "b"
            // give [A, B, Default("b")]. If no device matches the default Id, no default entry is
            // added.
            string defaultDeviceId = AudioHardware.AudioDeviceManager.Instance.GetDefaultCaptureDeviceId();
            foreach (AudioHardware.DeviceInfo dev in AudioHardware.AudioDeviceManager.Instance.CaptureDevices)
            {
                if (dev.Id == defaultDeviceId)
                {
                    this.visibleCaptureDevices.Add(
                        new AudioHardware.DeviceInfo(
                            dev.Id,
                            "Default Communication Device",
                            true));
                    break;
                }
            }

            this.cbCapture.ItemsSource = this.visibleCaptureDevices;

            bool foundDevice = false;

            // A saved Id selects the real device and never the default entry, even though both
            // share Id "b". So a stored "b" selects B, an explicit choice. The event is raised
            // directly after setting SelectedItem.
            if (!string.IsNullOrEmpty(Settings.CaptureDeviceId))
            {
                foreach (AudioHardware.DeviceInfo dev in this.visibleCaptureDevices)
                {
                    if (dev.Id.Equals(Settings.CaptureDeviceId))
                    {
                        if (dev.Name != "Default Communication Device")
                        {
                            this.cbCapture.SelectedItem = dev;
                            this.SelectedCaptureDeviceChanged?.Invoke(this, null);
                            foundDevice = true;
                            break;
                        }
                    }
                }
            }

            // This fallback runs when no Id is saved or the saved device is gone. It selects the
            // default entry, so a stored "c" that is no longer present ends on Default("b"). If no
            // default entry exists, nothing is selected.
            if (!foundDevice)
            {
                foreach (AudioHardware.DeviceInfo dev in this.visibleCaptureDevices)
                {
                    if (dev.Id.Equals(defaultDeviceId) && dev.Name == "Default Communication Device")
                    {
                        this.cbCapture.SelectedItem = dev;
                        this.SelectedCaptureDeviceChanged?.Invoke(this, null);                            
                        break;
                    }
                    else
                    {
                        // Every entry before the default one is logged here. The default entry
                        // sits last, so in the example both A and B produce this trace.
                        vsn.ng.logtrace.Trace($"CaptureDevice is not equal to Default Communication Device: {dev.Name}, do nothing");
                    }
                }
            }
        }
    }

    private void SetRenderDevice()
    {
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // The render path follows the capture path step for step. It ends an active call with
            // RenderDeviceNotAvailable when no render devices exist.
            if (AudioHardware.AudioDeviceManager.Instance.RenderDevices == null ||
                AudioHardware.AudioDeviceManager.Instance.RenderDevices.Count == 0)
            {
                if (ActiveCalls.Instance.ActiveVoipCall != null)
                {
                    ActiveCalls.Instance.ActiveVoipCall.End(EndCauseEnum.RenderDeviceNotAvailable);
                    return;
                }
            }

            this.visibleRenderDevices.Clear();
            foreach (AudioHardware.DeviceInfo dev in AudioHardware.AudioDeviceManager.Instance.RenderDevices)
            {
                this.visibleRenderDevices.Add(dev);
            }

            // As with capture, the system default render device is appended again under the
            // default name and with its real Id.
            string defaultDeviceId = AudioHardware.AudioDeviceManager.Instance.GetDefaultRenderDeviceId();
            foreach (AudioHardware.DeviceInfo dev in AudioHardware.AudioDeviceManager.Instance.RenderDevices)
            {
                if (dev.Id == defaultDeviceId)
                {
                    this.visibleRenderDevices.Add(
                        new AudioHardware.DeviceInfo(
                            dev.Id,
                            "Default Communication Device",
                            true));
                    break;
                }
            }

            this.cbRender.ItemsSource = this.visibleRenderDevices;

            bool foundDevice = false;

            // A saved render Id chooses the matching real device. The default entry is skipped
            // even when its Id matches.
            if (!string.IsNullOrEmpty(Settings.RenderDeviceId))
            {
                foreach (AudioHardware.DeviceInfo dev in this.visibleRenderDevices)
                {
                    if (dev.Id.Equals(Settings.RenderDeviceId))
                    {
                        if (dev.Name != "Default Communication Device")
                        {
                            this.cbRender.SelectedItem = dev;
                            this.SelectedRenderDeviceChanged?.Invoke(this, null);
                            foundDevice = true;
                            break;
                        }
                    }
                }
            }

            // With no usable saved Id, the default render entry is selected, if one was added.
            if (!foundDevice)
            {
                foreach (AudioHardware.DeviceInfo dev in this.visibleRenderDevices)
                {
                    if (dev.Id.Equals(defaultDeviceId) && dev.Name == "Default Communication Device")
                    {
                        this.cbRender.SelectedItem = dev;
                        this.SelectedRenderDeviceChanged?.Invoke(this, null);
                        break;
                    }
                }
            }
        }
    }

    private void AudioDeviceManager_CaptureDeviceCollectionModified(object sender, EventArgs e)
    {
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // The rebuild is posted to the UI dispatcher because it touches the combo box and its
            // bound collection. The lock is taken inside the posted callback, so it is held only
            // while the rebuild runs.
            UIDispatcher.ExecuteAsync(() =>
            {
                lock (vsn.ng.synchronization)
                using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
                {
                    this.SetCaptureDevice();
                }
            });
        }
    }

    private void AudioDeviceManager_RenderDeviceCollectionModified(object sender, EventArgs e)
    {
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                lock (vsn.ng.synchronization)
                using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
                {
                    this.SetRenderDevice();
                }
            });
        }
    }

    private void cbCapture_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        lock (vsn.ng.synchronization)
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            // SelectedItem can be null, for example while the bound list is being cleared during a
            // rebuild. The saved setting is then left unchanged.
            if (this.cbCapture.SelectedItem != null)
            {
                AudioHardware.DeviceInfo device = (AudioHardware.DeviceInfo)this.cbCapture.SelectedItem;
                // Choosing the default entry stores null instead of its Id. The next rebuild then
                // finds no saved Id and falls back to whatever device is the system default at
                // that time.
                if (device.Name.Equals("Default Communication Device"))
                {
                    Settings.CaptureDeviceId = null;
                }
                else
                {
                    Settings.CaptureDeviceId = device.Id;
                }

                // Subscribers are told after Settings has been updated, so they can read the new
                // CaptureDeviceId.
                if (this.SelectedCaptureDeviceChanged != null)
                {
                    this.SelectedCaptureDeviceChanged(this, null);
                }
            }
            else
            {
                vsn.ng.logtrace.Trace("cbCapture not selected, do nothing");
            }
        }
    }

    private void cbRender_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        lock (vsn.ng.synchronization)
        using (CLogTrace.FunctionEntry(CLogTrace.Level.Normal))
        {
            if (this.cbRender.SelectedItem != null)
            {
                AudioHardware.DeviceInfo device = (AudioHardware.DeviceInfo)this.cbRender.SelectedItem;

                // Choosing the default render entry clears RenderDeviceId in the same way, so
                // later rebuilds follow the current system default.
                if (device.Name.Equals("Default Communication Device"))
                {
                    Settings.RenderDeviceId = null;
                }
                else
                {
                    Settings.RenderDeviceId = device.Id;
                }

                // The event is raised only after RenderDeviceId has been written.
                if (this.SelectedRenderDeviceChanged != null)
                {
                    this.SelectedRenderDeviceChanged(this, null);
                }
            }
        }
    }
}
