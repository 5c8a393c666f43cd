using System;
using WelbeTix.Code;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Windows.UI.Popups;

namespace WelbeTix.Flyouts
{
    public sealed partial class AboutControl : Microsoft.UI.Xaml.Controls.UserControl, Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        public AboutControl()
        {
            this.InitializeComponent();
            this.tbVersioninfo.Text = string.Format("Version: {0}", vsn.ng.ApplicationVersion);
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            Flyout.Instance.Hide();
        }

    }


    public sealed partial class FeedbackControl : Microsoft.UI.Xaml.Controls.UserControl, Vsn.Vccb.Session.SendFeedback.ISendFeedback, Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        Vsn.Vccb.Session.SendFeedback _FeedbackSession = null;

        public FeedbackControl()
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
                {
                    this.InitializeComponent();
                    this.DataContext = this;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
                {
                    if (WelbeTix.Code.Settings.Username.Length > 0)
                    {
                        this.tbUsername.Text = WelbeTix.Code.Settings.Username;
                    }
                    Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateNormal", true);
                }
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
                {
                    if (null != _FeedbackSession)
                    {
                        this.Clear();
                        _FeedbackSession.Cancel();
                        _FeedbackSession = null;
                        Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateNormal", true);
                    }
                }
            }
        }

        private void Clear()
        {
            this.tbDescription.Text = "";
            this.tbUsername.Text = "";
            this.cbIssueType.SelectedItem = null;
        }

        private void EnableSendButtonIfDataIsValid()
        {
            this.btnSend.IsEnabled = false;

            if (this.tbUsername.Text.Length == 0)
            {
                return;
            }

            if (this.cbIssueType.SelectedItem == null)
            {
                return;
            }

            if (this.tbDescription.Text.Length < 10)
            {
                return;
            }

            this.btnSend.IsEnabled = true;
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
                {

                    if (null != _FeedbackSession)
                    {
                        this.Clear();
                        _FeedbackSession.Cancel();
                        _FeedbackSession = null;
                    }

                    Clear();

                    Flyout.Instance.Hide();
                }
            }
        }

        private void SendFeedbackButton_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
                {
                    Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateSending", true);
                    _FeedbackSession = new Vsn.Vccb.Session.SendFeedback(Vsn.Vccb.vccb.connection);
                    if (false == _FeedbackSession.Start(this.tbUsername.Text, this.cbIssueType.SelectedIndex, this.tbDescription.Text, this))
                    {
                        _FeedbackSession = null;
                        Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateFailed", true);
                    }
                }
            }
        }

        private void SendViaMailButton_Click(object sender, RoutedEventArgs e)
        {
            this.SendMail();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Clear();
            Flyout.Instance.Hide();
        }

        private async void SendMail()
        {
            int appType;
            switch (vsn.ng.ApplicationName)
            {
                case "WelbeTix":
                    appType = 1;
                    break;
                case "SoftDialer":
                    appType = 3;
                    break;
                case "MobiCalls":
                    appType = 6;
                    break;
                default:
                    throw new Exception("Cannot send feedback form.");
            }

            string mailContent;
            mailContent = string.Format("# DO NOT EDIT THIS MAIL BY HAND #" + "\n" +
                                "[Platform]:({0})" + "\n" +
                                "[AppType]:({1})" + "\n" +
                                "[AppVersion]:\"{2}.{3} build {4}\"" + "\n" +
                                "[AppDesciption]:\"{5}\"" + "\n" +
                                "[DeviceModel]:\"{6} {7}\"" + "\n" +
                                "[DeviceVersion]:\"{8}\"" + "\n" +
                                "[Username]:\"{9}\"" + "\n" +
                                "[IssueType]:({10})" + "\n" +
                                "[Feedback]:{11}" + "\n" +
                                "# DO NOT EDIT THIS MAIL BY HAND #" + "\n",
                                10,
                                appType,
                                vsn.ng.ApplicationMajorVersion, vsn.ng.ApplicationMinorVersion, vsn.ng.ApplicationBuildNumber,
                                vsn.ng.ApplicationName,
                                ((Vsn.Vccb.IMisc)WelbeTix.Vccb.Implementation.Misc.Instance).GetDeviceManufacturer(), ((Vsn.Vccb.IMisc)WelbeTix.Vccb.Implementation.Misc.Instance).GetDeviceModel(),
                                ((Vsn.Vccb.IMisc)WelbeTix.Vccb.Implementation.Misc.Instance).GetOsVersion(),
                                this.tbUsername.Text,
                                this.cbIssueType.SelectedIndex,
                                this.tbDescription.Text);

            string issueType = "Not listed";
            ComboBoxItem item = this.cbIssueType.SelectedItem as ComboBoxItem;

            if (null != item)
            {
                issueType = item.Content.ToString();
            }

            var uri = new Uri(
                string.Format("mailto:" +
                                        "?to={0}" +
                                        "&subject={1}" +
                                        "&body={2}",
                                        (string)Application.Current.Resources["TechSupportTo"],
                                                 Uri.EscapeDataString(string.Format("User:{0}, Feedbackissue: {1}", this.tbUsername.Text, issueType)),
                                                 Uri.EscapeDataString(mailContent))
                );
            bool result = await Windows.System.Launcher.LaunchUriAsync(uri); // Invoke the mail program and pass data to it
            if (!result)
            {
                Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateFailed", true);
                return;
            }

            this.tbUsername.Text = "";
            this.tbDescription.Text = "";
            this.cbIssueType.SelectedItem = null;
            Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateDone", true);
        }

        #region ISendFeedback interface

        void Vsn.Vccb.Session.SendFeedback.ISendFeedback.Success() 
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
            {
                _FeedbackSession = null;
                WelbeTix.Code.UIDispatcher.ExecuteAsync(
                delegate ()
                {
                    Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateDone", true);
                    this.Clear();
                });
            }
        }

        void Vsn.Vccb.Session.SendFeedback.ISendFeedback.Failed(string Error) 
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry())
            {
                _FeedbackSession = null;
                WelbeTix.Code.UIDispatcher.ExecuteAsync(
                delegate ()
                {
                    Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "StateFailed", true);
                });            
            }
        }

        #endregion

        private void SetFocusToButtonToHideOnScreenKeyboard(object sender, TappedRoutedEventArgs e)
        {
            btnBack.Focus(FocusState.Programmatic);
        }

        private void cbIssueType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnableSendButtonIfDataIsValid();
        }

        private void tbUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableSendButtonIfDataIsValid();
        }

        private void tbDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            EnableSendButtonIfDataIsValid();
        }

        public bool InputIsValid
        {
            get { return (bool)GetValue(InputIsValidProperty); }
            set { SetValue(InputIsValidProperty, value); }
        }

        public static readonly DependencyProperty InputIsValidProperty =
            DependencyProperty.Register("InputIsValid", typeof(bool), typeof(FeedbackControl), new PropertyMetadata(false));
    }

    class Flyout
    {
        private WelbeTix.Code.SettingsFlyout _About;
        private WelbeTix.Code.SettingsFlyout _Feedback;

        private static Flyout _instance = new Flyout();

        internal static Flyout Instance
        {
            get { return _instance; }
        }

        public void ShowAbout()
        {
            if (null == _About)
            {
                _About = new WelbeTix.Code.SettingsFlyout(new AboutControl());
            }
            _About.Show();
        }

        public void ShowFeedback()
        {
            if (null == _Feedback)
            {
                _Feedback = new WelbeTix.Code.SettingsFlyout(new FeedbackControl());
            }
            _Feedback.Show();
        }

        public void Hide()
        {
            if (null != _Feedback)
            {
                _Feedback.Hide();
            }

            if (null != _About)
            {
                _About.Hide();
            }
        }
    }
}
