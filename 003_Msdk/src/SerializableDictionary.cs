/*
 * Lets a ScriptableObject store a dictionary by keeping its keys and values in two parallel
 * serialized lists. Subclasses call SerializeDictionary before Unity writes the object and
 * DeserializeDictionary after Unity reads it; the list-only pair does the same for values alone.
 */
#define ASQ_INCLUDED
#define TP_INCLUDED
using UnityEngine;
using System;
using System.Collections.Generic;

public class SerializableDictionary<TKey,TValue> : ScriptableObject
{
    [PassCSVCheck][SerializeField]
    protected List<TKey> _keys;
    [PassCSVCheck][SerializeField]
    protected List<TValue> _values;

    protected void SerializeDictionary(Dictionary<TKey, TValue> dict)
    {
        // The lists are nulled after each deserialize, so they are recreated here before the next
        // write.
        if (_keys == null)
        {
            _keys = new List<TKey>(dict.Count);
        }
        _keys.Clear();
        if (_values == null)
        {
            _values = new List<TValue>(dict.Count);
        }
        _values.Clear();

        foreach (KeyValuePair<TKey, TValue> kvp in dict)
        {
            _keys.Add(kvp.Key);
            _values.Add(kvp.Value);
        }
    }

    protected void SerializeDictionaryToList(Dictionary<TKey, TValue> dict)
    {
        if (_values == null)
        {
            _values = new List<TValue>(dict.Count);
        }
        _values.Clear();

        var valueList = new List<TValue>(dict.Values);

        for (int i = 0; i < valueList.Count; i++)
        {
            _values.Add(valueList[i]);
        }
    }

    protected void DeserializeList(ref List<TValue> list)
    {
        // The loop counts by _values, so the key list is not needed here.
        list = new List<TValue>(_values.Count);

        for (int i = 0; i < _values.Count; i++)
        {
            list.Add(_values[i]);
        }

        _keys = null;
        _values = null;
    }

    /// <summary>
    /// Pairs keys and values by index and then drops both lists; a repeated key throws from
    /// Dictionary.Add.
    /// </summary>
    protected void DeserializeDictionary(ref Dictionary<TKey, TValue> dict)
    {
        // A count mismatch is only logged; the loop still runs over the key count.
        if (_keys.Count != _values.Count)
            EldaRaCore.LogError(this + " has different key and value count");
        dict = new Dictionary<TKey, TValue>(_keys.Count);

        for (int i = 0; i < _keys.Count; i++)
        {
            dict.Add(_keys[i], _values[i]);
        }

        _keys = null;
        _values = null;
    }
}
