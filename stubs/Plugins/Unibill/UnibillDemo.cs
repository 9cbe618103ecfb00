// Stand-in for the Unibill billing plug-in: the component of the "Unibill" prefab; it starts the library.
using UnityEngine;

public class UnibillDemo : MonoBehaviour
{
	void Awake()
	{
		if (!Unibiller.Initialised)
		{
			Unibiller.Initialise();
		}
	}
}
