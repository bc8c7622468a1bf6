/// <summary>
/// Outcome of a server request. NoError is the same value as success.
/// </summary>
public enum HttpError
{
	error,
	fail,
	success,
	NoError = success,
}
