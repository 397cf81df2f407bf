namespace Family.FamilySysChamber
{
    /// <summary>
    /// How FamilyListSys.SetActive shows the family list: List (1) loads the list and its apply and
    /// create buttons; the lobby and the NPC pass the same 1.
    /// </summary>
    public enum ListShowType
    {
        List = 1,
    }
}
