/*
 * Maps named game events to particle effects: each public method picks a scene-assigned prefab,
 * sometimes adjusting the position from the player or from the prefab itself, and passes it to
 * addParticle. The prefab only supplies its BKParticle id; the actual instance comes from
 * ParticlePoolManager, which reuses a stored one or creates a new one.
 */
using UnityEngine;

public class ParticleManager : Singleton<ParticleManager> {
	
	public GameObject rockParticles;
	public GameObject smallrockParticles;
	public GameObject woodParticles;
	public GameObject waterSplash;
	public GameObject waterSplashSmall;
	public GameObject	jellyfish;
	public GameObject	breakGroundJungle;
	public GameObject	breakGroundBeach;
	public GameObject	deadPiranha;
	public GameObject	deadPiranhaForward;
	public GameObject 	deadCrab;
	public GameObject 	thorns;
	public GameObject 	turtleShell;
	public GameObject	shockwave;
	public GameObject	caveEntranceRocks;
	public GameObject	squid;

	public GameObject	normalBubbles;
	public GameObject	fastFallBubbles;

	public GameObject	hitParticle;

	public GameObject 	palmBananaParticle;

	public GameObject	lavaSplashSmall;
	public GameObject	lavaSplash;

	public GameObject bananaShower;

	/// <summary>
	/// Each branch shifts the spawn point right by the same amount; pig rock uses small rocks, mine
	/// trail uses wood, and every other type uses the large rock effect.
	/// </summary>
	public void Explosion(Vector3 pos, BKType type) {
		switch (type) {
		case BKType.PIG_ROCK:
			pos.x += 0.4347826f;
			addParticle(smallrockParticles, pos);
			break;
		case BKType.MINE_TRAIL:
			pos.x += 0.4347826f;
			addParticle(woodParticles, pos);
			break;
		default:
			pos.x += 0.4347826f;
			addParticle(rockParticles, pos);
			break;
		}
	}

	public void playWaterSplash() {
		// The horizontal position follows the player, the height comes from the prefab's own
		// position, and z is 0 from the two-argument constructor.
		Vector3 pos = new Vector3(GameLogic.Instance.mainCharTransform.position.x, waterSplash.transform.position.y);
		addParticle(waterSplash, pos);
	}
	
	public void playLavaSplash() {
		Vector3 pos = new Vector3(GameLogic.Instance.mainCharTransform.position.x, lavaSplash.transform.position.y);
		addParticle(lavaSplash, pos);
	}
	
	public void playLavaSplashSmall(float posX) {
		Vector3 pos = new Vector3(posX, lavaSplashSmall.transform.position.y);
		addParticle(lavaSplashSmall, pos);
	}
	
	public void playWaterSplashSmall(float posX) {
		Vector3 pos = new Vector3(posX, waterSplashSmall.transform.position.y);
		addParticle(waterSplashSmall, pos);	
	}
	public void releaseJellyfish(Vector3 pos) {
		addParticle(jellyfish, pos);
	}
	
	public void releaseSquid(Vector3 pos) {
		addParticle(squid, pos);
	}

	public void explosionGround(Vector3 pos) {
		// Only jungle and beach have a ground-break effect; in any other area nothing is spawned.
		switch(GameLogic.Instance.currentAreaType) {
		case eArea.JUNGLE:
			addParticle(breakGroundJungle, pos);
			break;
		case eArea.BEACH:
			addParticle(breakGroundBeach, pos);
			break;
		}
	}

	public void addDeadPiranha(Vector3 pos) {
		addParticle(deadPiranha, pos);
	}
	
	public void addDeadPiranhaForward(Vector3 pos) {
		addParticle(deadPiranhaForward, pos);
	}

	public void addDeadCrab(Vector3 pos) {
		addParticle(deadCrab, pos);
	}

	public void addThorns(Vector3 pos) {
		addParticle(thorns, pos);
	}

	public void addTurtleShell(Vector3 pos) {
		addParticle(turtleShell, pos);
	}

	public void addShockwave(Vector3 pos) {
		addParticle(shockwave, pos);
	}

	public void addBananaShower(Vector3 pos) {
		addParticle(bananaShower, pos);
	}

	public void addCaveEntranceRocks(Vector3 pos) {
		addParticle(caveEntranceRocks, pos);
	}

	/// <summary>
	/// Bubbles follow the player because they are parented to it; ParticlePoolManager.store and
	/// poolReset move them back under the pool root.
	/// </summary>
	public void addBubbles (Vector3 pos, Transform player) {
		addParticle(normalBubbles, pos, player);
	}

	public void addFastFallBubbles (Vector3 pos, Transform player) {
		addParticle(fastFallBubbles, pos, player);
	}

	public void addHitParticle (Vector3 pos, Transform player) {
		addParticle(hitParticle, pos, player);
	}

	public void addPalmBananaParticle (Vector3 pos, Transform palm) {
		addParticle(palmBananaParticle, pos, palm);
	}

	/// <summary>
	/// With trans set, the instance is parented to it and pos is taken as a local offset, so it
	/// moves with that object; otherwise pos is in world space. A prefab without BKParticle logs a
	/// warning and spawns nothing.
	/// </summary>
	public void addParticle(GameObject particle, Vector3 pos, Transform trans = null) {

		BKParticle bk_particle = particle.GetComponent<BKParticle>();
		if (bk_particle == null) {
			Debug.LogWarning("particle " + particle + "not added to the pool, or doesn't have BKParticle script");
			return;
		}
		GameObject go = ParticlePoolManager.Instance.spawn(bk_particle.bkParticleId);
		if (trans != null) { // add to parent
			go.transform.parent = trans;
			go.transform.localPosition = pos;
		} else {
			go.transform.position = pos;
		}
	}

}
