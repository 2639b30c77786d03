/*
 * Hosts the badge merge screen. On start it reads charm counts from the cached package, or
 * requests the package when none is cached, asks for the star bag, and registers with
 * PackageManager until destroyed. Server data arrives through StarList and StarBag, which feed the
 * badge package and refresh the merge panel, and selecting a badge pushes it into
 * GeneralStarSynthesisInfo. Package notices trigger a delayed recount of lucky and protection
 * charms that is handed to SetSynthesisCharm.
 */
using UnityEngine;
using com.think.messages;
using System.Collections.Generic;
using com.think.scene.apparel;
using com.think.data.cache.package;
using com.think.data.cache;
using com.think.data.prefab;

public class GeneralStarSynthesisViewer : SceneViewer,com.think.data.cache.package.IPackageUpdater,com.think.data.cache.IUpdater
{
    public GeneralStarPackage starPack;
    public GeneralStarSynthesisInfo synthesisInfo;
    public GameObject objStarSynthesisTip;
    public SynthesisInfo synthesisResultInfo;


    protected override void _OnStart()
    {
        base._OnStart();
        starPack.MParent = gameObject;
        if(PackageManager.instance.piPack == null)
        {
            RequestFactory.GetPackageOperation(1, 0, 0, 0);
        }
        else
        {
            GetLuckyCharmNum();
        }
        // This is request type 0, unlike the merge types 3 and 4 that the panel sends.
        RequestFactory.SendPlayerStarBagRequest(0, 0, 0, 0, 0, 0, 0, false, false,0);
        PackageManager.instance.regist(this);
    }
    protected override void _OnDestroy()
    {
        PackageManager.instance.unregist(this);
        base._OnDestroy();
    }

    /// <summary>
    /// A response one level above the panel's current badge plays the merge effect and delays the
    /// panel refresh by 1 s; any other response refreshes at once. The badge package is updated in
    /// both cases.
    /// </summary>
    public StarBagResponse StarBag{
        set{
            // Stored in a field so the delayed UpdateBagResponse can read it.
            tempResponse = value;
            if(synthesisInfo.GeneralStar != null)
            {
                if(tempResponse.StarDetail.Star_lvl == synthesisInfo.GeneralStar.StarDetail.Star_lvl +1)
                {
                    Object effectObj1 = PrefabComponentManager.instance.GetPrefabComponent(Param.GENERAL_STAR_SYNTHESIS_2);
                    if(effectObj1 != null)
                    {
                        Utils.getInst(this.gameObject,effectObj1);
                    }
                    Invoke("UpdateBagResponse",1);
                }else
                {
                    UpdateBagResponse();
                }
            }
            starPack.StarBag = tempResponse;
        }
    }
	
	public PlayerStarBagResponse StarList{
		set{
			starPack.playerStarBag = value.PlayerStarBag;
			if(value != null && value.PlayerStarBag.Count > 0 && objStarSynthesisTip != null)
			{
				Utils.SetActive(objStarSynthesisTip,true);
			}
		}
	}

    private StarBagResponse currentStarItem;
    private StarBagResponse tempResponse;

    private void UpdateBagResponse()
    {
        // Refreshes only if the panel still shows the same badge, so a late response doesn't
        // replace a newer selection.
        if(tempResponse != null && synthesisInfo.GeneralStar != null && synthesisInfo.GeneralStar.Star_id == tempResponse.Star_id)
        {
            synthesisInfo.GeneralStar = tempResponse;
        }
    }

    /// <summary>
    /// Selecting any badge removes the merge tip for good.
    /// </summary>
    private void OnSelectionStarItem(GeneralStarItem starItem)
    {
        currentStarItem = starItem.Response;
        synthesisInfo.GeneralStar = starItem.Response;
		if(objStarSynthesisTip != null)
		{
			Utils.SetActive(objStarSynthesisTip,false);
			GameObject.Destroy(objStarSynthesisTip);
			objStarSynthesisTip = null;
		}
    }

    private void OnSynthesisOperation(int keyEvent)
    {
        switch (keyEvent)
        {
            // Key 1 closes the screen; 2 and 3 do nothing.
            case 1:
                OnBack();
                break;
            case 2:
            case 3:
                break;
        }
    }


    public void UpdateItem(IUpdateItem item, UpdateType type)
    {
        // Recounts charms 0.1 s after a single-item update notice or any tip item.
        if( (item.GetUpdateItemType() == UpdateItemType.SINGLE && type==UpdateType.UPDATE_NOTICE)|| (item.GetUpdateItemType() == UpdateItemType.TIP))
        {
            Invoke("GetLuckyCharmNum",0.1f);
        }
    }

    /// <summary>
    /// SingleGoodsType 4 counts as lucky and 5 as protection. The first bag of each kind is passed
    /// along while counts sum over all bags, e.g. lucky stacks of 2 and 3 give the first bag with
    /// count 5.
    /// </summary>
    public void GetLuckyCharmNum()
    {
		if(PackageManager.instance.piPack != null)
		{
			BagResponse lucky =null,protection = null;
			int  lucky_num=0,protection_num=0;
			for(int i =0,max =PackageManager.instance.piPack.Bags.Count;i<max;i++)
			{
				BagResponse pBag = PackageManager.instance.piPack.Bags[i].Response;
				if(pBag.ItemDetail.SingleGoodsType == 4)
				{
					if(lucky == null)
					{
						lucky = pBag;
						lucky_num = pBag.Nums;
					}else
					{
						lucky_num+=pBag.Nums;
					}
				}else if(pBag.ItemDetail.SingleGoodsType == 5)
				{
					if(protection == null)
					{
						protection = pBag;
						protection_num = pBag.Nums;
					}else
					{
						protection_num+=pBag.Nums;
					}
				}
			}
			synthesisInfo.SetSynthesisCharm(lucky,lucky_num,protection,protection_num);
		}
    }

    public void UpdateItemList(List<IUpdateItem> items)
    {

    }
}
