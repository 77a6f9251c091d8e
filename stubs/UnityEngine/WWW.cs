// Stand-in for UnityEngine's WWW (the engine can't be had): file paths and file:// URLs are
// read from disk at once (error set when missing); http(s):// URLs are fetched on a background
// task. Yieldable: a coroutine waits until isDone. Dispose drops what was read.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly Task<byte[]> m_task;
        byte[] m_bytes = new byte[0];
        string m_error;
        bool m_done;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_task = Task.Run(() => s_http.GetByteArrayAsync(url));
                return;
            }
            m_done = true;
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            if (path.Contains("://"))
                m_error = "Unsupported URL";
            else if (!File.Exists(path))
                m_error = "Couldn't open file " + path;
            else
                m_bytes = File.ReadAllBytes(path);
        }

        public string url { get; }
        public bool isDone { get { Poll(); return m_done; } }
        public string error { get { Poll(); return m_error; } }
        public byte[] bytes { get { Poll(); return m_bytes; } }
        public string text { get { return TextAsset.Decode(bytes); } }
        /// <summary>The downloaded image (size from a PNG header); null while not done or on error.</summary>
        public Texture2D texture
        {
            get { return isDone && m_error == null ? (Texture2D)Assets.Make(typeof(Texture2D), Path.GetFileName(url), () => m_bytes) : null; }
        }
        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose()
        {
            m_bytes = new byte[0];
        }

        void Poll()
        {
            if (m_done || !m_task.IsCompleted)
                return;
            if (m_task.IsCompletedSuccessfully)
                m_bytes = m_task.Result;
            else
                m_error = m_task.Exception?.GetBaseException().Message ?? "Request aborted";
            m_done = true;
        }
    }
}
