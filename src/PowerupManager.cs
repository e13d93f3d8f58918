/*
 * Holds per-run power-up state: the magnet timer, the water bounce and banana dash flags, the
 * banana multiplier, the countdowns that pace magnet and rainbow banana spawns, rocket spacing by
 * distance, and a power dash meter. While enabled it listens to GameLogic events. Each reset
 * re-rolls the countdowns, a full reset also clears the dash meter and the golden heart price, and
 * the start of play spends stored one-shot items from the profile. Each canShow call for magnet
 * and rainbow banana advances its countdown, so every call counts as one spawn opportunity.
 */
using System;
using UnityEngine;

public class PowerupManager : Singleton<PowerupManager>
{
  private const int NEXT_ROCKET = 400;
  public const float MAGNET_DURATION = 10f;
  /// <summary>
  /// Each banana adds 1/11 to the dash meter, so 11 bananas fill it to 1.
  /// </summary>
  private const float POWER_DASH_REQUIRED_BANANAS = 11f;
  [SerializeField]
  private bool _waterBounce;
  [SerializeField]
  private bool _bananaDash;
  [SerializeField]
  private int _nextMagnetRemaining;
  [SerializeField]
  private int _nextRainbowBananaRemaining;
  private int _lastRocketMeters;
  [SerializeField]
  private float _magnetTime;
  private float _tackleProgressBarValue;
  private bool _forceRocket;
  private int _golderHeartsNeeded = 1;
  private int _powerUpBananaMultiplier = 1;

  public int getPowerUpBananaMultiplier()
  {
    return _powerUpBananaMultiplier;
  }

  public bool hasWaterBounce()
  {
    return _waterBounce;
  }

  public bool hasBananaDash()
  {
    return _bananaDash;
  }

  private void OnEnable()
  {
    GameLogic.onGameReset += onGameReset;
    GameLogic.onStartRunning += onStartRunning;
    GameLogic.onStartPlaying += onStartPlaying;
    GameLogic.onGameUpdate += onGameUpdate;
  }

  private void OnDisable()
  {
    GameLogic.onGameReset -= onGameReset;
    GameLogic.onStartRunning -= onStartRunning;
    GameLogic.onStartPlaying -= onStartPlaying;
    GameLogic.onGameUpdate -= onGameUpdate;
  }

  private void onGameUpdate()
  {
    float dt = Globals.customDt;
    // The timer keeps going below zero; isMagnetActive only tests for a value above zero.
    _magnetTime -= dt;
    if (_tackleProgressBarValue <= 0f || _tackleProgressBarValue >= 1f)
      return;
    // A partly filled meter decays in proportion to itself. At 0.5 it loses 0.5/11*0.06, about
    // 0.0027, per unit of dt. An empty or full meter is skipped, so a full meter stays ready.
    _tackleProgressBarValue -= _tackleProgressBarValue / 11f * 0.06f * dt;
  }

  private void onGameReset(bool fullreset)
  {
    _nextMagnetRemaining = nextMagnet();
    _nextRainbowBananaRemaining = nextRainbow();
    _lastRocketMeters = 0;
    _magnetTime = 0f;
    // A partial reset keeps the dash meter and the golden heart price.
    if (!fullreset)
      return;
    _golderHeartsNeeded = 1;
    _tackleProgressBarValue = 0f;
  }

  private void onStartPlaying()
  {
    checkStartPowerUps();
  }

  private void onStartRunning()
  {
    _nextMagnetRemaining = nextMagnet();
    _nextRainbowBananaRemaining = nextRainbow();
    _lastRocketMeters = 0;
    _magnetTime = 0f;
  }

  public void setNewGolderHeartsPrice()
  {
    // Each call doubles the price: 1, 2, 4, 8 and so on.
    _golderHeartsNeeded = _golderHeartsNeeded << 1;
  }

  public int getGolderHeartsNeeded()
  {
    return _golderHeartsNeeded;
  }

  public void checkStartPowerUps()
  {
    Singleton<GameLogic>.Instance.mainChar.hasExtraLives(ProfileManager.getData(ProfileData.luckyCharmItem) != 0);
    // The golden banana item and a stored double-bananas use each double the multiplier, so it
    // ends at 1, 2 or 4.
    _powerUpBananaMultiplier = 1;
    if (ProfileManager.getData(ProfileData.goldenBananaItem) != 0)
      _powerUpBananaMultiplier *= 2;
    int doubleBananas = ProfileManager.getData(ProfileData.doubleBananasUtil);
    if (doubleBananas > 0)
    {
      // One-shot items are spent and saved only when present, one per run start.
      ProfileManager.setData(ProfileData.doubleBananasUtil, doubleBananas - 1, true);
      _powerUpBananaMultiplier *= 2;
      GameStats.addValue(Stats.USED_DOUBLE_BANANA, 1);
    }
    _waterBounce = false;
    int waterBounces = ProfileManager.getData(ProfileData.waterBounceUtil);
    if (waterBounces > 0)
    {
      ProfileManager.setData(ProfileData.waterBounceUtil, waterBounces - 1, true);
      _waterBounce = true;
    }
    _bananaDash = false;
    int bananaDashes = ProfileManager.getData(ProfileData.bananaDashUtil);
    if (bananaDashes <= 0)
      return;
    ProfileManager.setData(ProfileData.bananaDashUtil, bananaDashes - 1, true);
    _bananaDash = true;
  }

