using Xunit;
using Xunit.Abstractions;
using static Game.Tests.RunTests;
namespace Game.Tests
{
	public class ZzScratchWorld
	{
		private readonly ITestOutputHelper _out;
		public ZzScratchWorld(ITestOutputHelper o) { _out = o; }
		[Fact]
		public void Croc()
		{
			TestGame game = Running((ProfileData.luckyCharmItem, 1));
			GameLogic.Instance.switchArea(eArea.UNDERWATER);
			game.Run("wait 1");
			PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, Runner.transform.position + new UnityEngine.Vector3(1f, 0, 0));
			for (int i = 0; i < 120 && Runner.isAlive(); i++)
			{
				game.Device.Wait(0.25f);
				string w = game.Screen; w = w.Substring(w.IndexOf("world:"));
				_out.WriteLine(w.Substring(0, System.Math.Min(200, w.Length)) + " ride=" + Runner.isOnAnimal() + " croc=" + WaterCrocodileX());
			}
		}
		static string WaterCrocodileX() { var c = ((UnderWater)GameLogic.Instance.getArea(eArea.UNDERWATER)).crocodile; return c.activeInHierarchy ? c.transform.position.ToString() : "off"; }
	}
}
