/*
 * Drives the merge panel for one badge stack. Assigning GeneralStar resets the slots and special
 * icons, then AddSynthesisItem fills up to half of the star sprites, one every 0.1 s through
 * Invoke. The owning viewer pushes charm stock in through SetSynthesisCharm, and OnItemOperation
 * toggles the six option flags, charm choices and slot removals. GetSynthesisSpecial recomputes
 * the shown percentage and, as a side effect, records synthesisItemNum, which OnSynthesis and Send
 * depend on. OnSynthesis plays effects and schedules Send, which builds the star-bag request from
 * the flags.
 */
using UnityEngine;
using System;
using com.think.scene.generalStar;
using com.think.messages;
using com.think.data.prefab;
using System.Collections.Generic;

public class GeneralStarSynthesisInfo : MonoBehaviour
{
    /// <summary>
    /// The first half holds the slot sprites and the second half the overlay sprites, so slot i
    /// pairs with i + Length/2.
    /// </summary>
    public UISprite[] spriteStarIcons;
	public UILabel labelNameLucky;
	public UILabel labelNumLucky;
	public UILabel labelNameProtection;
	public UILabel labelNumProtection;
	public UILabel labelprobabilitySpecial;
	public UISprite spriteLuckyIcon;
	public UISprite spriteProtectionIcon;
	public UISprite spriteSpecialIcon;
	public UISprite spriteSpecialIcon2;
	public UILabel labelSynthesisTip;
	public UILabel labelStarBuy;

	/// <summary>
	/// One toggle sprite per entry of synthesisOperation; the parents of entries 2 and 3 (auto-buy
	/// for protection and lucky) show only while that charm is chosen, and entry 4's parent is
	/// shown by level in the GeneralStar setter.
	/// </summary>
	public UISprite[] spriteSynthesisOperation;
	/// <summary>
	/// Indexed by keyEvent - 1: 0 is protection charm, 1 is lucky charm, 2 and 3 are their
	/// auto-buy, and 5 switches Send to request type 4 with synthesisNum.
	/// </summary>
	private bool[] synthesisOperation = new bool[6];
	/// <summary>
	/// Which of the four merge slots are filled; the GeneralStar setter and keys 17–20 clear them,
	/// and AddSynthesisItem fills them.
	/// </summary>
	private bool[] synthesisItem = new bool[4];
	/// <summary>
	/// Set only inside GetSynthesisSpecial, so it reflects the slots as of the last percentage
	/// refresh; OnSynthesis and Send read it.
	/// </summary>
	private int synthesisItemNum = 0;
    /// <summary>
    /// In batch mode Send overwrites this with Nums / synthesisItemNum using integer division, e.g.
    /// 10 copies over 4 slots gives 2.
    /// </summary>
    public int synthesisNum = 10;
	public Transform transItemProbtection;
	private GameObject objItemProtection;
	private bool isMaxLv = false;

	/// <summary>
	/// The str_key marker is replaced with StarBuyLv in the GeneralStar setter.
	/// </summary>
	private string starBuyTip  = "军牌不足自动购买(&级军牌)";
	private string str_key = "&";
	/// <summary>
	/// Grey tint for a charm icon when no such charm is owned.
	/// </summary>
	private Color colorNull = new Color(0.35f, 0.35f, 0.35f);
	public UITweener.Method method = UITweener.Method.BounceIn;
	public float duration  = 0.5f;
	// Use this for initialization
	void Start ()
	{
		InitCharm ();
	}
	
	/// <summary>
	/// Type 0 charms fill the protection widgets and type 1 the lucky widgets; other types are
	/// ignored, and a later charm of the same type overwrites an earlier one.
	/// </summary>
	private void InitCharm()
	{
		List<CharmItem> charmList = GeneralStarManager.instance.GetCharms ();
		for (int i =0,max=charmList.Count;i<max;i++) {
			CharmItem charm = charmList[i];
			if(charm.CharmType == 0)
			{
				labelNameProtection.text = charm.CharmName;
				spriteProtectionIcon.spriteName = Convert.ToString(charm.CharmIcon);
				Utils.SetActive(spriteProtectionIcon.gameObject, true);
			}else if(charm.CharmType == 1)
			{
				labelNameLucky.text = charm.CharmName;
				spriteLuckyIcon.spriteName = Convert.ToString(charm.CharmIcon);
				Utils.SetActive(spriteLuckyIcon.gameObject, true);
			}
		}
		
		labelSynthesisTip.text = GeneralStarManager.instance.StarSynthesisInfo;
	}

