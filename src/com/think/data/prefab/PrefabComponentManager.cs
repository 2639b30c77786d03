using System.Collections.Generic;
using UnityEngine;

namespace com.think.data.prefab
{
	/// <summary>
	/// Loads prefabs by name. The effect prefabs are missing art: each is a blank placeholder
	/// object, made once.
	/// </summary>
	public class PrefabComponentManager
	{
		public static PrefabComponentManager instance = new PrefabComponentManager();
		private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public Object GetPrefabComponent(string name)
		{
			if(!prefabs.ContainsKey(name))
				prefabs[name] = new GameObject(name);
			return prefabs[name];
		}
	}

	public class Param
	{
		public const string GENERAL_STAR_SYNTHESIS_1 = "GeneralStarSynthesis1";
		public const string GENERAL_STAR_SYNTHESIS_2 = "GeneralStarSynthesis2";
		public const string GENERAL_STAR_SYNTHESIS_3 = "GeneralStarSynthesis3";
	}
}
