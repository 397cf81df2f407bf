/*
 * Pairs a lobby player with the operation applied to that player.
 */
using UnityEngine;

public class MultiplayerEventData {
	
	public TGEnum.OpreatePlayerEnum opreateType;
	public LobbyPlayerInfo playerInfo;
	
	public MultiplayerEventData()
	{
	}
}
