/*
 * Runs HTTP GET and multipart POST requests on the thread pool while a Unity coroutine polls the
 * task once per frame, so the handler runs on the thread driving the coroutine. The handler gets
 * one string either way: the response body on success, or on failure the innermost exception
 * message or a fixed cancel text. Callers must tell success from failure by the text alone. All
 * instances share one static System.Net.Http.HttpClient.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace LorbeTro
{
    /// <summary>
    /// HTTP请求：请求在后台任务中执行，协程逐帧等待其完成，
    /// 然后在主线程上把响应文本（或失败原因）交给回调
    /// </summary>
    public class HttpClient
    {
        public delegate void OnHttpResponseHandler(string msg);

        public HttpClient()
        { }

        /// <summary>
        /// GET请求
        /// </summary>
        public IEnumerator SendRequest(string url, OnHttpResponseHandler handler)
        {
            // Task.Run unwraps the returned Task<string>, so the task completes when the body has
            // been read, not when the request has merely started.
            Task<string> task = Task.Run(() => m_client.GetStringAsync(url));
            while (!task.IsCompleted) yield return null;
            Respond(task, handler);
        }

        /// <summary>
        /// POST请求（multipart表单）：fields为“key|value|key|value…”形式的表单项，
        /// data为名为“file”的文件内容（可为null）
        /// </summary>
        public IEnumerator SendPostRequest(string url, string fields, byte[] data, OnHttpResponseHandler handler)
        {
            Task<string> task = Task.Run(() => Post(url, fields, data));
            while (!task.IsCompleted) yield return null;
            Respond(task, handler);
        }

        private static async Task<string> Post(string url, string fields, byte[] data)
        {
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                // As HttpUploader does: pairs are taken only when the count is even and non-zero.
                string[] items = (null != fields) ? fields.Split('|') : new string[0];
                if (items.Length >= 2 && items.Length % 2 == 0)
                {
                    for (int i = 0; i < items.Length; i += 2)
                    {
                        content.Add(new StringContent(items[i + 1]), items[i]);
                    }
                }
                if (null != data)
                {
                    ByteArrayContent file = new ByteArrayContent(data);
                    file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    // Both the form field name and the file name sent are "file".
                    content.Add(file, "file", "file");
                }
                using (HttpResponseMessage response = await m_client.PostAsync(url, content))
                {
                    // A non-success status throws here, so the task ends with an exception and the
                    // handler receives that exception's message.
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        private static void Respond(Task<string> task, OnHttpResponseHandler handler)
        {
            // A timeout cancels the task instead of faulting it, so it has no exception to report.
            string msg = task.IsCompletedSuccessfully ? task.Result
                : (null != task.Exception ? task.Exception.GetBaseException().Message : "The request was canceled or timed out.");
            // With a null handler the result is dropped.
            if (null != handler)
            {
                handler(msg);
            }
        }

        private static readonly System.Net.Http.HttpClient m_client = new System.Net.Http.HttpClient();
    }
}
