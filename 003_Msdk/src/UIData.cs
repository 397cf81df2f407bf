/*
 * Attaches an arbitrary object to a GameObject for UI code to read.
 */
using UnityEngine;

public class UIData : MonoBehaviour
{
    public object Data;
}
