/*
 * A delegate type taking a List<object> of parameters and returning void.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void FamilySysHandler(List<object> paras);
