using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartReachesTheMainMenuAndAsksForNotifications()
		{
			TestGame game = new TestGame();
			string screen = game.Run("wait 2");
			Assert.Equal(GuiController.MenuType.MainMenu, game.Menu);
			Assert.Contains("popup: " + Localization.Get("notification_alert"), screen);
		}
	}
}
