/*
 * Plays the revive sequence when GameLogic raises onRebirth. A revive monkey is placed at the
 * character's x and the area's camera offset, and updateRebirth runs each update until the angel
 * falls to the top of the character's collider or past a floor below that offset. It then shows a
 * glow and swaps itself for waitForGlow. After WAIT_TIMER seconds that handler hides the effects,
 * fills the power dash and restarts the game. Each handler on GameLogic.onUpdate removes itself
 * before the next is added.
 */
using UnityEngine;


public class Rebirth : MonoBehaviour
{
	private const float WAIT_TIMER = 0.3f;
	/// <summary>
	/// How far below the area offset the angel may fall before the glow starts even if it never
	/// reaches the character; water deaths use the larger value below.
	/// </summary>
	private const float OFFSET_DIFF = 2.2f;
    private const float OFFSET_DIFF_WATER_REBIRTH = 3f;

	public GameObject reviveMonkey;
	public GameObject angel;
    public GameObject glow;

    public AudioClip rebirthSound;
    public AudioClip rebirthGlow;
	
	private float _areaOffset;
    private float _areaOffsetDiff;
	private Transform angelTransform;
	private float charTopPos;
	private float _waitTimer;
		
	void OnEnable()
	{
		GameLogic.onRebirth += startRebirth;
	}
	
	void OnDisable()
	{
		GameLogic.onRebirth -= startRebirth;
	}
	
	void startRebirth()
	{
		_areaOffset = Singleton<GameLogic>.Instance.getArea(Singleton<GameLogic>.Instance.activeArea.type).cameraOffset;
        Singleton<SoundManager>.Instance.playSound(rebirthSound, true);
		
		Vector3 reviveMonkeyPosition = reviveMonkey.transform.position;
		reviveMonkeyPosition.x = Singleton<GameLogic>.Instance.mainCharTransform.position.x;
		reviveMonkeyPosition.y = _areaOffset;
		reviveMonkey.transform.position = reviveMonkeyPosition;
		
		reviveMonkey.SetActive(true);
        reviveMonkey.GetComponent<Animator>().SetTrigger(GameLogic.ActionHash);

        if (Singleton<GameLogic>.Instance.mainChar.deathType == MainCharacter.DeathType.Water)
        {
            _areaOffsetDiff = OFFSET_DIFF_WATER_REBIRTH;
        }
        else
        {
            _areaOffsetDiff = OFFSET_DIFF;
        }
        angelTransform = angel.transform;
		// Top edge of the character's collider: its center y plus half its height.
		charTopPos = Singleton<GameLogic>.Instance.mainChar.playerCollider.transform.position.y + Singleton<GameLogic>.Instance.mainChar.playerCollider.bounds.extents.y;	
		_waitTimer = WAIT_TIMER;
		
		GameLogic.onUpdate += updateRebirth;
	}
	
	void updateRebirth()
	{
		// Example: with an area offset of 5 and a non-water death, the glow starts once the angel
		// is at or below charTopPos, or below 2.8.
		if (angelTransform.position.y <= charTopPos || angelTransform.position.y < _areaOffset - _areaOffsetDiff)
		{      
			glow.transform.position = Singleton<GameLogic>.Instance.mainCharTransform.position;
            glow.SetActive(true);
            glow.GetComponent<Animator>().SetTrigger(GameLogic.ActionHash);
			
			GameLogic.onUpdate -= updateRebirth;
			GameLogic.onUpdate += waitForGlow;

            Singleton<SoundManager>.Instance.playSound(rebirthGlow, false);
		}
	}
	
	void waitForGlow()
	{
		// Counts down with the game's custom timestep, so the wait follows the game clock.
		_waitTimer -= Globals.customDt;
		
		if (_waitTimer <= 0.0f){
			glow.SetActive(false);
			reviveMonkey.SetActive(false);
			angelTransform.transform.position = Vector3.zero;
            GameLogic.onUpdate -= waitForGlow;


            Singleton<PowerupManager>.Instance.setPowerDashFull();

			//start game
			Singleton<GuiController>.Instance.restartGame(true, false);
			Singleton<GuiController>.Instance.endRestartHud(false);
		}
	}
}
