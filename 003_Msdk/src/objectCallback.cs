/// <summary>
/// Callback signature that receives one untyped object argument.
/// </summary>
public delegate void objectCallback(object _obj);
