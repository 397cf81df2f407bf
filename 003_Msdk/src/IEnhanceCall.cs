/*
 * Handles a go button click with the clicked GameObject, the same shape as IDoubleRevenueCall and
 * IVarietyStoreCall.
 */
using UnityEngine;

public interface IEnhanceCall
{
	void OnClickGoBtn(GameObject go);
}
