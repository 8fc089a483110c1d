using UnityEngine;

public class SlowmoToggler : MonoBehaviour
{
	public void Slowmo(bool slowmo)
	{
	}
}
