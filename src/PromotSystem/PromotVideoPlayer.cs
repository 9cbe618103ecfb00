/*
 * Plays a promotional video file through a MediaPlayerCtrl and keeps the linked
 * PromotVideoPlayerStates in step with whether a video path is set. FreshState runs on Awake when
 * the component is enabled and again every frame, telling each state object whether videoFilePath
 * is non-empty. PlayVideo compares the path with the last one it loaded, so only a change starts a
 * new load. SetTexture puts a texture on the controller's target objects while a file loads or
 * after the path is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace PromotSystem
{
    public class PromotVideoPlayer : MonoBehaviour {

        /// <summary>
        /// Path most recently loaded or cleared; PlayVideo compares against it so the same file is
        /// not loaded twice.
        /// </summary>
        [SerializeField]
        string preVideoFilePath;
        [SerializeField]
        string videoFilePath;
        public ColorAniamtion loadFaceAnimation;

        [SerializeField]
        MediaPlayerCtrl videoCtrl;
        /// <summary>
        /// FreshState fills this with Texture2D.blackTexture, and PlayVideo calls FreshState first,
        /// so the texture is set before PlayVideo uses it.
        /// </summary>
        Texture2D empty_VideoTexture;
        Texture2D pre_VideoTexture;
        public List<PromotVideoPlayerStates> playerState = new List<PromotVideoPlayerStates>();



        private void Awake()
        {
            if (enabled)
                FreshState();
        }

        void Update ()
        {

            FreshState();
        }

        public bool isPlaying
        {
            get { return videoCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING; }
        }
        public bool isFinish
        {
            get { return videoCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.END; }
        }

        public void SetVideoFilePath(string path)
        {
            videoFilePath = path;
            PlayVideo();
        }

        [ContextMenu("PlayVideo")]
        public void PlayVideo()
        {
            FreshState();
            // An empty path unloads the controller and shows the black texture; the empty path is
            // also recorded, so a later non-empty path counts as a change.
            if (string.IsNullOrEmpty(videoFilePath))
            {
                preVideoFilePath = videoFilePath;
                videoCtrl.UnLoad ();
                SetTexture(empty_VideoTexture);
            }
            else if (preVideoFilePath != videoFilePath)
            {
                if(loadFaceAnimation != null)
                    loadFaceAnimation.StartTween();

                SetTexture(empty_VideoTexture);
                videoCtrl.Load ("file://" + videoFilePath);

                if (!videoCtrl.m_bAutoPlay)
                {
                    videoCtrl.m_bAutoPlay = true;
                }
                preVideoFilePath = videoFilePath;
            }
        }
        
        /// <summary>
        /// Replaces only textures that differ; each target may carry a MeshRenderer, a RawImage or
        /// both, and null entries are skipped.
        /// </summary>
        public void SetTexture(Texture2D m_VideoTexture)
        {
            GameObject[] m_TargetMaterial = videoCtrl.m_TargetMaterial;
            pre_VideoTexture = m_VideoTexture;
            for (int i = 0; i < m_TargetMaterial.Length; i++)
            {
                if (m_TargetMaterial[i])
                {
                    MeshRenderer tgtRenderer = m_TargetMaterial[i].GetComponent<MeshRenderer>();
                    if (tgtRenderer != null && tgtRenderer.material.mainTexture != m_VideoTexture)
                    {
                        tgtRenderer.material.mainTexture = m_VideoTexture;
                    }

                    RawImage tgtImage = m_TargetMaterial[i].GetComponent<RawImage>();
                    if (tgtImage != null && tgtImage.texture != m_VideoTexture)
                    {
                        tgtImage.texture = m_VideoTexture;
                    }
                }
            }
        }
       
        [ContextMenu("FreshState")]
        public void FreshState()
        {
            if (empty_VideoTexture == null)
            {
                empty_VideoTexture = Texture2D.blackTexture;
            }
            bool isAvailable = !string.IsNullOrEmpty(videoFilePath);
            SetTargetState(isAvailable);
        }
        void SetTargetState(bool availableState)
        {
            for (int i = 0; i < playerState.Count; i++)
            {
                if(playerState[i] != null)
                playerState[i].SetTargetState(availableState);
            }
        }
    }
}
