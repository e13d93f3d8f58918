/// <summary>
/// Hat bought with bananas. Its profile slot holds an Item.ItemStatus; at most one hat is
/// EQUIPPED, and HatManager wears it.
/// </summary>
public class Hat : Item, Equipable
{
	public Hats hatIndex;
	public string ingameAssetUrl;

	public bool equip()
	{
		wear(ShopManager.Instance._hats, true);
		HatManager.Instance.setCurrentHat(this);
		return true;
	}

	public bool unequip()
	{
		wear(ShopManager.Instance._hats, false);
		HatManager.Instance.setCurrentHat(null);
		return true;
	}

	public override void updateContent()
	{
		if (isEquipped())
		{
			barItem.setButtonToUnequip(this);
		}
		else if (isBought())
		{
			barItem.setButtonToEquip(this);
		}
		else
		{
			barItem.setButtonToBuy("ctBuyPowerUps", this);
		}
	}
}
