using System.Collections.Generic;
using DG.Tweening;
using Game.Buildings;
using Lean.Touch;
using ModulesLogic;
using UnityEngine;

namespace ScrewsTwisting
{
	/// <summary>
	/// Screws and the fall option come from the Unity inspector, so scene data sets them.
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
		}

		public override void StartModule()
		{
		}

		public override void DeactivateModule()
		{
		}

		private void CreateInteractionArray()
		{
		}

		public override void Demine()
		{
		}

		private void OnLeanTouchFingerTap(LeanFinger finger)
		{
		}

		public RaycastHit IsHit(Ray ray)
		{
			return default(RaycastHit);
		}

		private void ScrollNearScrew(Vector3 collisionPoint)
		{
		}

		private ScrewTwist PopNearestScrew(Vector3 collisionPoint)
		{
			return null;
		}

		private void SubscribeLeanTouchTapEvent()
		{
		}

		private void UnsubscribeLeanTouchTapEvent()
		{
		}
	}
}
