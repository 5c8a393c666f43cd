/*
 * Shows two buttons that each open the system application picker for a bare sms: or tel: link,
 * anchored just below the clicked button. The button labels are built in the constructor from the
 * application name. They reach the XAML through bindings, because the control is its own
 * DataContext.
 */
using System;
using Windows.Foundation;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace WelbeTix.Controls
{
    /// <summary>
    /// 
    /// protocol associate window
    /// 
    /// Opens the system's "open with" picker
    /// for sms and tel links, so the user can
    /// associate these links with the application.
    /// 
    /// </summary>
    public sealed partial class ProtocolAssociationControl : UserControl
    {
        public string AssociateSms { get; set; }
        public string AssociateTel { get; set; }

        public ProtocolAssociationControl()
        {
            this.InitializeComponent();
            // These are plain auto-properties with no change notification, so they are set before
            // the DataContext is assigned; changing them later would not update the bound labels.
            this.AssociateSms = "Associate (sms) link with " + vsn.ng.ApplicationName;
            this.AssociateTel = "Associate (tel) link with " + vsn.ng.ApplicationName;
            // Setting the DataContext to this control lets the XAML bindings resolve against
            // AssociateSms and AssociateTel.
            this.DataContext = this;
        }
        void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private async void btSmsProtocolAssociation_Click(object sender, RoutedEventArgs e)
        {
            Point openWithPosition = GetOpenWithPosition(this.btSmsProtocolAssociation);
            var options = new LauncherOptions();
            // The picker is shown even if a default handler already exists, so the user can choose
            // this application.
            options.DisplayApplicationPicker = true;
            options.UI.InvocationPoint = openWithPosition;
            options.UI.PreferredPlacement = Windows.UI.Popups.Placement.Below;
            // The link holds only the scheme, since the picker lists the apps registered for that
            // scheme.
            var result = await Windows.System.Launcher.LaunchUriAsync(new Uri("sms:"), options);
        }

        private async void btTelProtocolAssociation_Click(object sender, RoutedEventArgs e)
        {
            Point openWithPosition = GetOpenWithPosition(this.btTelProtocolAssociation);
            var options = new LauncherOptions();
            options.DisplayApplicationPicker = true;
            options.UI.InvocationPoint = openWithPosition;
            options.UI.PreferredPlacement = Windows.UI.Popups.Placement.Below;
            var result = await Windows.System.Launcher.LaunchUriAsync(new Uri("tel:"), options);
        }

        Windows.Foundation.Point GetOpenWithPosition(FrameworkElement element)
        {
            // TransformToVisual(null) maps the element's origin into window coordinates; adding
            // ActualHeight moves the point to the bottom-left corner, e.g. a button at (100,40)
            // with height 32 gives (100,72).
            var element_point = element.TransformToVisual(null).TransformPoint(new Point());
            element_point.Y += element.ActualHeight;
            return element_point;
        }
    }
}
