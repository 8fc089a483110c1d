using DG.Tweening;
using Game;
using Game.Bombing;
using UnityEngine;

namespace ScrewsTwisting
{
	/// <summary>
	/// Implements Instrument.IInteractable so it can be handled through that interface.
	/// </summary>
	public class ScrewTwist : MonoBehaviour, Instrument.IInteractable
	{
		[SerializeField] private CapsuleCollider _collider;
		[SerializeField] private MeshRenderer _screwMeshRenderer;
		[SerializeField] private Rigidbody _rigidbody;
		/// <summary>
		/// Inspector values; per-scroll time and angle apply to each single scroll step.
		/// </summary>
		[SerializeField] private int _scrollCount;
		[SerializeField] private float _timePerScroll;
		[SerializeField] private float _rotationAnglePerScroll;
		private int _currentScrollCount;
		private float _offsetPerScroll;
		private Sequence _sequence;
		/// <summary>
		/// Internal, so other classes in the same assembly, such as CapScrews, can read and write
		/// it.
		/// </summary>
		internal int current_distance;

		public bool IsModuleActive
		{
			get { return default(bool); }
		}

		/// <summary>
		/// Only this class can set IsInteractable; others can only read it.
		/// </summary>
		public bool IsInteractable { get; private set; }

		private bool IsScrollFinished
		{
			get { return default(bool); }
		}

		private void Start()
		{
		}

		public void ScrollScrew(float speed)
		{
		}

		private void ScrollScrewPart(float speed)
		{
		}

		private void InitStartState()
		{
		}

		private void SetPhysicsEnabled(bool isEnable)
		{
		}
	}
}
