using CALRIRO;
using Modules.Workshop.Scripts.Views;
using UnityEngine;

/// <summary>
/// Scene object whose look follows an upgrade level.
/// </summary>
public class UpdatingEnvironment : MonoBehaviour
{
	/// <summary>
	/// Picks which kind of scene object this is.
	/// </summary>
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

	/// <summary>
	/// Rebuilds the visible object for the given level.
	/// </summary>
	public void RefreshItem(int level)
	{
	}

	public void SetIncomeView(int income)
	{
	}

	public void Init()
	{
	}

	/// <summary>
	/// Returns whether the object changed for the new level.
	/// </summary>
	public bool LevelUpItem(int level)
	{
		return default(bool);
	}

	public void PlayEffect()
	{
	}

	private void ClearItem()
	{
	}
}