	private StarBagResponse generalStar;

	/// <summary>
	/// The value must be non-null, since StarDetail is read at once. Setting it hides every slot
	/// sprite and the special icons and clears the slot flags, then either starts the timed slot
	/// fill or, with zero copies, just shows the percentage.
	/// </summary>
	public StarBagResponse GeneralStar
	{
		get
		{
			return generalStar;
		}
		set
		{
			generalStar = value;
			// Entry 4's option appears only from StarBuyLv upward, e.g. with StarBuyLv 3 a level-3
			// badge shows it, with the template filled with 3.
			if(generalStar.StarDetail.Star_lvl>=GeneralStarManager.instance.StarBuyLv)
			{
				Utils.SetActive(spriteSynthesisOperation[4].gameObject.transform.parent.gameObject,true);
				labelStarBuy.text = Utils.replace(starBuyTip,str_key,Convert.ToString(GeneralStarManager.instance.StarBuyLv));
			}
			else
			{
				Utils.SetActive(spriteSynthesisOperation[4].gameObject.transform.parent.gameObject,false);
			}
			for(int i=0,max=spriteStarIcons.Length;i<max;i++)
			{
				Utils.SetActive(spriteStarIcons[i].gameObject, false);
				// Only the first four sprites map to slot flags; the rest are just hidden.
				if(i<synthesisItem.Length)
					synthesisItem[i] = false;
			}
			
			Utils.SetActive(spriteSpecialIcon.gameObject, false);
			Utils.SetActive(spriteSpecialIcon2.gameObject, false);
			if(generalStar.Nums != 0)
			{
				countIndex = 0;
				// Fills at most one slot per sprite pair and no more than the copies owned, e.g. 8
				// sprites with Nums 3 fills 3 slots, and with Nums 10 fills 4.
				countMaxNum = spriteStarIcons.Length/2 >generalStar.Nums? generalStar.Nums: spriteStarIcons.Length/2;
				string[] specialIcons2 = GeneralStarManager.instance.StarIcons2 ();
				string[] specialIcons = GeneralStarManager.instance.StarIcons ();
				if(specialIcons!=null && specialIcons2!=null)
				{
					int lv = generalStar.StarDetail.Star_lvl;
					// Special icons are looked up by the current level, so a level at or past
					// either array's length counts as max.
					isMaxLv = lv>=specialIcons.Length ||  lv>=specialIcons2.Length;
					if(isMaxLv)
					{
						labelprobabilitySpecial.text = "[ff0000]已达最高等级!";
					}
					else
					{
						spriteSpecialIcon.spriteName = specialIcons[lv];
						Utils.SetActive(spriteSpecialIcon.gameObject, true);
						spriteSpecialIcon2.spriteName = specialIcons2[lv];
						// The overlay stays hidden when its entry is "0".
						Utils.SetActive(spriteSpecialIcon2.gameObject, !specialIcons2[lv].Equals("0"));
					}
				}
				// Slots fill once isMaxLv is known for this badge.
				AddSynthesisItem();
			}
			else
			{
				// No copies: a pending fill stops and nothing is left to merge.
				countMaxNum = 0;
				isMaxLv = false;
				labelprobabilitySpecial.text = GetSynthesisSpecial()+"%";
			}
		}
	}

