// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener, AudioType, Audio.AudioMixer): no sound is made; sources keep a play state that runs on the game clock for the clip's length.
using System;

namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24
    }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }

    public sealed class AudioClip : Object
    {
        [SerializeField] int m_Samples;
        [SerializeField] int m_Channels = 1;
        [SerializeField] int m_Frequency = 44100;
        [SerializeField] AudioClipLoadType m_LoadType;
        [SerializeField] bool m_PreloadAudioData = true;
        [NonSerialized] float[] m_Data;
        [NonSerialized] AudioDataLoadState m_LoadState = AudioDataLoadState.Loaded;

        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream, null, null);
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback)
        {
            return Create(name, lengthSamples, channels, frequency, stream, pcmreadercallback, null);
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels must be greater than zero.");
            if (frequency <= 0) throw new ArgumentException("Frequency must be greater than zero.");
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0.");
            return new AudioClip
            {
                name = name,
                m_Samples = lengthSamples,
                m_Channels = channels,
                m_Frequency = frequency,
                m_LoadType = stream ? AudioClipLoadType.Streaming : AudioClipLoadType.DecompressOnLoad,
            };
        }
        internal static AudioClip FromInfo(string name, int samples, int channels, int frequency)
        {
            return new AudioClip { name = name, m_Samples = Math.Max(0, samples), m_Channels = Math.Max(1, channels), m_Frequency = Math.Max(1, frequency) };
        }

        /// <summary>Seconds: samples / frequency.</summary>
        public float length { get { return m_Frequency > 0 ? m_Samples / (float)m_Frequency : 0f; } }
        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public AudioClipLoadType loadType { get { return m_LoadType; } }
        public bool preloadAudioData { get { return m_PreloadAudioData; } }
        public bool loadInBackground { get { return false; } }
        public bool ambisonic { get { return false; } }
        public AudioDataLoadState loadState { get { return m_LoadState; } }
        public bool LoadAudioData() { m_LoadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { m_LoadState = AudioDataLoadState.Unloaded; return true; }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            for (int i = 0; i < data.Length; i++)
            {
                int j = offsetSamples * m_Channels + i;
                data[i] = m_Data != null && j >= 0 && j < m_Data.Length ? m_Data[j] : 0f;
            }
            return true;
        }
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int total = m_Samples * m_Channels;
            if (m_Data == null || m_Data.Length != total) m_Data = new float[total];
            for (int i = 0; i < data.Length; i++)
            {
                int j = offsetSamples * m_Channels + i;
                if (j >= 0 && j < total) m_Data[j] = data[i];
            }
            return true;
        }
    }

    /// <summary>
    /// A silent source. Play() starts it (from the time set since the last Play, else 0) when it has a clip and is enabled on an
    /// active object; isPlaying then stays true until Stop(), or until the clip's length has passed on the unscaled game clock
    /// (times |pitch|) unless it loops. PlayOneShot counts as playing for the one-shot clip's length. playOnAwake is only stored:
    /// the stand-in never starts a source by itself. Assigning another clip stops the source, as in Unity.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_Mute;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_SpatialBlend;
        [SerializeField] int m_Priority = 128;
        [SerializeField] float m_PanStereo;
        [SerializeField] float m_MinDistance = 1f;
        [SerializeField] float m_MaxDistance = 500f;
        [SerializeField] float m_DopplerLevel = 1f;
        [SerializeField] float m_Spread;
        [SerializeField] float m_ReverbZoneMix = 1f;
        [SerializeField] bool m_BypassEffects;
        [SerializeField] bool m_BypassListenerEffects;
        [SerializeField] bool m_BypassReverbZones;
        [SerializeField] bool m_IgnoreListenerVolume;
        [SerializeField] bool m_IgnoreListenerPause;
        [SerializeField] AudioRolloffMode m_RolloffMode;
        [SerializeField] Audio.AudioMixerGroup m_OutputAudioMixerGroup;

        enum State { Stopped, Playing, Paused }
        [NonSerialized] State m_State = State.Stopped;
        [NonSerialized] float m_StartClock;     // clock when playback (re)started
        [NonSerialized] float m_StartTime;      // clip position at m_StartClock
        [NonSerialized] bool m_Seeked;          // time was set since the last Play
        [NonSerialized] float m_OneShotEnd = -1f;

        static float Clock { get { return Time.unscaledTime; } }

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (ReferenceEquals(value, m_Clip)) return;
                m_Clip = value;
                if (m_State != State.Stopped) { m_State = State.Stopped; m_StartTime = 0f; m_Seeked = false; }
            }
        }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { Rebase(); m_Pitch = Mathf.Clamp(value, -3f, 3f); } }
        public bool loop { get { return m_Loop; } set { Rebase(); m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
        public int priority { get { return m_Priority; } set { m_Priority = Mathf.Clamp(value, 0, 256); } }
        public float panStereo { get { return m_PanStereo; } set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); } }
        public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
        public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
        public float dopplerLevel { get { return m_DopplerLevel; } set { m_DopplerLevel = value; } }
        public float spread { get { return m_Spread; } set { m_Spread = value; } }
        public float reverbZoneMix { get { return m_ReverbZoneMix; } set { m_ReverbZoneMix = value; } }
        public bool bypassEffects { get { return m_BypassEffects; } set { m_BypassEffects = value; } }
        public bool bypassListenerEffects { get { return m_BypassListenerEffects; } set { m_BypassListenerEffects = value; } }
        public bool bypassReverbZones { get { return m_BypassReverbZones; } set { m_BypassReverbZones = value; } }
        public bool ignoreListenerVolume { get { return m_IgnoreListenerVolume; } set { m_IgnoreListenerVolume = value; } }
        public bool ignoreListenerPause { get { return m_IgnoreListenerPause; } set { m_IgnoreListenerPause = value; } }
        public AudioRolloffMode rolloffMode { get { return m_RolloffMode; } set { m_RolloffMode = value; } }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get { return m_OutputAudioMixerGroup; } set { m_OutputAudioMixerGroup = value; } }

        float Length { get { return m_Clip != null ? m_Clip.length : 0f; } }

        // Raw position in the clip, not wrapped.
        float Position
        {
            get { return m_State == State.Playing ? m_StartTime + (Clock - m_StartClock) * Mathf.Abs(m_Pitch) : m_StartTime; }
        }
        bool MainPlaying
        {
            get { return m_State == State.Playing && isActiveAndEnabled && m_Clip != null && (m_Loop || Position < Length); }
        }

        // Keeps the position when pitch or loop change mid-play.
        void Rebase()
        {
            if (m_State != State.Playing) return;
            if (MainPlaying) { m_StartTime = time; m_StartClock = Clock; }
            else { m_State = State.Stopped; m_StartTime = 0f; }
        }

        public bool isPlaying { get { return MainPlaying || (isActiveAndEnabled && m_OneShotEnd > Clock); } }
        public bool isVirtual { get { return false; } }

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
        public int timeSamples
        {
            get { return m_Clip != null ? (int)(time * m_Clip.frequency) : 0; }
            set { if (m_Clip != null) time = value / (float)m_Clip.frequency; }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (!m_Seeked) m_StartTime = 0f;
            m_Seeked = false;
            m_State = State.Playing;
            m_StartClock = Clock;
        }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); m_StartTime = -Mathf.Max(0f, delay) * Mathf.Abs(m_Pitch); }
        public void PlayScheduled(double time) { Play(); }
        public void SetScheduledStartTime(double time) { }
        public void SetScheduledEndTime(double time) { }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled) return;
            float end = Clock + clip.length / Mathf.Max(Mathf.Abs(m_Pitch), 0.01f);
            if (end > m_OneShotEnd) m_OneShotEnd = end;
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
        public void Stop()
        {
            m_State = State.Stopped;
            m_StartTime = 0f;
            m_Seeked = false;
            m_OneShotEnd = -1f;
        }
        public void Stop(bool stopOneShots) { Stop(); }
        public void Pause()
        {
            if (!MainPlaying) return;
            m_StartTime = time;
            m_State = State.Paused;
        }
        public void UnPause()
        {
            if (m_State != State.Paused) return;
            m_State = State.Playing;
            m_StartClock = Clock;
        }
        public void GetOutputData(float[] samples, int channel) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
    }

    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
        [SerializeField] AudioVelocityUpdateMode m_VelocityUpdateMode;
        public AudioVelocityUpdateMode velocityUpdateMode { get { return m_VelocityUpdateMode; } set { m_VelocityUpdateMode = value; } }
        public static void GetOutputData(float[] samples, int channel) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
    }

    /// <summary>Stand-in only: clip length from a WAV, MP3 or Ogg Vorbis header (no decoding).</summary>
    internal static class AudioHeader
    {
        internal static void Read(byte[] d, out int samples, out int channels, out int frequency)
        {
            samples = 0; channels = 2; frequency = 44100;
            if (d == null || d.Length < 12) return;
            try
            {
                if (Ascii(d, 0, "RIFF") && Ascii(d, 8, "WAVE")) { ReadWav(d, ref samples, ref channels, ref frequency); return; }
                if (Ascii(d, 0, "OggS")) { ReadOgg(d, ref samples, ref channels, ref frequency); return; }
                ReadMp3(d, ref samples, ref channels, ref frequency);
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

        static void ReadWav(byte[] d, ref int samples, ref int channels, ref int frequency)
        {
            int i = 12, blockAlign = 0;
            while (i + 8 <= d.Length)
            {
                int size = U32(d, i + 4);
                if (Ascii(d, i, "fmt "))
                {
                    channels = U16(d, i + 10);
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

        static void ReadOgg(byte[] d, ref int samples, ref int channels, ref int frequency)
        {
            // First page: header (27 bytes + segment table), then the Vorbis identification packet.
            int segs = d[26];
            int p = 27 + segs;
            if (d[p] == 1 && Ascii(d, p + 1, "vorbis"))
            {
                channels = d[p + 11];
                frequency = U32(d, p + 12);
            }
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

        static void ReadMp3(byte[] d, ref int samples, ref int channels, ref int frequency)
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
                channels = ((d[i + 3] >> 6) & 3) == 3 ? 1 : 2;
                frequency = rate;
                double seconds = (d.Length - i) * 8.0 / (kbps * 1000.0);
                samples = (int)(seconds * rate);
                return;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : UnityEngine.Object
    {
        public bool SetFloat(string name, float value) { return true; }
        public bool GetFloat(string name, out float value) { value = 0f; return true; }
    }
    public class AudioMixerGroup : UnityEngine.Object
    {
        public AudioMixer audioMixer { get { return null; } }
    }
}
