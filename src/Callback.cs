/// <summary>
/// Defines a parameterless delegate that returns nothing, used as a general callback type, for
/// example by IDestroyingDelegate.
/// </summary>
public delegate void Callback();
