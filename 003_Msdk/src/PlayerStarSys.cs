/*
 * Drives the star-image screen. It builds the UI and 3D star scene once, then answers their
 * callbacks: activate one, activate all, property totals, star taps, background taps and the idle
 * countdown. Activation is a two-step exchange: ActivateStar checks the cost and sends a command,
 * and each server reply comes back through HandlePlayerStarUpCmd. That method feeds m_starUpInfos,
 * which PlayStarUpAnimation drains as a timed chain of animations. Star guids map to scene slots
 * as layer * 5 + slot + 1, and layers cycle over four scene layouts. The timers m_timeId and
 * m_moveStarTimeId are shared by several paths and killed on Exit and Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家界面 -> 玩家星象系统
/// </summary>
public class PlayerStarSys : IPlayerStarSysCallBack
{
    /// <summary>
    /// Stars per layer; the star guid for slot s on layer L is L * 5 + s + 1, so layer 2 slot 1 is
    /// guid 12.
    /// </summary>
    private const int m_starPerLevel = 5;
    /// <summary>
    /// Number of scene layouts the layers cycle through; GetSceneIndex and PlayStarUpAnimation take
    /// the layer modulo this.
    /// </summary>
    private const int m_starScene = 4;
    private GameObject m_root;
    private GameObject m_gameObject;
    private GameObject m_scene;
    private PlayerStarSysUI m_playerStarSysUi;
    private PlayerStarScene m_playerStarScene;
    private FightingValueChangeUI m_valueChangeUi;
    /// <summary>
    /// Server activation replies waiting to be animated, taken one at a time by
    /// PlayStarUpAnimation.
    /// </summary>
    private Queue<PlayerStarUpInfo> m_starUpInfos;
    private int m_timeId;
    /// <summary>
    /// Star level captured just before an activation is sent; each reply's level is compared with
    /// it to detect a layer breakthrough.
    /// </summary>
    private int m_preStarLevel;
    /// <summary>
    /// Fight value captured before activation; it is the start of the fight value animation and is
    /// passed to the level-up dialog.
    /// </summary>
    private int m_recordFightNum;
    /// <summary>
    /// Replies received since the last activation request; only the first one starts the animation
    /// chain.
    /// </summary>
    private int m_activateCount;
    private bool m_showStar;
    /// <summary>
    /// Timer that moves the view back to the selected star after 5 seconds; Enter sets it to -1 so
    /// ReStartCountDown stays idle until StarCountDown creates one.
    /// </summary>
    private int m_moveStarTimeId;
    /// <summary>
    /// Selected slot on the current layer, -1 for none; it is cleared when an activation reply
    /// arrives.
    /// </summary>
    private int m_starSelect = -1;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="root"></param>
    public PlayerStarSys(GameObject root)
    {
        m_root = root;
    }

    /// <summary>
    /// 发送激活星象
    /// </summary>
    void IPlayerStarSysCallBack.OnClickActivate()
    {
        ReStartCountDown();
        ActivateStar(false);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 发送激活全部星象
    /// </summary>
    void IPlayerStarSysCallBack.OnClickActivateAll()
    {
        ReStartCountDown();
        ActivateStar(true);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 获取星象的总属性
    /// </summary>
    void IPlayerStarSysCallBack.OnClickProperty()
    {
        ReStartCountDown();
        // Fixed buffers of 20 entries; getStarImageAddProps fills them and returns how many
        // entries are valid.
        int[] indexs = new int[20];
        double[] values = new double[20];
        int count = EldaRaCore.GetIntance().getStarImageAddProps(indexs, values);
        List<string> names = new List<string>();
        List<double> vales = new List<double>();
        List<string> icons = new List<string>();
        LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

        if (map != null)
        {
            // Walks the known property list so results come out in its order, matching each
            // property index against the first count returned entries; properties with no bonus
            // are left out.
            for (int i = 0, len = CardInfoSystem.m_propsInfoList.Count; i < len; i++)
            {
                string s = CardInfoSystem.m_propsInfoList[i];
                int index = GameClient.game_client_.getPropIndex(s);

                for (int j = 0; j < count; j++)
                {
                    if (indexs[j] == index)
                    {
                        names.Add(map.Translate(s));
                        vales.Add(values[j]);

                        TGPropIconDataMap iconDataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();

                        // Without the icon map no icon is added, so icons can end up shorter than
                        // names and vales.
                        if (iconDataMap != null)
                        {
                            icons.Add(iconDataMap.GetPropIconData(s).m_icon);
                        }

                        break;
                    }
                }
            }
        }

        m_playerStarSysUi.ShowStarInfoDialog(false);
        m_playerStarSysUi.RefreshStarProperty(icons, names, vales);
    }

    /// <summary>
    /// 显示星象详细信息
    /// </summary>
    /// <param name="index">点击的星象</param>
    void IPlayerStarSysCallBack.OnClickStar(int index)
    {
        m_starSelect = index;
        int level = GetLevel();
        // Example: player_star_level_ 3 gives layer 2, so tapping slot 1 looks up guid 2 * 5 + 1 +
        // 1 = 12.
        int nextIndex = level * 5 + index + 1;
        GameClient.SStarImageData starData = GameClient.game_client_.getStarImageDataByGuid(nextIndex);

        if (starData != null)
        {
            int coin;
            int star;
            GetActivateCost(nextIndex, out coin, out star);
            // The flag is true when the guid is at or below player_image_index_, meaning the star
            // is already active; GetActivateCost then yields zero.
            m_playerStarSysUi.ShowSelectStar(starData, nextIndex < GameClient.game_client_.player_.player_image_index_ + 1, star, coin);
            m_playerStarScene.SetSelect(GetSceneIndex(level), index);  
        }
    }
  
    /// <summary>
    /// 火星展示结束
    /// </summary>
    void IPlayerStarSysCallBack.EndCountDown()
    {
        TimerHelper.KillTimer(m_moveStarTimeId);
    }

    /// <summary>
    /// Scene callback that starts a fresh 5-second timer to move the view back to the selected
    /// star, but only while the star view is shown; the previous timer is killed first so only one
    /// runs.
    /// </summary>
    void IPlayerStarSysCallBack.StarCountDown()
    {
        if (m_playerStarScene.ShowStar)
        {
            TimerHelper.KillTimer(m_moveStarTimeId);
            m_moveStarTimeId = TimerHelper.SetTimer(() => 
                { 
                    m_playerStarScene.MoveToStar(GetSceneIndex(GetLevel()), m_starSelect);    
                }, 5);
        }
    }
    /// <summary>
    /// 点击空白背景
    /// </summary>
    void IPlayerStarSysCallBack.OnClickBg()
    {
        m_playerStarSysUi.ShowStarInfoDialog(false);
        m_playerStarScene.SetSelect(GetSceneIndex(GetLevel()), -1);
    }

    /// <summary>
    /// 进入玩家星象系统
    /// </summary>
    public void Enter()
    {
        // First entry creates everything, and later entries reuse the objects that Exit hid. The
        // scene is created before the UI because the PlayerStarSysUI constructor sets the scene's
        // UiTransform.
        if (m_playerStarSysUi == null)
        {
            m_gameObject = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerStarSys/PlayerStarSys", m_root);
            GameObject gameObject = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("PlayerStarScene");
            m_scene = Object.Instantiate(gameObject) as GameObject;
            m_playerStarScene = m_scene.GetComponent<PlayerStarScene>();
            m_playerStarScene.Init(this);
            m_playerStarScene.UiCamera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
            m_playerStarSysUi = new PlayerStarSysUI(m_gameObject, m_playerStarScene, this);
            m_valueChangeUi = new FightingValueChangeUI();
            m_starUpInfos = new Queue<PlayerStarUpInfo>();
        }

        m_playerStarSysUi.Show(true);
        m_playerStarScene.Show(true);
        Refresh();
        //如果激活了星象则切换至下一个，没有则显示尚未激活的星象
        ShowUnActivateStar();
        // Reset after ShowUnActivateStar so ReStartCountDown stays idle until the scene calls
        // StarCountDown.
        m_moveStarTimeId = -1;
    }

    /// <summary>
    /// 退出玩家星象系统
    /// </summary>
    public void Exit()
    {
        // Exit only hides the objects; they persist until Destroy.
        if (m_playerStarSysUi != null)
        {
            m_playerStarSysUi.Show(false);
        }
        
        if (m_playerStarScene != null)
        {
            m_playerStarScene.Show(false);
        }
        TimerHelper.KillTimer(m_timeId);
        TimerHelper.KillTimer(m_moveStarTimeId);
    }

    public void Update(double time)
    {
        if (m_valueChangeUi != null)
        {
            m_valueChangeUi.Update(time);
        }
    }

    public void Destroy()
    {
        if (m_gameObject != null)
        {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
        }

        if (m_scene != null)
        {
            GameObject.Destroy(m_scene);
            m_scene = null;
        }

        if (m_playerStarSysUi != null)
        {
            m_playerStarSysUi.Destroy();
            m_playerStarSysUi = null;
        }

        // The scene component goes away with m_scene, so only the reference is dropped here.
        m_playerStarScene = null;

        if (m_valueChangeUi != null)
        {
            m_valueChangeUi.Destroy();
            m_valueChangeUi = null;
        }

        TimerHelper.KillTimer(m_timeId);
        TimerHelper.KillTimer(m_moveStarTimeId);

        if (m_starUpInfos != null)
        {
            m_starUpInfos.Clear();
            m_starUpInfos = null;
        }
    }

    public void Refresh()
    {
        // Example: image index 12 on layer 2 gives star index 12 - 10 = 2 for the scene refresh.
        int starCount = EldaRaCore.GetIntance().player_.player_field_score_;
        int level = GetLevel();
        int starIndex = GetStarIndex(level);
        m_playerStarSysUi.SetStarCount(starCount);
        m_playerStarScene.Refresh(starIndex, GetSceneIndex(level), m_starSelect);
    }

    /// <summary>
    /// 返回当前星象索引
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private int GetStarIndex(int level)
    {
        return GameClient.game_client_.player_.player_image_index_ - level * m_starPerLevel;
    }

    //<summary>
    /// 获取星象层数
    /// </summary>
    /// <returns></returns>
    private int GetLevel()
    {
        // Turns the 1-based player_star_level_ into a 0-based layer: 3 becomes 2, and 25 becomes
        // 23 because it first drops by one extra.
        int level = GameClient.game_client_.player_.player_star_level_;
        if (level >= 25) level--;//25层是两个4层场景的集合，最后一层第五场景为空
        return level - 1;
    }

    //<summary>
    /// 获取当前星象场景索引
    /// </summary>
    /// <returns></returns>
    private int GetSceneIndex(int level)
    {
        // Example: layer 5 uses scene layout 5 % 4 = 1.
        return level % m_starScene;
    }

    /// <summary>
    /// 突破星象层数展示界面
    /// </summary>
    /// <param name="index"></param>
    private void ShowStarLevelUpDialog(int cardId, int starLevel)
    {
        // Shows the breakthrough from starLevel - 1 to starLevel with the fight value recorded
        // before activation. When the dialog closes, the view moves on to the next inactive star
        // if the star view is shown.
        PublicDialogSys.GetInstance().ShowCardStarLevelUpDialog(cardId, starLevel - 1, starLevel, m_recordFightNum,
                delegate()
                {
                    if (m_playerStarScene.ShowStar)
                    {
                        ShowUnActivateStar();
                    }
                });
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// 返回当前战斗力
    /// </summary>
    /// <returns></returns>
    private int GetFightValue()
    {
        int cardId = EldaRaCore.GetIntance().getPlayerCardSid();
        return EldaRaCore.GetIntance().getUnitZhanLi(cardId);
    }

    /// <summary>
    /// 获得激活花费
    /// </summary>
    /// <returns></returns>
    private void GetActivateCost(int index, out int coin, out int star)
    {
        // Sums the coin and battle-star cost of every guid from the next inactive one up to index
        // inclusive. Example: image index 10 and index 12 add guids 11 and 12; an index at or
        // below the current one yields zero.
        coin = star = 0;
        int nextIndex = GameClient.game_client_.player_.player_image_index_ + 1;

        for (int i = nextIndex; i <= index; i++)
        {
            GameClient.SStarImageData data = GameClient.game_client_.getStarImageDataByGuid(i);
            if (data != null)
            {
                coin += data.need_coin_;
                star += data.need_battle_star_;
            }
        }
    }

    /// <summary>
    /// 展示未激活的星象
    /// </summary>
    private void ShowUnActivateStar()
    {
        int level = EldaRaCore.GetIntance().player_.player_star_level_;
        int curIndex = EldaRaCore.GetIntance().player_.player_image_index_;
        // Guid curIndex + 1 is the next star to activate; when it has no data, no star is left.
        GameClient.SStarImageData data = GameClient.game_client_.getStarImageDataByGuid(curIndex + 1);

        if (data != null && level < 25)    // 25 是最高层踢出
        {
            // curIndex % 5 is the slot of guid curIndex + 1 within its layer; example: curIndex 12
            // gives slot 2, and 2 * 5 + 2 + 1 = 13.
            m_playerStarScene.MoveToStar(GetSceneIndex(GetLevel()), curIndex % 5);
        }
    }

    /// <summary>
    /// 重新开始火星展示倒数
    /// </summary>
    private void ReStartCountDown()
    {
        // Only restarts a timer that StarCountDown already created, pushing the return of the view
        // back by another 5 seconds after each user action.
        if (m_moveStarTimeId > 0 && m_playerStarScene.ShowStar)
        {
            TimerHelper.KillTimer(m_moveStarTimeId);
            m_moveStarTimeId = TimerHelper.SetTimer(() => { m_playerStarScene.MoveToStar(GetSceneIndex(GetLevel()), m_starSelect); }, 5);
        }
    }

    /// <summary>
    /// 接受星象激活指令
    /// </summary>
    /// <param name="index">场景索引id</param>
    /// <param name="level">星象层数</param>
    public void HandlePlayerStarUpCmd(List<object> para)
    {
        // The two values are stored crosswise: Index receives para[1] and Level receives para[0],
        // and PlayStarUpAnimation reads them in that arrangement.
        int index = (int)para[0];
        int level = (int)para[1];
        m_starSelect = -1;
        // Shown for the length of the animation chain; PlayStarUpAnimation hides it when the chain
        // ends.
        m_playerStarSysUi.ShowCollider(true);
        m_playerStarSysUi.ShowStarInfoDialog(false);
        m_starUpInfos.Enqueue(new PlayerStarUpInfo() { Index = level, Level = index });

        // Only the first reply clears the selection and starts the chain; later replies are just
        // queued and picked up by the chain's 0.7-second steps.
        if (m_activateCount == 0)
        {
            m_playerStarScene.SetSelect(index, m_starSelect);
            PlayStarUpAnimation();
        }

        m_activateCount++;
    }

    private void PlayStarUpAnimation()
    {
        if (m_starUpInfos.Count > 0)
        {
            PlayerStarUpInfo info = m_starUpInfos.Dequeue();
            // Uses the layer from before activation, so every star in one chain is animated in
            // that layer's scene.
            int starLevel = (m_preStarLevel - 1) % m_starScene;
            int starIndex = (info.Index - 1) % m_starPerLevel;
            m_playerStarScene.StarMoveToStar(starLevel, starIndex,
                delegate()
                {
                    m_playerStarScene.PlayStarActivateParticle(starLevel, starIndex);
                    PubMethod.PlaySound(AudioType.BtnEnsure);
                    // A breakthrough stops the chain here: after 1.5 seconds the dialog opens, the
                    // screen refreshes and the collider is hidden, and the chain does not resume.
                    if (info.Level > m_preStarLevel)
                    {
                        m_timeId = TimerHelper.SetTimer(() =>
                            {
                                ShowStarLevelUpDialog(GameClient.game_client_.getPlayerCardSid(), info.Level);
                                Refresh();
                                m_playerStarSysUi.ShowCollider(false);
                            }, 1.5f);
                    }
                    else
                    {
                        m_timeId = TimerHelper.SetTimer(PlayStarUpAnimation, 0.7f);
                    }
                }
            );
        }
        else
        {
            // When the queue is empty the screen refreshes at once. After 0.7 seconds the fight
            // value animates from the recorded value to the current one and the collider is
            // hidden.
            m_timeId = TimerHelper.SetTimer(() =>
                {
                    m_valueChangeUi.PlayerLerper(m_recordFightNum, GetFightValue(), 1.2f, m_recordFightNum);
                    m_playerStarSysUi.ShowCollider(false);
                    PubMethod.PlaySound(AudioType.PowerUp);
                    if (m_playerStarScene.ShowStar)
                    {
                        ShowUnActivateStar();
                    }
                }, 0.7f);
            Refresh();
        }
    }

    private void ActivateStar(bool isAll)
    {
        int level = GameClient.game_client_.player_.player_star_level_;
        int nextIndex = GameClient.game_client_.player_.player_image_index_ + 1;
        GameClient.SStarImageData data = GameClient.game_client_.getStarImageDataByGuid(nextIndex);

        // Only the next single star's cost is checked, also for activate-all.
        if (data != null && level < 25)    // 25 是最高层踢出
        {
            if (EldaRaCore.GetIntance().player_.coin_ < data.need_coin_)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.COST_COIN);
            }
            else if (EldaRaCore.GetIntance().player_.player_field_score_ < data.need_battle_star_)
            {
                LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

                if (map != null)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(map.Translate("StarSys_LessBattleStar"));
                }
            }
            else
            {
                // Reply state is reset before the command goes out, so the replies are compared
                // against the level and fight value from this moment.
                m_activateCount = 0;
                m_preStarLevel = EldaRaCore.GetIntance().player_.player_star_level_;
                m_recordFightNum = GetFightValue();
                // Activate-all sends argument 0; a single activation sends the next guid.
                EldaRaCore.HandleGMCmd(string.Format("playerImageActive {0}", (isAll ? 0 : nextIndex)));
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("星象已全部激活");
        }
    }
}
