/*
 * Applies adjustValue to a transform's position, rotation or scale by adding, multiplying per
 * component or setting it. CurrentValue reads and writes the chosen property, with Self and Local
 * mapping to local values and World to world values. With Addition, Self and World use Translate
 * or Rotate in that space for position and rotation. Scale reads and writes localScale in every
 * space.
 */
using UnityEngine;
public class TransformAdjust : MonoBehaviour {
	public TransformProperties targetProperties =  TransformProperties.Position;
	public TransformAdjustSpace targetSpace =  TransformAdjustSpace.Self;

	public TransformAdjustCalculation targetCaculation =  TransformAdjustCalculation.Addition;

	public Vector3 adjustValue;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	[ContextMenu("Adjust")]
	public void Adjust(){
		
		Vector3 newValue;
		Vector3 caculationValueTemp = CurrentValue;

		// Local adds to raw local values; for rotation that is Euler angles, e.g. (0,10,0) plus
		// (0,90,0) gives (0,100,0).
		if(targetCaculation == TransformAdjustCalculation.Addition){
			if(targetSpace == TransformAdjustSpace.Local){
				newValue = caculationValueTemp+adjustValue;
				CurrentValue=newValue;
				
			 
			}else if(targetSpace == TransformAdjustSpace.Self ){
				if(targetProperties ==  TransformProperties.Position){
					// Space.Self moves along the object's own axes, unlike Local, which adds to
					// localPosition along the parent's axes.
					transform.Translate(adjustValue,Space.Self);
				}
				else if(targetProperties == TransformProperties.Rotaition){
					transform.Rotate(adjustValue,Space.Self);

				}else{
					newValue = caculationValueTemp+adjustValue;
					CurrentValue=newValue;
				}
				 
			}else{
				if(targetProperties ==  TransformProperties.Position){
					transform.Translate(adjustValue,Space.World);
				}
				else if(targetProperties == TransformProperties.Rotaition){
					transform.Rotate(adjustValue,Space.World);

				}else{
					newValue =caculationValueTemp+adjustValue;
					CurrentValue=newValue;
				}
			}
		}else if (targetCaculation == TransformAdjustCalculation.multiply) {
			newValue .x = caculationValueTemp.x* adjustValue.x;
			newValue .y = caculationValueTemp.y* adjustValue.y;
			newValue .z = caculationValueTemp.z* adjustValue.z;			
			CurrentValue=newValue;
		}else if (targetCaculation == TransformAdjustCalculation.SetValue) {
			newValue =adjustValue;
			CurrentValue=newValue;
		}
	}
	/// <summary>
	/// Self and Local read and write the same local property here; they only differ in Adjust's
	/// addition path.
	/// </summary>
	public Vector3 CurrentValue{
		get{
			if(targetProperties ==  TransformProperties.Position){
				if(targetSpace == TransformAdjustSpace.Self || targetSpace ==TransformAdjustSpace.Local){
					return transform.localPosition;
				}
				else{
					return transform.position;
				}
			}
			else if(targetProperties == TransformProperties.Rotaition){
				if(targetSpace == TransformAdjustSpace.Self||targetSpace ==TransformAdjustSpace.Local){
					return transform.localRotation.eulerAngles;
				}else{
					return transform.rotation.eulerAngles;
				}

			}else{
			 
				if(targetSpace == TransformAdjustSpace.Self || targetSpace ==TransformAdjustSpace.Local){ 
					return transform.localScale;
					}else{
					return transform.localScale;
				}
			 
			}
		}
            set{
    			if(targetProperties ==  TransformProperties.Position){
    				if(targetSpace == TransformAdjustSpace.Self || targetSpace ==TransformAdjustSpace.Local){
    					 transform.localPosition =value;
    				}else{ 
    					 transform.position =value;
    				}
    			}else if(targetProperties == TransformProperties.Rotaition){
    				if(targetSpace == TransformAdjustSpace.Self || targetSpace ==TransformAdjustSpace.Local){
    					transform.localRotation = Quaternion.Euler(value);
    				}else{ 
    					transform.rotation = Quaternion.Euler(value);
    				}
                }else{
    					if(targetSpace == TransformAdjustSpace.Self || targetSpace ==TransformAdjustSpace.Local){
    						 transform.localScale =value;
    					}else{ 
    						transform.localScale =value;
    				}
        		}
        	}
    }
}
