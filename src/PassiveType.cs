/// <summary>
/// NONE is zero; a unit with A is immune to boss stuns.
/// </summary>
public enum PassiveType
{
	NONE,
	A
}
