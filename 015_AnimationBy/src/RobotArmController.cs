/*
 * Holds two arm section transforms, an actuator transform and a public speed value.
 */
using UnityEngine;

public class RobotArmController : MonoBehaviour
{
	public Transform section1;

	public Transform section2;

	public Transform actuator;

	public float speed;

	private void Update()
	{
	}
}
