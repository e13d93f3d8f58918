using UnityEngine;

/// <summary>
/// The game camera: keeps the character LEAD_X left of its centre, at the current area's height,
/// and publishes its edges for the level streaming.
/// </summary>
public class BKCamera : Singleton<BKCamera>
{
	const float LEAD_X = 3f;

	public static event GameLogic.simpleDelegate onLateUpdate;

	[HideInInspector]
	public float cameraLeft;
	[HideInInspector]
	public float cameraRight;
	[HideInInspector]
	public float cameraCenterX;
	[HideInInspector]
	public float cameraWidth;
	[HideInInspector]
	public Bounds cameraBounds;

	private Camera _camera;

	protected override void onAwake()
	{
		_camera = GetComponent<Camera>();
		updateBounds();
	}

	void LateUpdate()
	{
		GameLogic logic = Singleton<GameLogic>.Instance;
		Vector3 pos = transform.position;
		pos.x = logic.mainChar.getPosition().x + LEAD_X;
		if (logic.activeArea != null)
			pos.y = logic.activeArea.cameraOffset;
		transform.position = pos;
		updateBounds();

		if (onLateUpdate != null)
			onLateUpdate();
	}

	private void updateBounds()
	{
		cameraBounds = _camera.OrthographicBounds();
		cameraCenterX = cameraBounds.center.x;
		cameraWidth = cameraBounds.size.x;
		cameraLeft = cameraBounds.min.x;
		cameraRight = cameraBounds.max.x;
	}
}
