using System.Collections.Generic;

namespace com.think.messages
{
	/// <summary>
	/// One badge of the player: Nums copies of it at StarDetail's level.
	/// </summary>
	public class StarBagResponse
	{
		public int Star_id { get; set; }
		public int Nums { get; set; }
		public StarDetail StarDetail { get; set; }
	}

	public class StarDetail
	{
		public int Star_lvl { get; set; }
		/// <summary>
		/// Equals the level; the icon tables are read with IconID - 1.
		/// </summary>
		public int IconID { get; set; }
		/// <summary>
		/// Chance in percent that each copy in a merge slot adds.
		/// </summary>
		public int Probability { get; set; }
	}

	public class PlayerStarBagResponse
	{
		public List<StarBagResponse> PlayerStarBag { get; set; }
	}
}
