/// <summary>
/// PlayerWings.state_ as the wings bag reads it: 1 in the bag, 2 worn (its equip slot counts).
/// </summary>
public enum WingState
{
	wing_take_off = 1,
	wing_on = 2
}
