/*
 * Builds a lottery reward popup from a prefab under a parent object, fills it per draw and reports
 * button clicks back to the caller. The constructor finds named children, wraps ten numbered grid
 * slots and one single slot in RewardBoxUI, and sends every clickable part to one handler. That
 * handler turns the click into LeftBtn or CloseBtn for the callback. ShowReward resets the panel
 * and shows either the grid or the single box, depending on how many prizes it gets.
 * SetRewardAnimation freezes or resumes the clips and title particles. After Destroy, HideReward
 * does nothing and ShowReward must not be called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LotteryCardRewardPanel 
{
    /// <summary>
    /// The constructor looks up these names under the instantiated prefab, so they must match the
    /// prefab's child names.
    /// </summary>
    private const string m_oneRewardPanelName = "OneRewardBox";
    private const string m_oneRewardBoxName = "RewardBox0";
    private const string m_tenRewardPanelName = "Panel_Ten_Anim";
    /// <summary>
    /// The slot index is appended to this prefix, so the grid slots are found as RewardBox0 through
    /// RewardBox9.
    /// </summary>
    private const string m_tenRewardBoxPre = "RewardBox";
    private const string m_againBtnLabelName = "Label_Again";
    private const string m_againCostName = "Label_AgainCost";
	private const string m_againCostSpriteName = "Sprite_AgainCost";
    private const string m_rewardCloseBtnName = "Btn_Close";
    private const string m_rewardBgName = "Sprite_RewardBg";
    private const string m_againBtnName = "Btn_Again";

    public GameObject m_rewardPanelGO;
    private ParticleSystem m_titleParticle;
    private ParticleSystem m_titleParticle1;
    private GameObject m_tenRewardGO;
    private GameObject m_oneRewardGO;
    private Animation m_tenAnimation;
    private Animation m_oneAnimation;
    private Animation m_rewardAnimation;
    private UILabel m_againBtnLabel;
    private UILabel m_againCost;
	private UISprite m_againCostSprite;
    private RewardBoxUI m_oneReward;
    private List<RewardBoxUI> m_tenRewardList;

    /// <summary>
    /// This may be null; clicks are then ignored.
    /// </summary>
    private Action<DialogEventType> m_eventCall;

    public LotteryCardRewardPanel(GameObject parent , Action<DialogEventType> eventCall , string prefabPath)
    {
        m_eventCall = eventCall;
        // Every later lookup searches under this instance, so it has to exist before any of them
        // run.
        m_rewardPanelGO = PubMethod.GetInstanceGObyPath(prefabPath, parent);
        m_titleParticle = TGCommonFunc.GetComponentByName<ParticleSystem>(m_rewardPanelGO, "FXU_Reward_Particle00");
        m_titleParticle1 = TGCommonFunc.GetComponentByName<ParticleSystem>(m_rewardPanelGO, "FXU_Reward_Particle01");
        m_tenRewardGO = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_tenRewardPanelName);
        m_rewardAnimation = TGCommonFunc.GetComponentByName<Animation>(m_rewardPanelGO, "Animation");
        m_tenAnimation = m_tenRewardGO.animation;
        m_oneRewardGO = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO,m_oneRewardPanelName);
        m_oneReward = new RewardBoxUI(TGCommonFunc.GetGameObjectByName(m_rewardPanelGO , m_oneRewardBoxName));
        m_oneAnimation = m_oneRewardGO.animation;
        m_againBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rewardPanelGO , m_againBtnLabelName);
        m_againCost = TGCommonFunc.GetComponentByName<UILabel>(m_rewardPanelGO , m_againCostName);
		m_againCostSprite = TGCommonFunc.GetComponentByName<UISprite>(m_rewardPanelGO, m_againCostSpriteName);
        m_tenRewardList = new List<RewardBoxUI>();

        // The grid has a fixed ten slots, so ShowReward displays at most ten prizes and ignores
        // extra entries.
        for (int  i = 0; i < 10; i++)
        {
            GameObject boxGO = TGCommonFunc.GetGameObjectByName(m_tenRewardGO, m_tenRewardBoxPre + i);
            RewardBoxUI box = new RewardBoxUI(boxGO);
            m_tenRewardList.Add(box);
        }

        // The again button, both backgrounds and the close button all share OnBtnClick, which
        // tells them apart only by object name.
        GameObject againBtn = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_againBtnName);
        TGCommonFunc.AddBtnMsg(againBtn, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Audio_Click_Normal);

        GameObject tenRewardBg = TGCommonFunc.GetGameObjectByName(m_tenRewardGO, m_rewardBgName);
        TGCommonFunc.AddBtnMsg(tenRewardBg, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Audio_Click_Normal);

        GameObject oneRewardBg = TGCommonFunc.GetGameObjectByName(m_oneRewardGO, m_rewardBgName);
        TGCommonFunc.AddBtnMsg(oneRewardBg, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Audio_Click_Normal);

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, m_rewardCloseBtnName);
        TGCommonFunc.AddBtnMsg(closeBtn, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Audio_Click_Normal);
    }

    /// <summary>
    /// Only an object named Btn_Again yields LeftBtn; a click on either background or the close
    /// button yields CloseBtn.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        if (m_eventCall != null)
        {
            if (m_againBtnName.Equals(go.name))
            {
                m_eventCall(DialogEventType.LeftBtn);
            }
            else
            {
                m_eventCall(DialogEventType.CloseBtn);
            }
        }
    }

	/// <summary>
	/// A speed of 0 freezes each clip on its current frame instead of stopping it, so setting the
	/// speed back to 1 resumes from the same point.
	/// </summary>
	public void SetRewardAnimation(bool isPlay , float useTime)
	{
		if (isPlay) 
		{
            // Play is called only on a paused system, so a particle that is stopped or never
            // started is not started here.
            if (m_titleParticle.isPaused)
            {
                m_titleParticle.Play();
            }

            if (m_titleParticle1.isPaused)
            {
                m_titleParticle1.Play();
            }

			// Each clip name must exist on its Animation; otherwise the indexer gives no state to
			// set a speed on.
			m_tenAnimation ["FXU_Anim_Panel_Ten"].speed =  1f;
			m_oneAnimation["FXU_Anim_OneRewardBox"].speed = 1f;
			m_rewardAnimation["FXU_Anim_RewardPanel"].speed = 1f;
		} 
		else 
		{
			m_tenAnimation["FXU_Anim_Panel_Ten"].speed = 0f;
			m_oneAnimation["FXU_Anim_OneRewardBox"].speed = 0f;
			m_rewardAnimation["FXU_Anim_RewardPanel"].speed = 0f;
            m_titleParticle.Pause(true);
            m_titleParticle1.Pause(true);
		}
	}

    public void ShowReward(RewardPanelData rewardPanelData)
    {
        // The panel is switched off and then on, so each call starts from an inactive panel, even
        // if one is already showing.
        HideReward();

        m_rewardPanelGO.SetActive(true);

        SetAgainCost(rewardPanelData.AgainCost);

        m_againBtnLabel.text = rewardPanelData.AgainText;

		// The atlas is set before the sprite name so that the name is looked up in the new atlas.
		m_againCostSprite.atlas = rewardPanelData.UseAtlas;
		m_againCostSprite.spriteName = rewardPanelData.AgainCostSprite;

        // Both layouts are turned off first and at most one is turned back on. With an empty list,
        // only the panel and its buttons show.
        m_tenRewardGO.SetActive(false);
        m_oneRewardGO.SetActive(false);

        // Example: a list of 3 fills grid slots 0 to 2 and hides slots 3 to 9, while a list of
        // exactly 1 uses the single box instead.
        if (rewardPanelData.rewardBoxList.Count > 1)
        {
            m_tenRewardGO.SetActive(true);
            // Boxes beyond the list length are hidden, so a shorter batch after a longer
            // one shows only its own prizes.
            for (int i = 0; i < m_tenRewardList.Count;i++)
            {
                if (i < rewardPanelData.rewardBoxList.Count)
                {
                    m_tenRewardList[i].Show(rewardPanelData.rewardBoxList[i]);
                }
                else
                {
                    m_tenRewardList[i].Hide();
                }
            }
        }
        else if(rewardPanelData.rewardBoxList.Count == 1)
        {
            m_oneRewardGO.SetActive(true);
            m_oneReward.Show(rewardPanelData.rewardBoxList[0]);
        }
    }

    public void SetAgainCost(string text)
    {
        m_againCost.text = text;
    }

    public void HideReward()
    {
        if (m_rewardPanelGO != null)
        {
            m_rewardPanelGO.SetActive(false);
        }
    }

    public void Destroy()
    {
        // Clearing the field afterwards is what makes HideReward's null check skip the destroyed
        // object.
        UnityEngine.Object.Destroy(m_rewardPanelGO);
        m_rewardPanelGO = null;
    }

    /// <summary>
    /// Wraps one prize slot: an instantiated reward box prefab, its glow particle and press-to-show
    /// tips.
    /// </summary>
    public class RewardBoxUI
    {
        private const string m_glow01ParticleName = "Light";
        private GameObject m_boxGO;
        private ItemNormalUI m_itemNormalUI;
        private ParticleSystem m_glow01;
		private ParticleRenderQSetter GameObject_FXU_Glow01;
		private UISprite Sprite_Bg;
		private GameObject FXU_Boom01_Pos;
		private GameObject FXU_Glow01_Pos;

        public RewardBoxUI(GameObject boxGO)
        {
            m_boxGO = boxGO;
            // The box prefab is instantiated as a child of the slot, and its effects and click
            // handlers are taken from this instance.
            GameObject itemNormalUIGO = PubMethod.GetInstanceGObyPath("LotteryCardSys/LotteryRewardBox", m_boxGO);
            m_itemNormalUI = new ItemNormalUI(m_boxGO);
            m_glow01 = TGCommonFunc.GetComponentByName<ParticleSystem>(m_boxGO, m_glow01ParticleName);
			GameObject_FXU_Glow01 = TGCommonFunc.GetComponentByName<ParticleRenderQSetter> (m_boxGO,"GameObject_FXU_Glow01");
			Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite> (m_boxGO ,"Sprite_Bg");
			GameObject_FXU_Glow01.m_useSprite = Sprite_Bg;
			FXU_Boom01_Pos = TGCommonFunc.GetGameObjectByName (m_boxGO ,"FXU_Boom01");
			FXU_Glow01_Pos = TGCommonFunc.GetGameObjectByName (m_boxGO ,"FXU_Glow01");
			// The boom and glow effects are moved under the slot's marker objects, keeping their
			// local transform because worldPositionStays is false. Each move happens only when
			// both the effect and the marker are found.
			GameObject boom = TGCommonFunc.GetGameObjectByName (itemNormalUIGO ,"FXU_Boom01");
			if(boom && FXU_Boom01_Pos)
				boom.transform.SetParent(FXU_Boom01_Pos.transform,false);
			GameObject glow = TGCommonFunc.GetGameObjectByName (itemNormalUIGO ,"FXU_Glow01");
			if (glow && FXU_Glow01_Pos)
				glow.transform.SetParent (FXU_Glow01_Pos.transform,false);
			// Pressing the item shows its tip and releasing hides it, so the tip stays up only
			// while the item is held.
			TGCommonFunc.AddBtnMsg (itemNormalUIGO ,showTips ,UIButtonMsg.Trigger.OnPress,AudioType.Audio_Click_Normal);
			TGCommonFunc.AddBtnMsg (itemNormalUIGO ,hideTips ,UIButtonMsg.Trigger.OnRelease,AudioType.Audio_Click_Normal);
        }

        public void Show(RewardBoxData boxData)
        {
            m_boxGO.SetActive(true);
			m_itemNormalUI.Show(boxData.ItemNormalData,string.Empty);
			// Only the alpha changes and the color channels stay as they are. For example, a start
			// color of (1, 0.8, 0.2, 0.5) becomes alpha 1 when IsNeedSpecialShow is true and alpha
			// 0 otherwise.
			m_glow01.startColor = new Color(m_glow01.startColor.r, m_glow01.startColor.g, m_glow01.startColor.b, boxData.IsNeedSpecialShow ? 1 : 0);
        }

		private void showTips(GameObject btn) {
			// The tip reads DialogData at press time, so it reflects the data from the latest Show
			// call.
			CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, btn, 0);
		}
		
		private void hideTips(GameObject btn) {
			CommonTipsManager.getInstance().hideTips();
		}

        public void Hide()
        {
            m_boxGO.SetActive(false);
        }
    }

    public class RewardPanelData
    {
        public string AgainCost;
		public string AgainCostSprite;
		public UIAtlas UseAtlas;
        public string AgainText;
        /// <summary>
        /// The list starts empty, so ShowReward can read Count without a null check unless a caller
        /// replaces it.
        /// </summary>
        public List<RewardBoxData> rewardBoxList = new List<RewardBoxData>();
    }

    public class RewardBoxData
    {
        public ItemNormalData ItemNormalData = new ItemNormalData();
        public bool IsNeedSpecialShow;
        public Color GlowQualityColor;
    }
}
