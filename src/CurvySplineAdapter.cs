/*
 * Converts a CurvySpline's own spline-space results at a TF into world space: Interpolate gives a
 * point, while GetTangent and GetOrientationUpFast give directions that are normalized after
 * conversion.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// World-space readings of a CurvySpline at a TF.
/// </summary>
public static class CurvySplineAdapter
{
    public static Vector3 WorldPosition(CurvySpline spline, float tf)
    {
        return spline.ToWorldPosition(spline.Interpolate(tf));
    }

    public static Vector3 TfToForward(CurvySpline spline, float tf)
    {
        return spline.ToWorldDirection(spline.GetTangent(tf)).normalized;
    }

    public static Vector3 TfToUpward(CurvySpline spline, float tf)
    {
        return spline.ToWorldDirection(spline.GetOrientationUpFast(tf)).normalized;
    }
}
