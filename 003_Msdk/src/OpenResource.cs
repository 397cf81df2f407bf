/// <summary>
/// Callback signature that takes only a resource name string.
/// </summary>
public delegate void PreloadResourceDelegate(string resourceName);
