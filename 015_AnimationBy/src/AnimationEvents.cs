/*
 * Relays animation event calls to UnityEventBool handlers wired in the inspector: each OnAction
 * method raises its own serialized event with true, and does nothing when that field is null.
 */
using UnityEngine;

public partial class AnimationEvents : MonoBehaviour
{
	[SerializeField]
	private UnityEventBool m_action;

	[SerializeField]
	private UnityEventBool m_action_1;

	[SerializeField]
	private UnityEventBool m_action_2;

	[SerializeField]
	private UnityEventBool m_action_3;

	[SerializeField]
	private UnityEventBool m_action_4;


	public void OnAction()
	{
		m_action?.Invoke(true);
	}

	public void OnAction_1()
	{
		m_action_1?.Invoke(true);
	}

	public void OnAction_2()
	{
		m_action_2?.Invoke(true);
	}

	public void OnAction_3()
	{
		m_action_3?.Invoke(true);
	}

	public void OnAction_4()
	{
		m_action_4?.Invoke(true);
	}
}
