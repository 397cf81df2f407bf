/*
 * Handles clicks on this object's UILabel: it finds the link under UICamera's last touch point and
 * invokes OnClickUrlInLabelEvent with that URL, and clicks on plain text raise nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class ClickUrlInLabel : MonoBehaviour
{
	public readonly OnClickUrlInLabelUnityEvent OnClickUrlInLabelEvent = new OnClickUrlInLabelUnityEvent();
	
	private void OnClick()
	{
		UILabel uiLabel = GetComponent<UILabel>();
		if(uiLabel != null)
		{
			string url = uiLabel.GetUrlAtWorldPosition(UICamera.lastWorldPosition);	
			if(string.IsNullOrEmpty(url) == false)
			{
				OnClickUrlInLabelEvent.Invoke(url);
			}
		}
	}
	
	public class OnClickUrlInLabelUnityEvent : UnityEvent<object>{}
}
