/*
 * A Unity component that, when it starts, logs a character and then logs a one-character string
 * after encoding it to UTF-8 bytes and decoding it back.
 */
using UnityEngine;


#region 命名空间
using System;
using System.Diagnostics;
using System.Text;
using Object = System.Object;
#endregion

#region Unity
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.AI;

#endregion

#region 第三方
// Protobuf
using proto = global::ProtoBuf;
using pro_ser = global::ProtoBuf.Serializer;

// XML
using System.Xml.Serialization;
#endregion



public class test : MonoBehaviour {

    UTF8Encoding utf8 = new UTF8Encoding();

    // Use this for initialization
    void Start () {

        UnityEngine.Debug.LogError('a');

        string pStr = "天";

        UTF8Encoding utf8 = new UTF8Encoding();
        // The character U+5929 lies between U+0800 and U+FFFF, so UTF-8 encodes it as three bytes.
        byte[] utf8Bytes = utf8.GetBytes(pStr);
        
        // Decoding those valid UTF-8 bytes gives back the original string.
        string con = utf8.GetString(utf8Bytes);
        UnityEngine.Debug.LogError(con);

    }
	
	void Update () {
	
	}
}
