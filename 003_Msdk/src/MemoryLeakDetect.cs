/*
 * Compares two snapshots of loaded Unity objects to report what accumulated between them, while
 * showing Mono heap figures on screen. Update samples the heap sizes in KB every frame, and OnGUI
 * draws one button that alternates between Start and End through _isStart. Start clears both lists
 * and records the objects found, grouped by name and type with a count. End takes a second
 * snapshot, cancels matching entries against the first, and writes the surplus to a timestamped
 * CSV under persistentDataPath. The outcome message stays visible for _MsgTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public class MemoryLeakDetect : MonoBehaviour { 
    [DllImport ("__Internal", EntryPoint="mono_gc_get_used_size")]
    private static extern long mono_gc_get_used_size();
    [DllImport ("__Internal", EntryPoint="mono_gc_get_heap_size")]
    private static extern long mono_gc_get_heap_size();

    private const string _DLLName = "__Internal";
    private List<CObjectData> _startObjectList = new List<CObjectData>();
    private List<CObjectData> _endObjectList = new List<CObjectData>();
    /// <summary>
    /// True while the next press is Start. Scan receives the same flag to pick which list to fill,
    /// so it is toggled only after the scan.
    /// </summary>
    private bool _isStart = true;
    private STMemoryData _stMemo;
    private string _Version = string.Empty;

    private string _Msg = string.Empty;
    private bool _isShowMsg = false;
    private int _LastTime;
    /// <summary>
    /// Seconds the save message stays visible, compared in whole seconds against _LastTime. If set
    /// at 100, it shows through 102 (3 &gt; 2) and hides at 103, where 3 &gt; 3 is false.
    /// </summary>
    private int _MsgTime = 3;

    void Start() {
        _debugLogPath = Application.persistentDataPath + "/ObjectList_";
        _isStart = true;
    }

	
	void Update ()
    {
        GetMemory();	
	}

    void OnGUI ()
    {
        if (_isStart)
        {
            if (GUILayout.Button("Start", GUILayout.Height(130), GUILayout.Width(50)))
            {
                // Both lists are cleared first because matching entries are incremented rather
                // than replaced; otherwise counts from the previous session would add to the new
                // baseline.
                _startObjectList.Clear();
                _endObjectList.Clear();
                Scan(_isStart);
                _isStart = false;
            }
        }
        else {
            if (GUILayout.Button("End", GUILayout.Height(130), GUILayout.Width(50)))
            {   
                Scan(_isStart);
                _isStart = true;
            }
        }
        
        GUILayout.Label("MonoUsing:" + _stMemo.MonoUsedSize.ToString("n0") + "KB");
        GUILayout.Label("MonoHeap:" + _stMemo.MonoHeapSize.ToString("n0") + "KB");
        
        if (_isShowMsg && _MsgTime > (int)Time.realtimeSinceStartup - _LastTime)
        {
            GUILayout.Label(_Msg);
        }
        else
        {
            _isShowMsg = false;
        }
    }

    #region 内存统计

    void GetMemory()
    { 
        // The Profiler sizes are in bytes; dividing by 1024 gives the KB values that OnGUI
        // displays.
        _stMemo.MonoHeapSize = (int)(Profiler.GetMonoHeapSize() / 1024);
        _stMemo.MonoUsedSize = (int)(Profiler.GetMonoUsedSize() / 1024);
    }

    struct STMemoryData
    {
        public int UnityUsedHeapSize;
        public int MonoUsedSize;
        public int MonoHeapSize;
    }

    #endregion

    #region 扫描
    void Scan(bool isStart)
    {
        UnityEngine.Object[] iResult = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Object));

        List<CObjectData> objectList = isStart ? _startObjectList : _endObjectList;

        for (int i = 0; i < iResult.Length; i++)
        {
            // Unity's overloaded == treats destroyed objects as null, so they are left out of the
            // snapshot.
            if (iResult[i] != null) { 
                GetObjectInfo(iResult[i], ref objectList);
            }
        }



        if (!isStart)
        {
            _endObjectList = objectList;

            CompareStartAndEnd();
        }
        else {
            _startObjectList = objectList;
        }
    }

    void CompareStartAndEnd()
    {
        List<string> objectInfoList = new List<string>();
        List<CObjectData> objSameList = new List<CObjectData>();

        for (int i = 0; i < _startObjectList.Count; i++)
        {
            CObjectData startObjectData = _startObjectList[i];

            for (int j = 0; j < _endObjectList.Count; j++)
            {
                CObjectData endObjectData = _endObjectList[j];
                // Each start entry is paired with the first end entry of equal name and type, and
                // only the difference on the larger side is kept. Start 3 against end 5 leaves
                // Count 2 on the end entry and drops the start entry; 5 against 3 leaves 2 on the
                // start entry; equal counts drop both. The i-- re-reads the index after a start
                // entry is removed, and break leaves the inner loop right after a removal.
                if (startObjectData.Name == endObjectData.Name && startObjectData.Type == endObjectData.Type)
                {
                    if (startObjectData.Count > endObjectData.Count)
                    {
                        _startObjectList[i].Count = startObjectData.Count - endObjectData.Count;
                        _endObjectList.Remove(endObjectData);
                    }
                    else if (startObjectData.Count < endObjectData.Count)
                    {
                        _endObjectList[j].Count = endObjectData.Count - startObjectData.Count;
                        _startObjectList.Remove(startObjectData);
                        i--;
                    }
                    else
                    {
                        objSameList.Add(startObjectData);
                        _endObjectList.Remove(endObjectData);
                        _startObjectList.Remove(startObjectData);
                        i--;
                    }
                    break;
                }
            }
        }
        _Version = DateTime.Now.ToString("yyyyMMddHHmmss");
        
        // Only the end list is written, so the CSV lists objects that are new since Start or whose
        // count grew, with Count holding the increase.
        objectInfoList = DebugLog(_endObjectList);
        // The timestamp goes down to the second, so a file already saved with the same timestamp
        // makes CreateFile report failure.
        string path = _debugLogPath + _Version+ "_leak.csv";

        if (CreateFile(path, objectInfoList))
        {
            _isShowMsg = true;
            _Msg = "Memory Info Saved to " + path;
            _LastTime = (int)Time.realtimeSinceStartup;
        }
        else
        {
            _isShowMsg = true;
            _Msg = "Memory Info Saving Failed";
            _LastTime = (int)Time.realtimeSinceStartup;
        }
    }

    void GetObjectInfo(UnityEngine.Object obj, ref List<CObjectData> objList) { 
        if(!CheckObjExits(obj, ref objList))
        {
            CObjectData data = new CObjectData();
            data.Name = obj.name;
            data.Count = 1;
            data.Type = obj.GetType();
            // Size comes from the first object seen for this name and type; later matches only
            // raise Count, so Size is not a total.
            data.Size = Profiler.GetRuntimeMemorySize(obj);
            objList.Add(data);
        }
    }

    bool CheckObjExits(UnityEngine.Object obj, ref List<CObjectData> objList)
    {
        if (objList == null)
            return false;

        for (int i = 0; i < objList.Count; i++)
        {
            CObjectData data = objList[i];
            if (data.Type.Equals(obj.GetType()) && data.Name.Equals( obj.name))
            {
                objList[i].Count++;
                return true;
            }
        }
        return false;
    }

    class CObjectData
    {
        public string Name;
        public Type Type;
        public int Size;
        public int Count;
    }
    #endregion

    #region 输出log
    static string _debugLogPath;

    List<string> DebugLog(List<CObjectData> stObjList)
    {
        List<string> infoList = new List<string>();
        infoList.Add("Name,Type,Size,Count");
        for (int i = 0; i < stObjList.Count; i++)
        {
            CObjectData data = stObjList[i];
            // One row per entry in the header's column order; Type.ToString gives the full type
            // name, such as UnityEngine.Texture2D.
            infoList.Add(data.Name + "," + data.Type.ToString() + "," + data.Size.ToString() + "," + data.Count.ToString());
        }
        return infoList;
    }

    public static bool CreateFile(string path, List<string> infolist)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo((path));

        // An existing file is never overwritten: the method returns false without writing
        // anything.
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            return false;
        }

        foreach (string ss in infolist)
        {
            sw.WriteLine(ss);
        }

        sw.Close();
        sw.Dispose();
        return true;
    }
    #endregion
}
