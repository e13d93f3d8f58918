using UnityEngine;

/// <summary>
/// Power-up upgraded level by level with bananas. The level is the ShopManager.Items slot itemID,
/// which profileIndex must name too; pricePerLevel holds the price of each next level and its
/// length is the top level.
/// </summary>
public class PowerUp : Item
{
	public ShopManager.Items itemID;
	public int[] pricePerLevel;

	public int getCurrentLevel()
	{
		return ShopManager.Instance.getItemLevel(itemID);
	}

	public override float getBasePrice()
	{
		return pricePerLevel[Mathf.Min(getCurrentLevel(), pricePerLevel.Length - 1)];
	}

	/// <summary>
	/// Counts as bought only at the top level; below it the next level is for sale.
	/// </summary>
	public override bool isBought()
	{
		return getCurrentLevel() >= pricePerLevel.Length;
	}

	public override bool buy()
	{
		if (isBought() || !ShopManager.Instance.substractBananas((int)getDiscountPrice()))
		{
			return false;
		}
		ProfileManager.setData(profileIndex, getCurrentLevel() + 1);
		return true;
	}

	public override void updateContent()
	{
		UI2DSprite[] levels = { barItem.LevelBarGreen1, barItem.LevelBarGreen2, barItem.LevelBarGreen3, barItem.LevelBarGreen4 };
		barItem.LevelBar.SetActive(true);
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].gameObject.SetActive(i < getCurrentLevel());
		}
		if (!isBought())
		{
			barItem.setButtonToBuy("ctBuyPowerUps", this);
			return;
		}
		showOwned();
	}
}
