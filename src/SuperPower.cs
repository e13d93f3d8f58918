/// <summary>
/// A lasting real-money upgrade (remove ads, mega sale, lucky charm, golden banana): its profile
/// slot becomes 1 once paid, the same as a restored purchase.
/// </summary>
public class SuperPower : IAP
{
	protected override void grant()
	{
		ShopManager.Instance.applyPurchaseOfIAPNamed(iapKey);
	}

	public override void updateContent()
	{
		if (!isBought())
		{
			base.updateContent();
			return;
		}
		showOwned();
	}
}
