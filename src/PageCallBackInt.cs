/// <summary>
/// A callback that takes an int (an index or a result code).
/// </summary>
public delegate void PageCallBackInt(int value);
