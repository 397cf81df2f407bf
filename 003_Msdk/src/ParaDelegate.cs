/// <summary>
/// Callback signature that takes any number of arguments as an object array.
/// </summary>
public delegate void ParaDelegate(params object[] _obj);
