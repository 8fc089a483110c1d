using DG.Tweening;
using I2.Loc;
using Model.Item.Currency;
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
	/// <summary>
	/// Placement the triple amount's rewarded video is shown for.
	/// </summary>
	private const string RewardedPlacement = "passive_income_x3";
	[Inject]
	private void Initialize(Workshop data, Model.User.User user, CALRIRO.Commands.SaveWorkshopCommand.Factory commandFactory, Commands.custom.SaveUserCommand.Factory saveCommand)
	{
		_workshop = data;
		m_user = user;
		_saveWorkshopCommandFactory = commandFactory;
		m_saveUserCommand = saveCommand;
	}
	/// <summary>
	/// Opens with the income and its triple; the collect button takes the triple (through a rewarded video
	/// unless it is free), the close button, shown after a delay, takes the income once.
	/// </summary>
	public void Show(int income, string triggerName, bool isFreeCollectX3 = false)
	{
		m_income = income;
		m_isFreeCollectX3 = isFreeCollectX3;
		m_incomeText.text = income.ToString();
		m_incomeTextx3.text = (income * 3).ToString();
		m_iconVideoX3.gameObject.SetActive(!isFreeCollectX3);
		gameObject.SetActive(true);
		GetComponent<Animator>().SetTrigger(triggerName);
		IsShowed = true;
		SetupAdEventListeners();
		StartCoroutine(ShowIncomeButton());
		StartCoroutine(ShowCLoseButton());
	}
	public void ShowTutorial(int income, bool isFreeCollectX3 = true)
	{
		Show(income, "Show", isFreeCollectX3);
	}
	/// <summary>
	/// The collect button appears on the next frame, usable while the triple can be had.
	/// </summary>
	private IEnumerator ShowIncomeButton()
	{
		m_collectButton.alpha = 0f;
		m_collectButton.interactable = false;
		yield return null;
		m_collectButton.alpha = 1f;
		OnRewardedVideoAvailabilityChanged(RaldetraAdsManager.Instance.IsRewardedVideoAvailable());
	}
	private IEnumerator ShowCLoseButton()
	{
		SetCloseButtonActive(false);
		yield return new WaitForSeconds(m_timeDelayIncomeX1);
		SetCloseButtonActive(true);
	}
	private void SetCloseButtonActive(bool active)
	{
		m_closeButtonBack.gameObject.SetActive(active);
		m_closeButtonCenter.gameObject.SetActive(active);
	}
	public void Hide()
	{
		RemoveAdEventListeners();
		StopAllCoroutines();
		IsShowed = false;
		gameObject.SetActive(false);
		HideEvent?.Invoke();
	}
	public void OnCollectClick()
	{
		X3Reward();
	}
	private void X3Reward()
	{
		if (m_isFreeCollectX3)
		{
			m_IncomeValue = m_income * 3;
			ApplyPassiveIncome();
			return;
		}
		RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, () =>
		{
			m_IncomeValue = m_income * 3;
			ApplyPassiveIncome();
		}, OnRewardedVideoAdShowFailed, RewardedPlacement);
	}
	/// <summary>
	/// Adds the income to the user's coins, restarts the income from now, saves the user and the workshop,
	/// flies the coins to the coins panel and hides.
	/// </summary>
	private void ApplyPassiveIncome()
	{
		m_user.AddItem(new CoinsCurrency { Value = m_IncomeValue });
		_workshop.WorkshopData.StartProduceTime = DateTime.Now;
		m_saveUserCommand.Create().Execute();
		_saveWorkshopCommandFactory.Create().Execute();
		StartFlyItemsFrom(m_collectButton.transform);
		OnApplyPassiveIncome?.Invoke();
		Hide();
	}
	private void StartFlyItemsFrom(Transform fromTranform)
	{
		m_flyItemsSpawner.EFlyItemStartPositionType = EFlyItemStartPositionType.TransformAnchor;
		m_flyItemsSpawner.StartPositionTransformAnchor = fromTranform;
		m_flyItemsSpawner.Play();
	}
	public void OnCloseClick()
	{
		m_IncomeValue = m_income;
		ApplyPassiveIncome();
	}
	/// <summary>
	/// Ad listeners should be removed on hide so callbacks do not reach a closed popup.
	/// </summary>
	private void SetupAdEventListeners()
	{
		RemoveAdEventListeners();
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
	}
	private void RemoveAdEventListeners()
	{
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
	}
	/// <summary>
	/// The triple is to be had when free or while a rewarded video is available.
	/// </summary>
	private void OnRewardedVideoAvailabilityChanged(bool success)
	{
		m_collectButton.interactable = success || m_isFreeCollectX3;
	}
	/// <summary>
	/// Called when the rewarded video cannot be shown: the close button shows at once, to take the income once.
	/// </summary>
	private void OnRewardedVideoAdShowFailed(IronSourceError ironSourceError)
	{
		SetCloseButtonActive(true);
	}
}
