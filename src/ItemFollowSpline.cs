/*
 * Moves this object along a Curvy spline at a constant speed in unscaled time. Its position comes
 * from the spline's world position at the current TF, and its rotation optionally from the
 * spline's forward and up there. A StartMove coroutine, started from Start, OnEnable, ReStart or
 * StartWithDelay, waits for the spline to initialize, snaps the object to InitialF, disables the
 * spline component and sets isMoving. After that, the Unity loop chosen in UpdateIn advances TF
 * each frame. An exception or a NaN position stops movement, re-enables the spline and schedules a
 * restart 0.1 seconds later; with Clamp, reaching the end fires overEvents and stops.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using DG.Tweening;
using FluffyUnderware.Curvy;

public class ItemFollowSpline : MonoBehaviour {
	[SerializeField]
	private Transform _mTransform;
	public CurvySpline Spline;
	public CurvyClamping Clamping;
	[Range(0f,1f)]
	public float InitialF;
	public float Speed;
	public CurvyUpdateMethod UpdateIn;
	/// <summary>
	/// Current spline position in the 0..1 range, reset to InitialF on each start and advanced in
	/// place by MoveFast.
	/// </summary>
	private float mTF;
	public bool isMoving;
	public Vector3 targetPos;
	public Vector3 targetTan;
	public Vector3 targetUp;
	public bool Forward=true;
	public bool followSplineRotation=true;
	public UnityEvent overEvents=new UnityEvent();

	Transform mTransform{
		get{
			if(_mTransform==null){
				_mTransform=transform;
			}
			return _mTransform;
		}
	}

	public float TF{
		get{
			return mTF;
		}
		set{
			mTF=value;
		}
	}

	/// <summary>
	/// Any non-negative value set here means forward, so assigning 0 selects forward.
	/// </summary>
	public int Dir{
		get{
			return Forward?1:-1;
		}
		set{
			bool forward=value>=0;
			if(forward!=Forward){
				Forward=forward;
			}
		}
	}

	public void Start(){
		StartCoroutine(StartMove());
	}

	public void OnEnable(){
		ReStart();
	}

	[ContextMenu("Test")]
	public void ReStart(){
		StartCoroutine(StartMove());
	}

	public void StartWithDelay(float delay){
		DOVirtual.DelayedCall(delay,()=>{
			StartCoroutine(StartMove());
		});
	}

	public void MoveOver(){
		if(overEvents!=null){
			overEvents.Invoke();
		}
		isMoving=false;
	}

	IEnumerator StartMove(){
		mTF=InitialF;
		// Direction is carried by Dir, so a negative Speed is turned into the same positive step.
		Speed=Mathf.Abs(Speed);
		if(Spline){
			while(!Spline.IsInitialized){
				yield return null;
			}
			InitPosAndRot();
			Spline.enabled=false;
		}
		isMoving=true;
	}

	void Update(){
		if(UpdateIn==CurvyUpdateMethod.Update){
			doUpdate();
		}
	}

	void LateUpdate(){
		if(UpdateIn==CurvyUpdateMethod.LateUpdate){
			doUpdate();
		}
	}

	void FixedUpdate(){
		if(UpdateIn==CurvyUpdateMethod.FixedUpdate){
			doUpdate();
		}
	}

	void doUpdate(){
		if(!isMoving){
			return;
		}
		if(!Spline || Spline.ControlPointCount==0){
			return;
		}
		if(Application.isPlaying){
			int dir=Dir;
			bool failed=false;
			try{
				// The step is Speed times unscaled frame time, e.g. 0.2 × 0.05 = 0.01 of TF;
				// MoveFast may change mTF and dir, and dir is stored back through Dir below.
				Spline.MoveFast(ref mTF,ref dir,Speed*Time.unscaledDeltaTime,Clamping);
				getInterpolatedSourcePosition(Spline,mTF,out targetPos,out targetTan,out targetUp);
			}catch(Exception){
				failed=true;
			}
			if(failed || !FreshItem()){
				isMoving=false;
				Spline.enabled=true;
				DOVirtual.DelayedCall(0.1f,()=>{
					ReStart();
				});
				return;
			}
			Dir=dir;
			// Clamping stops the move at exactly 1 going forward and 0 going backward.
			if(Clamping==CurvyClamping.Clamp && (dir>0 ? mTF>=1f : mTF<=0f)){
				MoveOver();
			}
		}else{
			InitPosAndRot();
		}
	}

	void getInterpolatedSourcePosition(CurvySpline spline,float tf,out Vector3 position,out Vector3 tangent,out Vector3 up){
		position=CurvySplineAdapter.WorldPosition(spline,tf);
		tangent=CurvySplineAdapter.TfToForward(spline,tf);
		up=CurvySplineAdapter.TfToUpward(spline,tf);
	}

	public void InitPosAndRot(){
		if(!Spline){
			return;
		}
		// The spline is only re-sampled when the object isn't already at InitialF; otherwise the
		// last stored targets are applied again.
		if(CurvySplineAdapter.WorldPosition(Spline,InitialF)!=mTransform.position){
			getInterpolatedSourcePosition(Spline,InitialF,out targetPos,out targetTan,out targetUp);
		}
		FreshItem();
	}

	bool FreshItem(){
		// A NaN position is never written to the Transform; returning false makes doUpdate stop
		// and schedule a restart.
		if(float.IsNaN(targetPos.x) || float.IsNaN(targetPos.y) || float.IsNaN(targetPos.z)){
			return false;
		}
		mTransform.position=targetPos;
		// A zero tangent can't define a look direction, so rotation is left unchanged then.
		if(followSplineRotation && targetTan!=Vector3.zero){
			mTransform.rotation=Quaternion.LookRotation(targetTan,targetUp);
		}
		return true;
	}
}
