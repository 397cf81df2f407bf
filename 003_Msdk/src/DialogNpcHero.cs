using UnityEngine;

public class DialogNpcHero : BattleEntity
{
	private int m_skillTypeNeedSet;

	private int m_skillType;

	/// <summary>
	/// Hides every object attached under both weapon bones, so the model is shown without weapons.
	/// A missing bone is skipped.
	/// </summary>
	public DialogNpcHero(GameObject gameObject, string actorName)
		: base(gameObject)
	{
		GameObject gameObjectByName = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_L");
		GameObject gameObjectByName2 = TGCommonFunc.GetGameObjectByName(m_gameObject, "WeaponBone_R");
		int num = 0;
		if (gameObjectByName != null)
		{
			num = gameObjectByName.transform.childCount;
			for (int i = 0; i < num; i++)
			{
				gameObjectByName.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		if (gameObjectByName2 != null)
		{
			num = gameObjectByName2.transform.childCount;
			for (int j = 0; j < num; j++)
			{
				gameObjectByName2.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
	}

	public override void Destory()
	{
		base.Destory();
	}
}
