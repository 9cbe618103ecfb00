/*
 * Reward tip widget that shows item icons and plays an intro animation. After infoShowDuration it
 * starts each active GetRewardAnim, hides its particles and a named UITween, and after
 * itemAnimDuration more it pops itself from WidgetManager. The static ShowItemsTipW pushes the
 * widget by id, fetches it and hooks the caller's callback to OnHide; the overload with sprites
 * also fills the icons. Delayed calls are tagged with the gameObject as tween id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ACT;
using milaTor.Widget;
public class ItemsTipW : Widget {

	public Image[] icons;
	public UiAnimation uiAnimation;
	public float infoShowDuration=4f;
	public GetRewardAnim[] anims;
	public float itemAnimDelay=0.5f;
	public float itemAnimDuration=2;
	public string hideItemTweenName="Congratulation";
	public GameObject[] particl;
	protected override void Awake ()
	{
	}
	// Use this for initialization
	protected  virtual  void Start () {
		DOVirtual.DelayedCall(itemAnimDelay,PlayAnim);
	}
	 

	void OnDestroy(){
		DestroyWidget ();
	}
	public virtual void SetIcons(params Sprite[] targetIcons){

		// icons needs at least as many entries as targetIcons; e.g. 2 sprites with 4 icons sets
		// icons 0 and 1, and the next loop hides icons 2 and 3.
		for(int i =0;i<targetIcons.Length;++i){
			var iSS=icons[i].GetComponent<ImageSpriteSizeSetter >( );
			if( iSS != null){
				iSS.SetSprite(targetIcons[i]);
			}else{
				icons[i].sprite=targetIcons[i];
				icons[i].SetNativeSize();
			}
		}
		for(int i =0;i<icons.Length;++i){
			UnlockTypePanel.ToggleOjectActive(icons[i],i<targetIcons.Length);
		}

	}

	public void SetAnimTypeTarget(bool onlyFly, bool onlyMoveUp){

		for(int i =0;i<anims.Length;++i){
			if(anims[i]!= null){
				SetFlyToTarget(anims[i],onlyFly,onlyMoveUp);
			}
		}
	}
	void SetFlyToTarget(GetRewardAnim anim,bool onlyFly,bool onlyMoveUp){

		if(anim== null){
			return;
		}
		// onlyMoveUp turns off the second animation stage; onlyFly zeroes the move-up distance and
		// its time share, so only the fly stage remains.
		anim.playAnim2 = !onlyMoveUp;

		if(onlyFly){
			anim.moveUpDistance=0;
			anim.moveUpTimePecent=0;
		}
		
 

	}

 	[ContextMenu("PlayAnim")]
	public void PlayAnim() {
		if(uiAnimation!=null){
			uiAnimation.StartPlay(); 
		}
		DOVirtual.DelayedCall(infoShowDuration,PlayItemAnim).SetId(gameObject);
	}
	public virtual  void PlayItemAnim() { 
		PlayItemAnimStart();
		DOVirtual.DelayedCall(itemAnimDuration,PlayItemAnimFinish).SetId(gameObject);
	}
 
	protected void PlayItemAnimStart() { 
		
		for(int i=0;i<anims.Length;++i){
			if(anims[i] != null){
				// Inactive anims are skipped and each played anim's GameObject is deactivated
				// right after PlayAnim, so a second call won't replay it.
				if(anims[i].gameObject.activeSelf)
				{
					anims[i].PlayAnim();
					anims[i].gameObject.SetActive(false);
				}
			}else{
				Debug.LogError(gameObject.name+" hase Null Amis At "+i,gameObject);
			}
		}
		for(int i=0;i<particl.Length;++i){
			if(particl[i] != null){
				particl[i].SetActive(false);
			}else{
				Debug.LogError(gameObject.name+" hase Null particl At "+i,gameObject);
			}
		}

		if(!string.IsNullOrEmpty(hideItemTweenName)){
			UITween.HideTween(hideItemTweenName);
		}
  
	}
	protected virtual void PlayItemAnimFinish() {
		 
 		CloseTip();
	}


	public void CloseTip(){
		WidgetManager.Instance.Pop(Id, false);
	}

	public static ItemsTipW ShowItemsTipW(WidgetName id,Action callback,params Sprite[] iconSprites){
		ItemsTipW tipW= ShowItemsTipW(id,callback);
		tipW.SetIcons(iconSprites);
		return tipW;
	}	
	public static ItemsTipW ShowItemsTipW(WidgetName id,Action callback){
		WidgetManager.Instance.Push(id, true, true, false, false,true);
		ItemsTipW tipW= WidgetManager.Instance.GetWidget(id) as ItemsTipW;
		if(callback!=null){
			tipW.OnHide.AddListener(()=>{
				callback();
			});
		} 
		return tipW;
	}
}
