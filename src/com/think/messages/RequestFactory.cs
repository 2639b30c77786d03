using System.Collections.Generic;
using com.think.data.cache.package;

namespace com.think.messages
{
	/// <summary>
	/// Sends requests to the game server. Its replies come back through Receive, which hands each on.
	/// </summary>
	public class RequestFactory
	{
		public static void SendPlayerStarBagRequest(byte type, int index, int starId, int targetId, int num, int protectionId, int luckyId, bool autoBuyProtection, bool autoBuyLucky, int times)
		{
			GameServer.instance.PlayerStarBag(type, starId, num, protectionId, luckyId, times);
		}

		public static void GetPackageOperation(int operation, int itemId, int num, int targetId)
		{
			GameServer.instance.PackageOperation(operation);
		}

		// A backpack goes to PackageManager; the badge list and single badges go to the open
		// merge screen.
		public static void Receive(object message)
		{
			GeneralStarSynthesisViewer viewer = SceneManager.Instance.getScene<GeneralStarSynthesisViewer>();
			if(message is List<BagResponse>)
			{
				PackageManager.instance.setPack((List<BagResponse>)message);
			}
			else if(viewer != null && message is PlayerStarBagResponse)
			{
				viewer.StarList = (PlayerStarBagResponse)message;
			}
			else if(viewer != null && message is StarBagResponse)
			{
				viewer.StarBag = (StarBagResponse)message;
			}
		}
	}
}
