/*
 * Shows the detail popup for one workshop element. The constructor finds the WorkShopElementPanel
 * child of the given parent, caches its icon, level, description, cost sliders, labels, welfare
 * rows and upgrade buttons, and then hides it. It also makes the close button and the dark
 * background hide the panel again. SetData opens the panel and fills it from a WorkShopItemData,
 * rebinding the two upgrade buttons to that data so that an upgrade request goes to
 * IFamilyBuildMgr.ElementLevelUp. DestoryDuote only drops the cached references.
 */
using UnityEngine;

public class ElementPanel
{
    GameObject m_ui = null;
    UITexture m_icon = null;
    UILabel m_curLev = null;
    UILabel m_des = null;
    UISlider m_coin = null;
    UISlider m_hufu = null;

    UILabel m_coinLabel = null;
    UILabel m_hufuLabel = null;
    UILabel m_coinHaveLabel = null;
    UILabel m_hufuHaveLabel = null;

    GameObject m_welfare1 = null;
    GameObject m_welfare2 = null;

    GameObject m_upLevBtn = null;
    GameObject m_notUpLevBtn = null;

    private IFamilyBuildMgr m_call = null;

    public ElementPanel(GameObject parent, IFamilyBuildMgr call)
    {
        m_call = call;

        // If the panel child is missing, the constructor stops here and every other field and
        // button handler stays unset.
        m_ui = TGCommonFunc.GetGameObjectByName(parent, "WorkShopElementPanel");
        if (m_ui == null)
        {
            return;
        }

        m_ui.SetActive(false);

        m_icon = TGCommonFunc.GetComponentByName<UITexture>(m_ui, "Sprite_Icon");
        m_curLev = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Lev");
        m_des = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Des");

        m_coin = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_Coin");
        m_hufu = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_HuFu");

        // These two labels are looked up under the slider objects, so the sliders have to be found
        // first.
        m_coinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_coin.gameObject, "Label_Coin");
        m_hufuLabel = TGCommonFunc.GetComponentByName<UILabel>(m_hufu.gameObject, "Label_HuFu");
        m_coinHaveLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_HaveCoin");
        m_hufuHaveLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_HaveHuFu");

        m_welfare1 = TGCommonFunc.GetGameObjectByName(m_ui, "Welfares1");
        m_welfare2 = TGCommonFunc.GetGameObjectByName(m_ui, "Welfares2");

        m_upLevBtn = TGCommonFunc.GetGameObjectByName(m_ui, "GetCoin");
        m_notUpLevBtn = TGCommonFunc.GetGameObjectByName(m_ui, "NoGetCoin");

        GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
        TGCommonFunc.AddBtnMsg(btn,
            delegate(GameObject go)
            {
                // Because of the null check, both close handlers do nothing once DestoryDuote has
                // cleared m_ui.
                if (m_ui != null)
                {
                    m_ui.SetActive(false);
                }
            });

        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Sprite_BlackBg");
        TGCommonFunc.AddBtnMsg(btn,
            delegate(GameObject go)
            {
                if (m_ui != null)
                {
                    m_ui.SetActive(false);
                }
            });
    }

    public void SetData(WorkShopItemData data)
    {
        if (data == null)
        {
            return;
        }

        m_ui.SetActive(true);

        string coin = data.m_costCoin.ToString();
        string hufu = data.m_costHuf.ToString();

        // Exactly one of the two buttons is visible, chosen by m_isUpLev.
        m_upLevBtn.SetActive(data.m_isUpLev);
        m_notUpLevBtn.SetActive(!data.m_isUpLev);

        // Each SetData replaces both handlers, and they close over this call's data, so a click
        // acts on the element shown last. Both handlers first check m_chamberLevUp. Past that
        // check, only the upgrade button reaches ElementLevelUp, while the other button shows
        // data.m_power as a flash message.
        TGCommonFunc.ChangeBtnMsg(m_upLevBtn,
            delegate(GameObject go)
            {
                if (data.m_chamberLevUp == false)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("权限不足");
                }
                else
                {
                    m_call.ElementLevelUp(data.m_giftType, data.m_defType);
                }
            }, UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);

        TGCommonFunc.ChangeBtnMsg(m_notUpLevBtn,
            delegate(GameObject go)
            {
                if (data.m_chamberLevUp == false)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("权限不足");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog(data.m_power);
                }
            }, UIButtonMsg.Trigger.OnClick, AudioType.BtnClick);

        // The texture is cleared before the material loaded from FamilySys/ plus the icon name is
        // assigned.
        m_icon.mainTexture = null;
        m_icon.material = EldaRaCore.GetIntance().GetResourceMgr()
                .GetResourceByPath<Material>("FamilySys/" + data.m_icon);

        m_curLev.text = (data.m_curLev).ToString() + "级";
        m_des.text = data.m_des;

        // Slider values come straight from m_coinHave and m_hufuHave. The two *HaveLabel texts
        // show the cost values m_costCoin and m_costHuf formatted above.
        m_coin.value = data.m_coinHave;
        m_hufu.value = data.m_hufuHave;

        m_coinLabel.text = data.m_curCoin;
        m_hufuLabel.text = data.m_curHufu;

        m_coinHaveLabel.text = coin;
        m_hufuHaveLabel.text = hufu;

        // The red flags only choose the label color. Red or white is set on every call, so a
        // reused panel does not keep the previous element's color.
        if (data.m_hufuRed)
        {
            m_hufuHaveLabel.color = Color.red;
        }
        else
        {
            m_hufuHaveLabel.color = Color.white;
        }

        if (data.m_coinRed)
        {
            m_coinHaveLabel.color = Color.red;
        }
        else
        {
            m_coinHaveLabel.color = Color.white;
        }

        // The first welfare entry is written whenever that row exists. The second row is shown
        // only when the list has more than one entry; for example, a one-entry list hides
        // Welfares2.
        if (m_welfare1 != null)
        {
            UILabel des = TGCommonFunc.GetComponentByName<UILabel>(m_welfare1, "Label_Des");

            des.text = data.m_upLevWelfareList[0];
        }

        if (m_welfare2 == null)
        {
            return;
        }

        if (data.m_upLevWelfareList.Count > 1)
        {
            m_welfare2.SetActive(true);
            UILabel des = TGCommonFunc.GetComponentByName<UILabel>(m_welfare2, "Label_Des");

            des.text = data.m_upLevWelfareList[1];
        }
        else
        {
            m_welfare2.SetActive(false);
        }
    }

    /// <summary>
    /// Only the references are cleared; the panel GameObject is neither hidden nor destroyed here.
    /// </summary>
    public void DestoryDuote()
    {
        m_ui = null;
        m_icon = null;
        m_curLev = null;
        m_des = null;
        m_coin = null;
        m_hufu = null;

        m_coinLabel = null;
        m_hufuLabel = null;
        m_coinHaveLabel = null;
        m_hufuHaveLabel = null;

        m_welfare1 = null;
        m_welfare2 = null;

        m_upLevBtn = null;
        m_notUpLevBtn = null;
    }
}
