/// <summary>
/// Three pet types, TYPE_1 through TYPE_3, numbered zero to two.
/// </summary>
public enum PetType
{
	TYPE_1,
	TYPE_2,
	TYPE_3
}
