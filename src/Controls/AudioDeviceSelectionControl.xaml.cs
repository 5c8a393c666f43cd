/*
 * Lists audio devices through Windows.Devices.Enumeration and exposes them as the control's
 * DataContext. The constructor starts the asynchronous lookup, which fills one shared observable
 * collection.
 */
using System;
using System.Collections.ObjectModel;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using Windows.Devices.Enumeration;

namespace WelbeTix.Controls;

/// <summary>
///  Audio Device Selection Control
/// </summary>
public sealed partial class AudioDeviceSelectionControl : UserControl
{
    private DeviceInformationCollection devInfoCollectionCapture;
    private DeviceInformationCollection devInfoCollectionRender;
    /// <summary>
    /// The collection is created once and assigned as DataContext, and entries are added to it in
    /// place.
    /// </summary>
    private readonly ObservableCollection<DeviceInformation> devices = new();

    /// <summary>
    /// Constructor
    /// </summary>
    public AudioDeviceSelectionControl()
    {
        InitializeComponent();
        this.SetDevices();
    }

    private void ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    private void rbDevice_Checked(object sender, RoutedEventArgs e)
    {
    }

    private void lbDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    /// <summary>
    /// The method is async void, so the constructor returns before any device is found. Both
    /// capture and render lookups are awaited, and the collection is assigned to DataContext only
    /// after the render devices have been added.
    /// </summary>
    private async void SetDevices()
    {
        // Find all audio capture devices
        this.devInfoCollectionCapture = await DeviceInformation.FindAllAsync(DeviceClass.AudioCapture);
        this.devInfoCollectionRender = await DeviceInformation.FindAllAsync(DeviceClass.AudioRender);

        foreach (DeviceInformation devInfo in this.devInfoCollectionRender)
        {
            this.devices.Add(devInfo);
        }

        this.DataContext = this.devices;
    }
}
