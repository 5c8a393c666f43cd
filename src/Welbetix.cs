/*
 * Starts and stops the app's shared services. Init must run before the rest: it sets the working
 * directory to the app's temporary folder, initializes the UI dispatcher helper, calls
 * vsn.ng.InitVsnFramework, installs the audio extension, picks connection settings from Settings,
 * starts Vsn.Vccb.vccb, logs on if credentials are stored, and starts the audio device manager.
 * Exit, called when the main window closes, cancels the audio device manager and then stops the
 * framework.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using WelbeTix.Code.AudioHardware;
using WelbeTix.Vccb.Implementation;
using System;
using System.IO;
using Vsn.Ng.LogTrace;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using static WelbeTix.Vccb.Implementation.Misc;
using Settings = WelbeTix.Code.Settings;

namespace WelbeTix
{
    public class Welbetix
    {
        public static void Init(string appName, int major, int minor, int build)
        {
            // From here on, relative file paths resolve under the app's temporary folder.
            Environment.CurrentDirectory = ApplicationData.Current.TemporaryFolder.Path;

            // Both calls run before the lock below, which uses vsn.ng.synchronization and
            // vsn.ng.logtrace.
            Code.UIDispatcher.Initialize();
            vsn.ng.InitVsnFramework(appName, "0", major, minor, build);
            lock (vsn.ng.synchronization)
            {
                using (vsn.ng.logtrace.FunctionEntry())
                {

                    vsn.ng.logtrace.TraceFunctionParameter("appName", appName);
                    vsn.ng.logtrace.TraceFunctionParameter("major  ", major);
                    vsn.ng.logtrace.TraceFunctionParameter("minor  ", minor);
                    vsn.ng.logtrace.TraceFunctionParameter("build  ", build);

                    // One AudioExtension instance is both registered with vccb and passed to
                    // NativeAudio.Environment.Start, so both share the same object.
                    var audioExtension = new VoipCommonCodeBase.Extension.AudioExtension();
                    Vsn.Vccb.vccb.extensions.audio = audioExtension;
                    NativeAudio.Environment.Start(audioExtension);

                    // Null means no custom value was chosen in Settings.
                    string? proxy_server = null;
                    string? connection_server = null;
                    int? connection_server_port = null;
                    string? service_processor_server = null;
                    Vsn.Vccb.Connection.ConnectionTypeEnum? connection_server_type = null;
                    uint? service_processor_server_port = null;


                    if (Settings.ConnectionServer.UseCustomAddress)
                    {
                        connection_server = Settings.ConnectionServer.Address;
                    }
                    else
                    {
                        // Default host built from the lower-cased app name; for example, appName
                        // "Sample" gives ssl.connectionserver.sample.com.
                        connection_server = $"ssl.connectionserver.{appName.ToLower()}.com";
                    }


                    if (Settings.ConnectionServer.UseCustomPort)
                    {
                        connection_server_port = Settings.ConnectionServer.Port;
                    }
                    if (Settings.ConnectionServer.UseCustomType)
                    {
                        connection_server_type = Settings.ConnectionServer.Type;
                    }
                    if (Settings.UseCustomVTPProxy)
                    {
                        proxy_server = Settings.CustomVTPProxy;
                    }
                    if (Settings.UseCustomServiceProcessor)
                    {
                        service_processor_server = Settings.CustomServiceProcessor;
                    }

                    // Start receives the chosen connection server address and the singleton
                    // implementations from Vccb.Implementation.
                    Vsn.Vccb.vccb.Start(connection_server, Vccb.Implementation.Misc.Instance, Vccb.Implementation.Storage.Instance, Vccb.Implementation.Visual.Instance, Vccb.Implementation.Contacts.Instance, Vccb.Implementation.VTPSettings.Instance);
                    // Automatic logon happens only when both the username and the password hash
                    // are non-empty; otherwise the account stays logged off.
                    if (Settings.Username != String.Empty && Settings.PasswordHash != String.Empty)
                    {
                        vsn.ng.logtrace.Trace("Connection server: {0}", Settings.ConnectionServer.Address);
                        Vsn.Vccb.vccb.account.Logon(Settings.Username, Settings.PasswordHash);
                    }
                    AudioDeviceManager.Instance.Start();
                    Vsn.Vccb.vccb.account.SetTwoFactorCapabilityByPhoneNumber(false);
                }
            }
        }



        public static void WriteCrashLog(string source, Object ex)
        {
        }



        private async static void LaunchUrl(Uri uri)
        {
            await Windows.System.Launcher.LaunchUriAsync(uri);
        }

        /// <summary>
        /// The audio device manager is cancelled before the framework is stopped.
        /// </summary>
        public static  void Exit()
        {
            AudioDeviceManager.Instance.Cancel();
            vsn.ng.StopVsnFramework();

        }
        /// <summary>
        /// Shows a message with a single OK button in the main window.
        /// </summary>
        private async static void MessageBoxRT(string Title, string Content)   //use the dialog box UWP control
        {
            using (vsn.ng.logtrace.FunctionEntry())
            {
                bool ok = false;
                ContentDialog dialog = new ContentDialog
                {
                    Title = Title,
                    Content = Content,
                };

                dialog.PrimaryButtonText = "OK";
                dialog.PrimaryButtonClick += new TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>(delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args) { ok = true; });

                // Depends on App.m_window already existing with its content loaded, since the
                // dialog's XamlRoot is taken from it.
                dialog.XamlRoot = App.m_window.Content.XamlRoot;

                ContentDialogResult result = await dialog.ShowAsync();
            }
        }

    }
}
