// Stand-in for the EasyTouch Controls joystick asset's ETCInput (not the asset's code): axes
// and buttons that the host sets. GetButtonDown and GetButtonUp hold for the first frame after
// the press or the release.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<string> held = new HashSet<string>();
    static readonly Dictionary<string, int> pressedFrame = new Dictionary<string, int>(), releasedFrame = new Dictionary<string, int>();

    internal static void Clear()
    {
        axes.Clear(); held.Clear(); pressedFrame.Clear(); releasedFrame.Clear();
    }

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => pressedFrame.TryGetValue(buttonName, out int f) && f == Engine.frameCount;
    public static bool GetButtonUp(string buttonName) => releasedFrame.TryGetValue(buttonName, out int f) && f == Engine.frameCount;

    /// <summary>Host side: the joystick's axis (Horizontal, Vertical).</summary>
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    /// <summary>Host side: holds or lets go a button, from the next frame on.</summary>
    public static void SetButton(string buttonName, bool down)
    {
        if (down == held.Contains(buttonName)) return;
        if (down) held.Add(buttonName); else held.Remove(buttonName);
        (down ? pressedFrame : releasedFrame)[buttonName] = Engine.frameCount + 1;
    }
}
