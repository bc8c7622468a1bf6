/// <summary>
/// The general parameterless callback.
/// </summary>
public delegate void PageCallBack();
