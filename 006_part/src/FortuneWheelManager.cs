using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Commands.custom;
using Model.Item.Currency;
using Model.User;
using RaldeRa.Gifts;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Фортуна.
/// </summary>
public class FortuneWheelManager : MonoBehaviour
{
    public WheelGiftConfig WheelGiftConfig
    {
        get { return m_config; }
    }

    public event Action OnSpinnedEvent;
    public event Action OnDisappearanceEvent;
    public event Action OnCantClaimEvent;

    [Serializable]
    public class Templates
    {
        public int itemsCount;
        public SkinItem defaultTemplate;
        public CoinsItem coinsTemplate;
        public CharacterWheelItem characterTemplate;
        public CustomizationWheelItem customizationTemplate;
        public InstrumentWheelItem instrumentTemplate;
    }

    [Inject] private DiContainer _container;
    [Inject] private Model.User.User m_user;
    [Inject] private GiftsResources m_GiftsResources;
    [Inject] private SaveUserCommand.Factory m_saveUserCommandFactory;

    [SerializeField] protected Animator m_MainAnimator;
    [SerializeField] private Button m_CloseButton;
    [SerializeField] private Animator m_CloseButtonAnimator;
    [SerializeField] private float m_CloseButtonAppearanceDelay;
    [SerializeField] private Button TurnButton;
    [SerializeField] protected Text m_spinButtonText;
    [SerializeField] private Animator TurnButtonAnimator;
    [SerializeField] private GameObject TurnButtonAdIcon;
    [SerializeField] private GameObject Circle;
    [SerializeField] private List<WheelGiftConfig> m_wheelConfigs;
    [SerializeField] private List<Templates> m_templates;
    [SerializeField] private int m_fullCircles;
    [SerializeField] private float m_maxLerpRotationTime;

    [SerializeField] protected Transform m_Camera3DTransform;
    [SerializeField] protected UI3DObject m_RewardUI3DObject;
    [SerializeField] protected Animator m_RewardAnimator;
    [SerializeField] protected ParticleSystem m_RewardOpenParticleSystem;
    private Dictionary<float, WheelItem> m_wheelItems = new Dictionary<float, WheelItem>();
    private List<WheelItem> m_wheelItemsList;
    [SerializeField] protected FlyItemsSpawner m_FlyItemsSpawner;

    [Inject] private List<GiftsManager.IOverrideItemShower> _overrideGiftShowers;

    [SerializeField] private Transform m_pointer;
    [SerializeField] private float m_pointerMoveTime;
    [SerializeField] private float m_pointerMoveAngle;

    private bool _isStarted;
    private float _finalAngle;
    private float _startAngle;
    private float _currentLerpRotationTime;

    private KeyValuePair<float, WheelItem> m_targetItem;
    private WheelItem m_pointedItem;

    private WheelGiftConfig m_config;
    private int m_CurrentSpinsCount;
    private WheelGiftConfig.PostLevelWheels m_postLevelWheels;
    private int m_currentConfigIndex;
    private GiftsManager.IOverrideItemShower m_currentOverrideShowed;
    private bool IsRewardVideoUnderShowing { get; set; }

    private bool m_AnalyticWheelShowSended;
    private Coroutine m_ShowRewardModelCoroutine;
    private bool m_ShowRewardModel;
    private Coroutine m_HideCoroutine;

    private bool m_PrevTurnButtonInteractable;
    private Coroutine m_ShowCloseBtnCoroutine;

    [SerializeField] private float m_showGiftDelay;


    private void Awake()
    {
    }

    private void OnEnable()
    {
        m_CurrentSpinsCount = 1;
        RefreshSpinButtonText();
        TurnButtonAnimator.SetFloat("AdOrTokenSwitcher", raldetraBackend.ServiceProvider.MainNativeParamsService
            .UnlimitedIntervalMaximumTokenPrices.Length == 0
            ? 1.0f
            : 0.0f);

        var isTokenOrAdEnabled = raldetraBackend.ServiceProvider.MainNativeParamsService
            .UnlimitedIntervalMaximumTokenPrices.Length > 0;

        var isAdEnabled = false;
        Debug.Log($"is token or ad enabled? {isTokenOrAdEnabled} {isAdEnabled}");
        
        CalculateChances();
        RefreshTurnButton(isAdEnabled);
    }

