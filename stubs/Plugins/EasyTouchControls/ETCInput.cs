// Stand-in for the Easy Touch Controls plug-in (touch joysticks are a device): ETCInput.GetAxis reads the
// axes the host sets with SetAxis (0 when never set).
using System.Collections.Generic;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
}
