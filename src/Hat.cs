/// <summary>
/// Hat bought with bananas. Its profile slot holds an Item.ItemStatus; at most one hat is
/// EQUIPPED, and HatManager wears it.
/// </summary>
public class Hat : Item, Equipable
{
	public Hats hatIndex;
	public string ingameAssetUrl;

	public bool isEquipped()
	{
		return ProfileManager.getData(profileIndex) == (int)ItemStatus.EQUIPPED;
	}

	public bool equip()
	{
		foreach (Hat hat in ShopManager.Instance._hats)
		{
			if (hat != this && hat.isEquipped())
			{
				ProfileManager.setData(hat.profileIndex, (int)ItemStatus.BOUGHT);
			}
		}
		ProfileManager.setData(profileIndex, (int)ItemStatus.EQUIPPED);
		return wear(this);
	}

	public bool unequip()
	{
		ProfileManager.setData(profileIndex, (int)ItemStatus.BOUGHT);
		return wear(null);
	}

	private bool wear(Hat hat)
	{
		HatManager.Instance.setCurrentHat(hat);
		if (ShopManager.Instance.currentList != null)
		{
			ShopManager.Instance.setShopItemsDirty();
		}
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
