/// <summary>
/// NORMAL is zero, so a fresh FightManager fights the normal stages.
/// </summary>
public enum CurrentFightMode
{
	NORMAL,
	DUNGEON
}
