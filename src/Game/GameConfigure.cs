/*
 * Loads key=value settings and the application version, then publishes them to
 * LorbeTro.Environment and LorbeTro.Version. Instance lazily builds one shared object. ReadFile
 * reads conf/envconf.txt under DATA_PATH if it exists, otherwise the conf/envconf Resources asset,
 * and HandleData parses it into mDic, which the typed getters and SetEngineProperty read. The
 * version section compares up to three dotted versions: the extracted DATA_PATH/version.txt, the
 * Resources conf/version asset and mAssetStreamsVersionText. It compares them by their third
 * field, deletes DATA_PATH when a packaged version is newer and applies the winner.
 * mAssetStreamsVersionText must be filled before ReadVersionTxt(true) for the StreamingAssets
 * source to count.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections;
using LorbeTro;
using Environment = LorbeTro.Environment;
namespace Game
{
    public class GameConfigure
    {
        /// <summary>
        /// Folder shared by the disk path and the Resources path; FILE_NAME has no extension
        /// because Resources.Load takes paths without one, while the disk path uses FILE_FULLNAME.
        /// </summary>
        private const string FILE_FOLD_NAME = "conf";
        private const string FILE_NAME = "envconf";
        private const string FILE_FULLNAME = FILE_NAME + ".txt";
        private static GameConfigure mInstance = null;
        /// <summary>
        /// Guards object creation in Instance.
        /// </summary>
        private static object m_locked = new object();
        /// <summary>
        /// Reset by Init and set only when HandleData finishes with non-null lines; a missing file
        /// plus a missing asset leaves it false, which makes SetEngineProperty stop early.
        /// </summary>
        private bool mIsReadSuccess = false;
        public bool mReadConfig = false;
        const string VERSION_FILE_NAME = "version.txt";
        /// <summary>
        /// Raw, untrimmed text from StreamingAssets; when empty, ReadVersionTxt leaves that source
        /// out.
        /// </summary>
        public string mAssetStreamsVersionText = string.Empty;

        public GameConfigure()
        {
        }

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner one stops two threads that both saw null from creating two objects.
        /// </summary>
        public static GameConfigure Instance
        {
            get
            {
                if (mInstance == null)
                {
                    lock (m_locked)
                    {
                        if (mInstance == null)
                        {
                            mInstance = new GameConfigure();
                        }
                    }
                }
                return mInstance;
            }
        }


        /// <summary>
        /// Keys and values are trimmed; when a key repeats, its first value is kept.
        /// </summary>
        private Dictionary<string, string> mDic = new Dictionary<string, string>();

        /// <summary>
        /// Clears the success flag before reading, so an earlier successful load does not count for
        /// this one.
        /// </summary>
        public void Init()
        {
            mIsReadSuccess = false;
            ReadFile();
        }

        /// <summary>
        /// Exceptions are logged and not rethrown. When neither source exists it returns before
        /// HandleData, so mDic keeps its previous contents.
        /// </summary>
        public void ReadFile()
        {
            try
            {
                // With DATA_PATH "D" this is "D/conf/envconf.txt".
                string filename = Path.Combine(LorbeTro.Resource.DATA_PATH + "/" + FILE_FOLD_NAME + "/", FILE_FULLNAME);

                if (System.IO.File.Exists(filename))
                {
                    string[] items = File.ReadAllLines(filename);
                    HandleData(items);

                }
                else
                {
                    filename = string.Format("{0}/{1}", FILE_FOLD_NAME, FILE_NAME);
                    TextAsset textAsset = Resources.Load<TextAsset>(filename);
                    if (null == textAsset)
                    {
                        return;
                    }
                    // The asset text is trimmed and split on '\n'; HandleData trims each line,
                    // which also drops the '\r' left by CRLF text.
                    string[] items = textAsset.text.Trim().Split('\n');
                    HandleData(items);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }

        /// <summary>
        /// 写入到环境外文件
        /// </summary>
        public void SaveEnvFile(string[] strInfo)
        {
            try
            {
                #region  写入env文件
                // A null array returns without deleting the existing file.
                if (strInfo == null)
                {
                    return;
                }

                string filename = Path.Combine(LorbeTro.Resource.DATA_PATH + "/" + FILE_FOLD_NAME + "/", FILE_FULLNAME);


                // The old file is deleted first because FileMode.CreateNew throws IOException when
                // the file exists; if the conf folder is missing, the FileStream constructor
                // throws and the error is only logged.
                LorbeTro.FileUtil.SafeDeleteFile(filename);
                FileStream stream = new FileStream(filename, FileMode.CreateNew);
                StreamWriter writer = new StreamWriter(stream);
                for (int i = 0; i < strInfo.Length; i++)
                {
                    writer.WriteLine(strInfo[i]);
                }
                // Closing the writer flushes its buffered lines to the stream before the stream
                // closes.
                writer.Close();
                stream.Close();
                Debug.LogError("写入外部完成！！！" + strInfo);
                #endregion
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }


        /// <summary>
        /// 根据 items 转成具体数据存储
        /// </summary>
        /// <param name="items"></param>
        private void HandleData(string[] items)
        {
            // Cleared before the null check, so null input leaves mDic empty and mIsReadSuccess
            // unchanged.
            mDic.Clear();
            if (items == null)
            {
                return;
            }

            string str = string.Empty;
            for (int j = 0; j < items.Length; j++)
            {
                str = items[j];
                str = str.Trim();
                if (string.IsNullOrEmpty(str))
                {
                    continue;
                }
                // Lines starting with '[' or '#' are skipped, and lines without '=' are ignored
                // without a log.
                if (str.StartsWith("["))
                {
                    continue;
                }
                if (str.StartsWith("#"))
                {
                    continue;
                }
                if (str.Contains("="))
                {
                    // Split at the first '=' only, so a value that itself contains '=' stays whole,
                    // e.g. "Url=a?b=c" gives "Url" and "a?b=c".
                    string[] tStrArrays = str.Split(new char[] { '=' }, 2);
                    if (tStrArrays.Length == 2)
                    {
                        // The first occurrence wins: the lines "Port=1" then "Port=2" store "1".
                        if (!mDic.ContainsKey(tStrArrays[0].Trim()))
                        {
                            mDic.Add(tStrArrays[0].Trim(), tStrArrays[1].Trim());
                        }
                        
                    }
                    else
                    {
                        Debug.LogError("item============不符合===" + str);
                    }
                }
            }
            mIsReadSuccess = true;


        }



        /// <summary>
        /// 获取Property
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetProperty(string name)
        {
            // A missing key and an empty value both give string.Empty, so callers cannot tell them
            // apart.
            if (mDic.ContainsKey(name))
            {
                return mDic[name];
            }
            return string.Empty;
        }
        public int GetPropertyInt(string name,int defaultvalue = 0)
        {
            if (mDic.ContainsKey(name))
            {
                if (string.IsNullOrEmpty(mDic[name]))
                {
                    return defaultvalue;
                }
                // Missing or empty values give defaultvalue; otherwise int.Parse uses the current
                // culture and throws FormatException on text such as "60fps", which reaches the
                // caller.
                return int.Parse(mDic[name]);
            }
            return defaultvalue;
        }
        public float GetPropertyFloat(string name, int defaultvalue = 0)
        {
            if (mDic.ContainsKey(name))
            {
                if (string.IsNullOrEmpty(mDic[name]))
                {
                    return defaultvalue;
                }
                // The default is an int widened to float; InvariantCulture makes "0.5" parse as
                // one half on any device locale.
                return float.Parse(mDic[name], System.Globalization.CultureInfo.InvariantCulture);
            }
            return defaultvalue;
        }

        /// <summary>
        /// 最终起效，哪配置默认就为true
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultvalue">最终起效是默认哪个值就传什么值，传true的话默认true，传false默认false</param>
        /// <returns></returns>
        public bool GetPropertyBool(string name,bool defaultvalue = true)
        {
            if (mDic.ContainsKey(name))
            {
                if (string.IsNullOrEmpty(mDic[name]))
                {
                    return defaultvalue;
                }
                // The value is parsed as a float and is true only when it equals 1: "1" and "1.0"
                // give true, "0" and "2" give false, and "true" throws FormatException.
                return float.Parse(mDic[name], System.Globalization.CultureInfo.InvariantCulture)==1;
            }
            return defaultvalue;
        }



        /// <summary>
        /// 设置Property
        /// </summary>
        public void SetEngineProperty()
        {
            // Rereads the config on every call and stops if neither source could be read;
            // UpdateMode and LuaBundleMode are true when their keys are absent.
            Init();
            if (!mIsReadSuccess)
            {
                Debug.LogError("读取文件失败===");
                return;
            }

            if (mDic != null)
            {
                // Global env is cleared before copying, so keys removed from the file do not
                // remain.
                LorbeTro.Environment.CleanupGlobalEnv();
                foreach (KeyValuePair<string, string> kv in mDic)
                {
                    LorbeTro.Environment.SetGlobalEnv(kv.Key, kv.Value);
                }
            }

            //资源下载方式  LocalMode 本地  UpdateMode 下载
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.RESOURCE_UPDATE_MODE, GameConfigure.Instance.GetPropertyBool("UpdateMode"));

            //设置帧率
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.FRAME_RATE, GameConfigure.Instance.GetPropertyInt("FrameRate"));

            // Fixed at 5/30 s, about 0.167 s, rather than read from the config.
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.FIXED_DELTA_TIME, 5.0F / 30.0F);


            //屏幕像素分辨率
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.SCREEN_RESOLUTION_WIDTH, GameConfigure.Instance.GetPropertyInt("DesignResolutionWidth"));
            // A missing width or height key gives 0, the GetPropertyInt default.
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.SCREEN_RESOLUTION_HEIGHT, GameConfigure.Instance.GetPropertyInt("DesignResolutionHeight"));
            //设置lua代码运行的方式 LuaBundleMode：自己打包成AssetBundle，再执行lua  或者  LocalLuaCode：直接加载Lua文件运行
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.LUA_BUNDLE_MODE, GameConfigure.Instance.GetPropertyBool("LuaBundleMode"));
            // These are assigned directly rather than through SetProperty; missing string keys
            // give empty strings and a missing LoginServerPort or ChannelPlatformId gives 0.
            LorbeTro.Environment.RESOURCE_AUTHENTICATION_URL = GameConfigure.Instance.GetProperty("ResourceAuthenticationUrl");
            LorbeTro.Environment.LOGIN_SERVER_ADDRESS = GameConfigure.Instance.GetProperty("LoginServerAddress");
            LorbeTro.Environment.LOGIN_SERVER_PORT =GameConfigure.Instance.GetPropertyInt("LoginServerPort");
            LorbeTro.Environment.CHANNEL_GROUP_NAME = GameConfigure.Instance.GetProperty("ChannelGroupName");
            LorbeTro.Environment.CHANNEL_PLATFORM_ID = GameConfigure.Instance.GetPropertyInt("ChannelPlatformId");
        }


        public void DelResourceDataPath()
        {
            // Deletes DATA_PATH recursively, including the conf/envconf.txt and version.txt that
            // ReadFile and ReadVersionTxt look for there.
            if (Directory.Exists(LorbeTro.Resource.DATA_PATH))
            {
                Directory.Delete(LorbeTro.Resource.DATA_PATH, true);
            }
        }


        #region  ----------------version 版本控制---------------------

        /// <param name="isNeedCheckUnPack">是否需要在watingview时，比对解压提取资源版本，如果不一致。则删除文包cache目录重新解压。</param>
        public void ReadVersionTxt(bool isNeedCheckUnPack = false)
        {
            try
            {
                // Versions are dotted strings of at least five fields compared only by the third,
                // parsed as int: "1.0.12.a.b" beats "1.0.9.a.b" because 12 > 9, while a higher
                // first field alone changes nothing.
                string filename = Path.Combine(LorbeTro.Resource.DATA_PATH, VERSION_FILE_NAME);
                if (System.IO.File.Exists(filename))
                {
                    string[] outVersionInfo = GetVersionFromOutPath(filename);
                    string[] inVersionInfo = GetVersionFromResources();
                    // Without the unpack check, the extracted version is applied as is at the end.
                    if (isNeedCheckUnPack)
                    {
                        // No StreamingAssets text: only the Resources version can replace the
                        // extracted one, and only when its third field is strictly greater; in
                        // this branch an extracted file that does not parse counts as stale.
                        if (string.IsNullOrEmpty(mAssetStreamsVersionText))
                        {
                            if (outVersionInfo != null)
                            {
                                if (inVersionInfo != null && int.Parse(inVersionInfo[2]) > int.Parse(outVersionInfo[2]))
                                {
                                    // Deleting DATA_PATH also removes the extracted version.txt,
                                    // so the next run takes the branch where no extracted file
                                    // exists.
                                    DelResourceDataPath();
                                    if (inVersionInfo != null)
                                    {
                                        HandleVersionData(inVersionInfo);
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                DelResourceDataPath();
                                if (inVersionInfo != null)
                                {
                                    HandleVersionData(inVersionInfo);
                                }
                                return;
                            }
                        }
                        else
                        {
                            // With StreamingAssets text, the newer packaged source is picked
                            // first: StreamingAssets when its third field beats the Resources one,
                            // else Resources. That pick replaces the extracted version only when
                            // it is strictly newer or the extracted one does not parse.
                            string[] streamsVersionInfo = GetVersionInfoByStr(mAssetStreamsVersionText);
                            if (streamsVersionInfo != null && inVersionInfo != null)
                            {
                                // For example StreamingAssets 20, Resources 18, extracted 19:
                                // DATA_PATH is deleted and 20 applied; with extracted 20, nothing
                                // returns here and the extracted version is applied below.
                                if (int.Parse(streamsVersionInfo[2]) > int.Parse(inVersionInfo[2]))
                                {
                                    if (outVersionInfo != null)
                                    {
                                        
                                        if (int.Parse(streamsVersionInfo[2]) > int.Parse(outVersionInfo[2]))
                                        {
                                            DelResourceDataPath();
                                            if (streamsVersionInfo != null)
                                            {
                                                HandleVersionData(streamsVersionInfo);
                                            }
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        DelResourceDataPath();
                                        if (streamsVersionInfo != null)
                                        {
                                            HandleVersionData(streamsVersionInfo);
                                        }
                                        return;
                                    }
                                }
                                else if (outVersionInfo != null)
                                {
                                    if (int.Parse(inVersionInfo[2]) > int.Parse(outVersionInfo[2]))
                                    {
                                        DelResourceDataPath();
                                        if (inVersionInfo != null)
                                        {
                                            HandleVersionData(inVersionInfo);
                                        }
                                        return;
                                    }
                                }
                                else
                                {
                                    DelResourceDataPath();
                                    if (inVersionInfo != null)
                                    {
                                        HandleVersionData(inVersionInfo);
                                    }
                                    return;
                                }
                            }
                            // The Resources version is missing or unparseable, so StreamingAssets
                            // is compared with the extracted version alone.
                            if (streamsVersionInfo != null && inVersionInfo == null)
                            {
                                //bundle 没被拆包提取出
                                if (outVersionInfo != null)
                                {
                                    if (int.Parse(streamsVersionInfo[2]) > int.Parse(outVersionInfo[2]))
                                    {
                                        DelResourceDataPath();
                                        if (streamsVersionInfo != null)
                                        {
                                            HandleVersionData(streamsVersionInfo);
                                        }
                                        return;
                                    }
                                }
                                else
                                {
                                    DelResourceDataPath();
                                    if (streamsVersionInfo != null)
                                    {
                                        HandleVersionData(streamsVersionInfo);
                                    }
                                    return;
                                }
                            }
                            // StreamingAssets text is present but does not parse, so the Resources
                            // version is compared with the extracted one.
                            if (inVersionInfo != null && streamsVersionInfo == null)
                            {
                                if (outVersionInfo != null)
                                {
                                    if (inVersionInfo != null && int.Parse(inVersionInfo[2]) > int.Parse(outVersionInfo[2]))
                                    {
                                        DelResourceDataPath();
                                        if (inVersionInfo != null)
                                        {
                                            HandleVersionData(inVersionInfo);
                                        }
                                        return;
                                    }
                                }
                                else
                                {
                                    DelResourceDataPath();
                                    if (inVersionInfo != null)
                                    {
                                        HandleVersionData(inVersionInfo);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    // Reached whenever no branch returned, including when both packaged sources
                    // fail to parse; an unparseable extracted file leaves Version untouched.
                    if (outVersionInfo != null)
                    {
                        HandleVersionData(outVersionInfo);
                    }
                }
                else
                {
                    // No extracted version.txt: with the unpack check, any other extracted content
                    // under DATA_PATH is removed as well.
                    if (isNeedCheckUnPack)
                    {
                        //包体有更新，包体版本不一致，需要删除外部的已提取版本
                        DelResourceDataPath();
                    }
                    string[] inVersionInfo = GetVersionFromResources();
                    // Only packaged versions are candidates here, and Resources is the sole one
                    // when there is no StreamingAssets text.
                    if (string.IsNullOrEmpty(mAssetStreamsVersionText))
                    {
                        if (inVersionInfo != null)
                        {
                            HandleVersionData(inVersionInfo);
                        }
                    }
                    else
                    {
                        string[] streamsVersionInfo = GetVersionInfoByStr(mAssetStreamsVersionText);
                        if (inVersionInfo != null)
                        {
                            if (streamsVersionInfo != null)
                            {
                                // StreamingAssets wins only when its third field is strictly
                                // greater; on a tie Resources is applied, and when one of them
                                // fails to parse the other is used.
                                if (int.Parse(streamsVersionInfo[2]) > int.Parse(inVersionInfo[2]))
                                {
                                    if (streamsVersionInfo != null)
                                    {
                                        HandleVersionData(streamsVersionInfo);
                                    }
                                }
                                else if (inVersionInfo != null)
                                {
                                    HandleVersionData(inVersionInfo);
                                }
                            }
                            else
                            {
                                if (inVersionInfo != null)
                                {
                                    HandleVersionData(inVersionInfo);
                                }
                            }
                        }
                        else if (streamsVersionInfo != null)
                        {
                            HandleVersionData(streamsVersionInfo);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }

        /// <summary>
        /// 字符串转换版本信息
        /// </summary>
        /// <param name="strInfo"></param>
        /// <returns></returns>
        public string[] GetVersionInfoByStr(string strInfo)
        {
            if (string.IsNullOrEmpty(strInfo))
            {
                Debug.LogError("HandleVersionData()==== IsNullOrEmpty ??？");
                return null;
            }
            // Splits on '.' and needs at least five parts, so "1.0.7" gives null; extra parts are
            // kept and ignored by HandleVersionData, and nothing is trimmed, so a trailing newline
            // stays in the last field.
            string[] wordsInFileLineInfo = strInfo.Split('.');
            if (wordsInFileLineInfo.Length < 5)
            {
                Debug.LogError("HandleVersionData()==== < 5 ??? ==" + wordsInFileLineInfo.Length);
                return null;
            }
            return wordsInFileLineInfo;
        }

        /// <summary>
        /// 获取外检的版本信息
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public string[] GetVersionFromOutPath(string strPath)
        {
            // Only the first line of the file is used, and an empty file gives null;
            // File.ReadAllLines throws on a missing file, so ReadVersionTxt checks existence
            // first.
            if (string.IsNullOrEmpty(strPath))
            {
                return null;
            }
            string[] versionMsgList = File.ReadAllLines(strPath);
            if (versionMsgList.Length > 0)
            {
                return GetVersionInfoByStr(versionMsgList[0]);
            }
            return null;
        }

        /// <summary>
        /// 获取 StreamingAssets 中版本文件的路径
        /// </summary>
        /// <returns></returns>
        public string GetAssetStreamsVersionFilePath()
        {
            // Points at version.txt in the StreamingAssets root, whereas
            // GetVersionFromAssetStreams reads conf/version.txt.
            return Path.Combine(ExpressionHelper.GetPlatFormStreamingAssetsPath(), VERSION_FILE_NAME);
        }

        /// <summary>
        /// Coroutine; the result is left in mAssetStreamsVersionText rather than returned, so
        /// callers read that field after it finishes.
        /// </summary>
        public IEnumerator GetVersionFromAssetStreams()
        {
            // Clears mAssetStreamsVersionText, then stores the fetched text in it, so a failed
            // fetch leaves it empty.
            mAssetStreamsVersionText = string.Empty;
            string strPath = Path.Combine(ExpressionHelper.GetPlatFormStreamingAssetsPath(), "conf/" + VERSION_FILE_NAME);

            WWW www = new WWW(strPath);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                yield break;
            }
            if (www.isDone)
            {
                mAssetStreamsVersionText = www.text;
                Debug.LogError(www.text);
            }
        }

        /// <summary>
        /// 客户端包内 Resources资源。
        /// </summary>
        /// <returns></returns>
        public string[] GetVersionFromResources()
        {
            // "version.txt" becomes "version", giving the Resources path "conf/version" without an
            // extension.
            string fileName = VERSION_FILE_NAME.Split('.')[0];
            string filePath = string.Format("{0}/{1}", FILE_FOLD_NAME, fileName);
            TextAsset textAsset = Resources.Load<TextAsset>(filePath);
            if (null == textAsset)
            {
                Debug.Log("读取 配置文件 null == textAsset");
                return null;
            }

            // Only the first line is parsed, trimmed so a CRLF '\r' is removed.
            string[] items = textAsset.text.Trim().Split('\n');
            string itemInfo = items[0].Trim();
            if (items.Length > 0)
            {
                return GetVersionInfoByStr(itemInfo);
            }
            return null;
        }

        /// <summary>
        /// 把字符串转成具体存储数据
        /// </summary>
        /// <param name="stritems"></param>
        public void HandleVersionData(string[] stritems)
        {
            if (stritems == null)
            {
                UnityEngine.Debug.LogError("HandleVersionData()==== null？？？ ==");
                return;
            }
            if (stritems.Length < 5)
            {
                UnityEngine.Debug.LogError("HandleVersionData()==== < 5 ??? ==" + stritems.Length);
                return;
            }
            // The first three fields must be integers and are parsed in order, while fields four
            // and five are stored as strings: "2.1.36.a.b" sets major 2, minor 1 and revise 36.
            LorbeTro.Version.SetProperty(LorbeTro.Version.FIELD_NAME.APPLICATION_MAJOR, int.Parse(stritems[0]));
            LorbeTro.Version.SetProperty(LorbeTro.Version.FIELD_NAME.APPLICATION_MINOR, int.Parse(stritems[1]));
            LorbeTro.Version.SetProperty(LorbeTro.Version.FIELD_NAME.APPLICATION_REVISE, int.Parse(stritems[2]));
            LorbeTro.Version.SetProperty(LorbeTro.Version.FIELD_NAME.APPLICATION_DATE, stritems[3]);
            LorbeTro.Version.SetProperty(LorbeTro.Version.FIELD_NAME.APPLICATION_LETTER, stritems[4]);
        }

        /// <summary>
        /// 依据Property的属性来存储版本信息
        /// </summary>
        public void SaveVersionFileByVersion()
        {
            // Rebuilds the dotted string in the same field order HandleVersionData reads.
            string strInfo = string.Format("{0}.{1}.{2}.{3}.{4}",
                LorbeTro.Version.APPLICATION_MAJOR,
                LorbeTro.Version.APPLICATION_MINOR,
                LorbeTro.Version.APPLICATION_REVISE,
                LorbeTro.Version.APPLICATION_DATE,
                LorbeTro.Version.APPLICATION_LETTER);
            SaveVersionFile(strInfo);

        }


        /// <summary>
        /// 文件或使用version来存储
        /// </summary>
        public void SaveVersionFile(string strInfo)
        {
            // strInfo is not used; persistence is done entirely by LorbeTro.Version.Save.
            LorbeTro.Version.Save();
        }

        #endregion
    }
}