	/// <summary>
	/// Cursor and limit of the timed slot fill; setting countMaxNum to 0 stops a pending Invoke
	/// chain at its next step.
	/// </summary>
	private int countIndex = 0;
	private int countMaxNum = 0;
	private int luckyCharmNum = 0;
	private int protectionCharmNum = 0;
	/// <summary>
	/// Added to the total when the lucky option or its auto-buy is on; only set when a lucky charm
	/// is passed to SetSynthesisCharm.
	/// </summary>
	private int lucky_probability = 0;
	/// <summary>
	/// Item ids sent by Send; like lucky_probability, they are only assigned when the matching
	/// charm is present.
	/// </summary>
	private int luckyId  =0,protectionId =0;
	private BagResponse luckyCharm,protectionCharm;

	/// <summary>
	/// Fills one slot per call and reschedules itself every 0.1 s until countIndex reaches
	/// countMaxNum, so the slots appear one after another. Every slot shows the same badge icon,
	/// chosen by IconID - 1 (IconID 1 reads entry 0).
	/// </summary>
	private void AddSynthesisItem()
	{
		if(countIndex <= countMaxNum-1)
		{
			int index = GeneralStar.StarDetail.IconID -1;
			string[] arrStarIcons = GeneralStarManager.instance.StarIcons ();
			string[] arrStarIcons2 = GeneralStarManager.instance.StarIcons2 ();
			spriteStarIcons[countIndex].spriteName = arrStarIcons[index];
			Utils.SetActive(spriteStarIcons[countIndex].gameObject, true);
			if(!arrStarIcons2[index].Equals("0") && index < arrStarIcons2.Length)
			{
				int max = spriteStarIcons.Length/2;
				Utils.SetActive(spriteStarIcons[countIndex+max].gameObject, true);
				spriteStarIcons[countIndex+max].spriteName = arrStarIcons2[index];
			}
			synthesisItem[countIndex] = true;
			// Recomputed after each slot, so the number grows as slots appear, e.g. Probability 20
			// shows 20, 40, then 60%.
			labelprobabilitySpecial.text = isMaxLv ? "[ff0000]已达最高等级!" : GetSynthesisSpecial()+"%";
			countIndex++;
			Invoke("AddSynthesisItem",0.1f);
		}
	}

	/// <summary>
	/// The viewer passes the first owned bag of each charm kind with the summed counts; a null bag
	/// greys the icon but leaves the stored id and probability as they were.
	/// </summary>
	public void SetSynthesisCharm(BagResponse lucky, int luckyNum, BagResponse protection, int protectionNum)
	{
		luckyCharm = lucky;
		protectionCharm = protection;
		if(lucky != null)
		{
			spriteLuckyIcon.spriteName = Convert.ToString(lucky.ItemDetail.IconID);
			lucky_probability = lucky.ItemDetail.Wish_probability;
			luckyId = lucky.ItemId;
			spriteLuckyIcon.color = Color.white;
		}else
		{
			spriteLuckyIcon.color = colorNull;
		}
		luckyCharmNum = luckyNum;
		labelNumLucky.text = Convert.ToString(luckyNum);
		
		if(protection != null)
		{
			spriteProtectionIcon.spriteName = Convert.ToString(protection.ItemDetail.IconID);
			protectionId = protection.ItemId;
			spriteProtectionIcon.color = Color.white;
		}else
		{
			spriteProtectionIcon.color = colorNull;
		}
		protectionCharmNum = protectionNum;
		labelNumProtection.text = Convert.ToString(protectionNum);
	}

