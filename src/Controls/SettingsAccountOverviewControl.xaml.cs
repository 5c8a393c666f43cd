/*
 * A WinUI user control that shows the signed-in account's name, provider, caller ID and balance,
 * and offers actions to buy credit, sign out and add a caller ID. Each display property has a
 * write-only setter that rebuilds the inline runs of its text block as a bold label followed by a
 * value. The balance handler and the auto-login callback may run off the UI thread, so they send
 * their UI work through UIDispatcher. Buying credit starts an AutoLogin, and its completion either
 * opens the returned address in the system browser or shows an error dialog. Signing out asks for
 * confirmation first, then ends active calls, logs off the account and clears the stored password
 * hash.
 */
namespace WelbeTix.Controls
{
    using Microsoft.UI.Text;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using System;
    using System.Linq;
    using WelbeTix.Code;
    using Vsn.Ng.Connections.AutoLogin;
    using Vsn.Ng.LogTrace;
    using Vsn.SocketClient;
    using Vsn.Vccb;
    using Windows.System;

    public sealed partial class SettingsAccountOverviewControl : UserControl
    {
        #region Members

        /// <summary>
        /// The constructor assigns each new instance here, so this field holds the most recently
        /// constructed control.
        /// </summary>
        public static SettingsAccountOverviewControl settingsAccountOverViewControl;
        public delegate void CallerIdHyperlinkClickHandler(object sender);
        /// <summary>
        /// AddCallerId_Click raises this event without a null check, so a handler must be attached
        /// before the link is clicked.
        /// </summary>
        public event CallerIdHyperlinkClickHandler CallerIdHyperlinkClick;
        /// <summary>
        /// Because this flag is static, it is shared by all instances: while one MessageBoxRT
        /// dialog is open, further calls from any instance do nothing.
        /// </summary>
        private static bool isVisible;

