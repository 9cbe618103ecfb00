using UnityEngine;

/// <summary>
/// Base of the components that buy items or watch reward ads through SDKManager. SDKManager calls
/// back BuySucceeded after a purchase, OnRewardAdCompleted after a reward ad, and FreashData on
/// every SDK component after a purchase so they reread their state.
/// </summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }

    public virtual void FreashData()
    {
    }
}
