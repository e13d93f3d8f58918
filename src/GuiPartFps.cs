using UnityEngine;

/**
 * Fps Counter Part. When attached to a popup/menu, it shows the current Frames per Second count.
 */
public class GuiPartFps : GuiMenuPartBase 
{
	public UILabel _fpslabel;
	
	private const float FPS_FREQUENCY = 0.5f;
	
	private float _frequencyTimer = 0;
	private float _accum = 0;
	private float _frames = 0;
	
	protected override void onUpdate()
	{
		base.onUpdate();
		
		// Adds the per-frame rate from the custom delta, scaled by time scale; averaged over
		// frames every half real second, so a frozen time scale shows 0.
		_accum += Time.timeScale/Globals.customDt;
		++_frames;
		
		// Unscaled time keeps the counter refreshing while the game is paused.
		_frequencyTimer -= Time.unscaledDeltaTime;
		
		if (_frequencyTimer <= 0)
		{
			float fps = _accum/_frames;
			_fpslabel.text = fps.ToString("f1") + " FPS";
			
			_accum = 0;
			_frames = 0;
			_frequencyTimer = FPS_FREQUENCY;
		}
	}
}
