/*
 * Controls the settlement popup, which wraps an existing object. setTips stores the platform id
 * and exp, fills a colour-tagged message with the experience, card name and the levels before and
 * after, then shows the popup. Confirm issues a settlePractice command with the platform id and
 * plays a level-up sound when exp is positive. Every button hides the popup.
 */
using UnityEngine;
using Data_Pool;

public class UIPracticedTipsScript
{
    public GameObject gameObject;

    private UIButton Button_Confirm; 
    private UIButton Button_Cancel; 
    private UIButton Button_Close; 
    private UILabel Label_Tips; 
    private int platformId;
    private int m_exp;

    public UIPracticedTipsScript(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;

        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tips");
        Button_Confirm = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Confirm");
        Button_Cancel = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Cancel");
        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");

        UIEventListener.Get(Button_Confirm.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Cancel.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Close.gameObject).onClick = buttonClick;

        gameObject.SetActive(false);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Confirm.gameObject)
        {
            // Settlement goes through the GM command path, with the platform id as its only
            // argument.
            EldaRaCore.HandleGMCmd("settlePractice " + platformId);
            if (m_exp > 0)
            {
                PubMethod.PlaySound(AudioType.AT_new_levelup);
            }
        }
        else if (btn == Button_Cancel.gameObject)
        {
            // do nothing
        }
        else if (btn == Button_Close.gameObject)
        {
            // do nothing
        }
        
        gameObject.SetActive(false);
    }

    public void setTips(int _platformId, int exp, string name, int currentLv, int completeLv)
    {
        m_exp = exp;
        platformId = _platformId;
        gameObject.SetActive(true);
        // The text uses [rrggbb]...[-] colour tags; the arguments are exp, name, current level and
        // level after settlement, in that order.
        string str = string.Format("[85d9fe]训练期间已积累[-][ffff00]{0}[-][85d9fe]点经验,可使[-]{1}[85d9fe]由[-][00ff00]{2}级[-][85d9fe]提升至[-][00ff00]{3}级[-][85d9fe]，是否结算?", exp, name, currentLv, completeLv);
        Label_Tips.text = str;
    }
}
