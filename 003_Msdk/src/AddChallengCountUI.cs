/*
 * Builds the add-times panel from a loaded prefab under the UI camera. It fills the description
 * and begin/end labels and wires the Go button to the caller's OnClickGoBtn. updateCutdown formats
 * a remaining-seconds value into the countdown label, with a day part when needed.
 */
using System;
using UnityEngine;

public class AddChallengCountUI
{


    public GameObject gameObject;

    private GameObject camera;
    private GameObject Button_Go;
    private UITexture Texture_Title;
    private UILabel Label_Description;
    private UILabel Label_CutDown;
    private UILabel Label_TimeBegin;
    
    public AddChallengCountUI(GameObject SysGO, AddCountCall calls,string beginEnd,string activityTip)
    {
		GameObject mCamera = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGobyPrefab(SysGO,mCamera);

        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Description.text = activityTip;
        Label_TimeBegin = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeBeginEnd");
        // The NGUI colour tag [32ffd1]…[-] colours only the time range.
        Label_TimeBegin.text = string.Format("[32ffd1]{0}[-]", beginEnd);
        Label_CutDown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeCountDown");

        Button_Go = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Go");
		TGCommonFunc.AddBtnMsg(Button_Go, calls.OnClickGoBtn, UIButtonMsg.Trigger.OnClick,AudioType.BTN);
    }
    
    public void Destroy()
    {
        if (gameObject != null)
        {
            UnityEngine.GameObject.Destroy(gameObject);
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void updateCutdown(long cutdownTime)
    {
        // Skips the update when the panel has been destroyed or is inactive, so ticks while it is
        // hidden write nothing.
        if (gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        TimeSpan time = TimeSpan.FromSeconds(cutdownTime);
		// For example, 3725 seconds gives "01:02:05", and 90061 seconds gives "01天01:01:01".
		if (time.Days == 0)
		{
			Label_CutDown.text = string.Format("倒计时:[32ffd1]{0}:{1}:{2}[-]", time.Hours.ToString("D2"), time.Minutes.ToString("D2"), time.Seconds.ToString("D2"));
		}
		else
		{
			Label_CutDown.text = string.Format("倒计时:[32ffd1]{0}天{1}:{2}:{3}[-]", time.Days.ToString("D2"), time.Hours.ToString("D2"), time.Minutes.ToString("D2"), time.Seconds.ToString("D2"));
		}

    }
}
