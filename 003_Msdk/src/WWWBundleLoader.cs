/*
 * Loads asset bundles and textures for a Unity client. LoadMainAssetSync reads bundle bytes from
 * disk and, if that fails, calls a Java ReadFile method through the current Android activity. It
 * then builds the bundle in memory and returns its main asset. The coroutine methods wrap WWW
 * requests: one pulls a Texture2D out of a bundle or an image, and two hand the raw WWW to a
 * callback, one of them giving up after a time limit.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class WWWBundleLoader : MonoBehaviour
{
    AndroidJavaObject m_androidJavaObject;

    public T LoadMainAssetSync<T> (string path) where T : UnityEngine.Object
    {
        byte[] bytes = null;

        // 从本地读取
        if (File.Exists (path)) {
            // Read errors are swallowed and leave bytes null, so the Android path is tried next.
            try {
                bytes = File.ReadAllBytes (path);
            } catch (Exception) {
            }
        }

        // 从Apk包中读取
        if (bytes == null) {

            // The activity object is fetched once and then cached for later calls.
            if (m_androidJavaObject == null) {
                AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                m_androidJavaObject = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            }
            
            // This strips the streaming-assets prefix, so the Java side gets only the part of the
            // path after that folder.
            path = path.Replace (Application.streamingAssetsPath + "/", string.Empty);
            AndroidJavaObject androidJavaObject = 
                m_androidJavaObject.CallStatic<AndroidJavaObject> ("ReadFile", path , 1024);

            if (androidJavaObject != null) {
                // The Java byte array is copied into a C# array, and then the Java-side reference
                // is disposed.
                bytes = AndroidJNIHelper.ConvertFromJNIArray<byte[]> (androidJavaObject.GetRawObject ());
                androidJavaObject.Dispose ();
            }
        }

        if (bytes == null)
        {
            // When no bytes were found, t stays null and the caller receives null.
            EldaRaCore.LogError("assetbundle " + path + "not found");
        }
        T t = null;
        if (bytes != null) {
            Debug.Log(path);
            AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate (bytes);
            if (bundle != null) {
                t = bundle.mainAsset as T;
                // Unload(false) frees the bundle but keeps the loaded main asset alive for the
                // returned reference.
                bundle.Unload (false);
            }
        }

        return t;
    }

    public void UnloadBundle(AssetBundle bundle)
    {
        if(bundle != null)
        {
            bundle.Unload(true);
        }
    }

    public void LoadTextureByPath(string path, OnResourceLoaded<Texture2D> loaded)
    {
        StartCoroutine(DoLoadTextureByPath(path, loaded));
    }

    IEnumerator DoLoadTextureByPath(string path, OnResourceLoaded<Texture2D> loaded)
    {
        WWW www = new WWW(path);
        // Polls once per frame until the request finishes.
        while (!www.isDone)
        {
            yield return 0;
        }

        if (loaded != null)
        {
            Texture2D texture = null;
            if (string.IsNullOrEmpty(www.error))
            {
                if (www.assetBundle != null)
                {
                    if (www.assetBundle.mainAsset is Texture2D)
                    {
                        texture = www.assetBundle.mainAsset as Texture2D;
                    }

                    // Unload(false) keeps the extracted texture usable after the bundle is
                    // released.
                    www.assetBundle.Unload(false);
                }
                else if (www.texture != null)
                {
                    texture = www.texture;
                }
            }

            // The callback gets null on an error, or when the bundle's main asset is not a
            // Texture2D.
            loaded(texture);
        }
        // The request is disposed whether or not a callback was given.
        www.Dispose();
    }

    public void WWWLoadAnsyc(string path, Action<WWW> result)
    {
        StartCoroutine(DoWWWLoadAnsyc(path, result));
    }

    public IEnumerator DoWWWLoadAnsyc(string pathOrUrl, Action<WWW> result)
    {
        WWW www = new WWW(pathOrUrl);
        while (!www.isDone)
        {
            yield return 0;
        }

        // Unlike the texture loader, this does not dispose the WWW; the callback receives it still
        // open.
        if (result != null)
        {
            result(www);
        }
    }

    //包含超时后返回
    public void WWWLoadAnsycWithWaitSec(string path, int waitSec, Action<WWW> result)
    {
        StartCoroutine(DoWWWLoadAnsycWithWaitSec(path, waitSec, result));
    }

    public IEnumerator DoWWWLoadAnsycWithWaitSec(string pathOrUrl, int waitSec, Action<WWW> result)
    {
        WWW www = new WWW(pathOrUrl);
        float startTime = Time.time;
        while (!www.isDone)
        {
            // A waitSec of zero or less means no timeout. Time.time is scaled game time, so a
            // timeScale of 0 stops the countdown. After a timeout the callback still gets the
            // unfinished WWW, so it must check isDone.
            if (waitSec > 0 && Time.time - startTime > waitSec)
            {
                break; //超时退出
            }
            yield return 0;
        }

        if (result != null)
        {
            result(www);
        }
    }
}
