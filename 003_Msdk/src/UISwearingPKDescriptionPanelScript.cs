/*
 * Wraps a description popup that starts hidden. The constructor finds Button_Close, routes its
 * clicks to buttonClick and deactivates the panel, and any click reaching buttonClick hides it
 * again. Destory drops the reference and destroys the GameObject.
 */
using System;
using static TGEnum;
using UnityEngine;
public class UISwearingPKDescriptionPanelScript
{
	public GameObject gameObject;

	private UIButton Button_Close;

	public UISwearingPKDescriptionPanelScript(GameObject obj)
	{
		this.init(obj);
	}

	private void init(GameObject obj)
	{
		this.gameObject = obj;

		this.Button_Close = TGCommonFunc.GetComponentByName<UIButton>(this.gameObject, "Button_Close");

		UIEventListener.Get(this.Button_Close.gameObject).onClick = buttonClick;

		this.gameObject.SetActive(false);
	}

	private void buttonClick(GameObject btn)
	{
		if (btn == this.Button_Close.gameObject)
		{
		}
		this.gameObject.SetActive(false);
	}

	public void Destory()
	{
		this.Button_Close = null;

		if (null != this.gameObject)
		{
			UnityEngine.Object.Destroy(this.gameObject);
            this.gameObject = null;
		}
	}
}
