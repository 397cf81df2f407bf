/*
 * One selectable entry in the group-buy list, built from a button prefab under the parent passed
 * as the first extra argument. Assigning data writes the title to both name labels and starts an
 * asynchronous material load for the icon. The texture becomes visible only when that load
 * delivers a Material. setVisable switches between the selected look (yellow label, background on,
 * button disabled) and the normal look. Destory destroys the instance and nulls the references the
 * load callback checks.
 */
using UnityEngine;

public class GrouponItemScript
{

    public GameObject gameObject;

    private UIButton button;
    private UILabel Label_Name_White;
    private UILabel Label_Name_Yellow;

    private UITexture Texture_Icon;
    private UISprite Sprite_RedPoint;
    private UISprite Sprite_Bg;

    private GroupLocalData _data;

    public GrouponItemScript(Object obj, params object[] _params)
    {
        // A null prefab leaves every field null and creates nothing.
        if (obj == null)
            return;

        GameObject parent = _params[0] as GameObject;
        gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, parent);
        button = gameObject.GetComponent<UIButton>();
        Label_Name_White = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name_White");
        Label_Name_Yellow = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name_Yellow");

        Label_Name_White.gameObject.SetActive(false);
        Label_Name_Yellow.gameObject.SetActive(false);

        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
        
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Bg");
    }


    public GroupLocalData data
    {
        get { return _data; }
        set
        {
            _data = value;
            refresh();
        }
    }

    void refresh()
    {
        Label_Name_White.text = _data.title;
        Label_Name_Yellow.text = _data.title;
        if (Texture_Icon != null)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Groupon/"+ data.iconName, AssetType.AT_Material, HandleTextureCallBack, null);
        }
    }

    private void HandleTextureCallBack(Object mat, params object[] args)
    {
        Material tempMaterial = mat as Material;
        // Destory nulls Texture_Icon, so a load that finishes after the entry is destroyed is
        // ignored here.
        if (Texture_Icon != null && tempMaterial != null)
        {
            Texture_Icon.gameObject.SetActive(true);
            Texture_Icon.material = tempMaterial;
        }
    }

    public void setVisable(bool setActive)
    {   
        // The selected entry's button is disabled, so it can't be clicked again while it stays
        // selected; the other entries are re-enabled by the false call.
        button.isEnabled = !setActive;
        Sprite_Bg.gameObject.SetActive(setActive);
        Label_Name_White.gameObject.SetActive(!setActive);
        Label_Name_Yellow.gameObject.SetActive(setActive);
    }

    public void Destory()
    {
        Object.Destroy(gameObject);
        gameObject = null;
        button = null;
        Texture_Icon = null;
        Sprite_RedPoint = null;
        Sprite_Bg = null;
        _data = null;
    }
}