  private int nextRainbow()
  {
    // The integer Range excludes its upper bound, giving -1, 0 or 1. At shop level 2 this yields 4
    // to 6 opportunities.
    return 7 - Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Rainbow_Banana) + UnityEngine.Random.Range(-1, 2);
  }

  private int nextMagnet()
  {
    // Yields 7 to 9 opportunities.
    return 8 + UnityEngine.Random.Range(-1, 2);
  }

  public bool canShowMagnet()
  {
    if (Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Magnet) > 0)
    {
      // The countdown only runs once the magnet is bought. On reaching zero it re-rolls even while
      // a magnet is active, so that spawn is skipped, not delayed.
      --_nextMagnetRemaining;
      if (_nextMagnetRemaining <= 0)
      {
        _nextMagnetRemaining = nextMagnet();
        if (!isMagnetActive())
          return true;
      }
    }
    return false;
  }

  public bool canShowRainbowBanana()
  {
    if (Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Rainbow_Banana) > 0)
    {
      --_nextRainbowBananaRemaining;
      if (_nextRainbowBananaRemaining <= 0)
      {
        _nextRainbowBananaRemaining = nextRainbow();
        return true;
      }
    }
    return false;
  }

  public bool canShowTreasureChest()
  {
    if (GameStats.getMeters() > 1000 && Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Treasure) > 0)
    {
      float chance = UnityEngine.Random.Range(0f, 100f);
      // The chance is rolled on every call past 1000 meters: 60% at level 4, 25% at other levels
      // above 0.
      if (Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Treasure) == 4)
      {
        if (chance <= 60f)
          return true;
      }
      else if (chance <= 25f)
        return true;
    }
    return false;
  }

  public bool canShowRocket()
  {
    // Rockets need both the cave and the underwater area reached at least once, counting the
    // profile plus this run, unless a rocket was forced.
    if (ProfileManager.getData(ProfileData.timesEnteredCaveTotal) + GameStats.getValue(Stats.ACCESS_CAVE) <= 0 || ProfileManager.getData(ProfileData.underwaterAccess) + GameStats.getValue(Stats.ACCESS_UNDERWATER) <= 0)
    {
      if (!_forceRocket)
        return false;
    }
    // The force flag lasts for one check only.
    _forceRocket = false;
    if (GameStats.getMeters() - _lastRocketMeters >= NEXT_ROCKET)
    {
      _lastRocketMeters = GameStats.getMeters();
      return true;
    }
    return false;
  }

  public void forceSpawnRocket(Vector3 pos)
  {
    // Setting -1000 makes the next distance check pass at any distance of 0 or more.
    _lastRocketMeters = -1000;
    _forceRocket = true;
    PoolManager.Instance.spawnObject(BKId.BEACH_ROCKET, pos, true);
  }

  public bool isMagnetActive()
  {
    return _magnetTime > 0f;
  }

  public float magnetTimeRemaining()
  {
    return _magnetTime;
  }

  public void activateMagnet()
  {
    // Duration grows with shop level: level 2 gives 10 * 3 = 30 seconds.
    _magnetTime = MAGNET_DURATION * (1 + Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Magnet));
    Singleton<GuiController>.Instance.hudShowMagnet();
  }

  public void updatePowerDashValue(int qty)
  {
    // Nothing is added while tackling or when the meter is already full. Overflow is clamped to 1.
    if (Singleton<GameLogic>.Instance.mainChar.isTackling() || _tackleProgressBarValue >= 1f)
      return;
    _tackleProgressBarValue += qty / POWER_DASH_REQUIRED_BANANAS;
    if (_tackleProgressBarValue < 1f)
      return;
    _tackleProgressBarValue = 1f;
  }

  public bool isPowerDashReady()
  {
    return _tackleProgressBarValue >= 1f;
  }

  public float getPowerDashValue()
  {
    return _tackleProgressBarValue;
  }

  public void setPowerDashValue(float value)
  {
    _tackleProgressBarValue = value;
  }

  public void setPowerDashFull()
  {
    // Adding 11/11 fills the meter, unless the character is tackling, in which case nothing
    // changes.
    updatePowerDashValue(11);
  }
}
