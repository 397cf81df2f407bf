/*
 * A five-star app rating dialog. Its prefab loads synchronously under the UI camera, and the title
 * and content come from the local AppRateDataMap. Clicking a star lights that star and every star
 * before it and reports the star's zero-based index. OK passes the selected star count to the
 * callback and then hides the dialog; Close hides it without calling back. Each ShowUI installs
 * fresh callbacks and resets the selection to all stars.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class AppRateDialog
{
	public delegate void OnClickOKHandle(int starCnt);
	public delegate void OnClickStarHandle(int starIdx);

	OnClickOKHandle _onClickOK;
	OnClickStarHandle _onCliclStar;

	GameObject _uiGameObject;
	UILabel _labelTitle;
	UILabel _labelContent;
	GameObject _btnOK;
	GameObject _btnClose;

	string _title;
	string _content;

	/// <summary>
	/// Index i holds the child named "Stars/i"; OnClickStar relies on each star's object name being
	/// that index.
	/// </summary>
	List<GameObject> _stars = new List<GameObject > ();
	/// <summary>
	/// Reset to the star count in both the constructor and ShowUI.
	/// </summary>
	int _curSelectStarCnt = 5;

	public AppRateDialog ()
	{
		AppRateDataMap mMap = TGLocalDataManager.getInstance().GetDataMap<AppRateDataMap>();

        if (null != mMap)
        {
            _title = TGLocalDataManager.getInstance().GetDataMap<AppRateDataMap>().title;
            _content = TGLocalDataManager.getInstance().GetDataMap<AppRateDataMap>().content;
        }

		GameObject parent = EldaRaCore.GetIntance ().GetUICameraGO ();
		GameResourceMgr resMgr = EldaRaCore.GetIntance ().GetResourceMgr ();
        GameObject prefab = resMgr.GetResourceByPath<GameObject>("PublicDialog/" + "AppRateDialog");
		_uiGameObject = PubMethod.GetInstanceGobyPrefab(prefab,parent);

		
		// The star children must be named 0 to 4, because OnClickStar parses the clicked object's
		// name as an int.
		for ( int i=0;i<5;i++ )
		{
			string name=  string.Format("Stars/{0}",i);
			GameObject star = _uiGameObject.transform.FindChild(string.Format("Stars/{0}",i)).gameObject;
			
			TGCommonFunc.AddBtnMsg(star.gameObject, OnClickStar, UIButtonMsg.Trigger.OnClick,AudioType.BTN);
			_stars.Add (star);
		}

		_curSelectStarCnt = _stars.Count;
		SetupStartCnt (_curSelectStarCnt);

		_btnOK = _uiGameObject.transform.FindChild ("Btn_OK").gameObject;
		_btnClose = _uiGameObject.transform.FindChild("Btn_Close").gameObject;
		_labelTitle = _uiGameObject.transform.FindChild ("Label_Title").GetComponent<UILabel> ();
		_labelContent = _uiGameObject.transform.FindChild ("Label_Content").GetComponent<UILabel> ();

		_labelTitle.text = _title;
		_labelContent.text = _content;

		TGCommonFunc.AddBtnMsg(_btnOK, OnClickOK, UIButtonMsg.Trigger.OnClick,AudioType.BTN);
		TGCommonFunc.AddBtnMsg(_btnClose, OnClickClose, UIButtonMsg.Trigger.OnClick,AudioType.BTN);
    }


	void SetupStartCnt (int cnt)
	{
		// The count becomes a clamped index: 3 lights stars 0–2, and 0 still lights star 0 because
		// the index is raised to 0.
		int idx = cnt-1;
		idx = Mathf.Min(idx,_stars.Count-1);
		idx = Mathf.Max(0,idx);

		for (int i=0; i<_stars.Count; i++) {
			_stars[i].transform.FindChild("Background").gameObject.SetActive(i <= idx ? true : false);		
		}

	}
	
	public void HideUI ()
	{

		// Callbacks are cleared so handlers from an earlier ShowUI cannot fire after the dialog is
		// hidden.
		_onClickOK = null;
		_onCliclStar = null;
		_uiGameObject.SetActive (false);
	}
	
	public void ShowUI (OnClickOKHandle onClickOK, OnClickStarHandle onClickStar)
	{
		_onClickOK = onClickOK;
		_onCliclStar = onClickStar;

		_curSelectStarCnt = _stars.Count;
		SetupStartCnt (_curSelectStarCnt);
		
		_uiGameObject.SetActive (true);
	}

	void OnClickStar(GameObject gmo)
	{
		// For example, star "2" sets the count to 3, while the star callback receives the
		// zero-based 2.
		int idx = int.Parse (gmo.name); 
		_curSelectStarCnt = idx +1;
		SetupStartCnt (_curSelectStarCnt);

		if (_onCliclStar != null)
			_onCliclStar (idx);
	}
	void OnClickOK (GameObject gmo)
	{
		// Must run before HideUI, which clears _onClickOK.
		if (_onClickOK != null)
			_onClickOK (_curSelectStarCnt);
		
		HideUI ();
	}

	void OnClickClose (GameObject gmo)
	{
		HideUI ();

		_onClickOK = null;	
		_onCliclStar = null;
	}

}
