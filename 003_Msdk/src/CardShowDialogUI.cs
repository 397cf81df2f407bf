/*
 * Wraps the hero card dialog's GameObject. The constructor caches named children and collects the
 * star sprites under StarGrid. It builds the HeroDescriptionPanel, starts with the description and
 * render texture hidden, and binds the close background to closeCall. Show writes a
 * CardShowDialogData into the widgets and draws the aptitude as one digit sprite per character,
 * named "fight_" plus the digit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardShowDialogUI
{
    public class CardShowDialogData
    {
        public string ShiliBg;
        public string CardName;
        public string BottomContent;
        public string StarIcon;
        public int StarCount;
        public int Atitudes;
        public string HeroType;
        public List<SkillBaseData> SkillBaseDatas;
        public string HeroWord;

        /// <summary>
        /// SkillBaseDatas starts as an empty list, so a caller that adds no skills still passes a
        /// list.
        /// </summary>
        public CardShowDialogData()
        {
            SkillBaseDatas = new List<SkillBaseData>();
        }
    }

    public class SkillBaseData
    {
        public string icon;
        public string name;
        public string desc;
    }

    private const string m_closeBgName = "Btn_CloseBg";
    private const string m_renderTextureName = "RenderTexture_Role";
    private const string m_shiliBgName = "Sprite_ShiLiBg";
    private const string m_cardNameLabel = "Label_CardName";
    private const string m_bottomLabelName = "Label_BottomContent";
    private const string m_starPre = "Star";
    private const string m_heroDescriptionGoName = "HeroDescription";

    private UnityEngine.GameObject m_dialogGO;
    private UnityEngine.GameObject m_renderTexture;
    private UISprite m_shiliBg;
    private UILabel m_cardName;
    private UILabel m_bottomLabel;
    private List<UISprite> m_starList;
    private GameObject m_atitudesLabel;
    private HeroDescriptionPanel m_heroDescriptionPanel;
    private UILabel m_heroWord;


    public CardShowDialogUI(UnityEngine.GameObject dialogGO, Action closeCall)
    {
        m_dialogGO = dialogGO;
        m_renderTexture = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_renderTextureName);
        m_shiliBg = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, m_shiliBgName);
        m_cardName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_cardNameLabel);
        m_atitudesLabel = TGCommonFunc.GetGameObjectByName(m_dialogGO, "AtitudesLabel");
        m_bottomLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_bottomLabelName);

        m_starList = new List<UISprite>();
        UnityEngine.Transform starGridTrans = TGCommonFunc.GetComponentByName<UnityEngine.Transform>(m_dialogGO, "StarGrid");
        // Only children with a UISprite are added, in hierarchy order.
        for (int i = 0; i < starGridTrans.childCount; i++)
        {
            var sprite = starGridTrans.GetChild(i).GetComponent<UISprite>();
            if (sprite != null)
            {
                m_starList.Add(sprite);
            }
        }
        UnityEngine.GameObject heroDescriptionGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_heroDescriptionGoName);
        m_heroDescriptionPanel = new HeroDescriptionPanel(heroDescriptionGO);
        ShowHeroDescription(false);
        SetRenderTexture(false);

        UnityEngine.GameObject closeCollider = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_closeBgName);
        // The close collider is forced active so a click anywhere on the background closes the
        // dialog.
        closeCollider.SetActive(true);
        TGCommonFunc.AddBtnMsg(closeCollider, go => 
                               {
                                    if (closeCall != null)
                                    {
                                        closeCall();
                                    }
                               }, UIButtonMsg.Trigger.OnClick,AudioType.BTN);
        m_heroWord = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Word");
    }

    public void Show(CardShowDialogData dialogData)
    {
        m_dialogGO.SetActive(true);
        m_shiliBg.spriteName = dialogData.ShiliBg;
        m_cardName.text = dialogData.CardName;
		string attStr = dialogData.Atitudes.ToString();
		// For example, 7 sets child 0 to "fight_7" and hides child 1, while 12 sets child 0 to
		// "fight_1" and child 1 to "fight_2". AtitudesLabel needs one child per digit.
		if(attStr.Length == 1)
		{
			m_atitudesLabel.transform.GetChild(0).gameObject.SetActive(true);
			m_atitudesLabel.transform.GetChild(0).GetComponent<UISprite>().spriteName = "fight_"+attStr;
			m_atitudesLabel.transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			for(int i = 0; i < attStr.Length; i ++)
			{
				m_atitudesLabel.transform.GetChild(i).gameObject.SetActive(true);
				m_atitudesLabel.transform.GetChild(i).GetComponent<UISprite>().spriteName ="fight_"+ attStr[i];
			}
		}
		m_bottomLabel.text = dialogData.BottomContent;
        // Every star gets the same icon, and only the first StarCount are shown: with 5 sprites
        // and StarCount 3, stars 0–2 are visible.
        for (int i = 0; i < m_starList.Count; i++)
        {
            m_starList[i].spriteName = dialogData.StarIcon;
            m_starList[i].gameObject.SetActive(false);
            if (i < dialogData.StarCount)
            {
                m_starList[i].gameObject.SetActive(true);
            }
        }
        m_heroDescriptionPanel.SetData(dialogData);
        m_heroWord.text = dialogData.HeroWord;
    }

    public void ShowHeroDescription(bool show)
    {
        m_heroDescriptionPanel.Show(show);
    }

    public void SetRenderTexture(bool isShow)
    {
        m_renderTexture.SetActive(isShow);
    }

    public void Hide()
    {
        // The render texture and description are also reset, so the next Show starts with them
        // hidden until CardShowDialog's timers reveal them.
        m_dialogGO.SetActive(false);
        SetRenderTexture(false);
        ShowHeroDescription(false);
    }
}
