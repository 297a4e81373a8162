/*
 * Orientation values internal to the assembly, VERTICAL zero and HORIZONTAL one, in the same order
 * as Mode.
 */
namespace Percent.View
{
	internal enum ScreenOrientation
	{
		VERTICAL,
		HORIZONTAL
	}
}