	/// <summary>
	/// Handles button keys: 10 and 11 open charm purchase, 1–6 toggle option flags, and 17–20 empty
	/// a slot.
	/// </summary>
	private void OnItemOperation(int keyEvent)
	{
		switch(keyEvent)
		{
		case 10://protection
		case 11://lucky
            // Key 10 gives type 0 (protection) and key 11 gives type 1 (lucky), matching the
            // CharmType values used in InitCharm.
            byte charmType = (byte)(keyEvent - 10);
			if(charmType == 0 && GeneralStarManager.instance.ProtectionCharmBuy == 0)
			{
				SceneManager.Instance.AddTips(GeneralStarManager.instance.ProtectionCharmBuyTip);
			}else if(charmType == 1 && GeneralStarManager.instance.LuckyCharmBuy == 0)
			{
			}else{
				// Scene 60601 is loaded as the purchase viewer; the charm type is set only when
				// the load returns that viewer.
				GeneralStarCharmBuyViewer charmBuy = SceneManager.Instance.loadScene<GeneralStarCharmBuyViewer>(60601) as GeneralStarCharmBuyViewer;
				if(charmBuy != null)
				{
					charmBuy.CharmType = charmType;
				}
			}
			break;
		case 1:
		case 2:
		case 3:
        case 4:
        case 5:
        case 6:
			// Keys 1–6 map to flag indexes 0–5.
			byte index = (byte)(keyEvent - 1);
			synthesisOperation[index] = !synthesisOperation[index];
			if(index < 2)
			{
				if(synthesisOperation[index])
				{
					// Turning on a charm that isn't owned is undone and the charm icon is
					// highlighted; the early return also skips the sprite update below, so the
					// toggle keeps its off sprite.
					if((index == 1 && luckyCharm == null)||(index == 0 && protectionCharm == null))
					{
						synthesisOperation[index] = false;
						Transform trans = index == 1 ?spriteLuckyIcon.transform : spriteProtectionIcon.transform;
						SceneManager.Instance.createHighLight((int)(Utils.getCurrentTime()&0xFFFFFF),trans,1,1,1f,1f);
						return;
					}
					// The auto-buy toggle at index+2 is shown only when the manager enables
					// auto-buy for this charm.
					bool openAutoBuy = (index ==0 && GeneralStarManager.instance.ProtectionCharmAutoBuy == 1) || (index == 1 && GeneralStarManager.instance.LuckyCharmAutoBuy == 1);
					Utils.SetActive(spriteSynthesisOperation[index+2].gameObject.transform.parent.gameObject,openAutoBuy);
					// On the first protection selection, the protection icon is cloned and
					// animated toward transItemProbtection, scaling to 250 and then to 120; the
					// second scale waits for the first to end through its delay.
					if(index ==0 && objItemProtection == null)
					{
						objItemProtection = Utils.getInst(gameObject,spriteProtectionIcon.gameObject);
						TweenPosition tweenP = objItemProtection.AddComponent<TweenPosition>();
						tweenP.from = spriteProtectionIcon.transform.parent.localPosition;
						tweenP.to = transItemProbtection.localPosition;
						tweenP.duration = duration;
						tweenP.method = method;
						Vector3 scale1 = new Vector3(250,250,1);
						Vector3 scale2 = new Vector3(120,120,1);
						TweenScale tweenS1 = objItemProtection.AddComponent<TweenScale>();
						tweenS1.from = spriteSpecialIcon.transform.localScale;
						tweenS1.to = scale1;
						tweenS1.duration = duration;
						TweenScale tweenS2 = objItemProtection.AddComponent<TweenScale>();
						tweenS2.from = scale1;
						tweenS2.to = scale2;
						tweenS2.delay = duration;
						tweenS2.duration = duration;
						tweenP.method = tweenS1.method = tweenS2.method = method;
					}
				}else
				{
					// Turning a charm off also clears and hides its auto-buy toggle and removes
					// the protection clone, so auto-buy is never left on without its charm.
					synthesisOperation[index+2] = false;
					spriteSynthesisOperation[index+2].spriteName = "10115";
					Utils.SetActive(spriteSynthesisOperation[index+2].gameObject.transform.parent.gameObject,false);
					if(index ==0 && objItemProtection != null)
					{
						Utils.SetActive(objItemProtection,false);
						GameObject.Destroy(objItemProtection);
						objItemProtection = null;
					}
				}
				if(index == 1 || index ==3)
					labelprobabilitySpecial.text = GetSynthesisSpecial()+"%";
			}
			// For indexes 2–5 this sprite swap is the key's only visible effect.
			spriteSynthesisOperation[index].spriteName = synthesisOperation[index] ? "10116":"10115";
			break;
		case 17:
		case 18:
		case 19:
		case 20:
			// Keys 17–20 map to slots 0–3, and both the slot sprite and its overlay are hidden.
			int num = keyEvent-17;
			Utils.SetActive(spriteStarIcons[num].gameObject,false);
			Utils.SetActive(spriteStarIcons[num+spriteStarIcons.Length/2].gameObject,false);
			synthesisItem[num] = false;
			if(isMaxLv)
			{
				labelprobabilitySpecial.text = "[ff0000]已达最高等级!";
			}else
				labelprobabilitySpecial.text = GetSynthesisSpecial()+"%";
			break;
		}
	}

