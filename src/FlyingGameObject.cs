/*
 * Holds one pooled sprite that GameObjectThrower moves between two objects: its start and end
 * objects and points, its timing, and the used flag the thrower manages. Positions are in world
 * space; movePosition and setPosition force z to 0, while resetPosition keeps the start point's z.
 */
using UnityEngine;

/**
 * Simple object to contain info on moving the banana sprite..
 * can be used for anything in the world/gameplay though...
 */
public class FlyingGameObject : MonoBehaviour {
	public GameObject startingObject;
	public GameObject endObject;

	public Vector3 startingPos;
	public Vector3 endPos;

	public float timeInSeconds;
	public float waitInSeconds;
	public float timeCounter;
	
	public bool used = false;
	
	/// <summary>
	/// After arrival, GameObjectThrower counts this down while the sprite waits hidden at the end
	/// point; setActive(true) resets it to 0.1 seconds.
	/// </summary>
	public float waitForDeath;

	public void Awake(){
		var particleSystem = this.gameObject.GetComponent<ParticleSystem> ();
		// Needs a ParticleSystem on the same object; its renderer goes to the UI sorting layer at
		// order 10.
		particleSystem.renderer.sortingLayerName = "UI";
		particleSystem.renderer.sortingOrder = 10;
	}

  public Vector3 getCurrentPosition() {
    return gameObject.transform.position;
  }

  public void movePosition(float x, float y) {
		gameObject.transform.position = new Vector3(getCurrentPosition().x + x, getCurrentPosition().y + y, 0);
  }
  
  public void setPosition(float x, float y) {
		gameObject.transform.position = new Vector3(x, y, 0);
  }

  public void resetPosition() {
		gameObject.transform.position = new Vector3(startingPos.x, startingPos.y, startingPos.z);
  }

  public bool isActive() {
    return gameObject.activeInHierarchy;
  }

  public void setActive(bool active) {
    if (active) waitForDeath = 0.1f;
		gameObject.SetActive(active);
    setBananaActive(active);
  }

  public void setBananaActive(bool active) {
    gameObject.GetComponent<UI2DSprite>().enabled = active;
  }
}
