/*
 * Base for UI wrappers that hold one root object. Constructors either instantiate a prefab under a
 * parent, by default the UI camera object, or wrap an existing object, logging an error when it is
 * null. Enable and Destroy skip a null root, and Destroy clears it so that a second call does
 * nothing.
 */
using UnityEngine;

public abstract class UIBase
{
    protected GameObject m_root;

    protected UIBase() { }

    protected UIBase(string prefabPath):this(prefabPath,EldaRaCore.GetIntance().GetUICameraGO())
    {
    }

    protected UIBase(string prefabPath,GameObject parentGo):this(PubMethod.GetInstanceGObyPath(prefabPath,parentGo))
    {
    }

	protected UIBase(GameObject go)
    {
        m_root = go;
        if (m_root == null)
        {
            EldaRaCore.LogError("uiGo is null !!!");
        }
    }

    public GameObject gameObject
    {
        get { return m_root; }
    }

    public virtual void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    public virtual void Destroy()
    {
        if (m_root != null)
        {
            Object.Destroy(m_root);
            m_root = null;
        }
    }

}
