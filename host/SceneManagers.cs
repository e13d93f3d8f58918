/*
 * Registers one component per manager type, keyed by exact type, so Get finds the manager built
 * for that type and throws KeyNotFoundException for any other. BuildManagers creates them in order
 * under the Managers root, builds the sprite lists and shop catalogue, then fills the blank fields
 * of every manager except ShopManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public partial class Scene
	{
		private readonly Dictionary<Type, Component> _managers = new Dictionary<Type, Component>();

		public T Get<T>() where T : Component
		{
			return (T)_managers[typeof(T)];
		}

		private T Manager<T>(Transform parent) where T : Component
		{
			T c = Builder.Add<T>(typeof(T).Name, parent);
			// A second registration of the same type replaces the first.
			_managers[typeof(T)] = c;
			return c;
		}

		/// <summary>
		/// The managers, in the order their Start must run: GameLogic's loads the profile the others
		/// read, the hat and parachute lists come before the shop equips from them.
		/// </summary>
		private void BuildManagers(Transform m, Transform world)
		{
			GameLogic logic = Manager<GameLogic>(m);
			Manager<PopupManager>(m);
			Manager<ProfileManager>(m);
			Manager<CloudManager>(m);
			Manager<FlurryUtil>(m);
			Manager<AnalyticsManager>(m);
			Manager<LocalizationManager>(m).assets = new[] { (TextAsset)Resources.Load("English") };
			Manager<SoundManager>(m);
			Manager<FastSoundsManager>(m);
			Manager<MusicManager>(m);
			Manager<BKNotificationManager>(m);
			Manager<BKAdManager>(m);
			Manager<BKSocialManager>(m);
			HatManager hats = Manager<HatManager>(m);
			ParachuteManager parachutes = Manager<ParachuteManager>(m);
			// Before Fill, so the lists are already set and Fill leaves them.
			Catalogue.BuildHatList(hats);
			Catalogue.BuildParachuteList(parachutes);
			ShopManager shop = Manager<ShopManager>(m);
			Catalogue.Build(shop, m);
			Manager<PowerupManager>(m);
			Manager<RewardManager>(m);
			BuildWorld(logic, world);
			foreach (Component c in _managers.Values)
			{
				// ShopManager is skipped: Catalogue.Build set its prefabs, and its other fields
				// are set by hand below.
				if (c.GetType() != typeof(ShopManager))
					Builder.Fill(c);
			}
			shop.Discount = Builder.Obj("Discount", shop.transform);
			shop.scroller = Builder.Add<UIScrollView>("scroller", shop.transform);
		}
	}
}
