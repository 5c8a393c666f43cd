/*
 * Wraps a single keypad button that reports either a click or a hold. Pressing the pointer starts
 * a timer of 1000 through the shared timer system, and releasing cancels it, so only a click
 * follows. If the timer expires instead, KeyHold is raised through the UI dispatcher and FromHold
 * is set so the click that comes with the release is swallowed once. Pointer handlers are attached
 * on Loaded and detached on Unloaded, and the digit, letters and digit styling pass straight
 * through to the two text blocks.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using WelbeTix.Code;
using Vsn.Ng.LogTrace;
using Vsn.Ng.TimersV2;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace WelbeTix.Controls
{
    public sealed partial class KeyControl : UserControl, ITimers
    {
        /// <summary>
        /// Handle of the pending hold timer, filled by Start and cleared on cancel or expiry; null
        /// means no timer is running.
        /// </summary>
        private object _TimerSystemReference;
        /// <summary>
        /// Set once a hold has fired so the next Button_Click is consumed instead of raising
        /// KeyClick; Button_Click resets it.
        /// </summary>
        private bool FromHold;
        private bool _handlersAdded;
        public delegate void KeyClickHandler(object sender, RoutedEventArgs e);
        public delegate void KeyHoldHandler(object sender, RoutedEventArgs e);

        public event KeyClickHandler KeyClick;
        public event KeyHoldHandler KeyHold;

        public KeyControl()
        {
            InitializeComponent();
        }

        public string Digit
        {
            get => tbDigit.Text; 
            set
            {
                tbDigit.Text = value;
            }
        }


        public double DigitSize
        {
            get => tbDigit.FontSize;
            set
            {
                tbDigit.FontSize = value;
            }
        }

        public Thickness DigitMargin {
            get => tbDigit.Margin;
            set => tbDigit.Margin = value;
        }

        public string Chars
        {
            get => tbChars.Text;
            set => tbChars.Text = value;
        }

        public bool PlayDTMFTones { get; set; }      

        public string KeySound { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A release after a hold still produces a click, and this drops exactly that one
            // click.
            if (FromHold)
            {
                FromHold = false;
                return;
            }
            KeyClick?.Invoke(this, e);
        }
        private void Button_Hold(object sender, RoutedEventArgs e)
        {
            // The FromHold check stops a second hold from firing before the pending click has
            // reset the flag.
            if (KeyHold != null && !FromHold)
            {
                FromHold = true;
                KeyHold(this, e);
            }
        }

        
        private void btTheButton_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            var digit = this.Digit;

            // Start and Cancel take the same lock, so a release cannot interleave with starting
            // the timer.
            lock (vsn.ng.synchronization)
            {
                vsn.ng.logtrace.Trace($"btTheButton_PointerPressed: {digit}");
                // The pointer args are passed as the client reference and come back to Expired,
                // which forwards them to KeyHold.
                vsn.ng.timersv2.Start(1000, this, e, ref _TimerSystemReference);
            }
        }

        private void btTheButton_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                if (_TimerSystemReference != null)
                {
                    vsn.ng.timersv2.Cancel(_TimerSystemReference);
                    _TimerSystemReference = null;
                }
            }
        }

        void ITimers.Expired(object SystemReference, object ClientReference)
        {
            _TimerSystemReference = null;
            FromHold = KeyHold != null; // only a key with a hold action swallows its click
            PointerRoutedEventArgs routedEventArgs = ClientReference as PointerRoutedEventArgs;
            // The hold is raised via UIDispatcher rather than directly inside the timer callback.
            UIDispatcher.ExecuteAsync(() => ExecuteKeyHold(routedEventArgs));
        }

        public void ExecuteKeyHold(PointerRoutedEventArgs e)
        {
            KeyHold?.Invoke(this, e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            using var ft = CLogTrace.FunctionEntry();
            // Loaded can occur more than once, and the flag keeps the handlers from being added
            // twice.
            if (!_handlersAdded)
            {
                // The true argument delivers pointer events even after the button has marked them
                // handled, which a Button does for presses.
                btTheButton.AddHandler(UIElement.PointerPressedEvent,
                          new PointerEventHandler(btTheButton_PointerPressed), true);
                btTheButton.AddHandler(UIElement.PointerReleasedEvent,
                          new PointerEventHandler(btTheButton_PointerReleased), true);
                _handlersAdded = true;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            using var ft = CLogTrace.FunctionEntry();
            // A new delegate over the same method compares equal, so this removes the handler
            // added on Loaded.
            btTheButton.RemoveHandler(UIElement.PointerPressedEvent,
                          new PointerEventHandler(btTheButton_PointerPressed));
            btTheButton.RemoveHandler(UIElement.PointerReleasedEvent,
                          new PointerEventHandler(btTheButton_PointerReleased));
            _handlersAdded = false;
        }
    }
}
