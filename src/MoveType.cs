/// <summary>
/// Two movement kinds: Move is zero and FLYING is one.
/// </summary>
public enum MoveType
{
	Move,
	FLYING
}
