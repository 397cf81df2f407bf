/*
 * An AI-driven lobby player for the mine scene. The constructor asks the character factory to
 * build the pawn asynchronously, and all setup happens inside that callback: the animator and
 * clips, a disabled NavMeshAgent, hidden weapon-bone children, the head UI, the NPC layer and a
 * hidden pickaxe on the right hand. The callback ends by invoking cb. Each update shows the
 * pickaxe only while mining, then runs the base update. Outside the mine it then switches the pawn
 * to Idle when the agent is disabled or the destination has been reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIMinePlayer : LobbyPlayerBase
{
    /// <summary>
    /// Becomes true when the pawn first comes within 0.2 units of the agent destination, so Idle is
    /// applied once per arrival. It is cleared at 0.2 units or more.
    /// </summary>
    private bool m_arrive;
    private GameObject m_pickAxe;
    /// <summary>
    /// Called with this player as the last step of character creation, after every setup step. It
    /// is never called if the factory returns null.
    /// </summary>
    ParaDelegate cb;

    public AIMinePlayer(LobbyPlayerInfo playerInfo, Camera sceneCamera,ParaDelegate _cb)
        : base(playerInfo, sceneCamera)
    {
        cb = _cb;
        if (HeadList == null)
        {
            HeadList = new List<LobbyPlayerHeadUI>();
        }
        m_playerInfo = playerInfo;
        // Everything below runs in the factory callback, so m_pawnObj, m_agent and m_pickAxe stay
        // unset until it fires.
        EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, playerInfo.RoleResName, null, 0, 0, 0, -1, true, true, (obj) =>
        {
            if (null == obj)
            {
                return;
            }
            m_pawnObj = obj as GameObject;
            m_pawnObj.name = playerInfo.ObjName;
            m_pawnObj.transform.position = playerInfo.RoleInitPos;
            m_pawnObj.transform.localScale = Vector3.one;
            m_nameTranform = m_pawnObj.transform.FindChild("POSITION_BLOOD");
            m_skillNameDic = m_playerInfo.SkillToNameMap;
            Animator tAnim = TGCommonFunc.AddSingleComponent<Animator>(m_pawnObj);
            List<AnimationClip> list = new List<AnimationClip>();
            for (int i = 0; i < m_playerInfo.AnimClipNameList.Count; ++i)
            {
                AnimationClip tAin = EldaRaCore.GetIntance().GetResourceMgr()
                    .GetResourceByPath<AnimationClip>(m_playerInfo.AnimClipNameList[i]);
                list.Add(tAin);
            }
            m_tgAnimatorCtr = new TGAnimatorController(tAnim, list, "TemplateController");
            m_agent = TGCommonFunc.AddSingleComponent<NavMeshAgent>(m_pawnObj);
            // The agent starts disabled, and while it stays disabled UpdatePlayer forces Idle on
            // every call.
            m_agent.enabled = false;
            m_agent.speed = 10;
            m_agent.acceleration = ACCELERATION;
            m_agent.angularSpeed = ANGULARSPEED;
            m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            GameObject BoneLeft = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_L");
            GameObject BoneRight = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_R");
            int iChildCount = 0;
            // Deactivates every child of both weapon bones. The pickaxe hangs from the right hand
            // bone instead, so it is not affected.
            if (BoneLeft != null)
            {
                iChildCount = BoneLeft.transform.childCount;
                for (int i = 0; i < iChildCount; i++)
                {
                    BoneLeft.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (BoneRight != null)
            {
                iChildCount = BoneRight.transform.childCount;
                for (int i = 0; i < iChildCount; i++)
                {
                    BoneRight.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            m_headUI = new LobbyPlayerHeadUI(playerInfo, sceneCamera);
            HeadList.Add(m_headUI);
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            if (m_skillNameDic != null)
            {
                if (m_skillNameDic.ContainsKey((int)m_currentSkillID))
                    m_tgAnimatorCtr.play(m_skillNameDic[(int)m_currentSkillID]);
            }
            ResetFashion();
            //设置宠物信息
            SetPetInfo(m_playerInfo.m_petCharacterInfo);
            // Overwrites the ObjName assigned earlier with the player's display name.
            m_pawnObj.name = playerInfo.m_playerName;
            m_arrive = false;

            //将机器人layer设置为NPC
            m_pawnObj.layer = LayerMask.NameToLayer("NPC");
            GameObject rh = TGCommonFunc.GetGameObjectByName(m_pawnObj, "Bip01 R Hand");
            m_pickAxe = PubMethod.GetInstanceGObyPath(MineSysNpcData.m_pickAxe,rh);
            m_pickAxe.transform.localRotation = Quaternion.identity;
            // Starts hidden. UpdatePlayer sets its visibility on every call.
            m_pickAxe.SetActive(false);
            TGCommonFunc.AddSingleComponent<LobbyPawn>(m_pawnObj);
            FinishSetCatcheValue();
            if (cb != null)
            {
                cb.Invoke(this);
            }
        });

    }
    /// <summary>
    /// 刷新玩家
    /// </summary>
    /// <param name="time"></param>
    public override void UpdatePlayer(double time)
    {
        // Visibility follows isMining() on every update, and is set before the base update runs.
        m_pickAxe.SetActive(isMining());
        base.UpdatePlayer(time);

        // While inMine() is true, the method returns before the agent checks, so the current skill
        // is left as it is.
        if (inMine())
        {
            return;
        }

        if (!m_agent.enabled)
        {
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            SetPlayerSkill((int)m_currentSkillID);
            return;
        }
        // Example: 0.1 units away with m_arrive false plays Idle once and sets m_arrive. Later
        // frames at 0.1 do nothing, and moving back out to 0.5 clears the flag.
        if ((m_pawnObj.transform.position - m_agent.destination).magnitude < 0.2f&&!m_arrive)
        {
            
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            SetPlayerSkill((int)m_currentSkillID);
            m_arrive = true;
        }
        else if ((m_pawnObj.transform.position - m_agent.destination).magnitude >= 0.2f)
        {
            m_arrive = false;
        }
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public override void DestroyLobbyPlayer()
    {
       
        // Only delegates to the base cleanup.
        base.DestroyLobbyPlayer();
    }

}
