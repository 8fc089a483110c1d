// UnityEditor.Events.UnityEventTools: working replacement of the one call that wires a persistent listener, as the
// inspector does when a scene or prefab is authored; the start uses it to build what the scene files would hold.
using UnityEngine.Events;

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) =>
			unityEvent.AddPersistentListener((UnityEngine.Object)call.Target, call.Method.Name);
	}
}
