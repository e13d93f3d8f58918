/*
 * Throws pooled FlyingGameObjects from one object to another at a constant speed measured in
 * unscaled time. throwParticle claims a free pool entry, records the targets and timing, and
 * queues the entry in activeObjects. If no entry is free, the throw is dropped with a log message.
 * Update waits out each entry's delay, then moves it toward the end object. On arrival the entry
 * lingers for its waitForDeath, after which it is deactivated, returned to the pool and a sound
 * plays.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Just for throwing objects from point A to B...
 */
 
public class GameObjectThrower : MonoBehaviour {
	public delegate void ParticleDone();

	public FlyingGameObject[] particlePool;
	private List<FlyingGameObject> activeObjects = new List<FlyingGameObject>();
	public AudioClip bananaSound;
	/// <summary>
	/// Returns the first free entry, marked used, with its timer reset to 0. It returns null when
	/// every entry is in use.
	/// </summary>
	private FlyingGameObject getUnusedParticle() {
		for(int c = 0; c < particlePool.Length; c++) {
			FlyingGameObject obj = particlePool[c];
			if(!obj.used) {
				obj.used = true;
				obj.timeCounter = 0;
				return obj;
			}
		}
		return null;
	}
	
	public void throwParticle(GameObject from, GameObject to, float timeInSeconds, float waitInSeconds = 0) {
		FlyingGameObject particle = getUnusedParticle();

		if(particle != null) {
			particle.startingObject = from;
			particle.endObject = to;

			particle.startingPos = from.transform.position;
			particle.endPos = to.transform.position;

			particle.timeInSeconds = timeInSeconds;
			particle.waitInSeconds = waitInSeconds;
			
			particle.resetPosition();

			// System.Random.Next's upper bound is exclusive, so the tilt ranges from -15 to 15
			// degrees; one shared generator gives each throw its own tilt.
			particle.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ThreadSafeRandom.ThisThreadsRandom.Next(-15, 16)));
			activeObjects.Add(particle);
		} else {
			Debug.Log("BananaThrower: NOT ENOUGH BANANAS IN POOL");
		}
	}

	void Update(){
		// Walks the list backwards so that removing an entry inside the loop does not skip the
		// next one.
		for(int c = activeObjects.Count - 1; c >= 0; c--) {
			FlyingGameObject particle = activeObjects[c];
			// Arrived once within 0.02 of the target on both axes, from whichever side it comes.
			if(Mathf.Abs(particle.endPos.x - particle.getCurrentPosition().x) <= 0.02f && Mathf.Abs(particle.endPos.y - particle.getCurrentPosition().y) <= 0.02f) {
				// The release happens only once waitForDeath drops below zero. Until then the
				// sprite is hidden and held exactly at the end point.
				if(particle.waitForDeath < 0) {
					particle.setActive(false);
					particle.used = false;
					activeObjects.Remove(particle);
					Singleton<SoundManager>.Instance.playSound(bananaSound);
				} else {
					particle.waitForDeath -= Time.unscaledDeltaTime;
					particle.setBananaActive(false);
					particle.transform.position = particle.endPos;
				}
			} 
			// While not at its final destination
			else {

				// The frame that advances the counter does not move the entry. With a delay of 0,
				// movement starts on the second Update after the throw.
				if(particle.waitInSeconds < particle.timeCounter) {

					if(!particle.isActive()) {
						particle.setActive(true);

						// Both points are read again here, so targets that moved during the delay
						// are followed.
						particle.startingPos =particle.startingObject.transform.position;
						particle.endPos = particle.endObject.transform.position;

						particle.resetPosition();
					}

					float xDiff = particle.endPos.x - particle.startingPos.x;
					float yDiff = particle.endPos.y - particle.startingPos.y;

					// Handle then frame rate
					float xSpeed = (xDiff / particle.timeInSeconds) * Time.unscaledDeltaTime;
					float ySpeed = (yDiff / particle.timeInSeconds) * Time.unscaledDeltaTime;

					// to avoid passing the object
					bool shouldSubtractX = particle.endPos.x < particle.startingPos.x;
					bool shouldAddY = particle.endPos.y > particle.startingPos.y;

					Vector3 posWeNeed = particle.getCurrentPosition();
					
					// A step that would pass the end point is cut to land exactly on it, so the
					// 0.02 arrival check above is met.
					if((shouldSubtractX && posWeNeed.x + xSpeed < particle.endPos.x) || (!shouldSubtractX && posWeNeed.x + xSpeed > particle.endPos.x)) {
						xSpeed = particle.endPos.x - posWeNeed.x;
					}

					if((shouldAddY && posWeNeed.y + ySpeed > particle.endPos.y) || (!shouldAddY && posWeNeed.y + ySpeed < particle.endPos.y)) {
						ySpeed = particle.endPos.y - posWeNeed.y;
					}

					particle.movePosition(xSpeed, ySpeed);

				} else {
					particle.timeCounter += Time.unscaledDeltaTime;
				}
			}
		}
	}
}
