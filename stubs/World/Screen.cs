// Stand-in for UnityEngine.Screen, Resolution, Cursor, RuntimePlatform and SystemInfo: a fixed virtual display (1920x1080 by default) that stores what the game sets.
using System;

namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public struct RefreshRate : IEquatable<RefreshRate>, IComparable<RefreshRate>
    {
        public uint numerator;
        public uint denominator;
        public double value { get { return denominator == 0 ? 0.0 : (double)numerator / denominator; } }
        public bool Equals(RefreshRate other) { return value == other.value; }
        public int CompareTo(RefreshRate other) { return value.CompareTo(other.value); }
        public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }

    public struct Resolution
    {
        int m_Width, m_Height;
        RefreshRate m_RefreshRate;

        public int width { get { return m_Width; } set { m_Width = value; } }
        public int height { get { return m_Height; } set { m_Height = value; } }
        public int refreshRate { get { return (int)Math.Round(m_RefreshRate.value); } set { m_RefreshRate = new RefreshRate { numerator = (uint)Math.Max(0, value), denominator = 1 }; } }
        public RefreshRate refreshRateRatio { get { return m_RefreshRate; } set { m_RefreshRate = value; } }

        internal static Resolution Make(int w, int h, int hz) { var r = new Resolution { width = w, height = h }; r.refreshRate = hz; return r; }
        public override string ToString() { return m_Width + " x " + m_Height + " @ " + m_RefreshRate + "Hz"; }
    }

    public static class Screen
    {
        static int s_Width = 1920, s_Height = 1080;
        static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;
        static Resolution[] s_Resolutions = DefaultResolutions();

        static Resolution[] DefaultResolutions()
        {
            return new[]
            {
                Resolution.Make(800, 600, 60), Resolution.Make(1024, 768, 60), Resolution.Make(1280, 720, 60),
                Resolution.Make(1280, 1024, 60), Resolution.Make(1366, 768, 60), Resolution.Make(1600, 900, 60),
                Resolution.Make(1920, 1080, 60)
            };
        }

        /// <summary>Stand-in: back to 1920x1080, full-screen window, the default resolution list.</summary>
        public static void ResetState()
        {
            s_Width = 1920; s_Height = 1080; s_Mode = FullScreenMode.FullScreenWindow; s_Resolutions = DefaultResolutions();
            orientation = ScreenOrientation.LandscapeLeft; sleepTimeout = -1;
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
        }

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static float dpi { get { return 96f; } }
        public static FullScreenMode fullScreenMode { get { return s_Mode; } set { s_Mode = value; } }
        public static bool fullScreen
        {
            get { return s_Mode != FullScreenMode.Windowed; }
            set
            {
                if (value && s_Mode == FullScreenMode.Windowed) s_Mode = FullScreenMode.FullScreenWindow;
                else if (!value) s_Mode = FullScreenMode.Windowed;
            }
        }
        /// <summary>The display's own resolution (the largest in the list).</summary>
        public static Resolution currentResolution { get { return s_Resolutions[s_Resolutions.Length - 1]; } }
        /// <summary>The display's resolutions, smallest first.</summary>
        public static Resolution[] resolutions { get { return (Resolution[])s_Resolutions.Clone(); } }
        /// <summary>Stand-in: lets a host or test give the display another resolution list (smallest first).</summary>
        public static void SetAvailableResolutions(Resolution[] list) { if (list != null && list.Length > 0) s_Resolutions = (Resolution[])list.Clone(); }
        public static Rect safeArea { get { return new Rect(0f, 0f, s_Width, s_Height); } }
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout = -1;

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            s_Width = Math.Max(1, width); s_Height = Math.Max(1, height); s_Mode = fullscreenMode;
        }
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate) { SetResolution(width, height, fullscreenMode); }
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, RefreshRate preferredRefreshRate) { SetResolution(width, height, fullscreenMode); }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
        }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return 8192; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static bool supportsAudio { get { return false; } }
    }
}
