/*
 * Each frame, copies a target transform's position and rotation onto receiver transforms, scaling
 * each component by a flag vector. Position and rotation each choose local or world space on their
 * own. A flag of 1 copies an axis, 0 pins it to zero and -1 mirrors it. Reset makes this object
 * the receiver for both.
 */
using UnityEngine;
public class TransformTrack : MonoBehaviour {
	/// <summary>
	/// Scratch copy of the last read position or Euler angles, reused by both blocks.
	/// </summary>
	public Vector3 tempValue;
	//位置跟随
	public Transform targetTrackPositionTransform;
	public Transform currentPositionTransform;
	public Vector3 targetPositionValue;
	public bool trackPositionUseLocalSpace;
	public Vector3 trackPositionFlag=Vector3.one;
	//旋转跟随
	public Transform targetTrackRotationTransform;
	public Transform currentRotationTransform;
	public Vector3 targetRotaitionValue;
	public bool trackRotationUseLocalSpace;
	public Vector3 trackRotationFlag=Vector3.one;
	public void Reset(){
		currentPositionTransform=transform;
		currentRotationTransform=transform;

	}
	// Update is called once per frame
	public void Update () {
		// If either transform of a pair is null, that part is skipped.
		if( currentPositionTransform!=null && targetTrackPositionTransform!=null ){
			if(trackPositionUseLocalSpace){
				tempValue=targetTrackPositionTransform.localPosition;
				targetPositionValue.x = tempValue.x*trackPositionFlag.x;
				targetPositionValue.y =tempValue.y*trackPositionFlag.y;
				targetPositionValue.z =tempValue.z*trackPositionFlag.z;
				currentPositionTransform.localPosition =targetPositionValue;

			}else{
				tempValue=targetTrackPositionTransform.position;
				targetPositionValue.x =tempValue.x*trackPositionFlag.x;
				targetPositionValue.y =tempValue.y*trackPositionFlag.y;
				targetPositionValue.z =tempValue.z*trackPositionFlag.z;
				currentPositionTransform.position =targetPositionValue;
			}
		}
		if( currentRotationTransform!=null && targetTrackRotationTransform!=null ){
			if(trackRotationUseLocalSpace){
				// Euler components come back in the 0 to 360 range, so a flag of -1 turns 30 into
				// -30, which Quaternion.Euler treats as 330.
				tempValue=targetTrackRotationTransform.localRotation.eulerAngles;
				targetRotaitionValue.x = tempValue.x*trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y*trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z*trackRotationFlag.z;
				currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
			}else{
				tempValue=targetTrackRotationTransform.rotation.eulerAngles;
				targetRotaitionValue.x = tempValue.x*trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y*trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z*trackRotationFlag.z;
				currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
			}
		}
	}
}
