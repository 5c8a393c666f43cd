/*
 * Hosts a diagnostics page that toggles the two-factor-by-phone flag, opens other pages, starts or
 * ends a test call, and exercises NativeAudio capture and playback. One lazily created Media
 * object is shared by capture and playback; the two bool flags decide when it may be disposed.
 * While playback is active, RTP and RTCP packets the Media emits are fed straight back into its
 * UDP input, so captured audio is played locally. Button handlers, packet callbacks and the
 * IEnvironment Lock/Unlock pair all serialize on the same synchronization monitor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using WelbeTix.Common;
using NativeAudio;
using Vsn.Ng;
using Vsn.Vccb;
using Vsn.Vccb.Session.Call;
using static Vsn.Ng.LogTrace.CLogTrace;
using static vsn.ng;


namespace WelbeTix.Pages
{
    public sealed partial class DebugPage : LayoutAwarePage, NativeAudio.IMedia, NativeAudio.IEnvironment
    {
        Voip _VoipCall;
        Media _Media;
        private bool _Capture;
        private bool _Render;
        /// <summary>
        /// Static, so one list is shared by every DebugPage instance.
        /// </summary>
        public static List<byte[]> _RecordedSound = new List<byte[]>();

        public DebugPage()
        {
            this.InitializeComponent();
            // The checkbox starts from the stored account value; cbTwoFactorByPhoneNumber_Click
            // writes changes back.
            cbTwoFactorByPhoneNumber.IsChecked = vccb.account.GetTwoFactorCapabilityByPhoneNumber();
        }

        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the page as its own DataContext lets XAML bindings resolve against this
            // page's members.
            DataContext = this;
        }
        public void ShowContactDetailsPage(Object navigationParameter)
        {
            // ContactDetailsPage receives a two-element list with the caller's parameter first.
            List<object> parameters = new List<Object>();
            parameters.Add(navigationParameter);
            parameters.Add("");
            this.Frame.Navigate(typeof(ContactDetailsPage), parameters);
        }

        /// <summary>
        /// Reads the whole stream into a byte array that is exactly as long as the data read.
        /// </summary>
        public static byte[] ReadToEnd(System.IO.Stream stream)
        {
            long originalPosition = 0;

            // A seekable stream is read from its start. A non-seekable one is read from wherever
            // it currently is.
            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // When the buffer fills, one extra byte is read to tell a full buffer from end
                    // of stream. For a 5000-byte stream: the first read fills 4096 bytes, and the
                    // extra byte exists, so the buffer grows to 8192 with 4097 bytes used. The
                    // next read adds 903, making 5000. The following read returns 0.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            // Doubling keeps the number of reallocations logarithmic in the stream
                            // length.
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                // The buffer is trimmed to the bytes actually read. A stream of exactly 4096 bytes
                // skips this copy, because the extra-byte read returns -1 and the next Read asks
                // for zero bytes.
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                if (stream.CanSeek)
                {
                    // Restores the caller's position even if a read throws.
                    stream.Position = originalPosition;
                }
            }
            
        }

        private void btnLockNative_Click(object sender, RoutedEventArgs e)
        {
            logtrace.ShowTrace();
        }

        private void btnLockManaged_Click(object sender, RoutedEventArgs e)
        {
            // The tester thread's own lock on synchronization blocks until this handler leaves the
            // outer lock. Only then does it log.
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    threadpool.StartThread("tester", () =>
                    {
                        lock (synchronization)
                        {
                            logtrace.Log("log");
                        }
                    });
                }
            }
        }

        private void cbTwoFactorByPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            // Writes the checkbox state back to the account setting read in the constructor.
            vccb.account.SetTwoFactorCapabilityByPhoneNumber(cbTwoFactorByPhoneNumber.IsChecked.Value);
        }

        async void MessageBoxRT(string Title, string Content)
        {
            bool ok = false;
            ContentDialog message = new ContentDialog
            {
                Title = Title,
                Content = Content
            };

            message.PrimaryButtonText = "OK";
            message.PrimaryButtonClick +=
                (ContentDialog sender, ContentDialogButtonClickEventArgs args) =>
                {
                    ok = true;
                };

            // A ContentDialog in WinUI needs its XamlRoot set before ShowAsync, or it cannot be
            // shown.
            message.XamlRoot = this.XamlRoot;
            ContentDialogResult retval = await message.ShowAsync();
        }

        private void AudioTestControl_Loaded_1(object sender, RoutedEventArgs e)
        {

        }

        private void CallerIdPageButton_Click(object sender, RoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(AddCallerIdPage));
        }

        private void btnUnitTest1_Click(object sender, RoutedEventArgs e)
        {
        }

        async void OutputToken( string TokenUri )
        {
            ContentDialog message = new ContentDialog
            {
                Content = TokenUri
            };

            // As in MessageBoxRT, the XamlRoot must be set before the dialog is shown.
            message.XamlRoot = this.XamlRoot;
            ContentDialogResult retval = await message.ShowAsync();
        }


        private void btnResamplerTest_Click(object sender, RoutedEventArgs e)
        {
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    // Toggles a test call. The first click starts one, and the next click ends it
                    // with a normal end cause.
                    if (_VoipCall == null)
                    {
                        _VoipCall = new Voip();
                        if (!_VoipCall.Start("+31000000001", null, null))
                        {
                            // A failed Start leaves the field null, so the next click tries to
                            // start again rather than ending a call.
                            _VoipCall = null;
                            return;
                        }
                    }
                    else
                    {
                        _VoipCall.End(Voip.EndCauseEnum.Normal);
                        _VoipCall = null;
                    }
                    return;
                }
            }
        }

        private void btnShowPage_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnTestVTP_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnUnitTest2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void InitMedia()
        {
            // Created once and then reused by both capture and playback until ExitMedia disposes
            // it.
            if (_Media == null)
            {
                Int32 linenumber = 1;
                UInt32 samplerate = 8000;
                UInt32 bitrate = 64000;
                UInt32 packettime = 20;
                byte codec = 8;
                _Media = new NativeAudio.Media(this, codec, 1, linenumber, samplerate, packettime, bitrate, 1);
            }
        }
        private void ExitMedia()
        {
            // Disposes only after both capture and playback have been cancelled, so stopping one
            // direction keeps the other running.
            if ((_Media != null) && !_Render && !_Capture)
            {
                _Media.Dispose();
                _Media = null;
            }
        }
        private void btnCaptureStart_Click(object sender, RoutedEventArgs e)
        {
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    // The flag is set before InitMedia so that a concurrent cancel of the other
                    // direction cannot dispose the Media in between. Both run under the same lock.
                    _Capture = true;
                    InitMedia();
                    _Media.StartCapture(null);
                }
            }
        }
        private void btnCaptureCancel_Click(object sender, RoutedEventArgs e)
        {
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    _Capture = false;
                    // The null-conditional operator covers a cancel pressed before any start.
                    _Media?.CancelCapture();
                    ExitMedia();
                }
            }
        }
        private void btnPlayStart_Click(object sender, RoutedEventArgs e)
        {
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    _Render = true;
                    InitMedia();
                    _Media.StartRender(null);
                }
            }
        }
        private void btnPlayCancel_Click(object sender, RoutedEventArgs e)
        {
            lock (synchronization)
            {
                using (FunctionEntry()) 
                {
                    _Render = false;
                    _Media?.CancelRender();
                    ExitMedia();
                }
            }
        }
        #region IMedia
        /// <summary>
        /// Loops outgoing RTP back into the same Media on connection 0 while playback is active, so
        /// captured audio is heard locally.
        /// </summary>
        void IMedia.IMediaRtpDataOut(Media media, byte[] rtpData)
        {
            lock (synchronization)
            {
            {
                logtrace.Trace("RTP Out");
            }
            if (_Render)
            {
                _Media.UdpDataIn(0, rtpData, (uint)rtpData.Length);
            }
            }
        }

        /// <summary>
        /// Same loopback as for RTP, but this keeps the connection index the Media reported.
        /// </summary>
        void IMedia.IMediaRtcpDataOut(Media media, int connectionIdx, byte[] rtcpData)
        {
            lock (synchronization)
            {
            { 
                logtrace.Trace("RTCP Out"); 
            }
            if (_Render)
            {
                _Media.UdpDataIn(connectionIdx, rtcpData, (uint)rtcpData.Length);
            }
            }
        }

        void IMedia.IMediaStopped(Media media, EStopSource source, EStopReason reason, String description)
        {
        }

        void IMedia.IMediaRtcpSent(Media media, Int32 connectionIdx, TRtcpData data)
        {
        }

        void IMedia.IMediaRtcpReceived(Media media, Int32 connectionIdx, TRtcpData data)
        {
        }
        #endregion
        #region IEnvironment
        void IEnvironment.Lock()
        {
            // The native side locks the same monitor as the button handlers, so its calls
            // serialize with them. Every Lock must be paired with an Unlock on the same thread.
            Monitor.Enter(synchronization);
        }

        void IEnvironment.Unlock()
        {
            Monitor.Exit(synchronization);
        }

        void IEnvironment.PushIndent()
        {
            logtrace.indent.Push();
        }

        void IEnvironment.PopIndent()
        {
            logtrace.indent.Pop();
        }

        void IEnvironment.Trace(String format, object[] args)
        {
            logtrace.Trace(format, args);
        }

        bool IEnvironment.GetSetting(String key, out String value)
        {
            // No settings are stored: every lookup reports not found with a null value.
            value = null;
            return false;
        }

        /// <summary>
        /// Values written here are discarded, matching GetSetting, which never finds any.
        /// </summary>
        void IEnvironment.SetSetting(String key, String value)
        {
        }

        #endregion
    }
}
