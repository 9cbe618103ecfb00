using System;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Base of the makers that build a mesh from targetCurvySpline into targetMeshFilter. The spline
/// is cut into points between FromTF and ToTF: every ExtrusionParameter of TF (FixedF) or of world
/// distance (FixedDistance), plus each control point, so corners are kept. Subclasses build the
/// mesh in UpdateMesh, then call SetMesh and base.UpdateMesh. The mesh is built at Start.
/// </summary>
public class CurvySplineMeshMaker : MonoBehaviour
{
    [Flags]
    public enum NormalDirection { Front = 1, Back = 2 }

    public enum ExtrusionMode { FixedF, FixedDistance }

    /// <summary>
    /// More points than this make the step larger (and ExtrusionParameter with it).
    /// </summary>
    const int MaxPoints = 10000;

    public CurvySpline targetCurvySpline;
    public MeshFilter targetMeshFilter;
    public ExtrusionMode Extrusion = ExtrusionMode.FixedDistance;
    public float ExtrusionParameter = 1f;
    [Range(0f, 1f)]
    public float FromTF = 0f;
    [Range(0f, 1f)]
    public float ToTF = 1f;
    /// <summary>
    /// World positions as vertices; otherwise positions local to the spline.
    /// </summary>
    public bool useWorldPosition;
    public NormalDirection normalDirection = NormalDirection.Front;
    /// <summary>
    /// World size of one texture repeat on x and z, and the uv added after.
    /// </summary>
    public Vector2 textureUnitSize = Vector2.one;
    public Vector2 textureUVOffset;

    protected List<float> meshSegmentPointTfs = new List<float>();

    void Start()
    {
        UpdateMesh();
    }

    public virtual void UpdateMesh()
    {
    }

    protected void SetMesh(Mesh mesh)
    {
        mesh.name = name + " Mesh";
        targetMeshFilter.sharedMesh = mesh;
    }

    protected Vector3 Interpolate(CurvySpline spline, float tf, bool worldPosition)
    {
        return worldPosition ? CurvySplineAdapter.WorldPosition(spline, tf) : spline.Interpolate(tf);
    }

    /// <summary>
    /// Fills tfs in order and returns true on an error: no spline, fewer than two control points,
    /// a zero length, fromTF not below toTF, a step of zero or less, or fewer than three points
    /// (a closed spline's end, the same point as its start, is left out).
    /// </summary>
    protected bool GetSegmentPointTfWithCheckError(CurvySpline spline, ref List<float> tfs, ExtrusionMode extrusion, ref float extrusionParameter, float fromTF, float toTF)
    {
        if (tfs == null)
        {
            tfs = new List<float>();
        }
        tfs.Clear();
        fromTF = Mathf.Clamp01(fromTF);
        toTF = Mathf.Clamp01(toTF);
        string error = null;
        if (spline == null || spline.ControlPointCount < 2 || spline.Length <= 0)
        {
            error = "the spline needs two control points apart";
        }
        else if (fromTF >= toTF)
        {
            error = "FromTF must be below ToTF";
        }
        else if (extrusionParameter <= 0)
        {
            error = "ExtrusionParameter must be above zero";
        }
        if (error != null)
        {
            Debug.LogError(name + " -> " + error);
            return true;
        }

        float step = extrusion == ExtrusionMode.FixedF ? extrusionParameter : extrusionParameter / spline.Length;
        if ((toTF - fromTF) / step > MaxPoints)
        {
            step = (toTF - fromTF) / MaxPoints;
            extrusionParameter = extrusion == ExtrusionMode.FixedF ? step : step * spline.Length;
        }
        for (float tf = fromTF; tf < toTF; tf += step)
        {
            tfs.Add(tf);
        }
        tfs.Add(toTF);
        for (int i = 0; i < spline.ControlPointCount; i++)
        {
            float tf = spline.SegmentToTF(i);
            if (tf > fromTF && tf < toTF)
            {
                tfs.Add(tf);
            }
        }
        tfs.Sort();
        for (int i = tfs.Count - 1; i > 0; i--)
        {
            if (tfs[i] - tfs[i - 1] < 1e-5f)
            {
                tfs.RemoveAt(i);
            }
        }
        if (tfs.Count > 1 && Vector3.Distance(spline.Interpolate(tfs[0]), spline.Interpolate(tfs[tfs.Count - 1])) < 1e-4f)
        {
            tfs.RemoveAt(tfs.Count - 1);
        }
        if (tfs.Count < 3)
        {
            Debug.LogError(name + " -> a plane needs three points, got " + tfs.Count);
            return true;
        }
        return false;
    }
}
