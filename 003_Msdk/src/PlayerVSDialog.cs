/*
 * Plays a versus intro that shows two players side by side. Show instantiates the dialog prefab
 * and a separate effect camera, fills in names, levels and VIP badges, creates both character
 * models asynchronously at the camera's left and right anchors with an idle animation, and plays
 * the dialog's first Animation clip. A timer set to that clip's length calls the Show callback.
 * Out plays the second clip and, when its timer fires, releases everything through DestroyRes
 * before calling its own callback. DestroyRes also runs at the start of every Show, so calling
 * Show again replaces the previous dialog, camera, models and timers.
 */
using UnityEngine;
using Carriage.UIBasicInterface.View;
using System.Collections.Generic;
using System;
using static GameClient;

public class PlayerVSDialog
{
    const string m_dialogPrefabName = "PVPHeroChooseSys/PlayerVSDialog";
    const string m_dialogCameraPrefabName = "PVPHeroChooseSys/PlayerVSDialogCamera";

    GameObject m_uiParent;
    //界面
    GameObject m_dialogGO;
    //特效摄像机
    GameObject m_dialogCamera;
    //人物
    GameObject m_leftPlayer;
    GameObject m_rightPlayer;
    //人物工厂
    CharacterFactory m_characterFactory;
    //人物动画控制器
    TGAnimatorController m_leftControler;
    TGAnimatorController m_rightControler;

    /// <summary>
    /// -1 means no timer is pending; DestroyRes and AnimationEnd reset the id to this value after
    /// killing a timer.
    /// </summary>
    int m_showTimerId = -1;
    int m_outTimerId = -1;

    Action m_overCall;

    //界面
    UILabel m_leftLevel;
    UILabel m_leftName;

    UILabel m_rightLevel;
    UILabel m_rightName;
    GameObject m_leftVipGo;
    GameObject m_rightVipGo;
    UISpriteLabel m_leftVip;
    UISpriteLabel m_rightVip;

    public PlayerVSDialog(GameObject parent)
    {
        m_uiParent = parent;
        // The factory is kept for the lifetime of this object: it creates the models in Show and
        // destroys them in DestroyRes.
        m_characterFactory = EldaRaCore.GetIntance().GetCharacterFactory();

        m_showTimerId = -1;
        m_outTimerId = -1;
    }

    public GameObject gameObject
    {
        get
        {
            return m_dialogGO;
        }
    }

