using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using com.think.messages;
using com.think.data.cache;
using com.think.data.cache.package;
using com.think.data.prefab;
using com.think.scene.generalStar;
using static MergeScene;

// The singletons and the stand-ins keep state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MergeScreenTests
{
	private GeneralStarSynthesisViewer viewer;
	private GeneralStarSynthesisInfo info;

	public MergeScreenTests()
	{
		Engine.reset();
		PackageManager.instance = new PackageManager();
		SceneManager.Instance = new SceneManager();
		GeneralStarManager.instance = new GeneralStarManager();
	}

	// Two luck stacks, 301 and 302, worth 20 each, and protection charm 401.
	private static List<BagResponse> charms()
	{
		return new List<BagResponse> { charm(301, 4, 1, 20), charm(302, 4, 2, 20), charm(401, 5, 1, 0) };
	}

	private void open(List<BagResponse> bag, params StarBagResponse[] stars)
	{
		viewer = MergeScene.open(stars.ToList(), bag);
		info = viewer.synthesisInfo;
		Engine.run(0.3f);
	}

	private void pick(int item)
	{
		viewer.starPack.items[item].gameObject.SendMessage("OnClick");
		Engine.run(0.5f);
	}

	private void send(int keyEvent)
	{
		info.gameObject.SendMessage("OnItemOperation", keyEvent);
	}

	private void merge()
	{
		info.gameObject.SendMessage("OnSynthesis");
		Engine.run(0.1f);
	}

	private static string[] shown(IEnumerable<UISprite> sprites)
	{
		return sprites.Where(s => s.gameObject.activeSelf).Select(s => s.spriteName).ToArray();
	}

	private static string[] children(Component parent)
	{
		return parent.transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	[Fact]
	public void OpeningRequestsTheBadgeListAndTheBackpack()
	{
		viewer = MergeScene.open(new List<StarBagResponse> { star(1, 1, 6, 20), star(2, 5, 2, 10) }, charms());
		Engine.run(0);
		Assert.Null(viewer.synthesisInfo.labelNumLucky.text);
		Engine.run(0.2f);
		Assert.Equal(new[] { 1, 2 }, viewer.starPack.items.Select(i => i.Response.Star_id));
		Assert.True(viewer.objStarSynthesisTip.activeSelf);
		Assert.Equal("3", viewer.synthesisInfo.labelNumLucky.text);
	}

	[Fact]
	public void OpeningWithACachedBackpackReadsTheCountsAtOnceAndRequestsNone()
	{
		PackageManager.instance.setPack(charms());
		viewer = MergeScene.open(new List<StarBagResponse>(), new List<BagResponse>());
		Engine.run(0);
		Assert.Equal("3", viewer.synthesisInfo.labelNumLucky.text);
		Engine.run(0.5f);
		Assert.Equal("3", viewer.synthesisInfo.labelNumLucky.text);
	}

	[Fact]
	public void StartShowsTheCharmsAndTheHintFromTheConfig()
	{
		open(new List<BagResponse>());
		Assert.Equal(new[] { "保护符", "30001", "幸运符", "30002" }, new[] { info.labelNameProtection.text, info.spriteProtectionIcon.spriteName, info.labelNameLucky.text, info.spriteLuckyIcon.spriteName });
		Assert.Equal(GeneralStarManager.instance.StarSynthesisInfo, info.labelSynthesisTip.text);
	}

	[Fact]
	public void CharmCountsFollowTheBackpack()
	{
		open(charms());
		Assert.Equal(new[] { "3", "301", "1", "401" }, new[] { info.labelNumLucky.text, info.spriteLuckyIcon.spriteName, info.labelNumProtection.text, info.spriteProtectionIcon.spriteName });
		Assert.Equal(Color.white, info.spriteProtectionIcon.color);
		PackageManager.instance.setPack(new List<BagResponse> { charm(302, 4, 2, 20) });
		Engine.run(0.06f);
		Assert.Equal("1", info.labelNumProtection.text);
		Engine.run(0.06f);
		Assert.Equal(new[] { "2", "302", "0" }, new[] { info.labelNumLucky.text, info.spriteLuckyIcon.spriteName, info.labelNumProtection.text });
		Assert.NotEqual(Color.white, info.spriteProtectionIcon.color);
	}

	[Fact]
	public void PickingABadgeFillsItsSlotsOneByOne()
	{
		open(charms(), star(1, 3, 3, 20), star(2, 3, 0, 20));
		viewer.starPack.items[0].gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { "20103", "20203" }, shown(info.spriteStarIcons));
		Assert.Equal("20%", info.labelprobabilitySpecial.text);
		Engine.run(0.5f);
		Assert.Equal(new[] { "20103", "20103", "20103", "20203", "20203", "20203" }, shown(info.spriteStarIcons));
		Assert.Equal("60%", info.labelprobabilitySpecial.text);
		Assert.Equal(new[] { "20104", "20204" }, shown(new[] { info.spriteSpecialIcon, info.spriteSpecialIcon2 }));
		Assert.True(info.spriteSynthesisOperation[4].transform.parent.gameObject.activeSelf);
		Assert.Equal("军牌不足自动购买(3级军牌)", info.labelStarBuy.text);
		Assert.Null(viewer.objStarSynthesisTip);
		// A badge with no copies, picked while the slots still fill, leaves nothing to merge.
		viewer.starPack.items[0].gameObject.SendMessage("OnClick");
		pick(1);
		merge();
		Assert.Empty(shown(info.spriteStarIcons));
		Assert.Equal("0%", info.labelprobabilitySpecial.text);
		Assert.DoesNotContain(Param.GENERAL_STAR_SYNTHESIS_3, children(info.spriteSpecialIcon.transform.parent));
	}

	[Fact]
	public void AMaxLevelBadgeKeepsTheMaxLevelTextAndCannotMerge()
	{
		open(charms(), star(1, 2, 3, 20), star(2, 5, 2, 10));
		pick(0);
		Assert.False(info.spriteSynthesisOperation[4].transform.parent.gameObject.activeSelf);
		pick(1);
		Assert.Equal("[ff0000]已达最高等级!", info.labelprobabilitySpecial.text);
		Assert.Empty(shown(new[] { info.spriteSpecialIcon, info.spriteSpecialIcon2 }));
		send(17);
		Assert.Equal("[ff0000]已达最高等级!", info.labelprobabilitySpecial.text);
		merge();
		Assert.Equal(new[] { "该军牌已达最大等级，无法合成！" }, SceneManager.Instance.tips);
		Assert.Equal(2, GameServer.instance.Stars[1].Nums);
	}

	[Fact]
	public void ACharmToggleWithoutTheCharmRevertsAndHighlightsIt()
	{
		open(new List<BagResponse>(), star(1, 1, 3, 20));
		pick(0);
		send(2);
		Assert.Equal("10115", info.spriteSynthesisOperation[1].spriteName);
		Assert.Equal("60%", info.labelprobabilitySpecial.text);
		Assert.Single(info.spriteLuckyIcon.transform);
	}

	[Fact]
	public void CharmTogglesWithTheCharm()
	{
		open(charms(), star(1, 1, 3, 20));
		pick(0);
		send(2);
		Assert.Equal("10116", info.spriteSynthesisOperation[1].spriteName);
		Assert.Equal("80%", info.labelprobabilitySpecial.text);
		Assert.True(info.spriteSynthesisOperation[3].transform.parent.gameObject.activeSelf);
		send(1);
		Assert.False(info.spriteSynthesisOperation[2].transform.parent.gameObject.activeSelf);
		TweenPosition move = info.transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<TweenPosition>()).Single(t => t != null);
		Assert.Equal(info.transItemProbtection.localPosition, move.to);
		Assert.Equal(new Vector3(250, 250, 1), move.gameObject.GetComponent<TweenScale>().to);
		send(1);
		Assert.DoesNotContain(info.transform.Cast<Transform>(), t => t.gameObject.GetComponent<TweenPosition>() != null);
		send(4);
		send(2);
		Assert.Equal(new[] { "10115", "10115" }, new[] { info.spriteSynthesisOperation[1].spriteName, info.spriteSynthesisOperation[3].spriteName });
		Assert.False(info.spriteSynthesisOperation[3].transform.parent.gameObject.activeSelf);
		Assert.Equal("60%", info.labelprobabilitySpecial.text);
	}

	[Fact]
	public void ChanceIsCappedAt100AndCountsLuckOnlyWhileOn()
	{
		open(charms(), star(1, 1, 4, 25));
		pick(0);
		send(2);
		Assert.Equal("100%", info.labelprobabilitySpecial.text);
		send(17);
		Assert.Equal("95%", info.labelprobabilitySpecial.text);
		send(2);
		Assert.Equal("75%", info.labelprobabilitySpecial.text);
	}

	[Fact]
	public void AutoBuyAndBatchTogglesSwitchTheirSprite()
	{
		open(charms());
		for(int keyEvent = 3; keyEvent <= 6; keyEvent++)
		{
			send(keyEvent);
			Assert.Equal("10116", info.spriteSynthesisOperation[keyEvent - 1].spriteName);
			send(keyEvent);
			Assert.Equal("10115", info.spriteSynthesisOperation[keyEvent - 1].spriteName);
		}
	}

	[Fact]
	public void BuyingACharmShowsTheTipOrOpensTheBuyScreen()
	{
		open(charms());
		send(10);
		Assert.Equal(new[] { GeneralStarManager.instance.ProtectionCharmBuyTip }, SceneManager.Instance.tips);
		send(11);
		Engine.run(0);
		Assert.Equal(1, SceneManager.Instance.getScene<GeneralStarCharmBuyViewer>().CharmType);
	}

	[Fact]
	public void RemovingASlotHidesItAndLowersTheChance()
	{
		open(charms(), star(1, 3, 3, 20));
		pick(0);
		send(17);
		Assert.Equal(new[] { "20103", "20103", "20203", "20203" }, shown(info.spriteStarIcons));
		Assert.Equal("40%", info.labelprobabilitySpecial.text);
	}

	[Fact]
	public void MergingPlaysTheEffectsThenSendsOnTheNextFrameWithTheCharmsThatAreOn()
	{
		open(charms(), star(1, 1, 6, 20));
		pick(0);
		send(1);
		info.gameObject.SendMessage("OnSynthesis");
		Assert.Equal(4, info.spriteStarIcons.Count(s => children(s.transform.parent).Contains(Param.GENERAL_STAR_SYNTHESIS_1)));
		Assert.Contains(Param.GENERAL_STAR_SYNTHESIS_3, children(info.spriteSpecialIcon.transform.parent));
		Assert.Equal(6, GameServer.instance.Stars[0].Nums);
		Engine.run(0);
		Assert.Equal(2, GameServer.instance.Stars[0].Nums);
		Assert.Equal(new[] { 301, 302 }, GameServer.instance.Bag.Select(b => b.ItemId));
	}

	[Fact]
	public void ABatchMergeRunsNumsPerSlotsTimes()
	{
		open(charms(), star(1, 1, 9, 20));
		pick(0);
		send(6);
		merge();
		Assert.Equal(1, GameServer.instance.Stars[0].Nums);
	}

	[Fact]
	public void ALevelUpShowsAfterTheSuccessEffectAndAFailureAtOnce()
	{
		open(charms(), star(1, 1, 8, 20));
		pick(0);
		merge();
		Assert.Equal(4, info.GeneralStar.Nums);
		Engine.run(0.5f);
		send(2);
		merge();
		Assert.Contains(Param.GENERAL_STAR_SYNTHESIS_2, children(viewer));
		Assert.Equal(2, viewer.starPack.items[0].Response.StarDetail.Star_lvl);
		Assert.Equal(1, info.GeneralStar.StarDetail.Star_lvl);
		Engine.run(1);
		Assert.Equal(new[] { 2, 1 }, new[] { info.GeneralStar.StarDetail.Star_lvl, info.GeneralStar.Nums });
	}

	[Fact]
	public void AReplyForAnotherBadgeIsNotApplied()
	{
		open(charms(), star(1, 1, 4, 20), star(2, 1, 2, 20));
		pick(0);
		send(2);
		merge();
		pick(1);
		Engine.run(1);
		Assert.Equal(2, info.GeneralStar.Star_id);
	}

	[Fact]
	public void BackClosesTheScreen()
	{
		open(charms());
		viewer.gameObject.SendMessage("OnSynthesisOperation", 1);
		Assert.Null(SceneManager.Instance.getScene<GeneralStarSynthesisViewer>());
		Assert.Empty(children(viewer));
	}

	private class Updater : IPackageUpdater
	{
		public int notices;

		public void UpdateItem(IUpdateItem item, UpdateType type)
		{
			notices++;
		}

		public void UpdateItemList(List<IUpdateItem> items)
		{
		}
	}

	[Fact]
	public void UpdatersHearOfEachBackpackUntilUnregistered()
	{
		Updater updater = new Updater();
		((IManager)PackageManager.instance).regist(updater);
		PackageManager.instance.setPack(charms());
		Assert.Equal(3, updater.notices);
		((IManager)PackageManager.instance).unregist(updater);
		PackageManager.instance.setPack(charms());
		Assert.Equal(3, updater.notices);
	}
}
