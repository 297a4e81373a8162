/*
 * Groups a game id with icon and store URL strings, all internal to the assembly.
 */
namespace Percent.Badge
{
	public struct BadgeData
	{
		internal int gameId;

		internal string iconUrl;

		internal string storeUrl;
	}
}
