using DG.Tweening;
using UnityEngine;

namespace ScrewsTwisting
{
	/// <summary>
	/// Implements Instrument.IInteractable so it can be handled through that interface. Each scroll
	/// turns the screw and lifts it by its share of its length; after the last it drops out.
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
			get { return GetComponentInParent<CapScrews>().IsModuleActive; }
		}

		/// <summary>
		/// Only this class can set IsInteractable; others can only read it.
		/// </summary>
		public bool IsInteractable { get; private set; }

		public bool IsForceInteractable => false;

		private bool IsScrollFinished
		{
			get { return _currentScrollCount >= _scrollCount; }
		}

		private void Start()
		{
			InitStartState();
		}

		/// <summary>One scroll step, unless the last is still turning or the screw is out.</summary>
		public void ScrollScrew(float speed)
		{
			if (!IsInteractable || (_sequence != null && _sequence.IsActive()))
				return;

			_currentScrollCount++;
			if (IsScrollFinished)
				IsInteractable = false;
			ScrollScrewPart(speed);
		}

		private void ScrollScrewPart(float speed)
		{
			float duration = _timePerScroll / speed;
			Vector3 position = transform.localPosition + transform.localRotation * Vector3.up * _offsetPerScroll;
			Quaternion rotation = transform.localRotation * Quaternion.Euler(0f, _rotationAnglePerScroll, 0f);
			DOTween.To(() => transform.localPosition, p => transform.localPosition = p, position, duration);
			DOTween.To(() => transform.localRotation, r => transform.localRotation = r, rotation, duration);
			_sequence = DOTween.Sequence().InsertCallback(duration, () =>
			{
				if (IsScrollFinished)
					SetPhysicsEnabled(true);
			});
		}

		private void InitStartState()
		{
			_currentScrollCount = 0;
			_offsetPerScroll = _collider.height / _scrollCount;
			IsInteractable = true;
			SetPhysicsEnabled(false);
		}

		private void SetPhysicsEnabled(bool isEnable)
		{
			_rigidbody.isKinematic = !isEnable;
		}
	}
}
