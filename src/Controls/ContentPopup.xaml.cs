using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Controls
{
    /// <summary>
    /// Modal sign-in popup over the whole window: user name (pre-filled) and password, Connect or Cancel.
    /// Show it with <see cref="ShowAsync"/>; when the awaited task completes, <see cref="Result"/> tells
    /// the choice and <see cref="Username"/> / <see cref="Password"/> hold what was entered.
    /// </summary>
    public sealed partial class ContentPopup : UserControl
    {
        public enum EResult { Connect, Cancel };

        private TaskCompletionSource _Closed;

        public ContentPopup(string username)
        {
            this.InitializeComponent();
            tbUsername.Text = username ?? "";
        }

        /// <summary>The button the popup was closed with; Cancel when it was closed otherwise.</summary>
        public EResult Result { get; private set; } = EResult.Cancel;

        /// <summary>The user name as entered.</summary>
        public string Username
        {
            get { return tbUsername.Text.Trim(); }
        }

        /// <summary>The password as entered, "" when none.</summary>
        public string Password
        {
            get { return pbPassword.Password; }
        }

        /// <summary>
        /// Shows the popup over the main window; the task completes when the popup is closed.
        /// </summary>
        public Task ShowAsync()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (_Closed != null)
                {
                    throw new InvalidOperationException("The popup is already shown");
                }
                _Closed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                Result = EResult.Cancel;

                ThePopup.XamlRoot = App.m_window.Content.XamlRoot;
                App.m_window.SizeChanged += Window_SizeChanged;
                UpdateSize();
                ThePopup.IsOpen = true;

                // focus once the popup is shown: the password when the user name is known
                DispatcherQueue.TryEnqueue(() =>
                {
                    if (string.IsNullOrEmpty(tbUsername.Text))
                    {
                        tbUsername.Focus(FocusState.Programmatic);
                    }
                    else
                    {
                        pbPassword.Focus(FocusState.Programmatic);
                    }
                });

                return _Closed.Task;
            }
        }

        /// <summary>
        /// Closes the popup (nothing happens when it is not shown) and completes the task of <see cref="ShowAsync"/>.
        /// </summary>
        public void Close()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (_Closed == null)
                {
                    return;
                }

                App.m_window.SizeChanged -= Window_SizeChanged;
                ThePopup.IsOpen = false;

                TaskCompletionSource closed = _Closed;
                _Closed = null;
                closed.TrySetResult();
            }
        }

        private void UpdateSize()
        {
            LayoutRoot.Width = App.m_window.Bounds.Width;
            LayoutRoot.Height = App.m_window.Bounds.Height;
        }

        private void Window_SizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            UpdateSize();
        }

        private void ChooseConnect()
        {
            if (Username == "")
            {
                tbUsername.Focus(FocusState.Programmatic);
                return;
            }
            Result = EResult.Connect;
            Close();
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    ChooseConnect();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    Result = EResult.Cancel;
                    Close();
                }
            }
        }

        private void LayoutRoot_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (e.Key == Windows.System.VirtualKey.Enter)
                    {
                        e.Handled = true;
                        ChooseConnect();
                    }
                    else if (e.Key == Windows.System.VirtualKey.Escape)
                    {
                        e.Handled = true;
                        Result = EResult.Cancel;
                        Close();
                    }
                }
            }
        }
    }
}
