/*
 * Wraps an existing info popup object that starts hidden and is shown by the practice panel's info
 * button. Any click reaching this handler hides it again.
 */
using UnityEngine;

public class UIPracticedInfoScript
{
    public GameObject gameObject;
    private UIButton Button_Close;

    public UIPracticedInfoScript(GameObject obj)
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
            // do nothing.
        }
        gameObject.SetActive(false);
    }
}
