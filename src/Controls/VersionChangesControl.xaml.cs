/*
 * Downloads release notes and a disclaimer as XML when the control loads. On a failed download or
 * parse, Refresh shows an OK/Retry dialog and loops until it succeeds, the user picks OK (which
 * raises CloseClick), or the control is hidden. It then binds the parsed versionChanges as the
 * DataContext.
 */
using WelbeTix.Code;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Xml.Linq;

namespace WelbeTix.Controls
{
    public sealed partial class VersionChangesControl : UserControl
    {
        public delegate void CloseClickHandler(object sender, RoutedEventArgs e);
        public event CloseClickHandler CloseClick;
        public VersionInfo versionChanges = new VersionInfo();

        public VersionChangesControl()
        {
            this.InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Refresh is async void and not awaited, so the next line runs once Refresh reaches
            // its first await.
            Refresh();
            cbShowVersionInfoOnStartUp.IsChecked = Settings.ShowVersionInfoOnStartUp;
        }
        private async void Refresh()
        {
            // The dialog's button handlers set this: true means OK, which gives up and closes, and
            // false means Retry.
            bool OkButton = false;
            // Reset on each call so that a repeated Loaded event replaces the releases instead of
            // appending to them.
            versionChanges.Releases = new List<Release>();
            string versionInfoString = null;
            XElement tree;
            // Each pass is one download attempt, and only a successful parse, OK, or a hidden
            // control ends the loop.
            while (true)
            {
                _LoadingControls.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                try
                {
                    using var httpClient = new HttpClient();

                    var response = await httpClient.GetAsync($"http://client.{vsn.ng.ApplicationName}.com/VersionInfo");

                    _LoadingControls.Visibility = Microsoft.UI.Xaml.Visibility.Collapsed;

                    // A non-success status throws here, so it reaches the same error dialog as
                    // network or XML failures.
                    response.EnsureSuccessStatusCode();

                    versionInfoString = await response.Content.ReadAsStringAsync();
                    tree = XElement.Parse(versionInfoString);
                }
                catch (Exception ex)
                {
                    ContentDialog ErrorMsgDlg = new ContentDialog
                    {
                        Title = "Unable to get version info",
                        Content = ex.Message,
                        PrimaryButtonText = "OK",
                        SecondaryButtonText = "Retry"
                    };
                    ErrorMsgDlg.PrimaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
                    {
                        OkButton = true;
                    };
                    ErrorMsgDlg.SecondaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
                    {
                        OkButton = false;
                    };
                    ErrorMsgDlg.XamlRoot = App.m_window.Content.XamlRoot;
                    // When the control is not visible, the loop stops without a dialog or retry,
                    // and Releases stays empty.
                    if (ErrorMsgDlg != null && Visibility == Microsoft.UI.Xaml.Visibility.Visible)
                    {
                        var result = await ErrorMsgDlg.ShowAsync();
                    }
                    else
                    {
                        break;
                    }
                    if (OkButton)
                    {
                        // OK abandons loading and asks the host to close the control, but
                        // DataContext is still set below.
                        CloseClick(this, null);
                        break;
                    }
                    continue;
                }
                // Among the root's children, DisclaimerText fills General, and every other child
                // is a container whose child elements are releases.
                foreach (XElement r in tree.Elements())
                {
                    if (r.Name == "DisclaimerText")
                    {
                        versionChanges.General = r.Value;
                        continue;
                    }
                    foreach (XElement releaseItem in r.Elements())
                    {
                        Release release = new Release();
                        release.ReleaseItems = new List<ReleaseItem>();

                        // Version sets the release's Version, and any other tag becomes an item
                        // typed by its tag name; for example,
                        // <Version>2.1</Version><Fixed>Crash</Fixed> gives Version "2.1" and one
                        // item with Type "Fixed" and Value "Crash".
                        foreach (XElement releaseTag in releaseItem.Elements())
                        {
                            if (releaseTag.Name == "Version")
                            {
                                release.Version = releaseTag.Value;
                                continue;
                            }
                            ReleaseItem ri = new ReleaseItem();
                            ri.Type = releaseTag.Name.ToString();
                            ri.Value = releaseTag.Value;
                            release.ReleaseItems.Add(ri);
                        }
                        versionChanges.Releases.Add(release);
                    }
                }
                break;
            }
            // This runs on every exit from the loop, failures included, so the view binds whatever
            // was parsed.
            DataContext = versionChanges;
        }

        private void cbShowVersionInfoOnStartUp_Click(object sender, RoutedEventArgs e)
        {
            Settings.ShowVersionInfoOnStartUp = (bool)cbShowVersionInfoOnStartUp.IsChecked;
        }
    }
}
