/*
 * Runs one phone-number verification on this page. The navigation parameter supplies the phone
 * entry and the method: a narrator call, an SMS, or a code the user already has. LoadState shows
 * the matching grid and starts a request for the first two methods. btnRedial_Click either asks
 * for a new code or sends the typed one. Results come back through the INarrator, ISms and
 * IValidateCode callbacks, which move onto the UI dispatcher, update the button titles, show
 * dialogs and clear the handle they belong to. pageRoot_Unloaded cancels any request whose handle
 * is still set, and most entry points lock vsn.ng.synchronization.
 */
using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;
using Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer;

namespace WelbeTix.Pages
{
    public sealed partial class CallerIdVerificationInProgressPage : WelbeTix.Common.LayoutAwarePage, INarrator, ISms, IValidateCode
    {
        /// <summary>
        /// Phone entry under verification. It is also passed as the client reference to each
        /// service Start call, so the callbacks receive the same object back.
        /// </summary>
        private Vsn.Vccb.Account.Profile.PhoneNrInfo _pni;
        /// <summary>
        /// Chosen method. It decides which grid is visible, which branch btnRedial_Click takes, and
        /// which button a validation failure resets.
        /// </summary>
        private WelbeTix.Code.Misc.EVerificationType _VerificationType;

        /// <summary>
        /// Text of the code box, replaced on every keystroke by TextBox_TextChanged. It starts
        /// empty, so a submit before any typing fails the four-character check.
        /// </summary>
        private string _VerifyCode = "";

        /// <summary>
        /// Handles filled through the out parameter of each Start call. Non-null means a request
        /// may still be running; the callbacks set them back to null and pageRoot_Unloaded cancels
        /// the ones still set.
        /// </summary>
        private Object NarratorSystemReference;
        private Object SmsSystemReference;
        private Object ValidateSystemReference;

        public CallerIdVerificationInProgressPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // The parameter must be a List<Object> holding the PhoneNrInfo at index 0 and
                    // the method at index 1. If index 0 is another type, the as cast leaves _pni
                    // null.
                    _pni = ((List<Object>)navigationParameter)[0] as Vsn.Vccb.Account.Profile.PhoneNrInfo;
                    _VerificationType = (WelbeTix.Code.Misc.EVerificationType)((List<Object>)navigationParameter)[1];

