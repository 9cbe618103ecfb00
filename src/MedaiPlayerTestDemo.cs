using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class MedaiPlayerTestDemo : MonoBehaviour
{
    public InputField folderInputField;

    /// <summary>
    /// Extensions are listed without the dot. A file's extension is lower-cased before the lookup,
    /// so entries must be lower case to match.
    /// </summary>
    public List<string> videoFormats = new List<string>() { "mp4" };

    public string videoFolder = "/storage/emulated/0/DCIM/Camera/Video";

    /// <summary>
    /// File names relative to videoFolder, in the same order as buttons.
    /// </summary>
    public List<string> videoFiles = new List<string>();
    [ContextMenu("ScanVideoFile")]
    public void FoldEndEditor(string text)
    {
        videoFolder = text;
    }
    public Text infoText;
    public Toggle videoSoundMute;
    public void ChangeMuteState(bool flag)
    {
        Debug.LogError("ChangeMuteState" + flag + " -> " + Time.realtimeSinceStartup);
        scrMedia.mute = flag;
        FreshAudioSourceState();
    }

    private void FreshAudioSourceState()
    {
        if (infoText != null)
        {
            string info = string.Empty;

            info += " -> mute :" + scrMedia.mute;

            infoText.text = info;
        }
    }

    /// <summary>
    /// Scans the given folder, then shows it in the folder input field.
    /// </summary>
    public void ScanVideoFile(string folder)
    {
        folderInputField.text = videoFolder;
        videoFolder = folder;

        ScanVideoFile();

        folderInputField.text = videoFolder;
    }

    public void ScanVideoFile()
    {
        // A trailing slash is removed so that Substring(videoFolder.Length + 1) below strips
        // exactly the folder and one separator: "/a/b/" becomes "/a/b", and "/a/b/x.mp4" then
        // yields "x.mp4".
        if (videoFolder.EndsWith("/"))
        {
            videoFolder = videoFolder.Substring(0, videoFolder.Length - 1);
        }

        // Cleared even when the folder does not exist, which leaves every button labelled Null.
        videoFiles.Clear();

        if (Directory.Exists(videoFolder))
        {
            string[] files = Directory.GetFiles(videoFolder);

            for (int i = 0; i < files.Length; i++)
            {
                // Files with no dot are skipped; "clip.MP4" gives "mp4" and matches.
                int LastIndexOfPoint = files[i].LastIndexOf(".");
                if (LastIndexOfPoint != -1)
                {
                    if (videoFormats.Contains(files[i].Substring(LastIndexOfPoint + 1).ToLower()))
                    {
                        videoFiles.Add(files[i].Substring(videoFolder.Length + 1));
                    }
                }
            }
        }

        Debug.LogError("ScanVideoFile: " + videoFiles.Count + " in Folder" + videoFolder + "->" + Time.realtimeSinceStartup);

        FreshButtonText();
    }


    public List<Button> buttons = new List<Button>();

    public Button prefab;

    public void AddButtonsLister()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];

            // Each iteration's local button is captured, so each listener passes its own button.
            button.onClick.AddListener(() => OnPlayVideoButtonClick(button));

            Text button_Text = button.GetComponentInChildren<Text>();

            if (button_Text != null)
            {
                // These index labels are temporary; ScanVideoFile, called from Start, overwrites
                // them with file names.
                button_Text.text = i.ToString();
            }
        }
    }

    [ContextMenu("FreshButtonText")]
    public void FreshButtonText()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];

            Text button_Text = button.GetComponentInChildren<Text>();

            if (button_Text != null)
            {
                // Buttons beyond the number of files found read Null.
                if (i < videoFiles.Count)
                {
                    button_Text.text = videoFiles[i];
                }
                else
                {
                    button_Text.text = "Null";
                }
            }
        }
    }

    public void OnPlayVideoButtonClick(Button button)
    {
        int index = buttons.IndexOf(button);

        // A button with no matching file does nothing.
        if (index >= 0 && index < videoFiles.Count)
        {
            LoadVideo(videoFolder + "/" + videoFiles[index]);
        }
    }

    public InputField videoFileInputField;

    public void FileEndEditor(string text)
    {
        currentVideoName = text;
    }

    #region NormalPlayStuff

    public MediaPlayerCtrl scrMedia;

    public Text stateInfoText;

    public string currentVideoName = "EasyMovieTexture.mp4";

    public float currentSpeed = 1;

    /// <summary>
    /// Set by OnEnd when playback finishes and cleared by LoadVideo and Play; it is shown as
    /// "Playing" in the state text.
    /// </summary>
    public bool m_bFinish = false;

    public void ToggleInverseLoop()
    {
        scrMedia.m_bLoop = !scrMedia.m_bLoop;
    }

    public void FreshStateInfo()
    {
        if (stateInfoText == null)
        {
            return;
        }

        string info = string.Empty;

        info += " ->Playing :" + m_bFinish + " ,loop " + scrMedia.m_bLoop;
        info += " ->Szie :(" + scrMedia.GetVideoWidth() + " , " + scrMedia.GetVideoHeight() + ")";
        info += " ->State :" + scrMedia.GetCurrentState().ToString();

        info += " ->Speed :" + currentSpeed;
        info += " ->Duration :(" + scrMedia.GetSeekPosition() + " / " + scrMedia.GetDuration() + ")";

        stateInfoText.text = info;
    }

    [ContextMenu("ChangeToStreamFolder")]
    public void ChangeToStreamFolder()
    {
        ScanVideoFile(Application.streamingAssetsPath);
    }

    [ContextMenu("ChangeToCacheDir")]
    public void ChangeToCacheDir()
    {
        ScanVideoFile(LogApplicationPath.CachesDir);
    }

    // Use this for initialization
    void Start()
    {
        AddButtonsLister();

        ChangeToCacheDir();

        // 设置影片结束的处理
        scrMedia.OnEnd += OnEnd;

        folderInputField.text = videoFolder;
        folderInputField.onEndEdit.AddListener(FoldEndEditor);

        videoFileInputField.text = currentVideoName;
        videoFileInputField.onEndEdit.AddListener(FileEndEditor);

        // The toggle is set from the player's current mute state before its listener is added, so
        // setting it does not call ChangeMuteState.
        if (videoSoundMute != null)
        {
            if (scrMedia != null)
            {
                videoSoundMute.isOn = scrMedia.mute;
            }

            videoSoundMute.onValueChanged.AddListener(ChangeMuteState);
        }
    }

    // Update is called once per frame
    void Update()
    {
        FreshStateInfo();
        FreshAudioSourceState();
    }

    public List<float> speedList = new List<float> { 0.5f, 1, 2, 4 };

    public void NextSpeed()
    {
        if (speedList.Count == 0)
        {
            return;
        }

        // IndexOf gives -1 for a speed not in the list. Adding Count + 1 keeps the index positive,
        // so the next speed is at (index + 1) mod Count. With the default list, speed 1 (index 1)
        // gives 6 % 4 = 2, which selects 2. Speed 4 gives 8 % 4 = 0, which selects 0.5. An
        // unlisted speed gives 4 % 4 = 0, which also selects 0.5.
        int index = speedList.IndexOf(currentSpeed);
        index += speedList.Count + 1;

        SetSpeed(speedList[index % speedList.Count]);
    }

    public void NormalSpeed()
    {
        SetSpeed(1);
    }

    private void SetSpeed(float speed)
    {
        currentSpeed = speed;

        scrMedia.SetSpeed(currentSpeed);
    }

    public void LoadVideo(string videoName)
    {
        videoName = "file://" + videoName;
        currentVideoName = videoName;
        videoFileInputField.text = currentVideoName;

        LoadVideo();
    }

    public void LoadVideo()
    {
        Debug.Log("LoadVideo:" + currentVideoName + " -> " + Time.realtimeSinceStartup);

        scrMedia.Load(currentVideoName);
        m_bFinish = false;
    }

    public void UnLoad()
    {
        scrMedia.UnLoad();
    }

    public void Play()
    {
        // Once playback has reached END, the player is stopped before Play is called again.
        if (scrMedia.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.END)
        {
            scrMedia.Stop();
        }
        scrMedia.Play();
        m_bFinish = false;
    }

    public void Pause()
    {
        scrMedia.Pause();
    }

    public void Stop()
    {
        scrMedia.Stop();
    }

    void OnEnd()
    {
        m_bFinish = true;
        Debug.LogError("Play End:" + Time.realtimeSinceStartup);
    }
    #endregion
}
