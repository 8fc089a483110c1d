// Obi's ObiRigidbody (a rigidbody Obi's particles pull on): plain stand-in; the body is not simulated.
using UnityEngine;

namespace Obi
{
	public class ObiRigidbody : MonoBehaviour
	{
	}
}
