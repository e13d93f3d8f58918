/// <summary>
/// Golden hearts for real money. Its profile slot counts how many times it was bought.
/// </summary>
public class HeartBundle : IAP
{
	public int amount;

	protected override void grant()
	{
		ShopManager.Instance.addHearts(amount);
		ProfileManager.addData(profileIndex, 1);
	}
}
