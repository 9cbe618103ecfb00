using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows on or off to match the Toggle on this object, so a Toggle is required.
/// </summary>
public class ONOFF : MonoBehaviour
{
	public Image on;
	public Image off;
	Toggle _togg;

	// Use this for initialization
	void Start()
	{
		_togg = GetComponent<Toggle>();
	}

	// Update is called once per frame
	void Update()
	{
		if (_togg.isOn)
		{
			on.enabled = true;
			off.enabled = false;
		}
		else
		{
			on.enabled = false;
			off.enabled = true;
		}
	}
}
