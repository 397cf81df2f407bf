/*
 * Runs the war soul screen: it loads the screen's UI prefabs, builds the panel, turns button
 * clicks into text commands for the server, and plays effects when the server reports a result.
 * EnterSys requests each prefab asynchronously, and once the last one arrives BundleCall creates
 * the main panel. BundleCall also creates the SoulTypeUI that reports clicks back through OnClick,
 * the SoulLevUp result panel and the operation animation. Server replies enter through
 * HandleMessage, which looks the command name up in a handler table. handleSetOneWarSoul then
 * picks an effect sequence by operation type, and those sequences chain timers that can end in the
 * level-up panel. The instance is a lazily created singleton registered for server events from
 * construction until DestroySys.
 */
using System;
using System.Collections.Generic;
using Games.SoulData;
using Games.Guide;
using GameCmd;
using Games.GlobeDefine;
using static GameClient;
using ProtoBuf;
using ManagerData;
using Games.GlobeData;

using UnityEngine;

public class SoulSys : IEventHandler
{
    /// <summary>
    /// Single shared instance; DestroySys clears it so the next GetInstance builds and registers a
    /// fresh one.
    /// </summary>
    private static SoulSys m_instance;
    /// <summary>
    /// Maps a server command name to its handler; filled once in InitMsgHandler.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;
    /// <summary>
    /// Maps a button id from SoulTypeUI to the action that sends the matching command; each action
    /// takes the soul id and the diamond flag.
    /// </summary>
    private Dictionary<int, Action<int,bool>> m_onClickDic;
    private SoulTypeUI m_typeShowUI;
    private GameObject m_subSoulGo;
    private SoulLevUp m_levUp;
    private GameObject m_animationGo;
    private Animation m_fxuAnim;
    private Animation m_fontAnim;
    private UISprite m_sprite;
    private UILabel m_tips;
    private Animation m_breakAnim;
    /// <summary>
    /// Set by BundleCall and cleared by the first full-state reply that arrives while the panel
    /// exists, so that reply refreshes the type panel once per entry.
    /// </summary>
    private bool m_isSys;
    /// <summary>
    /// Callback passed to EnterSys, run after every single-soul result so the caller can update its
    /// own red point.
    /// </summary>
    private Action m_refreshRed;

    /// <summary>
    /// Prefab paths loaded on entry; their order also decides the key each loaded asset is stored
    /// under in OverLoadBundle.
    /// </summary>
    private List<string> paths;
    /// <summary>
    /// Static so SoulLevUp can reach the row prefab; rebuilt on each EnterSys and set to null by
    /// ExitSys.
    /// </summary>
    public static Dictionary<string, UnityEngine.Object> m_ObjDic;
    /// <summary>
    /// Number of load callbacks received since the last EnterSys.
    /// </summary>
    private int m_loadCount;
    public SoulSys()
    {
        List<string> prefabParth = new List<string>();
        prefabParth.Add("PlayerSys/SoulSys/AttriBig");
        prefabParth.Add("PlayerSys/SoulSys/AttriItem");
        prefabParth.Add("PlayerSys/SoulSys/LevUp");
        prefabParth.Add("PlayerSys/SoulSys/LevUpItem");
        prefabParth.Add("PlayerSys/SoulSys/SoulSys_Panel_ItemBox");
        prefabParth.Add("PlayerSys/SoulSys/ResonanceItem");
        prefabParth.Add("PlayerSys/SoulSys/ResonanceItemPanel");
        prefabParth.Add("PlayerSys/SoulSys/Row_Item");
        prefabParth.Add("PlayerSys/SoulSys/SoulAttriItem");
        prefabParth.Add("PlayerSys/SoulSys/SoulInfoCommonalityPanel");
        prefabParth.Add("PlayerSys/SoulSys/SoulOperationAnimation");
        prefabParth.Add("PlayerSys/SoulSys/SoulSysPanel");
        prefabParth.Add("PlayerSys/SoulSys/ResonancePanel");

        paths = prefabParth;

        InitMsgHandler();
    }

