/*
 * Callback types for a loaded file: one hands over raw bytes, the other a Unity Object, each with
 * the file name.
 */
using System;
using UnityEngine;

public delegate void LoadFileDelegate(string fileName, byte[] txt);

public delegate void LoadLoaclFileDelegate(string fileName, UnityEngine.Object obj);
