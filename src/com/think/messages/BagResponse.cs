namespace com.think.messages
{
	/// <summary>
	/// One stack of items in the backpack.
	/// </summary>
	public class BagResponse
	{
		public int ItemId { get; set; }
		public int Nums { get; set; }
		public ItemDetail ItemDetail { get; set; }
	}

	public class ItemDetail
	{
		public int IconID { get; set; }
		/// <summary>
		/// Chance in percent that a luck charm adds to a merge.
		/// </summary>
		public int Wish_probability { get; set; }
		/// <summary>
		/// 4 is a luck charm and 5 a protection charm.
		/// </summary>
		public int SingleGoodsType { get; set; }
	}
}
