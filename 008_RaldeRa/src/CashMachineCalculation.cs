using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALRIRO.Model;
using Model.Item.Workshop;
using Modules.Workshop.Scripts.Views;
using UniRx;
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

    /// <summary>The blocker holds back the income popup of every cash machine in the scenes.</summary>
    public static void SetBlocker(IPassiveIncomeBlocker blocker)
    {
        foreach (var cashMachine in FindObjectsOfType<CashMachineCalculation>())
            cashMachine._passiveIncomeBlocker = blocker;
    }
    [Inject]
    private Modules.Workshop.Scripts.Views.CashProfitView _cashProfitView;
    /// <summary>
    /// Shows the notification panel.
    /// </summary>
    [Inject]
    private UI.Framework.UIManager _uiManager;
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

    /// <summary>
    /// Trigger the popup opens with when the cash machine is tapped.
    /// </summary>
    private const string ShowTrigger = "Show";

    /// <summary>
    /// The cash machine shows its level's look and its income view.
    /// </summary>
    private void Start()
    {
        var machine = GetComponent<UpdatingEnvironment>();
        machine.Init();
        machine.RefreshItem(m_workshop.WorkshopData.CashMachine.Level);
        UpdateSetting();
        m_buttonOpenCashMachine.onClick.AddListener(() => { if (_passiveIncomeBlocker == null || _passiveIncomeBlocker.IsCanShowPopup) ShowPopup(ShowTrigger, true); });
    }

    private void OnEnable()
    {
        m_viewShowDisposable = m_workshopView.IsShowed.Subscribe(OnWorkshopShowed);
    }

    /// <summary>
    /// Each showing of the workshop reads the current levels' settings and offers the tutorial.
    /// </summary>
    private void OnWorkshopShowed(bool isShowed)
    {
        if (!isShowed)
            return;
        UpdateSetting();
        CheckTutorialShow();
    }

    private void OnDisable()
    {
        m_viewShowDisposable?.Dispose();
        StopAnimation();
    }

    /// <summary>
    /// The tutorial popup shows once, at the first check of a game where the tutorial is on.
    /// </summary>
    public void CheckTutorialShow()
    {
        if (!m_isTutorialShow || s_isFirstStart)
            return;
        s_isFirstStart = true;
        ShowTutorialPopup();
    }

    /// <summary>
    /// The cash machine's look, which follows its level.
    /// </summary>
    public UpdatingEnvironment MachineGameObject() => GetComponent<UpdatingEnvironment>();

    /// <summary>
    /// The effect of an upgraded cash machine.
    /// </summary>
    public void StartCashMachineEffect() => GetComponentInChildren<ParticleSystem>(true)?.Play();

    public void StopCashMachineEffect() => GetComponentInChildren<ParticleSystem>(true)?.Stop();

    public float GetTotalIncome()
    {
        return m_cashIncome + m_charactersIncome + m_workshopIncome;
    }

    /// <summary>
    /// The sum of the three per-minute rates.
    /// </summary>
    public float GetTotalIncomePerMinute()
    {
        return m_cashIncomePerMinute + m_charactersIncomePerMinute + m_workshopIncomePerMinute;
    }

    /// <summary>
    /// Pays out only when the workshop level's income is at least 1; otherwise it optionally shows
    /// a notification and leaves the stored income untouched.
    /// </summary>
    public void ShowPopup(string triggerName, bool showNotEnoughMoneyNotification)
    {
        if (m_workshopSettings.m_incomeValue < 1)
        {
            if (showNotEnoughMoneyNotification)
            {
                _uiManager.ShowPanel(UI.Views.PanelIds.NotificationPanel, new UI.Framework.Core.Properties.NotificationPanelProperties { Message = "Not Enough Money" });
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
            this.m_workshop.WorkshopData.StartProduceTime = DateTime.Now;
            this.m_incomePopup.Show(this.m_income, triggerName);
        }
    }
    public void ShowTutorialPopup()
    {
        m_incomePopup.ShowTutorial((int)GetTotalIncome());
    }

    /// <summary>
    /// Starts the openable effect's replays, once.
    /// </summary>
    public void PlayAnimation()
    {
        if (m_openableCoroutine == null)
            m_openableCoroutine = StartCoroutine(OpenableCoroutine());
    }

    private void StopAnimation()
    {
        if (m_openableCoroutine != null)
            StopCoroutine(m_openableCoroutine);
        m_openableCoroutine = null;
    }

    /// <summary>
    /// Reads the settings of the workshop's and cash machine's current levels, and the per-minute rates of
    /// the workshop, the cash machine and the user's characters (income value per period of minutes).
    /// </summary>
    public void UpdateSetting()
    {
        WorkshopData data = m_workshop.WorkshopData;
        m_workshopSettings = m_workshopView.Config.GetLevel(data.Level.Value);
        m_cashSettings = m_workshopView.CashMachineConfig.GetLevel(data.CashMachine.Level);
        m_workshopIncomePerMinute = (float)m_workshopSettings.m_incomeValue / m_workshopSettings.m_incomePeriod;
        m_cashIncomePerMinute = (float)m_cashSettings.m_incomeValue / m_cashSettings.m_incomePeriod;
        m_charactersIncomePerMinute = m_user.GetItems<CharacterItem>().Cast<CharacterItem>()
            .Sum(character => (float)character.m_incomeValue / character.m_incomePeriod);
    }

    /// <summary>
    /// Income since the workshop started producing: the workshop's and the cash machine's up to their caps,
    /// the characters' without one.
    /// </summary>
    private void CalculationIncome()
    {
        m_delta = DateTime.Now - m_workshop.WorkshopData.StartProduceTime;
        float minutes = (float)m_delta.TotalMinutes;
        m_workshopIncome = Mathf.Min(m_workshopIncomePerMinute * minutes, m_workshopSettings.m_incomeCap);
        m_cashIncome = Mathf.Min(m_cashIncomePerMinute * minutes, m_cashSettings.m_incomeCap);
        m_charactersIncome = m_charactersIncomePerMinute * minutes;
    }

    /// <summary>
    /// Shows a changed whole income in the profit view and the cash machine's income view; the openable effect
    /// plays while there is income to take.
    /// </summary>
    private void ChangeProfitView()
    {
        int income = (int)GetTotalIncome();
        IsOpenable = income >= 1;
        if (IsOpenable)
            PlayAnimation();
        else
            StopAnimation();
        if (income == _cashProfitView.CurrentValue)
            return;
        _cashProfitView.SetProfitText(income);
        GetComponent<UpdatingEnvironment>().SetIncomeView(income);
    }

    private void ResetIncome()
    {
        m_workshopIncome = 0;
        m_cashIncome = 0;
        m_charactersIncome = 0;
    }

    /// <summary>
    /// A tap on the cash machine opens its popup, unless it is over the interface or the blocker holds it back.
    /// </summary>
    private void OnMouseDown()
    {
        if (IsSomeTouchOverGameObject() || _passiveIncomeBlocker != null && !_passiveIncomeBlocker.IsCanShowPopup)
            return;
        ShowPopup(ShowTrigger, true);
    }

    private bool IsSomeTouchOverGameObject()
    {
        return IsPointerOverUiObject(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current),
            new List<UnityEngine.EventSystems.RaycastResult>());
    }

    /// <summary>
    /// Reuses the caller's event data and list to avoid allocating per call; true when any UI
    /// element lies under the mouse position.
    /// </summary>
    private bool IsPointerOverUiObject(UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition, List<UnityEngine.EventSystems.RaycastResult> list)
    {
        eventDataCurrentPosition.position = new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        // The list is filled in place by the raycast, so the caller should pass an empty list.
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, list);
        return list.Count > 0;
    }

    private void Update()
    {
        CalculationIncome();
        ChangeProfitView();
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
