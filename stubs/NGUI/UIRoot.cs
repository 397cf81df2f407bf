// Stand-in for NGUI's UIRoot: the top of a UI hierarchy. Its height rule gives the UI's height in
// units, and so the size of one screen pixel in UI units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained }

    // Flexible: one unit a pixel, within the minimum and maximum height; Constrained: manualHeight units.
    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    public int activeHeight
    {
        get { return scalingStyle == Scaling.Flexible ? Mathf.Clamp(Screen.height, minimumHeight, maximumHeight) : manualHeight; }
    }

    public float pixelSizeAdjustment { get { return Screen.height > 0 ? activeHeight / (float)Screen.height : 1f; } }
}
