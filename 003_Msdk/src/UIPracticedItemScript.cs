/*
 * Controls one training table: a UI widget that floats over a 3D table model and switches between
 * locked, empty and occupied layouts. setLocalData takes the static table config, spawns and
 * places the model, then calls refreshServerData. refreshServerData reads the server platform
 * record to pick the layout and, for an occupied table, loads an animated character onto the
 * model. The owning panel calls update each frame to advance the character and keep the widget
 * over the model, and updateByMinutes to refresh the accumulated experience. Button clicks raise
 * system events tagged with the table's guid or open unlock dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class UIPracticedItemScript
{
    public GameObject gameObject;

    private GameObject Con_UnlockLevel; 
    private UIButton Button_Unlock; 
    private UILabel Label_Level; 
    private GameObject Con_UnlockPrice; 
    private UISprite Sprite_Price; 
    private UILabel Label_Price; 
    private GameObject Con_AddPlayer; 
    private UIButton Button_Add; 
    private GameObject Con_PlayerInfo; 
    private UISpriteLabel Sprite_ExpLabel; 
    private UILabel Label_PlayerInfo; 
    public UIButton Button_Check;

    /// <summary>
    /// Table model, created under an empty parent GameObject in setLocalData; destroy removes that
    /// parent.
    /// </summary>
    private GameObject followObj;
    public CharacterAnimPlayer role;
    /// <summary>
    /// Derived from the server record in refreshServerData. practicedProgressData is filled only
    /// when this is UnLocked.
    /// </summary>
    private TGEnum.PracticedState state;
    private GameClient.SPracticedData practicedData;
    private PracticedProgressData practicedProgressData;
    /// <summary>
    /// Clips handed to the character; addRole refills it with one clip each time.
    /// </summary>
    private List<AnimationClip> clipList = new List<AnimationClip>();

    public UIPracticedItemScript(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("PracticedSys/PracticedTableItem", parent);

        Con_UnlockLevel = TGCommonFunc.GetGameObjectByName(gameObject, "Con_UnlockLevel");
        Button_Unlock = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Unlock");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(Con_UnlockLevel, "Label_Level");
        Con_UnlockPrice = TGCommonFunc.GetGameObjectByName(gameObject, "Con_UnlockPrice");
        Sprite_Price = TGCommonFunc.GetComponentByName<UISprite>(Con_UnlockPrice, "Sprite_Price");
        Label_Price = TGCommonFunc.GetComponentByName<UILabel>(Con_UnlockPrice, "Label_Price");
        Con_AddPlayer = TGCommonFunc.GetGameObjectByName(gameObject, "Con_AddPlayer");
        Button_Add = TGCommonFunc.GetComponentByName<UIButton>(Con_AddPlayer, "Button_Add");
        Con_PlayerInfo = TGCommonFunc.GetGameObjectByName(gameObject, "Con_PlayerInfo");
        Sprite_ExpLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_ExpLabel");
        Label_PlayerInfo = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PlayerInfo");
        Button_Check = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Check");

        UIEventListener.Get(Button_Unlock.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Add.gameObject).onClick = buttonClick;
        UIEventListener.Get(Button_Check.gameObject).onClick = buttonClick;
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Unlock.gameObject)
        {
            // The level gate is checked first, so a player who also lacks diamonds sees only the
            // level message.
            if (GameClient.game_client_.player_.player_level_ < practicedData.unlcok_level_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("等级不足");
                return;
            }

            if (GameClient.game_client_.player_.money_ >= practicedData.unlcok_money_)
            {
                UIAtlas atlas;
                string atlasName;
                string spriteName;
                // Only atlasName from this lookup is used, as the confirmation window's icon list.
                PubMethod.GetIconNameAndAtlas(GameClient.ECostType.CostDiamond, 0, out atlasName, out atlas, out spriteName, false);
                // The confirmation window is tagged unLockPlantform_ plus this table's guid, which
                // identifies the table when the window is answered.
                ResourcesLackSys.GetInstance().ShowFunctionWindow(8, 
                    new List<string>() { practicedData.unlcok_money_ + "钻石", "解锁训练台" }, 
                    new List<string>() { atlasName }, 
                    "解锁训练台", 
                    "unLockPlantform_" + practicedData.guid_,
                    "取消",
                    "确定");
            }
            else
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            }
        }
        else if (btn == Button_Add.gameObject)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.SystemMessageEvent;
            // Carries the table guid, so the SHOW_PRACTICED_CARD handler can tell which table's
            // add button was pressed.
            gameEvent.Para = PracticedSys.SHOW_PRACTICED_CARD + "_" + practicedData.guid_;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        else if (btn == Button_Check.gameObject)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.SystemMessageEvent;
            gameEvent.Para = PracticedSys.SHOW_PRACTICED_INFO + "_" + practicedData.guid_;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
    }

    public void update()
    {
        // Advances the character animation each frame; role exists only while a card sits on an
        // unlocked table.
        if (role != null)
        {
            role.Update();
        }

        if (followObj != null)
        {
            updatePos();
        }
    }

    public void updateByMinutes()
    {
        // State is tested first, so practicedProgressData is not read on a locked table where it
        // may never have been set.
        if (state == TGEnum.PracticedState.UnLocked && practicedProgressData.cardId != 0)
        {
            refreshPlayerInfo();
        }
    }

    private void updatePos()
    {
        // World to screen through the main camera, then screen to UI world through the UI camera,
        // puts the widget over the model. z is flattened to the UI plane and 0.2 units are added
        // upward.
        if (Camera.main != null && UICamera.currentCamera != null)
        {
            Vector3 pos = Vector3.zero;
            pos = Camera.main.WorldToScreenPoint(followObj.transform.position);
            pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
            pos.z = 0;
            gameObject.transform.position = pos + new Vector3(0, 0.2f, 0);
        }
    }

    public void setLocalData(GameClient.SPracticedData _practicedData)
    {
        practicedData = _practicedData;

        // Empty parent placed from config. Because the model hangs under it, destroy can remove
        // both through followObj.transform.parent.
        GameObject followParent = new GameObject();
        followObj = PubMethod.GetInstanceGObyPath("PracticedSys/" + practicedData.p_model_, followParent);
        // p_pos_ holds x#y#z; for example, 1.5#0#-2 puts the parent at (1.5, 0, -2). Invariant
        // culture parses the decimal point the same on any device locale. Fewer than three parts
        // leave the parent at the origin.
        string[] posTmp = practicedData.p_pos_.Split('#');

        if (posTmp != null && posTmp.Length >= 3)
        {
            Vector3 pos = new Vector3(float.Parse(posTmp[0], CultureInfo.InvariantCulture), float.Parse(posTmp[1], CultureInfo.InvariantCulture), float.Parse(posTmp[2], CultureInfo.InvariantCulture));
            followParent.transform.position = pos;
        }

        if (followObj.animation != null)
        {
            followObj.animation.Play();
            // This local is the clip's AnimationState, not the table state field. A random start
            // time within the first second keeps tables from animating in step.
            AnimationState state = followObj.animation[followObj.animation.clip.name];
            state.time = UnityEngine.Random.Range(0.0f, 1.0f);
        }

        refreshServerData();
    }

    public void refreshServerData()
    {
        GameClient.SRolePlatform rolePlatform = PracticedSys.GetItemState(practicedData.guid_);
        // Only server state_ 2 counts as unlocked; a missing record or any other value is treated
        // as locked.
        if (rolePlatform == null || rolePlatform.state_ != 2)
        {
            state = TGEnum.PracticedState.Locked;
        }
        else
        {
            state = TGEnum.PracticedState.UnLocked;
        }

        if (rolePlatform != null && rolePlatform.state_ == 2)
        {
            // Rebuilt from the server record on each refresh while the table is unlocked.
            practicedProgressData = new PracticedProgressData();
            practicedProgressData.tableIndex = practicedData.guid_;
            practicedProgressData.cardId = rolePlatform.card_sid_;
            practicedProgressData.currentExp = rolePlatform.exp_;
            practicedProgressData.addExpSpeed = rolePlatform.minute_exp_;
        }

        // Everything is hidden first, so each branch turns on only what its layout needs.
        Con_UnlockPrice.SetActive(false);
        Con_UnlockLevel.SetActive(false);
        Con_AddPlayer.SetActive(false);
        Con_PlayerInfo.SetActive(false);
        Button_Unlock.gameObject.SetActive(false);
        if (state == TGEnum.PracticedState.Locked)
        {
            Button_Unlock.gameObject.SetActive(true);
            Label_Level.text = string.Empty;
            Label_Price.text = string.Empty;
            // The level requirement shows only while the player is below it, and the price shows
            // whenever it is nonzero, so both can appear together.
            if (GameClient.game_client_.player_.player_level_ < practicedData.unlcok_level_)
            {
                Con_UnlockLevel.gameObject.SetActive(true);
                Label_Level.text = practicedData.unlcok_level_ + "级解锁";
            }

            if (practicedData.unlcok_money_ != 0)
            {
                Con_UnlockPrice.gameObject.SetActive(true);
                Label_Price.text = practicedData.unlcok_money_ + "解锁";
            }
        }
        else if (state == TGEnum.PracticedState.UnLocked)
        {
            // Card id 0 marks an empty unlocked table: show the add button and drop any character
            // left from a previous occupant.
            if (practicedProgressData.cardId == 0)
            {
                Con_AddPlayer.SetActive(true);
                if (role != null)
                {
                    role.UnInstantiate();
                    role = null;
                }
            }
            else
            {
                Con_PlayerInfo.SetActive(true);
                // addRole tears down any existing character first, so refreshes replace the model
                // rather than stacking it.
                addRole(practicedProgressData.cardId);
                refreshPlayerInfo();
            }
        }
    }

    public GameClient.SPracticedData getLocalData()
    {
        return practicedData;
    }

    public void destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
        // Removes the parent created in setLocalData, taking the model with it.
        UnityEngine.Object.Destroy(followObj.transform.parent.gameObject);
        if (role != null)
        {
            role.UnInstantiate();
        }
    }

    private void addRole(int cardId)
    {
        GameCard card = GameClient.game_client_.card_bag_.getGameCard(cardId);
        if (card == null)
        {
            return;
        }

        string strFullPath = PubMethod.GetRealModelRes(card.card_data_.cardRes_);

        clipList.Clear();
        AnimationClip clip = PubMethod.GetSystemCommonAnimClip(string.Empty, "Generic_EXP");
        clipList.Add(clip);

        // Any previous character is released before the new one is created.
        if (role != null)
        {
            role.UnInstantiate();
            role = null;
        }

        string animRenderTextureName = "RenderTexture";
        bool isLeaderCard = GameClient.game_client_.isLeaderCard(card.game_card_.card_sid_);
        // The leader card is rendered with the local player's fashion, wing, appearance and
        // profession; other cards pass null and zeros.
        if (isLeaderCard)
        {
            GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
            role = new CharacterAnimPlayer(strFullPath, 
                clipList, 
                PubMethod.GetLocalPlayerFashionData(), 
                PubMethod.GetLocalPlayerWingId(), 
                player.show_appearace_, 
                (int)player.player_pro_id_, 
                animRenderTextureName, 
                true);
        }
        else
        {
            role = new CharacterAnimPlayer(strFullPath, clipList, null, 0, 0, 0, animRenderTextureName, true);
        }

        // Anchors the character to the table model and starts the single experience clip.
        role.SetAvatarPos(Vector3.zero, Vector3.zero, followObj);
        role.Play(clipList[0]);
    }

    private void refreshPlayerInfo()
    {
        GameCard card = GameClient.game_client_.card_bag_.getGameCard(practicedProgressData.cardId);
        if (card == null)
        {
            return;
        }

        string colorCodeG = PubMethod.GetRealNameByQuality(string.Empty, card.game_card_.card_official_rank_);
        Label_PlayerInfo.text = card.card_data_.cardName_ + colorCodeG;

        // The experience number comes from the live server record, not from practicedProgressData.
        // A missing record leaves the previous number on the label.
        GameClient.SRolePlatform rolePlatform = PracticedSys.GetItemState(practicedData.guid_);
        if (rolePlatform == null)
        {
            return;
        }

        int gainExp = 0;
        int newLevel = 0;
        // gainExp is the experience that can still be applied to the card; see
        // UIPracticedPanelScript.CalculateExp.
        UIPracticedPanelScript.CalculateExp(rolePlatform, out gainExp, out newLevel);
        Sprite_ExpLabel.text = gainExp.ToString();
    }
}
