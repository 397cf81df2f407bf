/*
 * Shows the player's character model on the player screen, along with the surrounding bar of
 * currencies and tabs. PlayerSysCharacter loads the player card's model, with its fashion and
 * wing, onto a dedicated render camera. It plays a show clip, which Update returns to idle once
 * the clip's length has passed, and swaps parts to equip, try on or reset outfits. PlayerSysUI
 * binds the prefab's labels, toggles and buttons and forwards clicks to an IPlayerSysCallback. It
 * also lets that owner set tab visibility, red dots, the selected tab and the currency text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

#region For Player
//新的换装系统，根据时装部位来穿戴
/// <summary>
/// 玩家显示角色
/// </summary>
public class PlayerSysCharacter
{
    public PlayerSysCharacter()
    {
        // This render camera object is what Show toggles and Destroy removes.
        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera");

        int player_id = GameClient.game_client_.getPlayerCardSid();
        GameCard card = GameClient.game_client_.card_bag_.getGameCard(player_id);
        // When the player card is missing, m_player and m_stateClips stay null and the model
        // methods do nothing.
        if (card != null)
        {
            string modelRes = PubMethod.GetRealModelRes(card.card_data_.cardRes_);
            m_stateClips = new Dictionary<int, AnimationClip>();
            List<AnimationClip> clips = new List<AnimationClip>();
            // Each state's clip-name suffix is resolved for this card's resource. A state whose
            // clip is not found gets no entry, so its animation is never played.
            foreach (int state in m_stateClipName.Keys)
            {
                AnimationClip clip = PubMethod.GetSystemCommonAnimClip(card.card_data_.cardRes_, m_stateClipName[state]);
                if (clip != null)
                {
                    clips.Add(clip);
                    m_stateClips.Add(state, clip);
                }
            }

            SUserPlayer user_player = EldaRaCore.GetIntance().player_;
            // The loaded clips, the local fashion data and wing id, and the player's profession id
            // are passed in to build the animated avatar.
            m_player = new CharacterAnimPlayer(modelRes, clips, PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(),
                1, (int)user_player.player_pro_id_, "Texture_Role", true, "TemplateController", null);
            if (m_player != null)
            {
                m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
            }
        }

        m_curState = PlayerSysCharacterState.Idle;
    }

    /// <summary>
    /// 是否要展示角色
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show)
    {
        m_camera.SetActive(show);
    }

    /// <summary>
    /// 更新玩家系统角色上下文
    /// </summary>
    /// <param name="time"></param>
    public void Update(double time)
    {
        m_time = time;
        // Time is compared with clip.length, which Unity reports in seconds, so Update must be
        // given time in seconds. For example, a 2.5 s show clip started at 10.0 ends at 12.5, and
        // the first Update at or after 12.5 cross-fades back to idle over 0.2 s.
        if (m_curState == PlayerSysCharacterState.Show && m_time >= m_endTime)
        {
            m_curState = PlayerSysCharacterState.Idle;
            if (m_stateClips.ContainsKey((int)PlayerSysCharacterState.Idle))
            {
                m_player.CrossFade(m_stateClips[(int)PlayerSysCharacterState.Idle].name, 0.2f);
            }
        }
    }

    /// <summary>
    /// 旋转角色模型
    /// </summary>
    /// <param name="x"></param>
    public void RotateRoleModel(float x)
    {
        if (m_player != null)
        {
            GameObject go = m_player.GetAvatar();
            if (go != null)
            {
                // Rotates about the local Y axis by the negated amount; for example, x = 15 turns
                // the model 15 degrees the other way.
                go.transform.Rotate(0, -x, 0);
            }
        }
    }

    public void Destroy()
    {
        if (m_player != null)
        {
            // The avatar is released before the camera object it renders to is destroyed.
            m_player.UnInstantiate();
            m_player = null;
        }
        GameObject.Destroy(m_camera);
        m_camera = null;
    }

    /// <summary>
    /// 重置角色的角度
    /// </summary>
    public void ResetRotate()
    {
        if (m_player != null)
        {
            // Quaternion.identity is the default orientation with no rotation; a new Quaternion()
            // would be all zeros.
            m_player.GetAvatar().transform.localRotation = Quaternion.identity;
        }
    }

    public void SetPartColor(EColorStyleType type, Color color, int fashionId, int proId)
    {
        if (m_player != null)
        {
            SFashionData data = EldaRaCore.GetIntance().getFashionData(fashionId);

            if (data != null)
            {
                string part = string.Empty;
                if (type == EColorStyleType.COLOR_BODY)
                {
                    // Only the first space-separated token of the resource string names the part
                    // to recolour. For any other style type, part stays empty.
                    part = data.getFashionBodyRes(proId).Split(' ')[0];//身体颜色配置
                }
                else if (type == EColorStyleType.COLOR_HAIR)
                {
                    part = data.getFashionHairRes(proId).Split(' ')[0];//头发颜色配置
                }
                PubMethod.SetModelPartColor(m_player.GetAvatar(), part, color);
            }
        }
    }

    /// <summary>
    /// 玩家装备时装
    /// </summary>
    /// <param name="fashionId">时装组剧Id</param>
    public void EquipFashion(PlayerFashionType type, int fashionId, int proId)
    {
        if (m_player != null)
        {
            if (type == PlayerFashionType.Clothes)
            {
                // Equipping uses the locally stored model data for this fashion and profession.
                // TryFashion instead builds remote model data with the fashion's default body and
                // hair colors.
                List<PlayerModelData> datas = PubMethod.GetLocalModelDatasById(fashionId, (byte)proId);
                if (datas != null)
                {
                    for (int i = 0; i < datas.Count; i++)
                    {
                        PubMethod.SetPlayerModel(m_player.GetAvatar(), datas[i]);
                    }
                }
            }
            else if (type == PlayerFashionType.Wing)
            {
                // For wings, fashionId is passed as the wing to attach.
                PubMethod.EquipWing(m_player.GetAvatar(), fashionId);
            }
        }
    }

    /// <summary>
    /// 玩家试穿时装
    /// </summary>
    /// <param name="fashionId"></param>
    public void TryFashion(PlayerFashionType type, int fashionId, int proId)
    {
        if (m_player != null)
        {
            if (type == PlayerFashionType.Clothes)
            {
                SFashionData itr = GameClient.game_client_.getFashionData(fashionId);
                if (itr != null)
                {
                    List<PlayerModelData> datas = PubMethod.GetRemoteModelDatas(fashionId, (byte)proId,
                        itr.getDefaultBodyColor(proId), 0,
                        itr.getDefaultHairColor(proId), 0);
                    if (datas != null)
                    {
                        for (int i = 0; i < datas.Count; i++)
                        {
                            PubMethod.SetPlayerModel(m_player.GetAvatar(), datas[i]);
                        }
                    }
                }
            }
            else if (type == PlayerFashionType.Wing)
            {
                PubMethod.EquipWing(m_player.GetAvatar(), fashionId);
            }
        }
    }

    /// <summary>
    /// 重置玩家时装
    /// </summary>
    public void ResetPlayerFashion()
    {
        // Restores the model from the player's locally stored fashion data and wing, which undoes
        // any try-on.
        List<PlayerModelData> datas = PubMethod.GetLocalPlayerModelData();
        if (datas != null && m_player != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                PubMethod.SetPlayerModel(m_player.GetAvatar(), datas[i]);
            }
            PubMethod.EquipWing(m_player.GetAvatar(), PubMethod.GetLocalWingRes());
        }
    }

    /// <summary>
    /// 播放展示动画
    /// </summary>
    public void PlayShowClip()
    {
        // A show request is ignored while the show clip is still running, so repeated clicks do
        // not restart it.
        if (m_curState == PlayerSysCharacterState.Idle)
        {
            if (m_player != null && m_stateClips != null && m_stateClips.ContainsKey((int)PlayerSysCharacterState.Show))
            {
                AnimationClip clip = m_stateClips[(int)PlayerSysCharacterState.Show];
                m_player.CrossFade(clip.name, 0.2f);
                // The end time is counted from the time last passed to Update.
                m_endTime = m_time + clip.length;
                m_curState = PlayerSysCharacterState.Show;
            }
        }
    }

    private GameObject m_camera;
    private CharacterAnimPlayer m_player;
    /// <summary>
    /// Maps each PlayerSysCharacterState to the clip-name suffix looked up in the constructor.
    /// </summary>
    private Dictionary<int, string> m_stateClipName = new Dictionary<int, string>()
    {
        {(int)PlayerSysCharacterState.Idle, "_Panel_Idle"},
        {(int)PlayerSysCharacterState.Show, "_Panel_Show"},
    };
    private double m_endTime;
    private double m_time;
    private PlayerSysCharacterState m_curState;
    private Dictionary<int, AnimationClip> m_stateClips;
}

#endregion

/// <summary>
/// 角色界面显示
/// </summary>
public class PlayerSysUI
{
    public PlayerSysUI(GameObject playerSys, IPlayerSysCallback callback)
    {
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(playerSys, "ToolBarList");
        m_coinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_grid.gameObject, "Label_GoldCount");
        m_moneyLabel = TGCommonFunc.GetComponentByName<UILabel>(m_grid.gameObject, "Label_DiamondCount");
        m_ticketGo = TGCommonFunc.GetGameObjectByName(m_grid.gameObject, "ToolBar2");
        m_ticketLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ticketGo, "Label_TicketCount");

        m_subSysToggles = new Dictionary<int, UIToggle>();
        m_subSysTips = new Dictionary<int, GameObject>();
        m_toggles = TGCommonFunc.GetGameObjectByName(playerSys, "ToggleList");
        // Toggle0 to Toggle4 are bound to PlayerSubState by index, so the enum's integer values 0
        // to 4 must match the toggle order.
        for (int i = 0, count = 5; i < count; ++i)
        {
            UIToggle toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_toggles, "Toggle" + i);

            // The loop variable is copied so each closure keeps its own index. Capturing i
            // directly would make every toggle report 5, the value i holds after the loop.
            int stateIndex = i;
            TGCommonFunc.AddBtnMsg(toggle.gameObject, (go) =>
            {
                callback.ChangeSubSys((PlayerSubState)stateIndex);
            });
            // Toggles and tips share the same integer keys, which ShowSubSysToggles,
            // ShowSubSysTips and SetToggleValue cast back to PlayerSubState.
            m_subSysToggles.Add(i, toggle);
            GameObject tipsGo = TGCommonFunc.GetGameObjectByName(toggle.gameObject, "Sprite_Tips");
            m_subSysTips.Add(i, tipsGo);
        }

        m_bgSprite = TGCommonFunc.GetGameObjectByName(playerSys, "Texture_Bg");

        m_backBtn = TGCommonFunc.GetGameObjectByName(playerSys, "Button_Back");
        TGCommonFunc.AddBtnMsg(m_backBtn, (go) =>
        {
            callback.Back();
        });

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(playerSys, "Btn_AddDiamond"), (go) =>
        {
            callback.OnClickAddMoney();
        });

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(playerSys, "Btn_AddGod"), (go) =>
        {
            callback.OnClickAddCoin();
        });
    }

    public void ShowBgSprite(bool show)
    {
        m_bgSprite.SetActive(show);
    }

    /// <summary>
    /// 是否展示标签按钮
    /// </summary>
    /// <param name="show"></param>
    public void ShowToggles(bool show)
    {
        m_toggles.SetActive(show);
    }

    /// <summary>
    /// 是否展示返回按钮
    /// </summary>
    /// <param name="show"></param>
    public void ShowBackBtn(bool show)
    {
        m_backBtn.SetActive(show);
    }

    /// <summary>
    /// 展示二级界面按钮
    /// </summary>
    /// <param name="subStates"></param>
    public void ShowSubSysToggles(List<PlayerSubState> subStates)
    {
        foreach (int state in m_subSysToggles.Keys)
        {
            // A tab stays visible only if its state is in the list, so an empty list hides every
            // tab.
            m_subSysToggles[state].gameObject.SetActive(subStates.Contains((PlayerSubState)state));
        }
    }

    public void ShowSubSysTips(List<PlayerSubState> subStates)
    {
        foreach (int state in m_subSysTips.Keys)
        {
            m_subSysTips[state].gameObject.SetActive(subStates.Contains((PlayerSubState)state));
        }
    }

    public void SetToggleValue(PlayerSubState state)
    {
        foreach (int s in m_subSysToggles.Keys)
        {
            // Only the toggle matching state is set on; if state has no toggle, all are set off.
            m_subSysToggles[s].value = (s == (int)state);
        }
    }

    public void RefreshMoney(double coin, double money, double ticket)
    {
        // Values are printed with double.ToString, so whole amounts show without decimals.
        m_coinLabel.text = coin.ToString();
        m_moneyLabel.text = money.ToString();
        m_ticketLabel.text = ticket.ToString();
    }

    public void ShowTicketBar(bool show)
    {
        m_ticketGo.SetActive(show);
        // The grid is repositioned so the remaining bars close the gap left by the ticket bar.
        m_grid.Reposition();
    }

    #region Attribute
    /// <summary>
    /// The parent of the currency bars, found by name under the prefab root.
    /// </summary>
    private UIGrid m_grid;
    /// <summary>
    /// 金钱数量
    /// </summary>
    private UILabel m_coinLabel;
    /// <summary>
    /// 神币数量
    /// </summary>
    private UILabel m_moneyLabel;
    /// <summary>
    /// 转装券数量
    /// </summary>
    private GameObject m_ticketGo;
    /// <summary>
    /// Found under the ticket bar object, so it is hidden together with it.
    /// </summary>
    private UILabel m_ticketLabel;
    /// <summary>
    /// 返回按钮
    /// </summary>
    private GameObject m_backBtn;
    private GameObject m_toggles;
    /// <summary>
    /// 背景精灵
    /// </summary>
    private GameObject m_bgSprite;

    /// <summary>
    /// 子系统提醒
    /// </summary>
    private Dictionary<int, GameObject> m_subSysTips;
    /// <summary>
    /// Keyed by toggle index 0 to 4.
    /// </summary>
    private Dictionary<int, UIToggle> m_subSysToggles;
    #endregion
}
