using UnityEngine;

/// <summary>
/// The underwater area: its crocodile chases the runner while the area is current and starts over
/// behind him when the run restarts (a revive).
/// </summary>
public class UnderWater : Area
{
	public GameObject crocodile;

	void OnEnable()
	{
		GameLogic.onGameReset += onGameReset;
	}

	void OnDisable()
	{
		GameLogic.onGameReset -= onGameReset;
	}

	public override void setAreaActive(bool active)
	{
		base.setAreaActive(active);
		crocodile.SetActive(active);
	}

	private void onGameReset(bool fullreset)
	{
		if (crocodile.activeSelf)
			crocodile.GetComponent<WaterCrocodile>().reset();
	}
}
