using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using UnityEngine;

namespace ScrewsTwisting
{
	/// <summary>
	/// Screws and the fall option come from the Unity inspector, so scene data sets them. A tap on
	/// the module twists out the screw nearest to it one step; the module completes when every screw
	/// is out.
	/// </summary>
	public class CapScrews : ModuleClass
	{
		[SerializeField] private bool needFall;
		/// <summary>
		/// The order of this list is whatever the inspector holds.
		/// </summary>
		[SerializeField] private List<ScrewTwist> screws;
		private List<int> list_distances;
		private bool module_complited;

		public override ModuleType ModuleType
		{
			get { return default(ModuleType); }
		}

		public override bool InteractionControlled
		{
			get { return default(bool); }
		}

		protected override void Awake()
		{
			base.Awake();
			list_distances = new List<int>();
			CreateInteractionArray();
		}

		public override void StartModule()
		{
			base.StartModule();
			SubscribeLeanTouchTapEvent();
		}

		public override void DeactivateModule()
		{
			UnsubscribeLeanTouchTapEvent();
			base.DeactivateModule();
		}

		private void CreateInteractionArray()
		{
			SetInteractionArray(screws.Select(screw => screw.gameObject).ToArray());
		}

		public override void Demine()
		{
			module_complited = true;
			IsCompleted = true;
		}

		private void OnLeanTouchFingerTap(LeanFinger finger)
		{
			if (!IsModuleActive || module_complited)
				return;

			RaycastHit hit = IsHit(m_mainCamera.ScreenPointToRay(finger.ScreenPosition));
			if (hit.collider != null)
				ScrollNearScrew(hit.point);
		}

		/// <summary>The hit on this module's parts, or none.</summary>
		public RaycastHit IsHit(Ray ray)
		{
			if (Physics.Raycast(ray, out RaycastHit hit) && hit.transform.IsChildOf(transform))
				return hit;
			return default(RaycastHit);
		}

		private void ScrollNearScrew(Vector3 collisionPoint)
		{
			ScrewTwist screw = PopNearestScrew(collisionPoint);
			if (screw == null)
				return;

			screw.ScrollScrew(1f);
			PlayAudioUse();
			if (screws.TrueForAll(s => !s.IsInteractable))
			{
				module_complited = true;
				CompletedModule();
			}
		}

		/// <summary>The screw still in place nearest to the point (distances in hundredths).</summary>
		private ScrewTwist PopNearestScrew(Vector3 collisionPoint)
		{
			list_distances.Clear();
			foreach (ScrewTwist screw in screws)
			{
				screw.current_distance = Mathf.RoundToInt(Vector3.Distance(screw.transform.position, collisionPoint) * 100f);
				list_distances.Add(screw.current_distance);
			}
			return screws.Where(screw => screw.IsInteractable).OrderBy(screw => screw.current_distance).FirstOrDefault();
		}

		private void SubscribeLeanTouchTapEvent()
		{
			LeanTouch.OnFingerTap += OnLeanTouchFingerTap;
		}

		private void UnsubscribeLeanTouchTapEvent()
		{
			LeanTouch.OnFingerTap -= OnLeanTouchFingerTap;
		}
	}
}
