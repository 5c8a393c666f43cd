/*
 * Shows a call-quality rating as text plus a signal icon. The constructor loads six icons, and the
 * write-only Quality property maps a score from -1 to 10 onto a rating word and one of those
 * icons.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace WelbeTix.Controls
{
    public sealed partial class NetworkQualityControl : UserControl
    {
        public NetworkQualityControl()
        {
            this.InitializeComponent();

            // the images are built before the first Quality can be set (a page sets it before this control loads)
            for (int i = 0; i < Qualitylevels.Length; i++)
            {
                // Index i loads signal.i.png, so the array holds signal.0.png through
                // signal.5.png.
                Qualitylevels[i] = new BitmapImage(new Uri(string.Format("ms-appx:///images/signal/signal.{0}.png", i), UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this array already exists when
        /// the constructor loop fills it.
        /// </summary>
        ImageSource[] Qualitylevels = new ImageSource[6];

        public int Quality
        { 
            set
            {
                string ratingString;
                int iconindex;

                // Scores 0-4 map to poor, 5-6 to fair, 7-9 to good and 10 to excellent. A score of
                // -1 or any out-of-range value returns early with icon 0 and no second line of
                // text.
                switch (value)
                {
                    case -1:
                        QualityText.Text = "measuring...";
                        Indicator.Source = Qualitylevels[0];
                        return;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        ratingString = "poor";
                        iconindex = 4;
                        break;
                    case 5:
                    case 6:
                        ratingString = "fair";
                        iconindex = 3;
                        break;
                    case 7:
                    case 8:
                    case 9:
                        ratingString = "good";
                        iconindex = 2;
                        break;
                    case 10:
                        ratingString = "excellent";
                        iconindex = 1;
                        break;
                    default:
                        QualityText.Text = "unknown";
                        Indicator.Source = Qualitylevels[0];
                        return;
                }

                // For Quality 6 this shows "fair" with "expect fair call quality" on a second
                // line, and the icon is signal.3.png.
                QualityText.Text = $"{ratingString}\nexpect {ratingString} call quality";
                Indicator.Source = Qualitylevels[iconindex];
            }
        }

    }
}
