/*
 * Shows a victory screen with stars, a title chosen by titleType, the player head, one of two
 * particle effects, a critical rate drawn as two digit sprites and an optional VIP double badge.
 * Show resets the panel and starts WaitShowReward, which waits longer in robbery scenes and then
 * runs the rewards box coroutine. Its callback, RealFinish, reveals the continue button and calls
 * the stored finish action.
 */
using static GameClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowRewardBattleWinPanel : BattleResultBase
{
    private BattleResultRewardsBox m_rewardsBox;
    private BattleResultStarBox m_starBox;
    private GameObject m_robWin;
    private GameObject m_normalWin;
    private GameObject m_firstWin;
    private UITexture m_playerTexture;
    private UIPanel m_panel;
    private GameObject m_continueBtn;
    private System.Action m_finishCall;
    private GameObject m_particleBoy1AndGirl2;
    private GameObject m_particleBoy2AndGirl1;
    private GameObject m_critRateGO;
    private UISprite m_ratePre;
    private UISprite m_rateAfter;
    private GameObject m_vipDoubleGO;
    public ShowRewardBattleWinPanel(System.Action statisticsCall, System.Action continueCall)
        : base("FieldSys/ShowRewardBattleWinPanel", statisticsCall, continueCall)
    {
        m_panel = m_gameObject.GetComponent<UIPanel>();
        GameObject fieldSc = TGCommonFunc.GetGameObjectByName(m_gameObject, "StarsParent");
        m_starBox = new BattleResultStarBox(fieldSc);
        m_rewardsBox = new BattleResultRewardsBox(m_gameObject);
        m_robWin = TGCommonFunc.GetGameObjectByName(m_gameObject, "RobWinBox");
        m_normalWin = TGCommonFunc.GetGameObjectByName(m_gameObject, "NormalWinBox");
        m_firstWin = TGCommonFunc.GetGameObjectByName(m_gameObject, "FirstWinBox");
        m_playerTexture = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Sprite_HeadIcon");
        m_continueBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Continue");
        m_particleBoy1AndGirl2 = TGCommonFunc.GetGameObjectByName(m_gameObject, "FXU_Boy1Girl2_Effect02");
        m_particleBoy2AndGirl1 = TGCommonFunc.GetGameObjectByName(m_gameObject, "FXU_Boy2Girl1_Effect02");
        m_critRateGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_CriRate_");
        m_ratePre = TGCommonFunc.GetComponentByName<UISprite>(m_critRateGO, "Sprite_Pre");
        m_rateAfter = TGCommonFunc.GetComponentByName<UISprite>(m_critRateGO, "Sprite_After");
        m_vipDoubleGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_VipDouble");
    }

    public void Show(int fieldScore, List<ItemNormalData> rewardDataList, bool leadLevelUp, byte titleType, Material playerTexuture, bool isBoy1AndGirl2, float critRate, bool showVipDouble, System.Action finishCall, ESceneType sceneType)
    {
        m_finishCall = finishCall;
        // Clears any stages still running from an earlier Show before the new sequence starts.
        m_panel.StopAllCoroutines();
        m_starBox.ShowStar(fieldScore);
        // titleType 1 shows the rob title, 0 the normal title and 2 the first-win title; any other
        // value leaves all three hidden.
        m_robWin.SetActive(titleType == 1);
        m_normalWin.SetActive(titleType == 0);
        m_firstWin.SetActive(titleType == 2);
        m_playerTexture.mainTexture = null;
        m_playerTexture.material = playerTexuture;
        m_particleBoy1AndGirl2.SetActive(isBoy1AndGirl2);
        m_particleBoy2AndGirl1.SetActive(!isBoy1AndGirl2);
        m_continueBtn.SetActive(false);
        // The rate appears only above 0.01; its digits are the whole part and the first decimal,
        // so 2.5 gives the sprites baoji_2 and baoji_5.
        m_critRateGO.SetActive(critRate > 0.01f);
        m_ratePre.spriteName = "baoji_" + (int)critRate;
        int crit = (int)(critRate * 10)%10;
        m_rateAfter.spriteName = "baoji_" + crit;
        m_vipDoubleGO.SetActive(showVipDouble);
        // Reward entries stay hidden until the rewards coroutine runs.
        m_rewardsBox.HideAll();
        m_panel.StartCoroutine(WaitShowReward(rewardDataList, leadLevelUp, sceneType));
    }

    public IEnumerator WaitShowReward(List<ItemNormalData> rewardDataList, bool leadLevelUp, ESceneType sceneType)
    {
        // Only robbery scenes get the extra 2.5-second pause before the rewards appear.
        if (sceneType == GameClient.ESceneType.ESceneType_Rob )
        {
            yield return new WaitForSeconds(2.5f);
        }
        
        // This stops WaitShowReward itself along with anything else on the panel; the rewards
        // coroutine is started afterwards, so it keeps running.
        m_panel.StopAllCoroutines();
        // The double flag comes from the sceneType argument, not from the shared current scene
        // type.
        bool isDouble = EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)sceneType);
        m_panel.StartCoroutine(m_rewardsBox.SetFieldWinResult(rewardDataList, leadLevelUp, new System.Action(RealFinish), isDouble));
    }

    public void RealFinish()
    {
        m_panel.StopAllCoroutines();
        m_continueBtn.SetActive(true);

        if (null != m_finishCall)
        {
            m_finishCall();
        }
    }
}
