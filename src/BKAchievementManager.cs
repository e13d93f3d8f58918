/// <summary>
/// Creates the game's achievements once and hooks them to the service's data, once that data has loaded.
/// </summary>
public static class BKAchievementManager
{
	private static BKAchievement[] _achievements;

	/// <summary>
	/// Called by the social back end when the service's achievement list is loaded. A later call keeps the
	/// same achievements and only attaches the newly loaded data.
	/// </summary>
	public static void initAchievements()
	{
		if(_achievements == null)
		{
			_achievements = new BKAchievement[]
			{
				new Arachnophobia("achievement_arachnophobia", 100),
				new AtLastSecond("achievement_at_last_second"),
				new BananaBeatsGorilla("achievement_banana_beats_gorilla"),
				new BananaDash("achievement_banana_dash", 100),
				new Batman("achievement_batman", 100),
				new BeatIt("achievement_beat_it", 100),
				new BestFriendsForever("achievement_best_friends_forever", 50),
				new Booster("achievement_booster"),
				new CollectBalloonsBeach2("achievement_collect_balloons_beach2", 100),
				new CollisionCourse("achievement_collision_course", 50),
				new DoubleCalories("achievement_double_calories", 25),
				new FashionVictim("achievement_fashion_victim", 10),
				new FirstKongIsBorn("achievement_first_kong_is_born"),
				new FreeAsABird("achievement_free_as_a_bird", 50),
				new FullyEquipped("achievement_fully_equipped"),
				new GentleBreeze("achievement_gentle_breeze", 5000),
				new GetHitByCoconutsBeach("achievement_get_hit_by_coconuts_beach", 10),
				// The treasure power-up's top upgrade level.
				new GoldenGround("achievement_golden_ground", 5),
				new HoldYourBreath("achievement_hold_your_breath", 10000),
				new HoneyBee("achievement_honey_bee", 5),
				new HotPursuit("achievement_hot_pursuit"),
				new ILoveFlowers("achievement_i_love_flowers", 100),
				new JumpCrabsBeach("achievement_jump_crabs_beach", 50),
				new JumpFrogsBeach("achievement_jump_frogs_beach", 50),
				new JumpStarter("achievement_jump_starter", 10),
				new LivingCactus("achievement_living_cactus", 25),
				new LoseGround("achievement_lose_ground"),
				new Magneto("achievement_magneto", 1000),
				new Marathon("achievement_marathon", 50000),
				new PotOfGold("achievement_pot_of_gold", 100),
				new PrimateBate("achievement_primate_bate", 25),
				new PunchedByCrabsBeach("achievement_punched_by_crabs_beach", 25),
				new RainbowReef("achievement_rainbow_reef", 50),
				new Repdigit("achievement_repdigit"),
				new RideSnakesBeach("achievement_ride_snakes_beach", 50),
				new Rodeo("achievement_rodeo", 50),
				new RunUnderCrabsBeach("achievement_run_under_crabs_beach", 50),
				new ScubaDiver("achievement_scuba_diver", 5000),
				new SeeYouLaterAlligator("achievement_see_you_later_alligator", 25),
				new ShoppingTour("achievement_shopping_tour", 25),
				new SinkCastlesBeach2("achievement_sink_castles_beach2", 100),
				new SonicBoom("achievement_sonic_boom", 10),
				new SonicSpeed("achievement_sonic_speed"),
				new SparklingWater("achievement_sparkling_water", 50)
			};
		}

		BKSocialManager social = BKSocialManager.Instance;
		for(int i = 0; i < _achievements.Length; i++)
		{
			BKAchievement achievement = _achievements[i];
			achievement.unregisterEvents();
			achievement.data = social.getAchievementData(achievement.serviceID);
			// Unknown to the service or already unlocked: nothing left to report.
			if(!social.isAchievementComplete(achievement.serviceID))
				achievement.registerEvents();
		}
	}
}
