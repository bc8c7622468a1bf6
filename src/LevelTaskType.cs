/// <summary>
/// Level task types. GetHashCode() is used as the task id.
/// </summary>
public enum LevelTaskType
{
}
