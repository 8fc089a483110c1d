// Zenject installers and scene context: small working replacement; the scene context installs its installers and injects the scene before the scripts' Awake.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
	public abstract class InstallerBase
	{
		[Inject]
		protected DiContainer Container { get; set; }

		public virtual void InstallBindings() => throw new NotImplementedException();
	}

	public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
	{
		public static void Install(DiContainer container)
		{
			var installer = container.Instantiate<TDerived>();
			installer.InstallBindings();
		}
	}

	public class MonoInstaller : MonoBehaviour
	{
		[Inject]
		protected DiContainer Container { get; set; }

		public virtual void InstallBindings() => throw new NotImplementedException();
	}

	public class ScriptableObjectInstaller : ScriptableObject
	{
		[Inject]
		protected DiContainer Container { get; set; }

		public virtual void InstallBindings() => throw new NotImplementedException();
	}

	/// <summary>
	/// The scene's context: on Awake it runs its installers, injects every script of its scene, then initializes
	/// the bound IInitializables; each frame it ticks the bound ITickables.
	/// </summary>
	public class SceneContext : MonoBehaviour
	{
		[SerializeField]
		private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();

		[SerializeField]
		private List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

		/// <summary>The container that a scene context of a later scene builds on (Zenject's parent contract).</summary>
		public static DiContainer ParentContainer { get; set; }

		private List<ITickable> m_tickables = new List<ITickable>();

		public DiContainer Container { get; private set; }

		public IEnumerable<MonoInstaller> Installers
		{
			get => _monoInstallers;
			set => _monoInstallers = value.ToList();
		}

		public IEnumerable<ScriptableObjectInstaller> ScriptableObjectInstallers
		{
			get => _scriptableObjectInstallers;
			set => _scriptableObjectInstallers = value.ToList();
		}

		private void Awake()
		{
			Container = new DiContainer(ParentContainer);
			foreach (MonoInstaller installer in _monoInstallers)
			{
				Container.Inject(installer);
				installer.InstallBindings();
			}
			foreach (ScriptableObjectInstaller installer in _scriptableObjectInstallers)
			{
				Container.Inject(installer);
				installer.InstallBindings();
			}
			var injectables = new List<object>(Container.QueuedForInject);
			foreach (GameObject root in gameObject.scene.GetRootGameObjects())
				injectables.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true).Where(b => !(b is MonoInstaller) && b != this));
			foreach (object injectable in injectables.Distinct())
				Container.Inject(injectable);
			foreach (IInitializable initializable in Container.ResolveAll<IInitializable>())
				initializable.Initialize();
			m_tickables = Container.ResolveAll<ITickable>();
		}

		private void Update()
		{
			foreach (ITickable tickable in m_tickables)
				tickable.Tick();
		}
	}
}
