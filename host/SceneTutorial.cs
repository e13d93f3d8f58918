using UnityEngine;

namespace Host
{
	/// <summary>
	/// The tutorial's prompts: one label each (its text stands for the prompt's picture), fading in and
	/// out, with the ticks on the jump and glide prompts, all in its container under the Gui root. They
	/// are the blanks the inspector filling made for the Tutorial's fields, moved there.
	/// </summary>
	public partial class Scene
	{
		partial void BuildTutorialGui(Transform gui)
		{
			Tutorial tutorial = Get<Tutorial>();
			GameObject box = tutorial.guiTutorialContainer;
			box.transform.SetParent(gui);
			box.SetActive(false);
			Prompt(box, tutorial.guiJump1, "Tap to jump");
			Prompt(box, tutorial.guiJump2, "Tap to jump again");
			Prompt(box, tutorial.guiSwipeDown, "Swipe down to drop");
			Prompt(box, tutorial.guiHold, "Hold to glide");
			Prompt(box, tutorial.guiCollect, "Collect bananas to fill the power bar");
			Prompt(box, tutorial.guiSwipeRight, "Swipe right to power dash");
			Prompt(box, tutorial.guiPowerDash, "Power dash through the rock");
			Prompt(box, tutorial.guiGoodLuck, "Good luck!");
			Ticks(tutorial.guiJump1, tutorial.guiJumpTick);
			Ticks(tutorial.guiHold, tutorial.guiGlideTick);
		}

		private static void Prompt(GameObject box, GameObject prompt, string text)
		{
			prompt.transform.SetParent(box.transform);
			prompt.AddComponent<UILabel>().text = text;
			TweenAlpha tween = prompt.AddComponent<TweenAlpha>();
			tween.from = 0f;
			tween.duration = 0.3f;
			tween.enabled = false;
			prompt.SetActive(false);
		}

		private static void Ticks(GameObject prompt, GameObject[] ticks)
		{
			foreach (GameObject tick in ticks)
			{
				tick.transform.SetParent(prompt.transform);
				UILabel label = tick.GetComponentInChildren<UILabel>(true);
				label.name = tick.name;
				label.text = "done";
				tick.SetActive(false);
			}
		}
	}
}
