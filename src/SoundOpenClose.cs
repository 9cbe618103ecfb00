/*
 * Switches the AudioSource components under this object on or off. At start it follows the mixer
 * volume, and afterwards it follows the "OpenAudioSource" and "CloseAudioSource" notifications
 * that SoundSetting posts.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundOpenClose : MonoBehaviour {

    public List<AudioSource> audioSource;
    public List<float> audioSourceValue;
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "CloseAudioSource");
        NotificationCenter.DefaultCenter.AddObserver(this, "OpenAudioSource");
        SearchAudioSources();
        if (DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume == 0)
        {
            CloseAudioSource();
        }
        else {
            OpenAudioSource();
        }
    }

    public void SearchAudioSources()
    {
        var source = this.transform.GetComponentsInChildren<AudioSource>();
        audioSource.Clear();
        audioSource.AddRange(source);
    }
    [ContextMenu("CloseAudioSource")]
    public void CloseAudioSource()
    {
        // Searching again first picks up sources added since the last search. OpenAudioSource uses
        // the list as it stands and skips destroyed entries.
        SearchAudioSources();
      for (int i = 0; i < audioSource.Count; i++)
        {
            audioSource[i].enabled = false;
        }
    }
    [ContextMenu("OpenAudioSource")]
    public void OpenAudioSource()
    {
        for (int i = 0; i < audioSource.Count; i++)
        {
            if (audioSource[i] != null)
            {
                audioSource[i].enabled = true;
            }
        }
    }
}
