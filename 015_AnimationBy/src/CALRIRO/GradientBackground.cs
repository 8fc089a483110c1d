using UnityEngine;

namespace CALRIRO
{
	/// <summary>The game scene's gradient background behind the bomb.</summary>
	public class GradientBackground : MonoBehaviour
	{
	}
}
