/*
 * Runs a touch-driven cable-matching puzzle. Pressing a plug on the Interactive layer lifts it
 * from its slot. Dragging moves the solver, or the stand, over an empty slot under the finger or
 * one visible from the plug. Releasing puts the plug in the slot hit or in a visible empty slot.
 * After each drop the cable lights follow IsMatched, and once every cable matches, a timed
 * sequence scales and closes the module. The touch handlers are attached only between StartModule
 * and DeactivateModule, and selectPlug and emptySlots are set on press and then read during drag
 * and release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Lean.Touch;
using Obi;
using UnityEngine;
using Zenject;

namespace MatchCables
{
	public class MatchCables : GameModeModule
	{
		public override ModuleType ModuleType { get => ModuleType.MatchCables; }

		[Space]
		[SerializeField] private ObiSolver obiSolver;

		[Space]
		[SerializeField] private GameObject stand;

		[Inject] private FeedbackView feedbackView;

		private Cable[] cables;
		private Slot[] slots;
		private Plug[] plugs;
		private Plug selectPlug;
		/// <summary>
		/// Deferred LINQ query, so each enumeration re-reads the slots' current plugs; it stays
		/// null until a plug is first pressed.
		/// </summary>
		private IEnumerable<Slot> emptySlots;

		protected override void Awake()
		{
			ToggleView(false);
		}

		protected override void Start()
		{
			// Fills the arrays before the module starts, so the touch handlers never meet null
			// arrays; StartModule fills them again after showing the view.
			InitCables();
		}

		public override void StartModule()
		{
			// The parts are shown first: hidden objects are not found.
			ToggleView(true);
			InitCables();

			base.StartModule();

			LeanTouch.OnFingerDown += OnFingerDown;
			LeanTouch.OnFingerSet += OnFingerSet;
			LeanTouch.OnFingerUp += OnFingerUp;
		}

		public override void DeactivateModule()
		{
			ResetTracking();

			LeanTouch.OnFingerDown -= OnFingerDown;
			LeanTouch.OnFingerSet -= OnFingerSet;
			LeanTouch.OnFingerUp -= OnFingerUp;

			base.DeactivateModule();

			ToggleView(false);
		}

		public override void Demine()
		{
			ResetTracking();
			IsCompleted = true;
			HandleCompleteModule();
		}

		private void OnFingerDown(LeanFinger finger)
		{
			var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);

			if (!Physics.Raycast(ray, out var hit, 100, LayerMask.GetMask("Interactive")))
				return;

			// The plug is found from the hit collider's parents, and only plugs belonging to a
			// Cable count, so hitting another Interactive object ends the press here.
			var downPlug = cables
				.SelectMany(c => c.Plugs)
				.FirstOrDefault(p => p == hit.collider.gameObject.GetComponentInParent<Plug>());

			if (downPlug == null)
				return;

			Unplug(downPlug);
			Tracking = true;
			selectPlug = downPlug;
			// Called after Unplug, so the slot the plug just left counts as empty.
			SelectEmptySlots();
		}

		private void OnFingerSet(LeanFinger finger)
		{
			if (!Tracking)
				return;

			var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);

			// Unlike the press, this cast has no layer mask or distance limit.
			if (!Physics.Raycast(ray, out var hit))
				return;

			if(emptySlots != null)
				if (!emptySlots.Any(s => hit.collider.gameObject.Equals(s.gameObject)))
				{
					// nextSlot is null when no empty slot is in line of sight: nothing moves then.
					var nextSlot = GetClosestEmptySlot();
					if (nextSlot == null)
						return;

					// The solver follows the slot in x and z at height 0; without a solver the
					// stand moves instead.
					if(obiSolver != null)
						obiSolver.transform.position = new Vector3(nextSlot.Position.x, 0f, nextSlot.Position.z);
					else
						stand.transform.position = new Vector3(nextSlot.Position.x, 0f, nextSlot.Position.z);
				}
				else
				{
					// The hit object matched an empty slot's GameObject, so the Slot is on that
					// object itself.
					var selectedSlot = hit.collider.gameObject.GetComponent<Slot>();

					if(obiSolver != null)
						obiSolver.transform.position = new Vector3(selectedSlot.Position.x, 0f, selectedSlot.Position.z);
					else
						stand.transform.position = new Vector3(selectedSlot.Position.x, 0f, selectedSlot.Position.z);
				}
		}

		private void OnFingerUp(LeanFinger finger)
		{
			if (!Tracking)
				return;

			var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);

			// A release over nothing is one off the slots.
			var hitSlot = Physics.Raycast(ray, out var hit) ? hit.collider.GetComponent<Slot>() : null;

			// A hit on anything that is not a Slot falls back to the first empty slot visible from
			// the plug.
			if (!hitSlot)
				hitSlot = GetClosestEmptySlot();

			// Releasing over a slot that already has a plug leaves Tracking on and only moves the
			// plug, so the drop is not finished.
			if (hitSlot != null && hitSlot.HasPlug)
			{
				UpdatePlugMovement(hitSlot, hit.point);
				return;
			}

			Tracking = false;
			// Places the plug in the slot it was dropped on, else in the closest visible empty slot;
			// with neither it stays out.
			PlugToClosestSlot(hitSlot);

			UpdateCableLightsActivity();
			if (hitSlot != null)
				HandleFeedback(hitSlot);
		}

		/// <summary>
		/// Scene-wide lookups, rebuilt on every StartModule.
		/// </summary>
		private void InitCables()
		{
			cables = FindObjectsOfType<Cable>();
			slots = FindObjectsOfType<Slot>();
			plugs = FindObjectsOfType<Plug>();
		}

		private void UpdateCableLightsActivity()
		{
			foreach (var cable in cables)
				cable.Light.IsActive = cable.IsMatched;
		}

		private void HandleFeedback(Slot slot)
		{
			// Casts from the camera through the slot's own screen point; if nothing is hit,
			// completion is not checked on this drop.
			var ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(slot.transform.position));
			if (!Physics.Raycast(ray, out var hit))
				return;

			// Needs a cable that both targets this slot and owns the plug found under it; only
			// such a match leads to the all-cables check.
			var matchCable = cables
				.Where(c => c.TargetSlots.Contains(slot))
				.FirstOrDefault(c => c.Plugs.Contains(slot.GetComponentInChildren<Plug>()));

			if (matchCable == null || !matchCable.IsMatched)
				return;

			IsCompleted = cables.All(c => c.IsMatched);
			if (IsCompleted)
				HandleCompleteModule();
		}

		/// <summary>After completing: the bomb zooms back out, then the module closes after its feedback.</summary>
		private void HandleCompleteModule()
		{
			// The callbacks fire at 0.6 s (scaling) and 2.4 s (closing) after the sequence is
			// created.
			var seconds = 0.6f;
			var seq = DOTween.Sequence();
			seq.InsertCallback(1f * seconds, () =>
			{
				HandleScaling();
			});
			seq.InsertCallback(4f * seconds, () => CloseFeedback());
		}

		/// <summary>
		/// With no slot the plug is removed from whichever slot holds it; otherwise it is added to
		/// the given slot.
		/// </summary>
		private void PlugToClosestSlot(Slot emptySlot)
		{
			if (emptySlot == null)
				Unplug(selectPlug);
			else
				emptySlot.AddPlug(selectPlug);
		}

		private void Unplug(Plug plug)
		{
			// Uses the first slot listing the plug; a plug that is in no slot leaves nothing to
			// remove.
			var last = slots.SelectMany(s => s.Plugs).Contains(plug)
				? slots.First(s => s.Plugs.Contains(plug))
				: null;

			if (last != null)
				last.RemovePlug(plug);
		}

		private void UpdatePlugMovement(Slot slot, Vector3 hitPoint)
		{
			// The result is the hit's x and z at the slot's height, since slot.x + (hit.x −
			// slot.x) is hit.x. For example, slot (2,1,5) and hit (3,0,4) give (3,1,4).
			var xProj = hitPoint.x - slot.Position.x;
			var zProj = hitPoint.z - slot.Position.z;

			selectPlug.transform.position = new Vector3(slot.Position.x + xProj, slot.Position.y, slot.Position.z + zProj);
		}

		private void SelectEmptySlots()
		{
			emptySlots = slots.Where(s => !s.Plugs.Any());
		}

		private Slot GetClosestEmptySlot()
		{
			// Returns the first empty slot, in slot order, that a 10-unit Interactive raycast from
			// the plug reaches directly; distances are not compared.
			foreach (var slot in emptySlots)
			{
				var ray = new Ray(selectPlug.transform.position, slot.transform.position - selectPlug.transform.position);
				if (!Physics.Raycast(ray, out var hit, 10f, LayerMask.GetMask("Interactive")))
					continue;

				// Another Interactive collider in between hides this slot.
				if (hit.transform != slot.transform)
					continue;

				return slot;
			}

			return null;
		}
	}
}
