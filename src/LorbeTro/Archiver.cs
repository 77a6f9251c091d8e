/*
 * Copies the packaged resources from the application content path into the external data directory
 * on first launch, unzips them and reports each stage to the registered handlers.
 * CheckExtractResource reports completion at once when assets.txt already exists or DEBUG_MODE is
 * set; otherwise it hands this object to ThreadManager.DoWork. Work rebuilds the data directory
 * and stages the asset list as assets.tmp, then UnzipData queues every zip named in zipassets.txt.
 * Each zip is copied by DownloadNextFile, extracted on a worker thread by ExtractZip, and finished
 * back on the main thread by FinishExtractZip, which starts the next copy. When the queue empties,
 * EndDownload writes the update lists, the version and assets.txt. The queue, the counters and the
 * handler chain are shared across these coroutines and threads.
 */
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

/*
 * 游戏资源管理器
 */
namespace LorbeTro {
/// <summary>
/// Single shared instance, passed to ThreadManager.DoWork as an ICoroutine; its Work coroutine
/// starts the copy and extract chain.
/// </summary>
public sealed class Archiver : ICoroutine {
#region 单例管理
		// 实例
		private static Archiver m_instance = null;
		// 锁对象
		private static readonly object m_locked = new object();

		private bool Initialize() {
			return true;
		}
		
		private void Cleanup() {
		}
		
		/// <summary>
		/// Double-checked locking: the unlocked test skips the lock once the instance exists. If
		/// Initialize returned false, m_instance would stay null and callers would get null.
		/// </summary>
		public static Archiver Instance() {
			if (null == m_instance) {
				lock (m_locked) {
					if (null == m_instance) {
						Archiver inst = new Archiver();
						if (inst.Initialize()) {
							m_instance = inst;	
						}
					}
				}
			}
			return m_instance;
		}
		
		/// <summary>
		/// After Destroy the next Instance() call builds a new object with an empty queue and no
		/// handlers registered.
		/// </summary>
		public static void Destroy() {
			if (null == m_instance) {
				return;
			}
			m_instance.Cleanup();
			m_instance = null;
		}
#endregion
		
#region 自定义资源解压委托
		public enum EXTRACT_TYPE {
			UNKNOWN = 0,	// 未知状态
			BEGAN = 1,		// 资源解压开始
			LOADED = 2,		// 加载资源完成
			UNZIP = 3,		// 资源解压中
			COMPLETED = 4,	// 资源解压完成
		}

		// 自定义资源解压，用于通知LUA
		public delegate void OnExtractResourceHandler(EXTRACT_TYPE type, int resourceID, string text, int size);

		/// <summary>
		/// Multicast chain built by the Add and Remove methods. It stays null until a handler is
		/// added, and DownloadNextFile and the UNZIP callback invoke it without a null check, so a
		/// handler must be registered before extraction starts.
		/// </summary>
		private OnExtractResourceHandler m_extractResourceHandler;
#endregion

		public void CheckExtractResource() {
			Debugger.LogInfo("检查本地外部数据目录下的资源文件：" + Resource.DATA_PATH + "/assets.txt");
			// Extraction runs only outside DEBUG_MODE, and only when the data directory or its
			// assets.txt is missing.
			bool needDecompress = 
				(!Directory.Exists(Resource.DATA_PATH) || !File.Exists(Resource.DATA_PATH + "/assets.txt")) && !Environment.DEBUG_MODE;
			if (!needDecompress) {
				OnInitialized();
			}
			else {
				// 在携程中解压，以免导致主程UI不刷新
				Facade.SharedInstance().ThreadManager.DoWork(this);
			}
		}

		// 立即执行，需强制所有人接入此实现
		[NoToExport]
		public void AddExtractResourceHandler(OnExtractResourceHandler handler) {
			m_extractResourceHandler += handler;
		}

		public void RemoveExtractResourceHandler(OnExtractResourceHandler handler) {
			m_extractResourceHandler -= handler;
		}

