#if UNITY_5 || UNITY_5_3_OR_NEWER
using UnityEngine;
#endif
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Net;
using System.IO;

namespace LorbeTro
{
    public class HttpDownloadRequest
    {
        public int recourdId;
        public string url;
        public string savePath;
        public long size;
        public HttpDownload request = null;
        public int downloadRetryCount = 0;
    }

    sealed public class Downloader
    {
        // 单个请求最大重试次数
        private const int MAXIMUM_RETRY_COUNT_ON_PER_DOWNLOAD = 3;

        // 待下载资源
        private List<HttpDownloadRequest> m_needDownloadResource = null;

        // 下载中资源
        private List<HttpDownloadRequest> m_downloadingResource = null;

        // 是否正在下载中...
        private bool m_isDownloading = false;

        // sleep毫秒数，用于限制下载速度
        private int m_sleepTime = 0;

        //=======================================================================

        // 实例变量
        static Downloader m_instance = null;
        //静态实例对象的锁
        static object m_locked = new object();

        public enum LOADED_TYPE
        {
            UNKNOWN = 0,
            LOADED = 1,
            FAILED = 2,
            COMPLETED = 3,
            PROCESS = 4,
        }

        public delegate void OnLoadedResourceHandler(LOADED_TYPE type, int resourceID, string text);

        event OnLoadedResourceHandler m_loadedResourceHandler;

        bool Initialize()
        {
            m_needDownloadResource = new List<HttpDownloadRequest>();
            m_downloadingResource = new List<HttpDownloadRequest>();

            return (true);
        }

        void Cleanup()
        {
            StopAll();

            m_needDownloadResource = null;
            m_downloadingResource = null;
        }

        public static Downloader Instance()
        {
            if (null == m_instance)
            {
                // 双检查锁
                lock (m_locked)
                {
                    if (null == m_instance)
                    {
                        Downloader tempInstance = new Downloader();
                        if (tempInstance.Initialize())
                        {
                            m_instance = tempInstance;
                        }
                    }
                }
            }

            return (m_instance);
        }

        static public void Destroy()
        {
            if (null != m_instance)
            {
                m_instance.Cleanup();
                m_instance = null;
            }
        }

        public void Execute()
        {
            if (false == m_isDownloading)
            {
                return;
            }

            if (m_downloadingResource.Count == 0)
            {
                if (m_needDownloadResource.Count > 0)
                {
                    DownloadNextResource();
                }
                else
                {
                    m_isDownloading = false;
                    if (null != m_loadedResourceHandler)
                    {
                        m_loadedResourceHandler(LOADED_TYPE.COMPLETED, 0, null);
                    }
                }
            }
            else
            {
                HttpDownloadRequest request = m_downloadingResource[0];
                if (request.request.IsFinished)
                {
                    if (request.request.IsStop)
                    {
                        // 移除
                        m_downloadingResource.Remove(request);
                    }
                }
            }
        }

        void DownloadNextResource()
        {
            if (m_needDownloadResource.Count > 0)
            {
                HttpDownloadRequest request = m_needDownloadResource[0];
                m_needDownloadResource.RemoveAt(0);

                request.request = new HttpDownload();
                m_downloadingResource.Add(request);

                Facade.SharedInstance().ThreadManager.RunAsync(delegate
                {
                    request.request.Download(request.recourdId, request.url, request.savePath, request.size, delegate
                    {
                        // 在主线程运行
                        Facade.SharedInstance().ThreadManager.QueueOnMainThread(delegate
                        {
                            RemoveDownloadingResource(request);

                            if (null != m_loadedResourceHandler)
                            {
                                m_loadedResourceHandler(LOADED_TYPE.LOADED, request.recourdId, request.url);
                            }
                        });
                    }, delegate
                    {
                        // 在主线程运行
                        Facade.SharedInstance().ThreadManager.QueueOnMainThread(delegate
                        {
                            RemoveDownloadingResource(request);

                            if (Downloader.MAXIMUM_RETRY_COUNT_ON_PER_DOWNLOAD <= request.downloadRetryCount)
                            {
                                m_isDownloading = false;

                                if (null != m_loadedResourceHandler)
                                {
                                    m_loadedResourceHandler(LOADED_TYPE.FAILED, request.recourdId, "download error");
                                }
                            }
                            else
                            {
                                ++request.downloadRetryCount;

                                if (m_isDownloading)
                                {
                                    m_needDownloadResource.Insert(0, request);        
                                }
                            }
                        });
                    }, this, m_sleepTime);
                });
            }
        }

