/// <summary>
/// Model kinds: none, NPC, player and opera, 0 to 3.
/// </summary>
public enum ModelType
{
	BT_None,
	BT_Npc,
	BT_Player,
	BT_Opera
}
