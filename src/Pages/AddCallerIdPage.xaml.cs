/*
 * Lets the user enter a caller ID and register it with the user server, then either return to the
 * previous page or go on to verification. Save_Click and btnVerify_Click build a PhoneNrInfo, put
 * it in a client reference list and pass it to AddPhoneNr.Start, which fills _AddPhoneNrSysRef.
 * The result comes back through IAddPhoneNrSuccess or IAddPhoneNrFailed, which post their UI work
 * through UIDispatcher. The length of that list tells the success handler which button started the
 * request. Cancel and unload abort a pending request, and the button and unload handlers run under
 * the shared vsn.ng.synchronization lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vsn.Ng.LogTrace;
using Messages;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using WelbeTix.Code;
using Vsn.Vccb;
using Vsn.Vccb.Account;
using Vsn.Vccb.Account.Profile;
using Vsn.Vccb.Portal.ConnectionServer;
using Vsn.Vccb.Portal.ConnectionServer.UserServer;

namespace WelbeTix.Pages
{
    /// <summary>
    /// Page for adding a new caller ID.
    /// </summary>
    public sealed partial class AddCallerIdPage : IAddPhoneNr
    {
        /// <summary>
        /// Handle of the pending AddPhoneNr request, filled by Start through ref and cleared by
        /// either callback, by Cancel_Click or by unload. Non-null means a request is in flight,
        /// and Cancel_Click uses that to choose between aborting it and navigating back.
        /// </summary>
        private object _AddPhoneNrSysRef;


        /// <summary>
        /// Constructor.
        /// </summary>
        public AddCallerIdPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LoadState is not used.
        /// </summary>
        /// <param name="navigationParameter"></param>
        /// <param name="pageState"></param>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        /// <summary>
        /// SaveState is not used.
        /// </summary>
        /// <param name="pageState"></param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // While the page is loaded, Frame_Navigating can veto navigations; the handler is
            // removed again in pageRoot_Unloaded.
            Frame.Navigating += new Microsoft.UI.Xaml.Navigation.NavigatingCancelEventHandler(Frame_Navigating);
        }

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
                {
                    // A new delegate instance still removes the one added on load, because
                    // delegates compare equal by target and method.
                    Frame.Navigating -= new Microsoft.UI.Xaml.Navigation.NavigatingCancelEventHandler(Frame_Navigating);
                    if (_AddPhoneNrSysRef != null)
                    {
                        // Aborts a pending request so that no success or failure callback acts on
                        // a page that has been left.
                        AddPhoneNr.Cancel(_AddPhoneNrSysRef);
                        _AddPhoneNrSysRef = null;
                    }
                }
            }
        }

        private void Frame_Navigating(object sender, Microsoft.UI.Xaml.Navigation.NavigatingCancelEventArgs e)
        {
            // Stops a Forward navigation to the verification selection page, so that page cannot
            // be reopened by going forward from here.
            if (e.NavigationMode == Microsoft.UI.Xaml.Navigation.NavigationMode.Forward &&
                e.SourcePageType == Type.GetType("WelbeTix.Pages.CallerIdVerificationSelectionPage"))
            {
                e.Cancel = true;
            }
        }

        void IAddPhoneNr.IAddPhoneNrSuccess(object systemReference, object clientReference, string phonenumber, bool verified)
        {
            using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
            {
                // Clearing the handle first means a later Cancel click navigates back instead of
                // trying to cancel a finished request.
                _AddPhoneNrSysRef = null;
                // Index 0 of the client reference list always holds the PhoneNrInfo built by
                // Save_Click or btnVerify_Click.
                PhoneNrInfo pni = (clientReference as List<Object>)[0] as PhoneNrInfo;
                // The number passed back is stored with a leading plus, so "123456" becomes
                // "+123456".
                pni.PhoneNr = "+" + phonenumber;
                pni.Verified = verified;

                ((List<PhoneNrInfo>)vccb.account.PhoneNrs).Add(pni);
                // Only Save_Click adds a second element to the list, so Count > 1 means save,
                // which returns to the previous page. A one-element list comes from Verify, which
                // continues to the selection page with the newly added entry.
                UIDispatcher.ExecuteAsync(() =>
                {
                    if ((clientReference as List<Object>).Count > 1)
                    {
                        if (Frame != null && Frame.CanGoBack)
                        {
                            Frame.GoBack();
                        }
                    }
                    else
                    {
                        Misc.Navigate(typeof(CallerIdVerificationSelectionPage), pni);
                    }
                });
            }
        }

        void IAddPhoneNr.IAddPhoneNrFailed(object systemReference, object clientReference, string description, int error)
        {
            using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
            {
                _AddPhoneNrSysRef = null;
                UIDispatcher.ExecuteAsync(() =>
                {
                    // The error code is read as an EAddPhoneNumberResult only when the description
                    // names that enum; any other failure gets the generic message.
                    if (description.IndexOf("EAddPhoneNumberResult") != -1)
                    {
                        switch ((UserServerMessage.EAddPhoneNumberResult)error)
                        {
                            case UserServerMessage.EAddPhoneNumberResult.eatheInvalidNumber:
                                {
                                    MessageBoxRT("Failed to add caller ID", "The number is invalid.");
                                }
                                break;
                            case UserServerMessage.EAddPhoneNumberResult.eatheMaximumNumberReached:
                                {
                                    MessageBoxRT("Failed to add caller ID", "The maximum number of caller ID's is already configured.");
                                }
                                break;
                            case UserServerMessage.EAddPhoneNumberResult.eatheExistingNumber:
                                {
                                    MessageBoxRT("Failed to add caller ID", "The caller ID is already in your list.");
                                }
                                break;
                            // Covers result codes other than the three handled above.
                            default:
                                {
                                    MessageBoxRT("Failed to add caller ID", "Something went wrong, please try again later.");
                                }
                                break;

                        }
                    }
                    else
                    {
                        MessageBoxRT("Failed to add caller ID", "Something went wrong, please try again later.");
                    }
                });
            }
        }

        const bool useModalMessageBox = true;
        /// <summary>
        /// Shows a ContentDialog with an OK button. Because the method is async void, callers
        /// continue at once and do not wait for the user to close it.
        /// </summary>
        async void MessageBoxRT(string Title, string Content)
        {
            bool ok = false;
            var dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content,
            };
            if (useModalMessageBox)
            {
                dialog.PrimaryButtonText = "OK";

                dialog.PrimaryButtonClick += (sender, args) =>
                {
                    ok = true;
                };
            }

            // WinUI needs XamlRoot to be set before ShowAsync, or the dialog cannot be shown.
            dialog.XamlRoot = this.XamlRoot;
            var result = await dialog.ShowAsync();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
                {
                    // The first click while a request is pending only aborts it; a click with
                    // nothing pending leaves the page.
                    if (_AddPhoneNrSysRef != null)
                    {
                        AddPhoneNr.Cancel(_AddPhoneNrSysRef);
                        _AddPhoneNrSysRef = null;
                    }
                    else
                    {
                        this.GoBack(sender, e);
                    }
                }
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
                {
                    string phoneNr = theNewCallerIdControl.PhoneNr;
                    string prefix = theNewCallerIdControl.Prefix;

                    // This assumes PhoneNr begins with Prefix. If the user entered nothing beyond
                    // the prefix, the remainder is empty and the check below rejects it.
                    String number = phoneNr.Substring(prefix.Length);
                    if (number.Length == 0)
                    {
                        MessageBoxRT("Failed to add phone number", "Please fill in a valid number.");
                    }
                    else
                    {
                        PhoneNrInfo pni = new PhoneNrInfo()
                        {
                            PhoneNr = theNewCallerIdControl.PhoneNr,
                            PhoneNrType = theNewCallerIdControl.PhoneNrType
                        };

                        // The list holds the PhoneNrInfo and a placeholder object. Its length of
                        // two is what makes IAddPhoneNrSuccess go back instead of opening
                        // verification.
                        List<Object> clientRef = new List<Object>();
                        clientRef.Add(pni);
                        clientRef.Add(new Object());
                        // Start fills _AddPhoneNrSysRef through ref and returns false when the
                        // request could not be started; in that case no callback follows, so the
                        // error is shown here.
                        bool result = AddPhoneNr.Start(this, clientRef, ref _AddPhoneNrSysRef, Settings.Username,
                            pni.PhoneNr, pni.PhoneNrType, Vsn.Enums.EPlatform.WindowsPhone);
                        if (result == false)
                        {
                            MessageBoxRT("Failed to add phone number", "Something went wrong please try again later.");
                        }
                    }
                }
            }

        }

        private void btnVerify_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(EEventType.UI_Layer))
                {
                    string phoneNr = theNewCallerIdControl.PhoneNr;
                    string prefix = theNewCallerIdControl.Prefix;

                    String number = phoneNr.Substring(prefix.Length);
                    if (number.Length == 0)
                    {
                        MessageBoxRT("Failed to verify phone number", "Please fill in a valid number.");
                    }
                    else
                    {
                        PhoneNrInfo pni = new PhoneNrInfo()
                        {
                            PhoneNr = theNewCallerIdControl.PhoneNr,
                            PhoneNrType = theNewCallerIdControl.PhoneNrType
                        };
                        // A number already in the account's list is not sent to the server again.
                        // The stored entry, found by number and type, goes straight to
                        // verification.
                        if (!vccb.account.PhoneNrs.Contains(pni))
                        {
                            // A single-element list makes IAddPhoneNrSuccess navigate to the
                            // verification selection page once the number is added.
                            List<Object> clientRef = new List<Object>();
                            clientRef.Add(pni);
                            bool result = AddPhoneNr.Start(this, clientRef, ref _AddPhoneNrSysRef, Settings.Username,
                                pni.PhoneNr, pni.PhoneNrType, Vsn.Enums.EPlatform.WindowsPhone);
                            if (result == false)
                            {
                                MessageBoxRT("Failed to add phone number", "Something went wrong please try again later.");
                            }
                        }
                        else
                        {
                            PhoneNrInfo savedPhoneNrInfo = ((List<PhoneNrInfo>)vccb.account.PhoneNrs).Find(x => x.PhoneNr == pni.PhoneNr && x.PhoneNrType == pni.PhoneNrType);
                            Misc.Navigate(typeof(CallerIdVerificationSelectionPage), savedPhoneNrInfo);
                        }
                    }
                }
            }
        }

    }
}