    public static SoulSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SoulSys();
        }
        return m_instance;
    }

    /// <summary>
    /// Returns only the overall flag from SoulDataHelp; the per-soul unlock and can-make maps are
    /// filled and then dropped.
    /// </summary>
    public bool CheckRed()
    {
        Dictionary<int, bool> unlockRed = new Dictionary<int, bool>();
        Dictionary<int, bool> canMakeRed = new Dictionary<int, bool>();
        bool isAllRed = false;
        SoulDataHelp.GetRedPointState(ref unlockRed, ref canMakeRed,ref isAllRed);

        return isAllRed;
    }
    //进入Sys系统/
    public void EnterSys(GameObject playerGo,Action refreshRed)
    {
        // A fresh cache and counter for each entry, so assets from an earlier visit are not
        // counted again.
        m_ObjDic = new Dictionary<string, UnityEngine.Object>();
        m_loadCount = 0;
        for (int i = 0; i < paths.Count; i++)
        {
            // playerGo and refreshRed travel with each request as extra parameters and come back
            // to OverLoadBundle, which is how BundleCall receives them.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, OverLoadBundle, playerGo, refreshRed);
        }
    }

    /// <summary>
    /// The asset is filed under the path at the current count, not under the path it was requested
    /// for, so the cache matches only if callbacks return in request order. When the count reaches
    /// paths.Count, at the 13th callback, BundleCall builds the screen.
    /// </summary>
    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (!m_ObjDic.ContainsKey(paths[m_loadCount]))
        {
            m_ObjDic.Add(paths[m_loadCount], bundle);
        }
        m_loadCount++;
        if (m_loadCount == paths.Count)
        {
            BundleCall(m_ObjDic, _params);
        }
    }

    private void BundleCall(Dictionary<string, UnityEngine.Object> Dic, params object[] _param)
    {
        // Leaves without building anything unless every path is in the cache.
        for (int i = 0; i < paths.Count; i++)
        {
            if (!Dic.ContainsKey(paths[i]))
            {
                return;
            }
        }
        m_ObjDic = Dic;
        if (_param == null)
        {
            EldaRaCore.LogError("SoulSys ......_param==null");
            return;
        }
        if (_param.Length != 2)
        {
            EldaRaCore.LogError("SoulSys ......_param.Length:" + _param.Length);
            return;
        }

        // The two parameters must be in the order EnterSys passed them: parent object first, then
        // the red point callback.
        GameObject playerGo = (GameObject)_param[0];
        Action refreshRed = (Action)_param[1];

        m_refreshRed = refreshRed;

        // The panel is built only when none exists, with the result panel and the animation object
        // as its children; otherwise the existing panel is just shown again.
        if (playerGo != null && m_subSoulGo == null)
        {
            m_subSoulGo = PubMethod.GetInstanceGobyPrefab((GameObject)m_ObjDic["PlayerSys/SoulSys/SoulSysPanel"], playerGo);
            if (m_subSoulGo != null)
            {
                m_breakAnim = m_subSoulGo.GetComponent<Animation>();
                m_typeShowUI = new SoulTypeUI(m_subSoulGo, OnClick);
                if (m_levUp == null)
                {
                    GameObject  levUpGo = PubMethod.GetInstanceGobyPrefab((GameObject)m_ObjDic["PlayerSys/SoulSys/LevUp"], m_subSoulGo);


                    m_levUp = new SoulLevUp(levUpGo);


                }
                m_animationGo = PubMethod.GetInstanceGobyPrefab((GameObject)m_ObjDic["PlayerSys/SoulSys/SoulOperationAnimation"], m_subSoulGo);
                if(m_animationGo != null && m_animationGo!=null)
                {
                    m_fxuAnim = m_animationGo.GetComponent<Animation>();

                    m_fontAnim = TGCommonFunc.GetComponentByName<Animation>(m_animationGo, "MuiltyStrengthGo");
                    m_tips = TGCommonFunc.GetComponentByName<UILabel>(m_animationGo, "Label_Content");
                    m_sprite = TGCommonFunc.GetComponentByName<UISprite>(m_animationGo, "Sprite");
                }
            }
        }
        else if (m_subSoulGo != null)
        {
            m_subSoulGo.SetActive(true);
        }
        SoulSysPredefine.m_curOperation = 4;

        // Asks the server for every soul's state, and m_isSys lets the reply handler refresh the
        // type panel once.
        EldaRaCore.HandleGMCmd("getAllWarSoulState");
        m_isSys = true;


    }
    //销毁Sys系统/
    public void DestroySys()
    {
        // Tears down the screen, then clears the singleton and stops taking server events; the
        // next GetInstance registers again in its constructor.
        ExitSys(false);
        m_instance = null;
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, EventMainType.FromServer);
    }

    /// <summary>
    /// Drops every UI reference, releases the cached bundle for each prefab path and empties the
    /// shared cache, so EnterSys must run again before the screen can be used. m_curOperation goes
    /// back to 4, the same value BundleCall sets.
    /// </summary>
    public void ExitSys(bool issys)
    {
        if (m_typeShowUI != null)
            m_typeShowUI.Exit();
        m_typeShowUI = null;
        m_subSoulGo = null;
        if (m_levUp != null)
        {
            m_levUp.DestoryQuote();
            m_levUp = null;
        }
        m_levUp = null;
        m_animationGo =null;
        m_fxuAnim = null;
        m_fontAnim = null;
        m_sprite =null;
        m_tips = null;
        m_breakAnim = null;
        SoulSysPredefine.m_curOperation = 4;
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
        if (m_ObjDic != null)
        {
            m_ObjDic.Clear();
            m_ObjDic = null;
        }

        m_loadCount = 0;
    }

    

   

    public void PanelActive(bool active)
    {
        if (m_subSoulGo != null)
        {
            m_subSoulGo.SetActive(active);
            
        }
    }

    //前置操作动画和提示
    private void PlayOperationAnimation(int type,bool suc,bool isOneKeyUpLevel = false,string des = "",int sucCount =0,int failCount = 0)
    {
        
        // Only star up (1) and strengthen (2) set a banner; any other type returns before anything
        // is shown. m_sprite, m_fontAnim, m_tips and m_fxuAnim must already have been set by
        // BundleCall.
        if (type == 2)
        {
            m_sprite.spriteName = suc ? "txt_qianghuachenggong2" : "txt_qianghuashibai2";
        }
        else if (type == 1)
        {
            m_sprite.spriteName = suc ? "txt_shengxingchenggong" : "txt_shengxingshibai";
        }
        else return;


        if (m_animationGo != null)
        {
            m_animationGo.SetActive(true);
        }

        // The summary text and its fade appear only for multi-attempt runs; with 3 successes and 2
        // failures the text reports 5 tries, 3 successes and 2 failures after the description.
        m_fontAnim.gameObject.SetActive(isOneKeyUpLevel);

        if(isOneKeyUpLevel)
        {
            m_tips.text = string.Format("[85d8ff]本次共{0}{1}次[-]，[5aff7d]成功{2}次[-]，[ff3a68]失败{3}次[-]", des, sucCount + failCount, sucCount, failCount);
            m_fontAnim.CrossFade("FXU_ShowResult", 2f);
        }

        if (suc)
        {
            PubMethod.PlaySound(AudioType.AC_SOULSYS_SUCCESS);
            m_fxuAnim.CrossFade("FXU_HeChengChengGongAnim");
            
        }
        else
        {
            PubMethod.PlaySound(AudioType.AC_SOULSYS_FAILED);
            m_fxuAnim.CrossFade("FXU_QiangHuaShiBaiAnim");
        }
        // The timer hides the animation after one second and kills itself; the closure reads tmpId
        // only after SetTimer has assigned it.
        int tmpId = 0;
        tmpId = TimerHelper.SetTimer(() =>
        {
            TimerHelper.KillTimer(tmpId);
            if (m_animationGo != null)
            {
                m_animationGo.SetActive(false);
            }
        }, 1.0f);
    }

    /// <summary>
    /// Stores the soul's ability times 6 before the command is sent, and handleSetOneWarSoul stores
    /// the same product after the result, so the two values bracket the operation. Button ids with
    /// no entry in the table are ignored.
    /// </summary>
    private void OnClick(int btnName,int id,bool isuseDiamond)
    {
        //战斗力变化
        SoulSysPredefine.m_fightValueMaker = GameClient.game_client_.getWarSoulAbility(id) * 6;
        if (m_onClickDic.ContainsKey(btnName))
        {

            m_onClickDic[btnName](id,isuseDiamond);
        }
    }

    #region 消息处理方法
    private void InitMsgHandler()
    {
        // Registration happens in the constructor, so the singleton receives server events as soon
        // as it exists.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);

        // Handlers that touch the type panel check it for null, because replies can arrive while
        // the screen is closed.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
             {"handleSetWarSoulState",(serverData)=>
            {
                handleSetWarSoulState(serverData);
                if (m_typeShowUI != null)
                    m_typeShowUI.SetRed();
            }},
              {
                  "handleActiveWarSoulSuc",(severData)=>
                  {
                      handleActiveWarSoulSuc((int)severData.m_paraList[0]);
                  }
              },
              {
                  "handleAllWarSoulStateClose",(serverData)=>
                  {
                      if (m_typeShowUI != null && m_isSys)
                      {
                          m_typeShowUI.SetRed();
                          m_typeShowUI.RefreshTypePanelShow();
                          m_isSys = false;
                      }
                  }
              },
              {
                  "handleAllWarSoulState",(serverData)=>
                  {
                      if (m_typeShowUI != null && m_isSys)
                      {
                          m_typeShowUI.SetRed();
                          m_typeShowUI.RefreshTypePanelShow();
                          m_isSys = false;
                      }
                  }
              },
              {
                  "handleSetOneWarSoul",(severData)=>
                  {
                      if (m_typeShowUI != null)
                          m_typeShowUI.SetRed();
                      // Parameters arrive boxed in m_paraList as id, type byte, success count and
                      // failure count, and are cast back in that order.
                      handleSetOneWarSoul((int)severData.m_paraList[0],(byte)severData.m_paraList[1],(int)severData.m_paraList[2],(int)severData.m_paraList[3]);
                  }
              },
              {
                  "HandleBuyWarSoulSuccessCmd",(data)=>
                  {
                      HandleBuyWarSoulSuccessCmd();
                  }
              },
              {
                  "HandleTrueCoinReward",(data)=>
                  {
                      if (m_typeShowUI != null)
                      {
                          m_typeShowUI.SetRed();
                          m_typeShowUI.RefreshTypePanelShow();
                      }
                  }
                }
        };

        // Ids 1, 10 and 60 are single star up, multi star up and star break; 2, 20 and 70 are the
        // same for strengthen; 30 awakens and 100 activates.
        m_onClickDic = new Dictionary<int, Action<int, bool>>()
        {
            {2,IntensifySingleBtnClick},
            {20,IntensifyMoreBtnClick},
            {70,IntensifyBreakBtnClick},
            {1,UpStarSingleBtnClick},
            {10,UpStarMoreBtnClick},
            {60,UpStarBreakBtnClick},
            {30,AwakenBtnClick},
            {100,ActivateBtnClick}
        };
    }
    //HandleMessage/
    public bool HandleMessage(GameEvent evt)
    {
        // Any server event returns true once the handler table exists, whether or not its command
        // has a handler; other event types return false.
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (m_msgHandlerDic != null)
            {
                if (m_msgHandlerDic.ContainsKey(serverData.m_cmd))
                {
                    m_msgHandlerDic[serverData.m_cmd](serverData);
                }
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Always true, so no event is filtered out before HandleMessage.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }
    #endregion

    #region 按钮回调方法
    /// <summary>
    /// Commands are space-separated text giving the soul id, the count, then the current level. For
    /// soul 5 at strengthen level 3 this sends "strengthenWarSoul 5 1 3", and a soul not in the bag
    /// sends -1 as its level.
    /// </summary>
    private void IntensifySingleBtnClick(int id,bool isuse)
    {
        string str = "strengthenWarSoul " + id + " 1 " + getIntensifyLevById(id);

        EldaRaCore.HandleGMCmd(str);
    }

    /// <summary>
    /// Same as the single version, but the count comes from SoulSysPredefine.m_operationCount.
    /// </summary>
    private void IntensifyMoreBtnClick(int id,bool isuse)
    {
        string str = "strengthenWarSoul " + id + " " + SoulSysPredefine.m_operationCount + " " + getIntensifyLevById(id);
        EldaRaCore.HandleGMCmd(str);
    }

    /// <summary>
    /// The break command sends the soul id, the current strengthen level, then a fixed 1.
    /// </summary>
    private void IntensifyBreakBtnClick(int id,bool isuse)
    {
        string str = "strengthenBreakWarSoul " + id + " " + getIntensifyLevById(id) + " 1";
        EldaRaCore.HandleGMCmd(str);
    }

    /// <summary>
    /// Star up adds a last argument, 1 when diamonds may be used and 0 otherwise; soul 5 at star 2
    /// with diamonds sends "starUpOfWarSoul 5 1 2 1".
    /// </summary>
    private void UpStarSingleBtnClick(int id,bool isUseDiamond)
    {
        int starLevel;

        getUpStarRankAndStarById(id, out starLevel);

        string str = "starUpOfWarSoul " + id + " 1 " + starLevel + " " + (isUseDiamond ? 1 : 0);
        EldaRaCore.HandleGMCmd(str);
    }

    private void UpStarMoreBtnClick(int id,bool isuse)
    {
        int starLevel;

        getUpStarRankAndStarById(id, out starLevel);

        string str = "starUpOfWarSoul " + id + " " + SoulSysPredefine.m_operationCount + " " + starLevel + " " + (isuse ? 1 : 0);
        EldaRaCore.HandleGMCmd(str);
    }

    private void UpStarBreakBtnClick(int id,bool isuse)
    {
        int starLevel;
        getUpStarRankAndStarById(id, out starLevel);

        string str = "starUpBreakOfWarSoul " + id + " " + starLevel;
        EldaRaCore.HandleGMCmd(str);
    }

    private void AwakenBtnClick(int id,bool isuse)
    {
        string str = "awakenOfWarSoul " + id + " " + getAwakenLevById(id);
        EldaRaCore.HandleGMCmd(str);
    }

    /// <summary>
    /// Activation needs only the soul id, and its result is handled by handleActiveWarSoulSuc.
    /// </summary>
    private void ActivateBtnClick(int id,bool isuse)
    {
        string str = "activeOneWarSoul " + id;
        EldaRaCore.HandleGMCmd(str);
    }

    /// <summary>
    /// Reads the current level from the client's soul bag, returning -1 when the bag is missing or
    /// has no such id.
    /// </summary>
    private int getIntensifyLevById(int id)
    {
        WarSoulBag warSoulBag = GameClient.game_client_.war_soul_bag_;
        if (warSoulBag != null && warSoulBag.all_war_soul_.ContainsKey(id))
        {
            return warSoulBag.all_war_soul_[id].strengthen_level_;
        }
        return -1;
    }
    private void getUpStarRankAndStarById(int id,out int starLevel)
    {
        WarSoulBag warSoulBag = GameClient.game_client_.war_soul_bag_;
        if (warSoulBag != null && warSoulBag.all_war_soul_.ContainsKey(id))
        {
            starLevel = warSoulBag.all_war_soul_[id].star_level_;
        }
        else starLevel = -1;
    }

    private int getAwakenLevById(int id)
    {
        WarSoulBag warSoulBag = GameClient.game_client_.war_soul_bag_;
        if (warSoulBag != null && warSoulBag.all_war_soul_.ContainsKey(id))
        {
            return warSoulBag.all_war_soul_[id].awaken_level_;
        }
        return -1;
    }
    #endregion

    #region 服务器数据返回

    private void handleSetWarSoulState(FromServerData serverData)
    {
    }

    /// <summary>
    /// Shows the unlock effect for soul ip, refreshes the panel, plays the sound and a short
    /// message, and moves the guide on.
    /// </summary>
    private void handleActiveWarSoulSuc(int ip)
    {
        SoulSysPredefine.m_curOperation = 3;
        

        if(m_typeShowUI != null)
        {
            m_typeShowUI.SetRed();
            m_typeShowUI.PlayUnLock(ip);
            m_typeShowUI.RefreshTypePanelShow();
        }
        PubMethod.PlaySound(AudioType.AC_SOULSYS_ACTIVATION);
        PublicDialogSys.GetInstance().ShowFlashDialog("战魂激活成功");

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// The shade covers the type panel for three seconds while effects play. type picks the
    /// sequence: 2 and 7 strengthen, 1 and 6 star up, 3 awaken; other types get only the refresh,
    /// sound and callback. Types 6, 7 and a successful 3 skip the guide step here, because their
    /// sequences can reach playLevUp, which advances the guide itself.
    /// </summary>
    private void handleSetOneWarSoul(int id, byte type, int suc_count, int fail_count)
    {
        if (m_typeShowUI != null)
            m_typeShowUI.ShadeActive(true);
        int tmpId = -1;
        tmpId = TimerHelper.SetTimer(() =>
        {
            if (m_typeShowUI != null)
                m_typeShowUI.ShadeActive(false);

            TimerHelper.KillTimer(tmpId);
        }, 3.0f);
        SoulSysPredefine.m_curOperation = 3;
        SoulSysPredefine.m_sucFightValueMaker = GameClient.game_client_.getWarSoulAbility(id) * 6;
        //刷新数据
        if(m_typeShowUI != null)
        {
            m_typeShowUI.RefreshTypePanelShow();
        }
        //战魂特效
        if (type == 2 || type == 7)
        {
            StrengthenFxu(id, suc_count, fail_count, type);
        }
        else if (type == 1 || type == 6)
        {
            UpStarFxu(id, suc_count, fail_count, type);
        }
        else if (type == 3)
        {
            AwakenFxu(id, suc_count, fail_count, type);
        }

        //声效
        if (suc_count > 0)//操作成功播放音效
        {

            PubMethod.PlaySound(AudioType.AC_SOULSYS_ACTIVATION);
        }

        //操作前提  非突破升级---
        if (type != 7 && type != 6 && !(type == 3 && suc_count > 0))
            GuideSys.GetInstance().ExcuteNextGuide();

        if (m_refreshRed != null)
            m_refreshRed();
    }

    /// <summary>
    /// Plays the image effect at once, then after 1.5 seconds plays the success effects (if any
    /// attempt succeeded) and the banner. Type 7 also opens the level-up panel and plays the
    /// panel's break animation, whatever the counts. The timer checks m_typeShowUI first, since
    /// ExitSys may have cleared it meanwhile.
    /// </summary>
    private void StrengthenFxu(int id, int suc_count, int fail_count, int type)
    {
        if (m_typeShowUI == null) return;
        //播特效
        m_typeShowUI.PlayImageEffect(id);
        //播文本;播成功失败动画;等待动画结束结束操作 
        int tmpId1 = -1;
        tmpId1 = TimerHelper.SetTimer(() =>
        {
            if (m_typeShowUI == null)
            {
                TimerHelper.KillTimer(tmpId1);
                return;
            }
            bool isSuc = suc_count > 0;
            if (isSuc)
            {
                m_typeShowUI.PlayStrengthenFxu();
                m_typeShowUI.PlayAttriFxu();
            }
            bool isMulty = suc_count + fail_count > 1;
            PlayOperationAnimation(type, isSuc,isMulty,"强化", suc_count, fail_count);
            if (type == 7)
            {
                playLevUp(id, type);
                m_breakAnim.CrossFade("FXU_SoulSysPanel");
            }

            TimerHelper.KillTimer(tmpId1);
        }, 1.5f);
    }

    /// <summary>
    /// Waits three seconds after the star effect. For type 6 with at least one success, the break
    /// animation plays and the level-up panel opens one second later, about four seconds in all;
    /// type 1 never opens that panel.
    /// </summary>
    private void UpStarFxu(int id, int suc_count, int fail_count, int type)
    {
        if (m_typeShowUI == null) return;
        m_typeShowUI.PlayUpStarFxu();
        int tmpId1 = -1;
        int tmpId2 = -1;
        tmpId1 = TimerHelper.SetTimer(() =>
        {
            if (m_typeShowUI == null)
            {
                TimerHelper.KillTimer(tmpId1);
                return;
            }
            bool isSuc = suc_count > 0;
            bool isMulty = suc_count + fail_count > 1;
            if (suc_count >= 1)
            {

                m_typeShowUI.PlayAttriFxu();
                if (type == 6)//升星
                {
                    if (isSuc)
                    {
                        m_breakAnim.CrossFade("FXU_SoulSysPanel");
                        tmpId2 = TimerHelper.SetTimer(() =>
                        {
                            playLevUp(id, type);
                            TimerHelper.KillTimer(tmpId2);
                        }, 1f);

                    }
                }
            }
            m_typeShowUI.PlayStarUpFxuAndStar();
            PlayOperationAnimation(type, isSuc,isMulty,"升星",suc_count, fail_count);
            TimerHelper.KillTimer(tmpId1);
        }, 3f);
    }

    /// <summary>
    /// After half a second, a successful awaken plays its effects and opens the level-up panel one
    /// second later. A failed one shows nothing further, since no banner is played for type 3.
    /// </summary>
    private void AwakenFxu(int id, int suc_count, int fail_count, int type)
    {
        if (m_typeShowUI == null) return;
        m_typeShowUI.PlayBreackFxu();
        int tmpid1 = -1;
        int tmpid2 = -1;
        tmpid1 = TimerHelper.SetTimer(() =>
        {
            if (m_typeShowUI == null)
            {
                TimerHelper.KillTimer(tmpid1);
                return;
            }
            if (suc_count >= 1)//操作成功播特效
            {
                m_typeShowUI.PlayStrengthenFxu();
                m_typeShowUI.PlayAttriFxu();
                tmpid2 = TimerHelper.SetTimer(() =>
                {
                    playLevUp(id, type);
                    TimerHelper.KillTimer(tmpid2);
                }, 1f);
            }
            TimerHelper.KillTimer(tmpid1);
        }, 0.5f);

    }

    /// <summary>
    /// Skipped once the result panel is gone; otherwise it fills and shows the panel, then advances
    /// the guide.
    /// </summary>
    private void playLevUp(int id, int type)
    {
        if (m_levUp == null) return;
        m_levUp.UpLev(id, type);
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    #endregion

    #region 别的服务器数据返回方法

    /// <summary>
    /// Shows a purchase message and refreshes the red points and type panel if the screen is open.
    /// </summary>
    private void HandleBuyWarSoulSuccessCmd()
    {

        PublicDialogSys.GetInstance().ShowFlashDialog("购买成功");
        if (m_typeShowUI != null)
        {
            m_typeShowUI.SetRed();
            m_typeShowUI.RefreshTypePanelShow();
        }
    }

    #endregion
}
