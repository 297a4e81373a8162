/*
 * Two layout modes: VERTICAL is zero and HORIZONTAL is one.
 */
namespace Percent
{
	public enum Mode
	{
		VERTICAL,
		HORIZONTAL
	}
}
