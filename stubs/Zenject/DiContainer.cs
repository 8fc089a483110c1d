// Zenject DiContainer: small working replacement (bindings, constructor and [Inject] member injection, prefab instantiation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
	public class InjectAttribute : Attribute
	{
		public bool Optional { get; set; }
		public object Id { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter)]
	public class InjectOptionalAttribute : InjectAttribute
	{
		public InjectOptionalAttribute() => Optional = true;
	}

	public class ZenjectException : Exception
	{
		public ZenjectException(string message) : base(message) { }
	}

	public interface IInitializable
	{
		void Initialize();
	}

	public interface ITickable
	{
		void Tick();
	}

	public class DiContainer
	{
		private readonly Dictionary<Type, List<Binding>> m_bindings = new Dictionary<Type, List<Binding>>();

		public DiContainer(DiContainer parent = null)
		{
			Parent = parent;
			Bind<DiContainer>().FromInstance(this);
		}

		public DiContainer Parent { get; }

		internal readonly List<object> QueuedForInject = new List<object>();

		internal void Register(Type contract, Binding binding)
		{
			if (!m_bindings.TryGetValue(contract, out List<Binding> list))
				m_bindings[contract] = list = new List<Binding>();
			list.Add(binding);
		}

		public ConcreteBinder<TContract> Bind<TContract>() => new ConcreteBinder<TContract>(this, new[] { typeof(TContract) });

		public ConcreteBinder<object> Bind(params Type[] contracts) => new ConcreteBinder<object>(this, contracts);

		public ConcreteBinder<T> BindInterfacesTo<T>() => new ConcreteBinder<T>(this, typeof(T).GetInterfaces()).To<T>();

		public ConcreteBinder<T> BindInterfacesAndSelfTo<T>() => new ConcreteBinder<T>(this, typeof(T).GetInterfaces().Append(typeof(T)).ToArray()).To<T>();

		public ConcreteBinder<T> BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

		public FactoryBinder BindFactory<TContract, TFactory>() where TFactory : PlaceholderFactoryBase =>
			new FactoryBinder(this, typeof(TFactory), typeof(TContract));

		public FactoryBinder BindFactory<TParam1, TContract, TFactory>() where TFactory : PlaceholderFactoryBase =>
			new FactoryBinder(this, typeof(TFactory), typeof(TContract));

		public FactoryBinder BindFactory<TParam1, TParam2, TContract, TFactory>() where TFactory : PlaceholderFactoryBase =>
			new FactoryBinder(this, typeof(TFactory), typeof(TContract));

		public bool HasBinding<TContract>() => FindBindings(typeof(TContract)).Any();

		private IEnumerable<Binding> FindBindings(Type contract)
		{
			// This stops at the nearest container that holds bindings for the contract, so
			// ResolveAll never merges a parent's bindings with a child's; Zenject gathers both.
			for (DiContainer c = this; c != null; c = c.Parent)
				if (c.m_bindings.TryGetValue(contract, out List<Binding> list) && list.Count > 0)
					return list;
			return Enumerable.Empty<Binding>();
		}

		public TContract Resolve<TContract>() => (TContract)Resolve(typeof(TContract));

		public object Resolve(Type contract)
		{
			if (TryResolve(contract, out object result))
				return result;
			throw new ZenjectException($"Unable to resolve '{contract.Name}'.");
		}

		public TContract TryResolve<TContract>() => TryResolve(typeof(TContract), out object result) ? (TContract)result : default;

		private bool TryResolve(Type contract, out object result)
		{
			// With several bindings, the first one registered wins here; Zenject throws when a
			// single resolve finds more than one match.
			Binding binding = FindBindings(contract).FirstOrDefault();
			if (binding != null)
			{
				result = binding.GetInstance();
				return true;
			}
			if (contract.IsGenericType && contract.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = contract.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(contract);
				foreach (object item in ResolveAll(element))
					list.Add(item);
				result = list;
				return true;
			}
			result = null;
			return false;
		}

		public List<TContract> ResolveAll<TContract>() => ResolveAll(typeof(TContract)).Cast<TContract>().ToList();

		public IEnumerable<object> ResolveAll(Type contract) => FindBindings(contract).Select(b => b.GetInstance()).ToList();

		public T Instantiate<T>(IEnumerable<object> extraArgs = null) => (T)Instantiate(typeof(T), extraArgs);

		public object Instantiate(Type concrete, IEnumerable<object> extraArgs = null)
		{
			var args = new List<object>(extraArgs ?? Enumerable.Empty<object>());
			ConstructorInfo[] constructors = concrete.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ConstructorInfo constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
				?? constructors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
				?? constructors.OrderBy(c => c.GetParameters().Length).First();
			object instance = constructor.Invoke(ResolveParameters(constructor.GetParameters(), args, concrete));
			Inject(instance, args);
			return instance;
		}

		private object[] ResolveParameters(ParameterInfo[] parameters, List<object> args, Type owner)
		{
			var values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				values[i] = ResolveMember(parameters[i].ParameterType, args, parameters[i].IsOptional || parameters[i].IsDefined(typeof(InjectOptionalAttribute)),
					parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null, $"{owner.Name}({parameters[i].Name})");
			return values;
		}

		private object ResolveMember(Type type, List<object> args, bool optional, object fallback, string where)
		{
			object arg = args.FirstOrDefault(a => a != null && type.IsInstanceOfType(a));
			if (arg != null)
			{
				args.Remove(arg);
				return arg;
			}
			if (TryResolve(type, out object result))
				return result;
			if (optional)
				return fallback ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
			throw new ZenjectException($"Unable to resolve '{type.Name}' while building {where}.");
		}

		public void Inject(object injectable) => Inject(injectable, new List<object>());

		public void Inject(object injectable, IEnumerable<object> extraArgs)
		{
			var args = extraArgs as List<object> ?? new List<object>(extraArgs);
			var hierarchy = new List<Type>();
			for (Type t = injectable.GetType(); t != null && t != typeof(object); t = t.BaseType)
				hierarchy.Insert(0, t);
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (Type t in hierarchy)
			{
				foreach (FieldInfo field in t.GetFields(flags))
					if (field.GetCustomAttribute<InjectAttribute>() is InjectAttribute a)
						field.SetValue(injectable, ResolveMember(field.FieldType, args, a.Optional, null, $"{t.Name}.{field.Name}"));
				foreach (PropertyInfo property in t.GetProperties(flags))
					if (property.GetCustomAttribute<InjectAttribute>() is InjectAttribute a)
					{
						object value = ResolveMember(property.PropertyType, args, a.Optional, null, $"{t.Name}.{property.Name}");
						if (property.CanWrite)
							property.SetValue(injectable, value);
						else // a get-only auto-property: Zenject sets its backing field
							(t.GetField($"<{property.Name}>k__BackingField", flags) ?? throw new ZenjectException($"{t.Name}.{property.Name} has no setter")).SetValue(injectable, value);
					}
			}
			foreach (Type t in hierarchy)
				foreach (MethodInfo method in t.GetMethods(flags))
					if (method.IsDefined(typeof(InjectAttribute)))
						method.Invoke(injectable, ResolveParameters(method.GetParameters(), args, t));
		}

		/// <summary>Injects every script of a hierarchy, as Zenject does for the scene and for prefabs it instantiates.</summary>
		public void InjectGameObject(GameObject gameObject)
		{
			foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
				Inject(behaviour);
		}

		public GameObject InstantiatePrefab(UnityEngine.Object prefab) => InstantiatePrefab(prefab, null);

		public GameObject InstantiatePrefab(UnityEngine.Object prefab, Transform parentTransform)
		{
			GameObject source = prefab as GameObject ?? ((Component)prefab).gameObject;
			bool wasActive = source.activeSelf;
			source.SetActive(false);
			GameObject clone = UnityEngine.Object.Instantiate(source, parentTransform);
			source.SetActive(wasActive);
			InjectGameObject(clone);
			clone.SetActive(wasActive);
			return clone;
		}

		public T InstantiatePrefabForComponent<T>(UnityEngine.Object prefab, Transform parentTransform = null) =>
			InstantiatePrefab(prefab, parentTransform).GetComponent<T>();

		public T InstantiateComponent<T>(GameObject gameObject) where T : Component
		{
			T component = gameObject.AddComponent<T>();
			Inject(component);
			return component;
		}
	}
}
