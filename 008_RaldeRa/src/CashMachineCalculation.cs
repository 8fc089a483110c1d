using System;
using System.Collections;
using System.Collections.Generic;
using CALRIRO.Model;
using MF.UI.Views.Popups;
using MF.UI.Views.Windows.Interfaces;
using MF.Utils.Providers.Interfaces;
using Modules.UniversalUiSystem.Scripts.Views.Interfaces;
using Modules.Workshop.Scripts.Views;
using Modules.Workshop.Scripts.Views.Popups;
using UnityEngine;
using Zenject;
using Button = UnityEngine.UI.Button;
using Random = UnityEngine.Random;

public class CashMachineCalculation : MonoBehaviour
{
    /// <summary>
    /// Lets other systems hold back the income popup while their own UI takes priority.
    /// </summary>
    public interface IPassiveIncomeBlocker
    {
        bool IsCanShowPopup { get; }
    }

    public PassiveIncomePopup IncomePopup => m_incomePopup;
    protected UI.Views.Panels.NotificationPanelView NotificationPanelView => m_NotificationPanelView;
    public bool IsOpenable { get=>m_isOpenable; set=>m_isOpenable=value; }
    public bool IsWorkshopOnPending { get=>m_isWorkshopOnPending; set=>m_isWorkshopOnPending=value; }

    [SerializeField, Header("Tutorial")]
    private int m_stepTutorialUnlockCashmachine = default;
    [SerializeField]
    private bool m_isTutorialShow = default;
    [SerializeField, Header("View")]
    private WorkshopView m_workshopView = default;
    [SerializeField]
    private PassiveIncomePopup m_incomePopup = default;
    [SerializeField]
    private Animator m_openableEffectAnim = default;
    [SerializeField]
    private float m_openableEffectDelay = default;
    [SerializeField]
    private int MaxIncomeValue = default;
    [Inject]
    private IPassiveIncomeBlocker _passiveIncomeBlocker;
    [Inject]
    private Modules.Workshop.Scripts.Views.CashProfitView _cashProfitView;
    /// <summary>
    /// Static, so its value outlives this component and is shared by every instance.
    /// </summary>
    private static bool s_isFirstStart;

    private int m_income;
    private Model.User.User m_user;
    private Workshop m_workshop;

    private float m_workshopIncomePerMinute;
    private float m_workshopIncome;

    private float m_cashIncomePerMinute;
    private float m_cashIncome;

    private float m_charactersIncomePerMinute;
    private float m_charactersIncome;

    private UI.Views.Panels.NotificationPanelView m_NotificationPanelView;
    private Coroutine m_openableCoroutine;
    private Coroutine m_pendingCoroutine;
    private bool m_isOpenable;
    private bool m_isWorkshopOnPending;
    private TimeSpan m_delta;
    private CashMachineConfig.LevelItem m_cashSettings;
    private WorkshopConfig.LevelItem m_workshopSettings;
    [SerializeField]
    private Button m_buttonOpenCashMachine = default;
    private IDisposable m_viewShowDisposable;

    /// <summary>
    /// Called by Zenject on injection, before Start, so the model is set before any income work.
    /// </summary>
    [Inject]
    private void Initialize(Workshop data, Model.User.User user)
    {
        m_workshop = data;
        m_user = user;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnWorkshopShowed(bool isShowed)
    {
    }

    private void OnDisable()
    {
    }

    public void CheckTutorialShow()
    {
    }

    public float GetTotalIncome()
    {
        return m_cashIncome + m_charactersIncome + m_workshopIncome;
    }

    /// <summary>
    /// Despite the name, this sums the three per-minute rates, not an hourly figure.
    /// </summary>
    public float GetTotalIncomeInHour()
    {
        return m_cashIncomePerMinute + m_charactersIncomePerMinute + m_workshopIncomePerMinute;
    }

    /// <summary>
    /// Pays out only when the workshop level's income is at least 1; otherwise it optionally shows
    /// a notification and leaves the stored income untouched.
    /// </summary>
    public void ShowPopup(string triggerName, bool showNotEnoughMoneyNotification)
    {
        if (m_workshopSettings.Income < 1)
        {
            if (showNotEnoughMoneyNotification)
            {
                NotificationPanelView.ShowInfoText("Not Enough Money");
            }
        }
        else
        {
            // The total is truncated to an int before the reset, so fractions are dropped: 12.9
            // pays 12.
            this.m_income = (int) this.GetTotalIncome();
            // The reset and the new visit time must follow the capture, or the payout would read
            // zeroed values.
            this.ResetIncome();
            this.m_workshop.SetLastProfitVisitTime();
            // The popup itself opens through the workshop view's animator trigger.
            this.m_workshopView.SetAnimatorTrigger(triggerName);
        }
    }
    public void ShowTutorialPopup()
    {
    }

    public void PlayAnimation()
    {
    }

    public void UpdateSetting()
    {
    }

    private void CalculationIncome()
    {
    }
    private void ChangeProfitView()
    {
    }

    private void ResetIncome()
    {
    }
    private void OnMouseDown()
    {
    }

    private bool IsSomeTouchOverGameObject()
    {
        return false;
    }

    /// <summary>
    /// Reuses the caller's event data and list to avoid allocating per call; true when any UI
    /// element lies under the mouse position.
    /// </summary>
    private bool IsPointerOverUiObject(UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition, List<UnityEngine.EventSystems.RaycastResult> list)
    {
        UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition1 = eventDataCurrentPosition;
        eventDataCurrentPosition1.position = new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        List<UnityEngine.EventSystems.RaycastResult> raycastResults = list;
        // The list is filled in place by the raycast, so the caller should pass an empty list.
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition1, raycastResults);
        return raycastResults.Count > 0;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Replays the openable effect every delay seconds until the coroutine is stopped; a zero delay
    /// fires it every frame.
    /// </summary>
    private IEnumerator OpenableCoroutine()
    {
        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(m_openableEffectDelay);
            m_openableEffectAnim.SetTrigger("Play");
        }
    }
}
