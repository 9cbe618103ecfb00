using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The cars of the data ("Car" schema) and the one the garage shows.
/// </summary>
public class Garage : MonoBehaviour
{
    public List<GDECarData> cars = new List<GDECarData>();
    public int nowIndex;

    void Awake()
    {
        cars = Main.Sington().GetAnyData<GDECarData>("Car");
    }

    public GDECarData GetNowCar()
    {
        return nowIndex >= 0 && nowIndex < cars.Count ? cars[nowIndex] : null;
    }
}
