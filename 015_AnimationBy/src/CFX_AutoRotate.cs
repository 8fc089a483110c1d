/*
 * Spins its transform by rotation degrees per second in the chosen space.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;

	public Space space;

	private void Update()
	{
		base.transform.Rotate(this.rotation * Time.deltaTime, this.space);
	}
}
