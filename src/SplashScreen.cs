/*
 * Plays a chain of splash images while the next scene loads in the background, and switches scenes
 * only when both are done. ShowLogo builds one DOTween step per entry of splashAnims: fade in,
 * hold, then fade out. When the whole chain completes, ChangeScene sets hasFinishLogo. After a
 * short Invoke delay, LoadScene can add a preload scene. It then loads the first-launch scene or
 * build index 1, with activation held back until loading reaches 0.9 and hasFinishLogo is true. An
 * interstitial ad can follow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// log圖載入跳轉場景
/// </summary>
public class SplashScreen : MonoBehaviour {
	/// <summary>
	/// When true, an interstitial is requested after scene activation is allowed; the first-launch
	/// scene path switches it off.
	/// </summary>
	public bool showSplashLoadingAd = false;
	/// <summary>
	/// 已完成log圖載入標記
	/// </summary>
	public bool hasFinishLogo = false;

	/// <summary>
	/// Extra wait in seconds after the preload scene passes its progress check.
	/// </summary>
	public float additionPreloadSceneDelay = 1f;
	/// <summary>
	/// 預載入場景名稱
	/// </summary>
	public string preloadScene = string.Empty;

	/// <summary>
	/// On the first run this scene loads instead of build index 1, and hasStartUpBefore is set as
	/// soon as its load begins.
	/// </summary>
	public string firstStartUpScene = string.Empty;

	public string prefsKey_hasStartUpBefore = "hasStartUpBefore";
	/// <summary>
	/// Stored in PlayerPrefs under prefsKey_hasStartUpBefore as 1 or 0.
	/// </summary>
	public bool hasStartUpBefore
	{
		get
		{
			return PlayerPrefs.GetInt(prefsKey_hasStartUpBefore, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(prefsKey_hasStartUpBefore, value ? 1 : 0);
		}
	}

	public Image splashImage;
	/// <summary>
	/// 呈現所設定log圖們
	/// </summary>
	public SplashImage[] splashAnims;
	[Serializable]
	public class SplashImage
	{
		public Sprite splashSprite;
		/// <summary>
		/// 是否在 keepDuration 這段時間內進行Scale動畫
		/// </summary>
		public bool useScale;
		public Color initColor = Color.clear;
		public Color showColor = Color.white;
		[Range(0, 3)]
		public float showDuration = .5f;
		[Range(0, 5)]
		public float keepDuration = .5f;
		[Range(0, 3)]
		public float hideDuration = .5f;
		public Color hideColor = Color.clear;
	}

	/// <summary>
	/// The main scene load; its allowSceneActivation stays false until the logos finish.
	/// </summary>
	private AsyncOperation async;
	/// <summary>
	/// 最後所設定log圖
	/// </summary>
	private Image lastLogo;
	/// <summary>
	/// 已隱藏最後所設定log圖的標記
	/// </summary>
	private bool haveHideLastLogo;

	/// <summary>
	/// 已呈現完log圖的標記
	/// </summary>
	private bool showLogoAnimOver = false;
	/// <summary>
	/// 已完成載入資源的標記
	/// </summary>
	private bool loadAssetOver = false;
	/// <summary>
	/// Init logo anim
	/// </summary>
	void Start () {


		SDKManager.Instance();
        TimeManager.scale = 1f;

        ShowLogo(()=> { ChangeScene(); });
		// With more than one splash entry the load starts after 0.1 s instead of 1 s.
		float delay = 1f;
		if(splashAnims.Length > 1){
			delay = .1f;
		}
		Invoke("Load_Scene", delay);
	}

	#region Load And 啟動動畫流程 **********************************************
	/// <summary>
	/// 呈現log圖
	/// </summary>
	/// <param name="_callBack">Call back.</param>
	public void ShowLogo(Action _callBack = null){
		hasFinishLogo = false;
		Sequence mainSequence = DOTween.Sequence();
		Sequence secondSequence = DOTween.Sequence();
		for (int i = 0; i < splashAnims.Length; i++)
		{
			Sequence seq = DOTween.Sequence();
			// Each entry gets its own copy of splashImage under the same parent. The images
			// therefore stack, with later siblings drawn over earlier ones.
			Image currentSplashImage = CopyObj(splashImage.gameObject, splashImage.transform.parent).GetComponent<Image>();
			currentSplashImage.sprite = splashAnims[i].splashSprite;
			currentSplashImage.color = splashAnims[i].initColor;
			Tween tweenShow = currentSplashImage.DOColor(splashAnims[i].showColor, splashAnims[i].showDuration);
			// The scale tween lasts for the show, keep and hide time and grows the image to 1.1
			// times its scale; with each duration at 0.5, it runs 1.5 s.
			Tween scaleTween = splashAnims[i].useScale
				? currentSplashImage.transform.DOScale(currentSplashImage.transform.localScale * 1.1f, splashAnims[i].showDuration + splashAnims[i].keepDuration + splashAnims[i].hideDuration)
					: null;
			
			// The last entry gets no fade-out here, so the final logo stays visible while the
			// scene finishes loading.
			Tween tweenHide = splashAnims[i].hideDuration > 0f && i != splashAnims.Length - 1
				? currentSplashImage.DOColor(splashAnims[i].hideColor, splashAnims[i].hideDuration)
					: null;

			seq.Append(tweenShow);
			seq.AppendInterval(splashAnims[i].keepDuration);
			if(tweenHide != null && i != splashAnims.Length - 1){
				seq.Append(tweenHide);
			}
			// Scale tweens go into a separate sequence and play back to back from time zero, so
			// they do not line up with each entry's slot in mainSequence when some entries skip
			// scaling.
			if(splashAnims[i].useScale)
			{
				secondSequence.Append(scaleTween);
			}
			mainSequence.Append(seq);
		}
		mainSequence.PlayForward();
		secondSequence.PlayForward();

		// Fires when the last entry's hold ends, because that entry adds no hide tween.
		mainSequence.OnComplete(()=>{
			if(_callBack != null){
				_callBack();
			}
		});
	}

	/// <summary>
	/// 隱藏最後所設定log圖
	/// </summary>
	/// <param name="_callBack">Call back.</param>
	public void HideLastLogo(Action _callBack = null){
		// The flag makes any later call do nothing, so the callback runs at most once.
		if(!haveHideLastLogo){
			haveHideLastLogo = true;
			//註冊完成動畫後的Callback
			lastLogo.DOColor(splashAnims[splashAnims.Length - 1].hideColor, splashAnims[splashAnims.Length - 1].hideDuration).OnComplete(()=>{
				if(_callBack != null){
					_callBack();
				}
			});
		}
	}

	/// <summary>
	/// 註冊到Invoke後，載入資源，若需要預載入場景則先進入預載入場景
	/// </summary>
	public void Load_Scene(){
		StartCoroutine(LoadScene());
	}
	/// <summary>
	/// 載入資源，若需要預載入場景則先進入預載入場景
	/// </summary>
	IEnumerator LoadScene(){
		// The preload scene is added next to the splash scene without replacing it; an empty name
		// skips this block.
		AsyncOperation sceneAsync = string.IsNullOrEmpty(preloadScene) ? null : UnityEngine.Application.LoadLevelAdditiveAsync(preloadScene);
		if(sceneAsync != null){
			// Progress is checked once per second until it reaches 0.8, and then the extra delay
			// follows.
			while (sceneAsync.progress < 0.8)
			{
				yield return new WaitForSeconds(1f);
			}
			yield return new WaitForSeconds(additionPreloadSceneDelay);
		}

		// A first launch with a first-start scene set goes there and records the launch at once,
		// so later runs go to build index 1.
		if(!string.IsNullOrEmpty(firstStartUpScene) && !hasStartUpBefore){
			async = UnityEngine.Application.LoadLevelAsync(firstStartUpScene);
			hasStartUpBefore = true;
			if(showSplashLoadingAd){
				showSplashLoadingAd = false;
				Debug.Log("diable showSplashLoadingAd while directly enter " + firstStartUpScene);
			}
		}else{
			async = UnityEngine.Application.LoadLevelAsync(1);
		}

		// With activation held back, Unity stops load progress at 0.9, which is the value the loop
		// below waits for.
		async.allowSceneActivation = false;

		//載入場景
		//等載入完成
		while (async.progress < 0.9f) 
		{
			yield return new WaitForEndOfFrame();
		}

		//等log圖呈現完
		while (!hasFinishLogo) 
		{
			yield return new WaitForEndOfFrame();
		}
		// Released only when the load has reached 0.9 and the logo sequence has finished,
		// whichever happens last.
		async.allowSceneActivation = true;
		loadAssetOver = true;
		yield return new WaitForEndOfFrame();
		// The ad request comes one frame after activation is allowed.
		if (showSplashLoadingAd) 
		{
			SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);
		}
	}

	/// <summary>
	/// 標記log圖已呈現完，允許跳转场景
	/// </summary>
	public void ChangeScene(){
		hasFinishLogo = true;
	}
	#endregion

	#region Utility *********************************************************

	/// <summary>
	/// The copy is activated with the prefab's local scale and position, so an inactive template
	/// can be cloned into visible images.
	/// </summary>
	public GameObject CopyObj(GameObject _Prefab,Transform _parent)
	{
		GameObject m_Obj = Instantiate(_Prefab);
		m_Obj.transform.SetParent(_parent);
		m_Obj.SetActive(true);
		m_Obj.transform.localScale = _Prefab.transform.localScale;
		m_Obj.transform.localPosition = _Prefab.transform.localPosition;
		return m_Obj;
	}
	#endregion
}
