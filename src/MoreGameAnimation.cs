/*
 * Each frame shows hasObject or noObject according to the promotion flag. While hasObject is
 * shown, it replays yoAnimation every timeDuration seconds of unscaled time, and EndPlayAnimation
 * restarts the wait and plays the "yojoShake" tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
public class MoreGameAnimation : MonoBehaviour {

	public bool hasPromote;
	public GameObject hasObject;
	public GameObject noObject;

	public float timeDuration;
	public UiAnimation yoAnimation;
	private float timer;
	private bool isPlaying;
	// Use this for initialization
	void Start () {
		// Starting at timeDuration means the first frame with hasObject shown already passes the
		// strict greater-than test, so the first play happens at once.
		timer = timeDuration;
	}
	
	// Update is called once per frame
	void Update ()
	{
		hasObject.SetActive (PromotSystem.PromotSystemManagers.Instance ().enablePromot);
		noObject.SetActive (!PromotSystem.PromotSystemManagers.Instance ().enablePromot);

		if (hasObject.activeInHierarchy || hasObject.activeSelf)
		{
			timer += Time.unscaledDeltaTime;
			if (!isPlaying && timer > timeDuration)
			{
				isPlaying = true;
				UnityAction callback = null;
				// With loop 0, the animation's own completion callback ends the cycle; otherwise a
				// fixed 0.5 s delay does.
				if (yoAnimation.loop == 0)
				{
					callback = () =>
					{
						EndPlayAnimation();
					};
				}
				yoAnimation.PlayOnce(callback, true);
				if (yoAnimation.loop != 0)
				{
					DOVirtual.DelayedCall(0.5f, () =>
					{
						EndPlayAnimation();
					});
				}
			}
		}
	}

	public void EndPlayAnimation()
	{
		timer = 0;
		isPlaying = false;
		UITween.ShowTween("yojoShake");
	}
}
