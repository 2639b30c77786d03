using System.Collections.Generic;
using com.think.messages;

namespace com.think.data.cache.package
{
	public interface IPackageUpdater : IUpdater
	{
	}

	/// <summary>
	/// The cached backpack. Each new backpack replaces it, and every registered updater is told of
	/// each stack that was or is in it.
	/// </summary>
	public class PackageManager : IManager
	{
		public static PackageManager instance = new PackageManager();
		public PlayerPackage piPack;
		private List<IUpdater> updaters = new List<IUpdater>();

		public void regist(IUpdater updater)
		{
			updaters.Add(updater);
		}

		public void unregist(IUpdater updater)
		{
			updaters.Remove(updater);
		}

		public void setPack(List<BagResponse> bags)
		{
			List<PackageItem> items = piPack == null ? new List<PackageItem>() : piPack.Bags;
			piPack = new PlayerPackage { Bags = bags.ConvertAll(bag => new PackageItem { Response = bag }) };
			items.AddRange(piPack.Bags);
			foreach(IUpdater updater in updaters.ToArray())
				foreach(PackageItem item in items)
					updater.UpdateItem(item, UpdateType.UPDATE_NOTICE);
		}
	}

	public class PlayerPackage
	{
		public List<PackageItem> Bags;
	}

	public class PackageItem : IUpdateItem
	{
		public BagResponse Response;

		public UpdateItemType GetUpdateItemType()
		{
			return UpdateItemType.SINGLE;
		}
	}
}
