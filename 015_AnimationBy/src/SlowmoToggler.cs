using UnityEngine;

public class SlowmoToggler : MonoBehaviour
{
	/// <summary>Slows the game's time to a quarter, or back to normal.</summary>
	public void Slowmo(bool slowmo)
	{
		Time.timeScale = slowmo ? 0.25f : 1f;
	}
}
