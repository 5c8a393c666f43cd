/*
 * Holds the messages shown by the SMS panel in an observable collection of GuiSms and binds that
 * collection to the list box while the control is loaded. The binding is set on Loaded and by
 * Reload and set to null on Unloaded, but the collection keeps its items in between. AddSms turns
 * a stored history record into a GuiSms and puts it either at the top or at the end.
 */
using System.Collections.ObjectModel;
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
using WelbeTix.Code;

namespace WelbeTix.Controls
{
    public sealed partial class SmsHistoryControl : UserControl
    {
        /// <summary>
        /// Public so the owning SmsControl can insert, clear and count items directly; as an
        /// observable collection it notifies the bound list of each change.
        /// </summary>
        public ObservableCollection<GuiSms> SmsHistory = new ObservableCollection<GuiSms>();

        public SmsHistoryControl()
        {
            this.InitializeComponent();
        }

        #region UI EventHandling
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
                {
                    lbSmsHistory.DataContext = SmsHistory;
                }
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
                {
                    lbSmsHistory.DataContext = null;
                }
            }
        }
        #endregion

        public void Reload()
        {
            lbSmsHistory.DataContext = SmsHistory;
        }
        /// <summary>
        /// Any non-zero status marks the entry as failed, and a positive one adds a text, e.g.
        /// status 2 for number X gives "Cannot send message to X. Errorcode: [2]". AddPositionZero
        /// true puts the entry first, false appends it.
        /// </summary>
        public void AddSms(Dbs.History.Sms.Record smsRecord, bool AddPositionZero)
        {
            using (var tlogfunc = CLogTrace.FunctionEntry(CErrorIds.ERROR_ID_NONE))
            {
                var guiSms = new GuiSms();
                guiSms.SmsId = smsRecord.SmsId;
                guiSms.Sent = smsRecord.Sent;
                guiSms.Status = smsRecord.Status;
                guiSms.Text = smsRecord.Text;
                guiSms.Failed = smsRecord.Status != 0;
                guiSms.OtherParty = smsRecord.OtherParty;
                if (smsRecord.Status > 0)
                    guiSms.StatusMessage = string.Format("Cannot send message to {0}. Errorcode: [{1}]", guiSms.OtherParty, guiSms.Status);
                if (AddPositionZero)
                    SmsHistory.Insert(0, guiSms);
                else
                    SmsHistory.Add(guiSms);
            }
        }
    }
}
