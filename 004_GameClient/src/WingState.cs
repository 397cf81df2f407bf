public enum WingState
{
	wing_take_off,
	wing_on
}
