/*
 * Drives a city detail panel. The constructor binds the labels, the go button, the back button and
 * press/release tip handlers on each reward slot, and Show fills them from one BarbarianCityData.
 * Show also instantiates a render camera and a CharacterAnimPlayer for the city model, which
 * OnUpdate must tick every frame. The go button forwards the shown cityId to the
 * IBarbarianbreakout callback only when Show has set isClick. OnDestroy, which the back button
 * also calls, destroys the camera and the panel root and drops the references it holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityInfoPanelUI
{
    public GameObject gameObject;

    private UILabel TitleLabel;
    private UILabel DescLabel1;
    private UILabel DescLabel2;

    private GameObject rewaedGo;

    private UISprite Btn_Go;
    private UILabel Btn_Label;

    private GameObject m_camera;
	private CharacterAnimPlayer m_player;
	private List<AnimationClip> m_clipList;

    bool isClick;

    IBarbarianbreakout m_callBack;
    public CityInfoPanelUI(GameObject go, IBarbarianbreakout callBack)
    {
        gameObject = go;
        m_callBack = callBack;
        TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        DescLabel1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SceneDes1");
        DescLabel2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SceneDes2");

        rewaedGo = TGCommonFunc.GetGameObjectByName(gameObject, "RewardGrid");


        Btn_Go = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Btn_Go");
        Btn_Label = TGCommonFunc.GetComponentByName<UILabel>(Btn_Go.gameObject, "Label");


        itemGoList = new List<ItemNormalUI>();
        for (int i = 0; i < rewaedGo.transform.childCount; i++)
        {
            // Handlers are bound once per slot here, but Show decides which slots are active, so a
            // slot's tip can only appear after Show has added an ItemNormalUI whose BoxGO is that
            // slot.
            TGCommonFunc.AddBtnMsg(rewaedGo.transform.GetChild(i).gameObject, BtnDown, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(rewaedGo.transform.GetChild(i).gameObject, BtnUp, UIButtonMsg.Trigger.OnRelease);
        }


        TGCommonFunc.AddBtnMsg(Btn_Go.gameObject, GoClick);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back"), delegate(GameObject btn)
        {
            OnDestroy();
        });
    }

    /// <summary>
    /// Shows the tip of each itemGoList entry whose BoxGO is the pressed slot; a press on a slot
    /// with no matching entry shows nothing.
    /// </summary>
    private void BtnDown(GameObject btn)
    {
        for (int i = 0; i < itemGoList.Count; i++)
        {
            if (itemGoList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemGoList[i].DialogData, btn.transform.position, Vector3.zero, true, string.Empty, 0);
            }
        }
    }

    private void BtnUp(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    #region update
    public void OnDestroy()
    {

        // The clip list is cleared only inside this branch because Show creates the camera and the
        // clip list together.
        if (m_camera != null)
        {
            UnityEngine.Object.Destroy(m_camera);
            m_camera = null;
			m_player = null;
			m_clipList.Clear();
			m_clipList = null;
        }

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }

        TitleLabel = null;
        DescLabel1 = null;
        DescLabel2 = null;
        rewaedGo = null;
        Btn_Go = null;
        Btn_Label = null;
        m_camera = null;

        if (itemGoList != null)
        {
            for (int i = 0; i < itemGoList.Count; i++)
            {
                itemGoList[i].Destory();
            }

            itemGoList.Clear();
            itemGoList = null;
        }
    }
    #endregion

    int cityId;
    List<ItemNormalUI> itemGoList;

    /// <summary>
    /// isClick is true only when Show saw cityInfo 2, so in any other state the button does
    /// nothing.
    /// </summary>
    private void GoClick(GameObject btn)
    {
        if(isClick)
        {
            m_callBack.DispatchCards(cityId);
        }
    }

    public void Show(BarbarianCityData data)
    {
        cityId = data.cityId;
        TitleLabel.text = data.CityTitle;
        DescLabel1.text = data.CityDesc1;
        DescLabel2.text = data.CityDesc2;

        // All slots are hidden first, then one slot per reward is turned on in order, so the
        // reward count must not exceed the RewardGrid child count or GetChild throws. Example: 5
        // slots and 2 rewards leave slots 0 and 1 visible and slots 2 to 4 hidden.
        for (int i = 0; i < rewaedGo.transform.childCount; i++)
        {
            rewaedGo.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < data.CityInfoRewards.Count; i++)
        {
            rewaedGo.transform.GetChild(i).gameObject.SetActive(true);
            GameObject go = rewaedGo.transform.GetChild(i).gameObject;

            go.name = i.ToString();
            ItemNormalUI itemUi = new ItemNormalUI(go);
            ItemNormalData itemData = PubMethod.GetItemNormalData(data.CityInfoRewards[i], false, "Plan1");
            itemUi.Show(itemData, string.Empty);
            itemUi.nameShow = false;
            itemGoList.Add(itemUi);
        }

        // The model plays only the _Panel_Idle clip of CityMoudleName, rendered through the
        // instantiated NormalRenderCamera that is passed to SetAvatarPos.
        m_clipList = new List<AnimationClip>();
			
		AnimationClip clip = PubMethod.GetSystemCommonAnimClip(data.CityMoudleName, "_Panel_Idle");			
		m_clipList.Add(clip);

        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);

		m_player = new CharacterAnimPlayer(data.CityMoudleName,m_clipList, null, 0, 0, 0, "RenderTexture",true,"TemplateController", null);
		m_player.SetAvatarPos(Vector3.zero,Vector3.zero,m_camera);

        // cityInfo 2 enables the button with the button1 sprite; 3, 1 and 0 switch it to button1_0
        // with their own labels and block clicks; any other value leaves the sprite, label and
        // isClick as they were.
        if (data.cityInfo == 2)
        {
            Btn_Go.spriteName = "button1";
            Btn_Label.text = "派遣武将";
            isClick = true;
        }
        else if (data.cityInfo == 3)
        {
            Btn_Go.spriteName = "button1_0";
            Btn_Label.text = "未开启";
            isClick = false;
        }
        else if (data.cityInfo == 1)
        {
            Btn_Go.spriteName = "button1_0";
            Btn_Label.text = "战斗中";
            isClick = false;
        }
        else if (data.cityInfo == 0)
        {
            Btn_Go.spriteName = "button1_0";
            Btn_Label.text = "已通关";
            isClick = false;
        }
    }

    public void OnUpdate()
    {
        // Once OnDestroy has nulled gameObject, the player is no longer ticked.
        if (gameObject != null && m_player != null)
        {
            m_player.Update();
        }
    }

}
