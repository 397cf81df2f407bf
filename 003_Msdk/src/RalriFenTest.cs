/*
 * Carries the data for entering the field subsystem and for adding a unit to a team seat.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldSysPara : ChangeSysPara
{
    /// <summary>
    /// Always targets ESubSys.FIELD; forward is passed to the base.
    /// </summary>
    public FieldSysPara(bool forward)
        : base(forward, ESubSys.FIELD)
    {

    }

    public int m_fieldID;
    /// <summary>
    /// The item id defaults to -1 and the count to 1 when a caller sets neither.
    /// </summary>
    public int m_getItemId = -1;
    public int m_getItemCount = 1;
    public byte m_teamID;

    //是否进入一个新的场景
    public GameClient.ESceneType m_sceneType;
    public ChangeSysPara m_specialExitSysPara;
    
    public GameClient.EArmyForm m_formationId;
    
}
public class AddUnitCmd
{
    
    public int m_heroID;
    public GameClient.SCardData m_cardData;
    public byte m_teamID;
    public byte m_seatID;
    public GameClient.EForceType m_force;
    public GameClient.ECardArrtibuteType m_element;

    /// <summary>
    /// Copies each argument into its field unchanged.
    /// </summary>
    public AddUnitCmd(int heroID, GameClient.SCardData cardData, byte teamID, byte seatID, GameClient.EForceType force, GameClient.ECardArrtibuteType element)
    {
        this.m_heroID = heroID;
        this.m_cardData = cardData;
        this.m_teamID = teamID; 
        this.m_seatID = seatID;
        this.m_force = force;
        this.m_element = element;
    }
};