    private void RefreshTurnButton(bool isAdEnabled = false)
    {
        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = TokenWheelClaimsRemaining;
        TurnButton.interactable = isAdEnabled && participationCost.Length == 0 || (tokenWheelClaimsRemaining > 0 ||
                                                                                   (participationCost.Length > 0 &&
                                                                                    tokenWheelClaimsRemaining == 0 &&
                                                                                    Tokens >=
                                                                                    participationCost[
                                                                                        Mathf.Clamp(
                                                                                            PaidSpinsCount - 1, 0,
                                                                                            participationCost.Length -
                                                                                            1)]));
        m_PrevTurnButtonInteractable = TurnButton.interactable;
    }

    /// <summary>
    /// Free spins left on this wheel: a free wheel gives its spin count, a paid one none.
    /// </summary>
    private int TokenWheelClaimsRemaining
    {
        get
        {
            return m_postLevelWheels == null || !m_postLevelWheels.is_free
                ? 0
                : Mathf.Max(0, m_config.GetSpinCount(m_postLevelWheels) - (m_CurrentSpinsCount - 1));
        }
    }

    /// <summary>
    /// Paid spins are paid in the user's coins.
    /// </summary>
    private int Tokens
    {
        get { return (int) (m_user.GetItem<CoinsCurrency>()?.Value ?? 0); }
    }

    /// <summary>
    /// Count of paid spins, which picks the price; kept between sessions.
    /// </summary>
    private int PaidSpinsCount
    {
        get { return PlayerPrefs.GetInt("CurrentWheelItem", 0); }
        set { PlayerPrefs.SetInt("CurrentWheelItem", value); }
    }

    private const string LastPlayedLevelKey = "WheelLastPlayedLevel";

    /// <summary>
    /// The gifts a wheel's spins gave; disposing it hides the reward shown.
    /// </summary>
    public class SpinResult : IDisposable
    {
        private readonly UI3DObject m_reward;

        public SpinResult(int length, UI3DObject reward)
        {
            Length = length;
            m_reward = reward;
        }

        public int Length { get; }

        public void Dispose() => m_reward.DisableObjects();
    }

    /// <summary>A wheel waits for the level played.</summary>
    public bool CanPlay => m_wheelConfigs.Any(config => config.enabled && config.HasWheelForLevel(LevelParameters.Level));

    /// <summary>The level the wheel was played at last.</summary>
    public int LastPlayedLevel => PlayerPrefs.GetInt(LastPlayedLevelKey, 0);

    /// <summary>The levels the wheel's progress bar fills over.</summary>
    public int MaxValue => m_wheelConfigs[0].showIntervalInRandomLevels;

    /// <summary>The progress of a full bar.</summary>
    public int MaxProgress => MaxValue;

    /// <summary>
    /// Opens the wheel for the level played; when it hides, the caller gets what its spins gave.
    /// </summary>
    public void PlayAnimation(WheelGiftConfig config, Action<SpinResult> onFinished)
    {
        int spins = 0;
        Action spinned = () => spins++;
        Action disappeared = null;
        disappeared = () =>
        {
            OnSpinnedEvent -= spinned;
            OnDisappearanceEvent -= disappeared;
            PlayerPrefs.SetInt(LastPlayedLevelKey, LevelParameters.Level);
            onFinished(new SpinResult(spins, m_RewardUI3DObject));
        };
        OnSpinnedEvent += spinned;
        OnDisappearanceEvent += disappeared;
        gameObject.SetActive(true);
        Configure(LevelParameters.Level);
    }

