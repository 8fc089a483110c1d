/*
 * Shows the level-specific object of a workshop item or cash machine: a config list maps levels to
 * prefabs, and the current instance is destroyed before the one for a new level is spawned under
 * this transform.
 */
using CALRIRO;
using Modules.Workshop.Scripts.Views;
using UnityEngine;

public class UpdatingEnvironment : MonoBehaviour
{
	public enum TypeEnvironment
	{
		WorkshopItem,
		Cashmachine
	}

	[SerializeField]
	private CALRIRO.Model.UpdatingEnvironmentConfig m_configItem;
	[SerializeField]
	private TypeEnvironment m_typeEnvironment;
	private CashIncomeView _cashIncomeView;
	private GameObject m_environmentObject;

	public TypeEnvironment EnvironmentType => m_typeEnvironment;

	public void RefreshItem(int level)
	{
		ClearItem();
		// Only the first entry with exactly this level is used; if there is none, the spot stays
		// empty.
		var item = m_configItem.levelItems.Find(l => l.m_level == level);
		if (item != null)
			m_environmentObject = Instantiate(item.m_prefab, transform);
	}

	public void SetIncomeView(int income)
	{
		// Init must have run and found a child view first, else _cashIncomeView is null here.
		_cashIncomeView.SetIncomeView(income);
	}

	public void Init()
	{
		_cashIncomeView = GetComponentInChildren<CashIncomeView>(true);
		_cashIncomeView?.Init();
	}

	/// <summary>
	/// Returns whether the object changed for the new level: only a level with its own entry changes it.
	/// </summary>
	public bool LevelUpItem(int level)
	{
		if (!m_configItem.levelItems.Exists(l => l.m_level == level))
			return false;
		RefreshItem(level);
		PlayEffect();
		return true;
	}

	public void PlayEffect()
	{
		GetComponentInChildren<ParticleSystem>()?.Play();
	}

	private void ClearItem()
	{
		if (m_environmentObject != null)
			Destroy(m_environmentObject);
		m_environmentObject = null;
	}
}
