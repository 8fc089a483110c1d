/*
 * Holds private references to an Obi rope and its rope cursor.
 */
using Obi;
using UnityEngine;

public class CraneController : MonoBehaviour
{
	private ObiRopeCursor cursor;

	private ObiRope rope;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
