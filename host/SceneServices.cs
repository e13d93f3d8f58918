using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The service parts of the GUI as the scene holds them: the friends' distance markers in their own
	/// container over the play field, the clips of the music and loop sources, and the titles of the score
	/// screen's promos.
	/// </summary>
	public partial class Scene
	{
		private static readonly string[] PromoTitles = { "title_freeBananas", "title_freeHearts", "title_removeAdsItem" };

		partial void BuildServicesGui(Transform gui)
		{
			Transform markers = Builder.Obj("FriendTabs", gui).transform;
			foreach (FriendTabElement tab in Get<BKSocialManager>().friendScorePool)
			{
				tab.transform.SetParent(markers);
				tab.gameObject.SetActive(false);
			}

			foreach (MonoBehaviour audio in new MonoBehaviour[] { Get<MusicManager>(), Get<SoundManager>() })
			{
				foreach (FieldInfo f in audio.GetType().GetFields())
				{
					if (f.FieldType == typeof(AudioSource))
						((AudioSource)f.GetValue(audio)).clip = new AudioClip(f.Name);
				}
			}

			Localization.Load((TextAsset)Resources.Load("English"));
			GameObject[] promos = Get<BKAdManager>().promos;
			for (int i = 0; i < promos.Length; i++)
			{
				promos[i].name = ((BKAdManager.PromoType)i).ToString();
				UILabel title = promos[i].GetComponentInChildren<UILabel>(true);
				title.name = "promoTitle";
				title.text = Localization.Get(PromoTitles[i]);
			}
		}
	}
}
