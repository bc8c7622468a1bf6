/// <summary>
/// A callback that takes a string.
/// </summary>
public delegate void PageCallBackStr(string value);
