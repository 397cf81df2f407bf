// Stand-in for NGUI's UIWidgetContainer: the common base of grids, tables, buttons, toggles and bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
