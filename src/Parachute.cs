/// <summary>
/// Parachute bought with bananas; its profile slot holds an Item.ItemStatus. One parachute is
/// always EQUIPPED and worn by ParachuteManager: unequipping one puts the default one back on,
/// ShopManager's first parachute, which therefore cannot be taken off.
/// </summary>
public class Parachute : Item, Equipable
{
	public Parachutes parachuteIndex;
	public string ingameAssetUrl;

	public bool equip()
	{
		wear(ShopManager.Instance._parachutes, true);
		ParachuteManager.Instance.setCurrentParachute(this);
		return true;
	}

	public bool unequip()
	{
		if (isDefault())
		{
			return false;
		}
		wear(ShopManager.Instance._parachutes, false);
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
			showOwned();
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
