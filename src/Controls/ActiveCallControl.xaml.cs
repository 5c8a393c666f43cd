/*
 * Code-behind for the in-call view that shows the other party's name, a status line, a tariff and
 * a network quality indicator. The two private handlers re-raise render and capture device
 * selection changes as this control's own events. The constructor stores each new instance in a
 * static field.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Media;
using Windows.UI;
using Vsn.Ng.LogTrace;
using WelbeTix.Code;


namespace WelbeTix.Controls
{
    // Kontrola, ktore je stale sputena pocas trvania hovoru
    public sealed partial class ActiveCallControl : UserControl
    {
        public delegate void RenderDeviceChangedEventHandler(object sender, EventArgs e);
        public delegate void CaptureDeviceChangedEventHandler(object sender, EventArgs e);
        public event RenderDeviceChangedEventHandler RenderDeviceChanged;
        public event CaptureDeviceChangedEventHandler CaptureDeviceChanged;

        public string OtherPartyName
        {
            set { tbName.Text = value; }
            get { return tbName.Text; }
        }
        public string Status
        {
            set { tbStatus.Text = value; }
            get { return tbStatus.Text; }
        }
        /// <summary>
        /// Write-only: true switches the status text and its grid to the error colour and brush
        /// from application resources, and false restores the normal ones, so callers cannot read
        /// the current state back.
        /// </summary>
        public bool Error
        {
            set 
            {
                if (value == true)
                {
                    tbStatus.Foreground = new SolidColorBrush((Color)Application.Current.Resources["VsnErrorTextColor"]);
                    gStatus.Background = (Brush)Application.Current.Resources["VsnErrorBackgroundBrush"];
                }
                else
                {
                    tbStatus.Foreground = new SolidColorBrush((Color)Application.Current.Resources["VsnButtonBackgroundColor"]);
                    gStatus.Background = (Brush)Application.Current.Resources["VsnBackgroundBrush"];
                }
            }
        }
        public string Tariff
        {
            set { tbTariff.Text = value; }
            get { return tbTariff.Text; }
        }
        /// <summary>
        /// Write-only; the value is handed straight to NetworkQualityControl, which decides what
        /// range it accepts.
        /// </summary>
        public int Quality
        {
            set { NetworkQualityControl.Quality = value; }
        }
        public ActiveCallControl()
        {
            this.InitializeComponent();
            // Every construction overwrites the static reference, so it points at the most
            // recently created instance, not necessarily the visible one.
            TheActiveCallControl = this;
        }

        private void AudioDeviceControl_SelectedRenderDeviceChanged(object sender, System.EventArgs e)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (RenderDeviceChanged != null)
                {
                    // The sender is this control rather than the original source, and the event
                    // args are null, so subscribers must not read e.
                    RenderDeviceChanged(this, null);
                }
            }
        }

        private void AudioDeviceControl_SelectedCaptureDeviceChanged(object sender, System.EventArgs e)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (CaptureDeviceChanged != null)
                {
                    CaptureDeviceChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Set only by the constructor and never cleared here.
        /// </summary>
        public static ActiveCallControl TheActiveCallControl;
    }
}
