/*
 * Builds one skill entry of the boss introduction dialog from a prefab held by
 * BossIntroduceDialogMgr and shows the skill's icon on its texture; SetData fills it and Destroy
 * releases it.
 */
using UnityEngine;
using static GameClient;

//技能描述
public class BossIntroduceSkillUI
{
	public GameObject gameObject;

    private UITexture Texture_SkillIcon;

    public SSkillData data;
	
	public BossIntroduceSkillUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(BossIntroduceDialogMgr.GetInstance().prefabGoDict["BossIntroduceDialog/BossIntroduceSkill"] as GameObject, parent);

        Texture_SkillIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_SkillIcon");
    }

    public void SetData(SSkillData data)
    {
        if (data != null)
        {
            this.data = data;

            // The icon arrives through a callback; if that callback runs after Destroy has cleared
            // the texture field, the null check skips it.
            PubMethod.GetSkillIcon(this.data.skillIcon_, false, (UnityEngine.Object material) =>
            {
                if (Texture_SkillIcon != null)
                {
                    Texture_SkillIcon.material = (Material)material;
                }
            });
        }
    }

    public void Destroy()
    {
        Texture_SkillIcon = null;

        data = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
