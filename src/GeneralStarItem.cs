using UnityEngine;
using com.think.messages;

public class GeneralStarItem : MonoBehaviour
{
	public StarBagResponse Response;

	// NGUI sends OnClick when the player clicks the item.
	private void OnClick()
	{
		transform.parent.gameObject.GetComponent<GeneralStarPackage>().MParent.SendMessage("OnSelectionStarItem", this);
	}
}
