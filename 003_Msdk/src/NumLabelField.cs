/// <summary>
/// The header of a sortable column. Its NumSortType.Low is what the applies list's headers hand
/// FamilySysChamber.OnFamilyInfoSort as the list to sort: 2, the applies (1 is the members).
/// </summary>
public class NumLabelField
{
    public static class NumSortType
    {
        public const int Low = 2;
    }
}
