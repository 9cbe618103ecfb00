/*
 * Builds a flat polygon mesh from points sampled along a spline, treating them as lying on one
 * plane. The base class supplies the sampled parameter values, and each becomes a vertex with the
 * same up normal and tangent. Triangles fan out from the first vertex, with front and back
 * windings chosen by the normalDirection flags. The mesh goes to SetMesh before the base
 * UpdateMesh runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CurvySplineすべて同Plane上にある前提
/// </summary>
public class CurvySplinePlaneMaker : CurvySplineMeshMaker
{
    public CurvySplinePlaneMaker()
    {

    }

    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh()
    {
        // Without a target filter or spline, the current mesh is left untouched.
        if (targetMeshFilter == null || targetCurvySpline == null) return;
        var movedTopMesh = new Mesh();

        //スプラインを分割したポイントの取得
        if (GetSegmentPointTfWithCheckError(targetCurvySpline, ref meshSegmentPointTfs, Extrusion, ref ExtrusionParameter, FromTF, ToTF))
        {
            // When sampling reports an error, an empty mesh replaces the current one and the base
            // update still runs.
            SetMesh(movedTopMesh);
            base.UpdateMesh();
            return;
        }

        //メッシュのバーテックスを作成
        var vertices = new Vector3[meshSegmentPointTfs.Count];
        var uv = new Vector2[vertices.Length];

        var tangents = new Vector4[vertices.Length];

        var tangent = new Vector4(1f, 0f, 0f, 1f);

        //バーテックスごとにY方向を法線値として計算し格納する。bot ポリゴンとして表面として存在できるよう
        var normals = new Vector3[vertices.Length];

        var normal = new Vector3(0f, 1f, 0f);

        for (int i = 0; i < vertices.Length; i++)
        {
            var point = Interpolate(targetCurvySpline, meshSegmentPointTfs[i], useWorldPosition);
            vertices[i] = point;
            // UVs come from x and z, so the plane is mapped in XZ; x=3, z=1 with unit size (2,2)
            // gives (1.5,0.5) before the offset.
            uv[i] = new Vector2(point.x / textureUnitSize.x, point.z / textureUnitSize.y) + textureUVOffset;

            tangents[i] = tangent;
            normals[i] = normal;
        }

        var triangles = new List<int>();

        //ポリゴンを表側作成した場合、ステップはf
        if ((normalDirection & NormalDirection.Front) != 0)
        {
            // n points yield n-2 triangles, e.g. 5 points give (0,1,2), (0,2,3), (0,3,4).
            var trianguleList = new int[(vertices.Length - 2) * 3];
            for (var f = 0; f < vertices.Length - 2; f++)
            {
                trianguleList[f * 3] = 0;
                trianguleList[f * 3 + 1] = f + 1;
                trianguleList[f * 3 + 2] = (f + 2);
            }
            triangles.AddRange(trianguleList);
        }

        //ポリゴンを裏側作成した場合、ステップはf
        if ((normalDirection & NormalDirection.Back) != 0)
        {
            var trianguleList = new int[(vertices.Length - 2) * 3];//vertices.Length - 2に三角を張る。
            for (var b = 0; b < vertices.Length - 2; b++)
            {
                // Reversed winding faces the other side; with both flags set, each triangle
                // appears twice.
                trianguleList[b * 3] = (b + 2);
                trianguleList[b * 3 + 1] = b + 1;
                trianguleList[b * 3 + 2] = 0;
            }
            triangles.AddRange(trianguleList);
        }

        var normalList = new List<Vector3>();
        normalList.AddRange(normals);

        movedTopMesh.vertices = vertices;
        movedTopMesh.uv = uv;
        movedTopMesh.tangents = tangents;
        movedTopMesh.triangles = triangles.ToArray();
        movedTopMesh.normals = normalList.ToArray();

        SetMesh(movedTopMesh);

        base.UpdateMesh();
    }
}