    /// <summary>
    /// Настройка.
    /// </summary>
    /// <param name="level"> Уровень. </param>
    public void Configure(int level)
    {
        var shuffledConfigs = m_wheelConfigs.ToList().OrderBy(x => Guid.NewGuid()).ToList();

        m_config = shuffledConfigs.First(cfg => cfg.HasWheelForLevel(level));
        m_currentConfigIndex = m_wheelConfigs.IndexOf(m_config);
        m_postLevelWheels = m_config.postLevelsWheels.First(wheel => wheel.level_number == level);
        var maxTurnWheelCount = m_config.GetSpinCount(m_postLevelWheels);
        Debug.Log($"filteredWheels id: {m_postLevelWheels}");

        var templates = m_templates.Where(ts => ts.itemsCount == m_postLevelWheels.gifts.Length).ToList()[0];

        m_targetItem = new KeyValuePair<float, WheelItem>();
        if (m_wheelItemsList != null)
        {
            foreach (var oldItem in m_wheelItemsList)
                Destroy(oldItem.gameObject);
        }

        m_wheelItems = new Dictionary<float, WheelItem>();
        m_wheelItemsList = new List<WheelItem>();
        for (var i = 0; i < templates.itemsCount; ++i)
        {
            var offset = (360.0f * i) / templates.itemsCount;
            var gift = m_GiftsResources.GetGiftConfig(m_postLevelWheels.gifts[i]);
            var wheelItem = _container.InstantiatePrefabForComponent<WheelItem>(TemplateFor(templates, gift), Circle.transform);
            wheelItem.Initialize(gift);
            wheelItem.ApplyColors(i % 2);
            wheelItem.transform.localEulerAngles = new Vector3(0, 0, offset);
            wheelItem.transform.localPosition = Vector3.zero;
            m_wheelItems.Add(offset, wheelItem);
            m_wheelItemsList.Add(wheelItem);
        }

        var totalWeight = m_wheelItemsList.Sum(wi => wi.Weight);
        var previousRandom = 0.0f;
        foreach (var wheelItem in m_wheelItemsList)
        {
            wheelItem.SetChances(previousRandom / totalWeight, (previousRandom + wheelItem.Weight) / totalWeight);
            previousRandom += wheelItem.Weight;
        }

        Debug.Log($"wheel for level {level}: {m_wheelItemsList.Count} sectors, {maxTurnWheelCount} spins");
        RefreshSpinButtonText();
        RefreshTurnButton();

        m_CloseButton.gameObject.SetActive(true);
        m_ShowCloseBtnCoroutine = StartCoroutine(ShowCloseBtnCoroutine(this.m_CloseButtonAppearanceDelay));
    }

    /// <summary>
    /// The sector template for a gift: coins, character, customization and instrument gifts have their own,
    /// skins and the rest the default one.
    /// </summary>
    private static WheelItem TemplateFor(Templates templates, GiftConfig gift)
    {
        switch (gift)
        {
            case CoinsGiftConfig _:
                return templates.coinsTemplate;
            case CharacterGiftConfig _:
                return templates.characterTemplate;
            case CustomizationGiftConfig _:
                return templates.customizationTemplate;
            case ModuleInstrument _:
                return templates.instrumentTemplate;
            default:
                return templates.defaultTemplate;
        }
    }

    private void RefreshSpinButtonText()
    {
        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = TokenWheelClaimsRemaining;
        if (tokenWheelClaimsRemaining > 0 || participationCost.Length == 0)
        {
            m_spinButtonText.transform.localPosition = new Vector3(0, -4.97f, 0);
            m_spinButtonText.text = I2.Loc.ScriptLocalization.Get("TURN");
            TurnButtonAdIcon.SetActive(false);
        }
        else
        {
            var priceIndex = Mathf.Clamp(PaidSpinsCount - 1, 0,
                participationCost.Length - 1);
            m_spinButtonText.transform.localPosition = new Vector3(-14.99f, -4.97f, 0);
            m_spinButtonText.text =
                $"<sprite=23 color={COLOR_WHITE_HEX}>{participationCost[priceIndex]}";
            TurnButtonAdIcon.SetActive(true);
        }
    }

    private const string COLOR_WHITE_HEX = "#FFFFFF";

    private void CalculateChances()
    {
        for (var i = 0; i < m_wheelItems.Count; ++i)
        {
            var wheelItem = m_wheelItems.ToList()[i].Value;

            if (wheelItem.gameObject.activeInHierarchy || !(wheelItem is CharacterWheelItem))
                continue;

            wheelItem.transform.SetParent(transform);
            wheelItem.gameObject.SetActive(true);
            wheelItem.GetComponent<Animator>().SetTrigger(AnimationNames.isIdle);
        }
    }

