// UnityEngine.GameObject: working replacement (components, hierarchy activation, lifecycle hand-off to EngineHost).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		private bool m_activeSelf = true;
		internal SceneData m_scene;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool detached)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			m_components.Add(transform);
			if (!detached)
				EngineHost.AddRoot(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject => this;

		public int layer { get; set; }

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
		/// is not defined is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public Scene scene => new Scene(m_scene);

		public bool activeSelf => m_activeSelf;

		public bool activeInHierarchy => m_activeSelf && !m_destroyed && m_scene != null && m_scene.isLoaded
			&& (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool CompareTag(string value) => tag == value;

		internal void SetActiveSilently(bool value) => m_activeSelf = value;

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			if (before != activeInHierarchy)
				EngineHost.HierarchyActiveChanged(this, !before);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) => AddComponentOfType(type, awake: true);

		internal Component AddComponentOfType(Type type, bool awake)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				// A RectTransform takes the place of the Transform, as in the engine.
				if (!type.IsInstanceOfType(transform))
				{
					var replacement = (Transform)Activator.CreateInstance(type, true);
					replacement.Attach(this);
					transform.MoveTo(replacement);
					m_components[m_components.IndexOf(transform)] = replacement;
					transform = replacement;
				}
				return transform;
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.Attach(this);
			m_components.Add(component);
			if (awake)
				EngineHost.ComponentAdded(component);
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		public Component GetComponent(Type type) => m_components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_destroyed);

		public T[] GetComponents<T>() => m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			result.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform)
				Collect(child.gameObject, includeInactive, result);
		}

		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null)
						return c;
				}
			return default;
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			for (Transform t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					result.AddRange(t.gameObject.GetComponents<T>());
			return result.ToArray();
		}

		/// <summary>
		/// Only the whole name is compared here, so a path containing '/' matches only an object
		/// with exactly that name, unlike Unity, which follows the path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) =>
			EngineHost.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	}
}
