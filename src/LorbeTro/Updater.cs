/*
 * Keeps downloaded resources in step with the server. Init loads the local resource version and
 * two persisted lists, one of assets still needed and one of assets already fetched.
 * IECheckResVersionCode asks the server for its version and download address. Start picks the
 * needed assets at or below a level and hands them to Downloader. Downloader's events drive
 * run_status and the progress fields. Each finished file moves between the lists, and both lists
 * are rewritten at once, so an interrupted session resumes with only the missing files.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace LorbeTro
{
    /// <summary>
    /// 资源热更新：向资源服务器核对资源版本，按等级下载need_update.txt中的资源，
    /// 每下载完一个文件就把它从need_update.txt移到update.txt。
    /// 版本核对：GET RESOURCE_AUTHENTICATION_URL?res_version=本地资源版本&amp;app_version=程序版本，
    /// 服务器应答一行“资源版本|资源下载地址”（与res_version.txt同形，多出下载地址），
    /// 资源文件从“下载地址/资源名”下载。协程都在Facade的ThreadManager上运行，回调都在主线程上。
    /// </summary>
    public class Updater
    {
        public enum UPDATE_TYPE
        {
            LATEST = 1,     // 本地资源已是最新
            UPDATE = 2,     // 服务器上有更新的资源版本
            FAILED = 3,     // 核对失败（网络错误或应答无法识别）
        }

        public enum RUN_STATUS
        {
            IDLE = 0,
            RUNNING = 1,
            PAUSED = 2,
            STOPPED = 3,
            COMPLETED = 4,
            FAILED = 5,
        }

        // 下载事件，与Downloader.OnLoadedResourceHandler同形：resourceID为本次下载列表中的序号
        public delegate void OnDownloadEventHandler(Downloader.LOADED_TYPE type, int resourceID, string text);

        // 版本核对结果：version为服务器应答的资源版本（失败时为本地版本），text为应答原文或失败原因
        public delegate void OnUpdateEventHandler(UPDATE_TYPE type, int version, string text);

        /// <summary>
        /// Set by Init and SaveVersionFile; sent with the version check and compared with the
        /// server's reply.
        /// </summary>
        public int local_res_version = 0;
        public int local_app_version = 0;
        public string local_version_path = null;
        /// <summary>
        /// Level of the last download that reached COMPLETED; it stays 0 until then.
        /// </summary>
        public int downloaded_lvl = 0;
        /// <summary>
        /// Bytes of finished files plus the current file's reported progress; see OnLoadedResource.
        /// </summary>
        public long downloadedSize = 0;
        public long totalNeedDownloadSize = 0;
        /// <summary>
        /// Counts files finished since the last InitDownload. Continue does not reset it, so it
        /// keeps counting across pauses.
        /// </summary>
        public int downloadIndex = 0;
        /// <summary>
        /// Stored as an int. DownloadAssets polls it each frame and leaves its wait as soon as it
        /// is no longer RUNNING.
        /// </summary>
        public int run_status = (int)RUN_STATUS.IDLE;

        private List<FileAssetInfo> m_needUpdateList = new List<FileAssetInfo>();
        private List<FileAssetInfo> m_updatedList = new List<FileAssetInfo>();
        // 本次下载的资源（PrepareDownloadNeedUpdateAssets选出）
        private List<FileAssetInfo> m_downloadList = new List<FileAssetInfo>();
        private int m_downloadLvl = 0;
        // 已下载完成的文件字节数
        private long m_loadedSize = 0;
        /// <summary>
        /// Starts equal to the local version, so SaveVersionFile before a successful check rewrites
        /// the current version unchanged.
        /// </summary>
        private int m_serverResVersion = 0;
        /// <summary>
        /// Set only by a check whose reply parsed. Download URLs are built from it, so a check must
        /// succeed before Start.
        /// </summary>
        private string m_downloadUrl = null;

        event OnDownloadEventHandler m_downloadEventHandler;

        static Updater m_instance = null;
        static object m_locked = new object();

        /// <summary>
        /// Double-checked creation: Init runs on a local before the instance is published, so no
        /// caller gets an Updater whose lists are not loaded. If Init throws, m_instance stays null
        /// and the next call tries again.
        /// </summary>
        public static Updater Instance()
        {
            if (null == m_instance)
            {
                lock (m_locked)
                {
                    if (null == m_instance)
                    {
                        Updater tempInstance = new Updater();
                        tempInstance.Init();
                        m_instance = tempInstance;
                    }
                }
            }

            return (m_instance);
        }

        /// <summary>
        /// After this, the next Instance call builds a new Updater that rereads the version file
        /// and both lists.
        /// </summary>
        static public void Destroy()
        {
            if (null != m_instance)
            {
                m_instance.Stop();
                Downloader.Instance().RemoveLoadedResourceHandler(m_instance.OnLoadedResource);
                m_instance = null;
            }
        }

        /// <summary>
        /// 读取本地资源版本（res_version.txt，没有时为Environment.LOCAL_VERSION）、程序版本和两个资源清单
        /// </summary>
        public void Init()
        {
            local_version_path = Resource.DATA_PATH + "/res_version.txt";
            // res_version.txt holds "version|" as SaveVersionFile writes it, so the first field is
            // the version: "12|" gives 12. Without the file, LOCAL_VERSION is used, and a null
            // LOCAL_VERSION converts to 0.
            local_res_version = File.Exists(local_version_path)
                ? int.Parse(File.ReadAllText(local_version_path).Split('|')[0]) : Convert.ToInt32(Environment.LOCAL_VERSION);
            local_app_version = Convert.ToInt32(Environment.APP_VERSION);
            m_serverResVersion = local_res_version;
            LoadNeedUpdateAssetsList();
            LoadUpdatedAssetsList();
        }

        /// <summary>
        /// 核对资源版本，在ThreadManager上运行；返回的迭代器等待核对结束
        /// </summary>
        public IEnumerator IECheckResVersionCode(OnUpdateEventHandler handler)
        {
            // Example: local resource version 12 and app version 3 append
            // ?res_version=12&app_version=3 to RESOURCE_AUTHENTICATION_URL.
            string url = String.Format("{0}?res_version={1}&app_version={2}", Environment.RESOURCE_AUTHENTICATION_URL, local_res_version, local_app_version);
            // Run starts the request coroutine at once, so the check begins when this method is
            // called, not when the returned iterator is first advanced.
            return Run(new HttpClient().SendRequest(url, delegate (string msg)
            {
                string[] ss = msg.Split('|');
                int version;
                UPDATE_TYPE type;
                // HttpClient hands failure reasons to the same callback, so a reply counts only if
                // it has two fields and a numeric first one. With local version 12, "15|X" gives
                // UPDATE, 15 and download address X, and "12|X" gives LATEST. A timeout message
                // gives FAILED and 12.
                if (ss.Length < 2 || !int.TryParse(ss[0], out version))
                {
                    type = UPDATE_TYPE.FAILED;
                    version = local_res_version;
                }
                else
                {
                    type = (version > local_res_version) ? UPDATE_TYPE.UPDATE : UPDATE_TYPE.LATEST;
                    // LATEST also records the server version and address, so SaveVersionFile and
                    // Start work even when no update is reported.
                    m_serverResVersion = version;
                    m_downloadUrl = ss[1].Trim();
                }
                if (null != handler)
                {
                    handler(type, version, msg);
                }
            }));
        }

        /// <summary>
        /// 把核对得到的资源版本记为本地版本并写入res_version.txt
        /// </summary>
        public void SaveVersionFile()
        {
            // Example: after a reply of 15 the file becomes "15|", which Init reads back as 15.
            local_res_version = m_serverResVersion;
            File.WriteAllText(local_version_path, local_res_version + "|");
        }

        public void LoadNeedUpdateAssetsList()
        { m_needUpdateList = ReadAssetsList(Resource.DATA_PATH + "/need_update.txt"); }

        public void SaveNeedUpdateList()
        { WriteAssetsList(Resource.DATA_PATH + "/need_update.txt", m_needUpdateList); }

        public void LoadUpdatedAssetsList()
        { m_updatedList = ReadAssetsList(Resource.DATA_PATH + "/update.txt"); }

        public void SaveUpdatedAssetsList()
        { WriteAssetsList(Resource.DATA_PATH + "/update.txt", m_updatedList); }

        public void RemoveNeedUpdateAssetsFile()
        { FileUtil.SafeDeleteFile(Resource.DATA_PATH + "/need_update.txt"); }

        public void RemoveOptUpdateAssetsFile()
        { FileUtil.SafeDeleteFile(Resource.DATA_PATH + "/update.txt"); }

        /// <summary>
        /// 按assets.txt重建两个清单：文件存在且大小与md5相符的记入update.txt，其余记入need_update.txt
        /// </summary>
        public void ReindexCacheFiles()
        {
            m_needUpdateList.Clear();
            m_updatedList.Clear();
            // Only assets.txt decides the new lists, so entries of the old lists that assets.txt
            // lacks are dropped.
            foreach (FileAssetInfo info in ReadAssetsList(Resource.DATA_PATH + "/assets.txt"))
            {
                string path = Resource.DATA_PATH + "/" + info.name;
                // Size is compared first, so files of the wrong length are never hashed.
                // Convert.ToHexString gives uppercase hex, so the case-insensitive compare also
                // accepts lowercase md5 values.
                bool cached = File.Exists(path) && new FileInfo(path).Length == info.size
                    && Convert.ToHexString(MD5.HashData(File.ReadAllBytes(path))).Equals(info.md5, StringComparison.OrdinalIgnoreCase);
                (cached ? m_updatedList : m_needUpdateList).Add(info);
            }
            SaveNeedUpdateList();
            SaveUpdatedAssetsList();
        }

        /// <summary>
        /// 需要下载到该等级的资源：“文件数|字节数”
        /// </summary>
        public string GetNeedDownloadInfo(int lvl)
        {
            long size;
            // Example: needed assets of level 1 (100 bytes), 2 (200 bytes) and 3 (50 bytes) with
            // lvl 2 give "2|300".
            return PickNeedUpdateAssets(lvl, out size).Count + "|" + size;
        }

        /// <summary>
        /// 选出等级不高于lvl的待下载资源作为本次下载列表，并合计其大小
        /// </summary>
        public void PrepareDownloadNeedUpdateAssets(int lvl)
        {
            m_downloadLvl = lvl;
            // Positions in m_downloadList become Downloader resource IDs, so the list must not be
            // replaced while a download runs.
            m_downloadList = PickNeedUpdateAssets(lvl, out totalNeedDownloadSize);
        }

        /// <summary>
        /// 接入Downloader的事件并停下之前的下载，进度归零
        /// </summary>
        public void InitDownload()
        {
            Downloader.Instance().RemoveLoadedResourceHandler(OnLoadedResource);
            Downloader.Instance().AddLoadedResourceHandler(OnLoadedResource);
            Downloader.Instance().StopAll();
            // IDLE keeps Halt and OnLoadedResource inactive until DownloadAssets sets RUNNING.
            run_status = (int)RUN_STATUS.IDLE;
            downloadIndex = 0;
            downloadedSize = m_loadedSize = 0;
        }

        public void Start(int lvl)
        {
            // Order matters: InitDownload hooks the events and resets progress, and Prepare fixes
            // the list. IEDownloadAssets then starts the coroutine at once, even though its
            // returned iterator is dropped here.
            InitDownload();
            PrepareDownloadNeedUpdateAssets(lvl);
            IEDownloadAssets();
        }

        public void Pause()
        { Halt(RUN_STATUS.PAUSED); }

        public void Stop()
        { Halt(RUN_STATUS.STOPPED); }

        /// <summary>
        /// 暂停或停止后继续下载本次列表中尚未下载的资源
        /// </summary>
        public void Continue()
        {
            // Any state except RUNNING restarts, including COMPLETED, FAILED and IDLE.
            // downloadIndex and m_loadedSize are kept, so progress keeps adding up.
            if ((int)RUN_STATUS.RUNNING != run_status)
            {
                IEDownloadAssets();
            }
        }

        /// <summary>
        /// 下载本次列表中仍在need_update中的资源，在ThreadManager上运行；返回的迭代器等待下载结束
        /// </summary>
        public IEnumerator IEDownloadAssets()
        {
            return Run(DownloadAssets());
        }

        public void AddDownloadResourceHandler(OnDownloadEventHandler handler)
        {
            m_downloadEventHandler += handler;
        }

        public void RemoveDownloadResourceHandler(OnDownloadEventHandler handler)
        {
            m_downloadEventHandler -= handler;
        }

        public string DownloadToString()
        {
            return (String.Format("run_status={0}, downloaded_lvl={1}, downloadIndex={2}/{3}, downloadedSize={4}/{5}; {6}",
                (RUN_STATUS)run_status, downloaded_lvl, downloadIndex, m_downloadList.Count, downloadedSize, totalNeedDownloadSize, Downloader.Instance().Info()));
        }

        private IEnumerator DownloadAssets()
        {
            Downloader downloader = Downloader.Instance();
            downloader.StopAll();
            for (int i = 0; i < m_downloadList.Count; ++i)
            {
                FileAssetInfo info = m_downloadList[i];
                // Entries already moved out of need_update are skipped, which is how Continue
                // resumes. For example, after files 0 and 1 of five finish, only IDs 2 to 4 are
                // queued.
                if (m_needUpdateList.Exists(x => x.name == info.name))
                {
                    // The resource ID is i, the position in m_downloadList, which OnLoadedResource
                    // uses to find the entry again.
                    downloader.AddDownloadResource(i, m_downloadUrl + "/" + info.name, Resource.DATA_PATH + "/" + info.name, info.size);
                }
            }
            // Set before StartDownload, so events raised from it are not dropped by the RUNNING
            // check.
            run_status = (int)RUN_STATUS.RUNNING;
            downloader.StartDownload();
            // The loop ends once an event or Halt changes the status, and callers waiting on the
            // iterator resume after that.
            while ((int)RUN_STATUS.RUNNING == run_status)
            {
                yield return null;
            }
        }

        private void Halt(RUN_STATUS status)
        {
            // Pause and Stop differ only in the recorded status. Both stop Downloader and end the
            // wait in DownloadAssets, and neither acts unless a download is running.
            if ((int)RUN_STATUS.RUNNING == run_status)
            {
                Downloader.Instance().StopAll();
                run_status = (int)status;
            }
        }

        // Downloader的事件在主线程上到达；只处理下载进行中的事件，再转给Lua的处理函数
        private void OnLoadedResource(Downloader.LOADED_TYPE type, int resourceID, string text)
        {
            // Events arriving after Pause, Stop, completion or failure are ignored and not passed
            // to handlers.
            if ((int)RUN_STATUS.RUNNING != run_status)
            {
                return;
            }

            switch (type)
            {
                case Downloader.LOADED_TYPE.PROCESS:
                    // text is the current file's byte progress: with 300 bytes finished before it
                    // and text "40", downloadedSize is 340.
                    downloadedSize = m_loadedSize + long.Parse(text);
                    break;
                case Downloader.LOADED_TYPE.LOADED:
                    FileAssetInfo info = m_downloadList[resourceID];
                    // Removing from the updated list before adding keeps one entry per name. Both
                    // lists are saved at once, so an interruption loses at most the file in
                    // progress.
                    m_needUpdateList.RemoveAll(x => x.name == info.name);
                    m_updatedList.RemoveAll(x => x.name == info.name);
                    m_updatedList.Add(info);
                    SaveNeedUpdateList();
                    SaveUpdatedAssetsList();
                    ++downloadIndex;
                    // Example: 300 bytes already finished and a 120-byte file give 420 for both
                    // fields.
                    downloadedSize = m_loadedSize += info.size;
                    break;
                case Downloader.LOADED_TYPE.COMPLETED:
                    downloaded_lvl = m_downloadLvl;
                    run_status = (int)RUN_STATUS.COMPLETED;
                    break;
                case Downloader.LOADED_TYPE.FAILED:
                    run_status = (int)RUN_STATUS.FAILED;
                    break;
            }

            // Handlers run after the state change, so a handler receiving COMPLETED already sees
            // run_status and downloaded_lvl updated.
            if (null != m_downloadEventHandler)
            {
                m_downloadEventHandler(type, resourceID, text);
            }
        }

        private List<FileAssetInfo> PickNeedUpdateAssets(int lvl, out long size)
        {
            // FindAll returns a new list in need_update order, so later changes to
            // m_needUpdateList leave a prepared download list as it is.
            List<FileAssetInfo> list = m_needUpdateList.FindAll(x => x.lvl <= lvl);
            size = 0;
            foreach (FileAssetInfo info in list)
            {
                size += info.size;
            }
            return list;
        }

        // 协程交给Facade的ThreadManager运行，返回等待它结束的迭代器（可再被其他协程yield）
        private static IEnumerator Run(IEnumerator routine)
        {
            // StartCoroutine begins the routine at once; the wrapper only lets another coroutine
            // yield until it ends.
            return WaitFor(Facade.SharedInstance().ThreadManager.StartCoroutine(routine));
        }

        private static IEnumerator WaitFor(Coroutine coroutine)
        {
            yield return coroutine;
        }

        // 清单每行“name|md5|size|lvl”，文件不存在时为空
        private static List<FileAssetInfo> ReadAssetsList(string path)
        {
            List<FileAssetInfo> list = new List<FileAssetInfo>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] ss = line.Split('|');
                    // Example: "a.ab|H|2048|2" gives name a.ab, md5 H, size 2048 and level 2.
                    // Every line, blank ones included, needs four fields with a numeric size and
                    // level, or reading throws.
                    list.Add(new FileAssetInfo { name = ss[0], md5 = ss[1], size = int.Parse(ss[2]), lvl = int.Parse(ss[3]) });
                }
            }
            return list;
        }

        private static void WriteAssetsList(string path, List<FileAssetInfo> list)
        {
            // Uses the same four-field format ReadAssetsList parses. An empty list writes an empty
            // file, which reads back as an empty list.
            List<string> lines = list.ConvertAll(x => x.name + "|" + x.md5 + "|" + x.size + "|" + x.lvl);
            File.WriteAllLines(path, lines);
        }
    }
}