    /// <summary>
    /// Включение круга колеса.
    /// </summary>
    public void TurnWheel()
    {
        if (!GetIsCanInteract()) return;

        if (TurnButton.interactable)
        {
            RewardedTurnWheel();
        }
        else
        {
            OnCantClaimEvent?.Invoke();
        }
    }

    private bool GetIsCanInteract()
    {
        return !IsRewardVideoUnderShowing && !_isStarted && !m_ShowRewardModel;
    }

    private void OnEndAwardForVideo()
    {
        IsRewardVideoUnderShowing = false;
        RewardedTurnWheel();
    }

    private void RewardedTurnWheel()
    {
        TurnButtonAnimator.SetTrigger(AnimationNames.WColorDown);
        _isStarted = true;

        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = TokenWheelClaimsRemaining;
        if (tokenWheelClaimsRemaining == 0 && participationCost.Length > 0)
        {
            var paidSpins = PaidSpinsCount;
            m_user.DecreaseItem(new CoinsCurrency
                {Value = participationCost[Mathf.Clamp(paidSpins - 1, 0, participationCost.Length - 1)]});
            if (paidSpins >= participationCost.Length)
            {
                PaidSpinsCount = participationCost.Length - 1;
            }
            else
            {
                PaidSpinsCount = paidSpins + 1;
            }
        }

        var chance = UnityEngine.Random.value;
        m_targetItem = m_wheelItems.FirstOrDefault(i => i.Value.IsForceItem(m_CurrentSpinsCount));
        if (m_targetItem.Value == null)
        {
            m_targetItem = m_wheelItems.FirstOrDefault(i => i.Value.IsTargetItem(chance));
        }

        m_CurrentSpinsCount++;
        m_saveUserCommandFactory.Create().Execute();

        _startAngle = Circle.transform.localEulerAngles.z;
        _finalAngle = 360 - m_targetItem.Key;
        _currentLerpRotationTime = 0f;
        RefreshSpinButtonText();
        RefreshTurnButton();
    }

    private void GiveAwardByAngle()
    {
        if (IsRewardVideoUnderShowing || m_ShowRewardModel)
        {
            return;
        }

        var currentAngle = (360 - Circle.transform.localEulerAngles.z) % 360;
        m_targetItem = m_wheelItems.ToList()
            .OrderBy(i => Mathf.Abs(Mathf.DeltaAngle(i.Key, currentAngle))).FirstOrDefault();
        var wheelValue = m_targetItem.Value;
        var giftConfig = wheelValue.GiftConfig;
        var giftItem = giftConfig.GetGiftItem();

        if (giftItem != null && !giftItem.Stackable && m_user.HasItem(giftItem.Id))
        {
            var bonusGift = m_GiftsResources.GetGiftConfig(m_config.alternativeGiftsForDuplicates[0]);
            m_ShowRewardModelCoroutine = StartCoroutine(ShowRewardModelCoroutine(bonusGift, false));
            return;
        }

        wheelValue.Apply();
        m_saveUserCommandFactory.Create().Execute();
        wheelValue.ShowFX();
        m_ShowRewardModelCoroutine = StartCoroutine(ShowRewardModelCoroutine(giftConfig));
    }

    private IEnumerator ShowRewardModelCoroutine(GiftConfig giftConfig, bool alreadyAdded = true)
    {
        var defaultGiftShower =
            _overrideGiftShowers.FirstOrDefault(x => x.IsSupportItem(giftConfig)) ?? new GiftsManager.DefaultItemShower();
        
        if(m_currentOverrideShowed != null)
        {
            m_currentOverrideShowed.Hide();
        }

        m_currentOverrideShowed = defaultGiftShower;
        defaultGiftShower.Show(giftConfig, m_RewardUI3DObject,
            rewardRoot => OnItemShowed(giftConfig, rewardRoot, alreadyAdded));

        m_ShowRewardModel = true;
        yield return m_RewardAnimator.Active(true);
        yield return m_MainAnimator.ToTrigger("OpenReward");

        if (m_HideCoroutine != null)
        {
            StopCoroutine(m_HideCoroutine);
            m_HideCoroutine = null;
        }

        yield return new WaitForSeconds(m_showGiftDelay);
        m_HideCoroutine = StartCoroutine(HideCoroutine(3.0f));
    }

