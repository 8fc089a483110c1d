// Cinemachine's CinemachineBrain: plain stand-in; keeps its blend settings, a blend is never under way.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineBrain : MonoBehaviour
	{
		public CinemachineBlenderSettings m_CustomBlends;

		public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition { m_Time = 2f, m_Style = CinemachineBlendDefinition.Style.EaseInOut };

		public bool IsBlending => false;

		/// <summary>The live virtual camera: the active one of the highest priority.</summary>
		public CinemachineVirtualCamera ActiveVirtualCamera => FindObjectsOfType<CinemachineVirtualCamera>()
			.Where(c => c.isActiveAndEnabled).OrderByDescending(c => c.Priority).FirstOrDefault();
	}
}
