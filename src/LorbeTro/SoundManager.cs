/*
 * Plays background music, sound effects and speech through three AudioSources and one
 * AudioListener added to the facade's object in Initialize. Background music is loaded
 * asynchronously: PlayBackgroundMusic records the wanted resource ID, and OnEventNotify plays a
 * clip only when its event ID matches that ID. Effects are loaded synchronously and can be kept in
 * a clip cache keyed by resource ID, while speech clips are loaded on each call and never cached.
 * The effect and speech flags gate only new playback, and the volume setters push values straight
 * onto the matching AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    // 声音管理器接口
    public abstract class SoundManager : Manager
    {
        /// <summary>
        /// All four components and the cache are created here, so every play, stop and volume call
        /// needs Initialize to have succeeded first.
        /// </summary>
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;

            m_audioListener = Facade.AddComponent<AudioListener>();
            m_backgroundAudioSource = Facade.AddComponent<AudioSource>();
            m_effectAudioSource = Facade.AddComponent<AudioSource>();
            m_speechAudioSource = Facade.AddComponent<AudioSource>();

            m_audioClipCacheMemory = new Dictionary<int, AudioClip>();

            return true;
        }

        // 回收Manager
        public override void Cleanup()
        {
            // Components are removed in reverse order of creation; the clip cache is handled by
            // Shutdown and OnDestroy instead.
            Facade.RemoveComponent(m_speechAudioSource);
            Facade.RemoveComponent(m_effectAudioSource);
            Facade.RemoveComponent(m_backgroundAudioSource);
            Facade.RemoveComponent(m_audioListener);

            base.Cleanup();
        }

        public override void Shutdown()
        {
            StopBackgroundMusic();
            m_backgroundAudioSource.clip = null;

            // Shutdown unloads the cached clips' audio data and empties the cache, but it does not
            // remove the audio components.
            CleanupAllClipCached();
        }

        // 转储Manager内存数据
        public override void Dump()
        { }

        // 初始化
        protected override void OnLoaded()
        { }

        // 启动操作
        protected override void OnStart()
        { }

        // 销毁
        protected override void OnDestroy()
        {
            // The cache is null afterwards, so effect playback must not run after OnDestroy.
            m_audioClipCacheMemory.Clear();
            m_audioClipCacheMemory = null;
        }

        /// <summary>
        /// The first clip stored under a key is kept; later clips for the same key and null clips
        /// are ignored.
        /// </summary>
        private void CacheAudioClip(int key, AudioClip clip)
        {
            if (m_audioClipCacheMemory.ContainsKey(key) || null == clip)
                return;
            m_audioClipCacheMemory.Add(key, clip);
        }

        private AudioClip FindClipFromCached(int key)
        {
            AudioClip clip = null;
            if (m_audioClipCacheMemory.TryGetValue(key, out clip))
                return clip;
            return null;
        }

        private void CleanupAllClipCached()
        {
            foreach (var p in m_audioClipCacheMemory)
            {
                // UnloadAudioData frees each clip's loaded sample data before the references are
                // dropped.
                p.Value.UnloadAudioData();
            }
            m_audioClipCacheMemory.Clear();
        }

        /// <summary>
        /// A cached clip is returned whenever one exists, even if needCached is now false.
        /// Otherwise the clip is loaded synchronously and cached only on request, so uncached
        /// effects are loaded again on every play.
        /// </summary>
        private AudioClip LoadEffectAudioClip(int resourceID, string assetBundle, string assetName, bool needCached = false)
        {
            AudioClip result = FindClipFromCached(resourceID);
            if (null == result)
            {
                result = ResourceManager.LoadAudioClip(assetBundle, assetName);
                if (needCached)
                {
                    CacheAudioClip(resourceID, result);
                }
            }
            return result;
        }

        // 播放背景音乐
        public void PlayBackgroundMusic(int resourceID, string assetBundle, string assetName)
        {
            if (m_backgroundMusicEnabled)
            {
                // The same ID as the last request replays the clip already on the source instead
                // of loading it again; since the field starts at 0, a first request with ID 0 also
                // takes this path.
                if (m_backgroundMusicResourceID == resourceID)
                {
                    m_backgroundAudioSource.Play();
                }
                else
                {
                    // The ID is recorded before the load finishes, so a later call with another ID
                    // supersedes this one: with 101 and then 102 requested, the clip for 101 is
                    // ignored when it arrives. While music is disabled nothing is recorded or
                    // loaded.
                    m_backgroundMusicResourceID = resourceID;
                    ResourceManager.LoadAudioClipAsync(resourceID, assetBundle, assetName, this, false);
                }
            }
        }

        // 监听事件通知
        protected override void OnEventNotify(int eventID, object data)
        {
            // Only the notification for the most recently requested music ID is accepted. The data
            // must be an AudioClip or the cast throws, and a null clip leaves the current music
            // untouched.
            if (eventID != m_backgroundMusicResourceID) { return; }

            AudioClip audioData = (AudioClip)data;
            if(null != audioData)
            {
                // Loaded background music always loops.
                m_backgroundAudioSource.loop = true;
                m_backgroundAudioSource.clip = audioData;
                m_backgroundAudioSource.Play();
            }
        }

        // 静止背景音乐
        public void StopBackgroundMusic()
        {
            m_backgroundAudioSource.Stop();
        }

        // 暂停背景音乐
        public void PauseBackgroundMusic()
        {
            m_backgroundAudioSource.Pause();
        }

        // 恢复背景音乐
        public void ResumeBackgroundMusic()
        {
            m_backgroundAudioSource.Play();
        }

        // 是否播放
        public bool IsBackgroundMusicPlaying()
        {
            return m_backgroundAudioSource.isPlaying;
        }

        // 播放一次音效
        public void PlaySoundEffect(int resourceID, string assetBundle, string assetName, bool needCached = false)
        {
            AudioClip clip = m_soundEffectEnabled ? LoadEffectAudioClip(resourceID, assetBundle, assetName, needCached) : null;
            if (null != clip)
            {
                // PlayOneShot lets several effects overlap on the one effect source, all at that
                // source's volume.
                m_effectAudioSource.PlayOneShot(clip);
            }
        }

        // 播放音效，可以判断离当前音效播放者的远近
        public void PlaySoundEffectAtPoint(int resourceID, string assetBundle, string assetName, Vector3 position, bool needCached = false)
        {
            AudioClip clip = m_soundEffectEnabled ? LoadEffectAudioClip(resourceID, assetBundle, assetName, needCached) : null;
            if (null != clip)
            {
                // Plays at the given world position with the effect volume, independently of the
                // shared effect source.
                AudioSource.PlayClipAtPoint(clip, position, m_soundEffectVolume);
            }
        }

        // 播放语音资源
        public void PlaySoundSpeech(string assetBundle, string assetName)
        {
            AudioClip clip = m_soundSpeechEnabled ? ResourceManager.LoadAudioClip(assetBundle, assetName) : null;
            if (null != clip)
            {
                // The speech source is stopped first so only the new line plays on it.
                m_speechAudioSource.Stop();
                m_speechAudioSource.PlayOneShot(clip);
            }
        }

        // 播放语音（3D）
        public void PlaySoundSpeechAtPoint(string assetBundle, string assetName, Vector3 position)
        {
            AudioClip clip = m_soundSpeechEnabled ? ResourceManager.LoadAudioClip(assetBundle, assetName) : null;
            if (null != clip)
            {
                // Speech played this way uses a temporary source of its own, so StopSoundSpeech
                // does not stop it.
                AudioSource.PlayClipAtPoint(clip, position, m_soundSpeechVolume);
            }
        }

        // 停止语音播放
        public void StopSoundSpeech()
        {
            m_speechAudioSource.Stop();
        }

        // 是否开启背景音乐
        public bool BackgroundMusicEnabled
        {
            get { return m_backgroundMusicEnabled; }
            // Enabling calls Play on the background source and disabling stops it, so turning
            // music off and on starts the current clip again from its beginning.
            set
            {
                m_backgroundMusicEnabled = value;
                // Enabled
                if (m_backgroundMusicEnabled)
                { ResumeBackgroundMusic(); }
                // Disabled
                else
                { StopBackgroundMusic(); }
            }
        }

        // 是否开启游戏音效
        public bool SoundEffectEnabled
        {
            get { return m_soundEffectEnabled; }
            set { m_soundEffectEnabled = value; }
        }

        // 是否开启游戏语音
        public bool SoundSpeechEnabled { 
            get { return m_soundSpeechEnabled; }
            set { m_soundSpeechEnabled = value; }
        }

        // 背景音乐音量（0.0 ~ 1.0）
        public float BackgroundMusicVolume { 
            get { return m_backgroundMusicVolume; }
            // The value is stored and applied as given; no clamping to the 0.0 to 1.0 range
            // happens here.
            set {
                m_backgroundMusicVolume = value;
                m_backgroundAudioSource.volume = m_backgroundMusicVolume;
            }
        }

        // 游戏音效音量（0.0 ~ 1.0）
        public float SoundEffectVolume { 
            get { return m_soundEffectVolume; }
            // Besides setting the effect source's volume, this value is passed to PlayClipAtPoint
            // for positioned effects.
            set { 
                m_soundEffectVolume = value;
                m_effectAudioSource.volume = m_soundEffectVolume;
            }
        }

        // 游戏语音音量（0.0 ~ 1.0）
        public float SoundSpeechVolume { 
            get { return m_soundSpeechVolume; }
            // Besides setting the speech source's volume, this value is passed to PlayClipAtPoint
            // for positioned speech.
            set
            {
                m_soundSpeechVolume = value;
                m_speechAudioSource.volume = m_soundSpeechVolume;
            }
        }

        /////////////////////////////////////////////////////////////////
        // 声音监听器
        private AudioListener m_audioListener = null;

        // 背景音乐发声器
        private AudioSource m_backgroundAudioSource = null;
        // 游戏音效
        private AudioSource m_effectAudioSource = null;
        // 游戏语音
        private AudioSource m_speechAudioSource = null;
        // 声音剪辑缓存
        private IDictionary<int, AudioClip> m_audioClipCacheMemory = null;

        /// <summary>
        /// All three channels start enabled and at full volume.
        /// </summary>
        private bool m_backgroundMusicEnabled = true;
        private bool m_soundEffectEnabled = true;
        private bool m_soundSpeechEnabled = true;

        private float m_backgroundMusicVolume = 1.0f;
        private float m_soundEffectVolume = 1.0f;
        private float m_soundSpeechVolume = 1.0f;

        private int m_backgroundMusicResourceID = 0;
    }
}
