/*
 * Callback types for resource loading: a level by index, an additive level by name, a resource of
 * a chosen type, and a plain Unity Object.
 */
using Engine.Utility;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public delegate void OnLevelLoaded(int levelIdx);

public delegate void OnAdditiveLevelLoaded(string levelName);

public delegate void OnResourceLoaded<T>(T resourceObj);

public delegate void ObjectCallback(UnityEngine.Object _obj);
