/*
 * Cycles a tip image through tipsSprite from a random starting point; Change moves forward one
 * place with wrap-around, fades the sprite in over 0.5 s, and reschedules itself every changetime
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ChangeTips : MonoBehaviour {
    public string[] strs;
    public int nowIndex;
    public Image tipsImage;
    public Sprite[] tipsSprite;
    public float changetime = 2;
	// Use this for initialization
	void Start () {
        nowIndex = Random.Range(0, strs.Length);
		Change ();
	}

    void Change()
    {
        nowIndex += 1;
        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }
        tipsImage.sprite = tipsSprite[nowIndex];
		tipsImage.SetNativeSize ();
        Invoke("Change", changetime);
		tipsImage.color = new Color (tipsImage.color.r,tipsImage.color.g,tipsImage.color.b,0);
		tipsImage.DOFade (1,0.5f);
    }

}
