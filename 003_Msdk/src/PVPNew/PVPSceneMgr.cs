/*
 * Drives the scenes of three PVP modes from one shared singleton. LoadPVPLevel stores the mode in
 * m_type, clears everything through LoadEmptyLevel and DestroyRes, then loads the mode's level, so
 * it must run first. Every later call (LoadPVPOp, LoadPVPIdle, ChangePlayersState, LoadPVPMatched,
 * ShowMeatFX) branches on that stored mode. Prefabs are instantiated into named slots, and the
 * local player's character is built once and then moved between slots with a swapped Animator
 * controller. Rival and opponent characters are built from random or supplied data, Animators are
 * driven through their State and FigureType parameters, and timers or end-of-frame coroutines
 * schedule callbacks from clip lengths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PVPNew
{
    /// <summary>
    /// Holds all scene objects, timer ids and the current mode as instance fields; the private
    /// constructor leaves GetInstance as the only way in, so every caller shares this one state.
    /// </summary>
    public class PVPSceneMgr
    {
        /// <summary>
        /// Created on the first GetInstance call and never reset, so objects left by one PVP
        /// session stay referenced until DestroyRes clears them.
        /// </summary>
        private static PVPSceneMgr m_instance = null;

        /// <summary>
        /// Level names keyed by the mode's enum value; LoadPVPLevel picks this table or the next by
        /// its ex flag, and a mode missing from the chosen table throws KeyNotFoundException before
        /// anything is unloaded.
        /// </summary>
        private Dictionary<int, string> m_sceneNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "Scene_New_HLZB"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "Scene_Kaoshang_01"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "Scene_JZ"}        //巅峰武将
        };
        //胜利之后的场景可以有所不同
        private Dictionary<int, string> m_sceneExNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "Scene_New_HLZB"},      
            {(int)EPVPSysType.FeastTheArmy, "Scene_Kaoshang_01"},      
            {(int)EPVPSysType.TopGenerals, "Scene_JZ"}        
        };

        /// <summary>
        /// Op prefab names for LoadPVPOp with ex false; the ex table below differs only for HuLao,
        /// whose ex op is a separate prefab and takes the branch that freezes the player and shows
        /// the pass panel.
        /// </summary>
        private Dictionary<int, string> m_opNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_OP"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "PVPSystem_KaoShang_OPCamera"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Horse_OP01"}        //巅峰武将
        };
        private Dictionary<int, string> m_opExNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_WinOP"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "PVPSystem_KaoShang_OPCamera"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Horse_OP01"}        //巅峰武将
        };
        /// <summary>
        /// Instance of the op prefab; DestroyOp and DestroyRes destroy it, and any character still
        /// parented under its slots goes with it.
        /// </summary>
        private GameObject m_opGo = null;
        /// <summary>
        /// Controllers applied to characters during the op; the FeastTheArmy entry is also given to
        /// the three rivals in PVPevelLoaded, and the HuLao entry applies only to the non-ex op.
        /// </summary>
        private Dictionary<int, string> m_opControllerNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_Player_OP"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "PVPSystem_KaoShang_Player_Game"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Player_OP01"}        //巅峰武将
        };

        //虎牢关op动画第25帧进入选将场景，现在change to 选将场景，则需要偏移10帧播放左侧光效，偏移50帧播放行军动作
        //虎牢关优化后3.5美术要求改为250
        //胜利结算场景的动画偏移100
        //虎牢关优化后3.5美术要求改为150
        private Dictionary<string, int> m_specialFrameDict = new Dictionary<string, int>()
        {
            {EPVPSysType.HuLao.ToString() + "_Op", 250},      //虎牢关
            {EPVPSysType.HuLao.ToString() + "_OpEx", 150},      //虎牢关           
        };

        //四个入场位置
        private Dictionary<int, string> m_idleExNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_Game"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "PVPSystem_KaoShang_GameCamera"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Horse_Idle"}        //巅峰武将
        };
        /// <summary>
        /// Idle prefab names for LoadPVPIdle with ex false; both idle tables hold identical
        /// entries, so its ex flag selects the same prefab for every mode.
        /// </summary>
        private Dictionary<int, string> m_idleNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_Game"},      //虎牢关
            {(int)EPVPSysType.FeastTheArmy, "PVPSystem_KaoShang_GameCamera"},      //犒赏三军
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Horse_Idle"}        //巅峰武将
        };
        /// <summary>
        /// Instance of the idle prefab; LoadPVPMatched hides it and ChangePlayersState(Idle) shows
        /// it again for TopGenerals.
        /// </summary>
        private GameObject m_idleGo = null;
        /// <summary>
        /// Has no FeastTheArmy entry, so it may only be read in HuLao or TopGenerals branches,
        /// which is where every lookup of it in this class sits.
        /// </summary>
        private Dictionary<int, string> m_idleControllerNameDict = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "PVPSystem_HuLao_Player_Game"},      //虎牢关
            {(int)EPVPSysType.TopGenerals, "PVPSystem_DianFeng_Player_Idle"}        //巅峰武将
        };
        /// <summary>
        /// Suffix for the entrance state played by ChangePlayerState(In); only HuLao has one, so
        /// passing In under any other mode throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> m_idlePlayerInNameTail = new Dictionary<int, string>()
        {
            {(int)EPVPSysType.HuLao, "_In"}      //虎牢关
        };

        /// <summary>
        /// Slot names searched with GetGameObjectByName: Player is the local player's slot in the
        /// op, idle, matched and positions prefabs, and Soldiers parents the soldier Animators.
        /// </summary>
        private const string m_playerPos = "Player";
        private const string m_soldiersPos = "Soldiers";
        /// <summary>
        /// Resource path of the FeastTheArmy positions prefab, instantiated into m_othersPosGo when
        /// that mode's level loads; Players inside it parents the rival slots.
        /// </summary>
        private const string m_othersPosPrefab = "PVPSystem_KaoShang_Game_Pos";
        private const string m_othersPos = "Players";

        /// <summary>
        /// FeastTheArmy commander child and the two Animator states it plays: the op state from
        /// LoadPVPOp and the idle state from LoadPVPIdle.
        /// </summary>
        private const string ZHIHUIGUAN = "PVPSystem_ZhiHuiGuan";
        private const string ZHIHUIGUANOPANIM = "PVPSystem_KaoShang_ZhiHuiGuan_Op";
        private const string ZHIHUIGUANIDLEANIM = "PVPSystem_KaoShang_ZhiHuiGuan_Idle";
        /// <summary>
        /// Child under each rival that receives a meat instance, and the meat prefab path, both
        /// used by FreshMeat.
        /// </summary>
        private const string FRESHMEATPOS = "KaoShang";
        private const string FRESHMEAT = "Scene_Kaoshang_Food_02";

        //玩家赢回后
        public const string HULAOPASSNAME = "PVPSys_New/Panel_HuLaoPass";

        /// <summary>
        /// Child of the HuLao op or idle instance whose Animator receives the same State values as
        /// the player.
        /// </summary>
        private const string GONGCHENGCHENAME = "@PVPSystem_HuLao_GongChengChe";

        /// <summary>
        /// Meat effect prefab path and the child of the player character it is parented under in
        /// ShowMeatFX.
        /// </summary>
        private const string MEATFXGONAME = "PVPSys_New/FX_S_Meat";
        private const string MEATFXPOSNAME = "FX_Position";

        /// <summary>
        /// Soldier Animators found in the HuLao idle instance; ChangeSoldiersState writes State to
        /// each.
        /// </summary>
        private Animator[] m_soldiersAnimators = null;
        /// <summary>
        /// FeastTheArmy Animators, one entry per child of Players at the same index; entries whose
        /// child has no Animator stay null and every loop skips them.
        /// </summary>
        private Animator[] m_othersAnimators = null;
        /// <summary>
        /// Meat instances parallel to m_othersAnimators, built lazily by FreshMeat.
        /// </summary>
        private GameObject[] m_meatGos = null;

        /// <summary>
        /// Matched prefabs: index 0 plays first, and index 1 is shown once index 0's state length
        /// has elapsed.
        /// </summary>
        private string[] m_matchedGoNames = { "PVPSystem_DianFeng_Horse_Opposite", "PVPSystem_DianFeng_Horse_Crash" };
        /// <summary>
        /// Controllers for the matched show: 0 for the opponent in prefab 0, 1 for the local player
        /// in prefab 1, 2 for the opponent in prefab 1.
        /// </summary>
        private string[] m_matchedControllerNames = { "PVPSystem_DianFeng_Player_Opposite", "PVPSystem_DianFeng_Player_CrashA", "PVPSystem_DianFeng_Player_CrashB" };
        /// <summary>
        /// Instances of m_matchedGoNames in the same order; an entry stays null when its prefab
        /// fails to load.
        /// </summary>
        private GameObject[] m_matchedGos = null;

        /// <summary>
        /// Instance of the FeastTheArmy positions prefab holding the commander, soldiers and rival
        /// slots.
        /// </summary>
        private GameObject m_othersPosGo = null;
        /// <summary>
        /// The one local player character, created by the public AttachPlayer and moved between
        /// slots; Unity reports it as null once it is destroyed, directly or with a parent, which
        /// makes the next AttachPlayer build a new one.
        /// </summary>
        private GameObject m_playerGo = null;
        /// <summary>
        /// Looked up from FingureMap by the player's prefab name; written to FigureType with
        /// SetInteger in most callbacks and with SetFloat for TopGenerals and in
        /// PlayPlayerAnimInOp, keeping 0 or its previous value when the map is missing.
        /// </summary>
        private float m_heroId = 0f;


        /// <summary>
        /// TimerHelper ids, -1 when nothing is pending: op end and delayed player step for the op,
        /// then the swap and the end of the matched show.
        /// </summary>
        private int m_timeIdForOp = -1;
        private int m_timeIdForOpPlayer = -1;
        private int m_timeIdForMatched1 = -1;
        private int m_timeIdForMatched2 = -1;

        //战局胜利界面
        public GameObject m_hulaoPassGo = null;

        //工程车
        private GameObject m_GongChengCheGo = null;

        //玩家赢得回来后的肉showFX
        private GameObject m_meatFxGo = null;

        /// <summary>
        /// Mode set by LoadPVPLevel and read by every later branch; DestroyRes does not reset it.
        /// </summary>
        EPVPSysType m_type;

        /// <summary>
        /// Timer ids start at -1, the same value the destroy methods write after killing them.
        /// </summary>
        private PVPSceneMgr() 
        {
            m_timeIdForOp = -1;
            m_timeIdForOpPlayer = -1;
            m_timeIdForMatched1 = -1;
            m_timeIdForMatched2 = -1;
        }
        /// <summary>
        /// Creates the instance on first use; the constructor only resets timer ids, so all other
        /// fields start at their declared values.
        /// </summary>
        public static PVPSceneMgr GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new PVPSceneMgr();
            }
            return m_instance;
        }

        /// <summary>
        /// The level name is resolved first, then the current scene objects are cleared by loading
        /// the empty level. Only in that load's callback is the target level loaded, and its
        /// callback runs PVPevelLoaded, which builds mode-specific objects before passing the
        /// loaded level name to levelLoaded.
        /// </summary>
        public void LoadPVPLevel(EPVPSysType type, OnAdditiveLevelLoaded levelLoaded, bool ex)
        {
            m_type = type;
            string levelName = ex ? m_sceneExNameDict[(byte)m_type] : m_sceneNameDict[(byte)m_type];
            LoadEmptyLevel((index) =>
            {
                EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(levelName, (level) =>
                {
                    PVPevelLoaded(level, levelLoaded);
                });
            });
        }
        /// <summary>
        /// Only FeastTheArmy builds objects here; the other modes go straight to levelLoaded.
        /// levelLoaded is called synchronously while the player and rival characters are still
        /// being created asynchronously, so their callbacks may run after it.
        /// </summary>
        private void PVPevelLoaded(string level, OnAdditiveLevelLoaded levelLoaded)
        {
            switch (m_type)
            {
                case EPVPSysType.HuLao:
                    break;
                case EPVPSysType.FeastTheArmy:
                    // If the prefab is missing, only an error is logged and m_othersPosGo stays
                    // null; LoadPVPIdle checks for that before touching the commander.
                    GameObject othersPosPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_othersPosPrefab);
                    if (othersPosPrefab != null)
                    {
                        m_othersPosGo = TGCommonFunc.InstantiatePrefab(othersPosPrefab);
                        GameObject playersParent = TGCommonFunc.GetGameObjectByName(m_othersPosGo, m_othersPos);

                        // The player goes into the Player slot under Players with the op
                        // controller; the callback sets FigureType and leaves the Animator
                        // disabled, as AttachPlayer set it.
                        AttachPlayer(TGCommonFunc.GetGameObjectByName(playersParent, m_playerPos), m_opControllerNameDict[(int)(m_type)], () =>
                        {
                            if (m_playerGo == null)
                            {
                                return;
                            }
                            Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                            playerAnimator.SetInteger("FigureType", (int)m_heroId);
                        });
                        // Once the factory has answered for all three rivals, Animators are
                        // gathered from the first child of every child of Players, index for
                        // index. All rivals are then set to Idle through ChangePlayersState, which
                        // also swaps faces and creates the meat hidden; their controllers may
                        // still be loading at this point.
                        AttachOthers(playersParent, m_opControllerNameDict[(int)(m_type)], () =>
                        {
                            if (playersParent == null)
                            {
                                return;
                            }
                            m_othersAnimators = new Animator[playersParent.transform.childCount];

                            for (int i = 0; i < playersParent.transform.childCount; ++i)
                            {
                                Transform child = playersParent.transform.GetChild(i).transform.GetChild(0);

                                if (child != null)
                                {
                                    Animator animator = child.GetComponent<Animator>();
                                    if (animator != null)
                                    {
                                        m_othersAnimators[i] = animator;
                                    }
                                }
                            }
                            ChangePlayersState(EPlayerState.Idle);
                        });

                        // Each soldier gets a random State of 0, 1 or 2, since the int
                        // Random.Range excludes its upper bound.
                        Animator[] soldiersAnimators = TGCommonFunc.GetComponentsByName<Animator>(TGCommonFunc.GetGameObjectByName(m_othersPosGo, m_soldiersPos));
                        if (soldiersAnimators != null)
                        {
                            foreach (Animator soldierAnimator in soldiersAnimators)
                            {
                                soldierAnimator.SetInteger("State", UnityEngine.Random.Range(0, 3));
                            }
                        }
                    }
                    else
                    {
                        EldaRaCore.LogError("prefab:PVPSystem_KaoShang_Game_Poscan't find");
                    }
                    break;
                case EPVPSysType.TopGenerals:
                    break;
                default:
                    EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                    break;
            }
            // Called for every mode, including after the unknown-mode and missing-prefab errors.
            levelLoaded(level);
        }

        /// <summary>
        /// Clears this class's objects through LoadEmptyLevel before LobbySceneMgr loads the lobby.
        /// </summary>
        public void LoadLobbyLevel(OnLevelLoaded levelLoaded)
        {
            LoadEmptyLevel((index) =>
            {
                LobbySceneMgr.LoadLobbyLevel(levelLoaded);
            });
        }

        /// <summary>
        /// DestroyRes runs before the empty level starts loading, so every level change made
        /// through this class destroys the player and all instances and kills the matched timers.
        /// </summary>
        public void LoadEmptyLevel(OnLevelLoaded levelLoaded)
        {
            DestroyRes();

            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(levelLoaded);
        }

        /// <summary>
        /// Requires m_type from LoadPVPLevel. opEnd is handed to a timer for the non-ex HuLao op,
        /// TopGenerals and FeastTheArmy. The HuLao ex branch schedules Silence instead and does not
        /// call opEnd, and a missing op prefab returns without calling it either.
        /// </summary>
        public void LoadPVPOp(Action opEnd,bool ex)
        {
            string opName = ex ? m_opExNameDict[(byte)m_type] : m_opNameDict[(byte)m_type];
            // Catches an empty table entry; a mode missing from the table has already thrown on
            // the lookup above.
            if (string.IsNullOrEmpty(opName))
            {
                return;
            }
            GameObject opPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(opName);
            if (opPrefab != null)
            {
                // In the HuLao and TopGenerals branches this instance holds the player's slot;
                // FeastTheArmy plays the commander inside m_othersPosGo and reads only the clip
                // length from this instance.
                m_opGo = TGCommonFunc.InstantiatePrefab(opPrefab);
                switch (m_type)
                {
                    case EPVPSysType.HuLao:
                        if (ex)
                        {
                            // Ex HuLao: the player takes the idle controller with State Win and
                            // its Animator is enabled as soon as the controller is set. SetSilence
                            // then times the freeze, and the GongChengChe child of this instance
                            // is switched to Win.
                            AttachPlayer(TGCommonFunc.GetGameObjectByName(m_opGo, m_playerPos), m_idleControllerNameDict[(int)(m_type)], () =>
                            {
                                if (m_playerGo == null)
                                {
                                    return;
                                }
                                Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                                playerAnimator.SetInteger("FigureType", (int)m_heroId);
                                playerAnimator.SetInteger("State", (int)EPlayerState.Win);
                                playerAnimator.enabled = true;
                                EldaRaCore.GetIntance().StartCoroutine(SetSilence());

                                m_GongChengCheGo = TGCommonFunc.GetGameObjectByName(m_opGo, GONGCHENGCHENAME);
                                ChangeGongChengCheState(EPlayerState.Win);

                            });
                        }
                        else
                        {
                            // Non-ex HuLao: the op's length comes from the legacy Animation clip
                            // on the instance's first child, and opEnd fires once that clip's
                            // length in seconds has passed.
                            Animation opAnim = m_opGo.transform.GetChild(0).GetComponent<Animation>();
                            m_timeIdForOp = TimerHelper.SetTimer(() => { opEnd(); }, opAnim.clip.length);

                            // No callback, so the player keeps the disabled Animator AttachPlayer
                            // leaves until the next timer enables it.
                            AttachPlayer(TGCommonFunc.GetGameObjectByName(m_opGo, m_playerPos), m_opControllerNameDict[(int)(m_type)], null);
                            // The delay converts the HuLao_Op frame count to seconds with the
                            // clip's frame rate; an int divided by a float gives a float, so 250
                            // frames at 30 fps wait about 8.33 s before PlayPlayerAnimInOp.
                            m_timeIdForOpPlayer = TimerHelper.SetTimer(PlayPlayerAnimInOp, m_specialFrameDict[m_type.ToString() + "_Op"] / opAnim.clip.frameRate);

                        }
                        break;
                    case EPVPSysType.FeastTheArmy:
                        // The commander is looked up in m_othersPosGo from PVPevelLoaded, not in
                        // the op instance; without it or its Animator, opEnd runs immediately.
                        GameObject zhihuiguan = TGCommonFunc.GetGameObjectByName(m_othersPosGo, ZHIHUIGUAN);
                        if (zhihuiguan != null && zhihuiguan.GetComponent<Animator>() != null)
                        {
                            zhihuiguan.GetComponent<Animator>().Play(ZHIHUIGUANOPANIM);
                            // The end time is read at the end of the frame from the Animator on
                            // the op instance's first child.
                            EldaRaCore.GetIntance().StartCoroutine(SetOpEndForP2(opEnd));
                        }else
                        {
                            opEnd();
                        }
                        break;
                    case EPVPSysType.TopGenerals:
                        // The coroutine reads the op length from the Animator on the op instance's
                        // root at the end of this frame, while the player is attached in parallel.
                        EldaRaCore.GetIntance().StartCoroutine(SetOpEnd(opEnd));
                        AttachPlayer(TGCommonFunc.GetGameObjectByName(m_opGo, m_playerPos), m_opControllerNameDict[(int)(m_type)], () =>
                        {
                            if (m_playerGo == null)
                            {
                                return;
                            }
                            Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                            // This mode writes FigureType with SetFloat, as PlayPlayerAnimInOp
                            // does; the other player callbacks use SetInteger.
                            playerAnimator.SetFloat("FigureType", m_heroId);
                            playerAnimator.enabled = true;
                        });
                        break;
                    default:
                        EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                        break;
                }
            }
        }

        /// <summary>
        /// Waits for the end of the frame so the op Animator reports a current clip, then reads
        /// that clip's frame rate and sets a timer for the HuLao_OpEx frame count: 150 frames at 30
        /// fps gives 5 s before Silence runs.
        /// </summary>
        private IEnumerator SetSilence()
        {
            yield return new WaitForEndOfFrame();
            Animator opAnim = m_opGo.transform.GetChild(0).GetComponent<Animator>();
            float frameRate = opAnim.GetCurrentAnimationClipState(0)[0].clip.frameRate;
            m_timeIdForOpPlayer = TimerHelper.SetTimer(Silence, m_specialFrameDict[m_type.ToString() + "_OpEx"] / frameRate);
        }

        /// <summary>
        /// Ends the ex HuLao op. On the player it disables PlayerWink and the legacy Animation
        /// components and pauses every particle system, leaving the Animator running. It then
        /// creates the pass panel under the UI camera once; DestroyOp and DestroyRes destroy that
        /// panel.
        /// </summary>
        private void Silence()
        {
            if (m_playerGo != null)
            {
                PlayerWink playerWink = m_playerGo.GetComponent<PlayerWink>();
                playerWink.enabled = false;
                ParticleSystem[] particleSystems = TGCommonFunc.GetComponentsByName<ParticleSystem>(m_playerGo);
                if (particleSystems != null)
                {
                    for (int i = 0; i < particleSystems.Length; ++i)
                    {
                        particleSystems[i].Pause();
                    }
                }

                Animation[] animations = TGCommonFunc.GetComponentsByName<Animation>(m_playerGo);
                if (animations != null)
                {
                    for (int i = 0; i < animations.Length; ++i)
                    {
                        animations[i].enabled = false;
                    }
                }
            }
            if (m_hulaoPassGo == null)
            {
                m_hulaoPassGo = PubMethod.GetInstanceGObyPath(HULAOPASSNAME,EldaRaCore.GetIntance().GetUICameraGO());
            }
        }

        /// <summary>
        /// Timer target for the non-ex HuLao op: enables the player's Animator, which AttachPlayer
        /// left disabled, and sets FigureType.
        /// </summary>
        private void PlayPlayerAnimInOp()
        {
            if (m_playerGo != null)
            {
                Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                if (playerAnimator != null)
                {
                    playerAnimator.enabled = true;
                    playerAnimator.SetFloat("FigureType", m_heroId);
                }
            }
        }

        /// <summary>
        /// Waiting until the end of the frame lets the Animator enter its first state, so the
        /// length in seconds of layer 0's current state serves as the op duration for the opEnd
        /// timer.
        /// </summary>
        IEnumerator SetOpEnd(Action opEnd)
        {
            yield return new WaitForEndOfFrame();
            Animator opAnim = m_opGo.GetComponent<Animator>();
            m_timeIdForOp = TimerHelper.SetTimer(() => { opEnd(); }, opAnim.GetCurrentAnimatorStateInfo(0).length);
        }

        /// <summary>
        /// Same timing as SetOpEnd, but for the FeastTheArmy op, whose Animator sits on the
        /// instance's first child.
        /// </summary>
        IEnumerator SetOpEndForP2(Action opEnd)
        {
            yield return new WaitForEndOfFrame();
            Animator opAnim = m_opGo.transform.GetChild(0).GetComponent<Animator>();
            m_timeIdForOp = TimerHelper.SetTimer(() => { opEnd(); }, opAnim.GetCurrentAnimatorStateInfo(0).length);
        }

        /// <summary>
        /// Kills both op timers so neither opEnd nor the delayed player step fires later, then
        /// destroys the op instance and the pass panel. Destroying the instance also destroys a
        /// player still parented under its Player slot, so the player survives only if it was moved
        /// out beforehand, for example by the AttachPlayer in LoadPVPIdle.
        /// </summary>
        public void DestroyOp()
        {
            TimerHelper.KillTimer(m_timeIdForOp);
            TimerHelper.KillTimer(m_timeIdForOpPlayer);

            m_timeIdForOp = -1;
            m_timeIdForOpPlayer = -1;

            if (m_opGo != null)
            {
                GameObject.Destroy(m_opGo);
                m_opGo = null;
            }

            if (m_hulaoPassGo != null)
            {
                GameObject.Destroy(m_hulaoPassGo);
                m_hulaoPassGo = null;
            }
        }

        /// <summary>
        /// Requires m_type. HuLao moves the player into the idle instance with the idle controller,
        /// plays its entrance, collects the soldiers and sets the GongChengChe to Idle.
        /// FeastTheArmy only switches the commander to its idle state. TopGenerals moves the player
        /// and enables its Animator.
        /// </summary>
        public void LoadPVPIdle(bool ex)
        {
            string idleName = ex ? m_idleExNameDict[(byte)m_type] : m_idleNameDict[(byte)m_type];
            if (string.IsNullOrEmpty(idleName))
            {
                return;
            }
            GameObject idlePrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(idleName);
            if (idlePrefab != null)
            {
                m_idleGo = TGCommonFunc.InstantiatePrefab(idlePrefab);
                switch (m_type)
                {
                    case EPVPSysType.HuLao:
                        AttachPlayer(TGCommonFunc.GetGameObjectByName(m_idleGo, m_playerPos), m_idleControllerNameDict[(int)(m_type)], () =>
                        {
                            if (m_playerGo == null)
                            {
                                return;
                            }
                            Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                            playerAnimator.SetInteger("FigureType", (int)m_heroId);
                            //以下是idle场景的入场行动
                            ChangePlayerState(EPlayerState.In);
                        });
                        // Soldier Animators are kept for ChangePlayersState; unlike the
                        // FeastTheArmy soldiers, they get no random State here.
                        m_soldiersAnimators = TGCommonFunc.GetComponentsByName<Animator>(TGCommonFunc.GetGameObjectByName(m_idleGo, m_soldiersPos));

                         // Replaces the reference found in the op instance, so later state changes
                         // drive the idle instance's GongChengChe.
                         m_GongChengCheGo = TGCommonFunc.GetGameObjectByName(m_idleGo, GONGCHENGCHENAME);
                        ChangeGongChengCheState(EPlayerState.Idle);

                        break;
                    case EPVPSysType.FeastTheArmy:
                        // Skips the commander when the positions prefab failed to load; a present
                        // instance must contain the commander with an Animator.
                        if (m_othersPosGo != null)
                        {
                            GameObject zhihuiguan = TGCommonFunc.GetGameObjectByName(m_othersPosGo, ZHIHUIGUAN);
                            zhihuiguan.GetComponent<Animator>().Play(ZHIHUIGUANIDLEANIM);
                        }
                        break;
                    case EPVPSysType.TopGenerals:
                        AttachPlayer(TGCommonFunc.GetGameObjectByName(m_idleGo, m_playerPos), m_idleControllerNameDict[(int)(m_type)], () =>
                        {
                            if (m_playerGo == null)
                            {
                                return;
                            }
                            Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                            playerAnimator.SetFloat("FigureType", m_heroId);
                            playerAnimator.enabled = true;
                        });
                        break;
                    default:
                        EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                        break;
                }
            }
        }

        /// <summary>
        /// The player character is created only once and reused. Later calls just move it to a new
        /// slot and swap its controller. complete runs once the new controller has been applied.
        /// </summary>
        public void AttachPlayer(GameObject pos, string controllerName, Action complete)
        {
            if (pos == null)
            {
                EldaRaCore.LogError("pos is null");
                return;
            }

            // First use: builds the player character. Until the factory calls back, m_playerGo
            // stays null, so each call in that window starts its own character and each callback
            // overwrites m_playerGo with the object it received.
            if (m_playerGo == null)
            {
                // The profession comes from GameClient.game_client_.player_, which is assumed to
                // be non-null here. The fashion values below come from EldaRaCore's player_ and
                // fall back to profession 1 with no fashion.
                string prefabName = PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_);
                FingureMap fingerMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
                if (fingerMap != null && fingerMap.m_finfureMapDataDic != null)
                {
                    // When the map is loaded, the prefab name must be one of its keys or the
                    // indexer throws; with no map, m_heroId keeps its last value.
                    m_heroId = fingerMap.m_finfureMapDataDic[prefabName].HeroId;
                }

                GameClient.SUserPlayer user = EldaRaCore.GetIntance().player_;
                byte proId = 1;
                byte showFashion = 0;
                if (user != null)
                {
                    proId = user.player_pro_id_;
                    showFashion = user.show_appearace_;
                }
                PlayerFashion fashion = PubMethod.GetLocalPlayerFashionData();
                // The factory answers asynchronously; its callback stores the character and
                // finishes with the private overload, which moves it into pos and applies the
                // controller.
                EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, prefabName, fashion, PubMethod.GetLocalPlayerWingId(), proId, showFashion, ArtifactSys.GetMyArtifactLv(), true, true, (_obj) =>
                {
                    m_playerGo = _obj as GameObject;
                    AttachPlayer(m_playerGo, pos, controllerName, complete);

                });
            }
            else
            {
                // An existing character is reparented synchronously, so it leaves its previous
                // slot before this method returns, even though the controller arrives later.
                AttachPlayer(m_playerGo, pos, controllerName, complete);
            }
        }

        /// <summary>
        /// Moves the character under pos with worldPositionStays false, so its local pose is kept
        /// relative to the slot, then loads the controller asynchronously. On a null argument it
        /// logs and still calls loaded, so the callers' chains continue; those callbacks check
        /// m_playerGo themselves.
        /// </summary>
        void AttachPlayer(GameObject playerGo,GameObject pos,string controllerName,Action loaded)
        {   
            if (pos == null || playerGo == null)
            {
                EldaRaCore.LogError("pos or playerGo is null");
                if (loaded != null)
                {
                    loaded();
                }
                return;
            }
            // Both callers pass m_playerGo as playerGo, so the field and the parameter are the
            // same object here.
            m_playerGo.transform.SetParent(pos.transform, false);

            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(controllerName, AssetType.AT_Controller, (rac, _params) =>
            {
                RuntimeAnimatorController rc = rac as RuntimeAnimatorController;
                if (rc != null)
                {
                    Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                    if (playerAnimator != null)
                    {
                        playerAnimator.runtimeAnimatorController = rc;
                        // Rebind reinitialises the Animator for the new controller; disabling it
                        // leaves the character posed until a caller's callback or a state change
                        // enables it again.
                        playerAnimator.Rebind();
                        playerAnimator.enabled = false;
                    }
                }
                else
                {
                    EldaRaCore.LogError("controller can't find, name is " + controllerName);
                }
                // loaded runs even when the controller failed to load, so callers cannot tell the
                // two cases apart.
                if (loaded != null)
                {
                    loaded();
                }
            });
        }

        /// <summary>
        /// Builds three rival characters with random profession, wings, hair and body, each into
        /// slot i+1 under parent. completeCount rises on every factory callback, even one that
        /// returned no object, so complete runs after the third callback, while the controller
        /// loads started inside those callbacks may still be pending.
        /// </summary>
        private void AttachOthers(GameObject parent, string controllerName, Action complete)
        {
            int AttachOthersCount = 3;//策划要求改成3个
            int completeCount = 0;
            // The candidates are professions 1 to 4 minus the local player's; with one removed,
            // exactly three remain, so all of them are used in random order. If the player's id is
            // outside 1 to 4, nothing is removed and three of the four are drawn.
            List<int> ints = new List<int>() { 1, 2, 3, 4 };
            ints.Remove((int)GameClient.game_client_.player_.player_pro_id_);

            FingureMap fingerMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
            float heroId = 0f;
            for (int i = 0; i < AttachOthersCount; ++i)
            {
                // Drawing and removing keeps the three professions distinct, and because the int
                // Random.Range excludes ints.Count the index is always valid.
                int num = ints[UnityEngine.Random.Range(0, ints.Count)];
                ints.Remove(num);
                string prefabName = PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)num);
                // Without a FingureMap, heroId stays 0 for every rival; with one, a prefab name
                // missing from it throws.
                if (fingerMap != null)
                {
                    heroId = fingerMap.m_finfureMapDataDic[prefabName].HeroId;
                }
                // Wing ids range from 1001 to 1023, hair and body variants from 0 to 4 and colour
                // channels from 0 to 254, all because of exclusive upper bounds.
                int wingId = UnityEngine.Random.Range(1001, 1024);
                int slot = i + 1;
                float figureType = heroId;

                PlayerFashion fashion = new PlayerFashion();

                fashion.guid_ = 1;

                fashion.hair_plant_id_ = (short)UnityEngine.Random.Range(0, 5);
                fashion.custom_hair_color_ = EldaRaCore.GetIntance().serialRGB(UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255));

                fashion.body_plant_id_ = (short)UnityEngine.Random.Range(0, 5);
                fashion.custom_body_color_ = EldaRaCore.GetIntance().serialRGB(UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255), UnityEngine.Random.Range(0, 255)); 
                

                EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, prefabName, fashion, wingId, num, (byte)1, -1, true, true, (_obj) =>
                {
                    GameObject go = _obj as GameObject;
                    if (null != go)
                    {
                        // SwitchOthersFace builds material and renderer names from the Animator's
                        // object name, which is this prefab name when the rival is the first child
                        // of its slot.
                        go.name = prefabName;
                        // slot is copied per iteration, so each rival goes to child i+1 even
                        // when the factory calls back after the loop.
                        go.transform.SetParent(parent.transform.GetChild(slot).transform, false);
                        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(controllerName, AssetType.AT_Controller, (rac, _params) =>
                        {
                            RuntimeAnimatorController rc = rac as RuntimeAnimatorController;
                            if (rc != null)
                            {
                                Animator goAnimator = go.GetComponent<Animator>();
                                goAnimator.runtimeAnimatorController = rc;
                                // figureType is copied per iteration, so each rival keeps its
                                // own value.
                                goAnimator.SetInteger("FigureType", (int)figureType);
                                // Disabled like the player's Animator; ChangeOthersState enables
                                // it when a state is applied.
                                goAnimator.enabled = false;
                            }                            
                        });
                    }

                    completeCount++;
                    if (completeCount >= AttachOthersCount)
                    {
                        if (complete != null)
                        {
                            complete();
                        }
                    }
                });
            }
        }



        /// <summary>
        /// Applies a state to whatever the current mode shows. HuLao drives the player, soldiers
        /// and GongChengChe; FeastTheArmy drives the rivals, their faces and the meat; TopGenerals
        /// reacts only to Idle.
        /// </summary>
        public void ChangePlayersState(EPlayerState state, bool ex = false)
        {
            switch (m_type)
            {
                case EPVPSysType.HuLao:
                    ChangePlayerState(state);
                    ChangeSoldiersState(state);
                    ChangeGongChengCheState(state);
                    break;
                case EPVPSysType.FeastTheArmy:
                    ChangeOthersState(state);
                    SwitchOthersFace(state);
                    FreshMeat(state);
                    break;
                case EPVPSysType.TopGenerals:
                    if (state == EPlayerState.Idle)
                    {
                        if (m_idleGo != null)
                        {
                            // The player is moved back to the idle slot before DestroyMatchedShow,
                            // so an existing player leaves the matched instance before that
                            // instance is destroyed with its children.
                            AttachPlayer(TGCommonFunc.GetGameObjectByName(m_idleGo, m_playerPos), m_idleControllerNameDict[(int)(m_type)], () =>
                            {
                                if (m_playerGo == null)
                                {
                                    return;
                                }
                                Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                                playerAnimator.SetFloat("FigureType", m_heroId);
                                playerAnimator.enabled = true;
                            });
                        }
                        DestroyMatchedShow();
                        if (m_idleGo != null)
                        {
                            // Re-shows the idle instance hidden by LoadPVPMatched.
                            m_idleGo.SetActive(true);
                        }
                    }
                    break;
                default:
                    EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                    break;
            }
        }

        /// <summary>
        /// Enables the player's Animator and sets State; for In it also jumps straight to the state
        /// named after the player object plus the mode's suffix, so an object named X plays X_In.
        /// </summary>
        void ChangePlayerState(EPlayerState state)
        {
            if (m_playerGo != null)
            {
                Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                playerAnimator.enabled = true;
                playerAnimator.SetInteger("State", (int)state);
                if (state == EPlayerState.In)
                {
                    playerAnimator.Play(m_playerGo.name+ m_idlePlayerInNameTail[(int)(m_type)]);
                }
            }
        }

        /// <summary>
        /// Writes State only; this class never disables the soldier Animators, so none of them
        /// needs enabling here.
        /// </summary>
        void ChangeSoldiersState(EPlayerState state)
        {
            if (m_soldiersAnimators != null)
            {
                foreach (Animator animator in m_soldiersAnimators)
                {
                    animator.SetInteger("State", (int)state);
                }
            }
        }


        /// <summary>
        /// Used for both HuLao instances; does nothing until the op or idle load has found the
        /// GongChengChe child.
        /// </summary>
        void ChangeGongChengCheState(EPlayerState state)
        {
            if (m_GongChengCheGo != null)
            {
                Animator playerAnimator = m_GongChengCheGo.GetComponent<Animator>();
                if (playerAnimator != null)
                {
                    playerAnimator.SetInteger("State", (int)state);
                }
            }
        }

        /// <summary>
        /// Also enables each Animator, undoing the disable applied when the rival's controller was
        /// set.
        /// </summary>
        void ChangeOthersState(EPlayerState state)
        {
            if (m_othersAnimators != null)
            {
                foreach (Animator animator in m_othersAnimators)
                {
                    if (animator != null)
                    {
                        animator.enabled = true;
                        animator.SetInteger("State", (int)state);
                    }
                }
            }
        }

        /// <summary>
        /// Matching shows the _Face_Happy material and every other state shows _Face_Chan, looked
        /// up by the Animator object's name; the face renderer must be a child named that name plus
        /// _Face. Assigning material gives the renderer its own material instance, and a missing
        /// material or renderer leaves the face unchanged.
        /// </summary>
        void SwitchOthersFace(EPlayerState state)
        {
            if (m_othersAnimators != null)
            {
                foreach (Animator animator in m_othersAnimators)
                {
                    if (animator != null)
                    {
                        //FACE 材质 需要区分
                        string materialName = (state == EPlayerState.Matching) ? "_Face_Happy" : "_Face_Chan";
                        Material faceMaterial = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<Material>(animator.name + materialName);
                        SkinnedMeshRenderer faceSmr = TGCommonFunc.GetComponentByName<SkinnedMeshRenderer>(animator.gameObject, animator.name + "_Face");

                        if (faceMaterial != null && faceSmr != null)
                        {
                            faceSmr.material = faceMaterial;
                        }
                    }
                }
            }
        }

        //犒赏三军-new-加载肉
        void FreshMeat(EPlayerState state)
        {
            // Meat is built once, on the first call that finds rivals collected, and later calls
            // only toggle it. If the prefab is missing, the array stays all null and is not
            // rebuilt until DestroyRes clears it.
            if (m_meatGos == null && m_othersAnimators != null)
            {
                m_meatGos = new GameObject[m_othersAnimators.Length];
                GameObject meatPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(FRESHMEAT);
                if (meatPrefab != null)
                {
                    for (int i = 0; i < m_othersAnimators.Length; i++)
                    {
                        if (m_othersAnimators[i] != null)
                        {
                            GameObject meatPos =TGCommonFunc.GetGameObjectByName(m_othersAnimators[i].gameObject, FRESHMEATPOS);
                            // An instance whose rival has no KaoShang child stays unparented at
                            // the scene root but is still tracked for DestroyRes.
                            m_meatGos[i] = GameObject.Instantiate(meatPrefab) as GameObject;
                            if (meatPos != null && m_meatGos[i] != null)
                            {
                                m_meatGos[i].transform.SetParent(meatPos.transform, false);
                            }
                        }
                    }
                }
                else
                {
                    EldaRaCore.LogError("can't find meatPrafab, name is Scene_Kaoshang_Food_02");
                }
            }

            if (m_meatGos != null)
            {
                for (int i = 0; i < m_meatGos.Length; i++)
                {
                    if (m_meatGos[i] != null)
                    {
                        // Meat is visible only while matching; every other state hides it.
                        m_meatGos[i].SetActive(state == EPlayerState.Matching);
                    }
                }
            }
        }
 
        /// <summary>
        /// Hides the idle instance, instantiates both matched prefabs, and puts the local player
        /// into prefab 1 with an enabled Animator. It then builds the opponent twice from vsData,
        /// once in each prefab, and schedules the swap and endCall; it does not check m_type.
        /// </summary>
        public void LoadPVPMatched(PlayerVSDialogData vsData,Action endCall)
        {
            if (m_idleGo != null)
            {
                m_idleGo.SetActive(false);
            }
            m_matchedGos = new GameObject[m_matchedGoNames.Count()];
            for (int i = 0; i < m_matchedGoNames.Count(); ++i)
            {
                GameObject matched = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(m_matchedGoNames[i]);
                if (matched != null)
                {
                    m_matchedGos[i] = TGCommonFunc.InstantiatePrefab(matched);
                }
                else
                {
                    EldaRaCore.LogError("MatchedGoPrefab is null, MatchedGoPrefab name is " + m_matchedGoNames[i]);
                }
            }
            // The player now lives inside prefab 1, so destroying the matched instances without
            // moving it out first would destroy the player too.
            AttachPlayer(TGCommonFunc.GetGameObjectByName(m_matchedGos[1], m_playerPos), m_matchedControllerNames[1], () =>
            {
                if (m_playerGo == null)
                {
                    return;
                }
                Animator playerAnimator = m_playerGo.GetComponent<Animator>();
                playerAnimator.enabled = true;
            });
            // Opponent characters are not stored in fields; they live inside the matched instances
            // and are destroyed with them.
            AttachOpposite(TGCommonFunc.GetGameObjectByName(m_matchedGos[0], m_playerPos), m_matchedControllerNames[0], vsData);
            AttachOpposite(TGCommonFunc.GetGameObjectByName(m_matchedGos[1], m_playerPos), m_matchedControllerNames[2], vsData);
            EldaRaCore.GetIntance().StartCoroutine(SetMatchedTimer(endCall));
        }

        /// <summary>
        /// After the end of the frame, both Animators report their current state lengths; these are
        /// read while prefab 1 is still active, and prefab 1 is hidden only afterwards. With
        /// lengths of 3 s and 2 s, prefab 0 is hidden and prefab 1 shown at 3 s, and endCall runs
        /// at 5 s.
        /// </summary>
        IEnumerator SetMatchedTimer(Action endCall)
        {
            yield return new WaitForEndOfFrame();
            if (m_matchedGos != null)
            {
                if(m_matchedGos.Length>= 2)
                {
                    Animator opAnim1 = m_matchedGos[0].GetComponent<Animator>();
                    Animator opAnim2 = m_matchedGos[1].transform.GetChild(0).GetComponent<Animator>();
                    float length1 = opAnim1.GetCurrentAnimatorStateInfo(0).length;
                    float length2 = opAnim2.GetCurrentAnimatorStateInfo(0).length;

                    m_matchedGos[1].SetActive(false);

                    m_timeIdForMatched1 = TimerHelper.SetTimer(() =>
                    {
                        // Re-checked in case the array was cleared before this timer fires.
                        if (m_matchedGos != null && m_matchedGos.Length >= 2)
                        {
                            m_matchedGos[0].SetActive(false);
                            m_matchedGos[1].SetActive(true);
                        }
                    }, length1);
                    m_timeIdForMatched2 = TimerHelper.SetTimer(() => { endCall(); }, length1 + length2);
                }
            } 
        }

        /// <summary>
        /// Kills the swap and end timers so endCall cannot fire after the show is gone, then
        /// destroys both instances along with the opponents and any player still inside them.
        /// </summary>
        public void DestroyMatchedShow()
        {
            TimerHelper.KillTimer(m_timeIdForMatched1);
            TimerHelper.KillTimer(m_timeIdForMatched2);

            m_timeIdForMatched1 = -1;
            m_timeIdForMatched2 = -1;
            if (m_matchedGos != null)
            {
                foreach (GameObject matchedGo in m_matchedGos)
                {
                    GameObject.Destroy(matchedGo);
                }
                m_matchedGos = null;
            }
        }


        /// <summary>
        /// Builds an opponent from vsData under pos, creating a new character on every call. The
        /// Animator is left enabled, so the opponent plays as soon as its controller is set;
        /// complete, when given, runs after the factory callback whether or not a character was
        /// returned.
        /// </summary>
        private void AttachOpposite(GameObject pos, string controllerName, PlayerVSDialogData vsData, Action complete = null)
        {
            if (pos == null)
            {
                EldaRaCore.LogError("pos is null");
                return;
            }
            string prefabName = vsData.resName;
            EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, prefabName, vsData.fashion
                , vsData.wingId, (int)vsData.proId, vsData.showFashion, vsData.artifactLv, true, true, (_obj) =>
                {
                    GameObject go = _obj as GameObject;
                    if (null != go)
                    {
                        go.name = prefabName;
                        go.transform.SetParent(pos.transform, false);
                        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(controllerName, AssetType.AT_Controller, (rac, _params) =>
                        {
                            RuntimeAnimatorController rc = rac as RuntimeAnimatorController;
                            if (rc != null)
                            {
                                Animator goAnimator = go.GetComponent<Animator>();
                                goAnimator.runtimeAnimatorController = rc;
                            }
                            else
                            {
                                EldaRaCore.LogError("controller can't find, name is " + controllerName);
                            }
                        });
                    }

                    if (complete != null)
                    {
                        complete();
                    }
                });
        }

        //外部处理吃到了肉的特效
        public void ShowMeatFX()
        {
            // The effect is created once under the player's FX_Position child and stays at the
            // scene root if that child is missing. When it is parented under the player,
            // DestroyRes destroys it with the player and the field then reads as null, so it is
            // rebuilt on the next call.
            if (m_meatFxGo == null)
            {
                GameObject meatFxGoPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>(MEATFXGONAME);
                if (meatFxGoPrefab != null)
                {
                    GameObject meatFxPos = TGCommonFunc.GetGameObjectByName(m_playerGo, MEATFXPOSNAME);
                    m_meatFxGo = GameObject.Instantiate(meatFxGoPrefab) as GameObject;
                    if (meatFxPos != null && m_meatFxGo != null)
                    {
                        m_meatFxGo.transform.SetParent(meatFxPos.transform, false);
                    }
                }
                else
                {
                    EldaRaCore.LogError("can't find meatFxGoPrefab, name is PVPSys_New/FX_S_Meat");
                }
            }
            // Turning the instance off and on re-runs whatever starts when it is enabled, so each
            // call replays the effect.
            if (m_meatFxGo != null)
            {
                m_meatFxGo.SetActive(false);
                m_meatFxGo.SetActive(true);
            }
        }

        /// <summary>
        /// Tears down every object this class created, including the player, so the next
        /// AttachPlayer builds a new character; m_type and m_heroId are kept.
        /// </summary>
        public void DestroyRes()
        {
            TimerHelper.KillTimer(m_timeIdForMatched1);
            TimerHelper.KillTimer(m_timeIdForMatched2);

            m_timeIdForMatched1 = -1;
            m_timeIdForMatched2 = -1;

            DestroyMatchedShow();
            if (m_opGo != null)
            {
                GameObject.Destroy(m_opGo);
                m_opGo = null;
            }
            if (m_idleGo != null)
            {
                GameObject.Destroy(m_idleGo);
                m_idleGo = null;
            }

            if (m_othersPosGo != null)
            {
                GameObject.Destroy(m_othersPosGo);
                m_othersPosGo = null;
            }

            if (m_meatGos != null)
            {
                for (int i = 0; i < m_meatGos.Count(); i++)
                {
                    GameObject.Destroy(m_meatGos[i]);
                    m_meatGos[i] = null;
                }
                m_meatGos = null;
            }

            if (m_hulaoPassGo != null)
            {
                GameObject.Destroy(m_hulaoPassGo);
                m_hulaoPassGo = null;
            }

            // The player is destroyed last, and a meat effect parented under it goes with it.
            if (m_playerGo != null)
            {
                GameObject.Destroy(m_playerGo);
                m_playerGo = null;
            }
            // Clearing the arrays makes FreshMeat and the state methods start empty on the next
            // load.
            m_soldiersAnimators = null;
            m_othersAnimators = null;
        }
    }
}
