// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): plain, audio is a device. It logs what
// would be heard and keeps the playlist and its state; the volumes are kept in PlayerPrefs.
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static void PlaySound(string sType, float volumePercentage = 1f)
        {
            float volume = volumePercentage * (PersistentAudioSettings.MixerVolume ?? 1f);
            Debug.Log("[MasterAudio] PlaySound " + sType + " volume " + volume);
        }

        public static void StartPlaylist(string playlistName)
        {
            PlaylistController c = OnlyPlaylistController;
            c.PlaylistName = playlistName;
            c.PlaylistState = PlaylistController.PlaylistStates.Playing;
            Debug.Log("[MasterAudio] StartPlaylist " + playlistName + " music volume " + (PersistentAudioSettings.MusicVolume ?? 1f));
        }

        public static void StopEverything()
        {
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped;
            Debug.Log("[MasterAudio] StopEverything");
        }

        // The single playlist controller, on a hidden DontDestroyOnLoad object created on first use.
        public static PlaylistController OnlyPlaylistController
        {
            get
            {
                if (PlaylistController.instance == null)
                {
                    GameObject go = new GameObject("PlaylistController");
                    DontDestroyOnLoad(go);
                    PlaylistController.instance = go.AddComponent<PlaylistController>();
                }
                return PlaylistController.instance;
            }
        }
    }

    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates { Stopped, Playing }

        internal static PlaylistController instance;
        public string PlaylistName = string.Empty;
        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
    }

    // Volumes saved between runs; null when never set.
    public static class PersistentAudioSettings
    {
        public static float? MixerVolume { get { return Get("MA_mixerVolume"); } set { Set("MA_mixerVolume", value); } }
        public static float? MusicVolume { get { return Get("MA_musicVolume"); } set { Set("MA_musicVolume", value); } }

        static float? Get(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null; }

        static void Set(string key, float? value)
        {
            if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value); else PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
            Debug.Log("[MasterAudio] " + key + " = " + (value.HasValue ? value.Value.ToString() : "none"));
        }
    }
}
