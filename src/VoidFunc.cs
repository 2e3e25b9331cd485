/// <summary>
/// A callback without arguments (presentation end and update hooks, clear-object finish).
/// </summary>
public delegate void VoidFunc();
