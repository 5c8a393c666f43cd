/*
 * Provides a sign-in panel that binds a username and password box to the shared account object,
 * shows its logon state and starts logon or logoff. On load it fills the boxes from the stored
 * settings, subscribes to account state changes and to edits of the boxes, and on unload it
 * removes those handlers again. A stored password hash can sit in the password box, and a flag
 * records whether the box still holds that hash, so that logon hashes only newly typed passwords.
 * State changes are applied to the controls and to the "Busy"/"Normal" visual states through the
 * UI dispatcher.
 */
using System;
namespace WelbeTix.Controls
{
	public sealed partial class SettingsSignInControl : global::Microsoft.UI.Xaml.Controls.UserControl
	{
		public delegate void LoginAttemptedHandler(global::System.Object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e);
		public event LoginAttemptedHandler LoginAttempted;
		/// <summary>
		/// True while the password box still holds the stored hash rather than typed text. Any edit
		/// of the box clears it.
		/// </summary>
		private bool _PasswordBoxIsFilledWithPasswordHash;
		/// <summary>
		/// Points at the most recently loaded instance; it is assigned in UserControl_Loaded.
		/// </summary>
		public static SettingsSignInControl settingsSignInControl;
		public string UserPassword
		{
			get
			{
				return tbPassword.Password;
			}
			set
			{
				tbPassword.Password = value;
			}
		}

		/// <summary>
		/// SetFocus moves focus only when this is true.
		/// </summary>
		public bool FocusAllowed { get; set; }
		public SettingsSignInControl()
		{
			this.InitializeComponent();
		}

		private void UserControl_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			using (Vsn.Ng.Synchronization.Lock())
			{
				using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
				{
					settingsSignInControl = this;
					tbUsername.Text = WelbeTix.Code.Settings.Username;
					if (WelbeTix.Code.Settings.PasswordHash != string.Empty)
					{
						// This runs before the PasswordChanged handler is attached further down,
						// so filling the box here does not clear the hash flag set on the next
						// line.
						tbPassword.Password = WelbeTix.Code.Settings.PasswordHash;
						_PasswordBoxIsFilledWithPasswordHash = true;
					}
					else
					{
						_PasswordBoxIsFilledWithPasswordHash = false;
					}

					lock (vsn.ng.synchronization)
					{
						// Subscribing happens before the IsLoggedOn check inside the same lock, so
						// a logon that completed before this control loaded is still shown as
						// "Signed in".
						Vsn.Vccb.vccb.account.StateChanged += account_StateChanged;
						if (Vsn.Vccb.vccb.account.IsLoggedOn) // signed in before this control loaded
						{
							tblLogonStatus.Text = "Signed in";
							Vsn.Vccb.vccb.account.CallerId = WelbeTix.Code.Settings.CallerId;
						}
					}

					tbUsername.TextChanged += tbUsername_TextChanged;
					tbPassword.PasswordChanged += tbPassword_PasswordChanged;
					SetFocus();
				}
			}

		}

