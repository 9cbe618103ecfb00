// Stand-in for the Unity engine (UnityEngine): WWW for local files (no network: any other URL fails at
// once), TextEditor/GUIContent/GUIUtility with an in-memory clipboard, and Gizmos (drawing is a no-op).
using System;
using System.IO;

namespace UnityEngine
{
    // Reads file:// URLs (and plain absolute paths) synchronously in the constructor, so it is done at once.
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_Bytes;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                string path = null;
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = Uri.UnescapeDataString(url.Substring(7));
                else if (Path.IsPathRooted(url) && !url.Contains("://")) path = url;
                if (path == null) error = "Cannot connect to destination host (no network in this stand-in): " + url;
                else if (!File.Exists(path)) error = "Couldn't open file " + path;
                else m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e) { error = e.Message; }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
        public override bool keepWaiting { get { return false; } }
        // The stand-in holds only managed bytes, so there is nothing to release.
        public void Dispose() { }
    }

    public partial class GUIContent
    {
        public string text = "";

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public partial class GUIUtility
    {
        // The clipboard, kept in memory.
        public static string systemCopyBuffer { get; set; } = "";
    }

    // A text editing state over content.text: selection from selectIndex to cursorIndex.
    public partial class TextEditor
    {
        public GUIContent content = new GUIContent();
        public int cursorIndex;
        public int selectIndex;

        public string text { get { return content.text; } set { content.text = value ?? ""; cursorIndex = selectIndex = Mathf.Min(cursorIndex, content.text.Length); } }
        public bool hasSelection { get { return cursorIndex != selectIndex; } }
        public string SelectedText
        {
            get
            {
                int a = Mathf.Clamp(Mathf.Min(cursorIndex, selectIndex), 0, text.Length), b = Mathf.Clamp(Mathf.Max(cursorIndex, selectIndex), 0, text.Length);
                return text.Substring(a, b - a);
            }
        }

        public void SelectAll() { selectIndex = 0; cursorIndex = text.Length; }
        public void Copy() { if (hasSelection) GUIUtility.systemCopyBuffer = SelectedText; }
    }

    public sealed partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
