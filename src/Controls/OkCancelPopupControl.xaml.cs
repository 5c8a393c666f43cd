/*
 * Shows a full-window modal popup with Ok and Cancel buttons and hands the caller an
 * IAsyncOperation that finishes when the popup closes. ShowAsync sizes the popup to the window,
 * hooks window-resize and on-screen-keyboard events, opens the popup, focuses Cancel and stores a
 * new operation object. Close undoes those subscriptions, hides the popup, fires the operation's
 * Completed handler and clears it. The public Result field tells the caller which button was
 * pressed. Calls must alternate ShowAsync then Close, or an InvalidOperationException is thrown.
 */
using System;
using System.Runtime.InteropServices;
using Windows.Foundation;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace WelbeTix.Controls
{
    public sealed partial class OkCancelPopupControl : UserControl
    {
        /// <summary>
        /// Non-null exactly while the popup is shown, so ShowAsync and Close use it as the
        /// open/closed flag.
        /// </summary>
        private OkCancelPopupShowAsyncOperation _Action;
        /// <summary>
        /// Starts as Cancel, and each button handler sets it before Close, so callers read it once
        /// Completed fires.
        /// </summary>
        public EResult Result = EResult.Cancel;

        public enum EResult { Cancel, Ok };

        /// <summary>
        /// Refetched from the current view on each SubscribeToInputPane call; ShowingHandler reads
        /// its occluded rectangle.
        /// </summary>
        InputPane input;
        public string Title { get; set; }
        public string Message { get; set; }

        public OkCancelPopupControl(string title, string message)
        {
            // Initialize the data context for binding
            this.InitializeComponent();
            this.Title = title;
            this.Message = message;
            // Binding to the control itself lets the XAML show Title and Message, which are set
            // just before and raise no change notification.
            this.DataContext = this;
        }

        // Function to get the popup to show as a dialog
        public IAsyncOperation<IUICommand> ShowAsync()
        {
            if (_Action != null)
            {
                // A second ShowAsync before Close would attach the event handlers twice and
                // replace the pending operation.
                throw new InvalidOperationException();
            }

            // Go full screen
            Canvas.SetLeft(this.Popup, 0.0);
            Canvas.SetTop(this.Popup, 0.0);

            App.m_window.SizeChanged += Current_SizeChanged;
            SubscribeToInputPane(true);

            // Sizes the popup before it opens; later window resizes go through
            // Current_SizeChanged.
            UpdateSize();

            // Show the popup
            this.Popup.IsOpen = true;

            // Initial focus is cancel button
            this.btnCancel.Focus(FocusState.Programmatic);

            // Through the UI dispatcher, a view that is not full screen and is under 500 wide, say
            // 400, is asked to resize to 800 by 600. A COMException with that one HResult is
            // ignored and any other error propagates.
            WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
            {
                try
                {
                    Windows.UI.ViewManagement.ApplicationView appView = Windows.UI.ViewManagement.ApplicationView.GetForCurrentView();
                    if (!appView.IsFullScreenMode)
                    {
                        Rect visible = appView.VisibleBounds;
                        if (visible.Width < 500.0)
                        {
                            appView.TryResizeView(new Size(800.0f, 600.0f));
                        }
                    }
                }
                catch (COMException e) when (e.HResult == -2147023728)
                {
                }
            });

            // Return a new async operation for the caller to wait on
            return _Action = new OkCancelPopupShowAsyncOperation();
        }

        public void Close()
        {
            if (_Action == null)
            {
                throw new InvalidOperationException();
            }

            // Clean up event handlers that we attached during operation
            App.m_window.SizeChanged -= Current_SizeChanged;
            // Must mirror the subscriptions made in ShowAsync, or the handlers keep resizing a
            // closed popup.
            SubscribeToInputPane(false);

            // Close popup and release the action's handle on this popup
            this.Popup.IsOpen = false;
            // Raises the caller's Completed handler with AsyncStatus.Completed; clearing _Action
            // afterward lets ShowAsync run again.
            _Action.Close();
            _Action = null;
        }

        private void UpdateSize()
        {
            this.Grid.Width = this.Popup.Width = App.m_window.Bounds.Width;
            this.Grid.Height = this.Popup.Height = App.m_window.Bounds.Height;
        }

        private void Current_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            UpdateSize();
        }

        private void Grid_KeyDown(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                // Enter dismisses with the Cancel result, not Ok, and is marked handled so it goes
                // no further.
                btnCancel_Click(sender, e);
                e.Handled = true;
            }
        }

        public void SubscribeToInputPane(bool subscribe)
        {
            input = InputPane.GetForCurrentView();
            if (subscribe)
            {
                input.Showing += ShowingHandler;
                input.Hiding += HidingHandler;
            }
            else
            {
                input.Showing -= ShowingHandler;
                input.Hiding -= HidingHandler;
            }
        }

        void ShowingHandler(InputPane sender, InputPaneVisibilityEventArgs e)
        {
            // Shrinks the height by the keyboard's occluded area, so a window 800 high with a
            // keyboard 300 high gives 500, keeping the content above the keyboard.
            this.Grid.Height = this.Popup.Height = App.m_window.Bounds.Height - input.OccludedRect.Height;
        }

        void HidingHandler(InputPane sender, InputPaneVisibilityEventArgs e)
        {
            // Restores the full window height when the keyboard hides; the width is never touched
            // here.
            this.Grid.Height = this.Popup.Height = App.m_window.Bounds.Height;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Result = EResult.Ok;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = EResult.Cancel;
            Close();
        }

        // Async operation these functions return
        private class OkCancelPopupShowAsyncOperation : IAsyncOperation<IUICommand>
        {
            #region Fake Async Operation - this just does nothing really, except tell the
            // caller it's done with the help of close and cancel.
            private IUICommand _result;

            /// <summary>
            /// Set by the awaiting caller; Cancel and Close both invoke it directly.
            /// </summary>
            public AsyncOperationCompletedHandler<IUICommand> Completed { get; set; }

            internal void SetResult(IUICommand result)
            {
                _result = result;
            }

            public IUICommand GetResults()
            {
                return _result;
            }

            public void Cancel()
            {
                // Reports Canceled through the same handler Close uses, without hiding the popup.
                Completed(this, AsyncStatus.Canceled);
            }

            public void Close()
            {
                Completed(this, AsyncStatus.Completed);
            }

            public Exception ErrorCode { get; set; }

            public uint Id { get; set; }

            public AsyncStatus Status { get; set; }
            #endregion

            public OkCancelPopupShowAsyncOperation()
            {
            }
        }
    }
}
