using System;
using UnityEngine;
using LorbeTro;

namespace Game
{
    /// <summary>
    /// 游戏设置公共组件．
    /// </summary>
    public sealed class GameSetting : MonoBehaviour
    {
        /// <summary>
        /// 编辑调试模式。
        /// </summary>
        [Header("编辑调试模式")]
        public bool EditorMode;

        /// <summary>
        /// 程序调试模式。
        /// </summary>
        [Header("程序调试模式")]
        public bool DebugMode;
		
		/// <summary>
		/// 程序更新模式。
		/// </summary>
		[Header("程序更新模式")]
		public bool UpdateMode;
		
		/// <summary>
		/// 编辑模式下读取配置文件。
		/// </summary>
		[Header("编辑模式下读取配置文件模式")]
		public bool ReadConfig;

        /// <summary>
        /// LUA引用.
        /// </summary>
        [Header("LUA打包模式")]
        public bool LuaBundleMode;
		
		/// <summary>
		/// 程序刷新帧数。
		/// </summary>
		[Header("程序刷新帧数")]		
		public int FrameRate = 30;
		
		/// <summary>
		/// 应用程序名称。
		/// </summary>
		[Header("应用程序名称")]		
		public string ApplicationName = "unknown";
		
		/// <summary>
		/// 分辨率宽度。
		/// </summary>
		[Header("分辨率宽度")]		
		public int DesignResolutionWidth = 1024;
		
		/// <summary>
		/// 分辨率高度。
		/// </summary>
		[Header("分辨率高度")]
		public int DesignResolutionHeight = 768;	
		
		/// <summary>
		/// 游戏公告更新地址。
		/// </summary>
		[Header("游戏公告地址")]
		public string GameNoticeUrl = "http://192.168.1.10:8090/api/?r%snotice/getLastNotice&channel_id%s";
		
		/// <summary>
		/// 服务器列表地址。
		/// </summary>
		[Header("游戏服务器列表地址")]		
		public string GameSeverListUrl = "http://192.168.1.10:30011/v1/server_list/get/?channel_id%s";
		
		/// <summary>
		/// 资源服务器地址。
		/// </summary>
		[Header("资源服务器认证地址")]		
		public string ResourceAuthenticationUrl = "http://192.168.1.10/mango/updatecheck";
		
		/// <summary>
		/// 登录服务器地址。
		/// </summary>
		[Header("登录服务器网络地址")]
		public string LoginServerAddress = "0.0.0.0";

		/// <summary>
		/// 登录服务器端口。
		/// </summary>
		[Header("登录服务器网络端口")]
		public int LoginServerPort = 0;

        /// <summary>
        /// 渠道id.
        /// </summary>
        [Header("渠道id")]
        public int ChannelID = 0;

		/// <summary>
		/// 渠道名称。
		/// </summary>
		[Header("渠道分组标识NAME")]
		public string ChannelGroupName = String.Empty;
		
		/// <summary>
		/// 资源版本。
		/// </summary>
		[Header("资源版本")]
		public string LocalVersion = "1";
		
		/// <summary>
		/// 程序版本。
		/// </summary>
		[Header("程序版本")]
		public string AppVersion = "1";

        /// <summary>
        /// 引用启动.
        /// </summary>
		private void Awake()
		{			
            // These run in Awake so the environment properties are set before any Start, including
            // GameController's startup chain.
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.EDITOR_MODE, EditorMode);
			LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.DEBUG_MODE, DebugMode);
			LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.APPLICATION_NAME, ApplicationName);

			// mReadConfig has to be set before SetEngineProperty so that call can use it.
			GameConfigure.Instance.mReadConfig = ReadConfig;
			// GameController calls SetEngineProperty again after extraction, so this call runs
			// twice per launch.
			GameConfigure.Instance.SetEngineProperty();

			// Both version strings are passed on unparsed; the defaults are "1".
			LorbeTro.Environment.LOCAL_VERSION = LocalVersion;
			LorbeTro.Environment.APP_VERSION = AppVersion;
		}
	}
}
