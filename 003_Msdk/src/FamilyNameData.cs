/// <summary>
/// A struct of an int Id, a family name and a string Count.
/// </summary>
public struct FamilyNameData
{ 
    public int Id;
    public string FamilyName;
    public string Count;
}
