// Stand-in for the maker's VoIP SDK: the audio extension (VoipCommonCodeBase) and the native audio engine
// (NativeAudio). Media plays no sound: capture sends silent RTP frames to the owner every packet time,
// incoming RTP/RTCP is accepted and dropped.
using System;
using System.Threading;

namespace VoipCommonCodeBase.Extension
{
    public class AudioExtension
    {
        public bool Mute { get; set; }
    }
}

namespace VoipCommonCodeBase.Extendable
{
    internal static class NamespacePlaceholder { }
}

namespace NativeAudio
{
    public enum EStopSource { Capture, Render }

    public enum EStopReason { Cancelled }

    public struct TRtcpData { }

    public interface IMedia
    {
        void IMediaRtpDataOut(Media media, byte[] rtpData);
        void IMediaRtcpDataOut(Media media, int connectionIdx, byte[] rtcpData);
        void IMediaStopped(Media media, EStopSource source, EStopReason reason, string description);
        void IMediaRtcpSent(Media media, int connectionIdx, TRtcpData data);
        void IMediaRtcpReceived(Media media, int connectionIdx, TRtcpData data);
    }

    public interface IEnvironment
    {
        void Lock();
        void Unlock();
        void PushIndent();
        void PopIndent();
        void Trace(string format, object[] args);
        bool GetSetting(string key, out string value);
        void SetSetting(string key, string value);
    }

    public static class Environment
    {
        public static void Start(VoipCommonCodeBase.Extension.AudioExtension audio) { }
    }

    /// <summary>One audio stream. An owner that is also an IEnvironment gives the lock and trace used for its callbacks.</summary>
    public sealed class Media : IDisposable
    {
        private readonly IMedia _Owner;
        private readonly IEnvironment _Environment;
        private readonly byte _Codec;
        private readonly int _SamplesPerPacket;
        private readonly uint _PacketTime;
        private readonly uint _Ssrc = (uint)Random.Shared.Next();
        private Timer _Capture;
        private bool _Rendering;
        private ushort _Sequence;
        private uint _Timestamp;

        public Media(IMedia owner, byte codec, int channels, int lineNumber, uint sampleRate, uint packetTime, uint bitRate, int mode)
        {
            _Owner = owner;
            _Environment = owner as IEnvironment;
            _Codec = codec;
            _PacketTime = Math.Max(packetTime, 10);
            _SamplesPerPacket = (int)(sampleRate * _PacketTime / 1000) * Math.Max(channels, 1);
        }

        public void StartCapture(object parameters)
        {
            if (_Capture != null) return;
            _Capture = new Timer(_ => SendFrame(), null, (int)_PacketTime, (int)_PacketTime);
        }

        public void CancelCapture()
        {
            if (_Capture == null) return;
            _Capture.Dispose();
            _Capture = null;
            _Owner.IMediaStopped(this, EStopSource.Capture, EStopReason.Cancelled, "capture cancelled");
        }

        public void StartRender(object parameters) { _Rendering = true; }

        public void CancelRender()
        {
            if (!_Rendering) return;
            _Rendering = false;
            _Owner.IMediaStopped(this, EStopSource.Render, EStopReason.Cancelled, "render cancelled");
        }

        /// <summary>Incoming RTP (connection 0) or RTCP: accepted; the stand-in has no speaker to play it on.</summary>
        public void UdpDataIn(int connectionIdx, byte[] data, uint length) { }

        public void Dispose()
        {
            _Capture?.Dispose();
            _Capture = null;
            _Rendering = false;
        }

        private void SendFrame()
        {
            // RTP header (version 2, payload type = codec, sequence, timestamp, SSRC) + a packet of silence.
            byte silence = _Codec switch { 0 => 0xFF, 8 => 0xD5, _ => 0x00 };
            var frame = new byte[12 + _SamplesPerPacket];
            frame[0] = 0x80;
            frame[1] = (byte)(_Codec & 0x7F);
            frame[2] = (byte)(_Sequence >> 8);
            frame[3] = (byte)_Sequence;
            for (int i = 0; i < 4; i++)
            {
                frame[4 + i] = (byte)(_Timestamp >> (24 - 8 * i));
                frame[8 + i] = (byte)(_Ssrc >> (24 - 8 * i));
            }
            for (int i = 12; i < frame.Length; i++) frame[i] = silence;
            _Sequence++;
            _Timestamp += (uint)_SamplesPerPacket;

            if (_Environment != null) _Environment.Lock(); else Monitor.Enter(global::vsn.ng.synchronization);
            try
            {
                if (_Capture != null) _Owner.IMediaRtpDataOut(this, frame);
            }
            catch (Exception ex)
            {
                global::vsn.ng.logtrace.Trace("media: {0}", ex);
            }
            finally
            {
                if (_Environment != null) _Environment.Unlock(); else Monitor.Exit(global::vsn.ng.synchronization);
            }
        }
    }
}
