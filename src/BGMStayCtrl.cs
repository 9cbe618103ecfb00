/*
 * A tenth of a second after start, it starts the MusicName playlist through MasterAudio if the
 * playlist controller is not playing or is on another playlist.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class BGMStayCtrl : MonoBehaviour {
    public string MusicName = "Cover";
	// Use this for initialization
	void Start () {
        Debug.Log(Application.systemLanguage);
        Invoke("PlayBGM", 0.1f);
        
	}
    void PlayBGM() {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing) {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName) {
            MasterAudio.StartPlaylist(MusicName);
        }
    }
}
