/// <summary>
/// A callback that takes any object (a texture, a parsed server answer, or null).
/// </summary>
public delegate void PageCallBackobj(object obj);
