/// <summary>
/// Melee is zero; melee enemies spawn on the player's side of the boss head, the others behind it.
/// </summary>
public enum AttackType
{
	Melee,
	Range
}
