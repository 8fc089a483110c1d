/*
 * A pressable pad that shows its state through its first two materials and tests touch rays with a
 * sphere cast.
 */
using UnityEngine;

namespace Numpad
{
	public class Pad : MonoBehaviour
	{
		[SerializeField] private MeshRenderer meshRenderer;
		[SerializeField] private Material pressedMaterial;
		[SerializeField] private Material unpressedMaterial;
		private bool isPressed;

		public bool IsPressed
		{
			get => isPressed;
			set
			{
				// An unchanged value returns early, so materials are rebuilt only on a change;
				// Awake's false therefore does not repaint a new pad.
				if (isPressed == value) return;
				isPressed = value;

				// The current materials are kept but slots 0 and 1 are always written, so the renderer
				// needs at least two materials.
				var materials = (Material[])meshRenderer.materials.Clone();

				materials[0] = isPressed ? pressedMaterial : unpressedMaterial;
				materials[1] = isPressed ? pressedMaterial : unpressedMaterial;

				meshRenderer.materials = materials;
			}
		}

		public void Awake()
		{
			IsPressed = false;
		}

		public bool IsHit(Ray ray)
		{
			// A radius-3 sphere cast with no distance or layer limit; only the first collider hit
			// counts, so a pad behind another one is not hit.
			Physics.SphereCast(ray, 3f, out var ball);

			if (ball.transform == null)
				return false;

			if (!gameObject.Equals(ball.transform.gameObject))
				return false;

			return true;
		}

		/// <summary>
		/// Unity editor callback that fills an empty renderer reference from this GameObject.
		/// </summary>
		private void Reset()
		{
			if(meshRenderer == null)
				meshRenderer = GetComponent<MeshRenderer>();
		}
	}
}
