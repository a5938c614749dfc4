// Stand-in for UnityEngine.Networking (UnityWebRequest, DownloadHandlerAudioClip, UnityWebRequestMultimedia): "file://" URLs and plain paths are read from disk at once; there is no network.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    /// <summary>Builds an AudioClip named after the file; its length comes from the WAV/MP3/Ogg header (the sound is not decoded).</summary>
    public sealed class DownloadHandlerAudioClip
    {
        AudioClip m_Clip;

        internal void Receive(byte[] bytes, string path)
        {
            int samples, frequency;
            AudioHeader.Read(bytes, out samples, out frequency);
            m_Clip = AudioClip.FromInfo(Path.GetFileNameWithoutExtension(path), samples, frequency);
        }

        public static AudioClip GetContent(UnityWebRequest www)
        {
            var h = www != null ? www.m_DownloadHandler : null;
            return h != null ? h.m_Clip : null;
        }
    }

    /// <summary>
    /// SendWebRequest completes at once: a "file://" URL or a plain path is read from disk (missing file: ConnectionError
    /// "Cannot connect to destination host"); any other URL fails with ConnectionError, as with no network.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { Success = 1, ConnectionError = 2, ProtocolError = 3 }

        readonly string m_Url;
        internal readonly DownloadHandlerAudioClip m_DownloadHandler;
        Result m_Result;
        string m_Error;
        bool m_Sent;

        internal UnityWebRequest(string url, DownloadHandlerAudioClip downloadHandler) { m_Url = url; m_DownloadHandler = downloadHandler; }

        public Result result { get { return m_Result; } }
        public string error { get { return m_Error; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin a request more than once");
            m_Sent = true;
            var op = new UnityWebRequestAsyncOperation();
            Run();
            op.Complete();
            return op;
        }

        void Finish(Result r, string error)
        {
            m_Result = r; m_Error = error;
        }

        /// <summary>The local path for "file://" URLs and plain paths; null for anything else.</summary>
        static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = url.Substring("file://".Length);
                if (p.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) p = p.Substring("localhost".Length);
                // "file:///C:/x" on Windows names the drive path.
                if (p.Length >= 3 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                if (!File.Exists(p) && p.IndexOf('%') >= 0)
                {
                    string unescaped = Uri.UnescapeDataString(p);
                    if (File.Exists(unescaped)) p = unescaped;
                }
                return p;
            }
            int colon = url.IndexOf("://", StringComparison.Ordinal);
            if (colon > 0) return null;
            return url;
        }

        void Run()
        {
            string path = LocalPath(m_Url);
            if (path == null)
            {
                Finish(Result.ConnectionError, "Cannot connect to destination host");
                return;
            }
            byte[] bytes;
            try
            {
                if (!File.Exists(path)) { Finish(Result.ConnectionError, "Cannot connect to destination host"); return; }
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Finish(Result.ConnectionError, "Cannot connect to destination host");
                return;
            }
            m_DownloadHandler.Receive(bytes, path);
            Finish(Result.Success, null);
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, new DownloadHandlerAudioClip());
        }
    }
}
