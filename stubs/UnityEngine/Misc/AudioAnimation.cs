// Stand-in for the Unity engine (UnityEngine): audio and animation as state, no sound and no clips played.
// An AudioSource plays for its clip's length (by the stand-in's real-time clock, scaled by pitch); an
// Animator records what it is told (triggers, parameters, states played).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        AudioClip() { }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public sealed partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public int priority = 128;
        public float spatialBlend;
        float m_Volume = 1f, m_Pitch = 1f;
        bool m_Playing, m_Paused;
        float m_StartedAt, m_Offset, m_OneShotEnd;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }

        // Seconds into the clip since Play.
        float Elapsed { get { return m_Offset + (m_Paused ? 0f : (Time.realtimeSinceStartup - m_StartedAt) * Mathf.Abs(m_Pitch)); } }

        public bool isPlaying
        {
            get
            {
                if (Time.realtimeSinceStartup < m_OneShotEnd) return true;
                if (!m_Playing || m_Paused || clip == null) return false;
                return loop || Elapsed < clip.length;
            }
        }

        public float time
        {
            get
            {
                if (clip == null || !m_Playing) return 0f;
                float t = Elapsed;
                return clip.length > 0f ? (loop ? t % clip.length : Mathf.Min(t, clip.length)) : 0f;
            }
            set { m_Offset = value; m_StartedAt = Time.realtimeSinceStartup; }
        }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true; m_Paused = false; m_Offset = 0f;
            m_StartedAt = Time.realtimeSinceStartup;
        }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { m_Playing = false; m_Paused = false; m_Offset = 0f; m_OneShotEnd = 0f; }
        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_Offset = Elapsed; m_Paused = true;
        }
        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false; m_StartedAt = Time.realtimeSinceStartup;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.realtimeSinceStartup + clip.length / Mathf.Max(0.01f, Mathf.Abs(m_Pitch)));
        }
    }

    public sealed partial class AudioListener : Behaviour
    {
        static float s_Volume = 1f;
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
        public static bool pause { get; set; }
    }

    public sealed partial class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        // Everything the scripts asked for, in order: trigger names set, states played.
        public readonly List<string> triggers = new List<string>();
        public readonly List<string> playedStates = new List<string>();
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        T Get<T>(string name) { return m_Params.TryGetValue(name, out object v) && v is T t ? t : default(T); }

        public void SetTrigger(string name) { triggers.Add(name); m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params[name] = false; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { playedStates.Add(stateName); }
        public void CrossFade(string stateName, float transitionDuration) { playedStates.Add(stateName); }
        public void Rebind() { m_Params.Clear(); }
    }
}
