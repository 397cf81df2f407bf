/*
 * Adds a RemoveAll extension method to Dictionary that removes every entry whose value matches a
 * predicate.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using UnityEngine;

public static  class STLAlgorithm
{
    /// <summary>
    /// 除掉指定的值
    /// </summary>
    public static void RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dic, Predicate<TValue> match)
    {
        // A null predicate throws before the dictionary is touched.
        if (match == null)
        {
            throw new NullReferenceException();
        }
        // Keys are collected first and removed afterwards, because removing entries from a
        // Dictionary while enumerating it invalidates the enumerator.
        List<TKey> removeList = new List<TKey>();
        var e = dic.GetEnumerator();
        while (e.MoveNext())
        {
            if (match(e.Current.Value))
            {
                removeList.Add(e.Current.Key);
            }
        }
        for (int i = 0; i < removeList.Count; i++)
        {
            dic.Remove(removeList[i]);
        }
    }
}