	/// <summary>
	/// Adds Probability once per filled slot, adds lucky_probability when the lucky option is on
	/// with a charm owned or with auto-buy on, and caps the total at 100; e.g. 3 slots at 25 plus a
	/// lucky 30 gives 105, shown as 100. A total of 0 or less hides the special icons.
	/// </summary>
	private int GetSynthesisSpecial()
	{
		int probabilityResult = 0;
		synthesisItemNum = 0;
		if(this.GeneralStar != null)
		{
			for(int i =0 ,max=synthesisItem.Length;i<max;i++)
			{
				if(synthesisItem[i])
				{
					probabilityResult+=this.GeneralStar.StarDetail.Probability;
					synthesisItemNum += 1;
				}
			}
		}
		// Lucky auto-buy (flag 3) counts even when no lucky charm is owned.
		if( (synthesisOperation[1]&&luckyCharm!=null) || synthesisOperation[3])
		{
			probabilityResult += lucky_probability;
		}
		if(probabilityResult <= 0)
		{
			Utils.SetActive(spriteSpecialIcon.gameObject,false);
			Utils.SetActive(spriteSpecialIcon2.gameObject,false);
		}
		if(probabilityResult >100)
			probabilityResult = 100;
		
		return probabilityResult;
	}

	/// <summary>
	/// Refuses at max level and does nothing with no filled slots; otherwise it schedules Send
	/// through a zero-delay Invoke and plays one effect per filled slot plus one on the special
	/// icon.
	/// </summary>
	private void OnSynthesis()
	{
		if(GeneralStar != null)
		{
			if(isMaxLv)
			{
				SceneManager.Instance.AddTips("该军牌已达最大等级，无法合成！");
				return;
			}
			if(synthesisItemNum > 0)
			{
				Invoke("Send",0);
				UnityEngine.Object effectObj1 = PrefabComponentManager.instance.GetPrefabComponent(Param.GENERAL_STAR_SYNTHESIS_1);
				if(effectObj1 != null)
				{
					for(int i=0,max=synthesisItem.Length;i<max;i++)
						if(synthesisItem[i])
						{
							Utils.getInst(spriteStarIcons[i].transform.parent.gameObject,effectObj1);
						}
				}
				UnityEngine.Object effectObj2 = PrefabComponentManager.instance.GetPrefabComponent(Param.GENERAL_STAR_SYNTHESIS_3);
				if(effectObj2 != null)
				{
					Utils.getInst(spriteSpecialIcon.transform.parent.gameObject,effectObj2);
				}
			}
		}
		
		
	}

	/// <summary>
	/// Flag 5 sends request type 4 with copies per merge as the count; otherwise it sends type 3
	/// with count 1. A charm id is sent only while its option is on and the charm is owned or
	/// auto-bought, otherwise 0.
	/// </summary>
	private void Send()
	{
		if(synthesisItemNum > 0)
		{
			if(synthesisOperation[5] && GeneralStar !=null)
			{
				synthesisNum = GeneralStar.Nums / synthesisItemNum;
			}
			int protection = (synthesisOperation[0] && (protectionCharm!=null || synthesisOperation[2]) ) ? protectionId : 0;
			int lucky = (synthesisOperation[1] && (luckyCharm!=null || synthesisOperation[3])) ? luckyId : 0;
			RequestFactory.SendPlayerStarBagRequest( synthesisOperation[5] ? (byte)4 : (byte)3, 0, GeneralStar.Star_id, 0, synthesisItemNum, protection, lucky, synthesisOperation[2], synthesisOperation[3], synthesisOperation[5] ? synthesisNum : 1);
		}
	}

}
