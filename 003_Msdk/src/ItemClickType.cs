/// <summary>
/// Backed by a byte, so values run 0 to 255. MaxType takes the top value 255, and the real members
/// are 0 to 7.
/// </summary>
public enum ItemClickType : byte
{
	OnRuneIDCall,
	OnRuneSlotCall,
	OnRuneIDIndexCall,
	OnRuneLeftRightCall,
	OnClickGuardItemCall,
	OnClickSuccessItemCall,
	OnItemIDIndexCall,
	OnRuneMultiSynthCall,
	MaxType = 255,
	OnClickCall = OnRuneIDCall, // the rune item's name for the click that hands on the rune id
}
