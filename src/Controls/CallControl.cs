using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using WelbeTix.Code;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;

namespace WelbeTix.Controls
{
    [WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.WelbeTixVtableClasses.WelbeTix_Controls_KeyControlWinRTTypeDetails))]
    public sealed class CallControl : UserControl, IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::Microsoft.UI.Xaml.Controls.Grid LayoutRoot;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::WelbeTix.Code.SimpleTile btnSMS;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::WelbeTix.Code.SimpleTileEx btnCallback;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::WelbeTix.Code.ToggleTile CallbackSelector;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::Microsoft.UI.Xaml.Controls.Primitives.Popup buttonDropDown;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::Microsoft.UI.Xaml.Controls.ListBox lvPhoneNumbers;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::WelbeTix.Code.SimpleTile btnVoipCall;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private global::Microsoft.UI.Xaml.Controls.TextBox tbPhoneNumber;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        private bool _contentLoaded;

        private List<string> VerifiedNumbers = new List<string>();

        public CallControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbPhoneNumber.Text = Settings.LastDialed;

            UpdateUIButtons();
            UpdateVerifiedNumberList();

            lock (vsn.ng.synchronization)
            {
                Vsn.Vccb.vccb.account.StateChanged += account_StateChanged;
            }
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            tbPhoneNumber.Text = string.Empty;
        }

        private void account_StateChanged(object sender, CAccount.StateChangedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                UIDispatcher.ExecuteAsync(() =>
                {
                    tbPhoneNumber.Text = Settings.LastDialed;

                    UpdateUIButtons();
                    UpdateVerifiedNumberList();
                });
            }
        }

        private void UpdateVerifiedNumberList()
        {
            VerifiedNumbers.Clear();

            foreach (Vsn.Vccb.Account.Profile.PhoneNrInfo phoneNr in Vsn.Vccb.vccb.account.PhoneNrs)
            {
                if (phoneNr.Verified)
                {
                    VerifiedNumbers.Add(phoneNr.PhoneNr);
                }
            }

            if (VerifiedNumbers.Count > 0)
            {
                lvPhoneNumbers.IsEnabled = true;
                UpdateUIButtons();

                lvPhoneNumbers.Items.Clear();

                foreach (string phoneNr in VerifiedNumbers)
                {
                    lvPhoneNumbers.Items.Add(phoneNr);
                }
            }
            else
            {
                UpdateUIButtons();
            }

            if (Settings.LastCallbackSelected != "" && VerifiedNumbers.Contains(Settings.LastCallbackSelected))
            {
                btnCallback.SubTitle = Settings.LastCallbackSelected;
            }
            else
            {
                btnCallback.SubTitle = "No number";
            }
        }

        private void KeyPadControl_KeyClick(object sender, string key)
        {
            tbPhoneNumber.Text += key;
            UpdateUIButtons();
        }

        private void KeyPadControl_KeyHold(object sender, string key)
        {
            tbPhoneNumber.Text += key;
            UpdateUIButtons();
        }

        private async void CallButton_Click(object sender, RoutedEventArgs e)
        {
            bool hasMicPermission = await RequestMicrophoneAccessAsync();
            if (!hasMicPermission)
                return;

            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    StartCall();
                }
            }
        }

        public void StartCall()
        {
            using (CLogTrace.FunctionEntry())
            {
                if (tbPhoneNumber.Text == "")
                {
                    MessageBoxRT("Phonenumber empty", "Please enter a phonenumber.");
                    return;
                }

                if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                {
                    if (ActiveCalls.Instance.ActiveVoipCall != null ||
                        ActiveCalls.Instance.ActiveCallBackCall != null)
                    {
                        MessageBoxRT("Call already in progress", "Please end the current call before starting a new call.");
                    }
                    else
                    {
                        Settings.LastDialed = tbPhoneNumber.Text;

                        Contact contact = ContactList.Instance.GetByPhoneNr(tbPhoneNumber.Text);

                        Misc.Navigate(typeof(Pages.ActiveCallPage),
                            new Pages.ActiveCallPage.NavigationParameter()
                            {
                                Contact = contact,
                                Destination = tbPhoneNumber.Text
                            });
                    }
                }
                else
                {
                    MessageBoxRT("Not signed in", "Please sign in first in order to make calls.");
                }
            }
        }

        private async void CallbackButton_Click(object sender, RoutedEventArgs e)
        {
            bool hasMicPermission = await RequestMicrophoneAccessAsync();
            if (!hasMicPermission)
                return;

            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        string aNr = "";
                        if (Settings.LastCallbackSelected != "" && (VerifiedNumbers.Contains(Settings.LastCallbackSelected)))
                        {
                            aNr = Settings.LastCallbackSelected;
                        }

                        if ((aNr == null || aNr == "") && CallbackSelector.IsEnabled)
                        {
                            lvPhoneNumbers.SelectedItem = null;
                            buttonDropDown.IsOpen = true;
                            CallbackSelector.IsChecked = true;
                            return;
                        }

                        aNr = btnCallback.SubTitle;

                        string bNr = tbPhoneNumber.Text;

                        Contact contact = ContactList.Instance.GetByPhoneNr(bNr);
                        if (contact == null)
                        {
                            contact = new Contact();
                            contact.eContactType = EContactType.Unknown;
                            contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, tbPhoneNumber.Text));
                            contact.Name = tbPhoneNumber.Text;
                        }

                        if (ActiveCalls.Instance.ActiveVoipCall != null ||
                            ActiveCalls.Instance.ActiveCallBackCall != null)
                        {
                            MessageBoxRT("Call already in progress", "Please end the current call before starting a new call.");
                        }
                        else
                        {
                            Settings.LastDialed = tbPhoneNumber.Text;

                            Misc.Navigate(typeof(Pages.ActiveCallBackPage),
                                new Pages.ActiveCallBackPage.NavigationParameter()
                                {
                                    ANr = aNr,
                                    contact = contact,
                                    BNr = bNr
                                });
                        }
                    }
                    else
                    {
                        MessageBoxRT("Not signed in", "Please sign in first in order to make calls.");
                    }
                }
            }
        }

        private async void MessageBoxRT(string Title, string Content)
        {
            ContentDialog contentDialog = new ContentDialog
            {
                Title = Title,
                Content = Content,
                CloseButtonText = "OK"
            };
            contentDialog.XamlRoot = this.XamlRoot;
            ContentDialogResult result = await contentDialog.ShowAsync();
        }

        public async Task<bool> RequestMicrophoneAccessAsync()
        {
            try
            {
                var capture = new Windows.Media.Capture.MediaCapture();
                var settings = new Windows.Media.Capture.MediaCaptureInitializationSettings
                {
                    StreamingCaptureMode = Windows.Media.Capture.StreamingCaptureMode.Audio
                };

                await capture.InitializeAsync(settings);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBoxRT("Microphone Access Denied",
                    "Your app doesn't have permission to access the microphone.\nClick OK to open the microphone settings.");

                await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings:privacy-microphone"));
                return false;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    Vsn.Vccb.vccb.account.StateChanged -= account_StateChanged;
                }
            }
        }

        private void tbPhoneNumber_KeyUp(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbPhoneNumber.Text))
            {
                if (e.Key == VirtualKey.Enter)
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            StartCall();
                        }
                    }
                }
            }
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateUIButtons();
        }

        public void FocusCallButton()
        {
            btnVoipCall.Focus(Microsoft.UI.Xaml.FocusState.Keyboard);
        }

        private void CallerID_Click(object sender, RoutedEventArgs e)
        {
            Misc.Navigate(typeof(Pages.OptionsPage), null);
        }

        private void SMS_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        if (Vsn.Vccb.vccb.account.SupportedFeatures.SMS)
                        {
                            if (tbPhoneNumber.Text == "")
                            {
                                MessageBoxRT("Phone number empty", "Please enter a phonenumber.");
                            }
                            else
                            {
                                Settings.LastDialed = tbPhoneNumber.Text;

                                Contact contact = ContactList.Instance.GetByPhoneNr(tbPhoneNumber.Text);
                                if (contact != null)
                                {
                                    List<object> list = new List<object>();
                                    list.Add(contact);
                                    list.Add(tbPhoneNumber.Text);
                                    Misc.Navigate(typeof(Pages.ContactDetailsPage), list);
                                }
                                else
                                {
                                    Misc.Navigate(typeof(Pages.NonContactDetailsPage), tbPhoneNumber.Text);
                                }
                            }
                        }
                        else
                        {
                            MessageBoxRT("Not supported", "This feature is not supported by your provider.");
                        }
                    }
                    else
                    {
                        MessageBoxRT("Not signed in", "Please sign in first in order to send messages.");
                    }
                }
            }
        }

        private void UpdateUIButtons()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        bool flag = !string.IsNullOrEmpty(tbPhoneNumber.Text);

                        if (flag)
                        {
                            btnVoipCall.IsEnabled = true;
                            btnCallback.IsEnabled = true;

                            if (VerifiedNumbers.Count > 0)
                            {
                                CallbackSelector.IsEnabled = true;
                            }
                            else
                            {
                                CallbackSelector.IsEnabled = false;
                            }

                            btnSMS.IsEnabled = true;
                        }
                        else
                        {
                            btnSMS.IsEnabled = false;
                            btnVoipCall.IsEnabled = false;
                            btnCallback.IsEnabled = false;
                            CallbackSelector.IsEnabled = false;
                        }
                    }
                    else
                    {
                        btnSMS.IsEnabled = true;
                        btnVoipCall.IsEnabled = true;
                        btnCallback.IsEnabled = true;
                        CallbackSelector.IsEnabled = false;
                    }
                }
            }
        }

        private void CallbackSelector_Click(object sender, RoutedEventArgs e)
        {
            lvPhoneNumbers.SelectedItem = null;
            buttonDropDown.IsOpen = true;
        }

        private void lvPhoneNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    buttonDropDown.IsOpen = false;

                    if (lvPhoneNumbers.SelectedItem != null)
                    {
                        string aNr = lvPhoneNumbers.SelectedItem as string;
                        btnCallback.SubTitle = aNr;
                        Settings.LastCallbackSelected = aNr;
                    }
                }
            }
        }

        private void buttonDropDown_LostFocus(object sender, RoutedEventArgs e)
        {
            CallbackSelector.IsChecked = false;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Controls/CallControl.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    global::Microsoft.UI.Xaml.Controls.UserControl element1 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.UserControl>(target);
                    ((global::Microsoft.UI.Xaml.Controls.UserControl)element1).Loaded += this.UserControl_Loaded;
                    ((global::Microsoft.UI.Xaml.Controls.UserControl)element1).Unloaded += this.UserControl_Unloaded;
                    break;
                case 26:
                    this.LayoutRoot = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target);
                    break;
                case 27:
                    this.btnSMS = global::WinRT.CastExtensions.As<global::WelbeTix.Code.SimpleTile>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.btnSMS).Click += this.SMS_Click;
                    break;
                case 28:
                    this.btnCallback = global::WinRT.CastExtensions.As<global::WelbeTix.Code.SimpleTileEx>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.btnCallback).Click += this.CallbackButton_Click;
                    break;
                case 29:
                    this.CallbackSelector = global::WinRT.CastExtensions.As<global::WelbeTix.Code.ToggleTile>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.CallbackSelector).Click += this.CallbackSelector_Click;
                    break;
                case 30:
                    this.buttonDropDown = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Primitives.Popup>(target);
                    ((global::Microsoft.UI.Xaml.UIElement)this.buttonDropDown).LostFocus += this.buttonDropDown_LostFocus;
                    break;
                case 31:
                    this.lvPhoneNumbers = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ListBox>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.Selector)this.lvPhoneNumbers).SelectionChanged += this.lvPhoneNumbers_SelectionChanged;
                    break;
                case 32:
                    this.btnVoipCall = global::WinRT.CastExtensions.As<global::WelbeTix.Code.SimpleTile>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)this.btnVoipCall).Click += this.CallButton_Click;
                    break;
                case 33:
                    this.tbPhoneNumber = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    ((global::Microsoft.UI.Xaml.UIElement)this.tbPhoneNumber).KeyUp += this.tbPhoneNumber_KeyUp;
                    this.tbPhoneNumber.TextChanged += this.tbPhoneNumber_TextChanged;
                    break;
                case 37:
                    global::Microsoft.UI.Xaml.Controls.Button element37 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)element37).Click += this.ClearButton_Click;
                    break;
                case 45:
                    global::WelbeTix.Controls.KeyPadControl element45 = global::WinRT.CastExtensions.As<global::WelbeTix.Controls.KeyPadControl>(target);
                    ((global::WelbeTix.Controls.KeyPadControl)element45).KeyClick += this.KeyPadControl_KeyClick;
                    ((global::WelbeTix.Controls.KeyPadControl)element45).KeyHold += this.KeyPadControl_KeyHold;
                    break;
                case 34:
                    break;
                case 35:
                    break;
                case 36:
                    break;
            }
            this._contentLoaded = true;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2502")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
            return returnValue;
        }
    }
}
