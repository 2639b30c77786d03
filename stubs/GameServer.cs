// Stand-in for the game server and the connection to it, which can't be had here. It holds one
// player's badges and backpack, as the example or a test gives them, answers each request from them,
// and hands a copy of each answer to RequestFactory.Receive on the next frame, as a connection would.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using com.think.messages;

public class GameServer : MonoBehaviour
{
	public static GameServer instance;
	public List<StarBagResponse> Stars = new List<StarBagResponse>();
	public List<BagResponse> Bag = new List<BagResponse>();
	private Queue<object> replies = new Queue<object>();

	// Type 0 answers the badge list. Types 3 and 4 merge num copies of the badge, once or times
	// times, spending one of each charm named by id; a merge succeeds when its chance reaches 100.
	public void PlayerStarBag(byte type, int starId, int num, int protectionId, int luckyId, int times)
	{
		if(type == 0)
		{
			reply(new PlayerStarBagResponse { PlayerStarBag = Stars });
			return;
		}
		StarBagResponse star = Stars.Find(s => s.Star_id == starId);
		int bagNums = Bag.Sum(b => b.Nums);
		int merged = 0;
		for(int i = 0; i < times && num > 0 && star.Nums >= num; i++)
		{
			star.Nums -= num;
			spend(protectionId);
			BagResponse lucky = spend(luckyId);
			if(num * star.StarDetail.Probability + (lucky == null ? 0 : lucky.ItemDetail.Wish_probability) >= 100)
				merged++;
		}
		if(merged > 0)
		{
			// The copies that were not merged stay as a badge of their own.
			if(star.Nums > 0)
				Stars.Add(new StarBagResponse { Star_id = Stars.Max(s => s.Star_id) + 1, Nums = star.Nums, StarDetail = copy(star.StarDetail) });
			star.Nums = merged;
			star.StarDetail.Star_lvl++;
			star.StarDetail.IconID++;
		}
		reply(star);
		if(Bag.Sum(b => b.Nums) != bagNums)
			reply(Bag);
	}

	// Operation 1 answers the backpack.
	public void PackageOperation(int operation)
	{
		if(operation == 1)
			reply(Bag);
	}

	private BagResponse spend(int itemId)
	{
		BagResponse charm = Bag.Find(b => itemId != 0 && b.ItemId == itemId);
		if(charm != null && --charm.Nums == 0)
			Bag.Remove(charm);
		return charm;
	}

	private static T copy<T>(T message)
	{
		return (T)JsonSerializer.Deserialize(JsonSerializer.Serialize(message, message.GetType()), message.GetType());
	}

	private void reply(object message)
	{
		replies.Enqueue(copy(message));
		Invoke("deliver", 0);
	}

	private void deliver()
	{
		RequestFactory.Receive(replies.Dequeue());
	}
}
