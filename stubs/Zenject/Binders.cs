// Zenject binding forms the installers call: small working replacement (To, FromInstance, FromComponentInHierarchy, FromFactory, AsSingle, AsTransient, NonLazy).
using System;
using System.Linq;
using UnityEngine;

namespace Zenject
{
	internal sealed class Binding
	{
		public Func<object> Create;
		public bool Single;
		public object Instance;
		public bool HasInstance;

		public object GetInstance()
		{
			if (!Single)
				return Create();
			if (!HasInstance)
			{
				HasInstance = true;
				Instance = Create();
			}
			return Instance;
		}
	}

	public class ConcreteBinder<TContract>
	{
		private readonly DiContainer m_container;
		private readonly Binding m_binding = new Binding();
		private Type m_concrete;

		internal ConcreteBinder(DiContainer container, Type[] contracts)
		{
			m_container = container;
			m_concrete = contracts.Length == 1 ? contracts[0] : typeof(TContract);
			m_binding.Create = () => m_container.Instantiate(m_concrete);
			foreach (Type contract in contracts)
				container.Register(contract, m_binding);
		}

		public ConcreteBinder<TContract> To<TConcrete>() => To(typeof(TConcrete));

		public ConcreteBinder<TContract> To(Type concrete)
		{
			m_concrete = concrete;
			return this;
		}

		/// <summary>The instance is also queued for injection, which the scene context runs after its installers.</summary>
		public ConcreteBinder<TContract> FromInstance(object instance)
		{
			if (!(instance is DiContainer))
				m_container.QueuedForInject.Add(instance);
			m_binding.Create = () => instance;
			m_binding.Single = true;
			return this;
		}

		public ConcreteBinder<TContract> FromMethod(Func<DiContainer, object> method)
		{
			m_binding.Create = () => method(m_container);
			return this;
		}

		/// <summary>The first component of the bound type among the loaded scenes' objects.</summary>
		public ConcreteBinder<TContract> FromComponentInHierarchy()
		{
			m_binding.Create = () => UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => m_concrete.IsInstanceOfType(c));
			return this;
		}

		public ConcreteBinder<TContract> AsSingle()
		{
			m_binding.Single = true;
			return this;
		}

		public ConcreteBinder<TContract> AsTransient()
		{
			m_binding.Single = false;
			return this;
		}

		public ConcreteBinder<TContract> NonLazy()
		{
			// This resolves at once, so whatever the instance needs must already be bound; Zenject
			// builds NonLazy objects only after every installer has run.
			m_container.Resolve(m_concrete == typeof(object) ? typeof(TContract) : m_concrete);
			return this;
		}
	}

	public class FactoryBinder
	{
		private readonly PlaceholderFactoryBase m_factory;
		private readonly DiContainer m_container;

		internal FactoryBinder(DiContainer container, Type factoryType, Type contract)
		{
			m_container = container;
			m_factory = (PlaceholderFactoryBase)container.Instantiate(factoryType);
			m_factory.Creator = args => container.Instantiate(contract, args);
			container.Bind(factoryType).FromInstance(m_factory);
		}

		/// <summary>Creation is handed to a custom IFactory, built once by the container.</summary>
		public FactoryBinder FromFactory<TCustomFactory>()
		{
			var custom = new Lazy<object>(() => m_container.Instantiate(typeof(TCustomFactory)));
			m_factory.Creator = args =>
			{
				object factory = custom.Value;
				return factory.GetType().GetMethods().First(m => m.Name == "Create" && m.GetParameters().Length == args.Length).Invoke(factory, args);
			};
			return this;
		}
	}
}
