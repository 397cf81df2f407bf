/*
 * Builds the double-revenue panel under the UI camera, either from a given prefab or by loading it
 * by path. It fills the labels from DoubleRevenueData and forwards the go button to the
 * IDoubleRevenueCall passed in. RefreshCutDown reads the seconds left from the DoubleRevenueSys
 * singleton and writes them as a countdown.
 */
using UnityEngine;
using System;

public class DoubleRevenueSysUI
{
    public const string prefabPath = "DoubleRevenueSysPrefab/DoubleRevenuePrefab";

    public GameObject gameObject;


    private GameObject camera;
    private GameObject Button_Go;
    private UISprite spr_title;
    private UISprite spr_childIcon;
    private UILabel lab_cutDownTime;
    private UILabel lab_beginEndTime;
    private UILabel lab_description;


    public DoubleRevenueSysUI(IDoubleRevenueCall calls, GameObject Obg = null)
    {

        GameObject dgParent = EldaRaCore.GetIntance().GetUICameraGO();
        if (Obg == null)
        {
            // Without a prefab object the panel is loaded from prefabPath; otherwise the given
            // prefab is instantiated.
            gameObject = PubMethod.GetInstanceGObyPath(prefabPath, dgParent);
        }
        else
        {
            gameObject = PubMethod.GetInstanceGobyPrefab(Obg, dgParent);
        }

        lab_beginEndTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeBeginEnd");
        lab_cutDownTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeCountDown");
        lab_description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Button_Go = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Go");
        // The go button is wired only when a child with that name exists.
        if (Button_Go)
        {
            TGCommonFunc.AddBtnMsg(Button_Go, calls.OnClickGoBtn);
        }
    }

    public void SetData(DoubleRevenueData data)
    {
        if (data != null)
        {
            lab_description.text = data.description;
            lab_beginEndTime.text = string.Format("[32ffd1]{0}[-]", data.beginEndTime);
            // RefreshCutDown overwrites this label on its next run.
            lab_cutDownTime.text = data.cutDownTime;
        }
    }

    public void Destroy()
    {
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// An example: 3725 seconds left gives "01:02:05". 90061 seconds (1 day, 1 hour, 1 minute, 1
    /// second) takes the day branch and gives "01天01:01:01".
    /// </summary>
    public void RefreshCutDown()
    {
        if (gameObject == null || gameObject.activeInHierarchy == false)
        {
            return;
        }

        long leftTime = DoubleRevenueSys.GetInstance().activityOverTime;

        TimeSpan t = TimeSpan.FromSeconds(leftTime);

        if (t.Days == 0)
        {
            lab_cutDownTime.text = string.Format("倒计时:[32ffd1]{0}:{1}:{2}[-]", t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));         
        }
        else
        {
            lab_cutDownTime.text = string.Format("倒计时:[32ffd1]{0}天{1}:{2}:{3}[-]", t.Days.ToString("D2"), t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));

        }
    }
}
