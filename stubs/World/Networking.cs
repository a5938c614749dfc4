// Stand-in for UnityEngine.Networking (UnityWebRequest, download handlers, UnityWebRequestMultimedia/Texture): "file://" URLs and plain paths are read from disk at once; there is no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler : IDisposable
    {
        byte[] m_Data;
        bool m_Done;
        string m_Error;

        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data != null ? Encoding.UTF8.GetString(m_Data) : null; } }
        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Error; } }
        public virtual void Dispose() { }

        /// <summary>Stand-in: takes the whole response; returns an error text when the content cannot be used.</summary>
        internal virtual string Receive(byte[] bytes, string path)
        {
            m_Data = bytes;
            m_Done = true;
            return null;
        }
        internal void Fail(string error) { m_Error = error; m_Done = true; }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler != null ? www.downloadHandler.text : null; }
    }

    /// <summary>Builds an AudioClip named after the file; its length comes from the WAV/MP3/Ogg header (the sound is not decoded).</summary>
    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        AudioClip m_Clip;
        readonly AudioType m_Type;

        public DownloadHandlerAudioClip(string url, AudioType audioType) { m_Type = audioType; }
        public DownloadHandlerAudioClip(Uri uri, AudioType audioType) { m_Type = audioType; }

        public AudioClip audioClip { get { return m_Clip; } }
        public bool streamAudio { get; set; }
        public bool compressed { get; set; }

        internal override string Receive(byte[] bytes, string path)
        {
            base.Receive(bytes, path);
            int samples, channels, frequency;
            AudioHeader.Read(bytes, out samples, out channels, out frequency);
            m_Clip = AudioClip.FromInfo(Path.GetFileNameWithoutExtension(path), samples, channels, frequency);
            return null;
        }

        public static AudioClip GetContent(UnityWebRequest www)
        {
            var h = www != null ? www.downloadHandler as DownloadHandlerAudioClip : null;
            return h != null ? h.audioClip : null;
        }
    }

    /// <summary>Builds a Texture2D sized from the PNG/JPEG header (pixels not decoded).</summary>
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;
        readonly bool m_Readable = true;

        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { m_Readable = readable; }

        public Texture2D texture { get { return m_Texture; } }

        internal override string Receive(byte[] bytes, string path)
        {
            base.Receive(bytes, path);
            var t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
            if (!t.LoadImage(bytes, !m_Readable)) return "Failed to decode texture";
            m_Texture = t;
            return null;
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            var h = www != null ? www.downloadHandler as DownloadHandlerTexture : null;
            return h != null ? h.texture : null;
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    /// <summary>
    /// SendWebRequest completes at once: a "file://" URL or a plain path is read from disk (missing file: ConnectionError
    /// "Cannot connect to destination host"); any other URL fails with ConnectionError, as with no network.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        Result m_Result = Result.InProgress;
        string m_Error;
        bool m_Sent, m_Done, m_Disposed;
        long m_ResponseCode;

        public UnityWebRequest() { method = kHttpVerbGET; disposeDownloadHandlerOnDispose = true; disposeUploadHandlerOnDispose = true; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(Uri uri) : this(uri != null ? uri.ToString() : null) { }
        public UnityWebRequest(string url, string method) : this(url) { this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Get(Uri uri) { return Get(uri != null ? uri.ToString() : null); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }

        public string url { get; set; }
        public Uri uri { get { return url != null ? new Uri(url, UriKind.RelativeOrAbsolute) : null; } set { url = value != null ? value.ToString() : null; } }
        public string method { get; set; }
        public int timeout { get; set; }
        public int redirectLimit { get; set; }
        public bool useHttpContinue { get; set; }
        public bool chunkedTransfer { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; }
        public bool disposeUploadHandlerOnDispose { get; set; }

        public Result result { get { return m_Result; } }
        public string error { get { return m_Error; } }
        public bool isDone { get { return m_Done; } }
        public bool isModifiable { get { return !m_Sent; } }
        public long responseCode { get { return m_ResponseCode; } }
        public float downloadProgress { get { return m_Done ? 1f : m_Sent ? 0f : -1f; } }
        public float uploadProgress { get { return m_Done ? 1f : m_Sent ? 0f : -1f; } }
        public ulong downloadedBytes { get { return downloadHandler != null && downloadHandler.data != null ? (ulong)downloadHandler.data.Length : 0UL; } }
        [Obsolete("UnityWebRequest.isNetworkError is deprecated. Use (UnityWebRequest.result == UnityWebRequest.Result.ConnectionError) instead.")]
        public bool isNetworkError { get { return m_Result == Result.ConnectionError; } }
        [Obsolete("UnityWebRequest.isHttpError is deprecated. Use (UnityWebRequest.result == UnityWebRequest.Result.ProtocolError) instead.")]
        public bool isHttpError { get { return m_Result == Result.ProtocolError; } }

        public void SetRequestHeader(string name, string value) { }
        public string GetRequestHeader(string name) { return null; }
        public string GetResponseHeader(string name) { return null; }
        public void Abort()
        {
            if (m_Done) return;
            Finish(Result.ConnectionError, "Request aborted");
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Disposed) throw new ObjectDisposedException("UnityWebRequest");
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin a request more than once");
            m_Sent = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            Run();
            op.Complete();
            return op;
        }
        [Obsolete("Use SendWebRequest.")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        void Finish(Result r, string error)
        {
            m_Result = r; m_Error = error; m_Done = true;
            if (error != null && downloadHandler != null) downloadHandler.Fail(error);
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
            string path = LocalPath(url);
            if (path == null)
            {
                Finish(Result.ConnectionError, "Cannot connect to destination host");
                return;
            }
            byte[] bytes;
            try
            {
                if (!File.Exists(path)) { Finish(Result.ConnectionError, "Cannot connect to destination host"); return; }
                bytes = method == kHttpVerbHEAD ? new byte[0] : File.ReadAllBytes(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Finish(Result.ConnectionError, "Cannot connect to destination host");
                return;
            }
            m_ResponseCode = 200;
            string err = downloadHandler != null ? downloadHandler.Receive(bytes, path) : null;
            if (err != null) Finish(Result.DataProcessingError, err);
            else Finish(Result.Success, null);
        }

        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType), null);
        }
        public static UnityWebRequest GetAudioClip(Uri uri, AudioType audioType) { return GetAudioClip(uri != null ? uri.ToString() : null, audioType); }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null);
        }
    }
}
