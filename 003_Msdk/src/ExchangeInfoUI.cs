/*
 * Wraps an exchange panel object. The constructor finds the background, close and submit buttons
 * by child name and routes all three clicks to buttonClick. Clicking the background or the close
 * button turns the panel off.
 */
using UnityEngine;
using static GameClient;
using ProtoBuf;

public class ExchangeInfoUI
{
	public GameObject spt_close;
	public GameObject btn_close;
    public GameObject btn_exchange;
    private GameObject exchangeGameObject;
    public ExchangeInfoUI(GameObject go)
    {
        exchangeGameObject = go;

        spt_close = TGCommonFunc.GetGameObjectByName(exchangeGameObject, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(spt_close, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        btn_close = TGCommonFunc.GetGameObjectByName(exchangeGameObject, "Btn_Close");
        TGCommonFunc.AddBtnMsg(btn_close, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        btn_exchange = TGCommonFunc.GetGameObjectByName(exchangeGameObject, "btn_submit");
        TGCommonFunc.AddBtnMsg(btn_exchange, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);
    }
    /// <summary>
    /// Compares the sender by reference, so only the exact objects found in the constructor match.
    /// Any other sender is ignored.
    /// </summary>
    void buttonClick(GameObject btn)
    {
        if (btn == spt_close)
        {
            NGUITools.SetActive(exchangeGameObject, false);
        }
        else if (btn == btn_close)
        {
            NGUITools.SetActive(exchangeGameObject, false);
        }
        else if (btn == btn_exchange)
        {
        }
    }

}
