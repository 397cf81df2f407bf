/*
 * Ties each background's lifetime to the shared manager: it registers on Awake, unregisters on
 * destroy, is shown on enable and resets all on disable.
 */
using UnityEngine;

public class BlackBgScript : MonoBehaviour {

	#region method

	void Awake()
	{
		BlackBgManager.getInstance().addBackground(this);
	}

	void OnDestroy()
	{
		BlackBgManager.getInstance().removeBackground(this);
	}

    void OnEnable()
    {
        BlackBgManager.getInstance().showBackground(this);
    }

    void OnDisable()
    {
        BlackBgManager.getInstance().hideBackground(this);
    }
	#endregion
}