        /// <summary>
        /// The value is split at the first colon only, so "Account: user:1" shows a bold "Account:
        /// " followed by "user:1". A value with no colon is shown plain, and null or empty leaves
        /// the block blank.
        /// </summary>
        public string UserName
        {
            set
            {
                this.tbAccountName.Inlines.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    // The limit of 2 keeps any later colons inside the second part instead of
                    // dropping them.
                    var data = value.Split(new char[] { ':' }, 2);
                    if (data.Length == 2)
                    {
                        this.tbAccountName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = data[0] + ": ", FontWeight = FontWeights.Bold });
                        this.tbAccountName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = data[1].TrimStart() });
                    }
                    else
                    {
                        this.tbAccountName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = value });
                    }
                }
            }
        }

        /// <summary>
        /// The formatting rules are the same as for UserName: a bold prefix before the first colon,
        /// the rest with leading spaces trimmed, and a blank block for null or empty.
        /// </summary>
        public string Provider
        {
            set
            {
                this.tbProviderName.Inlines.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    var data = value.Split(new char[] { ':' }, 2);
                    if (data.Length == 2)
                    {
                        this.tbProviderName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = data[0] + ": ", FontWeight = FontWeights.Bold });
                        this.tbProviderName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = data[1].TrimStart() });
                    }
                    else
                    {
                        this.tbProviderName.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = value });
                    }
                }
            }
        }

        public string CurrentCallerId
        {
            set
            {
                this.tbCurrentCallerId.Inlines.Clear();
                // Unlike the name fields, an empty value still shows the bold label, followed by a
                // fallback text.
                var text = string.IsNullOrEmpty(value) ? "No caller id" : value;
                this.tbCurrentCallerId.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = "Caller ID: ", FontWeight = FontWeights.Bold });
                this.tbCurrentCallerId.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = text });
            }
        }

        public string AccountBalance
        {
            set
            {
                this.tbAccountBalance.Inlines.Clear();
                var text = string.IsNullOrEmpty(value) ? "No balance info available" : value;
                this.tbAccountBalance.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = "Balance: ", FontWeight = FontWeights.Bold });
                this.tbAccountBalance.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = text });
            }
        }

        #endregion

        #region Constructor

        public SettingsAccountOverviewControl()
        {
            this.InitializeComponent();
            settingsAccountOverViewControl = this;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The amount is formatted with CurrencyToString on the calling thread, using the account's
        /// currency symbol and 2 as the last argument. The runs are then rebuilt on the UI thread
        /// in the same layout and with the same fallback as the AccountBalance setter.
        /// </summary>
        public void account_BalanceChangedEvt(decimal balance)
        {
            using (CLogTrace.FunctionEntry())
            {
                var Balance = vccb.account.CurrencyToString(vccb.account.CurrencySymbol, balance , 2);
                UIDispatcher.ExecuteAsync(() =>
                {
                    this.tbAccountBalance.Inlines.Clear();
                    this.tbAccountBalance.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = "Balance: ", FontWeight = FontWeights.Bold });
                    this.tbAccountBalance.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = string.IsNullOrEmpty(Balance) ? "No balance info available" : Balance });
                });
            }
        }

        /// <summary>
        /// Shows a dialog with one OK button when no other such dialog is open. After the dialog
        /// closes, isVisible is reset to false in every branch, so a later call can show a new
        /// dialog.
        /// </summary>
        private async void MessageBoxRT(string Title, string Content)
        {
            if (isVisible == false)
            {
                bool ok = false;
                isVisible = true;
                ContentDialog dialog = new ContentDialog
                {
                    Title = Title,
                    Content = Content,
                    PrimaryButtonText = "OK"
                };

                dialog.PrimaryButtonClick += (sender, args) => ok = true;

                // In WinUI, a ContentDialog needs its XamlRoot set before ShowAsync is called.
                dialog.XamlRoot = this.XamlRoot;
                var result = await dialog.ShowAsync();
                if (result == ContentDialogResult.Primary)
                {
                    isVisible = false;
                    return;
                }
                else
                {
                    if (ok == true)
                    {
                        isVisible = false;
                    }
                    else
                    {
                        isVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the result of the AutoLogin started by BuyCredit_Click. Any non-empty address is
        /// parsed as an absolute URI, so a relative or malformed value makes the Uri constructor
        /// throw.
        /// </summary>
        private void autologin_AutoLoginCompleted(object sender, AutoLogin.AutoLoginEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                if (e.AutoLoginUrl != string.Empty)
                {
                    Uri loginUri = new Uri(string.Format(e.AutoLoginUrl), UriKind.Absolute);
                    // Both launching the browser and showing the error dialog are queued on the UI
                    // dispatcher, because this callback may not run on the UI thread.
                    UIDispatcher.ExecuteAsync(() => this.OpenBrowserForBuyCredits(loginUri));
                }
                else
                {
                    UIDispatcher.ExecuteAsync(() => MessageBoxRT("Error", "The 'buy credit' web address could not be resolved. Please try again later."));
                }
            }
        }

        public void ContactList_Changed(object sender, EventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                var count = ContactList.Instance.Collection.Count();
                UIDispatcher.ExecuteAsync(() =>
                {
                });
            }
        }

        /// <summary>
        /// Under the shared synchronization lock, this creates and starts an AutoLogin with the
        /// saved username, password hash and product number. The outcome is handled later in
        /// autologin_AutoLoginCompleted.
        /// </summary>
        private void BuyCredit_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    var autolog = new AutoLogin(Settings.Username, Settings.PasswordHash, vccb.account.WxxProductNr);
                    autolog.AutoLoginCompleted += autologin_AutoLoginCompleted;
                    autolog.Start();
                }
            }
        }

        private async void OpenBrowserForBuyCredits(Uri loginUri)
        {
            await Launcher.LaunchUriAsync(loginUri);
        }

        /// <summary>
        /// This only opens the confirmation dialog; the actual logout work happens in that dialog's
        /// primary-button handler.
        /// </summary>
        private void SignOut_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    var Title = "Log out";
                    var Content = "Are you sure you want to log out?";

                    MessageBoxRTLogout(Title, Content);
                }
            }
        }

        /// <summary>
        /// Choosing "Yes" runs the logout sequence inside the PrimaryButtonClick handler, and
        /// choosing "No" closes the dialog without any effect.
        /// </summary>
        private async void MessageBoxRTLogout(string Title, string Content)
        {
            bool ok = false;
            ContentDialog dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content,
                PrimaryButtonText = "Yes"
            };

            dialog.PrimaryButtonClick += (sender, args) =>
            {
                // The order is fixed: active calls are ended first, then the displayed account
                // text is cleared, and only then is the account logged off.
                ActiveCalls.Instance.EndAllActiveCalls();
                this.tbAccountName.Text = "";
                this.tbProviderName.Text = "";
                this.tbAccountBalance.Text = "";

                vccb.account.Logoff();
                Settings.PasswordHash = String.Empty; // no saving password if Log Out
                // The sign-in control's static instance may be null if that control was never
                // constructed, so it is checked before the stored password is cleared.
                if (SettingsSignInControl.settingsSignInControl != null)
                {
                    SettingsSignInControl.settingsSignInControl.UserPassword = String.Empty; // no saving password if Log Out
                }
            };

            dialog.SecondaryButtonText = "No";

            dialog.SecondaryButtonClick += (sender, args) => { return; };

            // This dialog takes its XamlRoot from the control's Content, whereas MessageBoxRT uses
            // the control's own XamlRoot.
            dialog.XamlRoot = this.Content.XamlRoot;
            var result = await dialog.ShowAsync();
        }

        /// <summary>
        /// Under the shared lock, the clicked element is passed on as the sender to the
        /// CallerIdHyperlinkClick subscribers.
        /// </summary>
        private void AddCallerId_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    CallerIdHyperlinkClick(sender);
                }
            }
        }
        #endregion Methods
    }
}
