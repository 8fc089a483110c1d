// Obi's ObiActor: plain stand-in for an actor (a rope, cloth or fluid emitter); state only.
using UnityEngine;

namespace Obi
{
	public class ObiActor : MonoBehaviour
	{
	}
}
