/*
 * Builds and drives the player avatars in a lobby scene, each made of a character object, a
 * NavMeshAgent, an animator controller, a head UI and an optional pet. The abstract base holds the
 * shared state and the movement and appearance logic. Two subclasses build the character
 * asynchronously and fill that state inside the factory callback: one is steered by local input,
 * the other wanders between shared AI nodes. Until the callback runs, requested transforms,
 * fashion and pet data are only stored; FinishSetCatcheValue and the callback apply them later.
 * Moving goes through DoSetPlayerPos, which enables the agent and plays Run, and each subclass's
 * per-frame UpdatePlayer switches back to Idle on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

//玩家基类
public abstract class LobbyPlayerBase
{
    /// <summary>
    /// These values are applied to each pawn's NavMeshAgent in the creation callbacks; at 1200
    /// acceleration the agent reaches speed 10 in about 10 / 1200 ≈ 0.008 seconds.
    /// </summary>
    public const float SPEED = 10.0f;
    public const float ACCELERATION = 1200.0f;
    public const float ANGULARSPEED = 4000.0f;

    /// <summary>
    /// Receives the position from SetLocalPlayerPosNoMove when no pawn exists yet.
    /// </summary>
    protected Vector3 postition = Vector3.zero;
    /// <summary>
    /// Holds the pawn's "POSITION_BLOOD" child; LateUpdatePlayer passes its position to the head UI
    /// every frame, and the null check there covers pawns without that child.
    /// </summary>
    protected Transform m_nameTranform;
    protected GameObject m_pawnObj;
    protected NavMeshAgent m_agent;
    protected LobbyPlayerHeadUI m_headUI;
    /// <summary>
    /// Serves as the player's state as well as its animation: inMine and isMining test it to block
    /// input and per-frame movement.
    /// </summary>
    protected LobbyPlayerInfo.PlayerSkill m_currentSkillID;
    public LobbyPlayerInfo m_playerInfo;
    /// <summary>
    /// Maps skill ids to animation names; DestroyLobbyPlayer passes each name to ReleaseResource.
    /// </summary>
    protected Dictionary<int, string> m_skillNameDic;
    protected TGAnimatorController m_tgAnimatorCtr;
    /// <summary>
    /// Each subclass constructor creates this list and its callback adds the one head UI it builds;
    /// ChangeTitleLabel walks it.
    /// </summary>
    protected List<LobbyPlayerHeadUI> HeadList;
    /// <summary>
    /// Records the pawn position at the end of the previous UpdatePlayer; an equal current position
    /// means the pawn did not move during the frame.
    /// </summary>
    public Vector3 lastPos;
    /// <summary>
    /// Stays null while a new pet is still being created asynchronously by SetPetInfo.
    /// </summary>
    protected PetCharacter m_petCharacter;
    /// <summary>
    /// Holds a transform requested before the pawn existed, until FinishSetCatcheValue applies it.
    /// </summary>
    private Transform m_catcheTransform = null;
    /// <summary>
    /// Both base constructors are empty; the subclasses do all setup inside their creation
    /// callbacks.
    /// </summary>
    public LobbyPlayerBase(LobbyPlayerInfo playerInfo, Camera sceneCamera)
    {
    }
    public LobbyPlayerBase(LobbyPlayerInfo playerInfo, Camera sceneCamera, Vector3 localPlayerPos)
    {
    }

    public LobbyPlayerInfo.PlayerSkill CurrentSkillID
    {
        get { return m_currentSkillID; }
    }

    public string ObjName
    {
        get { return m_pawnObj.name; }
    }
    /// <summary>
    /// Call after the pawn exists to reapply head UI, pet and any pending transform; if no
    /// transform was stored, SetPlayerTransform returns at once on null.
    /// </summary>
    public void FinishSetCatcheValue()
    {
        RefreshHeadUI(m_playerInfo);
        SetPetInfo(m_playerInfo.m_petCharacterInfo);
        SetPlayerTransform(m_catcheTransform);
    }
    /// <summary>
    /// Replaces the pet: the old pet's position and rotation are captured before it is destroyed
    /// and handed to the new one, so the replacement appears where the old one stood. A null info
    /// only removes the pet; with no pawn yet, the info is stored and the creation callback builds
    /// the pet.
    /// </summary>
    public void SetPetInfo(PetCharacterInfo petCharacterInfo)
    {
        m_playerInfo.m_petCharacterInfo = petCharacterInfo;

        PosAndRotation pandr = null;
        if (m_petCharacter != null)
        {
            pandr = m_petCharacter.GetPosAndRotation();
            m_petCharacter.Destroy();
            m_petCharacter = null;
        }
        if (m_pawnObj != null && petCharacterInfo != null)
        {
            // Creation is asynchronous, so m_petCharacter stays null until the
            // callback runs.
            PetFactory.CreatePetGo(m_playerInfo.m_petCharacterInfo, delegate(GameObject petGo)
            {
                m_petCharacter = new PetCharacter(m_playerInfo.m_petCharacterInfo, petGo);
                m_petCharacter.SetFollowTarget(m_pawnObj.transform);
                if (pandr != null)
                {
                    m_petCharacter.SetPosAndRotation(pandr);
                }
            });
        }
    }

    /// <summary>
    /// Replaces m_playerInfo with the given object, so later SetFashion and SetColor write into
    /// this new instance.
    /// </summary>
    public void RefreshHeadUI(LobbyPlayerInfo playerInfo)
    {
        m_playerInfo = playerInfo;
        if (m_headUI != null)
        {
            m_headUI.Refresh(playerInfo);
        }
    }
    
    public void PlayerHeadLabelInfo(string label)
    {
        m_headUI.SetLabelInfo(label);
    }
    
    public void IsFighting(bool isFight)
    {
        m_headUI.IsFighting(isFight);
    }

    public void SetHeadUIActive(bool active)
    {
        if (null != m_headUI)
        {
            m_headUI.SetActive(active);
        }
    }

    /// <summary>
    /// Showing also replays the animation for m_currentSkillID, so the reactivated pawn plays its
    /// current state again; the pet is shown or hidden together with the pawn.
    /// </summary>
    public void ShowPlayerAndUI(bool show)
    {
        SetHeadUIActive(show);
        if (null != m_pawnObj)
        {
            m_pawnObj.SetActive(show);
        }

        if(show)
        {
            SetPlayerSkill((int)m_currentSkillID);
        }

        if (m_petCharacter != null)
            m_petCharacter.SetActive(show);
    }

    /// <summary>
    /// Returns Vector3.zero until the asynchronous creation has produced the pawn.
    /// </summary>
    public Vector3 GetPlayerPos()
    {
        if (null == m_pawnObj)
        {
            return Vector3.zero;
        }

        return m_pawnObj.transform.position;
    }


    public GameObject gameObject
    {
        get { return m_pawnObj; }
    }
    

    /// <summary>
    /// A null transform is ignored; before creation the transform is kept for FinishSetCatcheValue,
    /// and once applied the pending one is cleared.
    /// </summary>
    public void SetPlayerTransform(Transform transform)
    {
        if (null == transform)
        {
            return;
        }
        if (null == m_pawnObj)
        {
            m_catcheTransform = transform;
            return;
        }
        m_pawnObj.transform.position = transform.position;
        m_pawnObj.transform.rotation = transform.rotation;

        m_catcheTransform = null;
    }
    
    /// <summary>
    /// Changes state only when the id has an animation name; an unknown id leaves m_currentSkillID
    /// and the animation as they are.
    /// </summary>
    public virtual void SetPlayerSkill(int skillID)
    {
        if (null != m_skillNameDic && m_skillNameDic.ContainsKey(skillID))
        {
            m_currentSkillID = (LobbyPlayerInfo.PlayerSkill)skillID;
            m_tgAnimatorCtr.play(m_skillNameDic[skillID]);
        }
    }
    
    /// <summary>
    /// Does nothing while the pawn is missing or inactive in the hierarchy. The agent is re-enabled
    /// here because teleports and input release turn it off, and an exception from SetDestination
    /// is logged rather than thrown.
    /// </summary>
    public void DoSetPlayerPos(Vector3 targetpos)
    {
        if (null != m_pawnObj && m_pawnObj.activeInHierarchy)
        {
            if (!m_agent.enabled)
            {
                m_agent.enabled = true;
            }
            try
            {
                m_agent.SetDestination(targetpos);
            }
            catch (System.Exception e)
            {
                EldaRaCore.LogError(e.ToString());
            }

            // The guard keeps repeated calls, such as the per-frame ones from UpdatePlayer, from
            // restarting the Run animation.
            if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Run)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Run;
                SetPlayerSkill((int)m_currentSkillID);
            }
        }
    }  
    
    /// <summary>
    /// Teleports without pathing: the agent is disabled so it stops steering toward its old
    /// destination, and the subclass UpdatePlayer then sees it disabled and plays Idle. The pet is
    /// moved near the player only when the jump exceeds 0.1 units: a shift of 0.05 leaves it alone,
    /// while a shift of 3 places it around the target.
    /// </summary>
    public void SetLocalPlayerPosNoMove(Vector3 pos)
    {
        bool bMove = false;
        if(m_pawnObj)
        {
            bMove = (m_pawnObj.transform.position - pos).magnitude > 0.1f;
        }

        if (null != m_agent)
        {
            m_agent.enabled = false;
        }
        if (null != m_pawnObj)
        {
            m_pawnObj.transform.position = pos;
        }
        else
        {
            postition = pos;
        }

        if (bMove && m_petCharacter != null)
            m_petCharacter.SetPos(m_petCharacter.GeneratePosAroundTarget(), null);
    }

    public virtual void UpdatePlayer(double time)
    {
    }

    /// <summary>
    /// The head UI follows the name anchor's position, and the pet's name label is refreshed.
    /// </summary>
    public void LateUpdatePlayer(double time)
    {
        if (m_headUI != null && m_nameTranform != null)
        {
            m_headUI.UpdateHeadUI(m_nameTranform.position);
        }

        if (m_petCharacter != null)
            m_petCharacter.RefreshNamePos();
    }

    /// <summary>
    /// Releases the animator controller, destroys the pawn (which takes its agent component with
    /// it, so only the reference is cleared), destroys the head UI, releases every animation
    /// resource named in m_skillNameDic and destroys the pet.
    /// </summary>
    public virtual void DestroyLobbyPlayer()
    {
        if (m_tgAnimatorCtr != null)
        {
            m_tgAnimatorCtr.ReleaseAnimatorController();
            m_tgAnimatorCtr = null;
        }
        if (null != m_pawnObj)
        {
            GameObject.Destroy(m_pawnObj);
            m_pawnObj = null;
        }
        if (null != m_headUI)
        {
            m_headUI.DestroyHeadUI();
            m_headUI = null;
        }
        if (null != m_skillNameDic)
        {
            foreach (var item in m_skillNameDic)
            {
                EldaRaCore.GetIntance().GetResourceMgr().ReleaseResource(item.Value);
            }
            m_skillNameDic = null;
        }
        m_agent = null;
        if (m_petCharacter != null)
        {
            m_petCharacter.Destroy();
            m_petCharacter = null;
        }
    }

    /// <summary>
    /// Stores all appearance values and rebuilds the outfit; before the pawn exists ResetFashion
    /// returns early, and the creation callback applies the stored values later.
    /// </summary>
    public void SetFashion(int fashionId, int wingId, byte hairPlantId, int customHairColor, byte bodyPlantId, int customBodyColor, byte showFashion)
    {
        m_playerInfo.fashionId = fashionId;
        m_playerInfo.wingId = wingId;
        m_playerInfo.hairPlantId = hairPlantId;
        m_playerInfo.customHairColor = customHairColor;
        m_playerInfo.bodyPlantId = bodyPlantId;
        m_playerInfo.customBodyColor = customBodyColor;
        m_playerInfo.showFashion = showFashion;
        ResetFashion();
    }

    /// <summary>
    /// Sends this player's id with the new title to every head UI in HeadList.
    /// </summary>
    public void ChangeTitleLabel(string titleName)
    {
        for (int i = 0; i < HeadList.Count; i++)
        {
            HeadList[i].ChangeTitleName(m_playerInfo.m_playerID, titleName);
        }
    }

    /// <summary>
    /// A showFashion of 1 turns fashion display on, and any other value turns it off.
    /// </summary>
    protected void ResetFashion()
    {
        if (null == m_pawnObj)
            return;
        PubMethod.SetPlayerFashion(m_playerInfo.showFashion == 1,
            m_playerInfo.fashionId,
            m_playerInfo.wingId,
            m_playerInfo.hairPlantId,
            m_playerInfo.customHairColor,
            m_playerInfo.bodyPlantId,
            m_playerInfo.customBodyColor,
            (byte)m_playerInfo.m_playerType,
            m_pawnObj); 
    }

    /// <summary>
    /// Recolors hair and body without rebuilding the outfit; colors are applied only while
    /// showFashion is 1, and otherwise they wait in m_playerInfo for the next ResetFashion.
    /// </summary>
    public void SetColor(byte hairPlantId, int customHairColor, byte bodyPlantId, int customBodyColor)
    {
        m_playerInfo.hairPlantId = hairPlantId;
        m_playerInfo.customHairColor = customHairColor;
        m_playerInfo.bodyPlantId = bodyPlantId;
        m_playerInfo.customBodyColor = customBodyColor;
        ResetColor();
    }

    /// <summary>
    /// For each model part returned for the current fashion and colors, sets that part's color on
    /// the pawn.
    /// </summary>
    private void ResetColor()
    {
        if (m_playerInfo.showFashion == 1)
        {
            List<PlayerModelData> playerModelDatas = PubMethod.GetRemoteModelDatas(m_playerInfo.fashionId, 
                (byte)m_playerInfo.m_playerType, m_playerInfo.bodyPlantId, m_playerInfo.customBodyColor, m_playerInfo.hairPlantId, m_playerInfo.customHairColor);
            if (null != playerModelDatas)
                for (int i = 0; i < playerModelDatas.Count; i++)
                {
                    PubMethod.SetModelPartColor(m_pawnObj, playerModelDatas[i].PartName, playerModelDatas[i].Color);
                }
        }
    }

    /// <summary>
    /// True in the three mining states; LocalLobbyPlayer shows the pick axe in these.
    /// </summary>
    protected bool isMining()
    {
        return m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore;
    }

    /// <summary>
    /// Covers the mining states plus Dead and Win; local input and local UpdatePlayer return early
    /// in all of them, so Idle or Run cannot override these animations.
    /// </summary>
    protected bool inMine()
    {
        return m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Dead ||
            m_currentSkillID == LobbyPlayerInfo.PlayerSkill.Win;
    }
}

/// <summary>
/// Player controlled on this device, either by a joystick direction, by direction buttons or by a
/// tap target. An optional rectangle clamp applies, and a ground marker shows the tap target.
/// </summary>
public class LocalLobbyPlayer : LobbyPlayerBase
{
    private bool m_bLocalPlayer;
    private GameObject m_indicatorObj;
    private GameObject m_pickAxe;
    /// <summary>
    /// The held input direction; while it is non-zero, UpdatePlayer steers the agent a step ahead
    /// along it every frame, and zero means no held input.
    /// </summary>
    private Vector3 m_dir = Vector3.zero;

    private LobbyPawn m_lobbyPawn = null;

    /// <summary>
    /// Creation is asynchronous, and _cb receives this player only after the pawn is fully built;
    /// if the factory returns null, the player has no pawn and _cb is never called.
    /// </summary>
    public LocalLobbyPlayer(LobbyPlayerInfo playerInfo, Camera sceneCamera, Vector3 localPlayerPos, ParaDelegate _cb)
        : base(playerInfo, sceneCamera, localPlayerPos)
    {
        if (HeadList == null)
        {
            HeadList = new List<LobbyPlayerHeadUI>();
        }
        m_playerInfo = playerInfo;
        EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, playerInfo.RoleResName, null, 0, 0, 0, -1, true, true, delegate(Object _obj)
        {
            if (null == _obj)
            {
                return;
            }

            m_pawnObj = _obj as GameObject;

            m_pawnObj.name = m_playerInfo.ObjName;
            m_pawnObj.transform.position = m_playerInfo.RoleInitPos;
            m_pawnObj.transform.localScale = Vector3.one;

            m_nameTranform = m_pawnObj.transform.FindChild("POSITION_BLOOD");

            m_skillNameDic = m_playerInfo.SkillToNameMap;

            Animator animator = TGCommonFunc.AddSingleComponent<Animator>(m_pawnObj);
            List<AnimationClip> clips = new List<AnimationClip>();
            for (int i = 0; i < m_playerInfo.AnimClipNameList.Count; i++)
            {
                AnimationClip animationclip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(m_playerInfo.AnimClipNameList[i]);
                clips.Add(animationclip);
            }

            m_tgAnimatorCtr = new TGAnimatorController(animator, clips, "TemplateController");
            m_agent = TGCommonFunc.AddSingleComponent<NavMeshAgent>(m_pawnObj);
            // The agent starts disabled and stays off until DoSetPlayerPos or an input method
            // enables it.
            m_agent.enabled = false;
            m_agent.speed = SPEED;
            m_agent.acceleration = ACCELERATION;
            m_agent.angularSpeed = ANGULARSPEED;
            m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            GameObject weaponL = null;
            GameObject weaponR = null;
            weaponL = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_L");
            weaponR = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_R");
            // Every child object under both weapon bones is hidden.
            int childcount = 0;
            if (weaponL != null)
            {
                childcount = weaponL.transform.childCount;
                for (int i = 0; i < childcount; i++)
                {
                    weaponL.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (weaponR != null)
            {
                childcount = weaponR.transform.childCount;
                for (int i = 0; i < childcount; i++)
                {
                    weaponR.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            m_headUI = new LobbyPlayerHeadUI(m_playerInfo, sceneCamera);
            HeadList.Add(m_headUI);

            // The initial Idle is set directly with the same guard SetPlayerSkill uses.
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            if (null != m_skillNameDic && m_skillNameDic.ContainsKey((int)m_currentSkillID))
            {
                m_tgAnimatorCtr.play(m_skillNameDic[(int)m_currentSkillID]);
            }

            // Fashion and pet values stored before the pawn existed are applied here.
            ResetFashion();

            SetPetInfo(m_playerInfo.m_petCharacterInfo);

            // Overrides RoleInitPos: a position of length 0.1 or less, for example (0.05, 0, 0),
            // puts the pawn at the origin instead.
            if (localPlayerPos.magnitude > 0.1)
            {
                m_pawnObj.transform.position = localPlayerPos;
            }
            else
            {
                m_pawnObj.transform.position = Vector3.zero;
            }

            m_dir = Vector3.zero;

            //添加刚体
            Rigidbody rigidbody = TGCommonFunc.AddSingleComponent<Rigidbody>(m_pawnObj);
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;

            //添加胶囊体
            CapsuleCollider capsule = TGCommonFunc.AddSingleComponent<CapsuleCollider>(m_pawnObj);
            capsule.isTrigger = true;

            m_lobbyPawn = TGCommonFunc.AddSingleComponent<LobbyPawn>(m_pawnObj);

            // The landmark marker keeps its own height and takes the pawn's x and z, and it stays
            // hidden until SetPlayerPos moves it.
            Object indidgameobject = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Object>("ParticleUIPrefab/FX_Landmark");
            if (indidgameobject != null)
            {
                m_indicatorObj = Object.Instantiate(indidgameobject) as GameObject;
                m_indicatorObj.transform.position = new Vector3(m_pawnObj.transform.position.x,
                    m_indicatorObj.transform.position.y, m_pawnObj.transform.position.z);
            }
            else
            {
                GameClient.game_client_.errorLog("ParticleUIPrefab/FX_Landmark  Object is Not Found");
            }

            ShowIndicator(false);

            // The pick axe is instantiated under the right hand bone and stays hidden until
            // SetPlayerSkill enters a mining state.
            GameObject hand = TGCommonFunc.GetGameObjectByName(m_pawnObj, "Bip01 R Hand");
            if (hand != null)
            {
                m_pickAxe = PubMethod.GetInstanceGObyPath(MineSysNpcData.m_pickAxe, hand);
            }
            if (m_pickAxe != null)
            {
                m_pickAxe.transform.localRotation = Quaternion.identity;
                m_pickAxe.SetActive(false);
            }

            m_pawnObj.transform.position += new Vector3(0.001f, 0.00f, 0.00f);
            // The area clamp is off by default.
            m_noPass = false;

            if (_cb != null)
                _cb(this);
        });
    }

    /// <summary>
    /// When true, SetPlayerPos targets and held-direction steps are clamped into the rectangle set
    /// by NoPassAreaX and NoPassAreaY.
    /// </summary>
    bool m_noPass = false;
    public bool NoPass
    {
        set
        {
            m_noPass = value;
        }
    }

    /// <summary>
    /// Holds the min in x and max in y of the allowed world x range; with (-5, 5), a target x of 8
    /// becomes 5.
    /// </summary>
    Vector2 m_noPassAreaX;
    public Vector2 NoPassAreaX
    {
        set
        {
            m_noPassAreaX = value;
        }
    }

    /// <summary>
    /// Holds the min in x and max in y of the allowed world z range, not world y.
    /// </summary>
    Vector2 m_noPassAreaY;
    public Vector2 NoPassAreaY
    {
        set
        {
            m_noPassAreaY = value;
        }
    }

    /// <summary>
    /// While a direction is held (squared length above 0.1, about 0.32 long), the destination is
    /// placed 40 * deltaTime along it: with direction (1, 0, 0) and deltaTime 0.02, that is 0.8
    /// units ahead, rebuilt each frame. Otherwise, once within 0.1 of the destination, the player
    /// returns to Idle and hides the marker.
    /// </summary>
    public override void UpdatePlayer(double time)
    {
        base.UpdatePlayer(time);
        if (inMine())
        {
            return;
        }
        if (null == m_agent)
        {
            return;
        }
        if (!m_agent.enabled)
        {
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            SetPlayerSkill((int)m_currentSkillID);
            return;
        }

        if (m_dir.sqrMagnitude > 0.1f)
        {
            Vector3 newPos = m_pawnObj.transform.position + m_dir * 40 * Time.deltaTime;
            if (m_noPass)
            {
                newPos.x = Mathf.Clamp(newPos.x, m_noPassAreaX.x, m_noPassAreaX.y);
                newPos.z = Mathf.Clamp(newPos.z, m_noPassAreaY.x, m_noPassAreaY.y);
            }
            DoSetPlayerPos(newPos);
        }
        else if ((m_pawnObj.transform.position - m_agent.destination).magnitude <= 0.1f)
        {
            // Switches to Idle when another state is playing, or replays Idle when already Idle
            // but stationary since the last frame.
            if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Idle || lastPos == m_pawnObj.transform.position)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
                SetPlayerSkill((int)m_currentSkillID);

                ShowIndicator(false);
            }
        }
        lastPos = m_pawnObj.transform.position;
    }

    /// <summary>
    /// Adds showing the pick axe on entering a mining state; this override does not hide it.
    /// </summary>
    public override void SetPlayerSkill(int skillID)
    {
        base.SetPlayerSkill(skillID);
        if (m_pickAxe != null)
        {
            if (isMining() && !m_pickAxe.activeSelf)
                m_pickAxe.SetActive(true);
        }
    }

    /// <summary>
    /// A zero vector means the joystick was released: Idle plays and the agent is turned off,
    /// unless Idle was already playing. Any other vector enables the agent, hides the tap marker
    /// and plays Run, and the vector becomes m_dir for UpdatePlayer.
    /// </summary>
    public void SetEasyTouchInput(Vector3 movePos)
    {
        if (inMine())
        {
            return;
        }

        if (Vector3.zero == movePos)
        {
            if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Idle)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
                SetPlayerSkill((int)m_currentSkillID);

                m_agent.enabled = false;
            }
        }
        else
        {
            m_agent.enabled = true;
            ShowIndicator(false);
            if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Run)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Run;
                SetPlayerSkill((int)m_currentSkillID);
            }
            
        }
        m_dir = movePos;
    }

    /// <summary>
    /// Does the same for direction buttons, with AbsDir.MAX meaning no direction; buttons of other
    /// types are ignored.
    /// </summary>
    public void SetPlayerInput(GameBtnDatas btnData)
    {
        if (inMine())
        {
            return;
        }

        if (btnData.m_btnType == BtnType.DirType)
        {
            if (btnData.m_dir == AbsDir.MAX)
            {
                if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Idle)
                {
                    m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
                    SetPlayerSkill((int)m_currentSkillID);

                    m_agent.enabled = false;
                }
            }
            else
            {
                m_agent.enabled = true;
                ShowIndicator(false);
                if (m_currentSkillID != LobbyPlayerInfo.PlayerSkill.Run)
                {
                    m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Run;
                    SetPlayerSkill((int)m_currentSkillID);
                }

            }
            m_dir = AbsDirMgr.GetVec3ByAbsDir(btnData.m_dir);
        }
    }

    /// <summary>
    /// Moves toward a tapped point, clamped into the area when m_noPass is set, and places the
    /// marker at the agent's destination. m_dir is cleared so held-direction steering does not
    /// overwrite the tap target.
    /// </summary>
    public void SetPlayerPos(Vector3 targetpos)
    {
        if (inMine())
        {
            return;
        }

        if (m_noPass)
        {
            targetpos.x = Mathf.Clamp(targetpos.x, m_noPassAreaX.x, m_noPassAreaX.y);
            targetpos.z = Mathf.Clamp(targetpos.z, m_noPassAreaY.x, m_noPassAreaY.y);
        }

        DoSetPlayerPos(targetpos);

        if (null != m_indicatorObj && null != m_agent)
        {
            m_indicatorObj.transform.position = m_agent.destination;
            if (!m_indicatorObj.activeSelf)
            {
                ShowIndicator(true);
            }
            // When the marker's particle time has reached 1 second, it is reset and the marker
            // toggled off and on so the effect plays from the start for the new tap.
            if (null != m_indicatorObj.particleSystem && m_indicatorObj.particleSystem.time >= 1)
            {
                m_indicatorObj.particleSystem.time = 0;
                ShowIndicator(false);
                ShowIndicator(true);
            }
        }

        m_dir = Vector3.zero;
    }

    public LobbyPawn GetLobbyPawn()
    {
        return m_lobbyPawn;
    }

    public void SetForceType(EHuLaoCamp camp)
    {
        m_headUI.SetForceType(camp);
    }


    /// <summary>
    /// Quietly does nothing when the marker prefab was not found.
    /// </summary>
    void ShowIndicator(bool show)
    {
        if(null == m_indicatorObj)
        {
            return;
        }
        m_indicatorObj.SetActive(show);
    }

    /// <summary>
    /// The marker was instantiated without a parent, so it is destroyed separately from the pawn.
    /// </summary>
    public override void DestroyLobbyPlayer()
    {
        base.DestroyLobbyPlayer();

        if (null != m_indicatorObj)
        {
            GameObject.Destroy(m_indicatorObj);
            m_indicatorObj = null;
        }
    }
}

/// <summary>
/// AI player that walks between the nodes of LobbyPlayerInfo.m_playerAINode, each time picking a
/// node other than its current one and aiming within ±2 units of it on x and z.
/// </summary>
public class AILobbyPlayer : LobbyPlayerBase
{
    /// <summary>
    /// Holds the index of the node the player last moved to.
    /// </summary>
    int m_posIndex;
    /// <summary>
    /// Holds the handle of the pending move timer, or -1 when none is pending.
    /// </summary>
    int m_timeID;
    /// <summary>
    /// Set on the first UpdatePlayer frame near the destination and cleared by each new move.
    /// </summary>
    bool m_arrive = false; 
    Dictionary<int, Vector3> m_playerAINode;
    List<int> m_nextNodeList;

    ParaDelegate cb;

    /// <summary>
    /// Mirrors the local player's setup but keeps RoleInitPos and ends by resetting the AI node
    /// state before calling _cb.
    /// </summary>
    public AILobbyPlayer(LobbyPlayerInfo playerInfo, Camera sceneCamera, ParaDelegate _cb)
        : base(playerInfo, sceneCamera)
    {
        cb = _cb;
        if (HeadList == null)
        {
            HeadList = new List<LobbyPlayerHeadUI>();
        }
        m_playerInfo = playerInfo;
        EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, playerInfo.RoleResName, null, 0, 0, 0, -1, true, true, delegate(Object _obj)
        {
            if (null == _obj)
            {
                return;
            }

            m_pawnObj = _obj as GameObject;

            m_pawnObj.name = playerInfo.ObjName;
            m_pawnObj.transform.position = playerInfo.RoleInitPos;
            m_pawnObj.transform.localScale = Vector3.one;

            m_nameTranform = m_pawnObj.transform.FindChild("POSITION_BLOOD");

            m_skillNameDic = m_playerInfo.SkillToNameMap;

            Animator animator = TGCommonFunc.AddSingleComponent<Animator>(m_pawnObj);
            List<AnimationClip> clips = new List<AnimationClip>();
            for (int i = 0; i < m_playerInfo.AnimClipNameList.Count; i++)
            {
                AnimationClip animationclip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(m_playerInfo.AnimClipNameList[i]);
                clips.Add(animationclip);
            }

            m_tgAnimatorCtr = new TGAnimatorController(animator, clips, "TemplateController");
            m_agent = TGCommonFunc.AddSingleComponent<NavMeshAgent>(m_pawnObj);
            m_agent.enabled = false;
            m_agent.speed = SPEED;
            m_agent.acceleration = ACCELERATION;
            m_agent.angularSpeed = ANGULARSPEED;
            m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            GameObject weaponL = null;
            GameObject weaponR = null;
            weaponL = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_L");
            weaponR = TGCommonFunc.GetGameObjectByName(m_pawnObj, "WeaponBone_R");
            int childcount = 0;
            if (weaponL != null)
            {
                childcount = weaponL.transform.childCount;
                for (int i = 0; i < childcount; i++)
                {
                    weaponL.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (weaponR != null)
            {
                childcount = weaponR.transform.childCount;
                for (int i = 0; i < childcount; i++)
                {
                    weaponR.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            m_headUI = new LobbyPlayerHeadUI(playerInfo, sceneCamera);
            HeadList.Add(m_headUI);

            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            if (null != m_skillNameDic && m_skillNameDic.ContainsKey((int)m_currentSkillID))
            {
                m_tgAnimatorCtr.play(m_skillNameDic[(int)m_currentSkillID]);
            }

            ResetFashion();

            SetPetInfo(m_playerInfo.m_petCharacterInfo);

            // The list must exist before ResetAINode, which clears it.
            m_nextNodeList = new List<int>();
            ResetAINode();

            if (cb != null)
                cb(this);
        });
    }

    /// <summary>
    /// Cancels any pending move, clears the arrival flag, reloads the node table from the static
    /// LobbyPlayerInfo field, picks a random starting node index and empties the candidate list.
    /// </summary>
    public void ResetAINode()
    {
        TimerHelper.KillTimer(m_timeID);
        m_timeID = -1;
        m_arrive = false;

        m_playerAINode = LobbyPlayerInfo.m_playerAINode;
        m_posIndex = Random.Range(0, m_playerAINode.Count - 1);
        m_nextNodeList.Clear();
    }
    /// <summary>
    /// Schedules MoveNext from the current node after a delay drawn from 25 to 30 seconds, stored
    /// in m_timeID so StopAI and ResetAINode can cancel it.
    /// </summary>
    void SetMoveEvent()
    {
        //设置定时间隔动作
        m_timeID = TimerHelper.SetTimer((TimerFunctionDelegate)delegate()
            {
                MoveNext(m_posIndex);
            }, Random.Range(25f, 30f));
    }

    /// <summary>
    /// Cancels the pending move; any destination already set is kept.
    /// </summary>
    public void StopAI()
    {
        TimerHelper.KillTimer(m_timeID);
        m_timeID = -1;
    }

    /// <summary>
    /// Needs the pawn and agent from the creation callback. Within 0.2 of the destination, the
    /// first frame plays Idle and sets m_arrive, and later frames replay Idle only while the pawn
    /// stands still.
    /// </summary>
    public override void UpdatePlayer(double time)
    {
        if (!m_agent.enabled)
        {
            m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
            SetPlayerSkill((int)m_currentSkillID);
        }
        else if ((m_pawnObj.transform.position - m_agent.destination).magnitude < 0.2f)
        {
            if (!m_arrive)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
                SetPlayerSkill((int)m_currentSkillID);
                m_arrive = true;
            }
            else if(lastPos == gameObject.transform.position)
            {
                m_currentSkillID = LobbyPlayerInfo.PlayerSkill.Idle;
                SetPlayerSkill((int)m_currentSkillID);
            }
        }
        base.UpdatePlayer(time);
        lastPos = gameObject.transform.position;
    }

    /// <summary>
    /// Builds the list of every node index except posIndex, draws one at random and walks to a
    /// randomized point around that node; an empty node table does nothing.
    /// </summary>
    private void MoveNext(int posIndex)
    {
        m_nextNodeList.Clear();
        if (m_playerAINode.Count == 0)
            return;

        for (int index = 0; index < m_playerAINode.Count; index++)
        {
            if (index != posIndex)
            {
                m_nextNodeList.Add(index);
            }
        }

        int randomindex = Random.Range(0, m_nextNodeList.Count - 1);
        int nextPosIndex = m_nextNodeList[randomindex];
        SetAIPlayerPos(nextPosIndex, GetRandomTargetPos(nextPosIndex));
    }

    /// <summary>
    /// Clearing m_arrive lets UpdatePlayer play Idle once more on the next arrival.
    /// </summary>
    void SetAIPlayerPos(int posIndex, Vector3 pos)
    {
        m_posIndex = posIndex;
        m_arrive = false;
        DoSetPlayerPos(pos);
    }


    /// <summary>
    /// Offsets the node by up to 2 units on x and z and keeps its height; for node (10, 0, 5), x
    /// falls in 8 to 12 and z in 3 to 7.
    /// </summary>
    Vector3 GetRandomTargetPos(int index)
    {
        Vector3 basePos = m_playerAINode[index];
        Vector3 targetPos = new Vector3(basePos.x + Random.Range(-2f, 2f), basePos.y,
            basePos.z + Random.Range(-2f, 2f));

        return targetPos;
    }

    /// <summary>
    /// Also cancels the pending move timer.
    /// </summary>
    public override void DestroyLobbyPlayer()
    {
        base.DestroyLobbyPlayer();

        TimerHelper.KillTimer(m_timeID);
    }
}
