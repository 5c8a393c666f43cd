/*
 * Shows a fixed-width pane as a light-dismiss popup that slides in from the window's right edge.
 * The constructor wraps the pane once, and each Show call sizes and positions it again.
 */
using System;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media.Animation;

namespace WelbeTix.Code
{
    public class SettingsFlyout
    {
        private Popup _popup;

        public FrameworkElement TaskPane { get; private set; }

        public SettingsFlyout(FrameworkElement taskPane)
        {
            // NaN means no explicit width was set; Show needs a numeric width to compute the
            // offset.
            if (double.IsNaN(taskPane.Width))
            {
                throw new ArgumentException("TaskPane width must be set");
            }
        
            TaskPane = taskPane;
            _popup = new Popup()
            {
                IsLightDismissEnabled = true,
                ChildTransitions = [new PaneThemeTransition()
                {
                    Edge = EdgeTransitionLocation.Right
                }],
                Child = taskPane
            };
        }

        public void Show()
        {
            TaskPane.Height = App.m_window.Bounds.Height;
            // Lines the pane's right edge up with the window's: a window width of 1200 and a pane
            // width of 400 give an offset of 800.
            _popup.HorizontalOffset = App.m_window.Bounds.Width - TaskPane.Width;

            // A popup needs a XamlRoot before it opens; it is taken from the main window's frame.
            _popup.XamlRoot = ((MainWindow)App.m_window).contenFrame!.XamlRoot;
            _popup.IsOpen = true;
        }

        public void Hide()
        {
            _popup.IsOpen = false;
        }
    }
}
