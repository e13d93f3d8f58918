/// <summary>
/// Consumable bought with bananas, one at a time up to maxAmmount. The stock is the
/// ShopManager.Items slot utilityId, which profileIndex must name too.
/// </summary>
public class Utility : Item
{
	public ShopManager.Items utilityId;
	public int maxAmmount;

	public int getAmmount()
	{
		return ShopManager.Instance.getItemLevel(utilityId);
	}

	/// <summary>
	/// Counts as bought only with a full stock.
	/// </summary>
	public override bool isBought()
	{
		return getAmmount() >= maxAmmount;
	}

	public override bool buy()
	{
		if (isBought() || !ShopManager.Instance.substractBananas((int)getDiscountPrice()))
		{
			return false;
		}
		ProfileManager.addData(profileIndex, 1);
		return true;
	}

	public override void updateContent()
	{
		barItem.AmmountText.text = "x" + getAmmount();
		if (!isBought())
		{
			barItem.setButtonToBuy("ctBuyPowerUps", this);
			return;
		}
		showOwned();
	}
}
