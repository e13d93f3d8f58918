using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The shop's item prefabs and the hat and parachute sprite lists, from the table
	/// Resources/Catalogue.txt: class | index | slot | price | title | description | icon | asset |
	/// product | amount, where "-" leaves a field unset and a power-up lists one price a level.
	/// </summary>
	public static class Catalogue
	{
		private static readonly string[] Classes = { "Hat", "Parachute", "PowerUp", "Utility", "HeartBundle", "BananaBundle", "SuperPower" };
		private static readonly string[] PrefabNames = { "Hats", "Parachutes", "PowerUps", "Utilities", "HeartBundles", "BananaBundles", "SuperPowers" };

		private static List<string[]> Rows()
		{
			List<string[]> rows = new List<string[]>();
			foreach (string line in ((TextAsset)Resources.Load("Catalogue")).text.Split('\n'))
			{
				if (line.Trim().Length > 0 && !line.StartsWith("#"))
					rows.Add(Array.ConvertAll(line.Split('|'), s => s.Trim()));
			}
			return rows;
		}

		/// <summary>One inactive prefab a category, one inactive row a item, each row an Item with its BarItem.</summary>
		public static void Build(ShopManager shop, Transform parent)
		{
			Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
			for (int i = 0; i < Classes.Length; i++)
			{
				GameObject prefab = new GameObject(PrefabNames[i]);
				prefab.SetActive(false);
				prefab.transform.SetParent(parent);
				prefabs[Classes[i]] = prefab;
			}
			foreach (string[] c in Rows())
			{
				GameObject go = new GameObject(c[2] != "-" ? c[2] : c[4]);
				go.SetActive(false);
				go.transform.SetParent(prefabs[c[0]].transform);
				Item item = (Item)go.AddComponent(typeof(Item).Assembly.GetType(c[0]));
				int[] prices = Array.ConvertAll(c[3].Split(','), int.Parse);
				if (c[2] != "-")
					item.profileIndex = Enum.Parse<ProfileData>(c[2]);
				item.price = prices[0];
				item.title = c[4];
				item.description = c[5];
				item.iconSpriteName = c[6];
				switch (item)
				{
					case Hat hat:
						hat.hatIndex = Enum.Parse<Hats>(c[1]);
						hat.ingameAssetUrl = c[7];
						break;
					case Parachute parachute:
						parachute.parachuteIndex = Enum.Parse<Parachutes>(c[1]);
						parachute.ingameAssetUrl = c[7];
						break;
					case PowerUp powerUp:
						powerUp.itemID = Enum.Parse<ShopManager.Items>(c[1]);
						powerUp.pricePerLevel = prices;
						break;
					case Utility utility:
						utility.utilityId = Enum.Parse<ShopManager.Items>(c[1]);
						utility.maxAmmount = int.Parse(c[9]);
						break;
					case HeartBundle hearts:
						hearts.amount = int.Parse(c[9]);
						break;
					case BananaBundle bananas:
						bananas.amount = int.Parse(c[9]);
						break;
				}
				if (item is IAP iap && c[8] != "-")
					iap.iapKey = c[8];
				BarItem bar = go.AddComponent<BarItem>();
				go.AddComponent<RowTouch>();
				bar.item = item;
				item.barItem = bar;
				Builder.Fill(bar);
				bar.Button.gameObject.AddComponent<BoxCollider2D>();
				bar.LevelBar.SetActive(false);
				bar.lockScreen.SetActive(false);
				bar.AmmountText.gameObject.SetActive(item is Utility);
			}
			shop.HatsPrefab = prefabs["Hat"];
			shop.ParachutesPrefab = prefabs["Parachute"];
			shop.PowerUpsPrefab = prefabs["PowerUp"];
			shop.UtilitiesPrefab = prefabs["Utility"];
			shop.HeartBundlesPrefab = prefabs["HeartBundle"];
			shop.BananaBundlesPrefab = prefabs["BananaBundle"];
			shop.SuperPowersPrefab = prefabs["SuperPower"];
		}

		/// <summary>HatManager finds a hat's sprite by the name of a hatList child: its ingameAssetUrl.</summary>
		public static void BuildHatList(HatManager hats)
		{
			hats.hatList = SpriteList(hats.hatList, "hatList", hats.transform, "Hat");
		}

		/// <summary>ParachuteManager finds a parachute's sprite by the name of a parachuteList child.</summary>
		public static void BuildParachuteList(ParachuteManager parachutes)
		{
			parachutes.parachuteList = SpriteList(parachutes.parachuteList, "parachuteList", parachutes.transform, "Parachute");
		}

		private static GameObject SpriteList(GameObject list, string name, Transform parent, string cls)
		{
			if (list == null)
			{
				list = new GameObject(name);
				list.transform.SetParent(parent);
			}
			list.SetActive(false);
			foreach (string[] c in Rows())
			{
				if (c[0] != cls)
					continue;
				GameObject go = new GameObject(c[7]);
				go.transform.SetParent(list.transform);
				go.AddComponent<SpriteRenderer>().sprite = new Sprite(c[7]);
			}
			return list;
		}
	}
}
