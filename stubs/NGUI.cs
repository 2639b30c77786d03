// Stand-in for the NGUI toolkit, which can't be had here: only the fields that the game's code sets
// and reads. Nothing is drawn and nothing is animated.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn
	}

	public Method method;
	public float delay;
	public float duration = 1;
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
}
