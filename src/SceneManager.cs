/*
 * Streams level scenes ahead of the camera and recycles those left behind. onAwake indexes the
 * scene prefabs by area, difficulty and category. On each game update, updateScenes removes scenes
 * whose right edge has passed the camera's left edge. It then calls addRandomScene until the
 * current area's content reaches past the camera's right edge; addRandomScene picks a prefab, and
 * addScene places a pooled or new copy at a running x position. The difficulty row, the cycle
 * count, the pipe and cave flags and the animal counter are shared state, changed by these calls
 * and by the GameLogic reset and area-switch events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{
	/// <summary>
	/// Number of difficulty levels. It sizes the distance table and its cumulative copy, and the
	/// level index is clamped to one less than it.
	/// </summary>
	const int TERCIARY_DIFFICULTY_LEVELS = 5;
	const int MAX_TERCIARY_SECTIONS = 10;
	/// <summary>
	/// Rows that must finish, counted by _cyclesCount, before the jungle pipe/cave path in
	/// addRandomScene runs. checkIfAnimalAppears only spawns while fewer than this many have
	/// finished.
	/// </summary>
	const int NUMBER_OF_CYCLES = 2;
	/// <summary>
	/// Meters, from GameStats.getMeters, that gate entrance rules. Below it the forced jungle pick
	/// is a cave, and random picks from 50 up to it reject pipes. Above it, caves and pipes
	/// alternate.
	/// </summary>
	const int PIPE_RESTRICTION_DISTANCE = 400;

	public GameObject startObjects;
	public GameObject startBarrel1;
	public GameObject startBarrel2;
	public GameObject scenesPrefab;

	/// <summary>
	/// Scenes currently placed, in insertion order. Loops over it run backwards because removeScene
	/// deletes from it.
	/// </summary>
	public List<BKScene> activeSceneList = new List<BKScene>();

	/// <summary>
	/// Parent object for the pooled scene copies made in addScene.
	/// </summary>
	private GameObject _sceneFolder;
	private GameObject activeSceneFolder;
	private float currentXPos;

	/// <summary>
	/// Row of _terciaryDifficulties in use. It only rises, in updateScenes, until a full reset or a
	/// beach/jungle switch restores it.
	/// </summary>
	private int _currentTerciaryLevel;
	/// <summary>
	/// Position within the current row. The value at this index is the next difficulty requested,
	/// and reaching the -1 entry wraps the index to 0.
	/// </summary>
	private int _currentTerciarySectionIndex;
	/// <summary>
	/// Rows finished since the last cave or pipe scene, the last reset, or the last non-jungle
	/// random pick.
	/// </summary>
	private int _cyclesCount;
	private int _currentCategory = BKSceneCategory.TERCIARY;
	/// <summary>
	/// Counter that cycles 0,1,2 (0,1 underwater), and an animal spawns only when it is 0. Setting
	/// it to 1 skips the next chance.
	/// </summary>
	private int _canAppearAnimal;

	/// <summary>
	/// Alternation flags for entrance scenes. Past PIPE_RESTRICTION_DISTANCE, addScene flips them
	/// so that a cave is followed by a pipe and a pipe by a cave.
	/// </summary>
	private bool _canCaveAppear = true;
	private bool _canPipeAppear = true;
	private BKScene.eEntrance _lastEntrance = BKScene.eEntrance.NONE;

	/// <summary>
	/// Meters to spend at each level, where the huge last value holds the top level. onAwake sums
	/// them into thresholds 300, 600, 1000, 1500 and 10001499.
	/// </summary>
	private int[] _terciaryDifficultyData = new int[TERCIARY_DIFFICULTY_LEVELS] { 300, 300, 400, 500, 9999999 };
	private int[] _absoluteCurrentTerciaryDifficultyData = new int[TERCIARY_DIFFICULTY_LEVELS];
	/// <summary>
	/// Each row lists the difficulties to request in order and ends in a -1 sentinel. For example,
	/// level 0 requests 0, 1, 2 and then wraps.
	/// </summary>
	private int[][] _terciaryDifficulties = new int[][] { 
		new int[] {0,1,2,-1}, 
		new int[] {0,1,2,3,-1},
		new int[] {0,1,2,3,3,-1}, 
		new int[] {0,1,2,3,3,4,-1},
		new int[] {0,1,3,3,4,4,-1}};

	/// <summary>
	/// Prefab lists keyed by area, difficulty and category, filled once in onAwake. Every
	/// combination addRandomScene asks for must exist, because the indexer throws on a missing key.
	/// </summary>
	private Dictionary<compKey, List<GameObject>> scenesDict = new Dictionary<compKey, List<GameObject>>();
	/// <summary>
	/// Copies made by addScene, keyed by prefab index. A copy whose inUse is false is reused before
	/// a new one is instantiated.
	/// </summary>
	private Dictionary<int, List<BKScene>> scenesPool = new Dictionary<int, List<BKScene>>();

	public BKScene lastScene { get; private set; }

	public float lastSceneX { get; private set; }

	public delegate void newScene(BKScene scene);

	/// <summary>
	/// Invoked with each scene addRandomScene places, after it has been positioned.
	/// </summary>
	public static newScene onNewScene;

	/// <summary>
	/// Key for scenesDict. As a struct with value fields, equal field values find the same list.
	/// </summary>
	private struct compKey
	{
		public eArea area;
		public int difficulty;
		public int category;
	}

	[HideInInspector]
	public int activeTemples;

	/// <summary>
	/// World x of the next piranha while in the toucan category. It is 0 after a reset, so the
	/// first no-platform scene starts a fresh spacing.
	/// </summary>
	private float _nextPiranhaPosition;

	/// <summary>
	/// Tracks whether updateScenes is subscribed, so enableUpdate and disableUpdate never subscribe
	/// it twice.
	/// </summary>
	private bool _updateEnabled;

	/// <summary>
	/// Deactivates each prefab child of scenesPrefab so that only copies appear in play, and builds
	/// scenesDict from them. It also finds or creates the folder objects and computes the
	/// cumulative distance thresholds.
	/// </summary>
	protected override void onAwake()
	{
		//creamos el diccionario por area, por dificultad y por categoria para buscar escenas más rápido.
		Transform t = scenesPrefab.transform;
		foreach (Transform obj in t)
		{
			obj.gameObject.SetActive(false);
			BKScene scene = obj.gameObject.GetComponent<BKScene>();
			compKey key;
			key.area = scene.area;
			key.difficulty = scene.difficulty;
			key.category = scene.category;
			if (scenesDict.ContainsKey(key) == false)
			{
				scenesDict.Add(key, new List<GameObject>());
			}
			scenesDict[key].Add(obj.gameObject);
		}

		//Scenes Folder
		_sceneFolder = GameObject.Find("scenes");
		if (!_sceneFolder)
		{
			_sceneFolder = new GameObject();
			_sceneFolder.name = "scenes";
			_sceneFolder.transform.position = Vector3.zero;
		}

		//Active Scenes Folder
		activeSceneFolder = GameObject.Find("activeScenes");
		if (!activeSceneFolder)
		{
			activeSceneFolder = new GameObject();
			activeSceneFolder.name = "activeScenes";
			activeSceneFolder.transform.position = Vector3.zero;
		}

		//Tercery Difficulty
		for (int i = 0; i < TERCIARY_DIFFICULTY_LEVELS; i++)
		{
			// Running sum, so entry i holds the total meters for levels 0..i; for example, 300
			// becomes 300+300=600.
			_absoluteCurrentTerciaryDifficultyData[i] = _terciaryDifficultyData[i];
			if (i > 0)
			{
				_absoluteCurrentTerciaryDifficultyData[i] += _absoluteCurrentTerciaryDifficultyData[i - 1];
			}
		}
	}

	/// <summary>
	/// OnDisable removes the same four handlers, so a disabled manager stops building scenes.
	/// </summary>
	private void OnEnable()
	{
		GameLogic.onGameUpdate += updateScenes;
		GameLogic.onLateGameReset += resetScenes;
		GameLogic.onStartSwitchArea += onStartSwitchArea;
		GameLogic.onSwitchArea += onSwitchArea;
		_updateEnabled = true;
	}

	private void OnDisable()
	{
		GameLogic.onGameUpdate -= updateScenes;
		GameLogic.onLateGameReset -= resetScenes;
		GameLogic.onStartSwitchArea -= onStartSwitchArea;
		GameLogic.onSwitchArea -= onSwitchArea;
		_updateEnabled = false;
	}

	/// <summary>
	/// A full reset restores the start props and difficulty. A partial reset, used on beach/jungle
	/// switches, hides the start props and keeps the level. Both remove every active scene and
	/// restart from a rest scene near the character.
	/// </summary>
	private void resetScenes(bool fullReset = true)
	{
		_currentCategory = BKSceneCategory.TERCIARY;
		_canAppearAnimal = 0;

		if (fullReset)
		{
			startObjects.SetActive(true);
			startBarrel1.GetComponent<BKObject>().reset();
			startBarrel2.GetComponent<BKObject>().reset();
			//Tercery Difficulty
			_currentTerciaryLevel = 0;
			_currentTerciarySectionIndex = 0;
		}
		else
		{
			startObjects.SetActive(false);
		}

		// Runs backwards because removeScene removes from activeSceneList.
		for (int i = activeSceneList.Count - 1; i >= 0; i--)
		{
			BKScene scene = activeSceneList[i];
			removeScene(scene);
		}

		activeSceneList.Clear();

		_canCaveAppear = true;
		_canPipeAppear = true;
		_lastEntrance = BKScene.eEntrance.NONE;

		_cyclesCount = 0;

		// The rest scene starts 4 units left of the character, and updateScenes fills in new
		// scenes from its end.
		addRestScenes();

		_nextPiranhaPosition = 0f;

	}

	private void updateScenes()
	{
		float cameraLeft = Singleton<BKCamera>.Instance.cameraLeft;
		// Starting at the camera's left edge means that an empty list, or one holding only scenes
		// of another area, fills from that edge.
		float nextScenePos = cameraLeft;

		for (int i = activeSceneList.Count - 1; i >= 0; i--)
		{
			BKScene scene = activeSceneList[i];
			float x = scene.transform.position.x;
			// The scene's x is its start plus minX (see addScene), so this is start plus maxX,
			// which is its right edge.
			float rightSide = x + scene.maxX - scene.minX;
			if (rightSide < cameraLeft)
			{
				removeScene(scene);
			}
			else
			{
				// Scenes of another area are still culled, but they do not push the fill point
				// forward.
				if (scene.area == Singleton<GameLogic>.Instance.currentAreaType)
				{
					if (rightSide > nextScenePos)
					{
						nextScenePos = rightSide;
					}
				}
			}

		}

		// Fills one unit past the right edge, so a scene exists before it scrolls into view.
		float cameraRight = (Singleton<BKCamera>.Instance.cameraRight + 1.0f);
		while (nextScenePos < cameraRight)
		{
			addRandomScene(_currentCategory, ref nextScenePos);
			// A spawned animal keeps the index at 0, so the next scene reuses that difficulty.
			if (!checkIfAnimalAppears())
			{
				_currentTerciarySectionIndex++;
			}

			//Pasamos a la siguiente dificultad?
			if (_terciaryDifficulties[_currentTerciaryLevel][_currentTerciarySectionIndex] == -1)
			{
				_currentTerciarySectionIndex = 0;
				_cyclesCount++;
				if (GameStats.getMeters() >= _absoluteCurrentTerciaryDifficultyData[_currentTerciaryLevel])
				{
					_currentTerciaryLevel = Mathf.Min(_currentTerciaryLevel + 1, (_terciaryDifficultyData.Length - 1));
				}
			}
		}
	}

	/// <summary>
	/// Picks a prefab for the current area and the given category, places a copy at pos (advancing
	/// pos), and fires onNewScene. A diff of -1 means the current row's value is used. While
	/// _currentCategory is 21, the difficulty comes from CanopyManager instead.
	/// </summary>
	public GameObject addRandomScene(int category, ref float pos, int diff = -1, bool addToActiveScenes = true)
	{
		int nextDiff = diff;
		//Difficulty
		if (_currentCategory == 21)
		{
			nextDiff = Singleton<CanopyManager>.Instance.getCurrentDifficulty();
		}
		else if (diff == -1)
		{
			nextDiff = _terciaryDifficulties[_currentTerciaryLevel][_currentTerciarySectionIndex];
		}

		compKey key;
		key.area = Singleton<GameLogic>.Instance.currentAreaType;
		key.difficulty = nextDiff;
		key.category = category;

		List<GameObject> scenes = scenesDict[key];
		if (scenes.Count == 0)
		{
			Debug.LogError("no scene chosen for area " + Singleton<GameLogic>.Instance.currentAreaType.ToString() + " diff: " + nextDiff + " cat: " + category);
			Debug.Break();
		}

		GameObject obj = null;

		//Elegimos una escena
		if (_cyclesCount >= NUMBER_OF_CYCLES && Singleton<GameLogic>.Instance.currentAreaType == eArea.JUNGLE && nextDiff == 1 && _currentCategory == BKSceneCategory.TERCIARY)
		{
			if (GameStats.getMeters() < PIPE_RESTRICTION_DISTANCE)
			{
				obj = selectScene(ref scenes, BKScene.eEntrance.CAVE);
			}
			else
			{
				if (_canPipeAppear == true)
				{
					obj = selectScene(ref scenes, BKScene.eEntrance.PIPE);
				}
				else if (_canCaveAppear == true)
				{
					obj = selectScene(ref scenes, BKScene.eEntrance.CAVE);
				}
			}
		}
		else
		{
			// Retries random picks until isNotValidScene accepts one, so the list must hold at
			// least one acceptable prefab.
			do
			{
				obj = scenes[UnityEngine.Random.Range(0, scenes.Count)];
			} while (isNotValidScene(obj));
		}

		GameObject instantiatedScene = addScene(obj, ref pos, addToActiveScenes);
		BKScene scene = instantiatedScene.GetComponent<BKScene>();
		if (onNewScene != null)
			onNewScene(scene);

		// In the toucan category, noPlatform scenes get piranhas spaced by getNextPiranhaDistance.
		// The spacing carries across consecutive such scenes, and restarts from a scene's start
		// when the previous position lies before it.
		if (Singleton<SceneManager>.Instance.onToucanCategory())
		{
			if (scene.noPlatforms == true)
			{
				float x = scene.transform.position.x;
				float minX = scene.minX;
				float maxX = scene.maxX;
				// Same math as updateScenes: initX is the placement pos and lastX is the right
				// edge.
				float initX = x - minX;
				float lastX = initX + maxX;

				if (_nextPiranhaPosition < initX)
				{
					_nextPiranhaPosition = initX + getNextPiranhaDistance();
				}
				while (_nextPiranhaPosition < lastX)
				{
					PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, new Vector3(_nextPiranhaPosition, Singleton<GameLogic>.Instance.currentYoffset - 0.1f, 0f), true);
					_nextPiranhaPosition += getNextPiranhaDistance();
				}

			}
		}

		return instantiatedScene;
	}

	/// <summary>
	/// Offsets the copy by minX so that its left edge lands at pos, then advances pos by maxX. For
	/// example, with pos 10, minX 2 and maxX 20, the copy sits at x 12 and pos becomes 30.
	/// </summary>
	public GameObject addScene(GameObject scene, ref float pos, bool addToActiveScenes = true)
	{
		BKScene scenePrefab = scene.GetComponent<BKScene>();
		BKScene instantiatedScene = null;
		// The first request for an index only creates its pool, so the copy is instantiated below.
		if (scenesPool.ContainsKey(scenePrefab.index) == false)
		{
			scenesPool.Add(scenePrefab.index, new List<BKScene>());
		}
		else
		{
			List<BKScene> prefabPool = scenesPool[scenePrefab.index];
			for (int i = 0; i < prefabPool.Count; i++)
			{
				if (!prefabPool[i].inUse)
				{
					instantiatedScene = prefabPool[i];
					instantiatedScene.inUse = true;
					break;
				}
			}
		}

		if (instantiatedScene == null)
		{
			GameObject instantiatedGameObject = Instantiate(scene) as GameObject;
			instantiatedScene = instantiatedGameObject.GetComponent<BKScene>();
			instantiatedScene.transform.parent = _sceneFolder.transform;
			instantiatedScene.inUse = true;
			scenesPool[scenePrefab.index].Add(instantiatedScene);
		}

		float prefabOffset = scenePrefab.minX;
		Vector3 scenePos = Vector3.zero;
		scenePos.x = pos + prefabOffset;
		scenePos.y = Singleton<GameLogic>.Instance.currentYoffset;
		instantiatedScene.transform.position = scenePos;
		instantiatedScene.Activate();

		float prefabSize = scenePrefab.maxX;
		// Scenes need a positive maxX; otherwise pos would not advance and the fill loop in
		// updateScenes would not end.
		if (prefabSize <= 0.0f)
		{
			Debug.LogError("Scene with size 0!");
			Debug.Break();
		}
		pos += prefabSize;

		lastScene = instantiatedScene;
		lastSceneX = pos;

		if (addToActiveScenes)
		{
			activeSceneList.Add(instantiatedScene);
		}

		//Cave & Pipe
		if (instantiatedScene.entrance == BKScene.eEntrance.CAVE || instantiatedScene.entrance == BKScene.eEntrance.PIPE)
		{
			_cyclesCount = 0;
			_lastEntrance = instantiatedScene.entrance;
		}

		// Past the restriction distance, the last entrance blocks its own kind, so the next
		// entrance scene is the other kind.
		if (GameStats.getMeters() > PIPE_RESTRICTION_DISTANCE)
		{
			if (_lastEntrance == BKScene.eEntrance.CAVE)
			{
				_canPipeAppear = true;
				_canCaveAppear = false;
			}
			else if (_lastEntrance == BKScene.eEntrance.PIPE)
			{
				_canPipeAppear = false;
				_canCaveAppear = true;
			}
		}

		return instantiatedScene.gameObject;

	}

	private GameObject addRestScenes(bool isSwitchingArea = false)
	{
		float mainCharX = Singleton<GameLogic>.Instance.mainCharTransform.position.x;
		float startX = mainCharX - 4.0f;
		return addRestScenesWithPos(ref startX, isSwitchingArea);
	}

	/// <summary>
	/// Rest scenes are fresh copies marked isClone, so removeScene destroys them instead of pooling
	/// them. Unlike addScene, there is no minX offset, lastSceneX records the start, and neither
	/// the entrance state nor onNewScene is touched.
	/// </summary>
	private GameObject addRestScenesWithPos(ref float startX, bool isSwitchingArea = false)
	{
		GameObject restScene = Instantiate(Singleton<GameLogic>.Instance.activeArea.getRestScene(isSwitchingArea)) as GameObject;
		BKScene restBKScene = restScene.GetComponent<BKScene>();
		restBKScene.isClone = true;
		activeSceneList.Add(restBKScene);
		restScene.transform.position = new Vector3(startX, Singleton<GameLogic>.Instance.currentYoffset, 0f);
		restBKScene.Activate();

		float prefabSize = restBKScene.maxX;

		lastSceneX = startX;
		lastScene = restBKScene;

		startX += prefabSize;

		return restScene;
	}

	/// <summary>
	/// Appends two rest scenes starting at lastSceneX plus lastScene.maxX. The first call advances
	/// startX for the second.
	/// </summary>
	public void addExtraRestScenes()
	{
        float startX = lastSceneX + lastScene.maxX;
        addRestScenesWithPos(ref startX);
        addRestScenesWithPos(ref startX);
	}

	/// <summary>
	/// Spawns only at a row start (index 0), before NUMBER_OF_CYCLES rows, outside TREE_TOP, past
	/// animalAppearDistance, and while the character is not on an animal. Each qualifying call
	/// advances the counter, and a spawn occurs only at 0: the sequence is 0 (spawn), 1, 2, then 3
	/// resets to 0. That is one call in three, or one in two underwater.
	/// </summary>
	private bool checkIfAnimalAppears()
	{
		bool animalAppeard = false;
		//si ya llegamos a la distancia para que aparezac el animal
		if (_currentTerciarySectionIndex == 0 && _cyclesCount < NUMBER_OF_CYCLES && Singleton<GameLogic>.Instance.activeArea.type != eArea.TREE_TOP)
		{
			if (GameStats.getMeters() >= Singleton<GameLogic>.Instance.activeArea.animalAppearDistance && !Singleton<GameLogic>.Instance.mainChar.isOnAnimal())
			{
				if (_canAppearAnimal == 0)
				{
					float newX = 0f;

					if (Singleton<GameLogic>.Instance.mainChar.isTackling())
					{
						newX = lastScene.transform.position.x + 1f;
					}
					else
					{
						newX = lastScene.transform.position.x - 2f;
					}

					// Pushed at least 0.4 past the camera's right edge so that the animal appears
					// off screen.
					newX = Mathf.Max(newX, (Singleton<BKCamera>.Instance.cameraRight + 0.4f));
					Vector3 position = new Vector3(newX, Singleton<GameLogic>.Instance.currentYoffset + Singleton<GameLogic>.Instance.activeArea.getAnimalHeight(), 0);

					PoolManager.Instance.spawnObject(Singleton<GameLogic>.Instance.activeArea.animal, position, true);
					animalAppeard = true;
				}
				_canAppearAnimal++;
				if (_canAppearAnimal > 2 || (Singleton<GameLogic>.Instance.currentAreaType == eArea.UNDERWATER && _canAppearAnimal > 1))
				{
					_canAppearAnimal = 0;
				}
			}
		}

		return animalAppeard;
	}

	/// <summary>
	/// Switches to the animal category and drops scenes not yet on screen. Index 1 is set after
	/// clearOffscreenScenes, which zeroes it.
	/// </summary>
	public void onAnimalGrabbed()
	{
		//siwtchear a la categoria de el mapeo que le corresponde a la medida.
		_currentCategory = Singleton<GameLogic>.Instance.activeArea.animalCategory;
		clearOffscreenScenes();
		_currentTerciarySectionIndex = 1;
	}

	/// <summary>
	/// Same switch as onAnimalGrabbed but without clearing, so scenes already placed remain.
	/// </summary>
	public void onSnakeGrabbed()
	{
		_currentCategory = Singleton<GameLogic>.Instance.activeArea.animalCategory;
		_currentTerciarySectionIndex = 0;
	}

	/// <summary>
	/// Back to TERCIARY, with two safe-zone scenes placed after the visible content.
	/// </summary>
	public void onAnimalEnd()
	{
		_currentCategory = BKSceneCategory.TERCIARY;
		clearOffscreenScenes(false, 2);
	}

	public void onTurtleEnd()
	{
		_currentCategory = BKSceneCategory.TERCIARY;
		clearOffscreenScenes();
		// Skips the next animal chance.
		_canAppearAnimal = 1;
	}

	public bool onToucanCategory()
	{
		return (_currentCategory == 10);
	}

	/// <summary>
	/// Scenes that end left of the camera's right edge stay, and scenes starting past it are
	/// removed along with their platforms. A scene crossing the edge clears its own offscreen
	/// objects and returns an x used as the new fill point. Safe-zone scenes and a rest scene are
	/// then appended from that point.
	/// </summary>
	public void clearOffscreenScenes(bool addExtraRest = false, int safeZoneParts = 0)
	{
		float cameraRight = Singleton<BKCamera>.Instance.cameraRight;
		_currentTerciarySectionIndex = 0;
		float lastOffsetX = cameraRight;

		for (int i = activeSceneList.Count - 1; i >= 0; i--)
		{
			BKScene scene = activeSceneList[i];
			float x = scene.transform.position.x;
			float minX = scene.minX;
			float maxX = scene.maxX;
			float initX = x - minX;
			float lastX = initX + maxX;

			if (lastX < cameraRight)
			{
				continue;
			}
			else if (initX > cameraRight)
			{
				scene.clearAllPlatforms();
				removeScene(scene);
			}
			else
			{
				float offsetX = scene.clearOffscreenObjects();
				if (offsetX > lastOffsetX)
				{
					lastOffsetX = offsetX;
				}
			}
		}

		if (safeZoneParts > 0 && Singleton<GameLogic>.Instance.currentAreaType != eArea.TREE_TOP)
		{
			float offSetX = lastOffsetX;
			for (int i = 0; i < safeZoneParts; i++)
			{
				// Each safe-zone scene uses the row's first difficulty; afterwards, index 1
				// continues the row.
				_currentTerciarySectionIndex = 0;
				addRandomScene(BKSceneCategory.TERCIARY, ref offSetX);
			}
			_currentTerciarySectionIndex = 1;
		}

		if (addExtraRest)
			addRestScenesWithPos(ref lastOffsetX);

	}

	/// <summary>
	/// Entering CAVE, UNDERWATER or TREE_TOP clears upcoming scenes and adds a rest scene at the
	/// cleared point.
	/// </summary>
	void onStartSwitchArea(eArea area)
	{
		//quitamos las escenas
		if (area == eArea.CAVE || area == eArea.UNDERWATER || area == eArea.TREE_TOP)
		{
			clearOffscreenScenes(true);
		}
	}

	/// <summary>
	/// Removes active scenes whose area differs from the previous area's. Beach/jungle switches
	/// then do a partial reset, while other switches add the new area's rest scene.
	/// </summary>
	void onSwitchArea(eArea area)
	{
		//dependiendo de el area metemos una escena de "descanso"
		Area prevArea = Singleton<GameLogic>.Instance.previousArea;
		if (prevArea != null)
		{
			for (int i = activeSceneList.Count - 1; i >= 0; i--)
			{
				BKScene bkscene = activeSceneList[i];
				if (bkscene.area != prevArea.type)
				{
					bkscene.clearAllPlatforms();
					removeScene(bkscene);
				}
			}
		}

		if (prevArea != null && (prevArea.type == eArea.BEACH || prevArea.type == eArea.JUNGLE) &&
			(area == eArea.BEACH || area == eArea.JUNGLE))
		{
			resetScenes(false);
			if (Singleton<GameLogic>.Instance.isGameRunning())
			{
				// Beach and jungle each keep their own level: the outgoing level is stored on the
				// previous area, and the incoming one is restored.
				prevArea.areaTerciaryLevel = _currentTerciaryLevel;
				_currentTerciaryLevel = Singleton<GameLogic>.Instance.activeArea.areaTerciaryLevel;
			}
		}
		else
		{
			addRestScenes(true);
		}


		if (GameStats.getMeters() > Singleton<GameLogic>.Instance.activeArea.animalAppearDistance)
		{
			// Past the new area's animal distance, the counter starts at 1 so that the first
			// chance is skipped.
			_canAppearAnimal = 1;
		}
		//INIT NEW AREA WITH EASIER SCENES
		_currentTerciarySectionIndex = 0;
		_currentCategory = (Singleton<GameLogic>.Instance.currentAreaType == eArea.TREE_TOP) ? 12 : BKSceneCategory.TERCIARY;
		Singleton<GameLogic>.Instance.activeArea.onAreaSwitch();

	}

	public void disableUpdate()
	{
		if (_updateEnabled == true)
		{
			GameLogic.onGameUpdate -= updateScenes;
			_updateEnabled = false;
		}
	}

	/// <summary>
	/// The flag prevents a second subscription, which would run updateScenes twice per update.
	/// </summary>
	public void enableUpdate()
	{
		if (_updateEnabled == false)
		{
			GameLogic.onGameUpdate += updateScenes;
			_updateEnabled = true;
		}
	}

	/// <summary>
	/// Rejects caves when they are blocked, and pipes when they are blocked or when meters lie in
	/// [50, PIPE_RESTRICTION_DISTANCE). Outside the jungle, every check also zeroes _cyclesCount.
	/// </summary>
	private bool isNotValidScene(GameObject scene)
	{
		bool notValid = false;
		BKScene s = scene.GetComponent<BKScene>();
		if (!_canCaveAppear && s.entrance == BKScene.eEntrance.CAVE)
		{
			notValid = true;
		}
		else if (!_canPipeAppear ||
			(GameStats.getMeters() >= 50 && GameStats.getMeters() < PIPE_RESTRICTION_DISTANCE))
		{
			if (s.entrance == BKScene.eEntrance.PIPE)
			{
				notValid = true;
			}
		}

		if (Singleton<GameLogic>.Instance.currentAreaType != eArea.JUNGLE)
		{
			_cyclesCount = 0;
		}

		return notValid;
	}

	/// <summary>
	/// Shuffles scenesDict's own list and returns the first prefab with the wanted entrance, or
	/// null if none has it.
	/// </summary>
	private GameObject selectScene(ref List<GameObject> scenes, BKScene.eEntrance entrance)
	{
		scenes.Shuffle();
		for (int i = 0; i < scenes.Count; i++)
		{
			BKScene bkScene = scenes[i].GetComponent<BKScene>();
			if (bkScene.entrance == entrance)
			{
				return scenes[i];
			}
		}
		Debug.LogWarning("cant find pipe or cave scene!");
		return null;
	}

	private GameObject selectSceneWithIndex(ref List<GameObject> scenes, int index)
	{
		scenes.Shuffle();
		for (int i = 0; i < scenes.Count; i++)
		{
			BKScene bkScene = scenes[i].GetComponent<BKScene>();
			if (bkScene.index == index)
			{
				return scenes[i];
			}
		}
		Debug.LogWarning("cant find scene with index " + index);
		return null;
	}

	private float getNextPiranhaDistance()
	{
		// Spacing that shrinks with distance. At 0 m: 12*30=360, giving 360..539 and a result of
		// 7.2..10.78. At 1000 m: 7*30=210, giving 4.2..6.28. At 2000 m: 60 is raised to 100,
		// giving 2.0..2.98.
		int distn = (int)((-5.333f / 1000f) * GameStats.getMeters() + 12.666f);
		distn *= 30;
		distn = Mathf.Max(100, distn);
		int max = (int)(distn * 1.5f);
		int interm = UnityEngine.Random.Range(distn, max);
		return (interm * 2f) * 0.01f;
	}

	/// <summary>
	/// Clones are destroyed. Pooled copies are freed, have their collider list reset, and are
	/// hidden so that addScene can reuse them.
	/// </summary>
	public void removeScene(BKScene scene)
	{
		activeSceneList.Remove(scene);

		if (scene.isClone)
		{
			Destroy(scene.gameObject);
		}
		else
		{
			scene.inUse = false;
			scene.resetColliderList();
			scene.gameObject.SetActive(false);
		}
	}
}
