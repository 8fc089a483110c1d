/*
 * Keeps an Obi rope cursor, its rope and a public minimum length value.
 */
using Obi;
using UnityEngine;

[RequireComponent(typeof(ObiRopeCursor))]
public class CursorController : MonoBehaviour
{
	private ObiRopeCursor cursor;

	private ObiRope rope;

	public float minLength;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