		/// <summary>
		/// Queue of zip names read from zipassets.txt; the head stays in the list until its
		/// extraction finishes.
		/// </summary>
		private List<string> downLoadFileList = new List<string>();
		/// <summary>
		/// Number of lines in zipassets.txt, sent as the total in every progress report.
		/// </summary>
		private int totalFileCount = 0;
		/// <summary>
		/// Counts copies started so far, so progress numbering begins at 1.
		/// </summary>
		private int downloadFileIndex = 0;
		/// <summary>
		/// Handles only the head of the queue and does not remove it; FinishExtractZip removes it
		/// and restarts this coroutine, so the files are processed one at a time. An empty queue
		/// ends the coroutine at once.
		/// </summary>
		private IEnumerator DownloadNextFile() {
			if (downLoadFileList.Count < 1) {
				yield break;
			}
			
			string fileName = downLoadFileList[0];
			string packageDirectory = Resource.DATA_PATH;
			string srcDirectory = Resource.APPLICATION_CONTENT_PATH;
			string srcName = srcDirectory + "/" + fileName;
			string fullName = packageDirectory + "/" + fileName;
			
			// 创建待拷贝资源文件的目标目录
			FileUtil.SafeCreateFileDirectory(fullName);
			
			downloadFileIndex++;
			
				// On Android the source is read through WWW rather than copied with file APIs; if
				// the request is not done, no file is written.
				if (Application.platform == RuntimePlatform.Android) {
	
					WWW www = new WWW(srcName);
					yield return www;
	
					if (www.isDone) {
						File.WriteAllBytes(fullName, www.bytes);
					}
					
					yield return 0;
				}
			else {
				FileUtil.SafeCopyFile(srcName, fullName);
			}
			
			// For example, the second of five zips reports (LOADED, 2, name, 5).
			m_extractResourceHandler(EXTRACT_TYPE.LOADED, downloadFileIndex, fileName, totalFileCount);

			yield return new WaitForEndOfFrame();	// 刷新UI显示
			
			// 携程在异步线程中启动解压
			FinishDownload(fileName, packageDirectory);
		}

		// 执行在异步线程中
		private void ExtractZip(string fileName, string targetDirectory) {
			// 随版本发布的常规压缩包
			string zipFileName = targetDirectory + "/" + fileName;
	
			// 取得zip包内文件的数量，便于发送解压进度
			ZipFile zipFile = new ZipFile(zipFileName);
			// Entry count is read only to size the UNZIP progress; closing releases the archive
			// before FastZip opens it again.
			int fileCount = (int)zipFile.Count;
			zipFile.Close();
			
			int fileCompleted = 0;
	
			FastZipEvents events = new FastZipEvents();
			// Progress fires at the set interval while each entry is written; only the 100 percent
			// event counts as a finished entry. The count is copied into completed so the queued
			// lambda reports the value from that moment rather than a later one.
			events.Progress = (sender, e) => {
				if (e.PercentComplete == 100F) {
					fileCompleted += 1;
					int completed = fileCompleted;
					Facade.SharedInstance().ThreadManager.QueueOnMainThread(() => {
						m_extractResourceHandler(EXTRACT_TYPE.UNZIP, completed, fileName, fileCount);
					});
				}
			};
			events.ProgressInterval = TimeSpan.FromSeconds(0.2f);

			FastZip fastZip = new FastZip(events);
			// 资源解压器
			fastZip.CreateEmptyDirectories = true;
			fastZip.ExtractZip(zipFileName, targetDirectory + "/", "");
			
			// Queued back to the main thread because FinishExtractZip changes the queue and starts
			// a coroutine.
			Facade.SharedInstance().ThreadManager.QueueOnMainThread(()=>{
				FinishExtractZip(fileName, zipFileName);
			});
		}
		
		private void FinishExtractZip(string fileName, string zipFileName) {
			// 删除已解压的zip文件
				FileUtil.SafeDeleteFile(zipFileName);
			
			downLoadFileList.Remove(fileName);
			
			// Once the last zip is done, EndDownload runs; the following DownloadNextFile then
			// sees an empty queue and stops immediately.
			if (downLoadFileList.Count < 1) {
				EndDownload();
			}

			Facade.SharedInstance().ThreadManager.StartCoroutine(DownloadNextFile());
		}
		
		private void EndDownload() {
			// 生成最新的是否需要更新的文件
			string tempFilePath = Resource.DATA_PATH + "/assets.tmp";
			
			string assetFilePath = Resource.DATA_PATH + "/assets.txt";
			string updateFilePath = Resource.DATA_PATH + "/update.txt";
			string delFilePath = Resource.DATA_PATH + "/need_update.txt";
			
			// 更新cache后，需要删除旧的need_update中的数据
			FileUtil.SafeDeleteFile(updateFilePath);
			FileUtil.SafeDeleteFile(delFilePath);
			
			// update.txt 记录已下载的path;need_update.txt 未下载的path
			FileStream update = new FileStream(updateFilePath, FileMode.CreateNew);
			StreamWriter sw = new StreamWriter(update);
			FileStream del = new FileStream(delFilePath, FileMode.CreateNew);
			StreamWriter swd = new StreamWriter(del);
			
			string[] lines = File.ReadAllLines(tempFilePath);
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i];
				string[] ss = line.Split('|');
				// The fourth pipe-separated field selects the list: "a|b|c|0" goes to update.txt,
				// "a|b|c|1" to need_update.txt. A line with fewer than four fields throws.
				if (String.Equals(ss[3], "0")) {
					sw.WriteLine(line);
				} else {
					swd.WriteLine(line);
				}
			}
			
