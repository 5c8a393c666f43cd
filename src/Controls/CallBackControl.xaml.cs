/*
 * Shows a call-back panel with one text block for call side A and one for side B, plus a status
 * line and an end-call button. Each side keeps three strings: number, call state and charge info.
 * Setting any of them stores the value and rebuilds that side's text at once. The Loaded handler
 * rebuilds both sides so the default texts appear. The status line's colours switch with the Error
 * flag. The button raises EndCallEvent, and a converter turns a positive int into Visible.
 */
using System;

using Windows.UI;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;

namespace WelbeTix.Controls
{
    public sealed partial class CallBackControl : UserControl
    {
        /// <summary>
        /// Each constructor overwrites this field, so with several instances it holds the most
        /// recently constructed one.
        /// </summary>
        public static CallBackControl TheCallBackControl;

        public CallBackControl()
        {
            this.InitializeComponent();
            TheCallBackControl = this;
        }

        /// <summary>
        /// Rebuilding here makes the defaults ("idle" and the tariff text) visible even when no
        /// setter has run yet.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetCallInfoTextBlockASide();
            SetCallInfoTextBlockBSide();
        }
        private string _ANr = "";
        /// <summary>
        /// Write-only, and each assignment rebuilds side A immediately, so setting number, state
        /// and charge info in turn rebuilds it three times.
        /// </summary>
        public string ANr
        {
            set
            {
                _ANr = value;
                SetCallInfoTextBlockASide();
            }
        }

        private string _CallStateASide = "idle";
        public string CallStateASide
        {
            set
            {
                _CallStateASide = value;
                SetCallInfoTextBlockASide();
            }
        }

        private string _ChargeInfoASide = "tariff info\nnot\navailable";
        public string ChargeInfoASide
        {
            set
            {
                _ChargeInfoASide = value;
                SetCallInfoTextBlockASide();
            }
        }
        /// <summary>
        /// Clearing first keeps repeated rebuilds from appending duplicate runs. For state
        /// "ringing" and number "123", the block reads "A: ringing", then a bold "123", then a
        /// blank line, then the charge text; the default charge text spans three lines by itself.
        /// </summary>
        private void SetCallInfoTextBlockASide()
        {
            CallInfoTextBlockASide.Inlines.Clear();
            CallInfoTextBlockASide.Inlines.Add(
                new Run
                {
                    Text = "A",
                    FontWeight = Microsoft.UI.Text.FontWeights.Bold
                });
            CallInfoTextBlockASide.Inlines.Add(
                new Run
                {
                    Text = $": {_CallStateASide}\n"
                });
            CallInfoTextBlockASide.Inlines.Add(
                new Run
                {
                    Text = _ANr,
                    FontWeight = Microsoft.UI.Text.FontWeights.Bold
                });
            CallInfoTextBlockASide.Inlines.Add(
                new Run
                {
                    Text = $"\n\n{_ChargeInfoASide}"
                });
        }

        private string _BNr = "";
        public string BNr
        {
            set
            {
                _BNr = value;
                SetCallInfoTextBlockBSide();
            }
        }

        private string _CallStateBSide = "idle";
        public string CallStateBSide
        {
            set
            {
                _CallStateBSide = value;
                SetCallInfoTextBlockBSide();
            }
        }

        private string _ChargeInfoBSide = "tariff info\nnot\navailable";
        public string ChargeInfoBSide
        {
            set
            {
                _ChargeInfoBSide = value;
                SetCallInfoTextBlockBSide();
            }
        }
        /// <summary>
        /// Same layout as side A, built from the B fields.
        /// </summary>
        private void SetCallInfoTextBlockBSide()
        {
            CallInfoTextBlockBSide.Inlines.Clear();
            CallInfoTextBlockBSide.Inlines.Add(
                new Run
                {
                    Text = "B",
                    FontWeight = Microsoft.UI.Text.FontWeights.Bold
                });
            CallInfoTextBlockBSide.Inlines.Add(
                new Run
                {
                    Text = $": {_CallStateBSide}\n"
                });
            CallInfoTextBlockBSide.Inlines.Add(
                new Run
                {
                    Text = _BNr,
                    FontWeight = Microsoft.UI.Text.FontWeights.Bold
                });
            CallInfoTextBlockBSide.Inlines.Add(
                new Run
                {
                    Text = $"\n\n{_ChargeInfoBSide}"
                });
        }
        

        /// <summary>
        /// No backing field; the text lives only in tbStatus.
        /// </summary>
        public string Status
        {
            get => tbStatus.Text;
            set => tbStatus.Text = value;
        }

        /// <summary>
        /// Write-only. Every set looks the keys up in Application.Current.Resources, so they must
        /// exist there. The foreground takes a Color resource wrapped in a new brush, while the
        /// background takes a Brush resource directly.
        /// </summary>
        public bool Error
        {
            set
            {
                if (value)
                {
                    tbStatus.Foreground = new SolidColorBrush((Color)Application.Current.Resources["VsnErrorTextColor"]);
                    gStatus.Background = (Brush)Application.Current.Resources["VsnErrorBackgroundBrush"];
                }
                else
                {
                    tbStatus.Foreground = new SolidColorBrush((Color)Application.Current.Resources["VsnButtonBackgroundColor"]);
                    gStatus.Background = (Brush)Application.Current.Resources["VsnBackgroundBrush"];
                }
            }
        }

        public delegate void EndCallEventHandler(object sender, EventArgs e);
        public event EndCallEventHandler EndCallEvent;
        private void btEndCallBack_Click(object sender, RoutedEventArgs e)
        {
            // Raised only when there are subscribers, with empty EventArgs.
            if (EndCallEvent != null)
                EndCallEvent(this, new EventArgs());
        }
    }

    /// <summary>
    /// Only a boxed int above zero gives Visible: 3 gives Visible, while 0, -1, null or a long 5
    /// give Collapsed.
    /// </summary>
    public class LengthToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is int)
                if ((int)value > 0)
                    return Visibility.Visible;

            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The converter works one way only.
            throw new NotSupportedException();
        }
    }

}
