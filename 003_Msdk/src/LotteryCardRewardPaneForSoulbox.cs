/*
 * Shows the results of a soulbox draw as pages of up to six reward boxes. ShowReward stores a
 * dictionary of result lists and takes its keys as the page order, then shows the first page. Each
 * click on the panel background moves m_keyIndex forward and shows the next page. Once the last
 * page has been passed, the reward animation object is switched on. GetDataList turns each result
 * into display data by looking up item or card info, and it also opens the card dialog for card
 * results. The again button raises a one-draw or ten-draw event through the supplied callback, or
 * issues a GM command when no callback was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class LotteryCardRewardPaneForSoulbox
{
    public GameObject m_rewardPanelGO;

    private const string m_tenRewardPanelName = "Panel_Ten_Anim";

    private const string m_tenRewardBoxPre = "RewardBox";

    private const string m_againBtnLabelName = "Label_Again";
    private const string m_againCostName = "Label_AgainCost";
    private const string m_againCostSpriteName = "Sprite_AgainCost";

    private const string m_rewardCloseBtnName = "Btn_Close";
    private const string m_rewardBgName = "Sprite_RewardBg";
    private const string m_againBtnName = "Btn_Again";

    private ParticleSystem m_titleParticle;
    private ParticleSystem m_titleParticle1;

    private GameObject m_tenRewardGO;

    private Animation m_tenAnimation;

    private Animation m_rewardAnimation;

    private UILabel m_againBtnLabel;
    private UILabel m_againCost;
    private UISprite m_againCostSprite;

    private List<RewardBoxUI> m_tenRewardList;

    private Action<SoulboxRewardUIEvent> m_eventCall;

    /// <summary>
    /// Position in keyList of the page now showing. ShowReward resets it to 0, and each background
    /// click increases it.
    /// </summary>
    int m_keyIndex;

    /// <summary>
    /// Set from the last ShowReward. It chooses between the one-draw and ten-draw event, or GM
    /// argument "1" or "2", when the again button is pressed.
    /// </summary>
    bool m_isOne;

    Dictionary<int, List<SLotteryResultItem>> rewardDic = new Dictionary<int, List<SLotteryResultItem>>();

    /// <summary>
    /// Page order. It holds the keys of rewardDic in the order the dictionary enumerated them when
    /// ShowReward ran, not sorted.
    /// </summary>
    List<int> keyList = new List<int>();

    private Action<SoulBoxUIEvent> m_againCall;

    public LotteryCardRewardPaneForSoulbox(GameObject parent, string prefabPath, Action<SoulBoxUIEvent> againCall)
    {
        m_againCall = againCall;
        m_rewardPanelGO = PubMethod.GetInstanceGObyPath(prefabPath, parent);

        m_titleParticle = TGCommonFunc.GetComponentByName<ParticleSystem>(m_rewardPanelGO, "FXU_Reward_Particle00");
        m_titleParticle1 = TGCommonFunc.GetComponentByName<ParticleSystem>(m_rewardPanelGO, "FXU_Reward_Particle01");

        m_tenRewardGO = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_tenRewardPanelName);

        m_rewardAnimation = TGCommonFunc.GetComponentByName<Animation>(m_rewardPanelGO, "Animation");

        if(m_tenRewardGO)
        {
            m_tenAnimation = m_tenRewardGO.animation;
        }

        m_againBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rewardPanelGO, m_againBtnLabelName);
        m_againCost = TGCommonFunc.GetComponentByName<UILabel>(m_rewardPanelGO, m_againCostName);
        m_againCostSprite = TGCommonFunc.GetComponentByName<UISprite>(m_rewardPanelGO, m_againCostSpriteName);

        m_tenRewardList = new List<RewardBoxUI>();
        // Builds six slots named RewardBox0 to RewardBox5 under the ten panel. A page with more
        // than six results shows only the first six. Without the ten panel, no slots are built.
        for (int i = 0; i < 6; i++)
        {
            if(!m_tenRewardGO)
            {
                continue;
            }

            GameObject obj = TGCommonFunc.GetGameObjectByName(m_tenRewardGO, m_tenRewardBoxPre + i);
            RewardBoxUI boxUI = new RewardBoxUI(obj);
            m_tenRewardList.Add(boxUI);
        }

        GameObject againBtnObj = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_againBtnName);
        TGCommonFunc.AddBtnMsg(againBtnObj, OnBtnClick, global::UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);

        if(m_tenRewardGO)
        {
            GameObject rewardBgObj = TGCommonFunc.GetGameObjectByName(m_tenRewardGO, m_rewardBgName);
            TGCommonFunc.AddBtnMsg(rewardBgObj, OnBtnClick, global::UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);
        }

        GameObject rewardCloseObj = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_rewardCloseBtnName);
        TGCommonFunc.AddBtnMsg(rewardCloseObj, OnBtnClick, global::UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);
    }

    /// <summary>
    /// Buttons are matched by GameObject name rather than by reference, so any object with one of
    /// these names that reaches this handler acts the same.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        if (go.name == m_againBtnName)
        {
            if (m_againCall != null)
            {
                m_againCall(m_isOne ? SoulBoxUIEvent.SoulBoxUIEvent_LotteryOne : SoulBoxUIEvent.SoulBoxUIEvent_LotteryTen);
            }
            else
            {
                EldaRaCore.HandleGMCmd("getSoulBoxInfo " + (m_isOne ? "1" : "2"));
            }
        }
        else if (go.name == m_rewardCloseBtnName)
        {
            HideReward();
        }
        else if (go.name == m_rewardBgName)
        {
            // For example, with three keys, the first two clicks show pages 1 and 2. The third
            // click makes the index 3, which is past the end, so the reward animation is switched
            // on instead. Further clicks keep incrementing and repeat that branch.
            m_keyIndex++;
            if (m_keyIndex < keyList.Count)
            {
                ShowRewards();
            }
            else
            {
                m_rewardAnimation.enabled = true;
                m_rewardAnimation.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Freezes or resumes the panel by setting both animation clip speeds to 0 or 1 and pausing
    /// both particle systems. When resuming, a particle system is played again only if it is
    /// currently paused.
    /// </summary>
    public void SetRewardAnimation(bool isPlay, float useTime)
    {
        if (isPlay)
        {
            if (m_titleParticle.isPaused)
            {
                m_titleParticle.Play();
            }

            if (m_titleParticle1.isPaused)
            {
                m_titleParticle1.Play();
            }

            m_tenAnimation["FXU_Anim_Panel_Ten"].speed = 1;
            m_rewardAnimation["FXU_Anim_RewardPanel"].speed = 1;

        }
        else
        {
            m_tenAnimation["FXU_Anim_Panel_Ten"].speed = 0;
            m_rewardAnimation["FXU_Anim_RewardPanel"].speed = 0;
            m_titleParticle.Pause(true);
            m_titleParticle1.Pause(true);
        }
    }

    /// <summary>
    /// Hides the panel first, then replaces the data, resets to page 0 and reopens it. With an
    /// empty RewardDic the panel stays open, the ten panel stays hidden, and no boxes are shown.
    /// </summary>
    public void ShowReward(RewardPanelData rewardPanelData)
    {
        HideReward();

        rewardDic = rewardPanelData.RewardDic;
        keyList = new List<int>(rewardDic.Keys);

        m_keyIndex = 0;

        m_isOne = rewardPanelData.IsOne;

        if (m_rewardPanelGO != null)
        {
            m_rewardPanelGO.SetActive(true);
        }

        m_againCost.text = rewardPanelData.AgainCost;
        m_againBtnLabel.text = rewardPanelData.AgainText;

        m_againCostSprite.atlas = rewardPanelData.UseAtlas;
        m_againCostSprite.spriteName = rewardPanelData.AgainCostSprite;

        m_tenRewardGO.SetActive(false);

        if (rewardPanelData.RewardDic.Count > 0)
        {
            m_rewardAnimation.enabled = true;
            m_rewardAnimation.gameObject.SetActive(true);
            // With a single page, the reward animation shows at once. With several pages, it stays
            // hidden until the background click passes the last page.
            if (rewardPanelData.RewardDic.Count > 1)
            {
                m_rewardAnimation.enabled = false;
                m_rewardAnimation.gameObject.SetActive(false);
            }
            ShowRewards();
        }
    }

    /// <summary>
    /// Fills the box slots for the current page. Slots beyond the current page's rewards are
    /// hidden.
    /// </summary>
    public void ShowRewards()
    {
        // Each page shown, including every one reached by clicking the background, plays the
        // lottery-card sound event.
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.LotteryCard_Op));

        m_tenRewardGO.SetActive(true);

        List<RewardBoxData> rewardBoxDataList = GetDataList(m_keyIndex);
        for (int i = 0; i < rewardBoxDataList.Count; i++)
        {
            if (i < m_tenRewardList.Count)
            {
                m_tenRewardList[i].Show(rewardBoxDataList[i]);
            }
        }
        for (int i = rewardBoxDataList.Count; i < m_tenRewardList.Count; i++)
        {
            m_tenRewardList[i].Hide();
        }
    }

    /// <summary>
    /// index must be a valid position in keyList; ShowRewards only passes m_keyIndex while it is
    /// below keyList.Count. Results whose type is neither item nor card, or whose lookup fails, are
    /// left out. A page can therefore have fewer boxes than results.
    /// </summary>
    public List<RewardBoxData> GetDataList(int index)
    {
        List<RewardBoxData> boxDataList = new List<RewardBoxData>();
        
        int key = keyList[index];

        for (int i = 0; i < rewardDic[key].Count; i++)
        {
            var resultItem = rewardDic[key][i];

            RewardBoxData boxData = null;
            if (resultItem.type_ == (byte)RewardType.PT_ITEM)
            {
                boxData = GetItemRewardBoxDataForSoulbox(resultItem);
            }
            else if (resultItem.type_ == (byte)RewardType.PT_CARD)
            {
                // Looks up the card by card_id_; the result can be null.
                var card = GameClient.game_client_.card_bag_.getGameCard(resultItem.card_id_);

                int starNum = 0;

                // A card result with a positive item_id_ is shown as that item. Its num_ is then
                // passed to the card dialog as the star count rather than used as a card count.
                if(resultItem.item_id_ > 0)
                {
                    boxData = GetItemRewardBoxDataForSoulbox(resultItem);

                    starNum = resultItem.num_;
                }
                else if (card != null)
                {
                    boxData = new RewardBoxData();

                    boxData.ItemNormalData.RewardType = (byte)RewardType.PT_CARD;
                    boxData.ItemNormalData.ItemId = resultItem.card_id_;

                    boxData.ItemNormalData.IsDebris = false;

                    boxData.ItemNormalData.ItemCount = resultItem.num_;
                    boxData.ItemNormalData.ItemIcon = card.card_data_.cardIcon_;
                    boxData.ItemNormalData.ItemName = card.cardName_;
                    boxData.ItemNormalData.UseAtlas = PubMethod.GetAtlasByAtlasName(card.card_data_.atlasName_, false, false);

                    string starIcon;
                    int starIconCount;

                    PubMethod.GetShowStarInfo(card.card_data_.init_star_, out starIconCount, out starIcon);
                    boxData.ItemNormalData.m_starIconCount = starIconCount;
                    boxData.ItemNormalData.m_starIcon = starIcon;
                    //quality bg
                    string qualitybgName = PubMethod.GetQualityBGName(12, 1, false);
                    boxData.ItemNormalData.QualityBgName = qualitybgName;

                    //quality color
                    boxData.ItemNormalData.QualityColor = PubMethod.GetQualityColor(card.game_card_.card_official_rank_);

                    // Card rewards always get the special glow. Both the glow colour and the
                    // background use the same fixed quality level, whatever the card's own rank
                    // is.
                    boxData.IsNeedSpecialShow = true;
                    boxData.GlowQualityColor = PubMethod.GetQualityColor(12);

                    boxData.ItemNormalData.BgSprite = PubMethod.GetDebrisBg((byte)GameClient.EItemType.card_fraction);
                }

                // The card dialog opens once for every card result, whichever branch built the
                // box. CardShowDialogHide is its close callback.
                CardShowDialog.GetInstance().Show(card, CardShowDialogHide, starNum, true);
            }

            if (boxData != null)
            {
                boxDataList.Add(boxData);
            }
        }

        return boxDataList;
    }

    /// <summary>
    /// When no item data exists for item_id_, this logs the id and returns null, and the caller
    /// drops that result. item_id_ is cast to ushort, so an id above 65535 wraps; for example,
    /// 65537 looks up item 1.
    /// </summary>
    RewardBoxData GetItemRewardBoxDataForSoulbox(SLotteryResultItem resultItem)
    {
        RewardBoxData boxData = null;

        ItemData itemData = GameClient.game_client_.getItemData((ushort)resultItem.item_id_);
        if (itemData != null)
        {
            boxData = new RewardBoxData();

            boxData.ItemNormalData.RewardType = (byte)RewardType.PT_ITEM;
            boxData.ItemNormalData.ItemId = itemData.sitem_data_.item_sid_;
            boxData.ItemNormalData.ItemCount = resultItem.num_;
            boxData.ItemNormalData.IsDebris = PubMethod.IsDebris(itemData.sitem_data_.item_type_);

            boxData.ItemNormalData.DebrisIcon = PubMethod.DebrisIcon(itemData.sitem_data_.item_type_);

            boxData.ItemNormalData.ItemIcon = itemData.itemIcon_;
            boxData.ItemNormalData.UseAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_), false);
            boxData.ItemNormalData.ItemName = itemData.itemName_;

            boxData.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));
            boxData.ItemNormalData.QualityColor = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_);

            //bg Sprite
            boxData.ItemNormalData.BgSprite = PubMethod.GetDebrisBg(itemData.sitem_data_.item_type_);

            boxData.GlowQualityColor = PubMethod.GetQualityColor(itemData.sitem_data_.quality_level_); ;
            boxData.IsNeedSpecialShow = PubMethod.IsNeedSpecialShow(itemData.sitem_data_.quality_level_);
        }
        else
        {
            EldaRaCore.LogError("Debug  :can't found " + resultItem.item_id_);
        }

        return boxData;
    }

    /// <summary>
    /// Close callback for the card dialog opened in GetDataList. It hands control on to the
    /// destiny-active display with no target.
    /// </summary>
    void CardShowDialogHide()
    {
        DestinyActiveShowMgr.GetInstance().Show(null, -1, -1);
    }

    /// <summary>
    /// Only deactivates the panel. Data, slots and m_keyIndex stay as they are until the next
    /// ShowReward replaces them.
    /// </summary>
    public void HideReward()
    {
        if (m_rewardPanelGO != null)
        {
            m_rewardPanelGO.SetActive(false);
        }
    }
    /// <summary>
    /// Destroying the root also removes the slot objects beneath it, so RewardBoxUI instances need
    /// no separate teardown.
    /// </summary>
    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_rewardPanelGO);
        m_rewardPanelGO = null;
    }

    /// <summary>
    /// One reward slot. It creates the shared reward-box prefab inside the slot, moves the prefab's
    /// two effect objects onto the slot's anchor nodes, and wires press and release tips.
    /// </summary>
    public class RewardBoxUI
    {
        private const string m_glow01ParticleName = "Light";

        GameObject m_boxGO;

        ItemNormalUI m_itemNormalUI;

        ParticleSystem m_glow01;

        ParticleRenderQSetter GameObject_FXU_Glow01;


        UISprite Sprite_Bg;

        GameObject FXU_Boom01_Pos;

        GameObject FXU_Glow01_Pos;


        public RewardBoxUI(GameObject boxGO)
        {
            m_boxGO = boxGO;


            GameObject uiObj = PubMethod.GetInstanceGObyPath("LotteryCardSys/LotteryRewardBox", m_boxGO);

            m_itemNormalUI = new ItemNormalUI(m_boxGO);



            m_glow01 = TGCommonFunc.GetComponentByName<ParticleSystem>(m_boxGO, m_glow01ParticleName);
            
            GameObject_FXU_Glow01 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(m_boxGO, "GameObject_FXU_Glow01");
            Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Bg");

            GameObject_FXU_Glow01.m_useSprite = Sprite_Bg;


            FXU_Boom01_Pos = TGCommonFunc.GetGameObjectByName(m_boxGO, "FXU_Boom01");
            FXU_Glow01_Pos = TGCommonFunc.GetGameObjectByName(m_boxGO, "FXU_Glow01");

            GameObject tmpFXU = TGCommonFunc.GetGameObjectByName(uiObj, "FXU_Boom01");

            if(tmpFXU&&FXU_Boom01_Pos)
            {
                // Passing false keeps the effect's local offset, so it follows the anchor's
                // position instead of keeping its old world position.
                tmpFXU.transform.SetParent(FXU_Boom01_Pos.transform,false);
                
            }


            tmpFXU = TGCommonFunc.GetGameObjectByName(uiObj, "FXU_Glow01");

            if (tmpFXU && FXU_Glow01_Pos)
            {
                tmpFXU.transform.SetParent(FXU_Glow01_Pos.transform, false);

            }

            TGCommonFunc.AddBtnMsg(m_boxGO, showTips, global::UIButtonMsg.Trigger.OnPress, AudioType.AssetClck);
            TGCommonFunc.AddBtnMsg(m_boxGO, hideTips, global::UIButtonMsg.Trigger.OnRelease, AudioType.AssetClck);
        }

        public void Show(RewardBoxData boxData)
        {
            m_boxGO.SetActive(true);

            m_itemNormalUI.Show(boxData.ItemNormalData, string.Empty);

            // Keeps the glow's colour and changes only its alpha. The glow is fully visible for
            // special results and invisible otherwise, instead of being switched off.
            m_glow01.startColor = new Color(m_glow01.startColor.r, m_glow01.startColor.g, m_glow01.startColor.b, boxData.IsNeedSpecialShow ? 1f : 0f);
        }

        public void Hide()
        {
            m_boxGO.SetActive(false);
        }

        private void showTips(GameObject btn)
        {
            // The tip is attached under the UI camera root and anchored to the pressed box.
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, btn, 0);
        }

        private void hideTips(GameObject btn)
        {
            CommonTipsManager.getInstance().hideTips();
        }
    }


    /// <summary>
    /// Input for ShowReward. Each RewardDic key becomes one page, and the remaining fields set the
    /// again button's label, cost text and cost sprite.
    /// </summary>
    public class RewardPanelData
    {
        public string AgainCost;
        public string AgainCostSprite;
        public bool IsOne;

        public UIAtlas UseAtlas;

        public string AgainText;

        public Dictionary<int, List<SLotteryResultItem>> RewardDic = new Dictionary<int, List<SLotteryResultItem>>();
    }

    /// <summary>
    /// Display data for one slot. IsNeedSpecialShow sets the glow alpha in RewardBoxUI.Show.
    /// </summary>
    public class RewardBoxData
    {
        public bool IsNeedSpecialShow;
        public UnityEngine.Color GlowQualityColor;
        public ItemNormalData ItemNormalData = new ItemNormalData();
    }
}
