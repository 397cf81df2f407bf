/*
 * Holds plain formation records: limits, heroes, slots and operations. A new FormationSlot starts
 * open, unlocked and empty with cardId -1. ClearSlot resets only the occupant fields and leaves
 * isOpen and isLocked as they were.
 */
using static GameClient;

public class FormationSpecialLimit
{
    public EFormationSpecialLimitType type;
    /// <summary>
    /// Boxed payload whose meaning depends on type.
    /// </summary>
    public object para;
}
public class FormationHero
{
    public int cardId;
    public bool isDead;
    public bool isSelected;
    public bool onBattle;
    public bool isPlot;//是否剧情英雄
    public byte slotId;
    public FormationHero()
    {
        isDead = false;
        isSelected = false;
        onBattle = false;
        isPlot = false;
        slotId = 255;
    }
}
public class FormationSlot
{
    public byte slotId;
    public int cardId;
    public bool isLocked;
    public bool isEmpty;
    public bool isSelected;
    public bool isOpen;
    public bool isPlot;//是否剧情英雄

    public FormationSlot()
    {
        cardId = -1;
        isEmpty = true;
        isLocked = false;
        isSelected = false;
        isOpen = true;
        isPlot = false;
    }

    /// <summary>
    /// Keeps isOpen and isLocked, so a cleared slot stays open or locked as before.
    /// </summary>
    public void ClearSlot()
    {
        isEmpty = true;
        isSelected = false;
        cardId = -1;
        isPlot = false;
    }
}




public class FormationOpr
{
    public EFormationOprType type;
    /// <summary>
    /// For Slot operations, FormationUiDataHelper unboxes this as a byte slot id, so it must hold a
    /// boxed byte.
    /// </summary>
    public object para;
}
