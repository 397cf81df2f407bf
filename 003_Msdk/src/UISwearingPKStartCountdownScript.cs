/*
 * Plays the start-of-fight countdown. The constructor instantiates the panel with all three
 * sprites hidden. update is called each frame and accumulates Time.deltaTime. It shows "3" after 1
 * s, "2" after 1.5 s and "1" after 2 s, restarting the scale tween for each digit. At 2.5 s it
 * swaps the digit for the kai/zhan sprites, and at 3.5 s it sends BEGIN_FIGHT once.
 */
using UnityEngine;
using System;

public class UISwearingPKStartCountdownScript
{
    private GameObject gameObject;
    private UISprite numSprite;
    private UISprite kaiSprite;
    private UISprite zhanSprite;

    private float countTime;
    /// <summary>
    /// Stage counter from 0 to 5. Each block advances it to exactly the next block's stage, so one
    /// long frame (countTime jumping past 3.5) runs every remaining stage in the same call.
    /// </summary>
    private int numIndex;

    public UISwearingPKStartCountdownScript()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingCountdownPanel", parent);
        numSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "numSprite");
        kaiSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "kaiSprite");
        zhanSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "zhanSprite");

        numSprite.gameObject.SetActive(false);
        kaiSprite.gameObject.SetActive(false);
        zhanSprite.gameObject.SetActive(false);

        countTime = 0;
        numIndex = 0;
    }

    public void update()
    {
        countTime += Time.deltaTime;

        if (countTime >1 && numIndex == 0)
        {
            numSprite.gameObject.SetActive(true);
            numSprite.spriteName = "time_3";
            TweenScale ts = numSprite.gameObject.GetComponent<TweenScale>();
            // Rewinding first makes the scale tween replay from its start for each new digit.
            ts.ResetToBeginning();
            ts.Play();
            numIndex = 1;
        }

        if (countTime > 1.5 && numIndex == 1)
        {
            numSprite.spriteName = "time_2";
            TweenScale ts = numSprite.gameObject.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.Play();
            numIndex = 2;
        }

        if (countTime > 2 && numIndex == 2)
        {
            numSprite.spriteName = "time_1";
            TweenScale ts = numSprite.gameObject.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.Play();
            numIndex = 3;
        }

        if (countTime > 2.5 && numIndex == 3)
        {
            numIndex = 4;
            numSprite.gameObject.SetActive(false);
            kaiSprite.gameObject.SetActive(true);
            zhanSprite.gameObject.SetActive(true);
        }

        if (countTime > 3.5 && numIndex == 4)
        {
            //开始战斗
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.BEGIN_FIGHT;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

            // Stage 5 matches no block, so the event fires once and later calls only accumulate
            // time.
            numIndex = 5;
        }
    }

    public void destroy()
    {
        numSprite = null;
        kaiSprite = null;
        zhanSprite = null;

        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }
}
