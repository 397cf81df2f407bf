/*
 * Runs the fight-field map's top panel: back, normal-map and elite-map buttons each send a
 * system-message event whose parameter names the action. Choosing a map also records the chosen
 * type. changeTypeStart and changeTypeEnd bracket the map switch, showing the cloud effect and
 * disabling both map buttons' colliders, then re-enabling only the button for the map not shown.
 * Assigning data greys out the current map's button and highlights its background.
 */
using UnityEngine;

public class UIFightFieldMapPanelScript
{
    private UIButton Button_Back;
    private UIButton Button_Normal;
    private UIButton Button_Elite;

    private GameObject FXU_CloudOpen;

    public GameObject gameObject;

    /// <summary>
    /// Set by the map buttons and read by changeTypeEnd; the back button leaves it as it is.
    /// </summary>
    private TGEnum.FightFieldMapType currentType;

    public UIFightFieldMapPanelScript()
    {
        init();
    }

    private void init()
    {
        GameObject ui = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldMapPanel", ui);
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Normal = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Normal");
        Button_Elite = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Elite");

        FXU_CloudOpen = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_CloudOpen");
        FXU_CloudOpen.SetActive(false);

        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Normal.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Elite.gameObject, buttonClick);
    }

    private void buttonClick(GameObject btn)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        if (btn == Button_Back.gameObject)
        {
            evt.Para = FightFieldMapSys.EXIT_SYSTEM;
        }
        else if (btn == Button_Normal.gameObject)
        {
            currentType = TGEnum.FightFieldMapType.Normal;
            evt.Para = FightFieldMapSys.CHANGE_MAP_NORMAL;
        }
        else if (btn == Button_Elite.gameObject)
        {
            currentType = TGEnum.FightFieldMapType.Elite;
            evt.Para = FightFieldMapSys.CHANGE_MAP_ELITE;
        }
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    public void changeTypeStart()
    {
        FXU_CloudOpen.SetActive(true);

        Button_Normal.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        Button_Elite.gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Only the button for the other map gets its collider back. Example: after choosing Elite,
    /// only Normal can be clicked again.
    /// </summary>
    public void changeTypeEnd()
    {
        FXU_CloudOpen.SetActive(false);

        Button_Normal.gameObject.GetComponent<BoxCollider2D>().enabled = currentType == TGEnum.FightFieldMapType.Elite;
        Button_Elite.gameObject.GetComponent<BoxCollider2D>().enabled = currentType == TGEnum.FightFieldMapType.Normal; ;
    }

    private FightFieldMapData _data;

    public FightFieldMapData data
    {
        get { return _data; }
        set
        {
            _data = value;
            refresh();
        }
    }

    /// <summary>
    /// The current map's button is disabled and its Sprite_Bg shown; the other map's button is
    /// enabled with its Sprite_Bg hidden.
    /// </summary>
    private void refresh()
    {
        Button_Normal.isEnabled = (_data.type != TGEnum.FightFieldMapType.Normal);
        Button_Normal.transform.FindChild("Sprite_Bg").gameObject.SetActive(_data.type == TGEnum.FightFieldMapType.Normal);
        Button_Elite.isEnabled = (_data.type != TGEnum.FightFieldMapType.Elite);
        Button_Elite.transform.FindChild("Sprite_Bg").gameObject.SetActive(_data.type == TGEnum.FightFieldMapType.Elite);
    }
}
