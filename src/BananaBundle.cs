/// <summary>
/// Bananas for real money.
/// </summary>
public class BananaBundle : IAP
{
	public int amount;

	protected override void grant()
	{
		ShopManager.Instance.addBananas(amount);
	}
}
