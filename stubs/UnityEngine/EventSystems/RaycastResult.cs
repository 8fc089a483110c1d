// UnityEngine.EventSystems.RaycastResult: working replacement; a UI object a raycast found.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
}
