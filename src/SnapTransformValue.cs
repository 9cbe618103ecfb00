/*
 * Rounds each local position, Euler rotation and scale component to the nearest multiple of its
 * snap unit, from the context menu. A unit of zero or less leaves that component unchanged.
 */
using UnityEngine;


public class SnapTransformValue : MonoBehaviour {
	public Vector3 localPositionSnapUnit;
	public Vector3 localRotationSnapUnit;
	public Vector3 localScaleSnapUnit;
	[ContextMenu("SnapValue")]
	public void SnapValue(){
		SnapLocalPosition();
		SnapLocalRotaiton();
		SnapLocalScale();

	}
	[ContextMenu("SnapLocalPosition")]
	public void SnapLocalPosition(){
		transform.localPosition=snapVector3(transform.localPosition , localPositionSnapUnit);
	}
	[ContextMenu("SnapLocalRotaiton")]
	public void SnapLocalRotaiton(){
		// Snaps the Euler angles as Unity reports them, in the 0 to 360 range.
		transform.localRotation=Quaternion.Euler(snapVector3(transform.localRotation.eulerAngles ,localRotationSnapUnit));
	}
	[ContextMenu("SnapLocalScale")]
	public void SnapLocalScale(){
		transform.localScale=snapVector3(transform.localScale, localScaleSnapUnit);
	}


	public static Vector3 snapVector3(Vector3 targetValue ,Vector3 snapVector3Unit){
		targetValue.x=snapFloat( targetValue.x, snapVector3Unit.x);
		targetValue.y=snapFloat( targetValue.y, snapVector3Unit.y);
		targetValue.z=snapFloat( targetValue.z, snapVector3Unit.z);
		return targetValue;
	}


	//对齐float值
	public static float snapFloat(float targetValue , float snapFloatUnit){
		if(snapFloatUnit>0){

			float targetValueTemp=targetValue;
			// Truncates toward zero, then corrects by one unit when more than half a unit remains
			// either way; e.g. 7.4 with unit 2 gives 6 then 8, and -7.4 gives -6 then -8.
			targetValue= ((int)(targetValue/snapFloatUnit) )*snapFloatUnit;
			// An exact half stays at the truncated value, e.g. 3 with unit 2 gives 2.
			if(targetValueTemp-targetValue>snapFloatUnit*0.5f){
				targetValue+=snapFloatUnit;
			}
			if(targetValueTemp-targetValue<-snapFloatUnit*0.5f){
				targetValue-=snapFloatUnit;
			}

		}
		return targetValue;
	}
}
