// Stand-in for the Realistic Car Controller plug-in: plain, the car physics is not simulated; it keeps the
// inputs and settings the game's tasks set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool autoBreak;
    public float motorInput;
    public float maxspeed = 220f;
}
