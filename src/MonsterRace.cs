/// <summary>
/// Seven monster races, numbered from zero in declared order, HUMAN through BOSS.
/// </summary>
public enum MonsterRace
{
	HUMAN,
	ANIMAL,
	ELF,
	FOREST,
	DARK,
	MACHINE,
	BOSS
}
