/// <summary>
/// Callback signature with no parameters and no return value, for animation completion.
/// </summary>
public delegate void PlayAllAnimationEndDelegate();
