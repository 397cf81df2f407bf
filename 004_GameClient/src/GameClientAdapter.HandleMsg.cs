/*
 * Declares HandleMsg, a handler delegate that receives a message's parameters as an object list.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

partial class GameClientAdapter
{
    delegate void HandleMsg(List<object> paraList);
}
