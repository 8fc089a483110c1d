using DG.Tweening;
using I2.Loc;
using IronSourceJSON;
using Modules.Workshop.Scripts.Commands.UI;
using Modules.Workshop.Scripts.Services;
using Modules.Workshop.Scripts.Views;
using System;
using System.Collections;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Popup that shows offline earnings when the player returns, offering a plain collect or a triple
/// amount behind a rewarded video.
/// </summary>
public class PassiveIncomePopup : MonoBehaviour
{
	/// <summary>
	/// Raised when the popup hides; a public field, so any holder can overwrite or invoke it.
	/// </summary>
	public Action HideEvent;
	[Header("Ухд")]
	[SerializeField]
	private float m_timeDelayIncomeX1;
	[Header("UX")]
	[SerializeField]
	private CanvasGroup m_collectButton;
	[SerializeField]
	private Image m_collectX3;
	[SerializeField]
	private TMP_Text m_incomeText;
	[SerializeField]
	private TMP_Text m_incomeTextx3;
	[SerializeField]
	private Image m_iconVideoX3;
	[SerializeField]
	private Image m_closeButtonBack;
	[SerializeField]
	private Image m_closeButtonCenter;
	[SerializeField]
	private Image m_multiple;
	[SerializeField]
	private FlyItemsSpawner m_flyItemsSpawner;
	[SerializeField]
	protected Camera m_UICamera;
	private Workshop _workshop;
	private Model.User.User m_user;
	private CALRIRO.Commands.SaveWorkshopCommand.Factory _saveWorkshopCommandFactory;
	private Commands.custom.SaveUserCommand.Factory m_saveUserCommand;
	private int m_income;
	/// <summary>
	/// When set, the triple amount is granted without showing a video.
	/// </summary>
	private bool m_isFreeCollectX3;
	private double m_IncomeValue;
	/// <summary>
	/// Raised when the earned amount is applied to the player.
	/// </summary>
	public event Action OnApplyPassiveIncome;
	public bool IsShowed { get; private set; }
	[Inject]
	private void Initialize(Workshop data, Model.User.User user, CALRIRO.Commands.SaveWorkshopCommand.Factory commandFactory, Commands.custom.SaveUserCommand.Factory saveCommand)
	{
	}
	public void Show(int income, string triggerName, bool isFreeCollectX3 = false)
	{
	}
	public void ShowTutorial(int income, bool isFreeCollectX3 = true)
	{
	}
	private IEnumerator ShowIncomeButton()
	{
		return null;
	}
	private IEnumerator ShowCLoseButton()
	{
		return null;
	}
	public void Hide()
	{
	}
	public void OnCollectClick()
	{
	}
	private void X3Reward()
	{
	}
	private void ApplyPassiveIncome()
	{
	}
	private void StartFlyItemsFrom(Transform fromTranform)
	{
	}
	public void OnCloseClick()
	{
	}
	/// <summary>
	/// Ad listeners should be removed on hide so callbacks do not reach a closed popup.
	/// </summary>
	private void SetupAdEventListeners()
	{
	}
	private void RemoveAdEventListeners()
	{
	}
	private void OnRewardedVideoAvailabilityChanged(bool success)
	{
	}
	/// <summary>
	/// Called when the rewarded video cannot be shown.
	/// </summary>
	private void OnRewardedVideoAdShowFailed(IronSourceError ironSourceError)
	{
	}
}
