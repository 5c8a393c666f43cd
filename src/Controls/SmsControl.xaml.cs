/*
 * Shows the SMS conversation with one contact: it loads that contact's stored message history into
 * the child history list, sends new messages through a background send task, and stores the chosen
 * destination number under the contact's name so it can be selected again later. InitSmsControl
 * supplies the contact and starts the history and saved-number lookups. Each send adds a pending
 * GuiSms to the top of the history at once and keeps the task handle in a session list until
 * Success, Failed or CancelAllSms removes it. Database and send tasks report back through the
 * implemented callback interfaces, and HistoryChanged is raised whenever the shown history is
 * filled, extended or cleared.
 */
using WelbeTix.Code;
using WelbeTix.Code.Tasks;
using System;
using System.Collections.Generic;
using vsn.tl4.sm;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Tl2;

namespace WelbeTix.Controls
{
    public sealed partial class SmsControl : UserControl, ISendSms, Dbs.History.Sms.IGet, Dbs.Settings.SmsOtherParty.IInsert, Dbs.Settings.SmsOtherParty.IGet, Dbs.Settings.SmsOtherParty.IUpdate
    {
        /// <summary>
        /// Starts as a blank Contact until InitSmsControl replaces it; the Name null checks in
        /// Loaded and InitSmsControl skip the database lookups while no name is set.
        /// </summary>
        private Contact SmsContact = new Contact();
        internal event System.EventHandler HistoryChanged;
        /// <summary>
        /// Handles of running send tasks as returned by SendSms.Start; removal in Success and
        /// Failed relies on their systemReference being that same handle object.
        /// </summary>
        private List<object> _SmsSendSessions = new List<object>();

        /// <summary>
        /// Number the next message goes to, set by the compose control's selection event; it is
        /// also the value saved as the contact's other party.
        /// </summary>
        public string Destination;

