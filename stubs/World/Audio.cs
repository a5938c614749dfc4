// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener, AudioType): no sound is made; sources keep a play state that runs on the game clock for the clip's length.
using System;

namespace UnityEngine
{
    public enum AudioType { MPEG = 13 }

    public sealed class AudioClip : Object
    {
        [SerializeField] int m_Samples;
        [SerializeField] int m_Frequency = 44100;

        AudioClip() { }

        internal static AudioClip FromInfo(string name, int samples, int frequency)
        {
            return new AudioClip { name = name, m_Samples = Math.Max(0, samples), m_Frequency = Math.Max(1, frequency) };
        }

        /// <summary>Seconds: samples / frequency.</summary>
        public float length { get { return m_Frequency > 0 ? m_Samples / (float)m_Frequency : 0f; } }
    }

    /// <summary>
    /// A silent source. Play() starts it (from the time set since the last Play, else 0) when it has a clip and is enabled on an
    /// active object; isPlaying then stays true until Stop(), or until the clip's length has passed on the unscaled game clock
    /// (times |pitch|) unless it loops. playOnAwake is only stored: the stand-in never starts a source by itself. Assigning
    /// another clip stops the source, as in Unity.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;

        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartClock;     // clock when playback (re)started
        [NonSerialized] float m_StartTime;      // clip position at m_StartClock
        [NonSerialized] bool m_Seeked;          // time was set since the last Play

        static float Clock { get { return Time.unscaledTime; } }

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (ReferenceEquals(value, m_Clip)) return;
                m_Clip = value;
                if (m_Playing) { m_Playing = false; m_StartTime = 0f; m_Seeked = false; }
            }
        }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { Rebase(); m_Pitch = Mathf.Clamp(value, -3f, 3f); } }
        public bool loop { get { return m_Loop; } set { Rebase(); m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        float Length { get { return m_Clip != null ? m_Clip.length : 0f; } }

        // Raw position in the clip, not wrapped.
        float Position
        {
            get { return m_Playing ? m_StartTime + (Clock - m_StartClock) * Mathf.Abs(m_Pitch) : m_StartTime; }
        }

        // Keeps the position when pitch or loop change mid-play.
        void Rebase()
        {
            if (!m_Playing) return;
            if (isPlaying) { m_StartTime = time; m_StartClock = Clock; }
            else { m_Playing = false; m_StartTime = 0f; }
        }

        public bool isPlaying
        {
            get { return m_Playing && isActiveAndEnabled && m_Clip != null && (m_Loop || Position < Length); }
        }

        /// <summary>Seconds into the clip (0 once a non-looping clip has ended).</summary>
        public float time
        {
            get
            {
                float len = Length;
                if (len <= 0f) return 0f;
                float p = Position;
                if (m_Loop) return p % len;
                return p >= len ? 0f : p;
            }
            set
            {
                m_StartTime = Mathf.Max(0f, value);
                m_StartClock = Clock;
                m_Seeked = true;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (!m_Seeked) m_StartTime = 0f;
            m_Seeked = false;
            m_Playing = true;
            m_StartClock = Clock;
        }
        public void Stop()
        {
            m_Playing = false;
            m_StartTime = 0f;
            m_Seeked = false;
        }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Stand-in only: clip length from a WAV, MP3 or Ogg Vorbis header (no decoding).</summary>
    internal static class AudioHeader
    {
        internal static void Read(byte[] d, out int samples, out int frequency)
        {
            samples = 0; frequency = 44100;
            if (d == null || d.Length < 12) return;
            try
            {
                if (Ascii(d, 0, "RIFF") && Ascii(d, 8, "WAVE")) { ReadWav(d, ref samples, ref frequency); return; }
                if (Ascii(d, 0, "OggS")) { ReadOgg(d, ref samples, ref frequency); return; }
                ReadMp3(d, ref samples, ref frequency);
            }
            catch (IndexOutOfRangeException) { }
        }

        static bool Ascii(byte[] d, int at, string s)
        {
            if (at + s.Length > d.Length) return false;
            for (int i = 0; i < s.Length; i++) if (d[at + i] != s[i]) return false;
            return true;
        }
        static int U16(byte[] d, int i) { return d[i] | (d[i + 1] << 8); }
        static int U32(byte[] d, int i) { return d[i] | (d[i + 1] << 8) | (d[i + 2] << 16) | (d[i + 3] << 24); }

        static void ReadWav(byte[] d, ref int samples, ref int frequency)
        {
            int i = 12, blockAlign = 0;
            while (i + 8 <= d.Length)
            {
                int size = U32(d, i + 4);
                if (Ascii(d, i, "fmt "))
                {
                    frequency = U32(d, i + 12);
                    blockAlign = U16(d, i + 20);
                }
                else if (Ascii(d, i, "data"))
                {
                    int dataSize = Math.Min(size < 0 ? int.MaxValue : size, d.Length - i - 8);
                    if (blockAlign > 0) samples = dataSize / blockAlign;
                    return;
                }
                if (size < 0) return;
                i += 8 + size + (size & 1);
            }
        }

        static void ReadOgg(byte[] d, ref int samples, ref int frequency)
        {
            // First page: header (27 bytes + segment table), then the Vorbis identification packet.
            int segs = d[26];
            int p = 27 + segs;
            if (d[p] == 1 && Ascii(d, p + 1, "vorbis"))
                frequency = U32(d, p + 12);
            // Length: the granule position of the last page.
            for (int i = d.Length - 27; i >= 0; i--)
                if (d[i] == (byte)'O' && Ascii(d, i, "OggS"))
                {
                    long granule = (uint)U32(d, i + 6) | ((long)U32(d, i + 10) << 32);
                    if (granule > 0 && granule < int.MaxValue) samples = (int)granule;
                    return;
                }
        }

        static readonly int[] s_Mp3BitratesV1L3 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
        static readonly int[] s_Mp3BitratesV2L3 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
        static readonly int[] s_Mp3Rates = { 44100, 48000, 32000, 0 };

        static void ReadMp3(byte[] d, ref int samples, ref int frequency)
        {
            int i = 0;
            if (Ascii(d, 0, "ID3") && d.Length > 10)
                i = 10 + ((d[6] & 0x7F) << 21 | (d[7] & 0x7F) << 14 | (d[8] & 0x7F) << 7 | (d[9] & 0x7F));
            for (; i + 4 <= d.Length; i++)
            {
                if (d[i] != 0xFF || (d[i + 1] & 0xE0) != 0xE0) continue;
                int version = (d[i + 1] >> 3) & 3;   // 3 = MPEG1, 2 = MPEG2, 0 = MPEG2.5
                int layer = (d[i + 1] >> 1) & 3;     // 1 = layer III
                int brIndex = (d[i + 2] >> 4) & 15;
                int srIndex = (d[i + 2] >> 2) & 3;
                if (version == 1 || layer == 0 || brIndex == 0 || brIndex == 15 || srIndex == 3) continue;
                int kbps = version == 3 ? s_Mp3BitratesV1L3[brIndex] : s_Mp3BitratesV2L3[brIndex];
                int rate = s_Mp3Rates[srIndex] / (version == 3 ? 1 : version == 2 ? 2 : 4);
                frequency = rate;
                double seconds = (d.Length - i) * 8.0 / (kbps * 1000.0);
                samples = (int)(seconds * rate);
                return;
            }
        }
    }
}
