// Cinemachine's CinemachineVirtualCamera: plain stand-in; a camera pose with its priority, nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineVirtualCamera : MonoBehaviour
	{
		public int Priority { get; set; } = 10;

		public string Name => name;
	}
}
