using System.Collections.Generic;

namespace com.think.data.cache
{
	/// <summary>
	/// A cache that tells its registered updaters when its items change.
	/// </summary>
	public interface IManager
	{
		void regist(IUpdater updater);
		void unregist(IUpdater updater);
	}

	public interface IUpdater
	{
		void UpdateItem(IUpdateItem item, UpdateType type);
		void UpdateItemList(List<IUpdateItem> items);
	}

	public interface IUpdateItem
	{
		UpdateItemType GetUpdateItemType();
	}

	public enum UpdateItemType
	{
		SINGLE,
		TIP
	}

	public enum UpdateType
	{
		UPDATE_NOTICE
	}
}
