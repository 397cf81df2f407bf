/*
 * Relays each NGUI drag on this object to the DragAction callback.
 */
using System;
using UnityEngine;

//透明度选择器
public class AlphaDragSelector : MonoBehaviour
{
    public Action DragAction;
    void OnDrag(Vector2 delta)
    {
        if(DragAction!=null)
        {
            DragAction();
        }
    }
}