		private void account_StateChanged(object sender, Vsn.Vccb.CAccount.StateChangedEventArgs e)
		{
			// Assigned inside the dispatched lambda and read there after the switch, to pick the
			// visual state once the lock is released.
			string newState = "";
			using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
			{
				// The account event may be raised off the UI thread, so every control update runs
				// inside this dispatched lambda.
				WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
				{
					lock (vsn.ng.synchronization)
					{
						using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
						{
							switch (e.NewState)
							{
								case Vsn.Vccb.CAccount.StateChangedEventArgs.StateEnum.signingIn:
									tblLogonStatus.Text = "Signing in";
									newState = "Busy";
									SignIn.IsEnabled = false;
									Vsn.Ng.LogTrace.CLogTrace.Instance.Trace("State changed into signingIn");
									break;
								case Vsn.Vccb.CAccount.StateChangedEventArgs.StateEnum.signedIn:
									tblLogonStatus.Text = "Signed in";
									newState = "Busy";
									SignIn.IsEnabled = true;
									Vsn.Vccb.vccb.account.CallerId = WelbeTix.Code.Settings.CallerId;
									Vsn.Ng.LogTrace.CLogTrace.Instance.Trace("State changed into signedIn");
									break;
								case Vsn.Vccb.CAccount.StateChangedEventArgs.StateEnum.NULL:
									tblLogonStatus.Text = "";
									newState = "Normal";
									// With no logon state, the button is enabled only when both
									// boxes hold text, matching the rule in the two change
									// handlers.
									if (tbUsername.Text != string.Empty && tbPassword.Password != string.Empty)
									{
										SignIn.IsEnabled = true;
									}
									else
									{
										SignIn.IsEnabled = false;
									}
									Vsn.Ng.LogTrace.CLogTrace.Instance.Trace("State changed into NULL");
									break;
								default:
									tblLogonStatus.Text = "";
									newState = "Normal";
									SignIn.IsEnabled = true;
									Vsn.Ng.LogTrace.CLogTrace.Instance.Trace("State changed into unknown");
									break;
							}
						}
					}
					Microsoft.UI.Xaml.VisualStateManager.GoToState(this, newState, true);
				});
			}
		}

		private void btnLogon_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			lock (vsn.ng.synchronization)
			{
				using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
				{
					// A click while the account is neither signing in nor signing out starts a
					// logon; otherwise it logs off, but only if the account is already logged on.
					if (Vsn.Vccb.vccb.state.AccountState != Vsn.Vccb.State.AccountStateEnum.signingIn && Vsn.Vccb.vccb.state.AccountState != Vsn.Vccb.State.AccountStateEnum.signingOut)
					{
						SignIn.IsEnabled = true;
						// Empty fields never reach Logon; the status text reports it instead.
						if (string.IsNullOrEmpty(tbUsername.Text) || string.IsNullOrEmpty(tbPassword.Password))
						{
							tblLogonStatus.Text = "Wrong username/password";
							vsn.ng.logtrace.Trace("Wrong username/password");
						}
						else
						{
							LoginAttempted(this, null);
							WelbeTix.Code.Settings.Username = tbUsername.Text;
							// If the box still holds the stored hash, hashing it again would
							// produce a different value, so the stored hash is reused as it
							// stands. Only typed text is MD5-hashed and lower-cased before being
							// saved.
							if (!_PasswordBoxIsFilledWithPasswordHash)
							{
								WelbeTix.Code.Settings.PasswordHash = vsn.ng.encryption.md5.Get(tbPassword.Password).Hash.ToLower();
							}
							// Logon always receives the saved username and hash, never the raw
							// password.
							Vsn.Vccb.vccb.account.Logon(WelbeTix.Code.Settings.Username, WelbeTix.Code.Settings.PasswordHash);
							WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
							{
								Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "Busy", true);
							});
							vsn.ng.logtrace.Trace("Connecting...");
						}
					}
					else
					{
						if (Vsn.Vccb.vccb.account.IsLoggedOn)
						{
							tblLogonStatus.Text = "Logging off...";
							Vsn.Vccb.vccb.account.Logoff();
							vsn.ng.logtrace.Trace("Logging off...");
						}
					}
				}
			}

		}

		private void btnFacebookLogon_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			lock (vsn.ng.synchronization)
			{
				using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
				{
					// Same state check as btnLogon_Click; outside signing in or out, it only
					// switches to "Busy" and traces.
					if (Vsn.Vccb.vccb.state.AccountState != Vsn.Vccb.State.AccountStateEnum.signingIn && Vsn.Vccb.vccb.state.AccountState != Vsn.Vccb.State.AccountStateEnum.signingOut)
					{
						SignIn.IsEnabled = true;
						WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
						{
							Microsoft.UI.Xaml.VisualStateManager.GoToState(this, "Busy", true);
						});
						vsn.ng.logtrace.Trace("Connecting...");
					}
					else
					{
						if (Vsn.Vccb.vccb.account.IsLoggedOn)
						{
							tblLogonStatus.Text = "Logging off...";
							Vsn.Vccb.vccb.account.Logoff();
							vsn.ng.logtrace.Trace("Logging off...");
						}
					}
				}
			}



		}



		private void Cancel_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			lock (vsn.ng.synchronization)
			{
				using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
				{
					Vsn.Vccb.vccb.account.CancelLogon();
				}
			}
		}

		private void tbUsername_TextChanged(object sender, Microsoft.UI.Xaml.Controls.TextChangedEventArgs e)
		{

			if (tbUsername.Text != string.Empty && tbPassword.Password != string.Empty)
			{
				SignIn.IsEnabled = true;
			}
			else
			{
				SignIn.IsEnabled = false;
			}
			// Emptying the username also clears the password. That raises PasswordChanged, which
			// resets the hash flag, so a stored hash cannot be reused under a new username.
			if (tbUsername.Text == string.Empty && tbPassword.Password != string.Empty)
			{
				tbPassword.Password = string.Empty;
			}
		}

		private void tbPassword_PasswordChanged(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			// Any change, typed or set in code after loading, means the box no longer holds the
			// stored hash.
			_PasswordBoxIsFilledWithPasswordHash = false;
			if (tbUsername.Text != string.Empty && tbPassword.Password != string.Empty)
			{
				SignIn.IsEnabled = true;
			}
			else
			{
				SignIn.IsEnabled = false;
			}
		}

		private void LayoutRoot_KeyDown(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
		{
			// Enter anywhere in the layout acts like clicking the logon button and is marked
			// handled. Other keys only refresh the Caps Lock hint.
			if (e.Key == Windows.System.VirtualKey.Enter)
			{
				btnLogon_Click(sender, e);
				e.Handled = true;
			}
			CapsLockToolTip();
		}

		private void tbPassword_Focus(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			CapsLockToolTip();
		}

		private void CapsLockToolTip()
		{
			// Caps Lock counts as on when the Locked bit is set in the key state flags, regardless
			// of whether the key is held down.
			bool capsLock = (Microsoft.UI.Input.InputKeyboardSource.GetKeyStateForCurrentThread(Windows.System.VirtualKey.CapitalLock) & Windows.UI.Core.CoreVirtualKeyStates.Locked) == Windows.UI.Core.CoreVirtualKeyStates.Locked;
			// The hint is shown only while the password box has focus and Caps Lock is on. In
			// every other case it is closed.
			if (capsLock && tbPassword.FocusState != Microsoft.UI.Xaml.FocusState.Unfocused)
			{
				CapsLockIsOn.IsEnabled = true;
				CapsLockIsOn.IsOpen = true;
			}
			else
			{
				if (!capsLock || tbPassword.FocusState == Microsoft.UI.Xaml.FocusState.Unfocused)
				{
					CapsLockIsOn.IsEnabled = false;
					CapsLockIsOn.IsOpen = false;
				}
			}
		}

		private async void btnSignup_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			System.Uri uri;
			lock (vsn.ng.synchronization)
			{
				uri = new System.Uri(string.Format("http://www.{0}.com/home#home-signup", vsn.ng.ApplicationName));
			}
			var success = await Windows.System.Launcher.LaunchUriAsync(uri);
		}

		private void UserControl_Unloaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
		{
			lock (vsn.ng.synchronization)
			{
				using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
				{
					// These removals mirror the subscriptions made in UserControl_Loaded, so a
					// later load does not attach each handler twice.
					Vsn.Vccb.vccb.account.StateChanged -= account_StateChanged;
					tbUsername.TextChanged -= tbUsername_TextChanged;
					tbPassword.PasswordChanged -= tbPassword_PasswordChanged;
				}
			}

		}
		public void SetFocus()
		{
			using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
			{
				if (FocusAllowed)
				{
					// Focus goes to the first empty stored field: the username if none is saved,
					// else the password if no hash is saved. If both are saved, focus is left
					// unchanged.
					if (WelbeTix.Code.Settings.Username == string.Empty)
					{
						tbUsername.Focus(Microsoft.UI.Xaml.FocusState.Programmatic);
					}
					else if (WelbeTix.Code.Settings.PasswordHash == string.Empty)
					{
						tbPassword.Focus(Microsoft.UI.Xaml.FocusState.Programmatic);
					}
				}
			}
		}
	}
}
