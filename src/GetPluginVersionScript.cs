using UnityEngine;

public class GetPluginVersionScript : MonoBehaviour
{
    GameObject versionText;

    // Use this for initialization
    void Start()
    {
        // Needs an active object named "PluginVersionText" with a Text component when Start runs.
        versionText = GameObject.Find("PluginVersionText");

        versionText.GetComponent<UnityEngine.UI.Text>().text = IronSource.pluginVersion();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
