// Stand-in for UnityEngine.Screen, Resolution, Cursor and RuntimePlatform: a fixed virtual display (1920x1080 by default) that stores what the game sets.
using System;

namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, Windowed = 3 }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public struct Resolution
    {
        int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        internal static Resolution Make(int w, int h) { return new Resolution { m_Width = w, m_Height = h }; }
    }

    public static class Screen
    {
        static int s_Width = 1920, s_Height = 1080;
        static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;
        /// <summary>
        /// A fixed list of seven sizes here, while Unity reports the modes that the connected
        /// display supports.
        /// </summary>
        static readonly Resolution[] s_Resolutions =
        {
            Resolution.Make(800, 600), Resolution.Make(1024, 768), Resolution.Make(1280, 720),
            Resolution.Make(1280, 1024), Resolution.Make(1366, 768), Resolution.Make(1600, 900),
            Resolution.Make(1920, 1080)
        };

        /// <summary>Stand-in: back to 1920x1080, full-screen window.</summary>
        public static void ResetState()
        {
            s_Width = 1920; s_Height = 1080; s_Mode = FullScreenMode.FullScreenWindow;
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
        }

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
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
        /// <summary>The display's resolutions, smallest first.</summary>
        public static Resolution[] resolutions { get { return (Resolution[])s_Resolutions.Clone(); } }

        /// <summary>
        /// The new size and mode take effect at once in this stub, while Unity applies a resolution
        /// change only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            s_Width = Math.Max(1, width); s_Height = Math.Max(1, height); s_Mode = fullscreenMode;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1 }

    public static class Cursor
    {
        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
    }
}
