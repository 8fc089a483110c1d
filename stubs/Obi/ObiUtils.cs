// Obi's ObiUtils: working replacement of the particle phase flags the code reads.
using UnityEngine;

namespace Obi
{
	public static class ObiUtils
	{
		[System.Flags]
		public enum ParticleFlags
		{
			SelfCollide = 1 << 24,
			Fluid = 1 << 25
		}

		/// <summary>The flags held in a phase's high bits (the low bits are its group).</summary>
		public static ParticleFlags GetFlagsFromPhase(int phase) => (ParticleFlags)(phase & ~0x00ffffff);

		/// <summary>The first colour when the value holds the flag, else the second.</summary>
		public static Color MakeColor(int value, ParticleFlags flag, Color withFlag, Color withoutFlag) => (value & (int)flag) != 0 ? withFlag : withoutFlag;
	}
}
