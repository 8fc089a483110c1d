// Obi's sample ObiCharacter: plain stand-in keeping what the controller tells it and whether it is in fluid or on the ground.
using UnityEngine;

namespace Obi
{
	public class ObiCharacter : MonoBehaviour
	{
		public bool inFluid { get; set; }

		public bool onGround { get; set; } = true;

		public int Jumps { get; private set; }

		public string Animation { get; private set; }

		public void SetMovementDirection(Vector3 direction)
		{
		}

		public void Jump() => Jumps++;

		public void SetAnimation(string name, bool play)
		{
			if (play)
				Animation = name;
		}
	}
}
