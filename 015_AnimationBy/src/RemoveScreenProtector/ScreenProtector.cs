using Lean.Touch;
using UnityEngine;

namespace RemoveScreenProtector
{
	public class ScreenProtector : ModuleClass
	{
		[SerializeField] private ScreenProtectorRemoveSettings removeSettings;
		[SerializeField] private ScreenProtectorRemovedSettings removedSettings;
		/// <summary>
		/// Serialized, so the scale is set per instance in the inspector.
		/// </summary>
		[SerializeField] private Vector3 m_removingScale;
		private Animator animator;

		public override ModuleType ModuleType
		{
			get { return default(ModuleType); }
		}

		/// <summary>
		/// The public setter lets code outside this class swap the current state object.
		/// </summary>
		public IScreenProtectorState State { get; set; }

		public float RemoveAnimationTime
		{
			get { return default(float); }
			set { }
		}

		public ScreenProtectorRemoveSettings RemoveSettings
		{
			get { return default(ScreenProtectorRemoveSettings); }
		}

		public ScreenProtectorRemovedSettings RemovedSettings
		{
			get { return default(ScreenProtectorRemovedSettings); }
		}

		public Vector3 Right
		{
			get { return default(Vector3); }
		}

		protected override void Awake()
		{
		}

		/// <summary>
		/// Overrides ModuleClass.Update, so any per-frame work of the base runs only if this
		/// override calls it.
		/// </summary>
		public override void Update()
		{
		}

		public override void StartModule()
		{
		}

		public override void DeactivateModule()
		{
		}

		public override void Demine()
		{
		}

		public void StartRemoveAnimation()
		{
		}

		/// <summary>
		/// C# requires the out parameter to be assigned on every return, including a false one.
		/// </summary>
		public bool IsHit(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			return false;
		}

		private void OnFingerDown(LeanFinger finger)
		{
		}

		private void OnFingerSet(LeanFinger finger)
		{
		}

		private void OnFingerUp(LeanFinger finger)
		{
		}
	}
}
