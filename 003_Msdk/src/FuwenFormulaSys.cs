/*
 * Declares a click callback that hands an item's arguments over as an untyped list of objects, the
 * same parameter shape as IFuWenHandler.OnFuwenPlayTween.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void OnFuwenSysnItemClickHandler(List<object> param);
