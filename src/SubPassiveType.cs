/// <summary>
/// NONE takes zero, so A through F take the values one to six.
/// </summary>
public enum SubPassiveType
{
	NONE,
	A,
	B,
	C,
	D,
	E,
	F
}
