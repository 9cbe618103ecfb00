/*
 * Credits coins to the user's money and shows the reward on screen. CoinReward pops a "+N"
 * animation and credits the coins once the tween's show time has passed. CoinRewardWithAnim
 * credits at once, counts the on-screen totals up through the DoAnim coroutine, and then
 * deactivates this object.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class RewardResponses : MonoBehaviour {
	public GameObject cashAnim;
	public Text cashAnimText;
	public Text TargetText;
	public Text TargetTotalText;
	public string tweenName = "MoneyImage";
	// Use this for initialization
	void Start () {
		if (cashAnim!=null) {
			cashAnim.SetActive (false);
		}
	}
	
	public void CoinReward(int coin)
	{
		if (cashAnimText!=null && cashAnim!=null) {
			cashAnimText.text = "+" + coin.ToString ();
			cashAnim.SetActive (true);
			UITween.HideTween (tweenName);
			UITween.ShowTween (tweenName);
            // The final true runs the delay on unscaled time; the money and the "Buy" sound wait
            // for the tween, and without the animation objects both happen at once.
            DOVirtual.DelayedCall (cashAnim.GetComponent<UITween> ().showTime, delegate {
                DarkTonic.MasterAudio.MasterAudio.PlaySound ("Buy", 1);
                Main.Sington ().GetUserData ().money += coin;
            }, true);
		}
		else {
			Main.Sington ().GetUserData ().money += coin;
            DarkTonic.MasterAudio.MasterAudio.PlaySound ("Buy", 1);
        }
	}

	public void CoinRewardWithAnim(float pesent = 1)
	{
		// TargetText must hold a plain integer, or int.Parse throws.
		int fromValue = TargetText != null ? int.Parse (TargetText.text) : 0;
		// Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.5 gives 2
		// and 3.5 gives 4.
		Main.Sington ().GetUserData ().money += Convert.ToInt32( pesent);
        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + pesent.ToString();
        }
        if (cashAnim!=null) {
			cashAnim.SetActive (true);
			UITween.HideTween (tweenName);
			UITween.ShowTween (tweenName);
		}
		if (TargetText!=null) {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("GetReward", 1);
            var _timeScale = TimeManager.scale;
            // The time scale is forced to 1 for the count, and the old value is restored in the
            // callback.
            TimeManager.scale = 1;

            StartCoroutine(DoAnim (TargetText,fromValue,  (int)(fromValue + pesent),1,()=>
            {
                TimeManager.scale = _timeScale;
                TimeManager.scale = _timeScale;
                gameObject.SetActive(false);

            }));
		}
		if (TargetTotalText!=null) {
			int fromValueTotal= int.Parse (TargetTotalText.text);
			StartCoroutine(DoAnim (TargetTotalText,fromValueTotal, (int)(fromValueTotal + pesent),1,()=>{gameObject.SetActive (false);}));
		}
	}

	public IEnumerator DoAnim(Text numberText, int from, int to,float  time =1, Action callback = null)
	{
		var timer = 0f;
		while(timer < time)
		{
			timer += Time.deltaTime;
			if (timer >= time)
			{
				timer = time;
			}

			// A linear count: from 100 to 150, with timer at 0.5 of a time of 1, shows 125. The
			// last step clamps timer so the loop ends exactly on time.
			numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
			yield return null;
		}

		numberText.text = to.ToString();

		if (callback != null)
		{
			callback();
		}
	}
}
