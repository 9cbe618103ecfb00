// Stand-in for Unity Standard Assets' CrossPlatformInput (on-screen/virtual input is a device):
// CrossPlatformInputManager.GetAxis reads the axes the host sets with SetAxis (0 when never set).
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
