/*
 * Drives one side of a two-sided card duel: it binds that side's UI widgets and owns its hand of
 * card slots, its HP and anger values, its 3D character model and the effects attached to it. A
 * round starts with startNewRound, which refills and sorts the hand. The player picks a card
 * through buttonClick, while the AI side only announces its turn by event; either way discard
 * records currentCard and sends DISCARD or FORCE_DISCARD. setResult then resolves the outcome
 * through opreatCardResult, playWin and the playLoseResult and playAngry coroutines, which change
 * HP and anger, play actions, effects and sounds, and in most branches end by sending NEW_BEGIN.
 * Each side reaches its opponent through SwearingPkSys's pkPanel, and update must run every frame
 * to drive the timed effects and slide the bar widths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoTable;
using Module_ResourceMgr;

/// <summary>
/// PK界面的玩家的类
/// </summary>
public class UISwearingPKPlayerScript
{
    /// <summary>
    /// 主Obj
    /// </summary>
    public GameObject gameObject;
    UITexture Texture_Head;                         //头像
    UISprite Sprite_Hp;                             //hp
    UISprite Sprite_Angry;                          //愤怒
    UILabel Label_Card;                             //牌面
    UISprite Label_Cardbg;                          //牌面
    UILabel Label_Name;                             //主角名字
    /// <summary>
    /// PK的四张牌
    /// </summary>
    public List<UISwearingCardScript> cards = null;
    /// <summary>
    /// 选的牌
    /// </summary>
    public SwearingCardData currentCard = null;
    /// <summary>
    /// 出牌后激活的状态
    /// </summary>
    public SwearingAngryData currentAngryData = null;
    /// <summary>
    /// The opponent's active anger state, stored by startNewRound and read by buttonClick to refuse
    /// skill cards when its forceBlockSkill is set.
    /// </summary>
    SwearingAngryData enemyAngryData = null;
    /// <summary>
    /// 愤怒回合
    /// </summary>
    public int angryLastTime = 0;
    bool isPlayer = false;                          //是否为玩家 不是就是敌人
    /// <summary>
    /// 是否已经用过牌
    /// </summary>
    public bool hadDiscard = false;                 //是否已经用过牌
    /// <summary>
    /// HP limit and current value. refreshUI clamps currentHp to 0..maxHp, and both the bar width
    /// in update and the fill in refreshUI come from currentHp / maxHp.
    /// </summary>
    int maxHp = 0;
    int currentHp = 0;
    /// <summary>
    /// Anger works like HP. When currentAngry reaches maxAngry the side can enter its anger state
    /// in setResult or playAngry, and playCalmOrAngryLose drops it to half of maxAngry.
    /// </summary>
    int maxAngry = 0;
    int currentAngry = 0;
    /// <summary>
    /// Anger added to this side on every tie in opreatNormalResult; it is set by setBaseData.
    /// </summary>
    int tieAngryAdd = 0;

    GameObject FXU_Angry;                           //愤怒特效
    GameObject FXU_HP;                              //hp特效

    /// <summary>
    /// Created asynchronously in addRole, so it stays null until the model has loaded, and update
    /// skips all of its work until then.
    /// </summary>
    CharacterAnimPlayer role = null;                //模型

    /// <summary>
    /// Animation clips listed in the swearing config; the list is rebuilt each time addRole runs
    /// and is handed to the model.
    /// </summary>
    List<AnimationClip> clipList = new List<AnimationClip>();   //也是有动作

    /// <summary>
    /// Taken from the avatar once it loads. update reads layer 0's state from it to return the
    /// model to idle after a finished action.
    /// </summary>
    Animator animator = null;                       //动画控制器

    /// <summary>
    /// Counts the FORCE_DISCARD events that discard sends in the current round; startNewRound
    /// resets it to 0.
    /// </summary>
    int continueUseNum = 0;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="obj">画布</param>
    /// <param name="player">是否为玩家 false为敌人</param>
    public UISwearingPKPlayerScript(GameObject obj,bool player)
    {
        // isPlayer is set before init because init only wires click handlers for the player side,
        // and creatPlayer picks the model card id from it.
        isPlayer = player;
        init(obj);
    }
    /// <summary>
    /// Looks up all child widgets by name, rebuilds the card list, binds the speech bubble and
    /// starts loading the model. It runs from the constructor, so cards is normally null here and
    /// the clearing branch only matters on a repeated call.
    /// </summary>
    void init(GameObject obj)
    {
        gameObject = obj;
        Texture_Head = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Head");
        Sprite_Hp = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Slider_Hp");
        Sprite_Angry = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Slider_Angry");
        Label_Cardbg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "labelbg");
        Label_Card = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Card");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");

        FXU_Angry = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_Angry");
        FXU_HP = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_HP");

        // The name label is hidden here and is otherwise only cleared by destroy.
        Label_Name.gameObject.SetActive(false);

        if (cards != null)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                cards[i].Destory();
            }
            cards.Clear();
        }
        else
        {
            cards = new List<UISwearingCardScript>();
        }

        // Card slots are found by consecutive names Button_Card01, Button_Card02 and so on until a
        // name is missing, so the hand size equals the number of such children. At i = 10 the loop
        // would look for Button_Card010.
        for (int i = 1; TGCommonFunc.GetGameObjectByName(gameObject, "Button_Card0" + i) != null; i++)
        {
            GameObject c = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Card0" + i);
            cards.Add(new UISwearingCardScript(c));
            // Only the player's slots respond to clicks; the AI side plays through events and
            // coroutines instead.
            if (isPlayer)
            {
                TGCommonFunc.AddBtnMsg(c, buttonClick, UIButtonMsg.Trigger.OnClick);
            }
        }

        //对话框
        sayLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "sayLabel");
        // The bubble sprite is looked up as a child of the speech label, so the label must be
        // found before this lookup.
        saySprite = TGCommonFunc.GetComponentByName<UISprite>(sayLabel.gameObject, "saybg");
        // The bubble starts hidden and is shown by showSayInfo or showSayHitInfo.
        sayLabel.gameObject.SetActive(false);

        // The model is created last, after all widgets are bound.
        creatPlayer();

    }

    UILabel sayLabel = null;
    UISprite saySprite = null;
    /// <summary>
    /// Shows one of the card's three attack lines at random. UnityEngine.Random.Range with int
    /// arguments excludes the upper bound, so rand is 0, 1 or 2. With a null card or a null line,
    /// the bubble is left as it was.
    /// </summary>
    public void showSayInfo(SwearingCardData carddata)
    {
        string say = null;
        int rand = UnityEngine.Random.Range(0, 3);
        if (carddata != null)
        {
            if (rand == 0)
                say = carddata.attackSay_0;
            if (rand == 1)
                say = carddata.attackSay_1;
            if (rand == 2)
                say = carddata.attackSay_2;
        }
        if (say != null)
        {
            saySprite.spriteName = "fight_wen_13";
            // While this side is in an anger state, the bubble uses the second sprite.
            if (currentAngryData != null)
            {
                saySprite.spriteName = "fight_wen_14";
            }
            sayLabel.gameObject.SetActive(true);
            sayLabel.text = say;
        }
    }
    /// <summary>
    /// Works like showSayInfo but draws from the card's three hit lines; it is used when this side
    /// takes damage.
    /// </summary>
    public void showSayHitInfo(SwearingCardData carddata)
    {
        string say = null;
        int rand = UnityEngine.Random.Range(0, 3);
        if (carddata != null)
        {
            if (rand == 0)
                say = carddata.hitSay_0;
            if (rand == 1)
                say = carddata.hitSay_1;
            if (rand == 2)
                say = carddata.hitSay_2;
        }
        if (say != null)
        {
            saySprite.spriteName = "fight_wen_13";
            if (currentAngryData != null)
            {
                saySprite.spriteName = "fight_wen_14";
            }
            sayLabel.gameObject.SetActive(true);
            sayLabel.text = say;
        }
    }
    /// <summary>
    /// Hides the bubble only; its text stays set until the next line is shown.
    /// </summary>
    public void hideSayInfo()
    {
        sayLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The single effect currently attached to the model. showEffect replaces it and desEffect
    /// removes it.
    /// </summary>
    GameObject m_targetFx = null;
    /// <summary>
    /// The pending delayed effect set by showEffectAfterTime (seconds left, effect name and sound
    /// name), consumed by update.
    /// </summary>
    float EffectAferTime = 0.0f;
    string effectName = null;
    string attAudioName = null;
    /// <summary>
    /// Spawns a BattleParticle effect on the model after removing the previous one, so at most one
    /// such effect lives in m_targetFx at a time. It needs role to be loaded, because the avatar is
    /// passed to the instantiation.
    /// </summary>
    public void showEffect(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        desEffect();

        if (null == m_targetFx && null != name && name.Length > 0)
        {
            m_targetFx = PubMethod.GetInstanceGObyPath("BattleParticle/" + name, role.GetAvatar());

            if (null != m_targetFx)
            {
                m_targetFx.SetActive(true);
                SetObjLayer8(m_targetFx);
            }   
        }
    }
    /// <summary>
    /// Puts the object and every descendant on layer 8, the layer addRole also gives the avatar, so
    /// effects end up on the same layer as the model.
    /// </summary>
    void SetObjLayer8(GameObject obj)
    {
        obj.layer = 8;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            SetObjLayer8(obj.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Only records the request. update counts EffectAferTime down each frame and fires showEffect
    /// and the sound once the value drops below zero. A time of zero or less schedules nothing,
    /// because update only counts down a positive value.
    /// </summary>
    void showEffectAfterTime(string name, float time, string _audioName)
    {
        EffectAferTime = time;
        effectName = name;
        attAudioName = _audioName;
    }
    /// <summary>
    /// 销毁特效
    /// </summary>
    public void desEffect()
    {
        // Destroys the current effect if there is one; the field is cleared either way.
        if (null != m_targetFx)
        {
            GameObject.Destroy(m_targetFx);
        }

        m_targetFx = null;
    }
    /// <summary>
    /// 4张牌显示或隐藏
    /// </summary>
    /// <param name="isShow"></param>
    public void showOrHideCard(bool isShow)
    {
        // Only toggles visibility; card data and state stay unchanged.
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].gameObject.SetActive(isShow);
        }
    }
    /// <summary>
    /// Seconds until the tie flash effect is removed; a non-positive value means no timer is
    /// running.
    /// </summary>
    float deuceDeleteTime = -1;
    /// <summary>
    /// 逻辑层update
    /// </summary>
    public void update()
    {
        // Nothing runs while the panel is missing or inactive, so all timers pause while it is
        // hidden.
        if (gameObject == null || !gameObject.activeSelf)
            return;

        if (role != null)
        {
            role.Update();
            if (animator != null)
            {
                AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);
                // A normalizedTime above 1 means the current state has played through once, so the
                // model returns to idle. dead() is evaluated on each such frame, and while HP is
                // zero it plays the death action and spawns its effect again instead.
                if (animstate.normalizedTime > 1.0f)
                {
                    if (!dead())
                        role.Play("WD2System_OP_Idle");
                }
            }
            //播放动作时  播放相对应的特效
            if (EffectAferTime > 0)
            {
                // Example: a 0.5 s delay at frames of about 0.0167 s fires on roughly the
                // thirtieth frame, when the value first goes below zero.
                EffectAferTime -= Time.deltaTime;
                if (EffectAferTime < 0)
                {
                    showEffect(effectName);
                    if (!string.IsNullOrEmpty(attAudioName))
                    {
                        EldaRaCore.GetIntance().GetAudioMgr().PlaySound(string.Format("BattleAudio/{0}", attAudioName), -1);
                    }

                }
            }
            //平局 3秒后删除特效
            if (deuceDeleteTime > 0)
            {
                // Set to 3 by a tie in opreatNormalResult. When it expires, the flash is destroyed
                // and the face returns to normal.
                deuceDeleteTime -= Time.deltaTime;
                if (deuceDeleteTime < 0)
                {
                    if (null != deuce)
                    {
                        GameObject.Destroy(deuce.gameObject);
                    }
                    setFaceNormal();
                }
            }

            // Ends the 1-second close-up started by showCameraEffect: the point camera is
            // destroyed and both Scene01 cameras are turned back on.
            if (CameraEffectTime > 0)
            {
                CameraEffectTime -= Time.deltaTime;
                if (CameraEffectTime <= 0)
                {
                    UnityEngine.Object.Destroy(effectCameraObj);
                    GameObject scence1 = GameObject.Find("Scene01");
                    GameObject common_camera = TGCommonFunc.GetGameObjectByName(scence1, "Camera");
                    common_camera.SetActive(true);
                    common_camera = TGCommonFunc.GetGameObjectByName(scence1, "Camera2");
                    common_camera.SetActive(true);
                    setFaceNormal();
                }
            }

            // Target widths scale the bars to 256 and 140 pixels. Example: currentHp 30 of maxHp
            // 100 gives (int)76.8 = 76, and currentAngry 50 of 100 gives 70.
            int percentHP = (int)((float)256 * ((float)currentHp / (float)maxHp));
            int percentAngry = (int)((float)140 * ((float)currentAngry / (float)maxAngry));
            // Each frame the width moves one pixel toward its target, so a drop from 256 to 76
            // takes 180 frames. setBaseData avoids this slide by setting the widths directly.
            int hp = Sprite_Hp.width;
            if (Sprite_Hp.width < percentHP)
            {
                hp++;
                Sprite_Hp.width = hp;
            }
            else if (Sprite_Hp.width > percentHP)
            {
                hp--;
                Sprite_Hp.width = hp;
            }
            int angry = Sprite_Angry.width;
            if (Sprite_Angry.width < percentAngry)
            {
                angry++;
                Sprite_Angry.width = angry;
            }
            else if (Sprite_Angry.width > percentAngry)
            {
                angry--;
                Sprite_Angry.width = angry;
            }
        }
    }

    /// <summary>
    /// Handles a click on one of the player's slots by matching the clicked object to a card; the
    /// loop stops at the first match.
    /// </summary>
    void buttonClick(GameObject btn)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].gameObject == btn)
            {
                // A skill card is refused when the opponent's anger forbids skills.
                if (enemyAngryData != null && enemyAngryData.forceBlockSkill && cards[i].data.type == TGEnum.SwearingCardType.SkillCard)
                {
                    //强制阻止技能卡的使用没法选择技能卡
                    PublicDialogSys.GetInstance().ShowFlashDialog("对方愤怒阻止了技能卡牌");
                }
                else
                {
                    if (cards[i].data != null)
                    {
                        // Skill cards are also refused while this side's own anger has
                        // canUseAllCard set; that state plays normal cards through discard's
                        // FORCE_DISCARD path.
                        if (currentAngryData != null && currentAngryData.canUseAllCard && cards[i].data.type == TGEnum.SwearingCardType.SkillCard)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("当前的愤怒不允许使用技能卡牌");
                        }
                        else
                            discard(cards[i]);
                    }
                }
                break;
            }
        }
    }


    /// <summary>
    /// 结算牌
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public void setResult(TGEnum.SwearingPKResult result, SwearingCardData enemyCardData, SwearingAngryData enemyAngryData, List<UISwearingCardScript> enemyAllCard)
    {

        // The enemyAngryData parameter hides the field of the same name inside this method. With
        // neither side angry, the outcome goes straight to opreatCardResult. Otherwise a loss or a
        // win against an enemy card is applied directly, skipping the Sophism handling, while ties
        // and a missing enemy card still go through opreatCardResult.
        if (currentAngryData == null && enemyAngryData == null)
        {
            opreatCardResult(result, enemyCardData, enemyAngryData);
        }
        else if (enemyCardData != null)
        {
            if (result == TGEnum.SwearingPKResult.Lose)
            {
                // The hit is delayed by the enemy card's hitEffectPlayTime so the damage lands
                // after its attack effect.
                EldaRaCore.GetIntance().StartCoroutine(playLoseResult(enemyCardData.hitEffectPlayTime, enemyCardData));

            }
            else if (result == TGEnum.SwearingPKResult.Win)
            {
                playWin();
            }
            else
            {
                opreatCardResult(result, enemyCardData, enemyAngryData);
            }
        }
        else
        {
            opreatCardResult(result, enemyCardData, enemyAngryData);
        }


        // Anger bookkeeping runs after the outcome, so it sees changes made by playWin but not
        // those the hit coroutine makes after its delay.
        if (currentAngryData == null)
        {
            if (currentAngry >= maxAngry)
            {
                SwearingAngryDataMap angryDataMap = TGLocalDataManager.getInstance().GetDataMap<SwearingAngryDataMap>();
                if (null != angryDataMap)
                {
                    // A random anger state is drawn from the table; the lower bound 0 is inclusive
                    // and Count is exclusive, so every entry can be drawn.
                    currentAngryData = angryDataMap.dataList[UnityEngine.Random.Range(0, angryDataMap.dataList.Count)];
                }
            }
        }
        else
        {

            // Example: with lastsRound 2, the counter reaches 1 after the first result and 2 after
            // the second, which ends the state. The state also ends early if anger has fallen
            // below maxAngry.
            angryLastTime++;
            if (angryLastTime >= currentAngryData.lastsRound || currentAngry < maxAngry)
            {
                angryLastTime = 0;
                currentAngry = 0;
                currentAngryData = null;
                // Ending the state removes its effect and hides the black screen started by
                // playAngry.
                if (angrgObj != null)
                    GameObject.Destroy(angrgObj);
                angrgObj = null;
                SwearingPkSys.GetInstance().HideBlackScreen();
            }
        }
    }

    /// <summary>
    /// Reports whether the hand holds a card of the given realType and uses up the first match by
    /// clearing its data, so that slot is empty and fillCards refills it next round.
    /// </summary>
    bool isHaveCard(List<UISwearingCardScript> AllCard, TGEnum.RealSwearingCardType type)
    {
        for (int i = 0; i < AllCard.Count; i++)
        {
            if (AllCard[i].data != null && AllCard[i].data.realType == type)
            {
                AllCard[i].data = null;
                return true;
            }
        }
        return false;
    }

    void opreatCardResult(TGEnum.SwearingPKResult result, SwearingCardData enemyCardData, SwearingAngryData enemyAngryData)
    {
        // When this side's Sophism card wins, it uses the opponent's card: the enemy card's gains
        // go to this side and its attack is played here.
        if (currentCard.realType == TGEnum.RealSwearingCardType.Sophism && result == TGEnum.SwearingPKResult.Win)
        {
            currentHp = currentHp + enemyCardData.hpAdd;
            currentAngry = currentAngry + enemyCardData.angryAdd;
            role.Play(enemyCardData.attackActionName);
            showEffectAfterTime(enemyCardData.attackEffectName, enemyCardData.attackEffectPlayTime, enemyCardData.attAudioName);
            showSayInfo(enemyCardData);
            showCameraEffect(enemyCardData);
            return;
        }
        // A normal enemy card always goes through opreatNormalResult, whatever this side played.
        if (enemyCardData.type == TGEnum.SwearingCardType.NormalCard)
        {
            opreatNormalResult(result, enemyCardData, enemyAngryData);

        }
        else if (enemyCardData.realType == TGEnum.RealSwearingCardType.Sophism && result != TGEnum.SwearingPKResult.Tie)
        {
            // An enemy Sophism that wins or loses turns this side's card back on it. A loss
            // applies this side's own card as the hit, unless that card is Angry, in which case
            // the round just ends with NEW_BEGIN.
            if (result == TGEnum.SwearingPKResult.Lose)
            {
                if (currentCard.realType != TGEnum.RealSwearingCardType.Angry)
                    EldaRaCore.GetIntance().StartCoroutine(playLoseResult(currentCard.hitEffectPlayTime, currentCard));
                else
                {
                    GameEvent evt = new GameEvent();
                    evt.EvtType = EventMainType.SystemMessageEvent;
                    evt.Para = SwearingPkSys.NEW_BEGIN;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }
            }
            else if (result == TGEnum.SwearingPKResult.Win)
                playWin();


        }
        else
        {
            opreatNormalResult(result, enemyCardData, enemyAngryData);

        }
    }

    /// <summary>
    /// Resolves an ordinary outcome: a loss schedules the hit coroutine, a win applies this side's
    /// card, and a tie adds tieAngryAdd anger.
    /// </summary>
    void opreatNormalResult(TGEnum.SwearingPKResult result, SwearingCardData enemyCardData, SwearingAngryData enemyAngryData)
    {
        if (result == TGEnum.SwearingPKResult.Lose)
        {
            EldaRaCore.GetIntance().StartCoroutine(playLoseResult(enemyCardData.hitEffectPlayTime, enemyCardData));
        }
        else if (result == TGEnum.SwearingPKResult.Win)
        {
            playWin();
        }
        else
        {
            currentAngry += tieAngryAdd;
            // Only the player instance plays the tie shake and flash and sends NEW_BEGIN from this
            // method.
            if (isPlayer == true)
            {
                GameEvent gameevt = null;
                gameevt = new GameEvent();
                gameevt.EvtType = EventMainType.SystemMessageEvent;
                gameevt.Para = "Scene_Shakeshort";
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameevt);


                deuce = PubMethod.GetInstanceGObyPath("BattleParticle/FX_WD2System_OP_Flash", role.GetAvatar());

                // update removes the flash after 3 seconds.
                deuceDeleteTime = 3;

                if (null != deuce)
                {
                    SetObjLayer8(deuce);
                    deuce.SetActive(true);
                }




                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.SystemMessageEvent;
                evt.Para = SwearingPkSys.NEW_BEGIN;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            // Tie anger can fill the bar, and playAngry then starts the anger sequence if this
            // side is alive.
            if (currentAngry >= maxAngry && currentHp > 0)
            {
                EldaRaCore.GetIntance().StartCoroutine(playAngry());
            }
        }
    }


    /// <summary>
    /// Applies this side's current card as the winner. Its hpAdd and angryAdd go to this side
    /// (refreshUI clamps them later), and the attack effect is delayed by attackEffectPlayTime.
    /// currentCard and role must both be set.
    /// </summary>
    void playWin()
    {
        currentHp = currentHp + currentCard.hpAdd;
        currentAngry = currentAngry + currentCard.angryAdd;
        role.Play(currentCard.attackActionName);
        showEffectAfterTime(currentCard.attackEffectName, currentCard.attackEffectPlayTime, currentCard.attAudioName);
        showSayInfo(currentCard);
        showCameraEffect(currentCard);

    }

    /// <summary>
    /// Seconds left on the close-up camera; update ends the close-up when the value reaches zero.
    /// </summary>
    float CameraEffectTime = 0;
    GameObject effectCameraObj = null;
    /// <summary>
    /// Switches to a close-up by disabling both Scene01 cameras and spawning a point camera under
    /// the avatar's CameraBone. If the bone is missing, the method returns with the cameras off,
    /// but the timer is already set, so update still turns them back on after 1 second. The card's
    /// face is applied here and setFaceNormal restores it when the timer ends.
    /// </summary>
    void showCameraEffect(SwearingCardData ccard)
    {
        CameraEffectTime = 1.0f;
        GameObject scence1 = GameObject.Find("Scene01");
        GameObject common_camera = TGCommonFunc.GetGameObjectByName(scence1, "Camera");
        common_camera.SetActive(false);
        common_camera = TGCommonFunc.GetGameObjectByName(scence1, "Camera2");
        common_camera.SetActive(false);
        GameObject camera = TGCommonFunc.GetGameObjectByName(role.GetAvatar(), "CameraBone");
        if (camera == null)
            return;

        effectCameraObj = PubMethod.GetInstanceGObyPath("WD2System_PointCamera", camera);

        if (!string.IsNullOrEmpty(ccard.beginAudioName))
        {
            EldaRaCore.GetIntance().GetAudioMgr().PlaySound(string.Format("BattleAudio/{0}", ccard.beginAudioName), -1);
        }
        setFace(ccard.face);
    }

    /// <summary>
    /// Applies an incoming hit after waitTime seconds and then lets this side answer. A surviving
    /// Calm card against a non-Calm card cuts the opponent's anger, full anger leads to playAngry,
    /// and a surviving Angry card adds anger. Every branch ends in NEW_BEGIN, either directly or
    /// through playAngry.
    /// </summary>
    IEnumerator playLoseResult(float waitTime, SwearingCardData enemyCardData)
    {
        yield return new WaitForSeconds(waitTime);

        currentHp = currentHp - enemyCardData.hpHurt;
        currentAngry = currentAngry - enemyCardData.angryHurt;
        role.Play(enemyCardData.hitActionName);
        showEffect(enemyCardData.hitEffectName);
        refreshUI();
        if (!string.IsNullOrEmpty(enemyCardData.hitAudioName))
        {
            EldaRaCore.GetIntance().GetAudioMgr().PlaySound(string.Format("BattleAudio/{0}", enemyCardData.hitAudioName), -1);
        }
       
        GameEvent evt = null;
        // Skill cards shake the scene for longer than other cards.
        if(enemyCardData.type == TGEnum.SwearingCardType.SkillCard)
        {
            evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = "Scene_shakelong";
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else
        {
            evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = "Scene_Shakeshort";
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        showSayHitInfo(enemyCardData);
        // Calm answers any non-Calm card even after losing, as long as this side is still alive.
        if (currentHp > 0 && currentCard.realType == TGEnum.RealSwearingCardType.Calm && enemyCardData.realType != TGEnum.RealSwearingCardType.Calm)
        {
            yield return new WaitForSeconds(1.5f);  //休息 再说下一句话

            role.Play(currentCard.attackActionName);
            showEffect(currentCard.attackEffectName); //既使战败方 用愤怒的话也释放技能
            // The opponent of the player side is rightPlayer, and the opponent of the enemy side
            // is leftPlayer.
            UISwearingPKPlayerScript cplayer = isPlayer ? SwearingPkSys.GetInstance().pkPanel.rightPlayer : SwearingPkSys.GetInstance().pkPanel.leftPlayer;
            // Example: opponent anger 80 with angryHurt 30 leaves 50; refreshUI clamps any result
            // below 0 to 0.
            cplayer.currentAngry = cplayer.currentAngry - currentCard.angryHurt;
            showSayInfo(currentCard);
            cplayer.refreshUI();
            yield return new WaitForSeconds(currentCard.attackEffectPlayTime);

        }

        // Full anger takes priority over the Angry card branch. playAngry is started as a separate
        // coroutine and sends NEW_BEGIN itself.
        if (currentAngry >= maxAngry && currentHp > 0)
        {
            yield return new WaitForSeconds(1f);
            EldaRaCore.GetIntance().StartCoroutine(playAngry());
        }
        else if (currentHp > 0 && currentCard.realType == TGEnum.RealSwearingCardType.Angry)
        {
            yield return new WaitForSeconds(1.5f);  //休息 再说下一句话
            role.Play(currentCard.attackActionName);
            showEffect(currentCard.attackEffectName);
            currentAngry = currentAngry + currentCard.angryAdd;
            refreshUI();
            yield return new WaitForSeconds(currentCard.attackEffectPlayTime);

            // angryLastTime is reset so the new anger state counts its rounds from zero.
            if (currentAngry >= maxAngry && currentHp > 0)
            {
                angryLastTime = 0;
                yield return new WaitForSeconds(1f);
                EldaRaCore.GetIntance().StartCoroutine(playAngry());
            }
            else
            {
                GameEvent evt2 = new GameEvent();
                evt2.EvtType = EventMainType.SystemMessageEvent;
                evt2.Para = SwearingPkSys.NEW_BEGIN;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt2);
            }
            // The attack line is shown after the round event has already been sent.
            showSayInfo(currentCard);
        }
        else
        {
            GameEvent evt2 = new GameEvent();
            evt2.EvtType = EventMainType.SystemMessageEvent;
            evt2.Para = SwearingPkSys.NEW_BEGIN;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt2);
        }
    }

    /// <summary>
    /// Starts this side's anger state. It sends NEW_BEGIN and does nothing else when this side is
    /// dead, already has anger data, or already holds an effect in angrgObj. Otherwise it plays the
    /// anger action, effect, sound and black screen, and picks anger data. The opponent then gets
    /// one chance to answer with a Calm or Angry card from its hand.
    /// </summary>
    IEnumerator playAngry()
    {


        // refreshUI runs first so that negative HP is clamped to 0 before the checks.
        refreshUI();
        if (currentHp <= 0)
        {
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.NEW_BEGIN;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if (currentAngryData != null)
        {
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.NEW_BEGIN;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        }
        else if (angrgObj != null)
        {
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.NEW_BEGIN;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else
        {
            angryLastTime = 0;
            role.Play("WD2System_OP_Angry");
            angrgObj = PubMethod.GetInstanceGObyPath("BattleParticle/FX_WD2System_Buff_Angry_02", role.GetAvatar());

            if (angrgObj != null)
            {
                angrgObj.SetActive(true);
                SetObjLayer8(angrgObj);
            }
            EldaRaCore.GetIntance().GetAudioMgr().PlaySound("BattleAudio/WD2System_Sound_Angry", -1);
            SwearingPkSys.GetInstance().ShowBlackScreen();
            if (currentAngryData == null)
            {
                if (currentAngry >= maxAngry)
                {
                    SwearingAngryDataMap angryDataMap = TGLocalDataManager.getInstance().GetDataMap<SwearingAngryDataMap>();
                    if (null != angryDataMap)
                    {
                        currentAngryData = angryDataMap.dataList[UnityEngine.Random.Range(0, angryDataMap.dataList.Count)];
                    }
                }
            }

            //判断是否有安抚
            List<UISwearingCardScript> haveCalm = (isPlayer ? SwearingPkSys.GetInstance().pkPanel.rightPlayer.cards : SwearingPkSys.GetInstance().pkPanel.leftPlayer.cards);
            // The opponent's hand is searched, and a Calm card in it is used up by isHaveCard.
            bool havehaveCalm = isHaveCard(haveCalm, TGEnum.RealSwearingCardType.Calm);
            bool havehaveAngry = false;

            if (havehaveCalm == true)
            {
                yield return new WaitForSeconds(4);

                UISwearingPKPlayerScript winplayer = isPlayer ? SwearingPkSys.GetInstance().pkPanel.rightPlayer : SwearingPkSys.GetInstance().pkPanel.leftPlayer;
                UISwearingPKPlayerScript loseplayer = isPlayer ? SwearingPkSys.GetInstance().pkPanel.leftPlayer : SwearingPkSys.GetInstance().pkPanel.rightPlayer;

                // The played Calm card's data comes from the first Calm entry in the card table,
                // not from the used-up hand card.
                SwearingCardData calmcarddata = getCard(TGEnum.RealSwearingCardType.Calm);
                if (calmcarddata != null)
                {
                    // The opponent plays the winning attack; after the card's hitEffectPlayTime,
                    // this side takes the hit, drops to half anger and leaves the anger state.
                    playCalmOrAngryWin(winplayer, calmcarddata);
                    yield return new WaitForSeconds(calmcarddata.hitEffectPlayTime);

                    playCalmOrAngryLose(loseplayer, calmcarddata);

                }
                yield return new WaitForSeconds(2);
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.SystemMessageEvent;
                evt.Para = SwearingPkSys.NEW_BEGIN;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                // Angry is only checked when no Calm card was found, and it is used up in the same
                // way.
                havehaveAngry = isHaveCard(isPlayer ? SwearingPkSys.GetInstance().pkPanel.rightPlayer.cards : SwearingPkSys.GetInstance().pkPanel.leftPlayer.cards, TGEnum.RealSwearingCardType.Angry);
                if (havehaveAngry == true)
                {
                    yield return new WaitForSeconds(5);

                    UISwearingPKPlayerScript winplayer = isPlayer ? SwearingPkSys.GetInstance().pkPanel.rightPlayer : SwearingPkSys.GetInstance().pkPanel.leftPlayer;
                    UISwearingPKPlayerScript loseplayer = isPlayer ? SwearingPkSys.GetInstance().pkPanel.leftPlayer : SwearingPkSys.GetInstance().pkPanel.rightPlayer;

                    SwearingCardData angrycarddata = getCard(TGEnum.RealSwearingCardType.Angry);
                    if (angrycarddata != null)
                    {
                        playCalmOrAngryWin(winplayer, angrycarddata);
                        yield return new WaitForSeconds(angrycarddata.hitEffectPlayTime);

                        playCalmOrAngryLose(loseplayer, angrycarddata);

                    }
                    yield return new WaitForSeconds(2);

                    // After the exchange the opponent's anger is set to full, and if it is alive
                    // and shows no effect yet, it gets the anger visuals too. Its anger data is
                    // not set here.
                    winplayer.currentAngry = winplayer.maxAngry;  //愤怒满
                    winplayer.refreshUI();

                    if (winplayer.currentHp > 0 && winplayer.angrgObj == null)
                    {
                        winplayer.role.Play("WD2System_OP_Angry");
                        winplayer.angrgObj = PubMethod.GetInstanceGObyPath("BattleParticle/FX_WD2System_Buff_Angry_02", winplayer.role.GetAvatar());
                        if (winplayer.angrgObj != null)
                        {
                            winplayer.angrgObj.SetActive(true);
                            SetObjLayer8(winplayer.angrgObj);
                        }
                        EldaRaCore.GetIntance().GetAudioMgr().PlaySound("BattleAudio/WD2System_Sound_Angry", -1);
                        SwearingPkSys.GetInstance().ShowBlackScreen();
                    }
                    yield return new WaitForSeconds(1);
                    GameEvent evt = new GameEvent();
                    evt.EvtType = EventMainType.SystemMessageEvent;
                    evt.Para = SwearingPkSys.NEW_BEGIN;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }

                // With neither answer available, the round ends at once and this side stays in its
                // anger state.
                if (havehaveCalm == false && havehaveAngry == false)
                {
                    GameEvent evt = new GameEvent();
                    evt.EvtType = EventMainType.SystemMessageEvent;
                    evt.Para = SwearingPkSys.NEW_BEGIN;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }


            }
        }
    }

    /// <summary>
    /// Plays a Calm or Angry counter card as a win for player. The label masking check reads this
    /// instance's currentCard and isPlayer, not those of player, and the background always uses the
    /// fourth button sprite.
    /// </summary>
    void playCalmOrAngryWin(UISwearingPKPlayerScript player, SwearingCardData carddata)
    {
        if (carddata == null)
            return;

        if (currentCard.type == TGEnum.SwearingCardType.SkillCard && !isPlayer && SwearingPkSys.GetInstance().saveMessage == SwearingPkSys.AI_DISCARD)
        {
            player.Label_Card.text = "计谋";
        }
        else
            player.Label_Card.text = carddata.name;
        player.Label_Cardbg.spriteName = "fight_wen_button_4";

        player.role.Play(carddata.attackActionName); //既使战败方 用愤怒的话也释放技能

        player.showEffectAfterTime(carddata.attackEffectName, carddata.attackEffectPlayTime, carddata.attAudioName);

        player.showSayInfo(carddata);

        player.showCameraEffect(carddata);

        player.refreshUI();
    }
    /// <summary>
    /// Applies a Calm or Angry counter as a loss. Anger becomes half of maxAngry by integer
    /// division, so 7 becomes 3, and the anger state, its effect and the black screen are cleared.
    /// </summary>
    void playCalmOrAngryLose(UISwearingPKPlayerScript player, SwearingCardData carddata)
    {
        if (carddata == null)
            return;

        player.currentAngry = player.maxAngry / 2;
        player.role.Play(carddata.hitActionName);
        player.showEffect(carddata.hitEffectName);
        player.refreshUI();
        if (!string.IsNullOrEmpty(carddata.hitAudioName))
        {
            EldaRaCore.GetIntance().GetAudioMgr().PlaySound(string.Format("BattleAudio/{0}", carddata.hitAudioName), -1);
        }
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "Scene_shakelong";
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        player.showSayHitInfo(carddata);
        player.currentAngryData = null;//还原愤怒值

        if (player.angrgObj != null)
            GameObject.Destroy(player.angrgObj);
        player.angrgObj = null;
        player.angryLastTime = 0;
        SwearingPkSys.GetInstance().HideBlackScreen();
    }
    
    /// <summary>
    /// Returns the first table entry with the given realType, or null when the table or a match is
    /// missing.
    /// </summary>
    SwearingCardData getCard(TGEnum.RealSwearingCardType type)
    {
        SwearingCardDataMap carddatamap = TGLocalDataManager.getInstance().GetDataMap<SwearingCardDataMap>();
        if (null == carddatamap)
        {
            return null;
        }

        for (int i = 0; i < carddatamap.dataList.Count; i++)
        {
            if (carddatamap.dataList[i].realType == type)
            {

                return carddatamap.dataList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 初始化玩家模型 注意区分左右
    /// </summary>
    /// <param name="hp">玩家hp</param>
    /// <param name="angry">玩家愤怒</param>
    public void setBaseData(int hp, int angry, int tieAngryAdd)
    {
        // Starts a match with full HP and empty anger; maxHp and maxAngry are later used as
        // divisors by refreshUI and update.
        currentHp = maxHp = hp;
        currentAngry = 0;
        maxAngry = angry;
        this.tieAngryAdd = tieAngryAdd;
        Label_Card.text = string.Empty;
        Label_Card.gameObject.SetActive(false);
        refreshUI();

        // Widths are set directly so the bars start at their exact size instead of sliding from
        // the previous width in update. Example: full HP gives 256 and zero anger gives 0.
        Sprite_Hp.width = (int)((float)256 * ((float)currentHp / (float)maxHp));
        Sprite_Angry.width = (int)((float)140 * ((float)currentAngry / (float)maxAngry));
    }
    /// <summary>
    /// 开始新的轮回
    /// </summary>
    /// <param name="_enemyAngryData">敌人的愤怒状态</param>
    public void startNewRound(SwearingAngryData _enemyAngryData)
    {
        // Resets per-round state before refilling (the force-discard counter, the chosen card, the
        // label and the discard flag) and stores the opponent's anger for buttonClick.
        continueUseNum = 0;
        enemyAngryData = _enemyAngryData;
        currentCard = null;
        Label_Card.text = string.Empty;
        Label_Card.gameObject.SetActive(false);
        hadDiscard = false;

        fillCards();
        // Slots are put into the waiting state; the AI side only acts after a later
        // waitForDiscard(false).
        waitForDiscard(true);

    }
    /// <summary>
    /// 设置是不是要出牌 设置所有牌的是否等待出牌状态
    /// </summary>
    /// <param name="wait"></param>
    public void waitForDiscard(bool wait)
    {
        // Null slots are skipped.
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i] != null)
            {
                cards[i].waitForDiscard(wait);
            }
        }
        // Passing false on the enemy side starts its turn. It either plays all its normal cards
        // when its anger has canUseAllCard, or asks for an AI choice after a delay.
        if (!wait)
        {//是AI
            if (!isPlayer)
            {
                //是否是全普通牌卡
                if (currentAngryData != null && currentAngryData.canUseAllCard)
                {
                    EldaRaCore.GetIntance().StartCoroutine(useAllNormalCard());
                }
                else
                    EldaRaCore.GetIntance().StartCoroutine(autoDiscard());
            }
        }
    }
    /// <summary>
    /// AI出牌
    /// </summary>
    /// <returns></returns>
    IEnumerator autoDiscard()
    {
        // Waits 2 seconds and sends AI_DISCARD; this coroutine chooses no card itself.
        yield return new WaitForSeconds(2);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = SwearingPkSys.AI_DISCARD;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Plays every normal card in hand, one per second. Each is resolved at once through playWin,
    /// removed from its slot and announced with FORCE_DISCARD, while skill cards stay in hand.
    /// Afterwards hadDiscard is set and DISCARD is sent after one more second.
    /// </summary>
    IEnumerator useAllNormalCard()
    {
        GameEvent evt = null;
        int maxNum = cards.Count;
        int useNum = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].data != null && cards[i].data.type == TGEnum.SwearingCardType.NormalCard && useNum < maxNum)
            {
                yield return new WaitForSeconds(1);
                cards[i].showLight(true);
                currentCard = cards[i].data;
                if (currentCard.type == TGEnum.SwearingCardType.SkillCard && !isPlayer && SwearingPkSys.GetInstance().saveMessage == SwearingPkSys.AI_DISCARD)
                {
                    Label_Card.text = "计谋";
                }
                else
                    Label_Card.text = cards[i].showName();
                Label_Card.gameObject.SetActive(true);
                // The label background follows realType: Story, NormalCard and Season have their
                // own sprites, and every other type uses the fourth.
                if (currentCard.realType == TGEnum.RealSwearingCardType.Story)
                    Label_Cardbg.spriteName = "fight_wen_button_1";
                else if (currentCard.realType == TGEnum.RealSwearingCardType.NormalCard)
                    Label_Cardbg.spriteName = "fight_wen_button_2";
                else if (currentCard.realType == TGEnum.RealSwearingCardType.Season)
                    Label_Cardbg.spriteName = "fight_wen_button_3";
                else
                    Label_Cardbg.spriteName = "fight_wen_button_4";
                playWin();
                cards[i].setData(null, isPlayer);

                evt = new GameEvent();
                evt.EvtType = EventMainType.SystemMessageEvent;
                evt.Para = SwearingPkSys.FORCE_DISCARD;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

                refreshUI();
            }
        }
        hadDiscard = true;
        yield return new WaitForSeconds(1);
        evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = SwearingPkSys.DISCARD;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Applies a card's damage and hit action directly, with no delay, effect, sound or event;
    /// refreshUI clamps the result.
    /// </summary>
    public void forceBeHit(SwearingCardData card)
    {
        currentHp = currentHp - card.hpHurt;
        currentAngry = currentAngry - card.angryHurt;
        role.Play(card.hitActionName);
        refreshUI();
    }
    /// <summary>
    /// 出牌
    /// </summary>
    /// <param name="card"></param>
    public void discard(UISwearingCardScript card)
    {


        // Records the card as this round's choice and shows it. An enemy skill card played while
        // the last system message was AI_DISCARD is shown masked as 计谋 instead of by its name.
        card.showLight(true);
        currentCard = card.data;
        if (currentCard.type == TGEnum.SwearingCardType.SkillCard && !isPlayer && SwearingPkSys.GetInstance().saveMessage == SwearingPkSys.AI_DISCARD)
        {
            Label_Card.text = "计谋";
        }
        else
            Label_Card.text = card.showName();
        Label_Card.gameObject.SetActive(true);
        if (currentCard.realType == TGEnum.RealSwearingCardType.Story)
            Label_Cardbg.spriteName = "fight_wen_button_1";
        else if (currentCard.realType == TGEnum.RealSwearingCardType.NormalCard)
            Label_Cardbg.spriteName = "fight_wen_button_2";
        else if (currentCard.realType == TGEnum.RealSwearingCardType.Season)
            Label_Cardbg.spriteName = "fight_wen_button_3";
        else
            Label_Cardbg.spriteName = "fight_wen_button_4";
        hadDiscard = true;

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        // In an anger state with canUseAllCard, up to cards.Count discards per round send
        // FORCE_DISCARD. Example: with 4 slots, the first four send it and a fifth would send
        // DISCARD. The counter resets in startNewRound.
        if (currentAngryData != null && currentAngryData.canUseAllCard && continueUseNum < cards.Count)
        {
            evt.Para = SwearingPkSys.FORCE_DISCARD;
            continueUseNum++;
        }
        else
            evt.Para = SwearingPkSys.DISCARD;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        // The slot is emptied after the event is sent, so fillCards draws a new card for it next
        // round.
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i] == card)
            {
                cards[i].setData(null, isPlayer);
                break;
            }
        }
    }

    /// <summary>
    /// Shows the stored card's name plus valueDescription, whereas discard uses the slot's
    /// showName. Nothing happens without a current card.
    /// </summary>
    public void ShowCardRealName()//返回原始卡牌名字(例如复制卡牌后用)
    {
        if (currentCard == null)
            return;
        if (currentCard.type == TGEnum.SwearingCardType.SkillCard && !isPlayer && SwearingPkSys.GetInstance().saveMessage == SwearingPkSys.AI_DISCARD)
        {
            Label_Card.text = "计谋";
        }
        else
            Label_Card.text = currentCard.name + currentCard.valueDescription;
        Label_Card.gameObject.SetActive(true);
        if (currentCard.realType == TGEnum.RealSwearingCardType.Story)
            Label_Cardbg.spriteName = "fight_wen_button_1";
        else if (currentCard.realType == TGEnum.RealSwearingCardType.NormalCard)
            Label_Cardbg.spriteName = "fight_wen_button_2";
        else if (currentCard.realType == TGEnum.RealSwearingCardType.Season)
            Label_Cardbg.spriteName = "fight_wen_button_3";
        else
            Label_Cardbg.spriteName = "fight_wen_button_4";
    }
    /// <summary>
    /// Draws a random table card into every empty slot while keeping at most two skill cards in
    /// hand, then sorts and redraws all slots. Kept cards retain their data and sortIndex 0; new
    /// ones get sortIndex 1, so sortCards places them after the kept normal cards.
    /// </summary>
    void fillCards()
    {
        SwearingCardDataMap carddatamap = TGLocalDataManager.getInstance().GetDataMap<SwearingCardDataMap>();

        // Skill cards already kept in hand count toward the limit.
        int skillCardNum = 0;// 计数器有几张技能卡
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].data != null && cards[i].data.type == TGEnum.SwearingCardType.SkillCard)
                skillCardNum++;
        }

        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].data == null)
            {
                if (null != carddatamap)
                {
                    SwearingCardData card = carddatamap.dataList[UnityEngine.Random.Range(0, carddatamap.dataList.Count)];
                    // Example: with two skill cards already held, every skill draw is repeated
                    // until a non-skill card comes up. Below two, a skill card is accepted and
                    // raises the count.
                    while (card != null && skillCardNum >= 2 && card.type == TGEnum.SwearingCardType.SkillCard)//当技能卡数量达到2张时 重新抽
                    {
                        card = carddatamap.dataList[UnityEngine.Random.Range(0, carddatamap.dataList.Count)];
                    }
                    cards[i].sortIndex = 1;
                    cards[i].setData(card, isPlayer);
                }
            }
            if (cards[i].data.type == TGEnum.SwearingCardType.SkillCard)
                skillCardNum++;
        }

        sortCards();
        // setData is called again because sortCards only reassigned data; Falsh and
        // showLight(false) then reset each slot's display.
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].setData(cards[i].data, isPlayer);
            cards[i].Falsh();
            cards[i].showLight(false);
        }
    }
    /// <summary>
    /// 排序，普通牌在前技能牌在排序用于优先级
    /// </summary>
    void sortCards()
    {
        // Builds the new order: normal cards kept from the last round (sortIndex 0) first, then
        // newly drawn normal cards (sortIndex 1), then skill cards by priority 1 to 5. Example:
        // new normal A, kept normal B, skill C with priority 2 and skill D with priority 1 become
        // B, A, D, C.
        List<SwearingCardData> tempList = new List<SwearingCardData>(); //排序

        for (int b = 0; b < 2; b++)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].data.type == TGEnum.SwearingCardType.NormalCard && cards[i].sortIndex == b)  // b 第一次的时候给固定牌赋一个设定的排序 
                {
                    tempList.Add(cards[i].data);
                    // Marks the card as kept so that it sorts in the first group next round.
                    cards[i].sortIndex = 0; //为了下次使用
                }
            }
        }
        for (int i = 1; i <= 5; i++)
            for (int j = 0; j < cards.Count; j++)
            {
                if (cards[j].data.type == TGEnum.SwearingCardType.SkillCard && cards[j].data.priority == i)
                {
                    tempList.Add(cards[j].data);
                }
            }
        // tempList matches cards in length only when every slot has data and each skill card's
        // priority is between 1 and 5.
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].data = tempList[i];
        }

    }

    /// <summary>
    /// Empties every slot so that fillCards draws a full new hand, then replays the panel's card
    /// animation from the start.
    /// </summary>
    public void RefreshAllCard()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].data = null;
        }
        fillCards();
        gameObject.animation["FXU_Con_PlayerInfo_Left"].time = 0;
        gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = 1;
        gameObject.animation.CrossFade("FXU_Con_PlayerInfo_Left");
    }

    /// <summary>
    /// Replays the same panel animation without changing the cards.
    /// </summary>
    public void showCard()
    {
        gameObject.animation["FXU_Con_PlayerInfo_Left"].time = 0;
        gameObject.animation["FXU_Con_PlayerInfo_Left"].speed = 1;
        gameObject.animation.CrossFade("FXU_Con_PlayerInfo_Left");
    }

    /// <summary>
    /// The player side uses card id PkLeft and the enemy side PkRight. Any anger effect left from
    /// before is removed together with its black screen.
    /// </summary>
    void creatPlayer()
    {
        int cardId = PkLeft;
        Texture_Head.mainTexture = null;
        if (!isPlayer)
        {
            cardId = PkRight;
        }
        addRole(cardId);

        if (angrgObj != null)
        {
            GameObject.Destroy(angrgObj);
            angrgObj = null;
            SwearingPkSys.GetInstance().HideBlackScreen();
        }
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    void addRole(int cardId)
    {
        // Without card data, the method returns before touching the old model, so role keeps its
        // previous value.
        SCardData cardData = game_client_.getCardData(cardId);
        if (null == cardData)
        {
            return;
        }

        string battleRes = PubMethod.GetRealModelRes(cardData.cardRes_);

        // The previous model is released before the new one is requested.
        if (null != role)
        {
            role.UnInstantiate();
            role = null;
        }

        

        clipList = new List<AnimationClip>();
        SwearingConfigData configData = TGLocalDataManager.getInstance().GetDataMap<SwearingConfigDataMap>().data;
        for (int i = 0; i < configData.animations.Count; i++)
        {
            AnimationClip clip = PubMethod.GetSystemCommonAnimClip(string.Empty, configData.animations[i]);
            clipList.Add(clip);
        }

        // Render target name passed to both model branches below.
        string rt_name = "RenderTexture";



        //icon
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(string.Format("{0}{1}", "HeadIcon/", battleRes), AssetType.AT_Material,
            (UnityEngine.Object _asset, object[] _list) =>
            {
                // The head icon material loads asynchronously from HeadIcon/ plus the model
                // resource name; a failed load leaves the texture that creatPlayer cleared.
                if (null == _asset)
                {
                    return;
                }

                Texture_Head.material = _asset as Material;
            }, null);

        // The leader card is dressed with the local player's fashion, wing and appearance data;
        // any other card uses empty defaults.
        bool bIsLeaderCard = game_client_.isLeaderCard(cardData.card_sid_);
        if (bIsLeaderCard == true)
        {
            SUserPlayer cur_player_info = EldaRaCore.GetIntance().player_;
            new CharacterAnimPlayer(battleRes, clipList, PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(), cur_player_info.show_appearace_, (int)cur_player_info.player_pro_id_, rt_name, true, "TemplateController",
                   (UnityEngine.Object _obj, object[] _list) =>
                   {
                       if (null == _obj)
                       {
                           return;
                       }

                       // In both branches, the model is taken from the callback's first list
                       // entry, placed at Position_01 for the player or Position_02 for the enemy,
                       // set to idle and moved to layer 8.
                       role = _list[0] as CharacterAnimPlayer;
                       role.SetAvatarPos(Vector3.zero, Vector3.zero, GameObject.Find(isPlayer ? "Position_01" : "Position_02"));
                       role.Play("WD2System_OP_Idle");
                       animator = role.GetAvatar().GetComponent<Animator>();
                       role.GetAvatar().layer = 8;
                       SetObjLayer8(role.GetAvatar().transform.gameObject);
                   });
        }
        else
        {
            new CharacterAnimPlayer(battleRes, clipList, null, 0, 0, 0, rt_name, true, "TemplateController",
                (UnityEngine.Object _obj, object[] _list) =>
                {
                    if (null == _obj)
                    {
                        return;
                    }

                    role = _list[0] as CharacterAnimPlayer;
                    role.SetAvatarPos(Vector3.zero, Vector3.zero, GameObject.Find(isPlayer ? "Position_01" : "Position_02"));
                    role.Play("WD2System_OP_Idle");
                    animator = role.GetAvatar().GetComponent<Animator>();
                    role.GetAvatar().layer = 8;
                    SetObjLayer8(role.GetAvatar().transform.gameObject);
                });
        }
    }

    /// <summary>
    /// update中根据hp更新ui 改变大小并特效
    /// </summary>
    public void refreshUI()
    {
        // Values are clamped from below first and from above later. The visibility checks in
        // between see HP and anger already raised to 0, so a bar is hidden exactly when its value
        // is 0.
        if (currentHp < 0)
            currentHp = 0;
        if (currentAngry < 0)
            currentAngry = 0;
        if (currentHp <= 0)
        {
            Sprite_Hp.gameObject.SetActive(false);
        }
        else
        {
            Sprite_Hp.gameObject.SetActive(true);
        }
        if (currentAngry <= 0)
        {
            Sprite_Angry.gameObject.SetActive(false);
        }
        else
        {
            Sprite_Angry.gameObject.SetActive(true);
        }
        if (currentHp > this.maxHp)
            currentHp = this.maxHp;
        if (currentAngry > maxAngry)
            currentAngry = maxAngry;

        // Example: 30 HP of 100 gives a fill of 0.3, which turns the low-HP effect on; the anger
        // effect shows only at full anger.
        Sprite_Hp.fillAmount = (float)this.currentHp / this.maxHp;
        Sprite_Angry.fillAmount = (float)this.currentAngry / this.maxAngry;

        FXU_HP.SetActive(Sprite_Hp.fillAmount <= 0.3);
        FXU_Angry.SetActive(Sprite_Angry.fillAmount >= 1);
    }

    /// <summary>
    /// 此人死亡时候调用  判定为现在的状态
    /// </summary>
    /// <returns></returns>
    public bool dead()
    {
        // Reports whether HP is at or below 0. When it is, any anger effect is replaced by the
        // death action, death effect and sound, and each call in that state spawns them again. The
        // death effect is kept in angrgObj, so playAngry treats a dead side as already showing an
        // effect.
        if (currentHp <= 0)
        {
            if (angrgObj != null)
            {
                GameObject.Destroy(angrgObj);
                angrgObj = null;
                SwearingPkSys.GetInstance().HideBlackScreen();
            }

            role.Play("WD2System_OP_Dead");
            angrgObj = PubMethod.GetInstanceGObyPath("BattleParticle/FX_WD2System_OP_Dead", role.GetAvatar());

            if (angrgObj != null)
            {
                angrgObj.SetActive(true);
                SetObjLayer8(angrgObj);
            }
            EldaRaCore.GetIntance().GetAudioMgr().PlaySound("BattleAudio/WD2System_Sound_Dead", -1);
        }
        return currentHp <= 0;
    }

    public float hpPercent
    {
        // Fraction of HP left, between 0 and 1 once refreshUI has clamped currentHp.
        get { return this.currentHp / (float)this.maxHp; }
    }

    /// <summary>
    /// Flash effect spawned on a tie; update destroys it once deuceDeleteTime runs out.
    /// </summary>
    public GameObject deuce = null;

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void destroy()
    {
        // Releases everything this side owns: card slots, the current effect, the close-up camera,
        // the anger or death effect, the tie flash, the model and finally the panel object. After
        // this, update returns early because gameObject is null.
        if (cards != null)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                cards[i].Destory();
            }
            cards.Clear();
            cards = null;
        }
        currentCard = null;
        currentAngryData = null;
        enemyAngryData = null;
        FXU_Angry = null;
        FXU_HP = null;
        animator = null;
        clipList.Clear();

        sayLabel = null;
        saySprite = null;

        if (null != m_targetFx)
        {
            GameObject.Destroy(m_targetFx.gameObject);
            m_targetFx = null;
        }

        if (null != effectCameraObj)
        {
            GameObject.Destroy(effectCameraObj.gameObject);
            effectCameraObj = null;
        }

        if (null != angrgObj)
        {
            GameObject.Destroy(angrgObj.gameObject);
            angrgObj = null;
        }

        if (null != deuce)
        {
            GameObject.Destroy(deuce.gameObject);
            deuce = null;
        }

        this.Label_Name = null;
        this.Label_Cardbg = null;
        this.Label_Card = null;
        this.Sprite_Angry = null;
        this.Sprite_Hp = null;
        this.Texture_Head = null;


        if (angrgObj != null)
            GameObject.Destroy(angrgObj);
        angrgObj = null;

        if (null != role)
        {
            role.UnInstantiate();
        }
        role = null;

        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;
    }

    /// <summary>
    /// 传入表情代号  进行表情改变
    /// </summary>
    /// <param name="face"></param>
    public void setFace(FaceMap.FaceType face)
    {
        // NORMAL is never loaded here; setFaceNormal restores it instead.
        if (face == FaceMap.FaceType.NORMAL)
        {
            return;
        }

        // The face child is named after the avatar plus _Face. The material is loaded
        // asynchronously and applied when the callback runs, and skipped if loading fails.
        Transform m_faceTransform = role.GetAvatar().transform.FindChild(role.GetAvatar().name + "_Face");

        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(role.GetAvatar().name + "_Face" + FaceMap.m_faceMap[(int)face], AssetType.AT_Material,
            (UnityEngine.Object _asset, object[] _list) =>
            {
                if (null == _asset)
                {
                    return;
                }

                Material faceMaterial = _asset as Material;
                if (null != faceMaterial)
                {
                    m_faceTransform.renderer.material = faceMaterial;
                }
            });
    }

    /// <summary>
    /// Loads the avatar's base face material synchronously and puts it back on the face child.
    /// </summary>
    public void setFaceNormal()
    {
        Transform m_faceTransform = role.GetAvatar().transform.FindChild(role.GetAvatar().name + "_Face");
        m_faceTransform.renderer.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<Material>(role.GetAvatar().name + "_Face");      
    }

    /// <summary>
    /// Holds the anger effect while this side is in its anger state, or the death effect after
    /// dead(); several checks treat a non-null value as visuals already shown.
    /// </summary>
    public GameObject angrgObj;
    /// <summary>
    /// Card ids that creatPlayer passes to addRole for the player side and for the enemy side.
    /// </summary>
    const int PkLeft = 1237;
    const int PkRight = 1418;
}
