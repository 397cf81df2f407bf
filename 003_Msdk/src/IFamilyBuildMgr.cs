/*
 * Declares a family building manager that reports its function type, levels up buildings with coin
 * and stone costs, levels up elements, and can be destroyed.
 */
using static GameClient;

public interface IFamilyBuildMgr
{
	void FamilyBuildType(FamilyFuncType type);

	void BuildLevelUp(bool canLevelUp, int coinCost, int stoneCost);

	void ElementLevelUp(FamilyFuncType elementType, SFamily_Active.Family_Build_Def type);

	void Destroy();

	/// <summary>
	/// Unlike object.GetType, this returns a FamilyFuncType and takes no arguments.
	/// </summary>
	FamilyFuncType GetType();
}
