/// <summary>
/// Callback signature that receives a day number as an int.
/// </summary>
public delegate void Recieve(int day);