        void RemoveDownloadingResource(HttpDownloadRequest item)
        {
            m_downloadingResource.Remove(item);
        }

        [NoToExport]
        public void NotifyResourceDownloadProgress(int resourceID, long len)
        {
            Facade.SharedInstance().ThreadManager.QueueOnMainThread(delegate
            {
                if (null != m_loadedResourceHandler)
                {
                    m_loadedResourceHandler(LOADED_TYPE.PROCESS, resourceID, len.ToString());
                }
            });
        }

        public void AddDownloadResource(int resourceID, string url, string path, long size)
        {
            HttpDownloadRequest request = new HttpDownloadRequest();
            request.recourdId = resourceID;
            request.url = url;
            request.savePath = path;
            request.size = size;
            m_needDownloadResource.Add(request);
        }

        [NoToExport]
        public void AddLoadedResourceHandler(OnLoadedResourceHandler handler)
        {
            m_loadedResourceHandler += handler;
        }

        [NoToExport]
        public void RemoveLoadedResourceHandler(OnLoadedResourceHandler handler)
        {
            m_loadedResourceHandler -= handler;
        }

        public void StartDownload(int sleepTime = 0)
        {
            m_isDownloading = true;
            m_sleepTime = sleepTime;
        }

        public void StopAll()
        {
            m_isDownloading = false;
            for (int i = 0; i < m_downloadingResource.Count; ++i)
            {
                m_downloadingResource[i].request.Close();
            }
            m_needDownloadResource.Clear();
        }

        /// <summary>
        /// 获取下载器状态信息
        /// </summary>
        /// <returns></returns>
        public string Info()
        {
            return (String.Format("downloading_status={0}, needDownload count = {1}, downloading count = {2}", 
                m_isDownloading, m_needDownloadResource.Count, m_downloadingResource.Count));
        }
    }


    //=========================================================================

    public class HttpDownload
    {
        public bool IsStop { private set; get; }

        public bool IsDone { private set; get; }

        public bool IsFinished { private set; get; }

        public float Progress { get { return m_progress; } }

        public float m_progress = 0.0f;

