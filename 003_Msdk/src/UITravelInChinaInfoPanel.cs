/*
 * Wraps the rules panel inside the main travel panel. It starts hidden, the main panel shows it,
 * and a click on its close button hides it.
 */
using UnityEngine;
using System.Timers;

public class UITravelInChinaInfoPanel
{
    public GameObject gameObject;

    private UIButton Button_Close;

    public UITravelInChinaInfoPanel(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        UIEventListener.Get(Button_Close.gameObject).onClick = buttonClick;
        gameObject.SetActive(false);
    }



    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Close.gameObject)
        {
        }
        // Hiding runs for every click delivered here, not only for the close button.
        gameObject.SetActive(false);
    }

     /// <summary>
    /// 销毁实例（必须调用，否则内存泄漏）
    /// </summary>
    public void Destory()
    {
        Button_Close = null;
        gameObject = null;
    }
}
