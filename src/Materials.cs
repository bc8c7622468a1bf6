/// <summary>
/// Material types. GetHashCode() is used as the material's int id.
/// </summary>
public enum Materials
{
	fish,
	food,
	gunpowder,
	hp,
	meat,
	rum,
	water,
}
