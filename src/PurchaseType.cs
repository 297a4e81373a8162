/// <summary>
/// Two purchase kinds: Gold is zero and Dia is one.
/// </summary>
public enum PurchaseType
{
	Gold,
	Dia
}
