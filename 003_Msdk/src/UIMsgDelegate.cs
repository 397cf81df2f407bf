/*
 * UI message callback that receives the sender GameObject.
 */
using UnityEngine;

public delegate void UIMsgDelegate(GameObject senderObj);
