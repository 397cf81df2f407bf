/*
 * Instantiates the GeneralSys/FXU_ChengHaoJinSheng effect under a parent. Show only swaps the icon
 * sprite; the animation field is public and nothing here plays it. OnDestroy destroys the object
 * once and nulls it, so repeated calls do nothing.
 */
using UnityEngine;

public class GeneralUpLevelAni
{
    GameObject gameObject;
    #region 动画相关
    public Animation animation;
    #endregion
    UISprite sprite;
    public GeneralUpLevelAni(GameObject go)
    {
        gameObject = PubMethod.GetInstanceGObyPath("GeneralSys/FXU_ChengHaoJinSheng", go);
        
        animation = gameObject.GetComponent<Animation>();
        sprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "ChengHaoTuBiao");
    }
    /// <summary>
    /// 图片展示
    /// </summary>
    /// <param name="spriteName">要显示的图片名称</param>
    public void Show(string spriteName) 
    {
        sprite.spriteName = spriteName;
    }
    public void OnDestroy()
    {
        if(gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

}
