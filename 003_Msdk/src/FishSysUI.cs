/*
 * Drives a fishing screen: it caches panel widgets and scene objects, wires their buttons, spawns
 * the player avatar holding a rod, and runs a timed cast-and-strike round. GoFishing plays the
 * cast clip and, once that clip ends, starts the circle animation and sets isPlay. A circle click
 * while its scale x is at most 1.2 sends the reward command with 1; if the animation stops first,
 * OnUpdate sends it with 0. fashingOver then plays the win or lost sequence and shows the result
 * sprite. Buttons report through one callback shared with SelectedRodPanel, and delayed timers
 * check fields that OnDestroy nulls, so they stop acting after teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the panel GameObject passed in and the avatar it creates; OnDestroy destroys both.
/// </summary>
public class FishingSysUI
{
    /// <summary>
    /// Must run while the scene objects named here exist: Camera.main, the player spawn point, the
    /// click-effect parent and the celebration root are looked up by name, and GameObject.Find
    /// returns null for inactive or missing objects.
    /// </summary>
    public FishingSysUI(Action<FishingBtnEvent, object> callBack, GameObject panelGo)
    {
        // Maps button object names to events; BtnClick looks up the clicked object's name here, so
        // renaming a button in the prefab cuts it off from its event.
        BtnNameToEventType = new Dictionary<string, FishingBtnEvent>()
        {
            {"Btn_Addvitality", FishingBtnEvent.addVigor },
            {"fashingover", FishingBtnEvent.back },
            {"Btn_Addcoin", FishingBtnEvent.addCoin},
            {"Btn_Addmoeny", FishingBtnEvent.addmoney},
        };

        // Item id to fish model path; fashingOver attaches the model to rodFishPoint on a win with
        // one of these ids, and ShowFishTips uses the same three ids for fish1 to fish3.
        ShowFishingOkFish = new Dictionary<int, string>()
        {
            {40090, "Scene_HomeFarm_Fish01" },
            {40091, "Scene_HomeFarm_Fish02" },
            {40092, "Scene_HomeFarm_Fish03" },
        };

        // Profession id to the weapon object name on that avatar; ShowPlayerModel removes that
        // weapon and puts the rod under its parent, so professions missing here get no rod and
        // rodAnim stays null.
        playerProArtifactDic = new Dictionary<int, string>()
        {
            {1,"Player_Boy01_Weapon01"},
            {2,"Player_Girl01_Weapon01"},
            {3,"Player_Boy02_Weapon01"},
            {4,"Player_Girl02_Weapon01"},
        };

        // Suffixes appended to the profession 2 weapon name, because that avatar carries one
        // weapon object per hand.
        playerGirlDoubleHand = new List<string>()
        {
            "_L",
            "_R",
        };
        CallBack = callBack;

        playerPos = GameObject.Find("Scene_HomeFarm_Player");
        GameObject go = GameObject.Find("FX_S_ClickParent");
        // fux_ripple is the screen click effect that ShowFuxclickGo toggles.
        fux_ripple = TGCommonFunc.GetGameObjectByName(go, "FX_S_Click");

        gameObject = panelGo;
        rodSelectPanel = TGCommonFunc.GetGameObjectByName(gameObject, "RodSelectPanel");
        cricleGo = TGCommonFunc.GetGameObjectByName(gameObject, "cricle");
        cricleAnimation = TGCommonFunc.GetComponentByName<Animation>(gameObject, "cricleSprite");
        vitalityLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "vitalityLabel");
        coinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "coinLabel");
        moneyLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "moenyLabel");
        fashingOverSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "fashingover");
        rewardSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "rewardSprite");
        fux_reward = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Light");
        CountLabel1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CountLabel1");
        CountLabel2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CountLabel2");
        CountLabel3 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CountLabel3");
        cricleParent = TGCommonFunc.GetGameObjectByName(gameObject, "cricleParent");
        fishItem1 = TGCommonFunc.GetGameObjectByName(gameObject, "fish1");
        fishItem2 = TGCommonFunc.GetGameObjectByName(gameObject, "fish2");
        fishItem3 = TGCommonFunc.GetGameObjectByName(gameObject, "fish3");
        HintPanel = TGCommonFunc.GetGameObjectByName(gameObject, "HintPanel");
        BlackPlane = TGCommonFunc.GetComponentByName<TweenAlpha>(gameObject, "BlackPlane");
        fuxCricleGo = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_FishingSys");
        mainCameraGo = Camera.main.gameObject;
        GameObject second = GameObject.Find("celeberat");
        // The celebration animation sits outside the panel under the object found above;
        // showMainCameraGo swaps it with the main camera.
        celeberatAnim = TGCommonFunc.GetComponentByName<Animation>(second, "QingZhu_Camera");
        // The circle parts, hint panel and fade plane start hidden; GoFishing, OnUpdate and
        // ShowHintPanel turn them on later.
        celeberatAnim.gameObject.SetActive(false);
        cricleParent.SetActive(false);
        cricleGo.SetActive(false);
        HintPanel.SetActive(false);
        fuxCricleGo.SetActive(false);
        BlackPlane.gameObject.SetActive(false);

        // Each mapped button is found by name and routed to BtnClick, which resolves the event
        // from that same name.
        foreach (var data in BtnNameToEventType)
        {
            var btn = TGCommonFunc.GetGameObjectByName(gameObject,data.Key);
            TGCommonFunc.AddBtnMsg(btn, BtnClick);
        }
        // The circle is a button too; BtnClick treats a click on it as the strike.
        TGCommonFunc.AddBtnMsg(cricleGo, BtnClick);
        // Closing the hint panel starts a cast; the activeSelf check stops a repeated click from
        // casting twice.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(HintPanel,"CloseBG"),
            (GameObject btn) =>
            {
                if (HintPanel.activeSelf)
                {
                    HintPanel.SetActive(false);
                    GoFishing();
                }
            });
        // Pressing a fish icon shows its item tip and releasing hides it, so the tip only stays up
        // while held.
        TGCommonFunc.AddBtnMsg(fishItem1, ShowFishTips, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(fishItem1, CloseFishTips, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(fishItem2, ShowFishTips, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(fishItem2, CloseFishTips, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(fishItem3, ShowFishTips, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(fishItem3, CloseFishTips, UIButtonMsg.Trigger.OnRelease);
    }

    /// <summary>
    /// Tears down in order: rod panel first, then the panel and the avatar, then the cached
    /// references are nulled. The nulls matter because timers set by GoFishing, fashingOver and
    /// ShowFuxclickGo may still fire and test these fields before acting. A second call does
    /// nothing since gameObject is already null.
    /// </summary>
    public void OnDestroy()
    {
        if (selectRodUI!=null)
        {
            selectRodUI.OnDestroy();
            selectRodUI = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);

            gameObject = null;

            // The avatar is built by ShowPlayerModel outside the panel hierarchy, so destroying
            // the panel does not remove it.
            if (this.m_player != null)
                UnityEngine.GameObject.Destroy(m_player.GetAvatar());
            this.m_player = null;
            rodSelectPanel = null;
            fux_ripple = null;
            vitalityLabel =null;
            coinLabel = null;
            moneyLabel = null;
            fashingOverSprite = null;
            rewardSprite = null;
            fux_reward = null;
            CountLabel1 = null;
            CountLabel2 = null;
            CountLabel3 = null;
            playerPos = null;
            cricleParent = null;
            rodAnim = null;
            rodFishPoint = null;
            fishItem1 = null;
            fishItem2 = null;
            fishItem3 = null;
            HintPanel = null;
            cricleGo = null;
            cricleAnimation = null;
            mainCameraGo = null;
            celeberatAnim = null;
            BlackPlane = null;
            fuxCricleGo = null;
        }

    }

    /// <summary>
    /// Resets the round flags so a stale isPlay cannot send a reward command, and hides the
    /// previous result sprite.
    /// </summary>
    public void Show()
    {
        isPlay = false;
        isShowPlane = false;
        fashingOverSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Caches data so a rod panel created later by ShowSelectRodPanel receives it; null input is
    /// ignored and the old labels stay. Example: vitality 3 and vitality_max 10 display as 3/10.
    /// </summary>
    public void SetData(FishingData data)
    {
        if (data != null)
        {
            fishingData = data;
            vitalityLabel.text = data.vitality + "/" + data.vitality_max;
            CountLabel1.text = data.fishCount1.ToString();
            CountLabel2.text = data.fishCount2.ToString();
            CountLabel3.text = data.fishCount3.ToString();
            if (selectRodUI != null)
            {
                selectRodUI.SetData(data);
            }
            // Coin and money are read from the global player, not from data.
            resetCoin();
        }
    }

    /// <summary>
    /// The null checks make this a no-op after OnDestroy, so callers may invoke it at any time.
    /// </summary>
    public void resetCoin()
    {
        if (this.gameObject != null && coinLabel != null && moneyLabel != null)
        {
            coinLabel.text = GameClient.game_client_.player_.coin_.ToString();
            moneyLabel.text = GameClient.game_client_.player_.money_.ToString();
        }
    }

    /// <summary>
    /// Builds the avatar with six clips whose list order the rest of the class indexes: 0 Idle, 1
    /// Idle02, 2 ShuaiGan, 3 Win, 4 Lost, 5 WinShow. GoFishing and fashingOver read m_clipList
    /// without a null check, so this must run before them.
    /// </summary>
    public void ShowPlayerModel()
    {
        int profession = GameClient.game_client_.player_.player_pro_id_;
        string modelId = PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)profession);

        GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
        // Adding clips in a different order changes which animation each index plays.
        m_clipList = new List<AnimationClip>();
        AnimationClip clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_Idle");
        m_clipList.Add(clip);
        clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_Idle02");
        m_clipList.Add(clip);
        clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_ShuaiGan");
        m_clipList.Add(clip);
        clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_Win");
        m_clipList.Add(clip);
        clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_Lost");
        m_clipList.Add(clip);
        clip = PubMethod.GetSystemCommonAnimClip("FishingSys/", "Scene_HomeFarm_DiaoYu_Player_WinShow");
        m_clipList.Add(clip);

        m_player = new CharacterAnimPlayer(modelId, m_clipList, PubMethod.GetLocalPlayerFashionData(),
        PubMethod.GetLocalPlayerWingId(), player.show_appearace_, (int)player.player_pro_id_,
        string.Empty, false, "TemplateController");
        if (m_player == null)
        {
            return;
        }
        // Without the spawn point the avatar is placed with no parent and an error is logged.
        if (playerPos != null)
            m_player.SetAvatarPos(Vector3.zero, Vector3.zero, playerPos);
        else
        {
            m_player.SetAvatarPos(Vector3.zero, Vector3.zero, null);
            EldaRaCore.LogError("未找到主角生成点  playerPos");
        }

        GameObject avatar = m_player.GetAvatar();

        if (playerProArtifactDic.ContainsKey(profession))
        {
            GameObject parentGameObj = null;
            // Profession 2 checks both hand objects; the parent of the last one found becomes the
            // rod's parent.
            if (profession == 2)
            {
                for (int i = 0; i < playerGirlDoubleHand.Count; i++)
                {
                    GameObject weaponObj = TGCommonFunc.GetGameObjectByName(avatar, playerProArtifactDic[profession] + playerGirlDoubleHand[i]);
                    if (weaponObj != null)
                    {
                        parentGameObj = weaponObj.transform.parent.gameObject;
                        GameObject.Destroy(weaponObj);
                    }
                }
            }
            else
            {
                // Expects the avatar to contain this weapon object, since its parent is read
                // straight away.
                GameObject weaponObj = TGCommonFunc.GetGameObjectByName(avatar, playerProArtifactDic[profession]);
                parentGameObj = weaponObj.transform.parent.gameObject;
                GameObject.Destroy(weaponObj);
            }
            // The rod is instantiated under the weapon's former parent; its Animation sits on a
            // child named like the rod object, and Point_Fish is where a caught fish model is
            // attached.
            GameObject obj = PubMethod.GetInstanceGObyPath("Scene_HomeFarm_YuGan", parentGameObj);
            rodAnim = TGCommonFunc.GetComponentByName<Animation>(obj, obj.name);
            rodFishPoint = TGCommonFunc.GetGameObjectByName(obj, "Point_Fish");
        }
        // Avatar and rod both start in their idle clips.
        m_player.Play(m_clipList[0]);
        if (rodAnim != null)
        {
            rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Idle");
        }

    }

    /// <summary>
    /// Creates the rod panel on first use, seeding it with the last data from SetData, then passes
    /// isShow to Hide, which sets the panel active to that value, so true shows it.
    /// </summary>
    public void ShowSelectRodPanel(bool isShow,int rodLv = -1)
    {
        if (selectRodUI == null)
        {
            selectRodUI = new SelectedRodPanel(rodSelectPanel, CallBack);
            if (fishingData != null)
            {
                selectRodUI.SetData(fishingData);
            }
        }
        selectRodUI.Hide(isShow);
    }

    /// <summary>
    /// Toggles the click ripple after a delay, 1 second when showing and 2 when hiding, so after a
    /// strike the ripple stays up two more seconds. The null check covers timers that fire after
    /// OnDestroy.
    /// </summary>
    public void ShowFuxclickGo(bool Show)
    {
        float timer = Show ? 1 : 2;
        TimerHelper.SetTimer(() =>
               {
                   if (fux_ripple != null)
                   {
                       fux_ripple.SetActive(Show);
                   }
               }, timer);

    }

    /// <summary>
    /// Reapplies the stored select flag; selectRodUI must already exist, so ShowSelectRodPanel has
    /// to run first.
    /// </summary>
    public void SetRodData(int rodID)
    {
        selectRodUI.SetSelectSpriteType(isShowSelectSprite);
    }

    /// <summary>
    /// Cast sequence: cast clip on avatar and rod, circle parent on, ripple after 1 second. Once
    /// the cast clip's length has passed, the circle shows and animates and isPlay opens the strike
    /// window; circle clicks before then are ignored because isPlay is still false.
    /// </summary>
    public void GoFishing()
    {
        if (m_player != null)
        {
            m_player.Play(m_clipList[2]);
        }
        if (rodAnim != null)
        {
            rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_ShuaiGan");
        }

        cricleParent.SetActive(true);
        ShowFuxclickGo(true);
        // The delay is the cast clip length, so the strike phase begins as the cast animation
        // finishes.
        TimerHelper.SetTimer(() =>
        {
            if (cricleGo != null)
            {
                cricleGo.SetActive(true);
            }
            if (cricleAnimation != null)
            {
                cricleAnimation.Play("Scene_HomeFarm_DiaoYu");
            }
            // From here either BtnClick or OnUpdate ends the round by clearing isPlay.
            isPlay = true;
            if (m_player != null)
            {
                m_player.Play(m_clipList[1]);
            }
            if (rodAnim != null)
            {
                rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Idle02");
            }
        }, m_clipList[2].length);
    }

    #region 按钮响应
    /// <summary>
    /// Named buttons forward their event with a null payload. A circle click schedules the ripple
    /// off and only sends the reward command with 1 while isPlay is set and the circle's scale x is
    /// at most 1.2. Example: at scale 1.1 it sends; at scale 1.5 nothing is sent and the round
    /// keeps running.
    /// </summary>
    void BtnClick(GameObject btn)
    {
        if (BtnNameToEventType.ContainsKey(btn.name))
        {
            CallBack(BtnNameToEventType[btn.name],null);
        }
        else if (btn == cricleGo)
        {
            ShowFuxclickGo(false);
            if (isPlay && cricleAnimation.transform.localScale.x <= 1.2f)
            {
                EldaRaCore.HandleGMCmd("getFishPondFishingRewards 1");
                // Clearing isPlay keeps OnUpdate from also sending the 0 result for this round.
                isPlay = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Ends the round with 0 when the circle animation stops while isPlay is still set, ticks the
    /// rod panel, hides the celebration once its animation stops, and keeps the circle effect on
    /// only while the circle's scale x is at most 1.2.
    /// </summary>
    public void OnUpdate()
    {
        if (isPlay&&
            !cricleAnimation.isPlaying)
        {
            ShowFuxclickGo(false);
            EldaRaCore.HandleGMCmd("getFishPondFishingRewards 0");
            isPlay = false;
        }

        if (selectRodUI != null)
        {
            selectRodUI.OnUpdate();
        }

        if (isShowPlane)
        {
            if (celeberatAnim != null)
            {
                if (!celeberatAnim.isPlaying)
                {
                    celeberatAnim.gameObject.SetActive(false);
                    isShowPlane = false;
                }
            }
        }

        // Same 1.2 threshold as BtnClick, so the effect is visible exactly in the scale range
        // where a click counts.
        if (cricleAnimation.transform.localScale.x <= 1.2f)
        {
            if (!fuxCricleGo.activeSelf)
            {
                fuxCricleGo.SetActive(true);
            }
        }
        else if (fuxCricleGo.activeSelf)
        {
            fuxCricleGo.SetActive(false);
        }
       
    }



    /// <summary>
    /// Sets the result sprite and reward light from isWin and hides the circle at once, then plays
    /// the win or lost clip. After that clip's length avatar and rod return to idle and the result
    /// sprite appears with its collider off; one second later the circle parent hides and the
    /// collider is re-enabled. The result sprite is the fashingover object mapped to the back
    /// event, so back cannot be clicked during that second.
    /// </summary>
    public void fashingOver(bool isWin,int fishingId = 0)
    {
        fashingOverSprite.spriteName = isWin ? "congratulations" : "miss";
        fux_reward.SetActive(isWin);
        cricleGo.SetActive(false);

            // If the item lookup returns null, the reward icon is neither shown nor changed.
            if (fishingId != 0 && isWin)
            {
            GameObject fishGo = null;
            ItemNormalData data = PubMethod.GetItemNormalData(fishingId, false);
            if (data != null)
            {
                rewardSprite.gameObject.SetActive(true);
                rewardSprite.spriteName = data.ItemIcon;
            }
            // Only the three mapped ids get a fish model on the rod; it is destroyed when the win
            // clip ends.
            if (ShowFishingOkFish.ContainsKey(fishingId))
            {
                fishGo = PubMethod.GetInstanceGObyPath(ShowFishingOkFish[fishingId], rodFishPoint);
            }

            if (m_player != null)
            {
                m_player.Play(m_clipList[3]);
            }
            if (rodAnim != null)
            {
                rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Win");
            }
            // The delay equals the win clip length; the fashingOverSprite null check skips
            // everything if OnDestroy ran in between.
            TimerHelper.SetTimer(() =>
                {
                    if (fashingOverSprite == null)
                    {
                        return;
                    }
                    if (m_player != null)
                    {
                        m_player.Play(m_clipList[0]);
                    }
                    if (rodAnim != null)
                    {
                        rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Idle");
                    }
                    fashingOverSprite.gameObject.SetActive(true);
                    fashingOverSprite.collider2D.enabled = false;
                    if (isWin)
                    {
                        PubMethod.PlaySound("Sound_FightWin");
                    }
                    TimerHelper.SetTimer(() =>
                        {
                            if (cricleParent == null || fashingOverSprite == null)
                            {
                                return;
                            }
                            cricleParent.SetActive(false);
                            fashingOverSprite.collider2D.enabled = true;
                        }, 1.0f);
                    if (fishGo != null)
                    {
                        GameObject.Destroy(fishGo);
                    }
                }, m_clipList[3].length);
            }
            else
            {
                // Reached when isWin is false or fishingId is 0; the reward icon is hidden in both
                // cases.
                rewardSprite.gameObject.SetActive(false);

                if (m_player != null)
                {
                    m_player.Play(m_clipList[4]);
                }
                if (rodAnim != null)
                {
                    rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Lost");
                }
            // Same timing as the win branch but keyed to the lost clip length, with no sound and
            // no fish model.
            TimerHelper.SetTimer(() =>
                {
                    if (fashingOverSprite == null)
                    {
                        return;
                    }
                    if (m_player != null)
                    {
                        m_player.Play(m_clipList[0]);
                    }
                    if (rodAnim != null)
                    {
                        rodAnim.Play("Scene_HomeFarm_DiaoYu_YuGan_Idle");
                    }
                    fashingOverSprite.collider2D.enabled = false;
                    TimerHelper.SetTimer(() =>
                        {
                            if (cricleParent == null || fashingOverSprite == null)
                            {
                                return;
                            }
                            cricleParent.SetActive(false);
                            fashingOverSprite.collider2D.enabled = true;
                        }, 1.0f);
                    fashingOverSprite.gameObject.SetActive(true);
                }, m_clipList[4].length);
            }
    }

    /// <summary>
    /// GoFishing and fashingOver index this list by position.
    /// </summary>
    private List<AnimationClip> m_clipList;
    /// <summary>
    /// Kept so SetRodData can reapply it to the rod panel.
    /// </summary>
    private bool isShowSelectSprite;
    /// <summary>
    /// selectRodUI must already exist, so ShowSelectRodPanel has to run first.
    /// </summary>
    public void SetSelectShow(bool show)
    {
        isShowSelectSprite = show; 
        selectRodUI.SetSelectSpriteType(isShowSelectSprite);
    }

    /// <summary>
    /// Created lazily by ShowSelectRodPanel and null until then.
    /// </summary>
    private SelectedRodPanel selectRodUI;
    #region 钓鱼和选杆
    //选择杆
    GameObject rodSelectPanel;
    #endregion
    //屏幕点击特效
    private GameObject fux_ripple;
    //加号
    private UILabel vitalityLabel;
    private UILabel coinLabel;
    private UILabel moneyLabel;
    private int rodId;
    //钓鱼成功失败
    private UISprite fashingOverSprite;
    private UISprite rewardSprite;
    private GameObject fux_reward;
    private UILabel CountLabel1;
    private UILabel CountLabel2;
    private UILabel CountLabel3;
    //player角色
    private GameObject playerPos;
    private GameObject cricleParent;
    private GameObject mainCameraGo;
    private Animation celeberatAnim;
    /// <summary>
    /// Show sets it false; while it is true, OnUpdate waits for the celebration animation to stop
    /// and then hides it.
    /// </summary>
    private bool isShowPlane;
    UITweener BlackPlane;
    //rod
    private Animation rodAnim;
    private GameObject rodFishPoint;

    //鱼
    private GameObject fishItem1;
    private GameObject fishItem2;
    private GameObject fishItem3;
    private GameObject HintPanel;    

    //cricle
    private GameObject cricleGo;
    private Animation cricleAnimation;
    private GameObject fuxCricleGo;
    /// <summary>
    /// True only from the end of the cast clip until the round's result command; gates both the
    /// strike in BtnClick and the timeout in OnUpdate.
    /// </summary>
    private bool isPlay;
    private float cricleSpeed;
    private Dictionary<string, FishingBtnEvent> BtnNameToEventType;
    private Dictionary<int, string> ShowFishingOkFish;
    private Dictionary<int, string> playerProArtifactDic;
    private List<string> playerGirlDoubleHand;
    #region principal panel
    /// <summary>
    /// The panel root passed to the constructor; resetCoin and OnDestroy test it to see whether the
    /// panel still exists.
    /// </summary>
    GameObject gameObject;
    /// <summary>
    /// Receives every button event, including those from SelectedRodPanel.
    /// </summary>
    private Action<FishingBtnEvent, object> CallBack;
    #endregion 

    #region  private parament   
    private CharacterAnimPlayer m_player;
    private FishingData fishingData;
    #endregion



    #region  
    /// <summary>
    /// Shows either the celebration object or the main camera, never both; does nothing after
    /// OnDestroy has nulled celeberatAnim.
    /// </summary>
    private void showMainCameraGo(bool isshow)
    {
        if (celeberatAnim != null)
        {
            celeberatAnim.gameObject.SetActive(!isshow);
            mainCameraGo.SetActive(isshow);
        }       
    }

    /// <summary>
    /// Hides the last result sprite without touching round state.
    /// </summary>
    public void resetSys()
    {
        fashingOverSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps the pressed icon to its item id and shows the tip at the icon's position, offset by
    /// -100 on x.
    /// </summary>
    private void ShowFishTips(GameObject go)
    {
        ItemNormalData data = null;
        if(go == fishItem1)
        {
            data = PubMethod.GetItemNormalData(40090, false);
        }
        else if(go == fishItem2)
        {
            data = PubMethod.GetItemNormalData(40091, false);
        }
        else if (go == fishItem3)
        {
            data = PubMethod.GetItemNormalData(40092, false);
        }
        CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), data, go.transform.position,
            new Vector3(-100,0, 0));
    }

    private void CloseFishTips(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Closing this panel through CloseBG starts GoFishing.
    /// </summary>
    public void ShowHintPanel()
    {
        HintPanel.SetActive(true);
    }

    /// <summary>
    /// Same check-then-cast logic as the CloseBG handler built in the constructor.
    /// </summary>
    private void aye(GameObject btn)
    {
        if (HintPanel.activeSelf)
        {
            HintPanel.SetActive(false);
            GoFishing();
        }
    }

    #endregion
}

// 钓鱼杆选择面板
public class SelectedRodPanel
{
    /// <summary>
    /// The BtnNameToEventType field initializer runs before this body, so the loop sees all four
    /// buttons and routes each one found to BtnClick.
    /// </summary>
    public SelectedRodPanel(GameObject go,Action<FishingBtnEvent, object> callBack)
    {
        gameObject = go;
        CallBack = callBack;
        selectSprite = TGCommonFunc.GetGameObjectByName(gameObject,"selectSprite");
        resetCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "resetLabel");
        CoinLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CoinLabel");
        foreach (var data in BtnNameToEventType)
        {
            var btn = TGCommonFunc.GetGameObjectByName(gameObject, data.Key);
            TGCommonFunc.AddBtnMsg(btn, BtnClick);
        }
    }

    /// <summary>
    /// Destroys the panel object and drops references; SetData checks gameObject, so later calls do
    /// nothing.
    /// </summary>
    public void OnDestroy()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);

            gameObject = null;
            CallBack = null;
            resetCoinLabel = null;
            selectSprite =null;
            CoinLabel = null;
            fishingData = null;
        }
    }

    /// <summary>
    /// Forwards the named event with a null payload to the callback shared with FishingSysUI.
    /// </summary>
    void BtnClick(GameObject btn)
    {
        if (BtnNameToEventType.ContainsKey(btn.name))
        {
            CallBack(BtnNameToEventType[btn.name], null);
        }
    }

    /// <summary>
    /// Sets the panel active to isShow, so true shows it, and stops the cycling in OnUpdate.
    /// </summary>
    public void Hide(bool isShow)
    {
        gameObject.SetActive(isShow);
        isRandom = false;
    }

    /// <summary>
    /// Shows the max rod coin, and the reset label shows a fixed text when isShowCoin is set or the
    /// reset cost otherwise.
    /// </summary>
    public void SetData(FishingData data)
    {
        if (gameObject != null)
        {
            fishingData = data;
            float proportion = (float)data.vitality / (float)data.vitality_max;
            CoinLabel.text = data.maxRodCoin.ToString();
            resetCoinLabel.text = data.isShowCoin? "免费" : data.resetCoin.ToString();
        }
    }

    public void SetSelectSpriteType(bool show)
    {
        selectSprite.SetActive(show);
    }

    /// <summary>
    /// While isRandom is set, steps randomId down every 0.2 seconds and wraps from 0 back to 2.
    /// Example: 2, 1, 0, 2 at 0, 0.2, 0.4 and 0.6 seconds, the same range as the keys of
    /// levelToPos.
    /// </summary>
    public void OnUpdate()
    {
        if (isRandom)
        {
            randomSpeed -= Time.deltaTime;

            if (randomSpeed <= 0f)
            {
                if (randomId - 1 >= 0)
                {
                    randomId--;
                }
                else
                {
                    randomId = 2;
                }
                // Resetting instead of adding 0.2 drops any overshoot from a long frame rather
                // than carrying it over.
                randomSpeed = 0.2f;
            }
        }
    }

    private bool isRandom;
    private float randomSpeed = 0.2f;
    private int randomId = 2;

    #region 选择杆面板
    GameObject gameObject;
    private Action<FishingBtnEvent, object> CallBack;
    #endregion

    #region 显示杆界面
    private UILabel resetCoinLabel;
    private GameObject selectSprite;
    private UILabel CoinLabel;
    #endregion

    private int RodId;
    private FishingData fishingData;

    /// <summary>
    /// Three positions keyed 2, 1, 0 from left to right by x.
    /// </summary>
    Dictionary<int, Vector3> levelToPos = new Dictionary<int, Vector3>() {
        { 2, new Vector3(-334, 86, 0) },
        { 1, new Vector3(11, 86, 0) },
        { 0, new Vector3(357, 86, 0) },
    };

    /// <summary>
    /// Rod panel button names to events, sent through BtnClick.
    /// </summary>
    private Dictionary<string, FishingBtnEvent> BtnNameToEventType = new Dictionary<string, FishingBtnEvent>()
        {
            {"Btn_Reset", FishingBtnEvent.reset },
            {"Btn_Star", FishingBtnEvent.start},
            {"Btn_Coin", FishingBtnEvent.getmaxRod},
            {"Btn_Select", FishingBtnEvent.isSelectMax},
        };
}
