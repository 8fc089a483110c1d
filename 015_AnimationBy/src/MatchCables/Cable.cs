/*
 * Groups a cable's plugs, target slots and light, and records the slot each plug sits in at start.
 */
using Obi;
using System.Linq;
using UnityEngine;

namespace MatchCables
{
	public class Cable : MonoBehaviour
	{
		[SerializeField] private Plug[] plugs;
		[SerializeField] private Slot[] targetSlots;
		[SerializeField] private Slot[] startSlots;

		[Space]
		[SerializeField] private Light light;

		public Plug[] Plugs => plugs;
		public Slot[] TargetSlots => targetSlots;
		public Light Light => light;

		/// <summary>
		/// True only when every target slot holds one of these plugs; a cable with no target slots
		/// counts as matched.
		/// </summary>
		public bool IsMatched => targetSlots.All(s => plugs.Any(p => p.Slot == s));

		private void Start()
		{
			startSlots = plugs.Select(p => p.Slot).ToArray();
		}
	}
}
