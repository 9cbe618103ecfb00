/*
 * A reward-video button that mirrors whether SDKManager reports a rewarded ad as ready. Update
 * polls that state every frame and redraws only when it differs from the last state drawn, which
 * is kept in preAdStateFalg. A click runs either the available or the unavailable callbacks. Each
 * comes as a parameterless form and a form that receives the button. The OnRewardAdCompleted
 * override runs the finish callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardWatchAdButton : SDKComponent
{
    /// <summary>
    /// 广告位是否可用标记
    /// </summary>
    public bool adStateFlag;
    
    
    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;

    public Sprite availableSprite;
    public Sprite noAvailableSprite;

    /// <summary>
    /// 可用情况下点击按钮触发事件-1
    /// </summary>
    public Action availableAction;
    /// <summary>
    /// 不可用情况下点击按钮触发事件-1
    /// </summary>
    public Action noAvailableAction;
    /// <summary>
    /// 播放观看完毕
    /// </summary>
    public Action finishWatchAdAction;
    
    /// <summary>
    /// 可用情况下点击按钮触发事件-2
    /// </summary>
    public Action<RewardWatchAdButton> availableActionButton;
    /// <summary>
    /// 不可用情况下点击按钮触发事件-2
    /// </summary>
    public Action<RewardWatchAdButton> noAvailableActionButton;
    /// <summary>
    /// 播放观看完毕
    /// </summary>
    public Action<RewardWatchAdButton> finishWatchAdActionButton;
    
    public bool preAdStateFalg = true;
    /// <summary>
    /// 点击广告位按钮触显示提示开关，true，表示显示
    /// </summary>
    public bool showNoVailableAdDialog = true;

    /// <summary>
    /// Awake draws from the serialized adStateFlag before Update has polled the SDK. The first poll
    /// then redraws if the real state differs.
    /// </summary>
    void Awake()
    {
        //1 进行状态按钮状态设置
        SetAdState();

    }
    
    void Update()
    {

        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }
    
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        // Each part is optional, and a null reference is skipped. The two texts always take
        // opposite active states.
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }

        if (adStateAvailableText != null)
        {

            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }

        if (adStateImage != null)
        {

            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizes the image to the chosen sprite's own pixel size.
            adStateImage.SetNativeSize();
        }

        preAdStateFalg = adStateFlag;
    }

    /// <summary>
    /// 点击观看广告按钮
    /// </summary>
    public void OnClickWatchVideo()
    {
        //1 可用
        if (adStateFlag == true)
        {
            if (availableAction != null)
            {

                availableAction();
            }
            if (availableActionButton!=null)
            {
                availableActionButton.Invoke(this);
            }
        }
        else
        {

            if (noAvailableAction != null)
            {

                noAvailableAction();
            }

            if (noAvailableActionButton != null)
            {
                noAvailableActionButton.Invoke(this);
            }

            // The connection message appears only when showNoVailableAdDialog is true, after both
            // unavailable callbacks have run.
            if (showNoVailableAdDialog) {
                OnClickNoAvailableVideo();
            }
        }
    }

    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, "Please check your internet connection", string.Empty, true, string.Empty);
    }
    
    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
        {

            finishWatchAdAction();
        }

        if (finishWatchAdActionButton !=null)
        {
            finishWatchAdActionButton.Invoke(this);
        }
    }
}
