using UnityEngine;

/// <summary>
/// The underwater area: its crocodile chases the runner while the area is current.
/// </summary>
public class UnderWater : Area
{
	public GameObject crocodile;

	public override void setAreaActive(bool active)
	{
		base.setAreaActive(active);
		crocodile.SetActive(active);
	}
}
