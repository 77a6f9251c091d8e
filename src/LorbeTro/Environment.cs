/*
 * Holds process-wide configuration in static properties, so instances carry no state. Engine
 * settings go through SetProperty, which converts the given object to each property's type and
 * applies the frame rate and fixed step to the engine at once. Connection, channel and version
 * values are plain public properties. A string dictionary holds global key/value settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 运行环境配置：SetProperty设定只读的引擎参数，其余通讯/渠道参数可直接读写；
    /// 另有一份来自配置文件的全局键值表
    /// </summary>
    public sealed class Environment
    {
        /// <summary>
        /// Enum names need not match the properties they set: RESOURCE_UPDATE_MODE sets
        /// UPDATE_MODE, and the SCREEN_RESOLUTION pair sets the DESIGN_RESOLUTION pair.
        /// </summary>
        public enum FIELD_NAME
        {
            EDITOR_MODE,
            DEBUG_MODE,
            APPLICATION_NAME,
            RESOURCE_UPDATE_MODE,
            FRAME_RATE,
            FIXED_DELTA_TIME,
            SCREEN_RESOLUTION_WIDTH,
            SCREEN_RESOLUTION_HEIGHT,
            LUA_BUNDLE_MODE,
        }

        public Environment()
        { }

        public static void SetProperty(FIELD_NAME name, object value)
        {
            switch (name)
            {
                // Convert.ToBoolean accepts bool values and the strings True and False in any
                // case; other strings, such as "1", throw FormatException.
                case FIELD_NAME.EDITOR_MODE: EDITOR_MODE = Convert.ToBoolean(value); break;
                case FIELD_NAME.DEBUG_MODE: DEBUG_MODE = Convert.ToBoolean(value); break;
                case FIELD_NAME.APPLICATION_NAME: APPLICATION_NAME = Convert.ToString(value); break;
                case FIELD_NAME.RESOURCE_UPDATE_MODE: UPDATE_MODE = Convert.ToBoolean(value); break;
                case FIELD_NAME.LUA_BUNDLE_MODE: LUA_BUNDLE_MODE = Convert.ToBoolean(value); break;
                case FIELD_NAME.SCREEN_RESOLUTION_WIDTH: DESIGN_RESOLUTION_WIDTH = Convert.ToInt32(value); break;
                case FIELD_NAME.SCREEN_RESOLUTION_HEIGHT: DESIGN_RESOLUTION_HEIGHT = Convert.ToInt32(value); break;
                case FIELD_NAME.FRAME_RATE:
                    FRAME_RATE = Convert.ToInt32(value);
                    // Stored and applied together, so the value read back is the rate last handed
                    // to the engine here.
                    Application.targetFrameRate = FRAME_RATE;
                    break;
                case FIELD_NAME.FIXED_DELTA_TIME:
                    // The fixed step is also the only float the wrap exposes, as ANIMATION_INTERVAL.
                    ANIMATION_INTERVAL = Convert.ToSingle(value);
                    Time.fixedDeltaTime = ANIMATION_INTERVAL;
                    break;
            }
        }

        /// <summary>
        /// 按枚举名称设定属性，名称不存在时抛出ArgumentException
        /// </summary>
        public static void SetProperty(string name, object value)
        {
            // Enum.Parse is case-sensitive and also accepts numbers. "4" selects FRAME_RATE, while
            // an undefined number such as "99" matches no case and changes nothing.
            SetProperty(Enum.Parse<FIELD_NAME>(name), value);
        }

        /// <summary>
        /// Empties the table, after which GetGlobalEnv returns null for every key.
        /// </summary>
        public static void CleanupGlobalEnv()
        { m_globalEnv.Clear(); }

        /// <summary>
        /// Uses indexer assignment, so a repeated key replaces the old value instead of throwing.
        /// </summary>
        public static void SetGlobalEnv(string key, string value)
        { m_globalEnv[key] = value; }

        /// <summary>
        /// 获取全局配置值，不存在时返回null
        /// </summary>
        public static string GetGlobalEnv(string key)
        {
            string value;
            return m_globalEnv.TryGetValue(key, out value) ? value : null;
        }

        public static bool EDITOR_MODE { get; private set; }
        public static bool DEBUG_MODE { get; private set; }
        public static bool CRYPT_MODE { get; private set; }
        public static bool UPDATE_MODE { get; private set; }
        public static bool PROPERTIES_MODE { get; private set; }
        public static bool LUA_BUNDLE_MODE { get; private set; }
        public static int FRAME_RATE { get; private set; }
        public static float ANIMATION_INTERVAL { get; private set; }
        public static string APPLICATION_NAME { get; private set; }
        public static int DESIGN_RESOLUTION_WIDTH { get; private set; }
        public static int DESIGN_RESOLUTION_HEIGHT { get; private set; }

        /// <summary>
        /// Unlike the properties above, these have public setters and are never written by
        /// SetProperty.
        /// </summary>
        public static string RESOURCE_AUTHENTICATION_URL { get; set; }
        public static string LOGIN_SERVER_ADDRESS { get; set; }
        public static int LOGIN_SERVER_PORT { get; set; }
        public static string GAME_SERVER_ADDRESS { get; set; }
        public static int GAME_SERVER_PORT { get; set; }
        public static int CHANNEL_ID { get; set; }
        public static string CHANNEL_GROUP_NAME { get; set; }
        public static int CHANNEL_PLATFORM_ID { get; set; }
        public static string CHANNEL_NAME { get; set; }
        public static string LOCAL_VERSION { get; set; }
        public static string APP_VERSION { get; set; }

        private static Dictionary<string, string> m_globalEnv = new Dictionary<string, string>();
    }
}
