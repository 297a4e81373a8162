/// <summary>
/// Three reward kinds: GOLD is zero, DIA one and POTION two.
/// </summary>
public enum RewardType
{
	GOLD,
	DIA,
	POTION
}
