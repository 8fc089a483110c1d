// Obi's ObiRope (rope physics): plain stand-in; a rope is an object in the scene whose transform is where it is fixed.
using UnityEngine;

namespace Obi
{
	public class ObiRope : MonoBehaviour
	{
		public bool simulateWhenOutsideBounds { get; set; }
	}
}
