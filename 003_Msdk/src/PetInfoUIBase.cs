/*
 * Base for pet info panels: it keeps the callback for subclasses and requires each to fill itself
 * through SetData.
 */
using UnityEngine;

public abstract class PetInfoUIBase : UIBase
{
	protected IPetInfoCallback m_callback;

	public PetInfoUIBase(IPetInfoCallback callback,string prefabPath,GameObject parentGo):base(prefabPath,parentGo)
	{
		m_callback = callback;
	}
	
	public abstract void SetData(PetItemData data);
}
