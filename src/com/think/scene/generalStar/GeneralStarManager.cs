using System.Collections.Generic;
using System.IO;

namespace com.think.scene.generalStar
{
	/// <summary>
	/// The merge screen's config, read from GeneralStar.txt. The icon tables hold one entry per
	/// level: entry i is level i + 1's icon, and "0" in StarIcons2 means no overlay.
	/// </summary>
	public class GeneralStarManager
	{
		public static GeneralStarManager instance = new GeneralStarManager();
		public string StarSynthesisInfo;
		public string ProtectionCharmBuyTip;
		public int StarBuyLv;
		public int ProtectionCharmBuy;
		public int LuckyCharmBuy;
		public int ProtectionCharmAutoBuy;
		public int LuckyCharmAutoBuy;
		private string[] starIcons;
		private string[] starIcons2;
		private List<CharmItem> charms = new List<CharmItem>();

		public GeneralStarManager()
		{
			Dictionary<string, string> config = new Dictionary<string, string>();
			using(StreamReader reader = new StreamReader(typeof(GeneralStarManager).Assembly.GetManifestResourceStream("GeneralStar.txt")))
			{
				while(!reader.EndOfStream)
				{
					string[] pair = reader.ReadLine().Split('=', 2);
					if(pair.Length == 2)
						config[pair[0]] = pair[1];
				}
			}
			StarSynthesisInfo = config["StarSynthesisInfo"];
			ProtectionCharmBuyTip = config["ProtectionCharmBuyTip"];
			StarBuyLv = int.Parse(config["StarBuyLv"]);
			ProtectionCharmBuy = int.Parse(config["ProtectionCharmBuy"]);
			LuckyCharmBuy = int.Parse(config["LuckyCharmBuy"]);
			ProtectionCharmAutoBuy = int.Parse(config["ProtectionCharmAutoBuy"]);
			LuckyCharmAutoBuy = int.Parse(config["LuckyCharmAutoBuy"]);
			starIcons = config["StarIcons"].Split(',');
			starIcons2 = config["StarIcons2"].Split(',');
			// Each charm is type:name:icon, type 0 protection and 1 luck.
			foreach(string charm in config["Charms"].Split(','))
			{
				string[] fields = charm.Split(':');
				charms.Add(new CharmItem { CharmType = int.Parse(fields[0]), CharmName = fields[1], CharmIcon = int.Parse(fields[2]) });
			}
		}

		public List<CharmItem> GetCharms()
		{
			return charms;
		}

		public string[] StarIcons()
		{
			return starIcons;
		}

		public string[] StarIcons2()
		{
			return starIcons2;
		}
	}

	public class CharmItem
	{
		public int CharmType;
		public string CharmName;
		public int CharmIcon;
	}
}
