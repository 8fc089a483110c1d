using Commands.custom;
using CALRIRO.Model;
using Model.User;
using UnityEngine;
using Zenject;

public class UpdatingCustomEnvironment : MonoBehaviour
{
	[Inject]
	private void Initialize(User data, SaveUserCommand.Factory saveUserCommandFactory)
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Clears the current item; nothing else is rebuilt by this method.
	/// </summary>
	public void RefreshCustomItem()
	{
		this.ClearItem();
	}

	private void ClearItem()
	{
	}

	public void PlayEffect()
	{
	}

	/// <summary>
	/// Assigned in the Inspector; the refresh does not read it.
	/// </summary>
	[SerializeField]
	internal CustomizationGiftConfig m_configItem;

	private GameObject m_environmentObject;

	private User m_user;

	private SaveUserCommand.Factory m_saveUserCommand;
}
