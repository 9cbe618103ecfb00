using UnityEngine;

public class SphereMirror : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var uvList = transform.GetComponent<MeshFilter>().mesh.uv;
        for (int i = 0; i < uvList.Length; i++)
        {
            // Flip u so the texture is mirrored horizontally for viewing from inside, e.g. 0.25
            // becomes 0.75.
            uvList[i] = new Vector2(1 - uvList[i].x, uvList[i].y);
        }
        transform.GetComponent<MeshFilter>().mesh.uv = uvList;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
