/*
 * Manages a single text log file under the data directory. Open replaces any file opened before,
 * optionally backs up an existing file, and starts a fresh one. Write appends lines while the file
 * is open, and Close releases the writer and forgets both paths. Cleanup closes the file before
 * the base manager cleans up.
 */
using System;
using System.IO;
using UnityEngine;

namespace LorbeTro
{
    public abstract class LogManager : Manager
    {
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false; 
            return true;
        }
        public override void Cleanup() 
        { Close(); base.Cleanup(); }
        /// <summary>
        /// 输出当前模块管理器的数据列表
        /// </summary>
        public override void Dump()
        { }
        /// <summary>
        /// 当该模块被初始化后的响应处理函数
        /// </summary>
        protected override void OnLoaded()
        { }
        protected override void OnStart()
        { }
        protected override void OnDestroy()
        { }
        /// <summary>
        /// 创建并打开指定的日志处理文件
        /// </summary>
        public bool Open(string filename, string backup)
        {
            // Only one file is kept open, so reopening first closes the old writer and clears the
            // stored paths.
            if(null != m_logFileHandler)
            {
                Close();
            }
            if (null == filename) { return false; }

            // Both names are relative to Resource.DATA_PATH: for example, Open("game.log",
            // "game.bak") copies DATA_PATH/game.log over DATA_PATH/game.bak, deletes the original
            // and creates an empty DATA_PATH/game.log.
            filename = Resource.DATA_PATH + "/" + filename;
            m_logFileHandler = new FileInfo(filename);
            if (m_logFileHandler.Exists)
            {
                if (null != backup)
                {
                    backup = Resource.DATA_PATH + "/" + backup;
                    m_logFileHandler.CopyTo(backup, true);
                }
                // The old file is deleted whether or not a backup name was given, so each Open
                // starts from an empty log.
                m_logFileHandler.Delete();
            }
            m_logFileWriter = m_logFileHandler.CreateText();

            m_externalCachedLogFileName = filename;
            // Holds the full backup path, or null when no backup was requested.
            m_externalBackupLogFileName = backup;
            return true;
        }
        /// <summary>
        /// 关闭当前模块管理器曾打开过的日志处理文件
        /// </summary>
        public void Close()
        {
            if (null != m_logFileWriter)
            {
                m_logFileWriter.Close();
                m_logFileWriter.Dispose();
                m_logFileWriter = null;
            }
            m_logFileHandler = null;
            m_externalCachedLogFileName = null;
            m_externalBackupLogFileName = null;
        }
	    /// <summary>
        /// 把日志内容输出到文件中，并添加换行符
        /// </summary>
        public void Write(string text)
        {
            // Ignored when no file is open, so text written before Open or after Close is lost.
            if (null != m_logFileWriter)
            {
                m_logFileWriter.WriteLine(text);
            }
        }
        /// <summary>
        /// 获取日志缓存在外部的文件路径
        /// </summary>
        public string ExternalCachedLogFileName
        {
            get { return m_externalCachedLogFileName; }
        }
        /// <summary>
        /// 获取日志备份文件在外部的文件路径
        /// </summary>
        public string ExternalBackupLogFileName
        {
            get { return m_externalBackupLogFileName; }
        }
        private string m_externalCachedLogFileName = null;
        private string m_externalBackupLogFileName = null;
        private FileInfo m_logFileHandler = null;
        private StreamWriter m_logFileWriter = null;
	}
}
