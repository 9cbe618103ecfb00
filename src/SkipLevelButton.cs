/*
 * Offers a rewarded ad that skips a level. The button shows only while an ad is ready, and
 * finishing the ad unlocks and enters the next level, then reloads the scene.
 */
using UnityEngine;

public class SkipLevelButton : SDKComponent {

	void Update () {
		if (SDKManager.Instance().IsRewardAdReady())
        {
            // Scaling to zero hides the button without deactivating it, so Update keeps running
            // and can show it again.
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }

    public void OnClick()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        // Unlocking uses nowlevel + 1 before the increment, so the level that gets unlocked is the
        // one that becomes current.
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        Main.Sington().GetUserData().nowlevel += 1;
        DarkTonic.MasterAudio.MasterAudio.StopEverything();
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }
}
