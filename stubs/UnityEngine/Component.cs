// UnityEngine.Component and Behaviour: working replacement (component lookups, enabled state).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject m_gameObject;

		internal void Attach(GameObject go)
		{
			m_gameObject = go;
			// The name is copied once; in Unity a component's name is its GameObject's name, so a
			// later rename of either one is not seen by the other here.
			name = go.name;
		}

		public GameObject gameObject => m_gameObject;

		public Transform transform => m_gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public bool CompareTag(string value) => gameObject.CompareTag(value);

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

		public T[] GetComponents<T>() => gameObject.GetComponents<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);

		public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value)
					return;
				bool before = isActiveAndEnabled;
				m_Enabled = value;
				if (before != isActiveAndEnabled)
					EngineHost.EnabledChanged(this, !before);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
	}
}
