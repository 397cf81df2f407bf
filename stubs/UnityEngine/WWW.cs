// Stand-in for UnityEngine.WWW: a local path or file:// URL is read from disk at once (a missing file
// is done with an error and no bytes, as in Unity); http(s) goes through HttpClient and is done when
// the answer has come. assetBundle and texture are blank stand-ins (see AssetBundle.cs).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Reads file paths and file URLs synchronously in the constructor. An http(s) request runs as
    /// a task that isDone polls, and once the task finishes, isDone turns its result into bytes or
    /// an error message. Unlike Unity, progress jumps straight from 0 to 1, threadPriority and
    /// Dispose do nothing, and assetBundle and texture are blanks that are never built from the
    /// downloaded bytes.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly Task<byte[]> m_request;
        byte[] m_bytes;
        string m_error;
        AssetBundle m_bundle;
        Texture2D m_texture;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_request = Fetch(url, postData);
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
            if (path.StartsWith("//")) path = path.Substring(1);
            // An Android package URL into its assets reads the StreamingAssets folder, which they are.
            if (url.StartsWith("jar:file://") && url.Contains("!/assets/")) path = Application.streamingAssetsPath + url.Substring(url.IndexOf("!/assets/") + 8);
            m_bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            m_error = File.Exists(path) ? null : "Couldn't open file " + path;
        }

        static async Task<byte[]> Fetch(string url, byte[] postData)
        {
            using (HttpResponseMessage answer = postData == null ? await s_http.GetAsync(url) : await s_http.PostAsync(url, new ByteArrayContent(postData)))
            {
                answer.EnsureSuccessStatusCode();
                return await answer.Content.ReadAsByteArrayAsync();
            }
        }

        public string url { get; private set; }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public override bool keepWaiting { get { return !isDone; } }

        public bool isDone
        {
            get
            {
                if (m_bytes != null || m_error != null) return true;
                if (!m_request.IsCompleted) return false;
                if (m_request.IsFaulted) { m_error = m_request.Exception.GetBaseException().Message; m_bytes = new byte[0]; }
                else m_bytes = m_request.Result;
                return true;
            }
        }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_error : null; } }
        public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return Decode(bytes); } }
        public string data { get { return text; } }
        public AssetBundle assetBundle { get { return m_bundle ??= new AssetBundle(Path.GetFileNameWithoutExtension(url)); } }
        public Texture2D texture { get { return m_texture ??= new Texture2D(2, 2); } }

        public void Dispose() { }

        internal static string Decode(byte[] data)
        {
            string s = Encoding.UTF8.GetString(data);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }
    }
}
