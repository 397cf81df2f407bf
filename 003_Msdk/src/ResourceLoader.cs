/*
 * Thin wrappers around Unity's Resources loading on a MonoBehaviour, so a load can be delayed by
 * one frame in a coroutine and then handed to a callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResourceLoader : MonoBehaviour
{
    public T Load<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    public UnityEngine.Object Load(string path, Type t)
    {
        return Resources.Load(path, t);
    }

    public UnityEngine.Object LoadAssetAtPath(string path, Type t)
    {
        return Resources.LoadAssetAtPath(path,t);
    }

    public void LoadWaitOneFrame(string path , Action<UnityEngine.Object , string> callBack)
    {
        StartCoroutine(WaitOneFrameCall(path,callBack));
    }

    IEnumerator WaitOneFrameCall(string path ,Action<UnityEngine.Object , string> callBack)
    {
        // Any value that is not a special yield instruction just waits one frame.
        yield return 1;
        UnityEngine.Object t = Resources.Load<UnityEngine.Object>(path);

        // The path is passed back so one callback can serve several requests; the object is null
        // when nothing is found at that path.
        callBack(t, path);
    }

}
