/*
 * Contact-info panel that can close itself, copy the contact text to the system clipboard, and
 * spawn the InfoContact prefab from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillInfo : MonoBehaviour
{
    public Text contactText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClosePanel()
    {
        Destroy(this.gameObject);
    }


    public void CopyToBoard()
    {
        // Selecting all of the editor's content and then copying it puts the text on the system
        // clipboard.
        TextEditor te = new TextEditor();
        te.content = new GUIContent(contactText.text);
        te.SelectAll();
        te.Copy();
    }

    public void OpenInfo()
    {
        GameObject infoContact = (GameObject)GameObject.Instantiate(Resources.Load("InfoContact"));
    }
}
