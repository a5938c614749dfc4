// Stand-in for the SimpleFileBrowser asset: a load dialog that stays open until the host answers it (FileBrowser.Answer / FileBrowser.Cancel).
using System.Collections;

namespace SimpleFileBrowser
{
    public static class FileBrowser
    {
        public enum PickMode
        {
            Files = 0,
            Folders = 1,
            FilesAndFolders = 2,
        }

        public delegate void OnSuccess(string[] paths);
        public delegate void OnCancel();

        static int s_DialogSerial;
        static OnSuccess s_OnSuccess;
        static OnCancel s_OnCancel;

        /// <summary>True when the last dialog was answered with a path, false when it was canceled.</summary>
        public static bool Success { get; private set; }

        /// <summary>The paths the last dialog was answered with.</summary>
        public static string[] Result { get; private set; }

        public static bool IsOpen { get; private set; }

        /// <summary>Stand-in: what the open dialog asks for (for the host to show).</summary>
        public static PickMode DialogPickMode { get; private set; }
        public static bool DialogAllowsMultiSelection { get; private set; }
        public static string DialogTitle { get; private set; }
        public static string DialogInitialPath { get; private set; }
        public static string DialogButtonText { get; private set; }

        public static bool ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode, bool allowMultiSelection = false,
            string initialPath = null, string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            if (IsOpen)
                return false;
            Open(pickMode, allowMultiSelection, initialPath, title, loadButtonText);
            s_OnSuccess = onSuccess;
            s_OnCancel = onCancel;
            return true;
        }

        /// <summary>Opens the dialog and yields null each frame until the host answers or cancels it.</summary>
        public static IEnumerator WaitForLoadDialog(PickMode pickMode, bool allowMultiSelection = false, string initialPath = null,
            string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            if (!ShowLoadDialog(null, null, pickMode, allowMultiSelection, initialPath, initialFilename, title, loadButtonText))
                yield break;
            int serial = s_DialogSerial;
            while (IsOpen && s_DialogSerial == serial)
                yield return null;
        }

        public static void HideDialog(bool invokeCancelCallback = false)
        {
            if (!IsOpen)
                return;
            if (invokeCancelCallback)
            {
                Cancel();
                return;
            }
            Close();
        }

        /// <summary>Stand-in (host): picks a path in the open dialog (Success = true, Result = { path }).</summary>
        public static void Answer(string path)
        {
            Answer(new[] { path });
        }

        /// <summary>Stand-in (host): picks several paths in the open dialog.</summary>
        public static void Answer(string[] paths)
        {
            if (!IsOpen)
                throw new System.InvalidOperationException("No file dialog is open");
            var callback = s_OnSuccess;
            Success = true;
            Result = paths;
            Close();
            callback?.Invoke(paths);
        }

        /// <summary>Stand-in (host): cancels the open dialog (Success = false).</summary>
        public static void Cancel()
        {
            if (!IsOpen)
                return;
            var callback = s_OnCancel;
            Success = false;
            Result = null;
            Close();
            callback?.Invoke();
        }

        /// <summary>Closes any open dialog without answering and clears the results (InputSystem.Reset calls it).</summary>
        internal static void ResetDialog()
        {
            Close();
            Success = false;
            Result = null;
        }

        static void Open(PickMode pickMode, bool allowMultiSelection, string initialPath, string title, string buttonText)
        {
            s_DialogSerial++;
            IsOpen = true;
            Success = false;
            Result = null;
            DialogPickMode = pickMode;
            DialogAllowsMultiSelection = allowMultiSelection;
            DialogInitialPath = initialPath;
            DialogTitle = title;
            DialogButtonText = buttonText;
        }

        static void Close()
        {
            IsOpen = false;
            s_OnSuccess = null;
            s_OnCancel = null;
        }
    }
}
