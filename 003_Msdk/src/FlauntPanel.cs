/*
 * Drives a showcase panel that displays the player's name, server, head icon and a given fight
 * value over a randomly picked background. The constructor caches the widgets, routes the close
 * button and both share buttons to one handler, and hides the panel. Show activates the panel,
 * fills the fields from the current player, makes the share button box visible and requests the
 * background texture asynchronously. Pressing either share button hides that box, and close hides
 * the whole panel.
 */
using UnityEngine;
using System;

public class FlauntPanel {

	public GameObject gameObject;

	private UISpriteLabel FightLabel;
	UISprite Btn_Friend;
	UISprite Btn_Space;
	UITexture HeadIcon;
	UILabel NameLabel;
	UILabel ServerLabel;
	GameObject Btn_Close;
	UITexture Texture_Bg;
	GameObject ShareBtnBox;
	/// <summary>
	/// Background paths are "ShareDialog/" plus this prefix plus an index from 1 to BGRESCOUNT.
	/// </summary>
	const string BGRESNAMEPRE = "XuanYao_TouXiang_";
	const int BGRESCOUNT = 4;

	public FlauntPanel(GameObject go){
		gameObject = go;
		FightLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject,"FightLabel");
		Btn_Friend = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Btn_Friend");
		Btn_Space = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Btn_Space");
		HeadIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_LeadIcon");
		NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NameLabel");
		ServerLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "ServerLabel");
		Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
		Texture_Bg = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Bg");
		ShareBtnBox = TGCommonFunc.GetGameObjectByName(gameObject, "ShareBtnBox");

		TGCommonFunc.AddBtnMsg(Btn_Close
			,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(Btn_Friend.gameObject,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(Btn_Space.gameObject,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		gameObject.SetActive(false);
	}

	void buttonClick(GameObject btn){
		if(btn == Btn_Close){
			gameObject.SetActive(false);
		}
		else if(btn == Btn_Friend.gameObject){
			ShareOpr(true);	
		}
		else if(btn == Btn_Space.gameObject){
			ShareOpr(false);
		}
	}

	public void Show(int fight)
	{
		gameObject.SetActive(true);

		// Stays 0 when there is no player. In that case the icon material is requested for id 0,
		// and the name, server and fight labels keep whatever text they had before.
		int icon = 0;

		if (GameClient.game_client_.player_ != null)
		{
			GameClient.EPlayerProfession proID = (GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
			icon = GameClient.game_client_.player_.headIcon_id_;
			NameLabel.text = GameClient.game_client_.player_.playerName_;
			FightLabel.text = fight.ToString();
			string server = string.Empty;

			// The server label changes only when a current gate exists; otherwise it keeps its
			// earlier text.
			if(EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null)
			{
				ServerLabel.text = EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_name_;
			}
		}
		HeadIcon.mainTexture = null;
		HeadIcon.material = PubMethod.GetPlayerIconMaterialById(icon, false);

		// This is fixed to true, so the two buttons always get the sprites ending in 3 and 4.
		bool isPrivilege = true;
		ShowFlaunt(false);
		Btn_Friend.spriteName = isPrivilege ? "xuanyao_button_3" : "xuanyao_button_1";
		Btn_Space.spriteName = isPrivilege ?  "xuanyao_button_4" : "xuanyao_button_2";
		// Unity's integer Random.Range excludes its upper bound, so with BGRESCOUNT 4 the index is
		// 1 to 4. An index of 3, for example, loads "ShareDialog/XuanYao_TouXiang_3".
		int index = UnityEngine.Random.Range(1,BGRESCOUNT+1);

		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("ShareDialog/" + BGRESNAMEPRE+index,AssetType.AT_Texture,(UnityEngine.Object texture,object[] _param)=>{
			// The load finishes later. The checks skip the assignment when the widget reference
			// has been cleared or no texture arrived, and `as Texture2D` yields null for any other
			// asset type.
			if(Texture_Bg != null && texture != null)
				Texture_Bg.mainTexture = texture as Texture2D;	
		}, new object[0]);
	}

	/// <summary>
	/// The flag is inverted: passing true hides the share buttons and passing false shows them.
	/// </summary>
	void ShowFlaunt(bool show){
			ShareBtnBox.gameObject.SetActive(!show);
	}
	void ShareOpr(bool toFriend){
		ShowFlaunt(true);
	}
	void FinishShare(){
		ShowFlaunt(false);
	}
	void OnBgTextureLoaded(UnityEngine.Object texture,object[] _param){
		if(Texture_Bg != null && texture != null)
			Texture_Bg.mainTexture = texture as Texture2D;
	}

}
