/*
 * A generic base that creates one T per closed type when the type is first used, and exposes it
 * through Instance.
 */
using UnityEngine;

public abstract class Singleton<T>where T:class,new()
{
    protected Singleton() { }
    static T mInstance = new T();
    public static T Instance { get { return mInstance; } }
}
