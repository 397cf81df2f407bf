/// <summary>
/// One skill entry for the tips: owning card id, open flag and skill data.
/// </summary>
public class CardTipsCardSkillData
{
    public int cardId;
    public bool isOpen;
    public GameClient.SSkillData skillData;
}
