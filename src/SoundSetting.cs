/*
 * Binds the music and sound toggles to the persistent audio volumes, treating each volume as on or
 * off: 0 means off, and switching on stores 1. Sound changes are also broadcast, so SoundOpenClose
 * components enable or disable their AudioSources to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour {

    public Toggle music;
    public Toggle sound;
    void Start()
    {
        // Toggles are only ever turned off here, so otherwise they keep the state set in the
        // editor.
        if (DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if (DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
    }
    public void OnSound(bool ison)
    {
        if (ison)
        {
            DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume = 1;
            NotificationCenter.DefaultCenter.PostNotification(this, "OpenAudioSource");
        }
        else {
            DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume = 0;
            NotificationCenter.DefaultCenter.PostNotification(this, "CloseAudioSource");
        }
    }

    public void OnMusic(bool ison)
    {
        if (ison)
        {
            DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume = 0;
        }
    }
    public void OnBack()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnPanelBack");
    }
}
