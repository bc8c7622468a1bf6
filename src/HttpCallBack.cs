/// <summary>
/// The answer of a server request: the outcome and the raw text.
/// </summary>
public delegate void HttpCallBack(HttpError code, string str);
