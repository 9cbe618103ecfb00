/*
 * Replaces this scene object with a new instance of targetPrefab, then destroys the original
 * immediately. The copy takes its name (unless usePrefabName is set), parent, sibling index, local
 * position, rotation and, optionally, scale.
 */
using UnityEngine;
public class SceneObjectPrefabReplace : MonoBehaviour {
	public GameObject targetPrefab;
	public bool usePrefabName;
	public bool ignoreLocalScale=false;

	[ContextMenu("Replace")]
	public void Replace(){
		GameObject copy = Instantiate(targetPrefab);
		CopyTransformInfo(transform, copy.transform, usePrefabName, ignoreLocalScale);
		DestroyImmediate(gameObject);
	}
	static void CopyTransformInfo(Transform source,Transform target,bool usePrefabName,bool ignoreLocalScale){
 		if(!usePrefabName){
			target.name=source.name;
 		}
		// The prefab's scale is captured before reparenting, so it can be restored when
		// ignoreLocalScale is set.
		Vector3 oldScale= target.localScale;
 		target.parent = source.parent;

		target.SetSiblingIndex(source.GetSiblingIndex());
     	target.localPosition = source.localPosition;
		target.localRotation = source.localRotation;
		if(!ignoreLocalScale){
			target.localScale = source.localScale;
		}else{
			target.localScale = oldScale;
		}
	}
}
