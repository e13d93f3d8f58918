using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The world: the character, the five areas, the level chunks (plain floors with bananas, a pit,
	/// an obstacle, a power-up slot, an area entrance, no art) and the prefabs the pools load.
	/// </summary>
	public partial class Scene
	{
		private static readonly eArea[] AllAreas = { eArea.JUNGLE, eArea.CAVE, eArea.UNDERWATER, eArea.TREE_TOP, eArea.BEACH };
		/// <summary>Where a difficulty-1 chunk of an area leads.</summary>
		private static readonly Dictionary<eArea, eArea> EntranceTo = new Dictionary<eArea, eArea>
		{
			{ eArea.JUNGLE, eArea.CAVE }, { eArea.CAVE, eArea.UNDERWATER }, { eArea.UNDERWATER, eArea.TREE_TOP },
			{ eArea.TREE_TOP, eArea.BEACH }, { eArea.BEACH, eArea.JUNGLE },
		};
		private const float Floor = -0.4f;
		private const float ChunkWidth = 10f;

		private GameObject _prefabs;
		private int _chunkIndex;

		private GameObject Chunk(Transform parent, string name, eArea area, int difficulty, int category, int bananas)
		{
			GameObject go = Builder.Obj(name, parent);
			BKScene s = go.AddComponent<BKScene>();
			s.area = area;
			s.difficulty = difficulty;
			s.category = category;
			s.index = _chunkIndex++;
			s.maxX = ChunkWidth;
			bool normal = category == BKSceneCategory.TERCIARY;
			if (normal && difficulty == 2)
			{
				Platform(go.transform, 0, ChunkWidth * 0.5f - 1f, area);
				Platform(go.transform, ChunkWidth * 0.5f + 1f, ChunkWidth * 0.5f - 1f, area);
			}
			else
				Platform(go.transform, 0, ChunkWidth, area);
			for (int i = 0; i < bananas; i++)
				Place<Banana>("banana", go.transform, BKId.BANANA_SPAWN, 2f + i * 0.6f, 0.5f);
			if (normal && difficulty == 4)
				Place<Obstacle>("rock", go.transform, BKId.PLATFORM_BREAKABLE, ChunkWidth - 2f, 0f);
			if (normal && difficulty == 0)
			{
				PowerupPickup p = Place<PowerupPickup>("powerup", go.transform, BKId.BANANA_SPAWN, 5f, 0.5f);
				p.magnet = Builder.Obj("magnet", p.transform);
				p.rainbowBanana = Builder.Obj("rainbow", p.transform);
			}
			if (normal && difficulty == 1)
			{
				AreaEntrance e = Place<AreaEntrance>("entrance", go.transform, BKId.BANANA_SPAWN, ChunkWidth - 1f, 0.5f);
				e.area = EntranceTo[area];
				e.radius = 1.5f;
				s.entrance = area == eArea.JUNGLE ? BKScene.eEntrance.CAVE : BKScene.eEntrance.NONE;
			}
			if (area == eArea.TREE_TOP)
				s.ropeHeight = 2f;
			return go;
		}

		private static T Place<T>(string name, Transform parent, BKId id, float x, float y) where T : BKObject
		{
			T o = Builder.Add<T>(name, parent);
			o.bkId = id;
			o.transform.localPosition = new Vector3(x, y, 0);
			return o;
		}

		private static void Platform(Transform parent, float x, float width, eArea area)
		{
			Platform p = Place<Platform>("floor", parent, BKId.PLATFORM_BREAKABLE_FLOOR, x, 0f);
			p.area = area;
			p.width = width;
		}

		private T Prefab<T>(PoolManager pools, string path, BKId id) where T : BKObject
		{
			T o = Builder.Add<T>(path, _prefabs.transform);
			o.bkId = id;
			Resources.Register(path, o.gameObject);
			pools.Pools.Add(new PoolManager.GOPool { id = id, resourcesPath = path });
			return o;
		}

		private void BuildWorld(GameLogic logic, Transform world)
		{
			_prefabs = Builder.Obj("Prefabs", null);
			_prefabs.SetActive(false);

			GameObject player = Builder.Obj("Player", world, typeof(MainCharacter), typeof(MoveController));
			player.tag = "Player";
			player.transform.position = new Vector3(0, Floor, 0);
			MainCharacter character = player.GetComponent<MainCharacter>();
			character.normalGorilla = Builder.Obj("normalGorilla", player.transform);
			character.playerCollider = Builder.Add<BoxCollider2D>("collider", player.transform);
			logic.mainChar = character;
			logic.startingArea = eArea.JUNGLE;
			logic.introMainChar = Builder.Obj("introMainChar", world, typeof(Animator));

			GameObject rest = Builder.Obj("RestScenes", world);
			rest.SetActive(false);
			foreach (eArea a in AllAreas)
			{
				Area area = a == eArea.UNDERWATER ? Builder.Add<UnderWater>(a.ToString(), world) : Builder.Add<Area>(a.ToString(), world);
				area.type = a;
				area.yOffset = Floor;
				area.cameraOffset = 1.6f;
				area.restScene = area.switchRestScene = Chunk(rest.transform, "rest" + a, a, 0, BKSceneCategory.TERCIARY, 0);
				area.animal = a == eArea.BEACH ? BKId.SNAKE : BKId.HOG;
				area.animalCategory = a == eArea.BEACH ? BKSceneCategory.CANOPY : BKSceneCategory.TERCIARY;
				area.animalAppearDistance = a == eArea.JUNGLE || a == eArea.BEACH ? 150f : 1e9f;
				area.animalHeight = 0.5f;
				if (a == eArea.UNDERWATER)
				{
					GameObject croc = Builder.Obj("crocodile", area.transform, typeof(WaterCrocodile));
					croc.GetComponent<WaterCrocodile>().animator = croc.AddComponent<Animator>();
					((UnderWater)area).crocodile = croc;
				}
				logic.areas.Add(area);
			}

			SceneManager scenes = Manager<SceneManager>(world);
			scenes.scenesPrefab = Builder.Obj("scenesPrefab", world);
			foreach (eArea a in AllAreas)
			{
				for (int d = 0; d < 5; d++)
				{
					Chunk(scenes.scenesPrefab.transform, a + "_" + d, a, d, BKSceneCategory.TERCIARY, 4);
					Chunk(scenes.scenesPrefab.transform, a + "_treetop" + d, a, d, BKSceneCategory.TREETOP, 2);
					Chunk(scenes.scenesPrefab.transform, a + "_canopy" + d, a, d, BKSceneCategory.CANOPY, 2);
				}
			}
			for (int d = 0; d <= 12; d++)
				Chunk(scenes.scenesPrefab.transform, "tutorial" + d, eArea.JUNGLE, d, BKSceneCategory.TUTORIAL, 5);
			scenes.startBarrel1 = Builder.Obj("startBarrel1", world, typeof(Obstacle));
			scenes.startBarrel2 = Builder.Obj("startBarrel2", world, typeof(Obstacle));
			Manager<Tutorial>(world).scenesPrefab = scenes.scenesPrefab;

			Manager<ObjectManager>(world);
			PoolManager pools = Manager<PoolManager>(world);
			pools.Pools = new List<PoolManager.GOPool>();
			Prefab<scoreBanana>(pools, "Pools/ScoreBanana", BKId.BANANA_SCORE);
			Prefab<Banana>(pools, "Pools/Banana", BKId.BANANA_SPAWN);
			Prefab<CanopyRope>(pools, "Pools/CanopyRope", BKId.CANOPY_ROPE);
			Prefab<BKObject>(pools, "Pools/CanopyPole", BKId.CANOPY_POLE_VISUAL);
			Prefab<Obstacle>(pools, "Pools/PiranhaToucan", BKId.PIRANHA_TOUCAN);
			Animal hog = Prefab<Animal>(pools, "Pools/Hog", BKId.HOG);
			hog.rideState = MainCharacter.PlayerState.Hog;
			hog.grabStat = Stats.GRABBED_HOGS;
			hog.rideTime = 3f;
			hog.radius = 0.5f;
			Snake snake = Prefab<Snake>(pools, "Pools/Snake", BKId.SNAKE);
			snake.rideState = MainCharacter.PlayerState.Snake;
			snake.grabStat = Stats.GRABBED_SNAKES;
			snake.radius = 0.5f;
			foreach (BKId id in System.Enum.GetValues(typeof(BKId)))
			{
				if (id != BKId.BK_ID_SIZE)
					pools.BKObjectDataEditor.Add(new PoolManager.BKObjectInfo { id = id, halfSize = 1f, isPersist = id == BKId.CANOPY_ROPE || id == BKId.CANOPY_POLE_VISUAL });
			}

			ParticlePoolManager particles = Manager<ParticlePoolManager>(world);
			particles.root = Builder.Obj("ParticlePool", world);
			Resources.Register("Particles/BananaSkin", Builder.Obj("BananaSkin", _prefabs.transform, typeof(BKParticle)));
			particles.Pools = new List<ParticlePoolManager.GOPool> { new ParticlePoolManager.GOPool { id = BKParticleId.BananaSkinParticleNormal, resourcesPath = "Particles/BananaSkin" } };
			Manager<ParticleManager>(world);
			Manager<CanopyManager>(world);
			Manager<SpawnManager>(world);
			Manager<BKCamera>(world).gameObject.AddComponent<Camera>().orthographicSize = 3.2f;
			Manager<BananaWave>(world);
			Manager<InputManager>(world);
			Rebirth rebirth = Manager<Rebirth>(world);
			rebirth.reviveMonkey = Builder.Obj("reviveMonkey", rebirth.transform, typeof(Animator));
			rebirth.glow = Builder.Obj("glow", rebirth.transform, typeof(Animator));
			rebirth.angel = Builder.Obj("angel", rebirth.transform);
		}
	}
}
