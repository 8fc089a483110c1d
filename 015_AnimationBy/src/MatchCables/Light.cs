/*
 * Keeps a settable on/off flag next to an editor-assigned renderer, glow effect, and active and
 * inactive materials.
 */
using UnityEngine;

namespace MatchCables
{
	public class Light : MonoBehaviour
	{
		private bool isActive;
		[SerializeField] private MeshRenderer meshRenderer;
		[SerializeField] private ParticleSystem glowEffect;

		[Space]
		[SerializeField] private Material activeMaterial;
		[SerializeField] private Material inactiveMaterial;

		public bool IsActive { get => isActive; set => isActive = value; }
	}
}
