// Cinemachine's CinemachineBrain: plain stand-in; keeps its blend settings, a blend is never under way.
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineBrain : MonoBehaviour
	{
		public CinemachineBlenderSettings m_CustomBlends;

		public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition { m_Time = 2f, m_Style = CinemachineBlendDefinition.Style.EaseInOut };

		public bool IsBlending => false;
	}
}
