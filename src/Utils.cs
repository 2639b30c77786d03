using System;
using UnityEngine;

public class Utils
{
	public static void SetActive(GameObject obj, bool active)
	{
		if(obj != null)
			obj.SetActive(active);
	}

	public static string replace(string text, string key, string value)
	{
		return text.Replace(key, value);
	}

	/// <summary>
	/// Milliseconds since 1970.
	/// </summary>
	public static long getCurrentTime()
	{
		return DateTimeOffset.Now.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// Makes a copy of prefab under parent.
	/// </summary>
	public static GameObject getInst(GameObject parent, UnityEngine.Object prefab)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
		obj.transform.parent = parent.transform;
		return obj;
	}
}
