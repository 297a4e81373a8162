/// <summary>
/// Four stage kinds, from Normal at zero up to BigBoss at three.
/// </summary>
public enum StageTypes
{
	Normal,
	MiddleBoss,
	Boss,
	BigBoss
}
