// Working replacement for the Curvy spline plug-in (FluffyUnderware.Curvy): a spline through its control
// points, which are the spline object's direct child transforms in order, joined by straight segments
// (and last-to-first when Closed). TF runs 0..1 evenly along the length. Positions, tangents and up
// vectors are in the spline's local space (ToWorldPosition/ToWorldDirection convert); lengths and move
// distances are world units. The points are read at first use, Start, every Update while enabled, and on Refresh().
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public enum CurvyClamping { Clamp, Loop, PingPong }
    public enum CurvyUpdateMethod { Update, LateUpdate, FixedUpdate }

    public class CurvySpline : MonoBehaviour
    {
        public bool Closed;
        readonly List<Transform> points = new List<Transform>();
        Vector3[] local = new Vector3[0], ups = new Vector3[0];
        float[] dist = new float[0]; // world distance from the start to each point (and back to the first if Closed)

        public bool IsInitialized { get; private set; }
        public int ControlPointCount { get { EnsureInitialized(); return points.Count; } }
        public float Length { get { EnsureInitialized(); return dist.Length == 0 ? 0f : dist[dist.Length - 1]; } }

        void Start() { Refresh(); }
        void Update() { Refresh(); }

        public void Refresh()
        {
            points.Clear();
            for (int i = 0; i < transform.childCount; i++) points.Add(transform.GetChild(i));
            int n = points.Count + (Closed && points.Count > 1 ? 1 : 0);
            local = new Vector3[n]; ups = new Vector3[n]; dist = new float[n];
            for (int i = 0; i < n; i++)
            {
                Transform p = points[i % points.Count];
                local[i] = transform.InverseTransformPoint(p.position);
                ups[i] = transform.InverseTransformDirection(p.up);
                dist[i] = i == 0 ? 0f : dist[i - 1] + Vector3.Distance(points[i - 1].position, p.position);
            }
            IsInitialized = true;
        }

        void EnsureInitialized() { if (!IsInitialized) Refresh(); }

        // The segment holding tf and the fraction within it.
        int Locate(float tf, out float f)
        {
            EnsureInitialized();
            f = 0f;
            if (local.Length < 2 || Length <= 0f) return 0;
            float d = Mathf.Clamp01(tf) * Length;
            int i = 0;
            while (i < dist.Length - 2 && d > dist[i + 1]) i++;
            float seg = dist[i + 1] - dist[i];
            f = seg > 0f ? Mathf.Clamp01((d - dist[i]) / seg) : 0f;
            return i;
        }

        public Vector3 Interpolate(float tf)
        {
            float f; int i = Locate(tf, out f);
            if (local.Length == 0) return Vector3.zero;
            if (local.Length == 1) return local[0];
            return f >= 1f ? local[i + 1] : local[i] + (local[i + 1] - local[i]) * f;
        }

        public Vector3 GetTangent(float tf)
        {
            float f; int i = Locate(tf, out f);
            return local.Length < 2 ? Vector3.zero : (local[i + 1] - local[i]).normalized;
        }

        // The control points' up directions blended along the segment, made perpendicular to the tangent.
        public Vector3 GetOrientationUpFast(float tf)
        {
            float f; int i = Locate(tf, out f);
            if (local.Length == 0) return Vector3.up;
            Vector3 up = local.Length == 1 ? ups[0] : ups[i] + (ups[i + 1] - ups[i]) * f;
            Vector3 t = GetTangent(tf);
            up = up - t * Vector3.Dot(up, t);
            return up.sqrMagnitude > 1e-8f ? up.normalized : Vector3.up;
        }

        public Vector3 ToWorldPosition(Vector3 localPosition) { return transform.TransformPoint(localPosition); }
        public Vector3 ToWorldDirection(Vector3 localDirection) { return transform.TransformDirection(localDirection); }

        // TF of control point index (0..ControlPointCount, the last only when Closed).
        public float SegmentToTF(int index) { EnsureInitialized(); return Length > 0f ? dist[Mathf.Clamp(index, 0, dist.Length - 1)] / Length : 0f; }

        // Moves tf by a world distance in direction (+1/-1), clamped, looped or bounced at the ends (bouncing
        // flips direction); returns the new local position.
        public Vector3 MoveFast(ref float tf, ref int direction, float distance, CurvyClamping clamping)
        {
            EnsureInitialized();
            float len = Length;
            if (len <= 0f) { tf = Mathf.Clamp01(tf); return Interpolate(tf); }
            int sign = direction >= 0 ? 1 : -1;
            float d = tf * len + distance * sign;
            if (clamping == CurvyClamping.Clamp) d = Mathf.Clamp(d, 0f, len);
            else if (clamping == CurvyClamping.Loop) { d %= len; if (d < 0f) d += len; }
            else
            {
                for (int k = 0; k < 1000 && (d > len || d < 0f); k++) { d = d > len ? 2f * len - d : -d; sign = -sign; }
                d = Mathf.Clamp(d, 0f, len);
                direction = sign;
            }
            tf = d / len;
            return Interpolate(tf);
        }
    }
}
