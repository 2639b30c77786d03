using UnityEngine;

/// <summary>
/// Base of every screen. An open screen is known to SceneManager until its object is destroyed.
/// </summary>
public class SceneViewer : MonoBehaviour
{
	private void Start()
	{
		_OnStart();
	}

	private void OnDestroy()
	{
		_OnDestroy();
	}

	protected virtual void _OnStart()
	{
		SceneManager.Instance.scenes.Add(this);
	}

	protected virtual void _OnDestroy()
	{
		SceneManager.Instance.scenes.Remove(this);
	}

	/// <summary>
	/// Closes the screen.
	/// </summary>
	public void OnBack()
	{
		Object.Destroy(gameObject);
	}
}
