// Stand-in for the Water scripts of Unity's Standard Assets (WaterBase, PlanarReflection), outside
// code that WaterTile calls each time a camera is about to draw a water tile. Nothing is drawn here,
// so there is no reflection to render and no water shader to update: the call does nothing.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
    public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}

public class PlanarReflection : MonoBehaviour
{
    public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}
