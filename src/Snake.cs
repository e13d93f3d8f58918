/*
 * A snake animal that moves at constant velocity, opens the start canopy on init and counts one
 * avoided snake once it is behind the main character.
 */
using UnityEngine;


public class Snake : Animal
{
	bool avoided;
	
	public override void onInit ()
	{
		base.onInit();
		
		Singleton<CanopyManager>.Instance.showStartCanopy(_position);
		
		avoided = false;
	}
	
	
	protected override void animalUpdate (float dt)
	{
		_position += _velocity * dt;
		_cachedTransform.position = _position;
		
		if (!avoided)
		{
			// The snake must be more than 0.8 units left of the character; the avoided flag keeps
			// the stat to one count per snake.
			if (_position.x + (0.5f + 0.3f) < Singleton<GameLogic>.Instance.mainChar.getPosition().x){
				avoided = true;
				
				GameStats.addValue(Stats.AVOIDED_SNAKES, 1);
			}
		}
	}
	
	public override void onStore()
	{
		base.onStore();
		
		// The start canopy is closed only when the animal was not picked successfully.
		if (!_pickAnimalSuccess){
			Singleton<CanopyManager>.Instance.endStartCanopy();
		}
	}
}