                    // Narrator and SMS request a code as soon as the page loads. Have-code only
                    // shows its grid and waits for input, and any other value shows no grid at
                    // all.
                    switch (_VerificationType)
                    {
                        case WelbeTix.Code.Misc.EVerificationType.eVerifyNarrator:
                            StartPhoneVerification();
                            this.PhoneVerificationGrid.Visibility = Visibility.Visible;
                            break;
                        case WelbeTix.Code.Misc.EVerificationType.eVerifySMS:
                            StartSmsVerification();
                            this.SmsVerificationGrid.Visibility = Visibility.Visible;
                            break;
                        case WelbeTix.Code.Misc.EVerificationType.eVerifyHaveCode:
                            this.AlreadyHaveACodeGrid.Visibility = Visibility.Visible;
                            break;

                    }
                }
            }
        }


        private void StartPhoneVerification()
        {
            using (CLogTrace.FunctionEntry())
            {
                Object clientReference = _pni;
                // A false return means the request could not be issued and the only result is the
                // error box. On true, the result arrives later through the INarrator callbacks,
                // and the out handle is kept for cancelling.
                if (!Narrator.Start(this, clientReference, out NarratorSystemReference, WelbeTix.Code.Settings.Username, _pni.PhoneNr, (int)Vsn.Vccb.vccb.account.WxxProductNr))
                {
                    WelbeTix.Code.Misc.MessageBoxRT("Error", "An error occured while requesting verification code.");
                }
            }
        }

        private void StartSmsVerification()
        {
            using (CLogTrace.FunctionEntry())
            {
                Object clientReference = _pni;
                // Same pattern as the narrator request, but the result arrives through the ISms
                // callbacks and the handle is kept in SmsSystemReference.
                if (!Sms.Start(this, clientReference, out SmsSystemReference, WelbeTix.Code.Settings.Username, _pni.PhoneNr, (int)Vsn.Vccb.vccb.account.WxxProductNr))
                {
                    WelbeTix.Code.Misc.MessageBoxRT("Error", "An error occured while requesting verification code.");
                }
            }
        }

        /// <summary>
        /// Page-local dialog, used only by the validation success callback. After it closes, it
        /// leaves this page by popping entries off the frame's back stack.
        /// </summary>
        async void MessageBoxRT(String Title, String Content)
        {
            ContentDialog dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content
            };

            dialog.PrimaryButtonText = "OK";
            // The handler does nothing. The dialog closes itself, and ShowAsync returns however it
            // was dismissed, so the navigation below always runs.
            dialog.PrimaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                return;
            };

            dialog.XamlRoot = this.XamlRoot;
            await dialog.ShowAsync();

            // With a back stack depth of 5 or more, three pages are popped; with a depth of 4,
            // only two are. For example, depth 6 leaves 3 entries and depth 3 leaves 1.
            if (this.Frame.BackStackDepth >= 5)
            {
                this.Frame.GoBack();
                this.Frame.GoBack();
                this.Frame.GoBack();
            }
            else
            {
                this.Frame.GoBack();
                this.Frame.GoBack();
            }
        }


        /// <summary>
        /// Goes back a single page, and only when OK was pressed. ok stays false if the dialog is
        /// dismissed any other way.
        /// </summary>
        async void MessageBoxRTGoBack(String Title, String Content)
        {
            bool ok = false;

            ContentDialog dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content
            };

            dialog.PrimaryButtonText = "OK";
            dialog.PrimaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                ok = true;
            };

            dialog.XamlRoot = this.XamlRoot;
            await dialog.ShowAsync();

            if (ok == true)
            {
                // The page may no longer sit in a frame by the time the dialog closes, hence the
                // check.
                if (this.Frame != null)
                {
                    this.Frame.GoBack();
                }
            }
        }


        /// <summary>
        /// Nothing is saved, so the page always rebuilds its state from the navigation parameter in
        /// LoadState.
        /// </summary>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }

        /// <summary>
        /// One button per method plays two roles, chosen by its title. A title of "Verify" sends
        /// the typed code; any other title, such as "Redial" or "Resend", asks for a new code and
        /// switches the title to "Verify".
        /// </summary>
        private void btnRedial_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    switch (_VerificationType)
                    {
                        case WelbeTix.Code.Misc.EVerificationType.eVerifyNarrator:

                            if (btnNarrator.Title == "Verify")
                            {
                                // Only the length is checked, so any four characters pass, digits
                                // or not. Example: "12a4" reaches StartVerification while "123"
                                // shows the error.
                                if (_VerifyCode.Length != 4)
                                {
                                    WelbeTix.Code.Misc.MessageBoxRT("Invalid verification code", "Please enter a valid verification code.");
                                    return;
                                }
                                else
                                {
                                    StartVerification();
                                }
                            }
                            else
                            {
                                // The title changes even when the request fails, because Start's
                                // result is shown only through the error box.
                                StartPhoneVerification();
                                btnNarrator.Title = "Verify";
                            }


                            break;
                        case WelbeTix.Code.Misc.EVerificationType.eVerifySMS:


                            // Mirrors the narrator branch, using btnSMS and the SMS request.
                            if (btnSMS.Title == "Verify")
                            {
                                if (_VerifyCode.Length != 4)
                                {
                                    WelbeTix.Code.Misc.MessageBoxRT("Invalid verification code", "Please enter a valid verification code.");
                                    return;
                                }
                                else
                                {
                                    StartVerification();
                                }
                            }
                            else
                            {
                                StartSmsVerification();
                                btnSMS.Title = "Verify";
                            }

                            break;
                        case WelbeTix.Code.Misc.EVerificationType.eVerifyHaveCode:

                            // Have-code has no request step, so the button always submits.
                            if (_VerifyCode.Length != 4)
                            {
                                WelbeTix.Code.Misc.MessageBoxRT("Invalid verification code", "Please enter a valid verification code.");
                                return;
                            }
                            else
                            {
                                StartVerification();
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the typed code with the same username, phone number and product number used for
        /// the request. The outcome arrives through the IValidateCode callbacks, and Start's return
        /// value is not checked.
        /// </summary>
        private void StartVerification()
        {
            using (CLogTrace.FunctionEntry())
            {
                Object clientReference = _pni;

                Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer.ValidateCode.Start(this, clientReference, out ValidateSystemReference,
                WelbeTix.Code.Settings.Username, _pni.PhoneNr, (int)Vsn.Vccb.vccb.account.WxxProductNr, this._VerifyCode);
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // The handler expects the sender to be the code TextBox.
                    this._VerifyCode = ((TextBox)sender).Text;
                }
            }
        }

        #region INarrator Implementation

        /// <summary>
        /// Callbacks can arrive off the UI thread, so control changes are queued through
        /// UIDispatcher.ExecuteAsync. The handle is cleared inside the queued delegate, so it stays
        /// non-null until that delegate runs.
        /// </summary>
        void INarrator.INarratorSuccess(object systemReference, object clientReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                WelbeTix.Code.UIDispatcher.ExecuteAsync(delegate ()
                {
                    this.btnNarrator.Title = "Verify";
                    this.btnNarrator.IsEnabled = true;
                    NarratorSystemReference = null;
                }
                );
            }
        }
        void INarrator.INarratorFailed(object systemReference, object clientReference, Messages.VerificationServerMessage.Result.EResultCode eResultCode, string description)
        {
            using (CLogTrace.FunctionEntry())
            {
                WelbeTix.Code.UIDispatcher.ExecuteAsync(delegate ()
               {
                   // Reports the phone number from _pni, not from the clientReference argument.
                   String caption = String.Format("Verification of phone number {0} failed, please try again or select a different verification method.", _pni.PhoneNr);
                   WelbeTix.Code.Misc.MessageBoxRT("Verification failed", caption);
                   // "Redial" makes the next button click request a new call instead of submitting
                   // a code.
                   this.btnNarrator.Title = "Redial";
                   this.btnNarrator.IsEnabled = true;

                   NarratorSystemReference = null;
               }
                );
            }
        }
        #endregion

        #region ISMS Implementation

        /// <summary>
        /// Touches no controls, so it skips the dispatcher. btnSMS keeps whatever title it already
        /// has.
        /// </summary>
        void ISms.ISmsSuccess(object systemReference, object clientReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                SmsSystemReference = null;
            }
        }
        void ISms.ISmsFailed(object systemReference, object clientReference, Sms.EError eError, Messages.VerificationServerMessage.Result.EResultCode eResultCode, string description)
        {
            using (CLogTrace.FunctionEntry())
            {
                WelbeTix.Code.UIDispatcher.ExecuteAsync(delegate ()
                {
                    // An invalid mobile number offers a way back, since SMS cannot work for this
                    // number. Any other error keeps the page open and sets the button to "Resend".
                    if (eError == Sms.EError.eInvalidMobileNr)
                    {
                        String caption = String.Format("Unable to send a text message to {0}. The number does not appear to be a mobile number. Please select a different verification method.", _pni.PhoneNr);
                        MessageBoxRTGoBack("Verification failed", caption);
                    }
                    else
                    {
                        String caption = String.Format("Verification of phone number {0} failed, please try again or select a different verification method.", _pni.PhoneNr);
                        WelbeTix.Code.Misc.MessageBoxRT("Verification failed", caption);
                        this.btnSMS.Title = "Resend";
                    }


                    SmsSystemReference = null;
                }
                );
            }
        }
        #endregion

        #region IValidateCode implementation

        /// <summary>
        /// clientReference is the _pni passed to Start, so marking it Verified updates that phone
        /// entry. The local MessageBoxRT then pops pages once it is dismissed.
        /// </summary>
        void IValidateCode.IValidateCodeSuccess(object systemReference, object clientReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                WelbeTix.Code.UIDispatcher.ExecuteAsync(delegate ()
                {
                    lock (vsn.ng.synchronization)
                    {
                        Vsn.Vccb.Account.Profile.PhoneNrInfo pni = clientReference as Vsn.Vccb.Account.Profile.PhoneNrInfo;

                        pni.Verified = true;

                        MessageBoxRT("Verification success", "Verification code verified successfully.");

                        ValidateSystemReference = null;
                    }
                }
            );
            }
        }

        void IValidateCode.IValidateCodeFailed(object systemReference, object clientReference, Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer.ValidateCode.EError eError, string description)
        {
            using (CLogTrace.FunctionEntry())
            {
                WelbeTix.Code.UIDispatcher.ExecuteAsync(delegate ()
                {
                    lock (vsn.ng.synchronization)
                    {
                        Vsn.Vccb.Account.Profile.PhoneNrInfo pni = clientReference as Vsn.Vccb.Account.Profile.PhoneNrInfo;
                        // A failed validation explicitly marks the entry unverified, even if it
                        // was verified before.
                        pni.Verified = false;

                        // An invalid code leaves the button titled "Verify" so the user can
                        // retype. Other errors switch it back to request mode; in have-code mode
                        // that sets btnSMS, because the method is not the narrator.
                        if (eError == ValidateCode.EError.eInvalidCode)
                        {
                            String caption = String.Format("Code validation failed, please make sure you entered the correct code and try again.");
                            WelbeTix.Code.Misc.MessageBoxRT("Validation failed", caption);
                        }
                        else
                        {
                            String caption = String.Format("Validation failed.");
                            WelbeTix.Code.Misc.MessageBoxRT("Validation failed", caption);
                            if (_VerificationType == WelbeTix.Code.Misc.EVerificationType.eVerifyNarrator)
                                this.btnNarrator.Title = "Redial";
                            else
                                this.btnSMS.Title = "Resend";
                        }

                        ValidateSystemReference = null;
                    }
                }
            );
            }
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Cancels each request whose handle is still non-null when the page unloads. The handles
        /// are not set to null here.
        /// </summary>
        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (ValidateSystemReference != null)
                    {
                        Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer.ValidateCode.Cancel(ValidateSystemReference);
                    }

                    if (NarratorSystemReference != null)
                    {
                        Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer.Narrator.Cancel(NarratorSystemReference);
                    }

                    if (SmsSystemReference != null)
                    {
                        Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer.Sms.Cancel(SmsSystemReference);
                    }
                }
            }
        }
        #endregion
    }

}
