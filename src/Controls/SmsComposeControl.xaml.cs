/*
 * Composes an SMS to a contact. The send button is enabled only while the message box holds text,
 * and each edit refreshes the character counter and the box's length limit. Sending raises
 * SendClick with the text. If the account has no caller id, a dialog first offers to send anyway
 * or to go to the options page. A combo box holds the other party's numbers and reports the chosen
 * one through OtherPartySelectionChanged. Clearing the history asks for confirmation and then
 * starts Delete with this control as its IDelete callback. The Success callback clears the
 * SmsControl given to InitSmsComposeControl, so that method must run first.
 */
using WelbeTix.Code;
using System;
using System.Collections.Generic;
using Windows.UI.ViewManagement;
using Dbs.History.Sms;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using WelbeTix.Pages;
using Microsoft.UI.Xaml.Controls;
using static Vsn.Ng.LogTrace.CLogTrace;
using System.ComponentModel;

namespace WelbeTix.Controls
{
    public sealed partial class SmsComposeControl : UserControl, IDelete
    {
        /// <summary>
        /// Receives the reference that Delete.Start hands back through its out parameter; both
        /// IDelete callbacks reset it to null once the delete has finished.
        /// </summary>
        private object _SysRef;

        public string Text
        {
            get { return this.tbSMSMessage.Text; }
            set
            {
                // The value is written straight into the textbox, so getter and setter share the
                // textbox as their only storage; PropertyChanged is raised afterwards so bindings
                // read the new text.
                this.tbSMSMessage.Text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }

        public List<string> OtherPartyNumbers = new();
        /// <summary>
        /// Stays an empty Contact until InitSmsComposeControl replaces it; its Name and
        /// eContactType identify the history that DeleteSmsHistory removes.
        /// </summary>
        private Contact SmsContact = new();

        /// <summary>
        /// Null until InitSmsComposeControl is called, and IDelete.Success dereferences it.
        /// </summary>
        private SmsControl SmsControl;
        public SmsComposeControl()
        {
            this.InitializeComponent();
        }

        public delegate void OtherPartySelectionChangedHandler(string PhoneNumber);
        public event OtherPartySelectionChangedHandler OtherPartySelectionChanged;

        public delegate void SendClickHandler(string Text);
        public event SendClickHandler SendClick;

        public event EventHandler<RoutedEventArgs> TextChanged; 

        public event PropertyChangedEventHandler PropertyChanged;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            lock (vsn.ng.synchronization)
            {
                using (FunctionEntry(0))
                {
                    // Brings the send button in line with any text already in the box when the
                    // control loads.
                    if (this.tbSMSMessage.Text != string.Empty)
                        this.btnSend.IsEnabled = true;
                    else
                        this.btnSend.IsEnabled = false;
                }
            }

        }

        private async void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // These flags are captured by the dialog's button lambdas below. The caller id check
            // runs inside the lock, but the dialog is awaited outside it, because C# does not
            // allow an await inside a lock.
            bool setcallerid = false;
            bool sendanyway = false;

            lock (vsn.ng.synchronization)
            {
                using (FunctionEntry(0))
                {
                    if (Vsn.Vccb.vccb.account.CallerId.Length > 0)
                    {
                        // Subscribers get the text before the box is cleared and the button
                        // disabled, which leaves the control ready for the next message.
                        this.SendClick(this.tbSMSMessage.Text);
                        this.tbSMSMessage.Text = string.Empty;
                        this.btnSend.IsEnabled = false;
                        this.tbSMSMessage.Focus(FocusState.Keyboard);
                    }
                    else
                        setcallerid = true;
                }
            }

            if (setcallerid)
            {
                // Both flags are reset so that only the button clicked in the dialog sets one;
                // dismissing the dialog any other way leaves both false and does nothing.
                sendanyway = false;
                setcallerid = false;

                ContentDialog contentDialog = new ContentDialog
                {
                    Title = "No caller id selected",
                    Content = "You have not selected a proper caller id.\r\nThe recipient of this text message will not be able to reply on this message",
                    PrimaryButtonText = "Set caller id",
                    SecondaryButtonText = "Send anyway",
                    XamlRoot = this.XamlRoot
                };
                contentDialog.PrimaryButtonClick += (sender, args) => setcallerid = true;
                contentDialog.SecondaryButtonClick += (sender, args) => sendanyway = true;

                //show the dialog
                var result = await contentDialog.ShowAsync();

                if (sendanyway)
                {
                    // The send steps are repeated under a new lock because the first lock was
                    // released before the await.
                    lock (vsn.ng.synchronization)
                    {
                        using (FunctionEntry(0))
                        {
                            this.SendClick(this.tbSMSMessage.Text);
                            this.tbSMSMessage.Text = string.Empty;
                            this.btnSend.IsEnabled = false;
                            this.tbSMSMessage.Focus(FocusState.Keyboard);
                        }
                    }
                }

                if (setcallerid)
                    Misc.Navigate(typeof(OptionsPage), null);
            }
        }

