using System.Collections.Generic;
using UnityEngine;
using com.think.messages;

/// <summary>
/// The badge list: one GeneralStarItem per badge. A clicked item is sent to MParent as
/// OnSelectionStarItem.
/// </summary>
public class GeneralStarPackage : MonoBehaviour
{
	public GameObject MParent;
	public List<GeneralStarItem> items = new List<GeneralStarItem>();

	public List<StarBagResponse> playerStarBag
	{
		set
		{
			foreach(GeneralStarItem item in items)
				Object.Destroy(item.gameObject);
			items.Clear();
			foreach(StarBagResponse response in value)
			{
				GameObject obj = new GameObject("GeneralStarItem" + response.Star_id);
				obj.transform.parent = transform;
				GeneralStarItem item = obj.AddComponent<GeneralStarItem>();
				item.Response = response;
				items.Add(item);
			}
		}
	}

	/// <summary>
	/// Replaces the entry with the same Star_id.
	/// </summary>
	public StarBagResponse StarBag
	{
		set
		{
			GeneralStarItem item = items.Find(i => i.Response.Star_id == value.Star_id);
			if(item != null)
				item.Response = value;
		}
	}
}
