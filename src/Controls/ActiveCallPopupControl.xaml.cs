/*
 * A single popup instance tracks one active call, either a Voip or a Callback. Show subscribes to
 * the call's StateChanged event and starts a timer whose ITimers.Expired callback keeps refreshing
 * the status text. When the call reaches its end state, the state handler unsubscribes, cancels
 * the timer, shows the end description in error colours and sets _Call to null. A later tap then
 * only closes the popup; while _Call is still set, a tap navigates to the page matching the call
 * type and closes. Close undoes the subscriptions and the timer, and every UI change from these
 * callbacks is queued through UIDispatcher.ExecuteAsync.
 */
using System;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Vsn.Ng.LogTrace;
using Vsn.Ng.TimersV2;
using Vsn.Vccb.Session.Call;
using WelbeTix.Code;


namespace WelbeTix.Controls
{
    // Kontrola, ktore je stale sputena pocas trvania hovoru
    public sealed partial class ActiveCallPopupControl : UserControl, ITimers
    {
        /// <summary>
        /// Created on first use of the type. The private constructor reads App.m_window.Bounds, so
        /// the main window must exist before Instance is first touched.
        /// </summary>
        public static readonly ActiveCallPopupControl Instance = new ActiveCallPopupControl();

        public double PopupHorizontalOffset { private set; get; }

        /// <summary>
        /// Holds the Voip or Callback passed to Show; null means no live call, either because it
        /// ended or the popup was closed.
        /// </summary>
        object _Call = null;
        /// <summary>
        /// Timer handle filled by Start and passed by ref to Cancel.
        /// </summary>
        object _SystemReferenceTimer = null;

        private ActiveCallPopupControl()
        {
            this.InitializeComponent();
            // Window width minus grid width minus the left and right border thickness puts the
            // popup against the window's right edge, e.g. 1000 - 300 - (1 + 1) = 698. It is
            // computed once, so later window resizes are not reflected.
            PopupHorizontalOffset = App.m_window.Bounds.Width - Grid.Width - (Border.BorderThickness.Left + Border.BorderThickness.Right);
            this.DataContext = this;
        }

        public void Show(object call)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                // Closing first detaches the previous call's handler and timer before new ones are
                // attached to the next call.
                if (Popup.IsOpen)
                {
                    this.Close();
                }

                // Clears the error look left behind by a previously ended call.
                Error = false;
                _Call = call;

                if (_Call is Voip VoipCall)
                {
                    VoipCall.StateChanged += VoipCall_StateChanged;
                }

                if (_Call is Callback CallbackCall)
                {
                    CallbackCall.StateChanged += CallBackCall_StateChanged;
                }

                vsn.ng.timersv2.Start(500, true, this, null, ref _SystemReferenceTimer);

                // A popup outside the visual tree needs a XamlRoot in WinUI 3; it is set only when
                // the window content is available.
                if (App.m_window?.Content?.XamlRoot != null)
                {
                    Popup.XamlRoot = App.m_window.Content.XamlRoot;
                }