    public void Show(PlayerVSDialogData left, PlayerVSDialogData right, Action overCall)
    {
        String resLeft = PubMethod.GetRealModelRes(left.resName);
        String resRight = PubMethod.GetRealModelRes(right.resName);
        
        // Clears any previous dialog, camera, models and timers before building new ones, so Show
        // can be called repeatedly.
        DestroyRes();
        m_overCall = overCall;
        m_dialogGO = PubMethod.GetInstanceGObyPath(m_dialogPrefabName, m_uiParent);

        m_leftLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_LeftLevel");
        m_leftName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_LeftName");

        m_rightLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_RightLevel");
        m_rightName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_RightName");
        m_leftVipGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "LeftVip");
        m_leftVip = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_leftVipGo, "VipNum");
        m_rightVipGo = TGCommonFunc.GetGameObjectByName(m_dialogGO, "RightVip");
        m_rightVip = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_rightVipGo, "VipNum");
        m_leftLevel.text = left.level;
        m_leftName.text = left.name;

        m_rightLevel.text = right.level;
        m_rightName.text = right.name;

        // A negative vipLevel, for example -1, hides the badge; 0 and above show it with the
        // number as text.
        m_leftVipGo.SetActive(left.vipLevel >= 0);

        m_leftVip.text = left.vipLevel.ToString();

        m_rightVipGo.SetActive(right.vipLevel >= 0);
        m_rightVip.text = right.vipLevel.ToString();

        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
        m_dialogCamera = (GameObject)GameObject.Instantiate(resourceMgr.GetResourceByPath<GameObject>(m_dialogCameraPrefabName));

        // The camera is kept across scene loads, so it lives until DestroyRes destroys it
        // explicitly.
        GameObject.DontDestroyOnLoad(m_dialogCamera);

        //坐标点
        GameObject leftPos = TGCommonFunc.GetGameObjectByName(m_dialogCamera, "PosLeft");
        GameObject rightPos = TGCommonFunc.GetGameObjectByName(m_dialogCamera, "PosRight");
        // Model creation is asynchronous: the lambda runs when the model is ready and may run
        // after this method returns. A null result leaves m_leftPlayer unset, and no animation is
        // created.
        m_characterFactory.CreateCharacter(
           AssetType.AT_Player,
            resLeft,
            left.fashion,
            left.wingId,
            (int)left.proId,
            left.showFashion,
            left.artifactLv,
            true,
            true,
            (UnityEngine.Object _obj) => {
                if (null == _obj)
                {
                    return;
                }

                m_leftPlayer = _obj as GameObject;
                SetParent(m_leftPlayer, leftPos);
                //-----------------------------------------------
                //创建一个Anim
                List<AnimationClip> clipList;
                clipList = new List<AnimationClip>(2){
                    PubMethod.GetSystemCommonAnimClip(resLeft, "_Panel_Idle")                       
                };
                // The controller gets the single idle clip, and the state played next is named by
                // joining the resolved resource name and the clip suffix, so a resource named X
                // plays X_Panel_Idle.
                m_leftControler = new TGAnimatorController(m_leftPlayer.GetComponent<Animator>(), clipList, "TemplateController");
                m_leftControler.play(resLeft + "_Panel_Idle");


            });

        m_characterFactory.CreateCharacter(
            AssetType.AT_Player,
            resRight,
            right.fashion,
            right.wingId,
            (int)right.proId,
            right.showFashion,
            right.artifactLv,
            true,
            true,
            (UnityEngine.Object _obj) => {
                if (null == _obj)
                {
                    return;
                }

                m_rightPlayer = _obj as GameObject;

                SetParent(m_rightPlayer, rightPos);
                //-----------------------------------------------
                //创建一个Anim
                List<AnimationClip> clipList;
                clipList = new List<AnimationClip>(2){
                    PubMethod.GetSystemCommonAnimClip(resRight, "_Panel_Idle")                       
                };
                m_rightControler = new TGAnimatorController(m_rightPlayer.GetComponent<Animator>(), clipList, "TemplateController");
                m_rightControler.play(resRight + "_Panel_Idle");
            });

        // The dialog prefab's Animation component holds the entrance clip first and the exit clip
        // second. Show plays index 0 and Out plays index 1.
        m_animation = m_dialogGO.GetComponent<Animation>();

        int clipCount = m_animation.GetClipCount();
       
        m_animationStates = new AnimationState[clipCount];

        int i = 0;
        // Copies the states in the order the Animation component enumerates them, which fixes
        // which clip counts as the entrance and which as the exit.
        foreach (AnimationState state in m_animation)
        {
            m_animationStates[i] = state;
            i++;
        }

        m_animation.Play(m_animationStates[0].clip.name);

        // The timer length equals the entrance clip's length, so AnimationEnd fires when the
        // entrance finishes.
        m_showTimerId = TimerHelper.SetTimer(AnimationEnd, m_animationStates[0].clip.length);
        
    }

    /// <summary>
    /// Clears the show timer id so Out can tell that the entrance has finished, then calls the Show
    /// callback if one was given.
    /// </summary>
    void AnimationEnd()
    {
        TimerHelper.KillTimer(m_showTimerId);
        m_showTimerId = -1;
        if (m_overCall != null)
        {
            m_overCall();
        }
    }

    Animation m_animation;
    AnimationState[] m_animationStates;
    /// <summary>
    /// If the entrance is still running, its timer is killed and its callback dropped, so the Show
    /// callback never fires once Out has been called early. The exit timer is stored in
    /// m_showTimerId, which lets DestroyRes cancel it too.
    /// </summary>
    public void Out(Action overCall)
    {
        if (m_showTimerId != -1)
        {
            Debug.Log("PlayerVSDialog.Show() is not end");
            TimerHelper.KillTimer(m_showTimerId);
            m_showTimerId = -1;
            m_overCall = null;
        }

        // With no Animation component, or with fewer than two clips, nothing plays, DestroyRes is
        // not run and overCall is not called. The m_animation null test also covers Out being
        // called before any Show.
        if (m_animation != null && m_animationStates.Length > 1)
        {
            m_animation.Play(m_animationStates[1].clip.name);
            m_showTimerId = TimerHelper.SetTimer(() => {
                DestroyRes();
                if (overCall != null)
                {
                    overCall();
                }
            }, m_animationStates[1].clip.length);
        }

    }

    /// <summary>
    /// Kills both timers, destroys the dialog and camera immediately and hands both models back to
    /// the factory. It then clears the references so a later Show starts clean.
    /// </summary>
    public void DestroyRes()
    {
        TimerHelper.KillTimer(m_showTimerId);
        m_showTimerId = -1;
        TimerHelper.KillTimer(m_outTimerId);
        m_outTimerId = -1;

        if (m_dialogGO != null)
        {
            GameObject.DestroyImmediate(m_dialogGO);
            m_dialogGO = null;
        }
        if (m_dialogCamera != null)
        {
            GameObject.DestroyImmediate(m_dialogCamera);
            m_dialogCamera = null;
        }
        if (m_characterFactory != null)
        {
            m_characterFactory.DestroyGameObject(m_leftPlayer);
            m_characterFactory.DestroyGameObject(m_rightPlayer);
            m_leftPlayer = null;
            m_rightPlayer = null;
            m_leftControler = null;
            m_rightControler = null;
        }
    }

    /// <summary>
    /// Attaches go under parent when one is given and resets its local position, rotation and
    /// scale, so the model takes the anchor's placement exactly. With a null parent only the local
    /// transform is reset.
    /// </summary>
    void SetParent(GameObject go, GameObject parent)
    {
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }
}

public class PlayerVSDialogData
{
    public EPlayerProfession proId;
    /// <summary>
    /// Resolved through PubMethod.GetRealModelRes before use; the resolved name is also the prefix
    /// of the idle clip name.
    /// </summary>
    public String resName;
    public String name;
    public String level;
    public PlayerFashion fashion;
    public int wingId;
    public byte showFashion;
    /// <summary>
    /// Negative values hide the VIP badge in Show.
    /// </summary>
    public int vipLevel;
    public int artifactLv;
    public string family_name_;
}


public class PlayerVSDilalogUI
{

}
