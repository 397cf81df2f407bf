/*
 * Wraps a scene GameObject for battle display. It caches every renderer, material and
 * particle-system object under that object, so callers can set position, scale, visibility and
 * shader colors or floats on all cached materials at once. Rotation works in two stages:
 * SetRotation, SetRotationByEuler and SetLookAtTarget only record a target in m_rotation, and each
 * UpdateEntity call then turns the object toward it. The last color and float written for each
 * shader property are remembered, so GetColor and GetFloat can report them without reading
 * materials. After Destory, the null checks skip all scene work.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class BattleEntity
{
    protected Vector3 m_position;
    protected Quaternion m_rotation;
    protected GameObject m_gameObject;
    /// <summary>
    /// Every material of every renderer found by GetChangableComponents; SetColor and
    /// SetFloatProperty write to these.
    /// </summary>
    protected List<Material> m_changableMaterials;
    protected List<Renderer> m_renderers;
    /// <summary>
    /// Objects that carry a ParticleSystem component, kept so Appear can toggle their renderers.
    /// </summary>
    protected List<GameObject> m_particleSystems;
    /// <summary>
    /// Last color written per shader property, seeded from ShaderPropertyDefaultValueMap in the
    /// constructor.
    /// </summary>
    protected Dictionary<string, Color> m_curColorSet;
    protected Dictionary<string, float> m_curFloatSet;
    /// <summary>
    /// Smallest scale SetScale applies: 0.00001 on each axis, used in place of a near-zero scale.
    /// </summary>
    public readonly Vector3 m_zero;
    /// <summary>
    /// Time of the previous UpdateEntity call. It starts at 0, so the first call's turn step is
    /// measured from time 0.
    /// </summary>
    protected double m_time;


    /// <summary>
    /// Caches components before seeding the default property values, and ends by activating the
    /// object, so gameObject must be non-null here.
    /// </summary>
    public BattleEntity(GameObject gameObject)
    {  
        m_gameObject = gameObject;
        m_changableMaterials = new List<Material>();
        m_particleSystems = new List<GameObject>();
        m_renderers = new List<Renderer>();
        GetChangableComponents(gameObject);
        m_zero = Vector3.one * 0.00001f;

        m_curColorSet = new Dictionary<string, Color>();
        m_curFloatSet = new Dictionary<string, float>();
        foreach (var item in ShaderPropertyDefaultValueMap.m_colorProperties)
        {
            m_curColorSet.Add(item.Key, item.Value);
        }
        foreach (var item in ShaderPropertyDefaultValueMap.m_floatProperties)
        {
            m_curFloatSet.Add(item.Key, item.Value);
        }

        m_gameObject.SetActive(true);
    }
    /// <summary>
    /// Recursively sets _Color to mid grey (0.5, 0.5, 0.5) on every material that has that
    /// property, on go and on all its descendants.
    /// </summary>
    void SetDefaultColor(GameObject go)
    {
        if (go != null)
        {
            if (go.renderer != null && go.renderer.materials != null)
            {
                foreach (var item in go.renderer.materials)
                {
                    if (item.HasProperty("_Color"))
                    {
                        item.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f));
                    }
                }
            }

            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject childGo = go.transform.GetChild(i).gameObject;
                SetDefaultColor(childGo);
            }
        }
    }
    /// <summary>
    /// GetChangableComponents only appends to these lists, so clear them first when the caches must
    /// be rebuilt.
    /// </summary>
    protected void ClearChangableComponents()
    {
        m_renderers.Clear();
        m_changableMaterials.Clear();
        m_particleSystems.Clear();
    }

    /// <summary>
    /// Depth-first walk over go and its descendants; a null go adds nothing.
    /// </summary>
    protected void GetChangableComponents(GameObject go)
    {
        if (go != null)
        {
            if (go.renderer != null)
            {
                m_renderers.Add(go.renderer);
                if (go.renderer.materials != null)
                {
                    foreach (var item in go.renderer.materials)
                    {
                        m_changableMaterials.Add(item);
                    }
                }
            }

            // An object with both a renderer and a ParticleSystem is added to both m_renderers and
            // m_particleSystems.
            ParticleSystem particle = go.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                m_particleSystems.Add(go);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject childGo = go.transform.GetChild(i).gameObject;
                GetChangableComponents(childGo);
            }
        }
    }

    public virtual void Active(bool active)
    {
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// Hides or shows the entity by toggling renderer.enabled, so the object itself stays active.
    /// </summary>
    public void Appear(bool apear)
    {
        if (m_gameObject != null)
        {
            for (int i = 0; i < m_renderers.Count; i++)
            {
                m_renderers[i].enabled = apear;
            }
            GameObject go = null;
            for (int i = 0; i < m_particleSystems.Count; i++)
            {
                go = m_particleSystems[i];
                if (go != null && go.renderer != null)
                {
                    go.renderer.enabled = apear;
                }
            }
        }

    }

    public void SetScale(Vector3 scale)
    {
        // A scale whose squared length is below float.Epsilon, such as (0, 0, 0), is replaced with
        // m_zero, so the object is never scaled to exactly zero.
        if (scale.sqrMagnitude < float.Epsilon)
        {
            scale = m_zero;
        }
        if (m_gameObject != null)
        {
            m_gameObject.transform.localScale = scale;
        }
    }
    public Quaternion GetRotation()
    {
        return m_rotation;

    }

    public virtual GameObject GetGameObject()
    {
        return m_gameObject;
    }
    public virtual void UpdateEntity(double time)
    {
        if (m_gameObject != null)
        {
            Quaternion rotation = m_gameObject.transform.rotation;
            // Turns at most 60 degrees per unit of time toward m_rotation. For example, when time
            // moves from 2.0 to 2.5, the object may turn up to 30 degrees.
            m_gameObject.transform.rotation = Quaternion.RotateTowards(rotation, m_rotation, 60.0f * (float)(time - m_time));
        }

        // Recorded even when no object exists, so the next step is measured from this call.
        m_time = time;
    }
    public virtual void SetPosition(Vector3 position)
    {
        m_position = position;
        if (m_gameObject != null)
        {
            m_gameObject.transform.position = m_position;
        }

    }

    public Vector3 GetPosition()
    {
        return m_position;
    }
    /// <summary>
    /// Only records the target rotation; the visible turn happens gradually in later UpdateEntity
    /// calls.
    /// </summary>
    public void SetRotation(Quaternion rotation)
    {
        m_rotation = rotation;
        if (m_gameObject != null)
        {
            Quaternion temp = m_gameObject.transform.rotation;
            m_gameObject.transform.rotation = temp;
        }
    }

    public void SetLookAtTarget(Vector3 target)
    {
        if (m_gameObject != null)
        {
            Quaternion temp = m_gameObject.transform.rotation;
            // Setting the target to the object's own height keeps the result a turn about the
            // vertical axis only.
            target.y = m_gameObject.transform.position.y;
            m_gameObject.transform.LookAt(target);
            // LookAt is used only to compute the facing. The previous rotation is then put back,
            // so UpdateEntity can turn toward the new facing smoothly.
            m_rotation = m_gameObject.transform.rotation;
            m_gameObject.transform.rotation = temp;
        }
    }

    public void SetRotationByEuler(Vector3 rotation)
    {
        m_rotation = Quaternion.Euler(rotation);
        if (m_gameObject != null)
        {
            Quaternion temp = m_gameObject.transform.rotation;
            m_gameObject.transform.rotation = temp;
        }

    }
    /// <summary>
    /// Returns the last recorded color, or white for a property that was never seeded or set.
    /// </summary>
    public Color GetColor(string propertyName)
    {
        Color curColor = Color.white;
        if (m_curColorSet.ContainsKey(propertyName))
        {
            curColor = m_curColorSet[propertyName];
        }
        return curColor;
    }

    /// <summary>
    /// Returns the last recorded float, or 0 for a property that was never seeded or set.
    /// </summary>
    public float GetFloat(string propertyName)
    {
        float curFloat = 0;
        if (m_curFloatSet.ContainsKey(propertyName))
        {
            curFloat = m_curFloatSet[propertyName];
        }
        return curFloat;
    }
    /// <summary>
    /// The value is recorded only when an object with materials exists, so a call after Destory
    /// leaves GetColor unchanged. With forbidenWeapon set, materials whose name contains "Weapon"
    /// (case-sensitive) are skipped. Materials without the property are also skipped.
    /// </summary>
    public void SetColor(string propertyName, Color color, bool forbidenWeapon = false)
    {
        if (m_gameObject != null&&m_changableMaterials.Count>0)
        {
            m_curColorSet[propertyName] = color;
            for (int i = 0; i < m_changableMaterials.Count; i++)
            {
                if (forbidenWeapon && m_changableMaterials[i].name.Contains("Weapon"))
                {
                    continue;
                }
                if (m_changableMaterials[i].HasProperty(propertyName))
                {
                    m_changableMaterials[i].SetColor(propertyName, color);
                }
            }

        }

    }

    /// <summary>
    /// Follows the same rules as SetColor, but without the weapon filter.
    /// </summary>
    public void SetFloatProperty(string propertyName, float color)
    {
        if (m_gameObject != null && m_changableMaterials.Count > 0)
        {
            m_curFloatSet[propertyName] = color;
            for (int i = 0; i < m_changableMaterials.Count; i++)
            {

                if (m_changableMaterials[i].HasProperty(propertyName))
                {
                    m_changableMaterials[i].SetFloat(propertyName, color);
                }
            }

        }

    }
    /// <summary>
    /// Clears the caches and destroys the scene object. Nulling m_gameObject makes repeat calls
    /// harmless.
    /// </summary>
    public virtual void Destory()
    {
        if (m_changableMaterials != null)
        {
            m_changableMaterials.Clear();
        }
        if (m_renderers != null)
        {
            m_renderers.Clear();
        }
        if (m_particleSystems != null)
        {
            m_particleSystems.Clear();
        }
        if (null != m_gameObject)
        {
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }
      
    }
}
