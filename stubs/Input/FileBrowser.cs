// Stand-in for the SimpleFileBrowser asset: a load dialog that stays open until the host answers it (FileBrowser.Answer / FileBrowser.Cancel).
using System.Collections;

namespace SimpleFileBrowser
{
    public static class FileBrowser
    {
        public enum PickMode
        {
            Folders = 1,
        }

        static int s_DialogSerial;

        /// <summary>True when the last dialog was answered with a path, false when it was canceled.</summary>
        public static bool Success { get; private set; }

        /// <summary>The paths the last dialog was answered with.</summary>
        public static string[] Result { get; private set; }

        public static bool IsOpen { get; private set; }

        /// <summary>Opens the dialog and yields null each frame until the host answers or cancels it.</summary>
        public static IEnumerator WaitForLoadDialog(PickMode pickMode, bool allowMultiSelection = false, string initialPath = null,
            string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            if (IsOpen)
                yield break;
            s_DialogSerial++;
            IsOpen = true;
            Success = false;
            Result = null;
            int serial = s_DialogSerial;
            while (IsOpen && s_DialogSerial == serial)
                yield return null;
        }

        /// <summary>Stand-in (host): picks a path in the open dialog (Success = true, Result = { path }).</summary>
        public static void Answer(string path)
        {
            if (!IsOpen)
                throw new System.InvalidOperationException("No file dialog is open");
            Success = true;
            Result = new[] { path };
            IsOpen = false;
        }

        /// <summary>Stand-in (host): cancels the open dialog (Success = false).</summary>
        public static void Cancel()
        {
            if (!IsOpen)
                return;
            Success = false;
            Result = null;
            IsOpen = false;
        }

        /// <summary>Closes any open dialog without answering and clears the results (InputSystem.Reset calls it).</summary>
        internal static void ResetDialog()
        {
            IsOpen = false;
            Success = false;
            Result = null;
        }
    }
}
