/*
 * Exercises the shop reached from the main menu. It covers opening and leaving each list, row
 * details, buying with bananas and keeping the purchase over a restart, the not-enough-bananas
 * path, equipping hats and parachutes, the mega-sale discount, caps on levels and stock, and
 * real-money purchases that pay out only when Unibiller completes them. Shop adds bananas through
 * ShopManager and then opens a list by its button, and Data reads one profile slot. Most tests
 * click named screen objects; some call Item, Hat and Parachute methods directly.
 */
using System;
using System.Reflection;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>A list of the shop opened from the main menu by its button, with the bananas given.</summary>
		private static string Shop(TestGame game, string list, int bananas)
		{
			// Bananas are added before the shop opens, so the counter and buy checks already
			// include them.
			ShopManager.Instance.addBananas(bananas);
			return game.Run("click onClickShop", "click " + list);
		}

		private static int Data(ProfileData slot)
		{
			return ProfileManager.getData(slot);
		}

		[Fact]
		public void ShopOpensFromTheMainMenuAndTheInfoBarSwitchesCategoryAndATappedRowShowsItsDetails()
		{
			TestGame game = Started();
			string screen = Shop(game, "onClickPowerUps", 0);
			Assert.Equal(GuiController.MenuType.ShopItems, game.Menu);
			Assert.Contains("label MenuTitle: " + Localization.Get("ctPowersPowerUps"), screen);
			Assert.DoesNotContain("label Description:", screen);
			// Tapping a row fills its Title, Description and Price labels.
			screen = game.Run("click magnetPowerup");
			Assert.Contains("label Title: " + Localization.Get("title_magnetPowerup") + "\nlabel Description: " + Localization.Get("desc_magnetPowerup") + "\nlabel Price: 500\n", screen);
			// The info bar's banana button switches the list in place, so the power-up rows are
			// replaced.
			screen = game.Run("click _bananaButton");
			Assert.Contains("label MenuTitle: " + Localization.Get("ctMoreBananasPowerUps"), screen);
			Assert.Contains("label Title: " + Localization.Get("title_bananas2500"), screen);
			Assert.DoesNotContain(Localization.Get("title_magnetPowerup"), screen);
			// Back, then the heart button, opens the hearts list in the same ShopItems menu.
			screen = game.Run("click onClickBack", "click _heartButton");
			Assert.Equal(GuiController.MenuType.ShopItems, game.Menu);
			Assert.Contains("label MenuTitle: " + Localization.Get("ctMoreHeartsPowerUps"), screen);
			Assert.Contains("label Title: " + Localization.Get("title_heartbundle1"), screen);
			game.Run("click onClickBack");
			Assert.Equal(GuiController.MenuType.Shop, game.Menu);
		}

		[Fact]
		public void TheShopMenuOpensEachListAndBackReturnsToItThenToTheMainMenu()
		{
			TestGame game = Started();
			// The shop is entered after a detour into the banana list and back, so it must still
			// open after the info bar was used.
			game.Run("click _bananaButton", "click onClickBack", "click onClickShop");
			Assert.Equal(GuiController.MenuType.Shop, game.Menu);
			// Each list's title key is "ct" + list name + "PowerUps". Escape must return to the
			// shop menu every time.
			foreach (var (button, list) in new[] { ("onClickPowerUps", "Powers"), ("onClickHats", "Hats"), ("onClickParachutes", "Parachutes"), ("onClickUtilities", "Utilities"), ("onClickSuperPowers", "SuperPowers") })
			{
				string screen = game.Run("click " + button);
				Assert.Contains("label MenuTitle: " + Localization.Get("ct" + list + "PowerUps") + "\n", screen);
				game.Run("key escape");
				Assert.Equal(GuiController.MenuType.Shop, game.Menu);
			}
			game.Run("click onClickBack");
			Assert.Equal(GuiController.MenuType.MainMenu, game.Menu);
		}

		[Theory]
		[InlineData("onClickHats", "hat2", ProfileData.hat2, 1500, "label ButtonText: Equip")]
		[InlineData("onClickPowerUps", "toucanPowerup", ProfileData.toucanPowerup, 500, "label Price: 1500")]
		[InlineData("onClickUtilities", "oneUpUtil", ProfileData.oneUpUtil, 1500, "label AmmountText: x1")]
		public void BuyingWithBananasSpendsThemShowsTheItemBoughtAndSavesIt(string list, string row, ProfileData slot, int price, string bought)
		{
			TestGame game = Started();
			Shop(game, list, 5000);
			// The row is tapped first, then its child Button, which brings up the buy popup.
			game.Run("click " + row, "click " + row + "/Button");
			Assert.Contains("popup: " + Localization.Get("ctBuyPowerUps"), game.Screen);
			string screen = game.Run("click YesButton", "wait 0.1");
			Assert.Equal(5000 - price, Data(ProfileData.bananaCurrent));
			Assert.Contains("label BananaCounter: " + (5000 - price), screen);
			// bought is the row's changed label: Equip for a hat, the next level's price for a
			// power-up, and the stock count for a utility.
			Assert.Contains(bought, screen);
			// A restart then checks that both the slot and the banana count were saved.
			game.Start();
			game.Run("wait 0.1");
			Assert.Equal(1, Data(slot));
			Assert.Equal(5000 - price, Data(ProfileData.bananaCurrent));
		}

		[Fact]
		public void TooFewBananasShowTheNotEnoughBananasPopupAndBuyNothing()
		{
			TestGame game = Started();
			// 1499 is one banana under the hat's 1500 price.
			Shop(game, "onClickHats", 1499);
			game.Run("click hat2", "click hat2/Button");
			Assert.Contains("popup: " + Localization.Get("ctNobananasPowerUps"), game.Screen);
			string screen = game.Run("click YesButton", "wait 0.1");
			// Yes on the not-enough popup leads to the banana list.
			Assert.Contains("label MenuTitle: " + Localization.Get("ctMoreBananasPowerUps"), screen);
			Assert.Equal(1499, Data(ProfileData.bananaCurrent));
			Assert.Equal(0, Data(ProfileData.hat2));
		}

		[Fact]
		public void TheEquippedHatAndParachuteAreWornAtTheNextRunAndTheDefaultParachuteWhenNone()
		{
			TestGame game = Started();
			Assert.Equal(Parachutes.BasicParachute, ParachuteManager.Instance.getCurrentParachute().parachuteIndex);
			Assert.Null(HatManager.Instance.getCurrentHat());
			// Ownership is set straight in the profile so the test need not buy; the row buttons
			// then equip.
			ProfileManager.setData(ProfileData.hat5, 1);
			ProfileManager.setData(ProfileData.parachute4, 1);
			Shop(game, "onClickHats", 0);
			game.Run("click hat5", "click hat5/Button", "click onClickBack", "click onClickParachutes", "click parachute4", "click parachute4/Button");
			game.Start();
			game.Run("wait 0.1");
			// After the restart, hat5 is worn as Arr and parachute4 as PirateFlag.
			Assert.Equal(Hats.Arr, HatManager.Instance.getCurrentHat().hatIndex);
			Assert.Equal(Parachutes.PirateFlag, ParachuteManager.Instance.getCurrentParachute().parachuteIndex);
			Shop(game, "onClickHats", 0);
			// Pressing the button of an equipped hat takes it off, and the row offers Equip again.
			string screen = game.Run("click hat5", "click hat5/Button", "wait 0.1");
			Assert.Contains("label ButtonText: " + Localization.Get("btnEquip"), screen);
			game.Run("click onClickBack", "click onClickParachutes", "click parachute4", "click parachute4/Button");
			game.Start();
			game.Run("wait 0.1");
			// With nothing chosen, no hat is worn and the basic parachute is back.
			Assert.Null(HatManager.Instance.getCurrentHat());
			Assert.Equal(Parachutes.BasicParachute, ParachuteManager.Instance.getCurrentParachute().parachuteIndex);
		}

		[Fact]
		public void EquippingOneHatOrParachuteTakesOffTheOtherAndTheDefaultParachuteStaysOn()
		{
			Started();
			ShopManager shop = ShopManager.Instance;
			Hat arr = shop.getHat(Hats.Arr), crown = shop.getHat(Hats.KingKong);
			Assert.True(arr.equip());
			Assert.True(crown.equip());
			// Profile slots hold 1 for owned and 2 for equipped. Equipping the crown leaves arr
			// owned but off.
			Assert.Equal(1, Data(arr.profileIndex));
			Assert.Equal(2, Data(crown.profileIndex));
			Assert.Same(crown, HatManager.Instance.getCurrentHat());
			Assert.True(crown.unequip());
			Assert.Null(HatManager.Instance.getCurrentHat());
			Parachute basic = shop.getParachute(Parachutes.BasicParachute), flag = shop.getParachute(Parachutes.PirateFlag);
			Assert.True(flag.equip());
			Assert.Equal(1, Data(basic.profileIndex));
			// The basic parachute cannot be taken off. Taking off the flag leaves it owned and
			// puts the basic one back on.
			Assert.False(basic.unequip());
			Assert.True(flag.unequip());
			Assert.Equal(1, Data(flag.profileIndex));
			Assert.True(basic.isEquipped());
			Assert.Same(basic, ParachuteManager.Instance.getCurrentParachute());
		}

		[Theory]
		[InlineData(0, 2000)]
		[InlineData(1, 1000)]
		public void MegaSaleHalvesBananaPricesWhenItsSlotIsSet(int megaSale, int paid)
		{
			TestGame game = Started();
			ProfileManager.setData(ProfileData.megaSaleItem, megaSale);
			Shop(game, "onClickHats", 2000);
			string screen = game.Run("click hat1");
			// With megaSale at 1, the 2000-banana hat shows a discount price of 1000 and is bought
			// for that.
			Assert.Equal(megaSale == 1, screen.Contains("label DiscountPrice: 1000"));
			game.Run("click hat1/Button", "click YesButton");
			Assert.Equal(2000 - paid, Data(ProfileData.bananaCurrent));
			Assert.Equal(1, Data(ProfileData.hat1));
		}

		[Theory]
		[InlineData(ShopManager.Items.Rainbow_Banana, 3, 10000, 4)]
		[InlineData(ShopManager.Items.Rainbow_Banana, 4, 0, 4)]
		[InlineData(ShopManager.Items.OneUp, 4, 1500, 5)]
		[InlineData(ShopManager.Items.OneUp, 5, 0, 5)]
		public void PowerUpLevelsAndUtilityStockStopAtTheirTop(ShopManager.Items id, int before, int paid, int after)
		{
			Started();
			// The item id is cast to a ProfileData slot, which the shop must read for the same
			// item. Rainbow_Banana stops at level 4 and OneUp stock at 5. At the top, buy returns
			// false and takes no bananas.
			ProfileManager.setData((ProfileData)(int)id, before);
			ShopManager.Instance.addBananas(20000);
			Item item = ShopManager.Instance.getItem(id);
			Assert.Equal(paid > 0, item.buy());
			Assert.Equal(after, Data((ProfileData)(int)id));
			Assert.Equal(20000 - paid, Data(ProfileData.bananaCurrent));
		}

		[Fact]
		public void RealMoneyItemsStartAPurchaseThatUnpaidGrantsNothing()
		{
			TestGame game = Started();
			Shop(game, "_heartButton", 0);
			int hearts = ShopManager.Instance.currentHearts();
			game.Run("click heartbundle1", "click heartbundle1/Button", "wait 0.5");
			// Pressing buy only starts the purchase. Hearts and the IAP total stay the same until
			// Unibiller completes it for the row's iapKey.
			Assert.Equal(hearts, ShopManager.Instance.currentHearts());
			Assert.Equal(0, Data(ProfileData.IAPsTotal));
			IAP item = game.Device.Find("heartbundle1").GetComponent<IAP>();
			Unibiller.CompletePurchaseForTest(item.iapKey);
			Assert.Equal(1, Data(ProfileData.IAPsTotal));
		}

		[Fact]
		public void TheRemoveAdsPromoStartsAPurchaseThatUnpaidGrantsNothing()
		{
			Started();
			BKAdManager.Instance.setPromoType(BKAdManager.PromoType.REMOVE_ADS);
			BKAdManager.Instance.promoClicked();
			Assert.Equal(0, Data(ProfileData.removeAdsItem));
			Assert.Equal(0, Data(ProfileData.bananaCurrent));
			// Completing the remove-ads purchase sets its slot and also grants 1000 bananas.
			Unibiller.CompletePurchaseForTest(ShopManager.Instance.getSuperPower(ProfileData.removeAdsItem).iapKey);
			Assert.Equal(1, Data(ProfileData.removeAdsItem));
			Assert.Equal(1000, Data(ProfileData.bananaCurrent));
		}

		[Fact]
		public void RestorePurchasesReportsSuccessAndRestoresNothing()
		{
			TestGame game = Started();
			game.Run("click onClickOptions", "click onClickRestore");
			// Restore leaves every super power slot at 0.
			foreach (SuperPower power in ShopManager.Instance._superPowers)
				Assert.Equal(0, Data(power.profileIndex));
			// Even a completed mega-sale purchase after restore is expected to leave its slot at
			// 0.
			Unibiller.CompletePurchaseForTest(ShopManager.Instance.getSuperPower(ProfileData.megaSaleItem).iapKey);
			Assert.Equal(0, Data(ProfileData.megaSaleItem));
		}

		[Fact]
		public void OutOfHeartsTheMoreHeartsScreenShowsPricesAnUnpaidBuyDoesNotReviveAndBackReturns()
		{
			TestGame game = Started();
			ProfileManager.setData(ProfileData.tutorialEnabled, 1);
			// Setting used hearts equal to acquired leaves none to revive with, so Revive leads to
			// NoGoldenHearts.
			ProfileManager.setData(ProfileData.goldenHeartUsed, Data(ProfileData.goldenHeartAcquired));
			game.Run("click onClickPlay", "wait 2");
			GameLogic.Instance.mainChar.caughtByWave();
			game.Run("wait 1");
			Assert.Equal(GuiController.MenuType.Revive, game.Menu);
			string screen = game.Run("click onClickRevive");
			Assert.Equal(GuiController.MenuType.NoGoldenHearts, game.Menu);
			Assert.Contains("label button1Price: $0.99", screen);
			Assert.Contains("label button3Price: $0.99", screen);
			// The 5-hearts purchase is never completed here, so no hearts arrive, the runner stays
			// dead and the menu stays put.
			game.Run("click onClick5Hearts", "wait 1");
			Assert.Equal(GuiController.MenuType.NoGoldenHearts, game.Menu);
			Assert.Equal(0, ShopManager.Instance.currentHearts());
			Assert.False(GameLogic.Instance.mainChar.isAlive());
			game.Run("click onClickBack");
			// Back from NoGoldenHearts goes on to Missions.
			Assert.Equal(GuiController.MenuType.Missions, game.Menu);
		}
	}
}
