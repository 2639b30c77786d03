using UnityEngine;

namespace com.think.scene.apparel
{
	public class SynthesisInfo : MonoBehaviour
	{
	}
}
