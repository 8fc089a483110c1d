using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class AddRandomVelocity : MonoBehaviour {

	public float intensity;

	// Update is called once per frame
	void Update () {
		// Velocity is replaced every frame, not added, and its length never exceeds intensity.
		GetComponent<Rigidbody2D>().velocity = Random.insideUnitCircle*intensity;
	}
}
