/*
 * Orbits the attached transform from touch input. Each frame the ETCInput axes TX and TY add to a
 * target angle, the pitch is clamped, and the real rotation eases toward that target. A
 * ResetCamera notification sends the target back to the angle saved at Start.
 */
using UnityEngine;

public class CameraTouchCtrl : MonoBehaviour
{
    public Vector3 nowAngle;
    public Vector3 oldAngle;
    public float speed_X = 30f;
    public float speed_Y = 20f;
    public Vector3 angle = Vector3.zero;
    public bool useAutoRota = true;
    private  float scale;
    // Use this for initialization
    void Start()
    {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");

        // Scales both speeds against a 1280x800 screen, so on a 640-pixel-wide screen speed_X goes
        // from 30 to 60.
        speed_X = (1280f / Screen.width) * speed_X;
        speed_Y = (800f / Screen.height) * speed_Y;  
    }

    void ResetCamera(NotificationCenter.Notification note)
    {
        // Drops whole turns so the eased angle swings back by less than one turn. The cast
        // truncates toward zero, so 725 becomes 5 and -370 becomes -10.
        nowAngle.y = nowAngle.y - (int)(nowAngle.y / 360) * 360;
        angle = oldAngle;
    }
    
    // Update is called once per frame
    void Update()
    {
        if (useAutoRota)
        {
            angle.y += ETCInput.GetAxis("TX") * speed_X * Time.deltaTime - 3f * Time.deltaTime;
        }
        else
        {
            angle.y += ETCInput.GetAxis("TX") * speed_X * Time.deltaTime;
        }
        
        angle.x += ETCInput.GetAxis("TY") * speed_Y * Time.deltaTime;
        
        //限制仰角
        if (angle.x > 0f)
        {
            angle.x = 0f;
        }
        if (angle.x < -70)
        {
            angle.x = -70f;
        }
        
        //增加渐变
        nowAngle = Vector3.Lerp(nowAngle, angle, 5f * Time.deltaTime);
        transform.eulerAngles = nowAngle;
    }

}
