using System;
using System.Collections.Generic;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Common
{
    /// <summary>
    /// Base class of the app's pages (the Windows 8 template's LayoutAwarePage, on WinUI):
    /// <list type="bullet">
    /// <item>calls <see cref="LoadState"/> with the parameter of <see cref="Frame.Navigate(Type, object)"/> from
    /// <see cref="OnNavigatedTo"/>, i.e. before the page's Loaded event, and <see cref="SaveState"/> from
    /// <see cref="OnNavigatedFrom"/>;</item>
    /// <item>offers <see cref="GoBack"/> as the Click handler of the pages' back buttons;</item>
    /// <item>goes back / forward in the frame on the mouse's XButton1 / XButton2.</item>
    /// </list>
    /// </summary>
    public class LayoutAwarePage : Page
    {
        public LayoutAwarePage()
        {
            // handledEventsToo: the mouse buttons navigate wherever on the page they are pressed
            AddHandler(PointerPressedEvent, new PointerEventHandler(LayoutAwarePage_PointerPressed), true);
        }

        #region Navigation

        /// <summary>
        /// Whether the mouse's XButton1 / XButton2 navigate back / forward. The call pages switch it off
        /// (<see cref="LayoutAwarePageNoGoBack"/>): they leave themselves.
        /// </summary>
        protected virtual bool NavigatesOnMouseButtons
        {
            // The base handler returns early when this is false, before reading any button.
            get { return true; }
        }

        /// <summary>
        /// Populates the page with content passed during navigation.
        /// </summary>
        /// <param name="navigationParameter">The parameter value passed to <see cref="Frame.Navigate(Type, object)"/>
        /// when this page was requested.</param>
        /// <param name="pageState">Saved page state; no page keeps any, so it is null.</param>
        protected virtual void LoadState(object navigationParameter, Dictionary<string, object> pageState)
        {
        }

        /// <summary>
        /// Preserves the state of this page when it is left.
        /// </summary>
        /// <param name="pageState">An empty dictionary to be populated with the page's state.</param>
        protected virtual void SaveState(Dictionary<string, object> pageState)
        {
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Page loading and saving run under the shared lock, like the other handlers.
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // No page state is kept, so null is always passed.
                    LoadState(e.Parameter, null);
                }
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // A fresh dictionary is passed each time, and whatever is put into it is
                    // discarded.
                    SaveState(new Dictionary<string, object>());
                }
            }
        }

        /// <summary>
        /// Goes back in the frame when it can; the Click handler of the pages' back buttons.
        /// </summary>
        protected void GoBack(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // Frame is null when the page is not hosted in a frame. A page with no history
                    // leaves the button a no-op.
                    if (Frame != null && Frame.CanGoBack)
                    {
                        Frame.GoBack();
                    }
                }
            }
        }

        private void LayoutAwarePage_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (!NavigatesOnMouseButtons)
                    {
                        return;
                    }

                    PointerPointProperties properties = e.GetCurrentPoint(this).Properties;
                    // A press that combines X buttons with left, right or middle does not
                    // navigate.
                    if (properties.IsLeftButtonPressed || properties.IsRightButtonPressed || properties.IsMiddleButtonPressed)
                    {
                        return;
                    }

                    // Each flag is copied into a local so the queued lambda sees the state at
                    // press time, not later.
                    bool backPressed = properties.IsXButton1Pressed;
                    bool forwardPressed = properties.IsXButton2Pressed;
                    // Navigation happens only when exactly one X button is down. Both or neither
                    // pressed does nothing.
                    if (backPressed != forwardPressed)
                    {
                        // Navigate after the page's own PointerPressed handlers: they mark the navigation as a
                        // mouse-button one for their Frame.Navigating checks.
                        DispatcherQueue.TryEnqueue(() => NavigateOnMouseButton(backPressed));
                    }
                }
            }
        }

        private void NavigateOnMouseButton(bool back)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (Frame == null || !ReferenceEquals(Frame.Content, this))
                    {
                        return;         // the page has been left meanwhile
                    }

                    // Back or forward with no history entry does nothing.
                    if (back)
                    {
                        if (Frame.CanGoBack)
                        {
                            Frame.GoBack();
                        }
                    }
                    else if (Frame.CanGoForward)
                    {
                        Frame.GoForward();
                    }
                }
            }
        }

        #endregion
    }
}
