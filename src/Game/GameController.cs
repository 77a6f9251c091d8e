/*
 * Drives game startup. Start keeps the screen awake, registers a progress handler with the
 * Archiver singleton and starts the CheckAppVersion coroutine. The handler creates an ExtractPanel
 * on first use and passes it BEGAN, LOADED and UNZIP events; on COMPLETED it disposes the panel
 * and calls OnPreparedInitialized. That method unhooks the handler and applies engine settings. It
 * then restores code files whose size differs from the backup listed in codebak.txt, and calls
 * Startup unless a restore fails, in which case it shows a quit dialog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using LorbeTro;

namespace Game
{
	public partial class GameController : Engine {
        /// <summary>
        /// Set only between the first extract event and COMPLETED, and null outside that window.
        /// </summary>
        private ExtractPanel m_extractPanel;
        /// <summary>
        /// 构造函数.
        /// </summary>
        public GameController() 
		{
			// do nothing 
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
		protected override void Awake()
		{
			base.Awake();
		}

        /// <summary>
        /// Start this instance.
        /// </summary>
        protected override void Start() 
        {
            base.Start();
            // The sleep timeout is set once here and is not restored anywhere in this class.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            SequenceExtractResource();
        }

        /// <summary>
        /// 顺序解压并加载资源（开始链式工作）。
        /// </summary>
        public void SequenceExtractResource()
        {
            Archiver archiver = Archiver.Instance();

            // The handler stays registered until OnPreparedInitialized removes it.
            archiver.AddExtractResourceHandler(OnExtractResourceHandler);

            StartCoroutine(CheckAppVersion());
        }

        /// <summary>
        /// 解压资源事件响应（一键启动游戏的进度条回调）。
        /// </summary>
        /// <param name="type">场景类型</param>
        /// <param name="index">进度值</param>
        /// <param name="text">文件名</param>
        public void OnExtractResourceHandler(Archiver.EXTRACT_TYPE type, int index, string text, int size = 0)
        {
            // The panel is created lazily on the first event of any type, so a COMPLETED arriving
            // first still creates and then cleans up a panel.
            if (m_extractPanel == null)
            {
                m_extractPanel = new ExtractPanel();
                m_extractPanel.Initialize();
            }

            // For BEGAN, index carries the total count. LOADED and UNZIP carry the progress index,
            // file name and size. Any other type is ignored once the panel exists.
            if (type == Archiver.EXTRACT_TYPE.BEGAN) {
                m_extractPanel.OnInitTotalCount (index);
            } else if (type == Archiver.EXTRACT_TYPE.LOADED) {
                m_extractPanel.OnProgressUpdate (index, text, size);
            } else if (type == Archiver.EXTRACT_TYPE.UNZIP) {
                m_extractPanel.OnUnzipUpdate (index, text, size);
            }
            else if (type == Archiver.EXTRACT_TYPE.COMPLETED)
            {
                if (m_extractPanel != null) 
                {
                    m_extractPanel.Cleanup ();
                    m_extractPanel = null;
                }

                // COMPLETED is the only path into the backup check and Startup from this handler.
                OnPreparedInitialized();
            }
        }

        private static System.Action bq;
        private static System.Action bs;
        /// <summary>
        /// Update this instance.
        /// </summary>
        protected override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        protected override void OnDestroy()
        {
            // Shutdown runs before base.OnDestroy, so the engine is stopped while the base
            // component is still intact.
            Shutdown();

            base.OnDestroy();
        }

        /// <summary>
        /// 源代码正确性检查完成（代码放在StreamAssets目录下）。
        /// </summary>
        private void OnPreparedInitialized()
        {
            Archiver archiver = Archiver.Instance();

            // Unhooks the handler so a repeated COMPLETED event cannot start the engine a second
            // time.
            archiver.RemoveExtractResourceHandler(OnExtractResourceHandler);

            GameConfigure.Instance.SetEngineProperty();            
            // The restore runs only when the codebak directory, the marker file
            // codebakcomplete.txt and the list codebak.txt all exist; otherwise it goes straight
            // to Startup.
            string rootDir = Path.Combine(LorbeTro.Resource.DATA_PATH, "codebak");
            string filePath = Path.Combine(rootDir, "codebak.txt");
            string completeFilePath = Path.Combine(rootDir, "codebakcomplete.txt");
            if (Directory.Exists(rootDir) && File.Exists(completeFilePath) && File.Exists(filePath))
            {
                // Each non-empty line is '|'-separated. Field 0 is a path relative to DATA_PATH,
                // and field 2 is the expected byte size.
                string[] lines = File.ReadAllLines(filePath);
                Dictionary<string, string> dic = new Dictionary<string, string>();
                string lineStr = string.Empty;
                for (int i = 0; i < lines.Length; i++)
                {
                    lineStr = lines[i];
                    if (string.IsNullOrEmpty(lineStr))
                    {
                        continue;
                    }

                    string[] splits = lineStr.Split('|');
                    // Lines are keyed by path and a later line replaces an earlier one. For
                    // example, "a|x|100|y" followed by "a|x|120|y" leaves only the 120 entry.
                    if (dic.ContainsKey(splits[0]))
                    {
                        dic[splits[0]] = lineStr;
                    }
                    else
                    {
                        dic.Add(splits[0], lineStr);
                    }
                }

                foreach (string info in dic.Values)
                {
                    string[] splits = info.Split('|');
                    // An entry with fewer than four fields is logged and skipped, and the
                    // remaining entries are still processed.
                    if (splits.Length < 4)
                    {
                        Debug.LogWarning("文件格式错误！！！" + info);
                        continue;
                    }
                    string path = Path.Combine(LorbeTro.Resource.DATA_PATH, splits[0]);
                    string backupFilePath = Path.Combine(rootDir, splits[0]);
                    // long.Parse throws on a non-numeric size field, and the exception leaves this
                    // method before Startup.
                    long bfsize = long.Parse(splits[2]);
                    long backupSize = ExpressionHelper.GetFileSize(backupFilePath);
                    // If the backup file itself does not match its listed size, the loop stops and
                    // later entries go unchecked. Startup still runs afterwards.
                    if (bfsize != backupSize)
                    {
                        Debug.LogWarning("游戏备份的代码有问题了？？？" + splits[0]);
                        break;
                    }
                    long sfsize = ExpressionHelper.GetFileSize(path);
                    long copySize = 0;
                    // A file is replaced only when its live size differs from the backup. For
                    // example, with listed size 100, backup size 100 and live size 90, the file is
                    // copied.
                    if (sfsize != backupSize)
                    {
                        bool fileCheck = false;
                        // Makes up to 50 delete-and-copy attempts, each one verified by comparing
                        // the copied size with the backup size.
                        for (int i = 0; i < 50; i++)
                        {
                            ExpressionHelper.DeleteFile(path);
                            ExpressionHelper.CopyFile(backupFilePath, path);
                            copySize = ExpressionHelper.GetFileSize(path);
                            if (copySize == backupSize)
                            {
                                fileCheck = true;
                                break;
                            }
                        }
                        // After 50 failed attempts the live file is removed and both dialog
                        // buttons quit. The return skips Startup.
                        if (!fileCheck)
                        {
                            ExpressionHelper.DeleteFile(path);
                            UIHandler.Instance().ShowConfirmAndCancelMessageBox("檢測到檔損壞，請重登遊戲。", () =>
                            {
                                Application.Quit();
                            }, () =>
                            {
                                Application.Quit();
                            });
                            return;
                        }
                    }
                }
            }

            // Reached when there is no backup set, when all entries are checked, or after the
            // break on a bad backup.
            Startup();            
        }

        /// <summary>
        /// Raises the application focus event.
        /// </summary>
        /// <param name="focusStatus">If set to <c>true</c> focus status.</param>
        private void OnApplicationFocus(bool focusStatus)
        {
            // Only regaining focus sends a message; losing focus sends nothing.
            if (focusStatus)
            {
                Facade.SharedInstance().SendMessageCommand("NE.Director.OnApplicationWillEnterForeground", null);
            }
        }

        /// <summary>
        /// Raises the application pause event.
        /// </summary>
        /// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
        private void OnApplicationPause(bool pauseStatus)
        {
            // Only entering pause sends a message; resuming sends nothing.
            if (pauseStatus)
            {
                Facade.SharedInstance().SendMessageCommand("NE.Director.OnApplicationDidEnterBackground", null);
            }
        }

        /// <summary>
        /// Raises the application quit event.
        /// </summary>
        private void OnApplicationQuit()
        {
            // do nothing's
        }
	}
}
