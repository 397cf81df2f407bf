/*
 * Builds and drives one treasure-chest object in the scene. The constructor instantiates the chest
 * under the given parent. It adds an animator, a carving NavMesh obstacle and a box collider, and
 * loads the clips listed in FamilyGodBlessNpcMgr.m_chestAnimNames. SetBoxData names the object
 * after the chest id and picks an idle clip from the opened status. Playing the Open clip starts a
 * timer as long as that clip, which then switches the chest to OpenIdle. A pending timer is killed
 * before each new clip plays and on Destroy, which also releases the controller and the object.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class BoxItem
{
    GameObject m_gameObject;
    TGAnimatorController m_controller;
    /// <summary>
    /// Length in seconds of the Open clip, used as the delay before switching to OpenIdle; it stays
    /// 0 if that clip does not load.
    /// </summary>
    float m_animLen;
    int m_timerID;
    /// <summary>
    /// Server chest id; -1 until SetBoxData runs, and set back to -1 by Destroy.
    /// </summary>
    int m_boxId = -1;
    public BoxItem(GameObject parent)
    {
        m_gameObject = PubMethod.GetInstanceGObyPath("Npc_Home_TreasureBox", parent);
        m_gameObject.transform.localPosition = Vector3.zero;
        m_gameObject.transform.localScale = new Vector3(2f, 2f, 2f);

        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();

        Animator animator = TGCommonFunc.AddSingleComponent<Animator>(m_gameObject);
        NavMeshObstacle navmeshOb = TGCommonFunc.AddSingleComponent<NavMeshObstacle>(m_gameObject);
        navmeshOb.radius = 0.5f;
        navmeshOb.carving = true;
        BoxCollider boxCollider = TGCommonFunc.AddSingleComponent<BoxCollider>(m_gameObject);
        boxCollider.size = new Vector3(3f, 3f, 3f);

        List<AnimationClip> AnimClips = new List<AnimationClip>();
        foreach (var nameKv in FamilyGodBlessNpcMgr.m_chestAnimNames)
        {
            // Without a resource manager no clip loads and the controller is built from an empty
            // list.
            if (resourceMgr == null) { continue; }

            AnimationClip keyAnim = resourceMgr.GetResourceByPath<AnimationClip>(
                FamilyGodBlessNpcMgr.m_animPre + nameKv.Value);

            if (keyAnim != null)
            {
                AnimClips.Add(keyAnim);

                if (nameKv.Key == (byte)ChestAnimType.Open)
                {
                    m_animLen = keyAnim.length;
                }
            }
        }

        m_controller = new TGAnimatorController(animator, AnimClips, "TemplateController");
    }

    public void SetBoxData(int ID, BoxStatusType status)
    {
        m_boxId = ID;

        if (m_gameObject != null)
        {
            // The name is m_boxName followed by the id, e.g. id 7 gives BlessBox_7.
            // FamilyGodBlessNpcMgr matches and parses this name, so the two formats must stay in
            // step.
            m_gameObject.name = string.Format("{0}{1}", FamilyGodBlessNpcMgr.m_boxName, ID.ToString());
        }

        // Any other status leaves MaxType, which has no entry in the clip table, so PlayAnim only
        // logs an error.
        ChestAnimType animType = ChestAnimType.MaxType;
        if (status == BoxStatusType.Get)
        {
            animType = ChestAnimType.OpenIdle;
        }
        else if (status == BoxStatusType.NotGet)
        {
            animType = ChestAnimType.CloseIdle;
        }

        PlayAnim(animType);
    }

    public int GetId()
    {
        return m_boxId;
    }

    public GameObject Getobj()
    {
        return m_gameObject;
    }

    public void PlayAnim(ChestAnimType animType)
    {
        if (FamilyGodBlessNpcMgr.m_chestAnimNames.ContainsKey((byte)animType))
        {
            if (m_timerID != -1)
            {
                TimerHelper.KillTimer(m_timerID);
                m_timerID = -1;
            }

            // The timer is armed before the clip starts; only Open arms one.
            SetTimer(animType);
            m_controller.play(FamilyGodBlessNpcMgr.m_chestAnimNames[(byte)animType]);
        }
        else
        {
            EldaRaCore.LogError("no animType!  animType : " + animType.ToString());
        }
    }

    void SetTimer(ChestAnimType animType)
    {
        if (animType == ChestAnimType.Open)
        {
            // EndTimer runs after m_animLen seconds to move the chest into its opened idle pose.
            m_timerID = TimerHelper.SetTimer(EndTimer, m_animLen, true);
        }
    }

    void EndTimer()
    {
        // PlayAnim kills the running timer, and since OpenIdle arms none, m_timerID is already -1
        // when the check below runs.
        PlayAnim(ChestAnimType.OpenIdle);

        if (m_timerID != -1)
        {
            TimerHelper.KillTimer(m_timerID);
            m_timerID = -1;
        }
    }

    public void Destroy()
    {
        // Killing the timer first keeps EndTimer from calling PlayAnim after the controller is
        // released below.
        if (m_timerID != -1)
        {
            TimerHelper.KillTimer(m_timerID);
            m_timerID = -1;
        }
        
        if (m_controller != null)
        {
            m_controller.ReleaseAnimatorController();
            m_controller = null;
        }
        
        if (m_gameObject != null)
        {
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }

        m_boxId = -1;
    }
}
