using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the colliders inside this trigger; destroyed ones no longer count.
/// </summary>
public class ParkTriger : MonoBehaviour
{
    List<Collider> inside = new List<Collider>();

    public int hitCount
    {
        get
        {
            inside.RemoveAll(c => c == null);
            return inside.Count;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!inside.Contains(other))
        {
            inside.Add(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        inside.Remove(other);
    }
}