        /// <summary>
        /// A null history collection counts as empty, the same as one with zero items.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (TheSmsHistoryControl.SmsHistory == null)
                    return true;
                return (TheSmsHistoryControl.SmsHistory.Count == 0);
            }
        }

        public SmsControl()
        {
            this.InitializeComponent();
        }

        #region UI EventHandling
        /// <summary>
        /// History is fetched here only if a named contact is already set; otherwise InitSmsControl
        /// fetches it through its IsLoaded check, so whichever of the two runs last starts the
        /// load.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
                {
                    if (SmsContact.Name != null)
                        Dbs.History.Sms.Get.Start(null, this, out _, SmsContact.Name, Convert.ToInt16(SmsContact.eContactType));
                }
            }
        }
        #endregion

        /// <summary>
        /// The GuiSms is passed to the task as the client reference, so ISendSms.Failed later gets
        /// this same object and updates it in place; inserting it at position 0 before the task
        /// reports back shows it at the top straight away.
        /// </summary>
        public void SmsComposeControl_SendClick(string Text)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                var guiSms = new GuiSms();
                guiSms.Text = Text;
                guiSms.Sent = DateTime.Now;
                WelbeTix.Code.Tasks.SendSms.Start(this, guiSms, out var sendSms, SmsContact, Destination, Text);
                _SmsSendSessions.Add(sendSms);
                TheSmsHistoryControl.SmsHistory.Insert(0, guiSms);
                if (HistoryChanged != null)
                    HistoryChanged(this, new System.EventArgs());
                // Saves Destination as the contact's other party; if the update fails, its Failed
                // handler tries an insert instead.
                Dbs.Settings.SmsOtherParty.Update.Start(this, null, out _, Destination, SmsContact.Name);
            }
        }

        /// <summary>
        /// Work is queued on the UI dispatcher because it changes fields of a GuiSms that is shown
        /// in the list. A null smsRecord leaves the entry unchanged.
        /// </summary>
        void ISendSms.Failed(object systemReference, object clientReference, string description, Dbs.History.Sms.Record smsRecord)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                _SmsSendSessions.Remove(systemReference);
                UIDispatcher.ExecuteAsync(() =>
                {
                    lock (vsn.ng.synchronization)
                    {
                        if (smsRecord != null)
                        {
                            var guiSms = clientReference as GuiSms;
                            guiSms.SmsId = smsRecord.SmsId;
                            guiSms.Status = smsRecord.Status;
                            guiSms.OtherParty = smsRecord.OtherParty;
                            // Any non-zero status marks the message as failed, but only a positive
                            // one builds a text; for status 3 the text reads "Errorcode: [3] -
                            // Connection lost" after the header.
                            guiSms.Failed = (smsRecord.Status != 0);
                            if (smsRecord.Status > 0)
                            {
                                string errorheader = string.Format("Cannot send message to {0}.", smsRecord.OtherParty);
                                string error = string.Format("Errorcode: [{0}]", smsRecord.Status);
                                if (smsRecord.Status == 3)
                                    error += " - Connection lost";
                                guiSms.StatusMessage = string.Format(@"{0} {1}", ErrorServerInfo.Instance.GetHeader(errorheader), ErrorServerInfo.Instance.GetMediumText(error));
                            }
                        }
                    }
                });
            }
        }

        void ISendSms.Success(object systemReference, object clientReference)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                _SmsSendSessions.Remove(systemReference);
            }
        }

        /// <summary>
        /// Only shows a dialog; the history already shown stays as it is.
        /// </summary>
        void Dbs.History.Sms.IGet.Failed(object systemReference, object clientReference, string error)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                MessageBoxRT("Error", "Could not retrieve the sms history. Please try again later.");
            }
        }

        void Dbs.History.Sms.IGet.Success(object systemReference, object clientReference, List<Dbs.History.Sms.Record> historyRecords)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                // Records are appended in the order returned, after any entries already in the
                // list, rather than placed at the top.
                foreach (var rec in historyRecords)
                {
                    TheSmsHistoryControl.AddSms(rec, false);
                }
                if (HistoryChanged != null)
                    HistoryChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Not awaited by callers; WinUI needs the XamlRoot set before ShowAsync, and the dialog
        /// result is not used.
        /// </summary>
        async private void MessageBoxRT(string Title, string Content)
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = Title,
                Content = Content,
                CloseButtonText = "Ok"
            };
            dialog.XamlRoot = this.XamlRoot;
            ContentDialogResult result = await dialog.ShowAsync();
        }

        /// <summary>
        /// Cancels the pending sends front to back until the list is empty; a later Success or
        /// Failed for them then finds nothing to remove.
        /// </summary>
        public void CancelAllSms()
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                while (_SmsSendSessions.Count > 0)
                {
                    WelbeTix.Code.Tasks.SendSms.Cancel(_SmsSendSessions[0]);
                    _SmsSendSessions.RemoveAt(0);
                }
            }
        }

        public void InitSmsControl(Contact contact, string phoneNumber)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                SmsContact = contact;
                // The passed phoneNumber goes to the compose control together with the contact's
                // numbers so it can fill its number choices.
                TheSmsComposeControl.InitOtherPartyNumbers(contact.ltPhoneNumber, phoneNumber);
                TheSmsComposeControl.InitSmsComposeControl(contact, this);
                // this control's Loaded runs before the page's Loaded that calls InitSmsControl
                if (IsLoaded && SmsContact.Name != null)
                    Dbs.History.Sms.Get.Start(null, this, out _, SmsContact.Name, Convert.ToInt16(SmsContact.eContactType));
                // An empty phoneNumber means no number was given, so the saved other party is
                // looked up; Success selects it in the compose control and Failed inserts the
                // current Destination.
                if (SmsContact.Name != null && phoneNumber == "")
                    Dbs.Settings.SmsOtherParty.Get.Start(null, this, out _, SmsContact.Name);
            }
        }

        private void TheSmsComposeControl_OtherPartySelectionChanged(string PhoneNumber)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                Destination = PhoneNumber;
            }
        }
        #region Database EventHandling

        void Dbs.Settings.SmsOtherParty.IInsert.Failed(object systemReference, object clientReference, string error)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
            }
        }

        void Dbs.Settings.SmsOtherParty.IInsert.Success(object systemReference, object clientReference, int smsId)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
            }
        }
        /// <summary>
        /// When no saved number comes back, the current Destination is stored for this contact
        /// name.
        /// </summary>
        void Dbs.Settings.SmsOtherParty.IGet.Failed(string error)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                Dbs.Settings.SmsOtherParty.Insert.Start(this, null, out _, Destination, SmsContact.Name);
            }
        }

        void Dbs.Settings.SmsOtherParty.IGet.Success(string OtherParty)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                TheSmsComposeControl.SetOtherPartyComboBox(OtherParty);
            }
        }

        /// <summary>
        /// Falls back to Insert with the same Destination and contact name.
        /// </summary>
        void Dbs.Settings.SmsOtherParty.IUpdate.Failed(object systemReference, object clientReference, string error)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                Dbs.Settings.SmsOtherParty.Insert.Start(this, null, out _, Destination, SmsContact.Name);
            }
        }

        void Dbs.Settings.SmsOtherParty.IUpdate.Success(object systemReference, object clientReference)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
            }
        }
        #endregion
        /// <summary>
        /// Empties the shared collection, then rebinds it to the list through Reload.
        /// </summary>
        public void Clear()
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                TheSmsHistoryControl.SmsHistory.Clear();
                TheSmsHistoryControl.Reload();
                if (HistoryChanged != null)
                    HistoryChanged(this, new System.EventArgs());
            }
        }
    }
}
