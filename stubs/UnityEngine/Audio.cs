// Stand-in for UnityEngine's audio types (the engine can't be had): AudioClip, AudioSource and
// AudioListener keep their values and play nothing. A clip's length comes from a WAV header
// (0 otherwise); a source counts as playing until a non-looping clip's length of game time passes,
// and while a one-shot clip's length lasts (Stop ends both).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; private set; }

        /// <summary>No sample data is ever held here, so there is nothing to free.</summary>
        public bool UnloadAudioData() { return true; }

        internal void ReadHeader(byte[] d)
        {
            if (d.Length < 44 || d[0] != 'R' || d[1] != 'I' || d[2] != 'F' || d[3] != 'F')
                return;
            int byteRate = BitConverter.ToInt32(d, 28);
            for (int i = 12; i + 8 <= d.Length; i += 8 + Math.Max(0, BitConverter.ToInt32(d, i + 4)))
                if (d[i] == 'd' && d[i + 1] == 'a' && d[i + 2] == 't' && d[i + 3] == 'a' && byteRate > 0)
                {
                    length = (float)BitConverter.ToInt32(d, i + 4) / byteRate;
                    return;
                }
        }
    }

    public class AudioSource : Behaviour
    {
        bool m_playing;
        float m_start, m_pausedAt = -1, m_oneShotEnd, m_volume = 1;

        public AudioClip clip { get; set; }
        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return (m_playing && clip != null && (loop || Time.time < m_start + clip.length)) || Time.time < m_oneShotEnd; }
        }

        public void Play()
        {
            m_start = Time.time - (m_pausedAt >= 0 ? m_pausedAt : 0);
            m_pausedAt = -1;
            m_playing = clip != null;
        }

        public void Stop()
        {
            m_playing = false;
            m_pausedAt = -1;
            m_oneShotEnd = 0;
        }

        public void Pause()
        {
            if (isPlaying)
                m_pausedAt = Time.time - m_start;
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                m_oneShotEnd = Math.Max(m_oneShotEnd, Time.time + clip.length);
        }

        /// <summary>A temporary "One shot audio" object at the position, removed at the end of the frame.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }
}
