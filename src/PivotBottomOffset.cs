/*
 * Context-menu tool that finds the lowest vertex height of the attached mesh. It then shifts the
 * object vertically in world space through a TransformAdjust, adding that component if it is
 * missing.
 */
using UnityEngine;
using System.Collections.Generic;
public class PivotBottomOffset : MonoBehaviour {
	public float offset=0;
	public float lowest=0;
	void Start () {
		
	}
	
	
	void Update () {
		
	}
	[ContextMenu("CaculateOffset")]
	public void  CaculateOffset(){
		MeshFilter mf=gameObject.GetComponent<MeshFilter>();
		List<Vector3 > vertexList=new List<Vector3>();
		vertexList.AddRange(mf.sharedMesh.vertices);
		// Vertex heights are in mesh-local space, while offset compares them with the transform's
		// world Y.
		lowest=float.MaxValue;
		for(int i=0;i<vertexList.Count;++i){
			if(vertexList[i].y<lowest ){
				lowest=vertexList[i].y;
			}
		}
		offset=gameObject.transform.position.y-lowest;
		
	}
	[ContextMenu("MoveOffset")]
	public void MoveOffset(){
		MoveTargetOffset(offset);
	}
	[ContextMenu("MoveLower")]
	public void MoveLower(){
		MoveTargetOffset( lowest);
	}

	[ContextMenu("SetGroudPosition")]
	public void SetGroudPosition(){
		// Adds -y - lowest to the world Y; e.g. at y 3 with lowest -1, the object moves by -2 to y
		// 1.
		MoveTargetOffset(-transform.position.y-lowest);
	}


	public void MoveTargetOffset(float targetOffset){

		TransformAdjust transformAdjust =gameObject.GetComponent<TransformAdjust>();
		if(transformAdjust==null){
			transformAdjust =gameObject.AddComponent<TransformAdjust>();
		}
		transformAdjust.targetSpace=TransformAdjustSpace.World;
		transformAdjust.targetProperties=TransformProperties.Position;
		transformAdjust.targetCaculation=TransformAdjustCalculation.Addition;
		transformAdjust.adjustValue=Vector3.up*targetOffset;
		transformAdjust.Adjust();
	}
}
