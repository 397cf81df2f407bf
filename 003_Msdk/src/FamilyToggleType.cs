/// <summary>
/// Which tab of the family hall lists a FamilyGiftData row (its m_toggleType): 1 the gift list
/// (FamilyGiftListUI), Job (2) the activities (FamilyActivityListUI).
/// </summary>
public enum FamilyToggleType
{
    Job = 2,
}