                Popup.IsOpen = true;
            }
        }

        public bool Error
        {
            set
            {
                if (value == true)
                {
                    tbStatus.Foreground = new SolidColorBrush((Windows.UI.Color)Application.Current.Resources["VsnErrorTextColor"]);
                    Grid.Background = (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["VsnErrorBackgroundBrush"];
                }
                else
                {
                    tbStatus.Foreground = new SolidColorBrush((Windows.UI.Color)Application.Current.Resources["VsnButtonBackgroundColor"]);
                    Grid.Background = (Brush)Application.Current.Resources["VsnBackgroundBrush"];
                }
            }
        }

        /// <summary>
        /// Acts only on Disconected. The handler removes itself, so the end is handled once, and
        /// the description is computed before the UI work is queued.
        /// </summary>
        private void CallBackCall_StateChanged(object sender, EventArgs e)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Callback Call = sender as Callback;
                if (Call.CurrentState == Callback.StateEnum.Disconected)
                {
                    Call.StateChanged -= CallBackCall_StateChanged;
                    string EndDescription = Misc.CallBackCallStateToReadableString(Call);
                    vsn.ng.timersv2.Cancel(ref _SystemReferenceTimer);

                    UIDispatcher.ExecuteAsync(() =>
                    {
                        Error = true;
                        tbStatus.Text = EndDescription;
                    });

                    // With _Call null, a tap on the ended popup just closes it instead of
                    // navigating.
                    _Call = null;
                }
            }
        }

        private void VoipCall_StateChanged(object sender, EventArgs e)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Voip Call = sender as Voip;
                // Same end handling as for callbacks, triggered by the Closed state.
                if (Call.CurrentState == Voip.StateEnum.Closed)
                {
                    Call.StateChanged -= VoipCall_StateChanged;
                    string EndDescription = Misc.CallStateToReadableString(Call);
                    vsn.ng.timersv2.Cancel(ref _SystemReferenceTimer);

                    UIDispatcher.ExecuteAsync(() =>
                    {
                        Error = true;
                        tbStatus.Text = EndDescription;
                    });

                    _Call = null;
                }
            }
        }

        public void Close()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                // Does nothing when the popup is not open.
                if (Popup.IsOpen)
                {
                    if (_Call is Voip VoipCall)
                    {
                        VoipCall.StateChanged -= VoipCall_StateChanged;
                    }

                    if (_Call is Callback CallbackCall)
                    {
                        CallbackCall.StateChanged -= CallBackCall_StateChanged;
                    }

                    if (_SystemReferenceTimer != null)
                    {
                        vsn.ng.timersv2.Cancel(ref _SystemReferenceTimer);
                    }

                    Popup.IsOpen = false;
                    _Call = null;
                }
            }
        }

        private void Grid_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Holds the shared vsn.ng.synchronization lock while reading _Call, so the choice
            // between closing and navigating is serialised with other code that takes the same
            // lock.
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (_Call == null)
                    {
                        this.Close();
                    }
                    else
                    {
                        CloseAndGoToActiveCallPage();
                    }
                }
            }
        }

        private void Grid_PointerReleased(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
        }

        private void CloseAndGoToActiveCallPage()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                // Requires _Call to be non-null, which Grid_Tapped checks. The exact type
                // comparison means a subclass of Voip or Callback matches neither branch, and then
                // only Close runs.
                if (_Call.GetType() == typeof(Voip))
                {
                    UIDispatcher.ExecuteAsync(() =>
                    {
                        Type NavigationPage = typeof(Pages.ActiveCallPage);
                        Pages.ActiveCallPage.NavigationParameter NavigationParameter = new Pages.ActiveCallPage.NavigationParameter();
                        NavigationParameter.Call = _Call as Voip;
                        Misc.Navigate(NavigationPage, NavigationParameter);
                    });
                }
                else if (_Call.GetType() == typeof(Callback))
                {
                    UIDispatcher.ExecuteAsync(() =>
                    {
                        Type NavigationPage = typeof(Pages.ActiveCallBackPage);
                        Pages.ActiveCallBackPage.NavigationParameter NavigationParameter = new Pages.ActiveCallBackPage.NavigationParameter();
                        NavigationParameter.Call = _Call as Callback;
                        Misc.Navigate(NavigationPage, NavigationParameter);
                    });
                }

                this.Close();
            }
        }

        /// <summary>
        /// Runs on each timer expiry. A connected call shows "Connected: " followed by its
        /// ConnectDuration, and any other state shows the readable state text. If _Call is neither
        /// type, including null, Status stays empty.
        /// </summary>
        void ITimers.Expired(object SystemReference, object ClientReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Voip VoipCall = _Call as Voip;
                Callback CallbackCall = _Call as Callback;

                string Status = "";
                if (VoipCall is Voip CurrentVoipCall)
                {
                    Voip.StateEnum CurrentState = CurrentVoipCall.CurrentState;
                    if (CurrentState == Voip.StateEnum.Connected)
                    {
                        Status = "Connected: " + CurrentVoipCall.ConnectDuration;
                    }
                    else
                    {
                        Status = Misc.CallStateToReadableString(CurrentVoipCall);
                    }
                }

                if (CallbackCall is Callback CurrentCallbackCall)
                {
                    Callback.StateEnum CurrentState = CurrentCallbackCall.CurrentState;
                    if (CurrentState == Callback.StateEnum.Connected)
                    {
                        Status = "Connected: " + CurrentCallbackCall.ConnectDuration;
                    }
                    else
                    {
                        Status = Misc.CallBackCallStateToReadableString(CurrentCallbackCall);
                    }
                }

                UIDispatcher.ExecuteAsync(() =>
                {
                    this.tbStatus.Text = Status;
                });
            }
        }
    }
}
