/// <summary>
/// One entry of GameData.listChecks.
/// </summary>
public class CheckBean : SerializableBean
{
}
