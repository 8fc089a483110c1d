// Obi's ObiCollider: plain stand-in for a collider that Obi's particles collide with; state only.
using UnityEngine;

namespace Obi
{
	public class ObiCollider : MonoBehaviour
	{
	}
}
