/*
 * Shows a new-chapter banner under the UI camera with a description. setContent sets the text and
 * starts a coroutine on the core object that destroys the banner after 1.2 seconds; tapping the
 * background destroys it sooner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFightFieldNewChapterPanelScript
{
    private UIButton Button_CloseBg;
    private UILabel Label_Description;

    public GameObject gameObject;

    public UIFightFieldNewChapterPanelScript()
    {
        init();
    }

    private void init()
    {
        GameObject ui = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldNewChapterPanel", ui);
        Button_CloseBg = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_CloseBg");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");

        TGCommonFunc.AddBtnMsg(Button_CloseBg.gameObject, buttonClick);
    }

    private void buttonClick(GameObject btn)
    {
        GameObject.Destroy(gameObject);
    }

    public void setContent(string des)
    {
        Label_Description.text = des;

        // The coroutine runs on EldaRaCore, not on the banner, so it keeps running to its destroy
        // call even after the banner was tapped away.
        EldaRaCore.GetIntance().StartCoroutine(destroySelf());
    }

    private IEnumerator destroySelf()
    {
        yield return new WaitForSeconds(1.2f);

        GameObject.Destroy(gameObject);
    }
}
