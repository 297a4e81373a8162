/// <summary>
/// Six column colours numbered zero to five, with RED first and BLUE last.
/// </summary>
public enum UpgradeColumnType
{
	RED,
	YELLOW,
	GREEN,
	BROWN,
	PURPLE,
	BLUE
}
