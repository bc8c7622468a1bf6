/// <summary>
/// One pirate of BuildItemDataBean.listpirates.
/// </summary>
public class BuildPriateBean : SerializableBean
{
}
