/*
 * Defines five promotion kinds, and a struct holding a game id and kind with resource URLs, a
 * store URL and an rId.
 */
namespace Percent
{
	public enum PromotionType
	{
		IMAGE,
		SLIDE,
		VIDEO,
		PLAYABLE,
		BADGE
	}

	public struct CrossPromotionData
	{
		internal int gameId;

		internal PromotionType type;

		internal string[] resourceUrl;

		internal string storeUrl;

		internal int rId;
	}
}
