/*
 * Builds the running game's world out of placeholder objects: the character, the five areas with
 * their rest scenes and riders, every level chunk under SceneManager's scenesPrefab, and the
 * pooled prefabs and particle templates the managers load. BuildWorld drives it all, so it is the
 * only entry. Plain lays out a chunk's floor, lava and bananas, and Chunk adds its one feature.
 * Every chunk takes the next value of the shared _chunkIndex, and _nextKind rotates each area's
 * obstacle kinds, so chunk numbering and obstacle choice both depend on build order. _prefabs must
 * exist before Prefab, Particle or the pooled rocket are built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The world: the character, the five areas, the level chunks and the prefabs the pools load, as
	/// plain placeholders. A chunk is a floor 10 wide with bananas (over its pit, if any); by
	/// difficulty it holds a power-up slot (0), a balloon or an area entrance (1), a pit and a rocket
	/// (2), a treasure chest and an obstacle (3), a pit and an obstacle (4). Each area's obstacles take
	/// its kinds in turn; the cave's pits are lava pits. Treetop chunks string canopy ropes above the
	/// floor; the toucan's chunks have no floor. Each area but the treetop has its rider.
	/// </summary>
	public partial class Scene
	{
		/// <summary>
		/// This order decides both the order of GameLogic.areas and the order chunks are built in,
		/// and so their indexes and obstacle kinds.
		/// </summary>
		private static readonly eArea[] AllAreas = { eArea.JUNGLE, eArea.CAVE, eArea.UNDERWATER, eArea.TREE_TOP, eArea.BEACH };
		/// <summary>Where the exits of each area lead; the jungle's cave and pipe lead to the cave and underwater.</summary>
		private static readonly Dictionary<eArea, eArea> ExitTo = new Dictionary<eArea, eArea>
		{
			{ eArea.CAVE, eArea.TREE_TOP }, { eArea.UNDERWATER, eArea.JUNGLE }, { eArea.TREE_TOP, eArea.JUNGLE },
		};
		/// <summary>The obstacles of each area and what a hit on each counts; the beach's crabs jump.</summary>
		private static readonly Dictionary<eArea, (string name, Stats stat)[]> Kinds = new Dictionary<eArea, (string, Stats)[]>
		{
			{ eArea.JUNGLE, new[] { ("rock", Stats.NONE) } },
			{ eArea.CAVE, new[] { ("stalactite", Stats.COLLISION_WITH_STALACTITAS), ("boarBlock", Stats.COLLISION_WITH_HOG_ROCKS), ("bananaRock", Stats.COLLISION_WITH_BANANA_ROCKS),
				("dinosaurSkull", Stats.COLLISION_WITH_DINOSAURS), ("barrel", Stats.COLLISION_WITH_SLOWBARREL), ("spiderWeb", Stats.COLLISION_WITH_WEBS), ("bat", Stats.COLLISION_WITH_BATS) } },
			{ eArea.UNDERWATER, new[] { ("rock", Stats.COLLISION_WITH_UNDERWATER_OBSTACLE), ("eel", Stats.COLLISION_WITH_EEL), ("piranha", Stats.COLLISION_WITH_PIRANA),
				("blowfish", Stats.COLLISION_WITH_BLOWFISH), ("squid", Stats.COLLISION_WITH_SQUID), ("jellyfish", Stats.COLLISION_WITH_JELLYFISH) } },
			{ eArea.TREE_TOP, new[] { ("canopyPlant", Stats.COLLISION_WITH_CANOPY_PLANT) } },
			{ eArea.BEACH, new[] { ("crab", Stats.COLLISION_WITH_CRABS), ("sandCastle", Stats.COLLISION_WITH_BEACH_CASTLE), ("bush", Stats.COLLISION_WITH_BEACH_BUSH), ("coconut", Stats.COLLISION_WITH_BEACH_COCONUT) } },
		};
		/// <summary>Each area's rider and the chunk category its ride runs on; the treetop has none.</summary>
		private static readonly Dictionary<eArea, (BKId animal, int category)> Riders = new Dictionary<eArea, (BKId, int)>
		{
			{ eArea.JUNGLE, (BKId.TOUCAN, Toucan) }, { eArea.CAVE, (BKId.HOG, BKSceneCategory.TERCIARY) },
			{ eArea.UNDERWATER, (BKId.TURTLE, BKSceneCategory.TERCIARY) }, { eArea.BEACH, (BKId.SNAKE, Canopy) },
		};
		/// <summary>
		/// Used three times: the character's start height, every area's yOffset, and the start
		/// objects' height.
		/// </summary>
		private const float Floor = -0.4f;
		/// <summary>
		/// Becomes each chunk's maxX and the width of an unbroken floor. A pit chunk has floors
		/// over 0..4 and 6..10, which leaves a 2-wide gap at 4..6.
		/// </summary>
		private const float ChunkWidth = 10f;
		/// <summary>The categories SceneManager names by number: the toucan ride's, the treetop's chunks and the canopy ride's.</summary>
		private const int Toucan = 10, Treetop = 12, Canopy = 21;

		/// <summary>
		/// Inactive root for the pool templates. BuildWorld sets it first, because Prefab, Particle
		/// and the pooled rocket all parent to it.
		/// </summary>
		private GameObject _prefabs;
		/// <summary>
		/// Counts every Plain call: rest scenes, run chunks, toucan chunks and tutorial chunks. It
		/// is never reset.
		/// </summary>
		private int _chunkIndex;
		/// <summary>
		/// Running count of hazards placed in each area. A missing area reads as 0.
		/// </summary>
		private readonly Dictionary<eArea, int> _nextKind = new Dictionary<eArea, int>();

		/// <summary>
		/// Lays out a chunk without its feature. A non-tutorial chunk of difficulty 2 gets two
		/// 4-wide floors and bananas at x 4, 4.6, 5.2 and 5.8, height 1.2, over the gap. A plain
		/// chunk's bananas sit at x 1 to 2.8, height 0.5.
		/// </summary>
		private BKScene Plain(Transform parent, string name, eArea area, int difficulty, int category, int bananas)
		{
			BKScene s = Builder.Add<BKScene>(name, parent);
			s.area = area;
			s.difficulty = difficulty;
			s.category = category;
			s.index = _chunkIndex++;
			s.maxX = ChunkWidth;
			// Tutorial chunks never have a pit, even at difficulty 2 or 4.
			bool pit = category != BKSceneCategory.TUTORIAL && (difficulty == 2 || difficulty == 4);
			// Toucan-category chunks get no floor at all.
			s.noPlatforms = category == Toucan;
			if (!s.noPlatforms)
			{
				Platform(s.transform, 0, pit ? 4f : ChunkWidth, area);
				if (pit)
					Platform(s.transform, 6f, 4f, area);
			}
			// The lava sits at x 5 and is 2 wide, so it spans exactly the 4..6 gap, 1 below the
			// floor.
			if (pit && area == eArea.CAVE)
			{
				Obstacle lava = Place<Obstacle>("lavaPit", s.transform, BKId.PLATFORM_BREAKABLE, 5f, -1f);
				lava.width = 2f;
				lava.hitStat = Stats.COLLISION_WITH_LAVA;
			}
			for (int i = 0; i < bananas; i++)
				Place<Banana>("banana", s.transform, BKId.BANANA_SPAWN, (pit ? 4f : 1f) + i * 0.6f, pit ? 1.2f : 0.5f);
			return s;
		}

		/// <summary>A chunk of a run; exit is the area its entrance leads to, if any.</summary>
		private BKScene Chunk(Transform parent, eArea area, int difficulty, int category, eArea? exit = null)
		{
			// The name joins area, category and difficulty, plus the exit when there is one, e.g.
			// "BEACH_12_4" or "TREE_TOP_12_1_to_JUNGLE".
			BKScene s = Plain(parent, area + "_" + category + "_" + difficulty + (exit == null ? "" : "_to_" + exit), area, difficulty, category, 4);
			Transform t = s.transform;
			// Only Treetop-category chunks get ropes, whatever their area.
			if (category == Treetop)
				s.ropeHeight = 2f;
			if (exit != null)
			{
				// The entrance stands near the chunk's right end. Exit chunks skip the power-up,
				// balloon and rocket branches below.
				AreaEntrance e = Place<AreaEntrance>("entrance", t, BKId.BANANA_SPAWN, 9f, 0.5f);
				e.area = exit.Value;
				e.radius = 1.5f;
				// Only jungle chunks mark their entrance: CAVE for the cave exit, PIPE for any
				// other exit. Other areas' exits use NONE.
				s.entrance = area != eArea.JUNGLE ? BKScene.eEntrance.NONE : exit == eArea.CAVE ? BKScene.eEntrance.CAVE : BKScene.eEntrance.PIPE;
			}
			else if (difficulty == 0)
			{
				// The power-up gets two children, magnet and rainbowBanana.
				PowerupPickup p = Place<PowerupPickup>("powerup", t, BKId.BANANA_SPAWN, 7f, 0.5f);
				p.magnet = Builder.Obj("magnet", p.transform);
				p.rainbowBanana = Builder.Obj("rainbowBanana", p.transform);
			}
			else if (difficulty == 1)
			{
				// The balloon bobs by 0.2, at a frequency between 1 and 2.
				Balloon b = Place<Balloon>("balloon", t, BKId.BANANA_SPAWN, 7f, 0.5f);
				b.amplitude = 0.2f;
				b.frequencyRange = new Vector2(1f, 2f);
			}
			else if (difficulty == 2 && (area == eArea.JUNGLE || area == eArea.BEACH))
				RocketObject(t, 1.5f);
			else if (difficulty == 3)
			{
				// A treasure chest at x 2, with an obstacle further on at x 7.
				Builder.Fill(Place<TreasureChest>("treasure", t, BKId.BANANA_SPAWN, 2f, 0.3f));
				Hazard(t, area, 7f);
			}
			// Difficulty 2 adds a rocket only in the jungle and on the beach. Elsewhere the pit,
			// and in the cave the lava, is all the chunk gets.
			if (difficulty == 4)
				Hazard(t, area, 8.5f);
			return s;
		}

		/// <summary>
		/// Takes the area's obstacle kinds in turn. The counter is shared across all categories and
		/// difficulties, so the cave's eighth hazard is a stalactite again, like its first.
		/// </summary>
		private void Hazard(Transform parent, eArea area, float x)
		{
			int next;
			_nextKind.TryGetValue(area, out next);
			_nextKind[area] = next + 1;
			var kind = Kinds[area][next % Kinds[area].Length];
			// Crabs become CrabJump so that they jump. Every other kind is a plain Obstacle.
			Obstacle o = kind.stat == Stats.COLLISION_WITH_CRABS ? Place<CrabJump>(kind.name, parent, BKId.PLATFORM_BREAKABLE, x, 0f) : Place<Obstacle>(kind.name, parent, BKId.PLATFORM_BREAKABLE, x, 0f);
			o.hitStat = kind.stat;
			if (o is CrabJump crab)
			{
				// Only the crab gets a collider of its own, then a sand animation of one clip with
				// one frame.
				crab.gameObject.AddComponent<BoxCollider2D>();
				Builder.Fill(crab);
				crab.sandSpriteAnimator.clips = new[] { new SpriteAnimator.Clip { frames = new[] { new Sprite("sand") } } };
			}
		}

		/// <summary>
		/// Positions are local to the parent chunk, with z kept at 0.
		/// </summary>
		private static T Place<T>(string name, Transform parent, BKId id, float x, float y) where T : BKObject
		{
			T o = Builder.Add<T>(name, parent);
			o.bkId = id;
			o.transform.localPosition = new Vector3(x, y, 0);
			return o;
		}

		private static void Platform(Transform parent, float x, float width, eArea area)
		{
			// Floors sit at the chunk's base height, 0.
			Platform p = Place<Platform>("floor", parent, BKId.PLATFORM_BREAKABLE_FLOOR, x, 0f);
			p.area = area;
			p.width = width;
		}

		/// <summary>A rocket; its lift-off clip raises rocketTransform.</summary>
		private static Rocket RocketObject(Transform parent, float x)
		{
			// The rocket stands 0.3 up, on the beach-rocket id.
			Rocket r = Place<Rocket>("rocket", parent, BKId.BEACH_ROCKET, x, 0.3f);
			r.rocketTransform = Builder.Obj("rocketTransform", r.transform).transform;
			r._animator = r.gameObject.AddComponent<Animator>();
			// On Action, rocketTransform rises at 4 units a second, e.g. 2 units after half a
			// second.
			Clip(r._animator, "Action", r.rocketTransform, new Vector3(0, 4f, 0));
			Builder.Fill(r);
			return r;
		}

		/// <summary>Stands in for an animation clip that moves target when trigger is set.</summary>
		private static void Clip(Animator animator, string trigger, Transform target, Vector3 velocity)
		{
			// The MoveClip goes on the animator's own object. The animation event names its play
			// method.
			MoveClip clip = animator.gameObject.AddComponent<MoveClip>();
			clip.target = target;
			clip.velocity = velocity;
			animator.AddAnimationEvent(trigger, "play");
		}

		private T Prefab<T>(PoolManager pools, string path, BKId id) where T : BKObject
		{
			// The bkId is set before Register, because the pool entry takes its id from the
			// object.
			T o = Builder.Add<T>(path, _prefabs.transform);
			o.bkId = id;
			Register(pools, path, o);
			return o;
		}

		/// <summary>A ridable animal's pooled prefab: touching it rides it and counts its grab.</summary>
		private T Rider<T>(PoolManager pools, string path, BKId id, MainCharacter.PlayerState ride, Stats grab) where T : Animal
		{
			T animal = Prefab<T>(pools, path, id);
			animal.rideState = ride;
			animal.grabStat = grab;
			animal.radius = 0.5f;
			return animal;
		}

		private static void Register(PoolManager pools, string path, BKObject o)
		{
			// The object becomes loadable by path, and the pool entry links its id to that same
			// path.
			Resources.Register(path, o.gameObject);
			pools.Pools.Add(new PoolManager.GOPool { id = o.bkId, resourcesPath = path });
		}

		/// <summary>A particle effect's pooled prefab; the returned template names its id, as ParticleManager's do.</summary>
		private GameObject Particle(ParticlePoolManager pool, string name, BKParticleId id)
		{
			// Two objects per effect: this one is registered for the pool, and a second, separate
			// one is returned as the template.
			GameObject prefab = Builder.Obj(name, _prefabs.transform, typeof(BKParticle));
			prefab.GetComponent<BKParticle>().bkParticleId = id;
			Resources.Register("Particles/" + name, prefab);
			pool.Pools.Add(new ParticlePoolManager.GOPool { id = id, resourcesPath = "Particles/" + name });
			GameObject template = Builder.Obj(name, _prefabs.transform, typeof(BKParticle));
			template.GetComponent<BKParticle>().bkParticleId = id;
			return template;
		}

		private void BuildWorld(GameLogic logic, Transform world)
		{
			// A null parent puts the root at the top of the scene. Being inactive, it keeps its
			// templates inactive.
			_prefabs = Builder.Obj("Prefabs", null);
			_prefabs.SetActive(false);

			GameObject player = Builder.Obj("Player", world, typeof(MainCharacter), typeof(MoveController));
			player.tag = "Player";
			player.transform.position = new Vector3(0, Floor, 0);
			MainCharacter character = player.GetComponent<MainCharacter>();
			character.normalGorilla = Builder.Obj("normalGorilla", player.transform);
			character.playerCollider = Builder.Add<BoxCollider2D>("collider", player.transform);
			((BoxCollider2D)character.playerCollider).size = new Vector2(0.5f, MainCharacter.HEIGHT);
			// With the centre at HEIGHT/2, the collider spans from the character's feet up to
			// HEIGHT.
			character.playerCollider.offset = new Vector2(0, MainCharacter.HEIGHT / 2);
			logic.mainChar = character;
			logic.startingArea = eArea.JUNGLE;
			logic.introMainChar = Builder.Obj("introMainChar", world, typeof(Animator));

			// The rest scenes stay under this inactive root.
			GameObject rest = Builder.Obj("RestScenes", world);
			rest.SetActive(false);
			foreach (eArea a in AllAreas)
			{
				// The underwater area needs the UnderWater subclass for its crocodile.
				Area area = a == eArea.UNDERWATER ? Builder.Add<UnderWater>(a.ToString(), world) : Builder.Add<Area>(a.ToString(), world);
				area.type = a;
				area.yOffset = Floor;
				area.cameraOffset = 1.6f;
				// A rest scene is a bare difficulty-0 chunk, with a floor and 4 bananas. The same
				// object serves both rest-scene fields.
				area.restScene = area.switchRestScene = Plain(rest.transform, "rest" + a, a, 0, BKSceneCategory.TERCIARY, 4).gameObject;
				(BKId animal, int category) rider;
				// The treetop has no rider, so its animal and animalCategory keep Area's defaults.
				if (Riders.TryGetValue(a, out rider))
				{
					area.animal = rider.animal;
					area.animalCategory = rider.category;
				}
				// The treetop, which has no rider, gets 1e9 instead of 150.
				area.animalAppearDistance = a != eArea.TREE_TOP ? 150f : 1e9f;
				area.animalHeight = 0.5f;
				if (a == eArea.UNDERWATER)
				{
					GameObject croc = Builder.Obj("crocodile", area.transform, typeof(WaterCrocodile));
					croc.GetComponent<WaterCrocodile>().animator = croc.AddComponent<Animator>();
					((UnderWater)area).crocodile = croc;
				}
				// Areas are added in AllAreas order.
				logic.areas.Add(area);
			}

			SceneManager scenes = Manager<SceneManager>(world);
			// One root holds every chunk. The Tutorial reads it too.
			Transform chunks = (scenes.scenesPrefab = Builder.Obj("scenesPrefab", world)).transform;
			foreach (eArea a in AllAreas)
			{
				foreach (int category in new[] { BKSceneCategory.TERCIARY, Treetop, Canopy })
				{
					// The Treetop and Canopy categories get one chunk per difficulty in every
					// area. Tercairy chunks of difficulty 3 and 4 get (kinds+1)/2 copies: 4 in the
					// cave (7 kinds), 3 underwater, 2 on the beach, 1 in the jungle and treetop.
					for (int d = 0; d < 5; d++)
					{
						// One normal chunk with an obstacle for each two of the area's kinds.
						for (int v = category == BKSceneCategory.TERCIARY && d >= 3 ? (Kinds[a].Length + 1) / 2 : 1; v > 0; v--)
							Chunk(chunks, a, d, category);
					}
				}
			}
			// Toucan chunks use Plain, so they have no floor and no feature. At difficulties 2 and
			// 4 their bananas sit at height 1.2.
			for (int d = 0; d < 5; d++)
				Plain(chunks, "JUNGLE_" + Toucan + "_" + d, eArea.JUNGLE, d, Toucan, 4);
			// The jungle has two exits, into the cave and underwater.
			Chunk(chunks, eArea.JUNGLE, 1, BKSceneCategory.TERCIARY, eArea.CAVE);
			Chunk(chunks, eArea.JUNGLE, 1, BKSceneCategory.TERCIARY, eArea.UNDERWATER);
			foreach (KeyValuePair<eArea, eArea> exit in ExitTo)
				Chunk(chunks, exit.Key, 1, exit.Key == eArea.TREE_TOP ? Treetop : BKSceneCategory.TERCIARY, exit.Value);
			for (int d = 0; d <= 12; d++)
			{
				// Tutorial difficulties run 0..12, beyond the run's 0..4. Chunk 11 holds 14
				// bananas, reaching x 8.8, and chunk 12 none.
				BKScene t = Plain(chunks, "tutorial" + d, eArea.JUNGLE, d, BKSceneCategory.TUTORIAL, d == 11 ? 14 : d == 12 ? 0 : 4);
				// Only the last tutorial chunk has an obstacle: a rock at x 4.5.
				if (d == 12)
					Place<Obstacle>("rock", t.transform, BKId.PLATFORM_BREAKABLE, 4.5f, 0f);
			}
			scenes.startObjects = Builder.Obj("startObjects", world);
			scenes.startBarrel1 = Builder.Obj("startBarrel1", scenes.startObjects.transform, typeof(Obstacle));
			scenes.startBarrel2 = Builder.Obj("startBarrel2", scenes.startObjects.transform, typeof(Obstacle));
			// The start objects stand 3 left of the character's start, on the floor.
			scenes.startObjects.transform.position = new Vector3(-3f, Floor, 0);
			Manager<Tutorial>(world).scenesPrefab = scenes.scenesPrefab;

			ObjectManager objects = Manager<ObjectManager>(world);
			objects.glow = Builder.Obj("glow", objects.transform, typeof(Animator));
			objects.rocketFall = Builder.Add<RocketFall>("rocketFall", objects.transform);
			objects.rocketFall._animator = objects.rocketFall.gameObject.AddComponent<Animator>();
			// The fall's Action event calls playCrashSound.
			objects.rocketFall._animator.AddAnimationEvent("Action", "playCrashSound");
			Builder.Fill(objects.rocketFall);
			PoolManager pools = Manager<PoolManager>(world);
			// The list is replaced before any entry is added, so only the registrations below
			// count.
			pools.Pools = new List<PoolManager.GOPool>();
			Prefab<scoreBanana>(pools, "Pools/ScoreBanana", BKId.BANANA_SCORE);
			Prefab<Banana>(pools, "Pools/Banana", BKId.BANANA_SPAWN);
			Prefab<CanopyRope>(pools, "Pools/CanopyRope", BKId.CANOPY_ROPE);
			Prefab<BKObject>(pools, "Pools/CanopyPole", BKId.CANOPY_POLE_VISUAL);
			// The piranha in the toucan's scenes counts as a piranha hit.
			Prefab<Obstacle>(pools, "Pools/PiranhaToucan", BKId.PIRANHA_TOUCAN).hitStat = Stats.COLLISION_WITH_PIRANA;
			// The pooled rocket is built at x 0 under _prefabs, on the beach-rocket id.
			Register(pools, "Pools/Rocket", RocketObject(_prefabs.transform, 0f));
			// The hog's ride lasts 3 seconds instead of the default 8.
			Rider<Animal>(pools, "Pools/Hog", BKId.HOG, MainCharacter.PlayerState.Hog, Stats.GRABBED_HOGS).rideTime = 3f;
			Rider<Animal>(pools, "Pools/Toucan", BKId.TOUCAN, MainCharacter.PlayerState.Toucan, Stats.GRABBED_BIRDS);
			Rider<Animal>(pools, "Pools/Turtle", BKId.TURTLE, MainCharacter.PlayerState.Turtle, Stats.GRABBED_TURTLES);
			Rider<Snake>(pools, "Pools/Snake", BKId.SNAKE, MainCharacter.PlayerState.Snake, Stats.GRABBED_SNAKES);
			// Enum.GetValues includes BK_ID_SIZE, which is skipped. Every other id gets halfSize
			// 1, and only the canopy rope and pole persist.
			foreach (BKId id in System.Enum.GetValues(typeof(BKId)))
			{
				if (id != BKId.BK_ID_SIZE)
					pools.BKObjectDataEditor.Add(new PoolManager.BKObjectInfo { id = id, halfSize = 1f, isPersist = id == BKId.CANOPY_ROPE || id == BKId.CANOPY_POLE_VISUAL });
			}

			ParticlePoolManager particles = Manager<ParticlePoolManager>(world);
			particles.root = Builder.Obj("ParticlePool", world);
			particles.Pools = new List<ParticlePoolManager.GOPool>();
			// This effect gets a pool but no ParticleManager field, so its template is dropped.
			Particle(particles, "BananaSkinParticleNormal", BKParticleId.BananaSkinParticleNormal);
			ParticleManager templates = Manager<ParticleManager>(world);
			// Every public field of ParticleManager must take a GameObject and be named after a
			// BKParticleId, compared case-insensitively. The two bubble fields are mapped by hand,
			// e.g. normalBubbles to Bubbles. Any other name throws on Enum.Parse.
			foreach (System.Reflection.FieldInfo f in typeof(ParticleManager).GetFields())
			{
				BKParticleId id = f.Name == "normalBubbles" ? BKParticleId.Bubbles : f.Name == "fastFallBubbles" ? BKParticleId.Bubbles2
					: (BKParticleId)System.Enum.Parse(typeof(BKParticleId), f.Name, true);
				f.SetValue(templates, Particle(particles, f.Name, id));
			}
			Manager<CanopyManager>(world);
			Manager<SpawnManager>(world);
			// The orthographic size of 3.2 gives a view 6.4 high.
			Manager<BKCamera>(world).gameObject.AddComponent<Camera>().orthographicSize = 3.2f;
			Manager<BananaWave>(world);
			Manager<InputManager>(world);
			Rebirth rebirth = Manager<Rebirth>(world);
			rebirth.reviveMonkey = Builder.Obj("reviveMonkey", rebirth.transform, typeof(Animator));
			rebirth.glow = Builder.Obj("glow", rebirth.transform, typeof(Animator));
			// The angel starts 2 above the monkey and falls at 4 a second, so it reaches the
			// monkey half a second after Action.
			rebirth.angel = Builder.Obj("angel", rebirth.reviveMonkey.transform);
			rebirth.angel.transform.localPosition = new Vector3(0, 2f, 0);
			Clip(rebirth.reviveMonkey.GetComponent<Animator>(), "Action", rebirth.angel.transform, new Vector3(0, -4f, 0));
		}
	}

	/// <summary>
	/// Stands in for an animation clip that moves one child: the clip's animation event starts it, and
	/// the object's next enabling puts the child back.
	/// </summary>
	public class MoveClip : MonoBehaviour
	{
		/// <summary>
		/// Moves at velocity, in local units per second, once playing.
		/// </summary>
		public Transform target;
		public Vector3 velocity;

		/// <summary>
		/// The pose every replay starts from, taken from the target at Awake.
		/// </summary>
		private Vector3 _start;
		private bool _playing;

		void Awake()
		{
			_start = target.localPosition;
		}

		/// <summary>
		/// Runs at each activation, e.g. when a pooled object is reused, so the child starts back
		/// at rest and stays still.
		/// </summary>
		void OnEnable()
		{
			target.localPosition = _start;
			_playing = false;
		}

		/// <summary>
		/// Called by name from the animation event. A repeat call restarts from the start pose.
		/// </summary>
		void play()
		{
			target.localPosition = _start;
			_playing = true;
		}

		void Update()
		{
			// Nothing stops the motion except the next OnEnable, so the child keeps moving for as
			// long as the object stays active.
			if (_playing)
				target.localPosition += velocity * Time.deltaTime;
		}
	}
}
