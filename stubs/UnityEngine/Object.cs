// UnityEngine.Object: working replacement of the engine's object base (fake null, Instantiate cloning serialized fields, deferred Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int s_nextId;
		private readonly int m_instanceId = ++s_nextId;

		internal bool m_destroyed;

		public string name { get; set; }

		public HideFlags hideFlags { get; set; }

		public override string ToString() => $"{name} ({GetType().Name})";

		public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;

		public override int GetHashCode() => m_instanceId;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed;
			bool bNull = b is null || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public static void Destroy(Object obj, float t = 0f) => EngineHost.Destroy(obj, t);

		public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of any object is moved here; Unity only warns and does nothing when the
			// target is not a root.
			if (go != null)
				EngineHost.MoveToDontDestroyOnLoad(go.transform.root.gameObject);
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
			!includeInactive ? FindObjectsOfType<T>() : EngineHost.AllGameObjects()
				.SelectMany(g => typeof(T) == typeof(GameObject) ? new Object[] { g } : g.GetComponents<Component>())
				.OfType<T>().ToArray();

		/// <summary>
		/// Only GameObjects and their components are searched, unlike Unity, which also returns
		/// other loaded objects of the type, such as assets.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			EngineHost.AllGameObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => typeof(T) == typeof(GameObject) ? new Object[] { g } : g.GetComponents<Component>())
				.OfType<T>().ToArray();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);

		/// <summary>
		/// worldPositionStays is ignored: the clone always keeps its local values under parent,
		/// unlike Unity, where true keeps the world position.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

		private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject asset)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(asset.GetType(), true);
				CopySerializedFields(asset, copy, new Dictionary<Object, Object>());
				copy.name = asset.name + "(Clone)";
				return copy;
			}

			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			EngineHost.BeginDefer();
			try
			{
				GameObject clone = CloneHierarchy(source, map);
				clone.name = source.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component)
						CopySerializedFields(pair.Key, pair.Value, map);
				if (parent != null)
					clone.transform.SetParent(parent, false);
				else
					EngineHost.AddRoot(clone);
				if (position.HasValue)
					clone.transform.position = position.Value;
				if (rotation.HasValue)
					clone.transform.rotation = rotation.Value;
				return map[original];
			}
			finally
			{
				EngineHost.EndDefer();
			}
		}

		private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name, detached: true);
			clone.AddComponentOfType(source.transform.GetType(), awake: false);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.SetActiveSilently(source.activeSelf);
			clone.layer = source.layer;
			clone.tag = source.tag;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.GetComponents<Component>())
			{
				if (c is Transform)
					continue;
				map[c] = clone.AddComponentOfType(c.GetType(), awake: false);
			}
			foreach (Transform child in source.transform)
				CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform, false);
			return clone;
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference))) && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
						yield return f;
		}

		internal static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _:
				// A delegate in a public field is carried over to the clone here; Unity does not
				// serialize delegates, so its clone does not get the source's.
				case Delegate _:
					return value;
				case Array array:
					var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
						newArray.SetValue(CloneValue(array.GetValue(i), map), i);
					return newArray;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						newList.Add(CloneValue(item, map));
					return newList;
			}
			Type type = value.GetType();
			// A value whose type is not marked Serializable is shared by reference with the clone
			// here, where Unity would not copy it.
			if (type.IsPrimitive || type.IsEnum || !type.IsSerializable)
				return value;
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopySerializedFields(value, copy, map);
			return copy;
		}
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}
}
