// Cinemachine's CinemachineBlenderSettings and CinemachineBlendDefinition: plain stand-ins holding the blends.
using System;
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineBlenderSettings : ScriptableObject
	{
		public CustomBlend[] m_CustomBlends;

		[Serializable]
		public struct CustomBlend
		{
			public string m_From;
			public string m_To;
			public CinemachineBlendDefinition m_Blend;
		}
	}

	[Serializable]
	public struct CinemachineBlendDefinition
	{
		public enum Style { Cut, EaseInOut, EaseIn, EaseOut, HardIn, HardOut, Linear, Custom }

		/// <summary>
		/// Cinemachine's blend definition also has m_CustomCurve for the Custom style; this stub
		/// has none.
		/// </summary>
		public Style m_Style;
		public float m_Time;
	}
}
