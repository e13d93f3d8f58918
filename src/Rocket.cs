/*
 * Rocket pickup. On init it either shows the model for the active area or removes itself from the
 * spawn list. On pick it triggers the launch animation, puts the character into the Rocket state
 * and subscribes updateRocket to GameLogic.onUpdate. Each update carries the object horizontally
 * with the character until the rocket transform reaches the camera top, then it unsubscribes and
 * restores the Normal state. onStore also unsubscribes, so a stored rocket is no longer moved.
 */
using UnityEngine;

public class Rocket : Pickup
{
    public Animator _animator;
    public ParticleSystem ps1;
    public ParticleSystem ps2;
    public ParticleSystem ps3;

    public Transform rocketTransform;

    public GameObject jungleRocket;
    public GameObject beachRocket;

    public AudioClip rocketSound;
    
    protected override void onAwake()
    {
        // All three particle systems go on the Foreground sorting layer at order 1.
        ps1.renderer.sortingLayerName = "Foreground"; 
        ps2.renderer.sortingLayerName = "Foreground"; 
        ps3.renderer.sortingLayerName = "Foreground"; 

        ps1.renderer.sortingOrder =  1;
        ps2.renderer.sortingOrder =  1;
        ps3.renderer.sortingOrder =  1;
    }
    
	public override void reset ()
	{
        // Both models are hidden first so onInit can enable only the one for the current area.
        jungleRocket.SetActive(false);
        beachRocket.SetActive(false);
        base.reset();
	}
	
    public override void onInit()
    {
        base.onInit();
        if (Singleton<PowerupManager>.Instance.canShowRocket() && !Singleton<GameLogic>.Instance.mainChar.isOnAnimal())
        {
            // Areas other than beach and jungle enable neither model.
            switch (Singleton<GameLogic>.Instance.activeArea.type)
            {
                // Each area shows its own rocket.
                case eArea.BEACH: beachRocket.SetActive(true); break;
                case eArea.JUNGLE: jungleRocket.SetActive(true); break;
            }
        }
        else
            Singleton<SpawnManager>.Instance.removeFromList(this);
    }
	
	protected override void onPick ()
	{
		// checkPick has already set _picked, so if the character is dead or riding, this rocket is
		// not offered again until the next onInit.
		if(_mainChar.isAlive() && !_mainChar.isOnCheeta() && !_mainChar.isOnAnimal())
		{
			_animator.SetTrigger(GameLogic.ActionHash);
			
			// The static event keeps calling updateRocket every game update until it is removed at
			// the camera top or in onStore.
			GameLogic.onUpdate += updateRocket;
			_mainChar.hideNormalGorilla();
			_mainChar.setPlayerState(MainCharacter.PlayerState.Rocket);
            Singleton<SoundManager>.Instance.playSound(rocketSound, true);
            GameStats.addValue(Stats.GRABBED_ROCKETS, 1);
		}
	}
	
	public override void objectUpdate()
	{
		if(!checkUpdate())
		{	
			return;
		}

	}
	private void updateRocket()
	{
		// x advances by the character's horizontal velocity times customDt, for example 5 × 0.02 =
		// 0.1 per update, keeping pace with the character. The rocket transform's height is left
		// to the animation.
		_position.x += _mainChar.horizontalVelocity * Globals.customDt;
		_cachedTransform.position = _position;

		float cameraTop = Singleton<BKCamera>.Instance.cameraBounds.max.y;

		// Once the rocket transform reaches the camera's top edge, a glow is placed at its
		// position and control returns to the character.
		if(rocketTransform.position.y >= cameraTop)
		{		
			Singleton<ObjectManager>.Instance.setGlow(rocketTransform.position);	
			GameLogic.onUpdate -= updateRocket;
			_mainChar.setPlayerState(MainCharacter.PlayerState.Normal);
		}
	}

    public override void onStore()
    {
        base.onStore();
        GameLogic.onUpdate -= updateRocket;
    }
}