        public void InitOtherPartyNumbers(List<ContactPhoneNumber> otherPartyNumbers, string phoneNumber)
        {
            // Numbers are appended to the combo box in list order, and existing items are not
            // cleared. With an empty phoneNumber, the first Mobile entry is preselected. For
            // example, [Home, Mobile, Mobile] selects index 1. Otherwise the last entry equal to
            // phoneNumber is preselected, because later matches overwrite earlier ones. If nothing
            // matches, index 0 is selected.
            using (FunctionEntry(0))
            {
                int selected = -1;
                int index = 0;
                foreach (ContactPhoneNumber otherPartyNumber in otherPartyNumbers)
                {
                    this.cbOtherPartyNumbers.Items.Add(otherPartyNumber.sPhoneNumber);
                    if (phoneNumber == "")
                    {
                        if (otherPartyNumber.ePhoneNumberType == EPhoneNumberType.Mobile)
                            if (selected == -1)
                                selected = index;
                    }
                    else if (otherPartyNumber.sPhoneNumber == phoneNumber)
                    {
                        selected = index;
        
                    }
                    index++;
                }

                if (selected > -1)
                {
                    this.cbOtherPartyNumbers.SelectedIndex = selected;
                }
                else
                {
                    this.cbOtherPartyNumbers.SelectedIndex = 0;
                }
            }


        }

        private void cbOtherPartyNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            lock (vsn.ng.synchronization)
            {
                using (FunctionEntry(0))
                {
                    // This also fires for selections made in code, such as the SelectedIndex
                    // assignments in InitOtherPartyNumbers and SetOtherPartyComboBox.
                    this.OtherPartySelectionChanged(this.cbOtherPartyNumbers.SelectedItem.ToString());
                }
            }

        }

        private void tbSMSMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (FunctionEntry(0))
                {
                    if (this.tbSMSMessage.Text != string.Empty)
                        this.btnSend.IsEnabled = true;
                    else
                        this.btnSend.IsEnabled = false;

                    // The counter and limit are refreshed before TextChanged is forwarded, so
                    // listeners see the updated MaxLength.
                    this.RecalculateMaxChars();

                    if (TextChanged != null)
                        TextChanged(this, e);
                }
            }
        }

        private void RecalculateMaxChars()
        {
            int messages;
            int MessagePosition;
            int MaxCharacterCount;

            using (FunctionEntry(0))
            {
                // SmsInfo returns the number of messages, the position within the current message
                // and the capacity of one message.
                Misc.SmsInfo(this.tbSMSMessage.Text, out messages, out MessagePosition, out MaxCharacterCount);
                if (messages == 1)
                {
                    this.smsCharsText.Text = string.Format("{0}/{1}", MessagePosition, MaxCharacterCount);
                }
                else
                {
                    this.smsCharsText.Text = string.Format("{0} messages, {1}/{2}", messages, MessagePosition, MaxCharacterCount);
                }

                // diff is how far the SMS position runs ahead of the raw character count. For
                // example, a 10-character text at position 12 gives a diff of 2, so MaxLength is
                // the limit minus 2.
                int diff = MessagePosition - Text.Length;
                // From four messages on, the limit comes from SmsInfo's capacity; below that, it
                // is the total for four messages in the current encoding, as computed by
                // Misc.MaxCharacterCount.
                if (messages >= 4)
                {
                    this.tbSMSMessage.MaxLength = MaxCharacterCount - diff;
                }
                else
                {
                    this.tbSMSMessage.MaxLength = (Misc.MaxCharacterCount(Misc.IsSmSUTF16(Text), 4)) - diff;
                }
            }
        }

        public void SetOtherPartyComboBox(string OtherParty)
        {
            using (FunctionEntry(0))
            {
                // Selects by value, so OtherParty must equal one of the number strings added in
                // InitOtherPartyNumbers.
                this.cbOtherPartyNumbers.SelectedItem = OtherParty;
            }
        }

        public void InitSmsComposeControl(Contact contact, SmsControl smsControl)
        {
            this.SmsContact = contact;
            this.SmsControl = smsControl;
        }

        private void btnDeleteSmsHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (FunctionEntry(0))
                {
                    string Title = "Remove sms history";
                    string Content = "Are you sure you want to remove all the sms history?";
                    // Calls this class's own MessageBoxRT, whose Yes button starts the delete, and
                    // not the Misc version.
                    MessageBoxRT(Title, Content);
                }
            }
        }

        void IDelete.Failed(string error)
        {
            using (FunctionEntry(0))
            {
                _SysRef = null;
                // The error dialog is queued through UIDispatcher rather than being shown directly
                // from the callback.
                UIDispatcher.ExecuteAsync(() => Misc.MessageBoxRT("Remove sms history", "The sms history could not be removed: " + error));
            }
        }

        void IDelete.Success()
        {
            using (FunctionEntry(0))
            {
                _SysRef = null;
                this.SmsControl.Clear();
            }
        }

        private async void MessageBoxRT(string Title, string Content)
        {
            ContentDialog contentDialog = new ContentDialog
            {
                Title = Title,
                Content = Content,
                PrimaryButtonText = "Yes",
                SecondaryButtonText = "No",
            };
            // Only Yes starts the delete, and the No handler does nothing.
            contentDialog.PrimaryButtonClick += (sender, args) => DeleteSmsHistory(sender, args);
            contentDialog.SecondaryButtonClick += (sender, args) => { };

            // ContentDialog.ShowAsync in WinUI needs XamlRoot to be set before the dialog can
            // appear.
            contentDialog.XamlRoot = this.XamlRoot;
            
            //show the dialog
            var result = await contentDialog.ShowAsync();
        }

        private void DeleteSmsHistory(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            // Passes this control as the IDelete target, so the result comes back through Failed
            // or Success; the contact type is narrowed to short for the call.
            Delete.Start(null, this, out _SysRef, SmsContact.Name, (short)SmsContact.eContactType);
        }
    }
}
