/// <summary>
/// Byte gift kinds explicitly numbered 1 to 10, so zero names none.
/// </summary>
public enum FamilyGiftType : byte
{
   Fete=1,
   WareHouse=2,
   Shop = 3,
   Slots = 4,
   GodBless = 5,
   GodRobber = 6,
   WenDou =7,
   Salary = 8,
   Donate = 9,
   South = 10,
   MaxType = 255
}
