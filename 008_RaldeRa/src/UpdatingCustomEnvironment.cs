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
		m_user = data;
		m_saveUserCommand = saveUserCommandFactory;
	}

	private void Start()
	{
		RefreshCustomItem();
	}

	/// <summary>
	/// Shows the customization's prefab once the user owns its item.
	/// </summary>
	private void Update()
	{
		if (m_environmentObject == null && m_user.HasItem(m_configItem.GetGiftItem().Id))
			m_environmentObject = Instantiate(m_configItem.m_prefab, transform);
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
		if (m_environmentObject != null)
			Destroy(m_environmentObject);
		m_environmentObject = null;
	}

	public void PlayEffect()
	{
		GetComponentInChildren<ParticleSystem>()?.Play();
	}

	/// <summary>
	/// Assigned in the Inspector; the refresh does not read it, the update shows its prefab.
	/// </summary>
	[SerializeField]
	internal CustomizationGiftConfig m_configItem;

	private GameObject m_environmentObject;

	private User m_user;

	private SaveUserCommand.Factory m_saveUserCommand;
}
