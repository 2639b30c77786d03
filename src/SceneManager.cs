using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SceneManager
{
	public static SceneManager Instance = new SceneManager();
	/// <summary>
	/// Tips shown to the player, oldest first.
	/// </summary>
	public List<string> tips = new List<string>();
	public List<SceneViewer> scenes = new List<SceneViewer>();

	public void AddTips(string text)
	{
		tips.Add(text);
	}

	/// <summary>
	/// Opens screen id with its viewer T.
	/// </summary>
	public T loadScene<T>(int id) where T : SceneViewer, new()
	{
		return new GameObject(Convert.ToString(id)).AddComponent<T>();
	}

	public T getScene<T>() where T : SceneViewer
	{
		return scenes.OfType<T>().FirstOrDefault();
	}

	/// <summary>
	/// Puts a highlight on target. Its art is missing: the highlight is a blank placeholder object.
	/// </summary>
	public void createHighLight(int id, Transform target, int type, int depth, float width, float height)
	{
		new GameObject("HighLight" + id).transform.parent = target;
	}
}
