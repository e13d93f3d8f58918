/*
 * Shows the reward currently held by RewardManager in a popup. open activates the popup, then
 * setPopupInfo hides every reward object and the equip button and shows only the one matching the
 * reward type, with its amount or item icon. Hats, parachutes and utilities share the ShopItem
 * object, which shows the child sprite whose name matches the item's icon. Only hat and parachute
 * rewards show the equip button, and they are the only cases that set the item equipAndClose
 * equips.
 */
using UnityEngine;

public class GuiRewardPopup : GuiMenuPartBase
{
	/// <summary>
	/// Values are used as indexes into rewards, so the array must be ordered to match; MAX is not
	/// used here.
	/// </summary>
	public enum RewardObjects
	{
		BananaReward,			// 0
		HeartReward,			// 1
		MultiplierReward,		// 2
		ShopItem,				// 3
		MAX						// 4
	}

	public UILabel	rewardDescription;

    public GameObject   equipNowButton;
    /// <summary>
    /// Set only for hat and parachute rewards, and it keeps its last value across popups.
    /// </summary>
    private Equipable   itemToEquip;

	public GameObject	[]rewards;

    private void	setPopupInfo()
	{
		RewardManager.Reward reward = RewardManager.Instance.getCurrentReward();
		
		// deactivate all rewards
		for(int i=0; i<rewards.Length; i++)
		{
			rewards[i].SetActive(false);
		}
        equipNowButton.SetActive(false);


		// Reward types without a case leave every object hidden and the description text
		// unchanged.
		switch(reward.type)
		{
			case RewardManager.RewardType.Banana:
            rewardDescription.text = "+" + reward.amount + " " + Localization.Get("ctRewardBananas");
			GameObject banana = rewards[(int)RewardObjects.BananaReward];

			banana.SetActive(true);
			
			banana.GetComponentInChildren<UILabel>().text = "+" + reward.amount;
			
			break;
			
			case RewardManager.RewardType.GoldenHeart:
            rewardDescription.text = "+" + reward.amount + " " + Localization.Get("ctRewardGoldenHearts");
			GameObject heart = rewards[(int)RewardObjects.HeartReward];
			
			heart.SetActive(true);

			heart.GetComponentInChildren<UILabel>().text = "+" + reward.amount;
			
			break;
			
			case RewardManager.RewardType.Multiplier:
            rewardDescription.text = "x" + reward.amount + " " + Localization.Get("ctRewardMultiplier");
			GameObject multiplier = rewards[(int)RewardObjects.MultiplierReward];
			
			multiplier.SetActive(true);

			// Labels are told apart by object name: "MultiplierText" gets the factor, for example
			// "x2", and "Text" gets the localized scores caption.
			foreach(UILabel label in multiplier.GetComponentsInChildren<UILabel>(true))
			{
				if(label.name == "MultiplierText")
				{
					label.text = "x" + reward.amount;
				}
				else if(label.name == "Text")
				{
					label.text = Localization.Get("ctRewardScores");
				}
			}
			
			break;
			
			case RewardManager.RewardType.HatUnlock:
			// reward.data is converted to int to select the hat by its enum value.
			Hat hat = ShopManager.Instance.getHat((Hats)(int)reward.data);

			rewardDescription.text = Localization.Get(hat.title);

			GameObject hatRewardGameObject = rewards[(int)RewardObjects.ShopItem];
			
			hatRewardGameObject.SetActive(true);
			
			// Includes inactive children, so an icon hidden by an earlier popup can be shown
			// again.
			foreach(UI2DSprite sprite in hatRewardGameObject.GetComponentsInChildren<UI2DSprite>(true))
			{
				if(sprite.sprite2D.name == hat.iconSpriteName)
				{
					sprite.gameObject.SetActive(true);
				}
				else
				{
					sprite.gameObject.SetActive(false);
				}
			}

			// Cleared because an unlocked item has no amount to show.
			hatRewardGameObject.GetComponentInChildren<UILabel> ().text = string.Empty;

			itemToEquip = hat;
            equipNowButton.SetActive(true);
			break;
			
			case RewardManager.RewardType.ParachuteUnlock:
			Parachute parachute = ShopManager.Instance.getParachute((Parachutes)(int)reward.data);

			rewardDescription.text = Localization.Get(parachute.title);

			GameObject parachuteRewardGameObject = rewards[(int)RewardObjects.ShopItem];
			
			parachuteRewardGameObject.SetActive(true);
			
			foreach(UI2DSprite sprite in parachuteRewardGameObject.GetComponentsInChildren<UI2DSprite>(true))
			{
				if(sprite.sprite2D.name == parachute.iconSpriteName)
				{
					sprite.gameObject.SetActive(true);
				}
				else
				{
					sprite.gameObject.SetActive(false);
				}
			}

			parachuteRewardGameObject.GetComponentInChildren<UILabel> ().text = string.Empty;

			itemToEquip = parachute;
            equipNowButton.SetActive(true);
			break;

			case RewardManager.RewardType.Utility:
			Utility utility = ShopManager.Instance.getItem((ShopManager.Items)(int)reward.data) as Utility;

			// If the item is not a Utility, nothing is shown at all.
			if (utility != null)
			{
				rewardDescription.text = "+" + reward.amount + " " + Localization.Get(utility.title);

				GameObject utilityRewardGameObject = rewards[(int)RewardObjects.ShopItem];
			
				utilityRewardGameObject.SetActive(true);
			
				foreach(UI2DSprite sprite in utilityRewardGameObject.GetComponentsInChildren<UI2DSprite>(true))
				{
					if(sprite.sprite2D.name == utility.iconSpriteName)
					{
						sprite.gameObject.SetActive(true);
					}
					else
					{
						sprite.gameObject.SetActive(false);
					}
				}

				utilityRewardGameObject.GetComponentInChildren<UILabel>().text = "+"+reward.amount;
			}
			break;	
		}
	}
	
	public void		open()
	{
		this.gameObject.SetActive(true);

		setPopupInfo();
	}
	
	public void		equipAndClose()
	{
		// Relies on itemToEquip having been set by a hat or parachute reward; equipNowButton is
		// shown only in those cases.
		this.itemToEquip.equip ();
		this.close ();
	}

	public void		close()
	{
		this.gameObject.SetActive(false);
	}

	public void onClickExit()
	{
		close();
	}
}
