// Stand-in for the maker's video player CPlayer: plays no picture; reads an AVI or MP4 header and runs a clock over its duration.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Console.Shared
{
    public class CPlayer
    {
        public enum PlayerState { Closed, Connecting, Buffering, Stopped, Paused, Playing, Stopping }

        readonly object _lock = new object();
        readonly Stopwatch _clock = new Stopwatch();
        PlayerState _state = PlayerState.Closed;
        double _dDuration, _dPosition;

        public CPlayer(IntPtr hWndVideo, IntPtr hWndEvents) { }

        public double FrameRate { get; private set; }

        public void SetStretch(bool bStretch) { }
        public void ResizeVideo(short iWidth, short iHeight) { }

        public void Shutdown()
        {
            lock (_lock) { _clock.Reset(); _state = PlayerState.Closed; }
        }

        // 0 when the file's header gives the duration and frame rate, non-zero otherwise.
        public int OpenURL(string sPath)
        {
            double dDuration = 0, dFps = 0;
            try
            {
                using (var fs = File.OpenRead(sPath))
                {
                    byte[] b = Read(fs, 12);
                    fs.Position = 0;
                    if (Ascii(b, 0) == "RIFF" && Ascii(b, 8) == "AVI ") Avi(fs, ref dDuration, ref dFps);
                    else Mp4(fs, fs.Length, new Mp4Info(), ref dDuration, ref dFps);
                }
            }
            catch (Exception) { }
            lock (_lock)
            {
                _clock.Reset();
                _dPosition = 0;
                bool bOk = dDuration > 0 && dFps > 0;
                _dDuration = bOk ? dDuration : 0;
                FrameRate = bOk ? dFps : 0;
                _state = bOk ? PlayerState.Stopped : PlayerState.Closed;
                return bOk ? 0 : 1;
            }
        }

        public double GetDuration() { return _dDuration; }

        public double GetPosition()
        {
            lock (_lock) { Tick(); return _dPosition + _clock.Elapsed.TotalSeconds; }
        }

        public PlayerState GetState()
        {
            lock (_lock) { Tick(); return _state; }
        }

        public bool IsPlaying { get { return GetState() == PlayerState.Playing; } }

        public int Play()
        {
            lock (_lock)
            {
                Tick();
                if (_state == PlayerState.Closed || _dPosition >= _dDuration) return 1;
                _state = PlayerState.Playing;
                _clock.Start();
                return 0;
            }
        }

        public int Pause()
        {
            lock (_lock)
            {
                Tick();
                if (_state != PlayerState.Playing) return 1;
                Hold(PlayerState.Paused);
                return 0;
            }
        }

        public int SetPosition(double dSeconds)
        {
            lock (_lock)
            {
                if (_state == PlayerState.Closed) return 1;
                _dPosition = Math.Max(0, Math.Min(_dDuration, dSeconds));
                _clock.Reset();
                if (_state == PlayerState.Playing) _clock.Start();
                return 0;
            }
        }

        // Folds the running clock into the position; at the end it stops.
        void Tick()
        {
            if (_state == PlayerState.Playing && _dPosition + _clock.Elapsed.TotalSeconds >= _dDuration) Hold(PlayerState.Stopped);
        }

        void Hold(PlayerState state)
        {
            _dPosition = Math.Min(_dDuration, _dPosition + _clock.Elapsed.TotalSeconds);
            _clock.Reset();
            _state = state;
        }

        #region Headers
        static byte[] Read(Stream s, int n)
        {
            var b = new byte[n];
            int iRead = 0, i;
            while (iRead < n && (i = s.Read(b, iRead, n - iRead)) > 0) iRead += i;
            return b;
        }

        static string Ascii(byte[] b, int i) { return Encoding.ASCII.GetString(b, i, 4); }
        static uint LE(byte[] b, int i) { return BitConverter.ToUInt32(b, i); }
        static ulong BE(byte[] b, int i, int n) { ulong u = 0; for (int k = 0; k < n; k++) u = u << 8 | b[i + k]; return u; }

        // avih: microseconds per frame, then total frames at +16.
        static void Avi(Stream s, ref double dDuration, ref double dFps)
        {
            byte[] b = Read(s, 4096);
            for (int i = 12; i + 32 <= b.Length; i++)
            {
                if (Ascii(b, i) != "avih") continue;
                uint uUsPerFrame = LE(b, i + 8), nFrames = LE(b, i + 24);
                if (uUsPerFrame == 0) return;
                dFps = 1e6 / uUsPerFrame;
                dDuration = nFrames * (double)uUsPerFrame / 1e6;
                return;
            }
        }

        class Mp4Info { public double Timescale; public bool Video; public ulong Samples, Ticks; }

        // Boxes: mvhd gives the duration; a video track's mdhd timescale and stts sample counts give the frame rate.
        static void Mp4(Stream s, long lEnd, Mp4Info trak, ref double dDuration, ref double dFps)
        {
            while (s.Position + 8 <= lEnd)
            {
                long lStart = s.Position;
                byte[] h = Read(s, 8);
                long lSize = (long)BE(h, 0, 4);
                string sType = Ascii(h, 4);
                if (lSize == 1) lSize = (long)BE(Read(s, 8), 0, 8);
                else if (lSize == 0) lSize = lEnd - lStart;
                if (lSize < 8) return;
                long lNext = lStart + lSize;
                if (sType == "trak")
                {
                    var t = new Mp4Info();
                    Mp4(s, lNext, t, ref dDuration, ref dFps);
                    if (t.Video && t.Ticks > 0 && t.Timescale > 0) dFps = t.Samples * t.Timescale / t.Ticks;
                }
                else if ("moov mdia minf stbl".Contains(sType)) Mp4(s, lNext, trak, ref dDuration, ref dFps);
                else if (sType == "mvhd" || sType == "mdhd" || sType == "hdlr" || sType == "stts")
                {
                    byte[] d = Read(s, (int)Math.Min(lNext - s.Position, 1 << 20));
                    bool v1 = d[0] == 1;
                    if (sType == "hdlr") trak.Video = Ascii(d, 8) == "vide";
                    else if (sType == "stts")
                        for (int i = 0, n = (int)BE(d, 4, 4); i < n && 16 + 8 * i <= d.Length; i++)
                        {
                            ulong uCount = BE(d, 8 + 8 * i, 4);
                            trak.Samples += uCount;
                            trak.Ticks += uCount * BE(d, 12 + 8 * i, 4);
                        }
                    else
                    {
                        double dScale = BE(d, v1 ? 20 : 12, 4);
                        if (sType == "mdhd") trak.Timescale = dScale;
                        else if (dScale > 0) dDuration = BE(d, v1 ? 24 : 16, v1 ? 8 : 4) / dScale;
                    }
                }
                s.Position = lNext;
            }
        }
        #endregion
    }
}
