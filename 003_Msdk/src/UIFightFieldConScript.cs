/*
 * Lays out one chapter of the fight-field map. UIFightFieldConScript instantiates the chapter
 * container, and assigning its data builds one UIFightFieldItemScript per field of that chapter,
 * each fed the field's server state. UIFightFieldItemScript picks a prefab by field type, applies
 * the static table data in its constructor and the server state in setServerData, which must
 * follow construction. Opened fields get a floating marker, an optional light circle, a speech
 * bubble and a one-time open effect remembered in PlayerPrefs. Path points are spawned as siblings
 * of each item inside the chapter container.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class UIFightFieldConScript
{
    /// <summary>
    /// Vertical offset given to every chapter container when it is created.
    /// </summary>
    public static float PosY = 30;
    
    private UITexture Texture_Bg;

    public GameObject gameObject;

    /// <summary>
    /// Created on the first refresh and appended to on each later one; destroySelf clears it.
    /// </summary>
    public List<UIFightFieldItemScript> items;
    
    public UIFightFieldConScript(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parent)
    {
		gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldItemCon", parent);

        Texture_Bg = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Bg");

        if (gameObject != null)
        {
            gameObject.transform.localPosition = new Vector3(0, PosY);
        }
    }

    private FightFieldChapterData _data;

    /// <summary>
    /// Assigning data rebuilds the field items at once, so the container must already exist.
    /// </summary>
    public FightFieldChapterData data
    {
        get { return _data; }
        set
        {
            _data = value;
            refresh();
        }
    }

    private void refresh()
    {
		Texture_Bg.mainTexture = null;

        if (items == null) items = new List<UIFightFieldItemScript>();
        // Fields come from the local table for this chapter id; each gets its name from its index
        // in that list.
        List<FightFieldData> list = TGLocalDataManager.getInstance().GetDataMap<FightFieldDataMap>().getFieldsByChapterId(_data.id);
        for (int i = 0; i < list.Count; i++)
        {
            UIFightFieldItemScript item = new UIFightFieldItemScript(list[i], gameObject);
            item.gameObject.name = i.ToString();
            byte ret = 0;
            byte starNum = 0;
            int state = 0;
            int boxState = 0;
            // Server state is read per field through ref arguments; the ret byte is what
            // setServerData receives as its star count.
            game_client_.getUserFieldData(list[i].id, ref ret, ref starNum, ref state, ref boxState);
            item.setServerData((EFieldOpenState)state, ret, boxState);
            items.Add(item);
        }
    }

    public void destroySelf()
    {
        items.Clear();
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
        }
    }
}

/// <summary>
/// One node on the chapter map. The constructor applies table data; setServerData must be called
/// afterwards to apply open state, stars and box state.
/// </summary>
public class UIFightFieldItemScript
{
	public GameObject gameObject;

    private UILabel Label_Name;
    private UILabel Label_Description;
    private UISprite Sprite_Bg;
	private UISprite Sprite_Head;
    private UISprite Sprite_StarBg;
    private GameObject Con_Star;
	private UISprite Sprite_Arrow;
	private UISprite Sprite_Circle;
    private GameObject Con_Float;
    private GameObject FXU_MpaGlows;

    public UIButton Button_Box;
    public UIButton Button_Item;

    private FightFieldData _data;
	public EFieldOpenState state;
    public int miniBoxState;
    public int starNum;

	private GameObject lightCircle;
    
    public UIFightFieldItemScript(FightFieldData dt, GameObject parent)
    {
        init(dt, parent);
    }

    private void init(FightFieldData dt, GameObject parent)
    {
        _data = dt;
        // Normal and REWARD fields share the normal prefab; Elite, BOSS and BigElite each have
        // their own.
        if (_data.type == TGEnum.FightFieldType.Normal || _data.type == TGEnum.FightFieldType.REWARD)
        {
            gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldNormalItem", parent);
        }
        else if (_data.type == TGEnum.FightFieldType.Elite)
        {
			gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldEliteItem", parent);
        }
        else if(_data.type == TGEnum.FightFieldType.BOSS)
        {
            gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldBossItem", parent);
        }
		else if(_data.type == TGEnum.FightFieldType.BigElite)
		{
			gameObject = PubMethod.GetInstanceGObyPath("FightFieldMapSys/FightFieldBigEllitelItem", parent);
		}
		
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Bg");
        Sprite_Head = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Head");
        Con_Star = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Star");
        Sprite_StarBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_StarBg");
        Sprite_Arrow = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Arrow");
        Sprite_Circle = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Circle");
        Con_Float = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Float");
        FXU_MpaGlows = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_MpaGlows");
        Button_Box = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Box");
        Button_Item = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Item");

        refreshLocalData();
    }

    public FightFieldData data
    {
        get { return _data; }
    }

	/// <summary>
	/// Stores the server values, then applies the box sprite before refreshing the node's look.
	/// </summary>
	public void setServerData(EFieldOpenState _state, int _starNum, int _boxState)
	{
		state = _state;
        miniBoxState = _boxState;
        starNum = _starNum;
        setMiniBoxState(miniBoxState);
		refreshServerData();
	}

    /// <summary>
    /// Box state 0 shows sprite _01 with the first star effect; 1 shows _03 with the second star
    /// effect and plays the box animation; any other value shows _02 with both effects off and no
    /// animation.
    /// </summary>
    public void setMiniBoxState(int _boxState)
    {
        miniBoxState = _boxState;
        Button_Box.normalSprite = (miniBoxState == 0) ? "Button_RewardBox_01" : (miniBoxState == 1) ? "Button_RewardBox_03" : "Button_RewardBox_02";
        Button_Box.transform.Find("FXU_Star01").gameObject.SetActive(miniBoxState == 0);
        Button_Box.transform.Find("FXU_Star02").gameObject.SetActive(miniBoxState == 1);
        Button_Box.gameObject.GetComponent<Animation>().enabled = miniBoxState == 1;
    }

    /// <summary>
    /// Runs once from init, before any server data is known, so it sets the default look: markers,
    /// arrow, circle and glow hidden, the box shown only when the field lists items.
    /// </summary>
    private void refreshLocalData()
    {
        gameObject.transform.localPosition = data.postion;

        Label_Name.text = _data.name;
		Label_Description.text = _data.unlockFunctionDes;
        // The description's background sprite is sized from the label, 10 units wider than the
        // text.
        Label_Description.gameObject.GetComponentInChildren<UISprite>().width = Label_Description.width + 10;
		Label_Description.gameObject.SetActive(!string.IsNullOrEmpty(_data.unlockFunctionDes));

		if (!string.IsNullOrEmpty(_data.atlasPath))
        {
            Sprite_Head.atlas = PubMethod.GetAtlasByAtlasName(_data.atlasPath, false);
		}

		Sprite_Head.spriteName = _data.icon;

        if (_data.type == TGEnum.FightFieldType.Normal)
        {
            Label_Name.gameObject.SetActive(false);
            Con_Star.gameObject.SetActive(false);
            if (Sprite_StarBg != null)
            {
                Sprite_StarBg.gameObject.SetActive(false);
            }
        }
        Button_Box.gameObject.SetActive(_data.items.Count > 0);
		Sprite_Arrow.gameObject.SetActive(false);
		Sprite_Circle.gameObject.SetActive(false);
        if (FXU_MpaGlows != null)
        {
            FXU_MpaGlows.SetActive(false);
        }
        showPath();

        // REWARD fields override the earlier setup: pass icon, no labels, stars or box.
        if (_data.type == TGEnum.FightFieldType.REWARD)
        {
            Sprite_Head.spriteName = "Node_Normal_Pass";
            Sprite_Head.MakePixelPerfect();
            Label_Name.gameObject.SetActive(false);
            Label_Description.gameObject.SetActive(false);
            Con_Star.gameObject.SetActive(false);
            if (Sprite_StarBg != null)
            {
                Sprite_StarBg.gameObject.SetActive(false);
            }
            Button_Box.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each path point is placed under the item's parent, so the positions in path are in the
    /// chapter container's coordinates, not the item's.
    /// </summary>
    private void showPath()
    {
        for(int i = 0; i < _data.path.Length; i++)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("FightFieldMapSys/pathPoint", gameObject.transform.parent.gameObject);
            go.transform.localPosition = _data.path[i];
        }
    }

	/// <summary>
	/// Chooses the node's look from the server state. Unreached, completed and unknown states end
	/// early with stars hidden; other states switch to the pass icon and then branch on Normal
	/// versus other field types.
	/// </summary>
	private void refreshServerData()
	{
        if (_data.type == TGEnum.FightFieldType.REWARD)
        {
            Button_Item.isEnabled = false;
            return;
        }
		if (!string.IsNullOrEmpty(_data.atlasPath))
        {
            Sprite_Head.atlas = PubMethod.GetAtlasByAtlasName(_data.atlasPath, false);
		}

        if (state == EFieldOpenState.FIELD_OPEN_STATE_NONE || state == EFieldOpenState.FIELD_OPEN_STATE_COMPLETE || state == EFieldOpenState.FIELD_OPEN_STATE_UNKNOW)
        {
            if (_data.type != TGEnum.FightFieldType.Normal)
            {
                // Non-Normal fields reload their head atlas, and the background's atlas by its
                // current name, with the extra true argument.
                Sprite_Head.atlas = PubMethod.GetAtlasByAtlasName(_data.atlasPath, false, true);
                if (Sprite_Bg != null)
                {
                    Sprite_Bg.atlas = PubMethod.GetAtlasByAtlasName("FightFieldMapSys/" + Sprite_Bg.atlas.name, false, true);
                }
            }
            else if (state == EFieldOpenState.FIELD_OPEN_STATE_COMPLETE || state == EFieldOpenState.FIELD_OPEN_STATE_UNKNOW)
            {
                Sprite_Head.spriteName = "Node_Normal_Pass";
                Sprite_Head.MakePixelPerfect();
                Button_Item.isEnabled = false;
            }
            if (Con_Star != null)
            {
                Con_Star.gameObject.SetActive(false);
            }
            if (Sprite_StarBg != null)
            {
                Sprite_StarBg.gameObject.SetActive(false);
            }
            return;
        }

		Sprite_Head.spriteName = _data.passIcon;

        if (_data.type == TGEnum.FightFieldType.Normal)
        {
            if (state == EFieldOpenState.FIELD_OPEN_STATE_OPENED || state == EFieldOpenState.FIELD_OPEN_STATE_ACTIVE)
            {
                Sprite_Head.spriteName = _data.icon + "_Active";
                floatThis();
            }
            else if (state == EFieldOpenState.FIELD_OPEN_STATE_COMPLETE)
            {
                Sprite_Head.spriteName = "Node_Normal_Pass";
                Button_Item.isEnabled = false;
            }
			Sprite_Head.MakePixelPerfect();
            return;
        }
		// A non-Normal field that is open but has no stars yet floats; otherwise its star row is
		// shown.
		if ((state == EFieldOpenState.FIELD_OPEN_STATE_OPENED || state == EFieldOpenState.FIELD_OPEN_STATE_ACTIVE) && starNum <= 0)
		{
			floatThis();
		}
		else
		{
            if (Sprite_StarBg != null)
            {
                Sprite_StarBg.gameObject.SetActive(true);
            }
            if (Con_Star != null)
            {
                Con_Star.gameObject.SetActive(true);
            }
		}

		// Table starNum sets how many Star_i children are painted; the server starNum sets how
		// many are filled. Example: table 3, server 2 gives Star_0 and Star_1 as star2_1 and
		// Star_2 as star2_2.
		for (int i = 0; i < _data.starNum; i++)
		{
            if (Con_Star == null)
                break;
			UISprite starImg = Con_Star.transform.FindChild("Star_" + i).gameObject.GetComponent<UISprite>();
            if (starNum > i) starImg.spriteName = "star2_1";
            else starImg.spriteName = "star2_2";
		}
	}

	/// <summary>
	/// Marks the node as the current target: optional light circle, arrow, circle, glow, a bobbing
	/// tween and an optional speech bubble, then moves the whole node so the circle sits where the
	/// node was placed.
	/// </summary>
	private void floatThis()
	{
        showNewOpen();
		if(_data.showCircle)
		{
			lightCircle = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Circle", Con_Float);
			if(lightCircle != null && _data.type == TGEnum.FightFieldType.BigElite)
			{
				// BigElite nodes get their circle raised 35 units.
				lightCircle.transform.localPosition += new Vector3(0, 35, 0);
			}
        }

        Con_Star.gameObject.SetActive(false);
		if (Sprite_StarBg != null)
		{
			Sprite_StarBg.gameObject.SetActive(false);
		}
		
		Sprite_Arrow.gameObject.SetActive(true);
		Sprite_Circle.gameObject.SetActive(true);
        if (FXU_MpaGlows)
        {
            FXU_MpaGlows.SetActive(true);
        }

        // Ping-pong tween moving Con_Float 10 units up and back every 0.5 seconds.
        TweenPosition tp = UITweener.Begin<TweenPosition>(Con_Float, 0.5f);
        tp.method = UITweener.Method.EaseOut;
        tp.from = Con_Float.transform.localPosition;
        tp.to = Con_Float.transform.localPosition + new Vector3(0f, 10f, 0f);
        tp.style = UITweener.Style.PingPong;

        if (!string.IsNullOrEmpty(data.dialogTips))
        {
            GameObject go = PubMethod.GetInstanceGObyPath("FightFieldMapSys/SpeakDialog", Con_Float);
            // The bubble sits 110 units up on BigElite nodes and 20 on others; its background is
            // 24 units taller than its label.
            int height = (_data.type == TGEnum.FightFieldType.BigElite) ? 110 : 20;
            if (go != null)
            {
                go.transform.localPosition += new Vector3(0, height);
                go.GetComponentInChildren<UILabel>().text = data.dialogTips;
                go.transform.Find("Sprite_Background").GetComponent<UISprite>().height = go.GetComponentInChildren<UILabel>().height + 24;
            }
        }

        // Subtracting the circle's local offset moves the node so the circle lands on the table
        // position. Example: circle at (0, 40) moves the node down 40; the description is then put
        // 30 units below the circle.
        gameObject.transform.localPosition -= Sprite_Circle.transform.localPosition;
        Label_Description.transform.localPosition = Sprite_Circle.transform.localPosition - new Vector3(0, 30, 0);
    }

    /// <summary>
    /// The key joins FightFieldMapSys.getOnlyStr() with the field id; once set, the open effect
    /// never plays again for that key, even in later sessions.
    /// </summary>
    private void showNewOpen()
    {
        if (!PlayerPrefs.HasKey(FightFieldMapSys.getOnlyStr() + data.id.ToString()))
        {
            PlayerPrefs.SetInt(FightFieldMapSys.getOnlyStr() + data.id.ToString(), 1);
            GameObject newOpen = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_MapLevelOpen", gameObject);
        }
    }

	/// <summary>
	/// Only has an effect after floatThis created a light circle.
	/// </summary>
	public void showCircle(bool show)
    {
		if(lightCircle != null)
			lightCircle.SetActive(show);
	}

	public void destroy()
	{
		GameObject.Destroy (gameObject);
	}
}
