/*
 * Runs a numpad puzzle while the module is active. Each touch is tested first against all pads and
 * then against the sequence pads, and missing both resets tracking. A pad in allPads whose index
 * lies within sequencePads presses the sequence pad with the same index, and a pad beyond that
 * fails the sequence. When every sequence pad is pressed the module is demined.
 */
using UnityEngine;
using Lean.Touch;
using DG.Tweening;
using Zenject;

namespace Numpad
{
	public class Numpad : ModuleClass
	{
		public override ModuleType ModuleType { get => ModuleType.Numpad; }
		[SerializeField] private string soundPressPad;

		[Space]
		[SerializeField] private Pad[] allPads;
		[SerializeField] private Pad[] sequencePads;

		[Inject] FeedbackView feedbackView;


		protected override void Awake()
		{
			ToggleView(false);
		}

		public override void StartModule()
		{
			base.StartModule();
			LeanTouch.OnFingerDown += OnFingerDown;
			ToggleView(true);
		}

		public override void DeactivateModule()
		{
			ResetTracking();
			LeanTouch.OnFingerDown -= OnFingerDown;
			base.DeactivateModule();
			ToggleView(false);
		}

		public override void Demine()
		{
			ResetTracking();
			IsCompleted = true;
			HandleCompleteModule();
		}

		private bool TryDownOnSequencePads(Ray ray)
		{
			foreach (var pad in sequencePads)
			{
				if (!pad.IsPressed && pad.IsHit(ray))
				{
					pad.IsPressed = true;

					// The pad was just marked pressed, so this check passes and the first
					// unpressed pad hit ends the loop with the sound.
					if (AnySequencePadIsPressed())
					{
						m_audioManager.TryPlaySound(soundPressPad);
						return true;
					}
				}
			}

			return false;
		}

		private bool TryDownOnAnyPads(Ray ray)
		{
			for (var i = 0; i < allPads.Length; i++)
			{
				var pad = allPads[i];

				if (pad.IsPressed)
					continue;

				if (!pad.IsHit(ray))
					continue;

				// Pads past the sequence length are wrong keys: with 10 pads and 4 in the
				// sequence, index 6 fails.
				if (i >= sequencePads.Length)
				{
					FailSequence();
					return true;
				}

				Tracking = true;
				// Index i in allPads and index i in sequencePads are taken to be the same pad.
				sequencePads[i].IsPressed = true;
				m_audioManager.TryPlaySound(soundPressPad);
				// The last sequence pad pressed completes the module.
				if (System.Array.TrueForAll(sequencePads, sequencePad => sequencePad.IsPressed))
					Demine();
				return true;
			}

			return false;
		}
		
		private void UnpressSequencePads()
		{
			foreach (var pad in sequencePads)
				pad.IsPressed = false;
		}

		private bool AnySequencePadIsPressed()
		{
			foreach (var pad in sequencePads)
				if (pad.IsPressed)
					return true;

			return false;
		}

		private void HandleCompleteModule()
		{
			var seq = DOTween.Sequence();
			// Scaling runs at 0.6 s and closing at 2.4 s.
			seq.InsertCallback(1f * 0.6f, () => HandleScaling());
			seq.InsertCallback(4f * 0.6f, () => CloseFeedback());
		}

		private void OnFingerDown(LeanFinger finger)
		{
			var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);

			// The sequence pads are only tried when no unpressed pad in allPads was hit.
			if (!TryDownOnAnyPads(ray))
				if (!TryDownOnSequencePads(ray))
					ResetTracking();
		}
	}
}
