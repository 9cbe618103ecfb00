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
		
		Vector3 currentValue;
		Vector3 caculationValueTemp = CurrentValue;

		if(targetCaculation == TransformAdjustCalculation.Addition){
			if(targetSpace == TransformAdjustSpace.Local){
				currentValue = caculationValueTemp+adjustValue;
				CurrentValue=currentValue;
				
			 
			}else if(targetSpace == TransformAdjustSpace.Self ){
				if(targetProperties ==  TransformProperties.Position){
					transform.Translate(adjustValue,Space.Self);
				}
				else if(targetProperties == TransformProperties.Rotaition){
					transform.Rotate(adjustValue,Space.Self);

				}else{
					currentValue = caculationValueTemp+adjustValue;
					CurrentValue=currentValue;
				}
				 
			}else{
				if(targetProperties ==  TransformProperties.Position){
					transform.Translate(adjustValue,Space.World);
				}
				else if(targetProperties == TransformProperties.Rotaition){
					transform.Rotate(adjustValue,Space.World);

				}else{
					currentValue =caculationValueTemp+adjustValue;
					CurrentValue=currentValue;
				}
			}
		}else if (targetCaculation == TransformAdjustCalculation.multiply) {
			currentValue .x = caculationValueTemp.x* adjustValue.x;
			currentValue .y = caculationValueTemp.y* adjustValue.y;
			currentValue .z = caculationValueTemp.z* adjustValue.z;			
			CurrentValue=currentValue;
		}else if (targetCaculation == TransformAdjustCalculation.SetValue) {
			currentValue =adjustValue;
			CurrentValue=currentValue;
		}
	}
	/// <summary>
	/// Self and Local read local values; scale is always local because Unity's world scale is
	/// read-only.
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
