/// <summary>
/// Something the shop sells; buy() reports whether the purchase went through.
/// </summary>
public interface Buyable
{
	bool isBought();
	bool buy();
}
