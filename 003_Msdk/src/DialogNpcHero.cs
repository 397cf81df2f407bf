/*
 * Wraps a dialog NPC model as a BattleEntity. On construction it deactivates every child under the
 * WeaponBone_L and WeaponBone_R bones, so anything attached there is hidden. A bone that is not
 * found is skipped.
 */
using UnityEngine;

public class DialogNpcHero : BattleEntity
{
	private int m_skillTypeNeedSet;

	private int m_skillType;

	public DialogNpcHero(GameObject gameObject, string actorName)
		: base(gameObject)
	{
		GameObject leftWeaponBone = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_L");
		GameObject rightWeaponBone = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_R");
		int childCount = 0;
		if (leftWeaponBone != null)
		{
			childCount = leftWeaponBone.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				leftWeaponBone.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		if (rightWeaponBone != null)
		{
			childCount = rightWeaponBone.transform.childCount;
			for (int j = 0; j < childCount; j++)
			{
				rightWeaponBone.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
	}

	public override void Destory()
	{
		base.Destory();
	}
}
