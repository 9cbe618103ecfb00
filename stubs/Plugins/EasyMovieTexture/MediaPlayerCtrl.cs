// Stand-in for the Easy Movie Texture video-player plug-in: video decoding is a device, so MediaPlayerCtrl is
// a state machine. Load records the file, and the next Update makes it READY (and plays if m_bAutoPlay; a
// "file://" path that does not exist gives ERROR); playing advances the position by Time.deltaTime * speed
// and reaches END after videoDuration seconds, then starts over if m_bLoop or calls OnEnd.
using System;
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }
    public delegate void VideoEnd();

    public string m_strFileName;
    public GameObject[] m_TargetMaterial = new GameObject[0];
    public bool m_bAutoPlay = true;
    public bool m_bLoop;
    public bool mute;
    public float videoDuration = 3f; // seconds every loaded video lasts
    public int videoWidth = 1280, videoHeight = 720;
    public VideoEnd OnEnd;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    float position, speed = 1f;
    bool loading;

    void Start()
    {
        if (!string.IsNullOrEmpty(m_strFileName) && state == MEDIAPLAYER_STATE.NOT_READY) Load(m_strFileName);
    }

    void Update()
    {
        if (loading)
        {
            loading = false;
            bool missing = m_strFileName.StartsWith("file://") && !File.Exists(m_strFileName.Substring("file://".Length));
            state = missing ? MEDIAPLAYER_STATE.ERROR : MEDIAPLAYER_STATE.READY;
            Debug.Log("[MediaPlayerCtrl] Load " + m_strFileName + " -> " + state);
            if (state == MEDIAPLAYER_STATE.READY && m_bAutoPlay) Play();
            return;
        }
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        position += Time.deltaTime * speed;
        if (position < videoDuration) return;
        if (m_bLoop) { position = 0f; return; }
        position = videoDuration;
        state = MEDIAPLAYER_STATE.END;
        Debug.Log("[MediaPlayerCtrl] end " + m_strFileName);
        if (OnEnd != null) OnEnd();
    }

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        position = 0f;
        state = MEDIAPLAYER_STATE.NOT_READY;
        loading = true;
    }

    public void Play()
    {
        if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR) return;
        if (state == MEDIAPLAYER_STATE.END || state == MEDIAPLAYER_STATE.STOPPED) position = 0f;
        state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause() { if (state == MEDIAPLAYER_STATE.PLAYING) state = MEDIAPLAYER_STATE.PAUSED; }

    public void Stop()
    {
        if (state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR) return;
        state = MEDIAPLAYER_STATE.STOPPED;
        position = 0f;
    }

    public void UnLoad()
    {
        loading = false;
        state = MEDIAPLAYER_STATE.NOT_READY;
        position = 0f;
    }

    public MEDIAPLAYER_STATE GetCurrentState() { return state; }
    public void SetSpeed(float fSpeed) { speed = fSpeed; }
    public int GetVideoWidth() { return state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR ? 0 : videoWidth; }
    public int GetVideoHeight() { return state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR ? 0 : videoHeight; }
    public int GetDuration() { return state == MEDIAPLAYER_STATE.NOT_READY || state == MEDIAPLAYER_STATE.ERROR ? 0 : (int)(videoDuration * 1000); }
    public int GetSeekPosition() { return (int)(position * 1000); }
}
