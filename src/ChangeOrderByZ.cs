/*
 * Keeps the children's sibling order in step with their depth: every frame it bubble-sorts a
 * stored array of the children by local z, largest first, and writes that order back as sibling
 * indices.
 */
using UnityEngine;

public class ChangeOrderByZ : MonoBehaviour
{
    public Transform[] children;


	// Use this for initialization
	void Start ()
    {
        // The array is filled once, 0.1 s after Start, so children added later are never sorted.
        Invoke("GetChild", 0.1f);
    }
    void GetChild()
    {
        children = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i);
        }
    }
    // Update is called once per frame
    void Update ()
    {
		int n = children.Length;
		for (int i = 0; i < (n - 1); i++)
		{
			for (int j = 0; j < (n - 1 - i); j++)
			{
				if (children[j].localPosition.z < children[j + 1].localPosition.z)
				{
					Transform temp = children[j + 1];
					children[j + 1] = children[j];
					children[j] = temp;
				}
			}
		}
		for (int i = 0; i < children.Length; i++)
		{
			children[i].SetSiblingIndex(i);
		}
	}
}