        [NoToExport]
        public void Download(int resourceID, string url, string savePath, long totalLength, Action succCallback, Action failCallback, Downloader downloader, int sleepTime = 0)
        {
            m_progress = 0.0f;

            FileStream fileStream = null;
            Stream stream = null;
            HttpWebRequest httpWebRequest = null;
            HttpWebResponse httpPageResponse = null;

            try
            {
                FileUtil.SafeCreateFileDirectory(savePath);
                FileUtil.SafeDeleteFile(savePath);

                fileStream = new FileStream(savePath, FileMode.OpenOrCreate, FileAccess.Write);

                // 计算起始位置
                long startLength = 0;
                // 避免重复不必要读取
                if (startLength != totalLength)
                {
                    fileStream.Seek(startLength, System.IO.SeekOrigin.Begin);

                    // 构造代理请求
                    httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                    httpWebRequest.KeepAlive = false;
                    httpWebRequest.Proxy = WebRequest.DefaultWebProxy;

                    httpWebRequest.AddRange((int)startLength);

                    httpPageResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                    // 创建网络流对象
                    stream = httpPageResponse.GetResponseStream();

                    // 下载
                    byte[] bytes = new byte[1024];
                    int size = stream.Read(bytes, 0, bytes.Length);
                    while (0 < size)
                    {
                        // 提前break
                        if (IsStop)
                        {
                            break;
                        }

                        // 写入文件
                        fileStream.Write(bytes, 0, size);

                        startLength += size;
                        m_progress = 1.0f * startLength / totalLength;

                        // 延迟
                        if (sleepTime > 0)
                        {
                            Thread.Sleep(sleepTime);
                        }

                        if (null != downloader)
                        {
                            downloader.NotifyResourceDownloadProgress(resourceID, startLength);
                        }

                        size = stream.Read(bytes, 0, bytes.Length);
                    }

                    // 是否下载成功
                    if (startLength == totalLength)
                    {
                        if (false == IsStop)
                        {
                            IsDone = true;
                        }
                    }
                }
                else
                {
                    m_progress = 1.0f;
                    if (false == IsStop)
                    {
                        IsDone = true;
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("{0}: {1}", url, e.ToString());

                IsDone = false;
            }
            finally
            {
                try
                {
                    if (null != fileStream)
                    {
                        fileStream.Close();
                        fileStream.Dispose();

                        fileStream = null;
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }

                try
                {
                    if (null != stream)
                    {
                        stream.Close();
                        stream.Dispose();

                        stream = null;
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }

                try
                {
                    if (null != httpWebRequest)
                    {
                        httpWebRequest.Abort();
                        httpWebRequest = null;
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }

                try
                {
                    if (null != httpPageResponse)
                    {
                        httpPageResponse.Close();

                        httpPageResponse = null;
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            }

            if (IsStop)
            {
                IsFinished = true;
            }
            else
            {
                if (IsDone)
                {
                    if (null != succCallback)
                    {
                        succCallback();
                    }
                }
                else
                {
                    if (null != failCallback)
                    {
                        failCallback();
                    }
                }

                IsFinished = true;
            }
        }

        public void Close()
        {
            IsStop = true;
        }
    }

    public class HttpUploader
    {
        private bool isStop = false;

        public string fileNamePath = "";

        public string url = "";

        public string saveName = "";

        public string postParams = "";

        public float progress { get; private set; }

        public delegate void OnHttpResponseHandler(string msg);

        public void Upload(OnHttpResponseHandler succCallback, OnHttpResponseHandler failCallback)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception e)
            {
                // A file that can't be opened fails the upload as a failed request does.
                failCallback(e.ToString());
                return;
            }
            BinaryReader binaryReader = new BinaryReader(fileStream);

            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

            StringBuilder sb = new StringBuilder();
            sb.Append("--");
            sb.Append(boundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append("file");
            sb.Append("\"; filename=\"");
            sb.Append(saveName);
            sb.Append("\"");
            sb.Append("\r\n");
            sb.Append("Content-Type: ");
            sb.Append("application/octet-stream");
            sb.Append("\r\n");
            sb.Append("\r\n");
            string strPostHeader = sb.ToString();
            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strPostHeader);

            Stream requestStream = null;
            WebResponse webResponse = null;
            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.AllowWriteStreamBuffering = false;
                httpWebRequest.Timeout = 300000;
                httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
                long length = fileStream.Length + postHeaderBytes.Length + boundarybytes.Length;
                long fileLength = fileStream.Length;

                string formItem = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";

                string formData = "";

                string[] postArr = this.postParams.Split('|');

                if (postArr.Length >= 2 && postArr.Length % 2 == 0)
                { 
                    for (int i = 0; i < postArr.Length; i += 2)
                    {
                        string key = postArr[i], value = postArr[i + 1];

                        formData += string.Format(formItem, key, value);
                    }
                }

                if (formData.Length == 0)
                {
                    httpWebRequest.ContentLength = length;

                    requestStream = httpWebRequest.GetRequestStream();
                }
                else
                {
                    byte[] formDatabytes = Encoding.UTF8.GetBytes(formData);
                    length += formDatabytes.Length;
                    httpWebRequest.ContentLength = length;

                    requestStream = httpWebRequest.GetRequestStream();

                    requestStream.Write(formDatabytes, 0, formDatabytes.Length);
                }

                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];
                long sumBytes = 0;
                DateTime now = System.DateTime.Now;
                int size = binaryReader.Read(buffer, 0, bufferLength);
                requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                while (size > 0)
                {
                    if (isStop)
                    {
                        throw new Exception("stop");
                    }

                    requestStream.Write(buffer, 0, size);

                    sumBytes += size;

                    progress = 1.0f * sumBytes / fileLength;

                    size = binaryReader.Read(buffer, 0, bufferLength);
                }

                requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                requestStream.Close();

                webResponse = httpWebRequest.GetResponse();
                Stream rs = webResponse.GetResponseStream();
                StreamReader stream = new StreamReader(rs);
                string resultResponse = stream.ReadToEnd();
                rs.Close();
                stream.Close();

                succCallback(resultResponse);
            }
            catch (Exception e)
            {
                Debugger.LogError("{0}:{1}", url, e.ToString());

                failCallback(e.ToString());
            }
            finally
            {
                fileStream.Close();
                binaryReader.Close();
                // Closing the response also closes its stream and the reader over it.
                if (null != requestStream) requestStream.Close();
                if (null != webResponse) webResponse.Close();
            }
        }
    }

    public class FileAssetInfo
    {
        public string name;
        public string md5;
        public int size;
        public int lvl;
    };
}
