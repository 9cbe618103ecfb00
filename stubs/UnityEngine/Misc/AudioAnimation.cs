// Stand-in for the Unity engine (UnityEngine): audio and animation as state, no sound and no clips played.
// An AudioSource that is active and enabled plays for its clip's length (by the stand-in's real-time clock); an
// Animator records the triggers it is told to set.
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
        public bool playOnAwake = true;
        bool m_Playing;
        float m_StartedAt;

        // Seconds into the clip since Play.
        float Elapsed { get { return Time.realtimeSinceStartup - m_StartedAt; } }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null || !isActiveAndEnabled) return false;
                return loop || Elapsed < clip.length;
            }
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            m_Playing = true;
            m_StartedAt = Time.realtimeSinceStartup;
        }
    }

    public sealed partial class Animator : Behaviour
    {
        // Everything the scripts asked for, in order: trigger names set.
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }
}
