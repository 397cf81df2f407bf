/*
 * Rebuilds a string-to-GameObject lookup from two serialized lists when the component wakes, then
 * empties both lists, so lookups after Awake go only through the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

//反序列化
//用于序列化*非MonoBehaviour对象*中的UnityEngine.Object对象
public class Serializer : MonoBehaviour
{
    [SerializeField]
    private List<string> _keys = null;
    [SerializeField]
    private List<GameObject> _values = null;

    private Dictionary<string, GameObject> _objects = null;

    // Use this for initialization
    void Awake()
    {
        _objects = new Dictionary<string, GameObject>(_keys.Count);
        for (int i = 0; i < _keys.Count; ++i)
        {
            // Keys and values pair by index, and a duplicate key makes Add throw.
            _objects.Add(_keys[i], _values[i]);
        }

        _keys.Clear();
        _values.Clear();
    }

    public GameObject Get(string key)
    {
        return _objects[key];
    }

    public T GetComponent<T> (string key) where T:Component
    {
        return Get(key).GetComponent<T>();
    }
}
