/// <summary>
/// Parachute bought with bananas; its profile slot holds an Item.ItemStatus. One parachute is
/// always EQUIPPED and worn by ParachuteManager: unequipping one puts the default one back on,
/// ShopManager's first parachute, which therefore cannot be taken off.
/// </summary>
public class Parachute : Item, Equipable
{
	public Parachutes parachuteIndex;
	public string ingameAssetUrl;

	public bool isEquipped()
	{
		return ProfileManager.getData(profileIndex) == (int)ItemStatus.EQUIPPED;
	}

	public bool equip()
	{
		foreach (Parachute parachute in ShopManager.Instance._parachutes)
		{
			if (parachute != this && parachute.isEquipped())
			{
				ProfileManager.setData(parachute.profileIndex, (int)ItemStatus.BOUGHT);
			}
		}
		ProfileManager.setData(profileIndex, (int)ItemStatus.EQUIPPED);
		ParachuteManager.Instance.setCurrentParachute(this);
		if (ShopManager.Instance.currentList != null)
		{
			ShopManager.Instance.setShopItemsDirty();
		}
		return true;
	}

	public bool unequip()
	{
		if (isDefault())
		{
			return false;
		}
		ProfileManager.setData(profileIndex, (int)ItemStatus.BOUGHT);
		ShopManager.Instance.equipDefaultParachuteIfNoneEquipped();
		return true;
	}

	private bool isDefault()
	{
		return this == ShopManager.Instance._parachutes[0];
	}

	public override void updateContent()
	{
		if (isEquipped() && isDefault())
		{
			barItem.shouldShowButton(false);
			barItem.Button.gameObject.SetActive(false);
			barItem.ButtonText.gameObject.SetActive(false);
			barItem.Check.gameObject.SetActive(true);
		}
		else if (isEquipped())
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
