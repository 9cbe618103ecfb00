/*
 * Pops the listed transforms from half scale to full scale with an elastic ease. shake starts
 * list[1], and list[2] if present, on the next Invoke tick, then list[0] 0.1 s later, so list
 * needs at least two entries.
 */
using UnityEngine;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour {
	public Transform[] list;
	// Use this for initialization
	void Start () {
	
	}
	public void shake()
	{
		Invoke("Play2", 0);
		Invoke("Play1", 0.1f);
	}

	void Play1()
	{
		list[0].transform.localScale = Vector3.one * 0.5f;
		list[0].DOScale(Vector3.one * 1f, 0.5f).SetEase(Ease.OutElastic);
    }
    void Play2()
    {
		list[1].transform.localScale = Vector3.one * 0.5f;
		list[1].DOScale(Vector3.one * 1f, 0.5f).SetEase(Ease.OutElastic);
		if (list.Length >= 3) {
			list [2].transform.localScale = Vector3.one * 0.5f;
			list [2].DOScale (Vector3.one * 1f, 0.5f).SetEase (Ease.OutElastic);
		}
	}
}
