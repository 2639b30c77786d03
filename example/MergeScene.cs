using System.Collections.Generic;
using UnityEngine;
using com.think.messages;

/// <summary>
/// Builds the merge screen as its scene would, after starting the server stand-in with one
/// player's badges and backpack. The tests build it here too.
/// </summary>
public static class MergeScene
{
	public static GeneralStarSynthesisViewer open(List<StarBagResponse> stars, List<BagResponse> bag)
	{
		GameServer.instance = new GameObject("GameServer").AddComponent<GameServer>();
		GameServer.instance.Stars = stars;
		GameServer.instance.Bag = bag;
		GameObject root = new GameObject("GeneralStarSynthesis");
		GeneralStarSynthesisViewer viewer = root.AddComponent<GeneralStarSynthesisViewer>();
		viewer.starPack = child(root, "StarPackage").AddComponent<GeneralStarPackage>();
		viewer.objStarSynthesisTip = child(root, "SynthesisTip");
		viewer.objStarSynthesisTip.SetActive(false);
		GameObject panel = child(root, "SynthesisInfo");
		GeneralStarSynthesisInfo info = viewer.synthesisInfo = panel.AddComponent<GeneralStarSynthesisInfo>();
		// Slots 0 to 3 and their overlays 4 to 7.
		info.spriteStarIcons = new UISprite[8];
		for(int i = 0; i < 8; i++)
		{
			info.spriteStarIcons[i] = sprite(child(panel, "Slot" + i), "Star");
			info.spriteStarIcons[i].gameObject.SetActive(false);
		}
		// Buttons 3 to 5, the auto-buy toggles, show only when the screen offers them.
		info.spriteSynthesisOperation = new UISprite[6];
		for(int i = 0; i < 6; i++)
		{
			GameObject button = child(panel, "Button" + (i + 1));
			button.SetActive(i < 2 || i > 4);
			info.spriteSynthesisOperation[i] = sprite(button, "Toggle");
			info.spriteSynthesisOperation[i].spriteName = "10115";
		}
		info.spriteProtectionIcon = sprite(child(panel, "Protection"), "Icon");
		info.spriteLuckyIcon = sprite(child(panel, "Lucky"), "Icon");
		info.spriteSpecialIcon = sprite(child(panel, "Special"), "Icon");
		info.spriteSpecialIcon2 = sprite(child(panel, "Special2"), "Icon");
		info.spriteSpecialIcon.gameObject.SetActive(false);
		info.spriteSpecialIcon2.gameObject.SetActive(false);
		info.labelNameLucky = label(panel, "NameLucky");
		info.labelNumLucky = label(panel, "NumLucky");
		info.labelNameProtection = label(panel, "NameProtection");
		info.labelNumProtection = label(panel, "NumProtection");
		info.labelprobabilitySpecial = label(panel, "ProbabilitySpecial");
		info.labelSynthesisTip = label(panel, "SynthesisTip");
		info.labelStarBuy = label(panel, "StarBuy");
		info.transItemProbtection = child(panel, "ItemProtection").transform;
		info.transItemProbtection.localPosition = new Vector3(0, -200, 0);
		return viewer;
	}

	public static StarBagResponse star(int id, int level, int nums, int probability)
	{
		return new StarBagResponse { Star_id = id, Nums = nums, StarDetail = new StarDetail { Star_lvl = level, IconID = level, Probability = probability } };
	}

	/// <summary>
	/// A stack of charms, its icon the same number as its id: type 4 luck, 5 protection.
	/// </summary>
	public static BagResponse charm(int id, int type, int nums, int wish)
	{
		return new BagResponse { ItemId = id, Nums = nums, ItemDetail = new ItemDetail { IconID = id, SingleGoodsType = type, Wish_probability = wish } };
	}

	private static GameObject child(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	private static UISprite sprite(GameObject parent, string name)
	{
		return child(parent, name).AddComponent<UISprite>();
	}

	private static UILabel label(GameObject parent, string name)
	{
		return child(parent, name).AddComponent<UILabel>();
	}
}