    private void OnItemShowed(GiftConfig giftConfig, Transform giftRewardTransform, bool alreadyAdded)
    {
        StartCoroutine(ContinueShowRewardModelCoroutine(giftConfig, giftRewardTransform, alreadyAdded));
    }

    private IEnumerator ContinueShowRewardModelCoroutine(GiftConfig giftConfig, Transform giftRewardTransform,
        bool alreadyAdded)
    {
        m_FlyItemsSpawner.StartPosition = giftRewardTransform.position;
        m_FlyItemsSpawner.Play();

        m_ShowRewardModel = true;

        m_RewardOpenParticleSystem.Play();
        yield return new WaitForSeconds(Time.fixedDeltaTime);

        m_RewardUI3DObject.DisableObjects();
        m_RewardUI3DObject.gameObject.SetActive(false);

        if(m_currentOverrideShowed != null)
        {
            m_currentOverrideShowed.Hide();
            m_currentOverrideShowed = null;
        }

        if(!alreadyAdded)
        {
            DefaultGetGift.Apply(m_user, m_saveUserCommandFactory, giftConfig);
        }
    }

    private IEnumerator HideCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        Hide(true);
    }

    private void Hide(bool isAnimated)
    {
        if (!gameObject.activeInHierarchy || (!m_ShowRewardModel && m_ShowRewardModelCoroutine == null))
        {
            return;
        }

        if (m_ShowRewardModelCoroutine != null)
        {
            StopCoroutine(m_ShowRewardModelCoroutine);
        }

        m_ShowRewardModelCoroutine = null;
        m_ShowRewardModel = false;

        if (isAnimated)
        {
            m_MainAnimator.SetTrigger("CloseReward");
        }
        else
        {
            OnAnimationHideFinished();
        }
    }

    public void OnHideButtonClicked()
    {
        Hide(isAnimated: true);
    }

    private void OnAnimationHideFinished()
    {
        gameObject?.SetActive(false);
        OnDisappearanceEvent?.Invoke();
    }

    private void Update()
    {
        if (_isStarted)
        {
            if (_currentLerpRotationTime > m_maxLerpRotationTime)
            {
                _isStarted = false;
                m_MainAnimator.SetTrigger("CloseReward");
                if (m_PrevTurnButtonInteractable)
                {
                    TurnButtonAnimator.SetTrigger(AnimationNames.WColorUpBTN);
                }

                GiveAwardByAngle();
                OnSpinnedEvent?.Invoke();
                return;
            }

            _currentLerpRotationTime += Time.deltaTime;
            var count = (int) (-_startAngle / 360);
            Circle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0, 0, _startAngle),
                Quaternion.Euler(0, 0,
                    360 * count + _finalAngle + (360 * m_fullCircles)),
                _currentLerpRotationTime / m_maxLerpRotationTime);
            var currentAngle = Circle.transform.localEulerAngles.z;
            var wheelItem = m_wheelItems.OrderBy(i => Mathf.Abs(Mathf.DeltaAngle(currentAngle + i.Key, 0))).First().Value;
            if (wheelItem != m_pointedItem)
            {
                m_pointedItem = wheelItem;
                m_pointer.DOLocalRotate(Vector3.forward * 10, m_pointerMoveTime / 2,
                    RotateMode.LocalAxisAdd);
                m_pointer.DOLocalRotate(Vector3.forward * (10 - m_pointerMoveAngle), m_pointerMoveTime / 2,
                    RotateMode.LocalAxisAdd);
            }
        }
        else if (m_PrevTurnButtonInteractable && !(m_ShowRewardModel && m_ShowRewardModelCoroutine == null))
        {
            TurnButtonAnimator.SetTrigger(AnimationNames.WColorUpBTN);
        }
    }

    private IEnumerator ShowCloseBtnCoroutine(float delay)
    {
        while (delay > 0f)
        {
            delay -= Time.deltaTime;
            yield return null;
        }

        m_CloseButtonAnimator.ToTrigger("Close");
        m_ShowCloseBtnCoroutine = null;
    }
}
