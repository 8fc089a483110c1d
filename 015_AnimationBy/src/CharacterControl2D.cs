/*
 * Exposes acceleration, top speed and jump power settings beside a private Rigidbody reference.
 */
using UnityEngine;

public class CharacterControl2D : MonoBehaviour
{
	public float acceleration;

	public float maxSpeed;

	public float jumpPower;

	private Rigidbody unityRigidbody;

	public void Awake()
	{
	}

	private void FixedUpdate()
	{
	}
}
