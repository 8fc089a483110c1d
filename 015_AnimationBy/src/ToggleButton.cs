/*
 * On/off switch whose look is driven by Animator triggers. SetState changes the state without
 * raising OnToggleEvent and can use the Force triggers. OnClick flips the state, plays the normal
 * transition, then notifies listeners.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
	public event Action<bool> OnToggleEvent;

	public bool IsEnable { get; private set; }

	[Header("Animation"), SerializeField]
	private Animator m_animator;

	/// <summary>
	/// Trigger names are hashed once and shared by all instances, so SetTrigger takes an int
	/// instead of a string.
	/// </summary>
	private static readonly int s_OnEnable = Animator.StringToHash("OnEnable");
	private static readonly int s_OnDisable = Animator.StringToHash("OnDisable");

	private static readonly int s_OnDisableForce = Animator.StringToHash("OnDisableForce");
	private static readonly int s_OnEnableForce = Animator.StringToHash("OnEnableForce");

	public void SetState(bool isEnable, bool isForceAnimated = false)
	{
		IsEnable = isEnable;

		PlaySwitchAnimation(isForceAnimated);
	}

	public void OnClick()
	{
		IsEnable = !IsEnable;

		PlaySwitchAnimation(false);

		OnToggleEvent?.Invoke(IsEnable);
	}

	private void PlaySwitchAnimation(bool isForceAnimated)
	{
		if (isForceAnimated)
		{
			m_animator.SetTrigger(IsEnable ? s_OnEnableForce : s_OnDisableForce);
		}
		else
		{
			m_animator.SetTrigger(IsEnable ? s_OnEnable : s_OnDisable);
		}
	}
}
