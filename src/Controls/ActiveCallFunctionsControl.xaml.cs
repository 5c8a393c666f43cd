/*
 * Turns the end-call and mute button clicks into events for the host page, and lets mute handlers
 * decide the final state of the toggle shown.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Vsn.Ng.LogTrace;
using WelbeTix.Code;


namespace WelbeTix.Controls
{
        public sealed partial class ActiveCallFunctionsControl : UserControl
    {
        public delegate void MuteEventHandler(object sender, MuteEventArgs e);
        public class MuteEventArgs : EventArgs
        {
            public bool Muted { get; set; }
        }

        public delegate void EndCallEventHandler(object sender, EventArgs e);
        public event EndCallEventHandler EndCallEvent;
        public event MuteEventHandler MuteEvent;

        public ActiveCallFunctionsControl()
        {
            this.InitializeComponent();
            // Each new instance overwrites this static field, so it refers to the most recently
            // constructed control.
            TheActiveCallFunctionsControl = this;
        }

        private void EndCall_Click(object sender, RoutedEventArgs e)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (EndCallEvent != null)
                {
                    EndCallEvent(this, new EventArgs());
                }
            }
        }

        private void Mute_Click(object sender, RoutedEventArgs e)
        {
            if (MuteEvent != null)
            {
                // A null (indeterminate) IsChecked counts as not muted.
                MuteEventArgs Event = new MuteEventArgs() { Muted = Mute.IsChecked ?? false };
                MuteEvent(this, Event);
                // The toggle takes whatever Muted holds after the handlers run, so a handler that
                // clears it reverts the click.
                Mute.IsChecked = Event.Muted;
            }
        }

        public static ActiveCallFunctionsControl TheActiveCallFunctionsControl;
    }
}