			sw.Close();
			update.Close();
			swd.Close();
			del.Close();
			
			// 更新主资源包版本
			Version.Save();
			// Writes the revision followed by a trailing pipe.
			System.IO.File.WriteAllText(Resource.DATA_PATH + "/res_version.txt", Version.APPLICATION_REVISE + "|");
			// 将临时资源清单复制为正式的assets.txt
			FileUtil.SafeCopyFile(tempFilePath, assetFilePath);
			
			Debugger.LogDebug("资源解包完成，进入正式程序启动流程！");
			
			OnInitialized();
		}
		
		/// <summary>
		/// Extraction runs through RunAsync, off the main thread, so frames keep rendering while a
		/// large zip unpacks.
		/// </summary>
		private void FinishDownload(string fileName, string targetDirectory) {
			// 加压zip可能要运行几秒到几十秒，不要阻塞主线程
			Facade.SharedInstance().ThreadManager.RunAsync(()=>{
				ExtractZip(fileName, targetDirectory);
			});
		}

		public IEnumerator UnzipData() {
			string packageDirectory = Resource.DATA_PATH;
			string srcDirectory = Resource.APPLICATION_CONTENT_PATH;
			
			string srcXmlName = srcDirectory + "/zipassets.txt";
			string fullXmlName = packageDirectory + "/zipassets.txt";
			
			FileUtil.SafeDeleteFile(fullXmlName);
			
			if (Application.platform == RuntimePlatform.Android) {
				
				WWW www = new WWW(srcXmlName);
				yield return www;
				
				if (www.isDone) {
					File.WriteAllBytes(fullXmlName, www.bytes);
				}
				
				yield return 0;
			} else {
				FileUtil.SafeCopyFile(srcXmlName, fullXmlName);
			}
			
			yield return new WaitForEndOfFrame();	// 刷新UI显示
			
			string[] allLines = File.ReadAllLines(fullXmlName);
			
			for(int i=0;i<allLines.Length;i++)
			{
				string line = allLines[i];
				string[] tempData = line.Split('|');
				// Only the first pipe-separated field, the zip name, is kept.
				downLoadFileList.Add(tempData[0]);
			}
			
			// With zero lines the queue stays empty, DownloadNextFile stops at once and
			// EndDownload is not reached.
			totalFileCount = allLines.Length;
			if (null != m_extractResourceHandler) {
				m_extractResourceHandler(EXTRACT_TYPE.BEGAN, totalFileCount, null, totalFileCount);
			}
			Facade.SharedInstance().ThreadManager.StartCoroutine(DownloadNextFile());
		}
		
		[NoToExport]
		public IEnumerator Work() {
			string packageDirectory = Resource.DATA_PATH;
			string srcDirectory = Resource.APPLICATION_CONTENT_PATH;

			if (Directory.Exists(packageDirectory)) {
				Debugger.LogWarn("外部数据目录{0}已存在，系统将删除此目录后重新创建拷贝资源的目标目录！", packageDirectory);
				Directory.Delete(packageDirectory, true);
			}
			
			Directory.CreateDirectory(packageDirectory);
			
			string fullAssetFileName = srcDirectory + "/assets.txt";
			
			string tempAssetFileName = packageDirectory + "/assets.tmp";
			
			FileUtil.SafeDeleteFile(tempAssetFileName);
			if (Application.platform == RuntimePlatform.Android) {
				WWW www = new WWW(fullAssetFileName);
				yield return www;
				
				if (www.isDone) {
					File.WriteAllBytes(tempAssetFileName, www.bytes);
				}

				yield return 0;
			}
			else {
				FileUtil.SafeCopyFile(fullAssetFileName, tempAssetFileName);
			}
			
			yield return new WaitForEndOfFrame();	// 刷新UI显示

			// Runs UnzipData as a nested coroutine; Work finishes once the first copy is started,
			// not when extraction ends.
			yield return UnzipData();
		}
		
		/// <summary>
		/// Sends COMPLETED with zero counts and a null text, whether extraction ran or was skipped.
		/// </summary>
		private void OnInitialized() {
			if (null != m_extractResourceHandler) {
				m_extractResourceHandler(EXTRACT_TYPE.COMPLETED, 0, null, 0);
			}
		}
	}
}
