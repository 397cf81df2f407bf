/*
 * Builds and updates the variety store page. The constructor instantiates the prefab under the UI
 * camera, finds its labels, and routes the Go button to the IVarietyStoreCall it was given.
 * SetData and updateCutdown then write text into those labels. Destroy also releases the prefab's
 * asset bundle, so the next load fetches it again.
 */
using UnityEngine;


public interface  IVarietyStoreCall
{


	void OnClickGoBtn(GameObject go);

}

public class VarietyStoreUI {

	public GameObject gameObject = null;
	public const string prefabPath="RefreshStoreSys/RefreshStore";

	//Text
	UILabel Label_Description;
	UILabel Label_begin_start;
	UILabel Label_cutDown;

	//Button
	GameObject Button_Go;
	GameObject camera;







	
	/// <summary>
	/// When obg is null the prefab is loaded by prefabPath; otherwise the prefab object already
	/// passed in is instantiated. Both copies are parented to the UI camera object.
	/// </summary>
	public VarietyStoreUI(IVarietyStoreCall calls,GameObject obg = null)
	{
		//获得摄像机对象
		GameObject parentGameObject = EldaRaCore.GetIntance().GetUICameraGO();
		if (obg == null) {
			//初始化UI界面
			gameObject = PubMethod.GetInstanceGObyPath(prefabPath, parentGameObject);
		} else {
			gameObject = PubMethod.GetInstanceGobyPrefab(obg, parentGameObject);
		}

		//注册按钮
		Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
		Label_begin_start = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeBeginEnd");
		Label_cutDown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeCountDown");
		
		Button_Go = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Go");
		TGCommonFunc.AddBtnMsg(Button_Go, new UIMsgDelegate(calls.OnClickGoBtn),UIButtonMsg.Trigger.OnClick,AudioType.AUDIO_EXP);

	}
	
	public void SetData(string description,string beginEndTime)
	{

		Label_Description.text = (description);
		// The time range is wrapped in an NGUI color tag; the description is shown as given.
		Label_begin_start.text = string.Format("[32ffd1]{0}[-]",beginEndTime);

	}
	public  void Destroy()
	{
		if(gameObject != null)
		{
			Object.Destroy(gameObject);
		}
		ABClear();
	}
	
	private void ABClear()
	{
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr()
					.ClearAssetBundleByPath(prefabPath);
	}
	
	public void Enable(bool enable)
	{
		if (gameObject != null)
		{
			gameObject.SetActive(enable);
		}
	}
	public  void updateCutdown(long remainTime)
	{
		// Updates are skipped while the page is hidden or gone, so ticks arriving then leave the
		// old text in place.
		if (null == gameObject || !gameObject.activeInHierarchy )
		{
			return;
		}
		
		var tempTimeSpan = System.TimeSpan.FromSeconds(remainTime);
		// Days appear only when nonzero: 3661 s gives 01:01:01, while 90061 s gives 01天01:01:01.
		if((int)(tempTimeSpan).Days == 0)
		{
			Label_cutDown.text =string.Format("倒计时:[32ffd1]{0}:{1}:{2}[-]",
		                                  	tempTimeSpan.Hours.ToString("D2"),
		                                  	tempTimeSpan.Minutes.ToString("D2"),
		                                  	tempTimeSpan.Seconds.ToString("D2"));
		}
		else{
			
			Label_cutDown.text =string.Format("倒计时:[32ffd1]{0}天{1}:{2}:{3}[-]",
		                                  	tempTimeSpan.Days.ToString("D2"),
		                                  	tempTimeSpan.Hours.ToString("D2"),
		                                  	tempTimeSpan.Minutes.ToString("D2"),
		                                  	tempTimeSpan.Seconds.ToString("D2"));
		}
	}
	
}
