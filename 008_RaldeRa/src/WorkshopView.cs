using Cinemachine;
using RaldeRa.PeriodicReward.Commands;
using RaldeRa.Workshop;
using I2.Loc;
using CALRIRO.Model;
using CALRIRO.Tutorial;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Commands.custom;
using Model.Item.Currency;
using Model.Item.Workshop;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

public class WorkshopView : MonoBehaviour
{
    [SerializeField] private GameObject         workshopUiRoot;
    [Header("Карточки")] [SerializeField] 
    private Color      m_colorMaxLevelMoney;
    [SerializeField] private Sprite     m_spriteMaxLevelUpgrade;
    [SerializeField] private Sprite     m_spriteMaxLevelCoef;
    [SerializeField] private Sprite     m_spriteMaxLevelCashMachine;
    [SerializeField] private Sprite     m_spriteMaxLevelMoney;

    [Header("Визуальные эффекты")]
    [SerializeField] private ParticleSystem m_fxPlayerUpdate;
    [SerializeField] private ParticleSystem m_fxCashMachineUpdate;

    [SerializeField] private Button                   m_buttonUpgrade;
    [SerializeField] private Button                   m_buttonCoef;
    [SerializeField] private Button                   m_buttonCashMachine;
    [SerializeField] private LocalizationParamsManager      m_incomeCounter;
    [Header("UI RewardVideo")] [SerializeField] 
    private GameObject                m_buttonCashMachineRewardUI;
    [SerializeField] private Image        m_buttonCashMachineImage;
    [SerializeField] private Image        m_buttonCashMachineMoneyImage;
    [SerializeField] private TextMeshProUGUI     m_textCashMachinePrice;
    [SerializeField] private TextMeshProUGUI     m_textCashMachineLevel;
    [SerializeField] private TextMeshProUGUI     m_textCashMachineText;
    [SerializeField] private LayoutGroup  m_CashMachineLayoutGroup;
    [Header("UI RewardVideo")] [SerializeField] 
    private GameObject                m_buttonUpgradeRewardUI;
    [SerializeField] private Image        m_buttonUpgradeImage;
    [SerializeField] private Image        m_buttonUpgradeMoneyImage;
    [SerializeField] private TextMeshProUGUI     m_textUpgradePrice;
    [SerializeField] private TextMeshProUGUI     m_textUpgradeLevel;
    [SerializeField] private TextMeshProUGUI     m_textUpgradeText;
    [SerializeField] private LayoutGroup  m_UpgradeLayoutGroup;
    [Header("UI RewardVideo")] [SerializeField] 
    private GameObject                m_buttonCoefRewardUI;
    [SerializeField] private Image        m_buttonCoefImage;
    [SerializeField] private Image        m_buttonCoefMoneyImage;
    [SerializeField] private TextMeshProUGUI     m_textCoefPrice;
    [SerializeField] private TextMeshProUGUI     m_textCoefLevel;
    [SerializeField] private TextMeshProUGUI     m_textCoefText;
    [SerializeField] private LayoutGroup  m_CoefLayoutGroup;
    
    [Header("Окружения в мастерскае")]
    public List<GameObject>      m_environmentsList;
    public List<GameObject>      m_custom_environmentsList;
    
    [Header("Зависимости (уровень)")] [SerializeField]
    CashMachineCalculation m_cashMachine;
    [SerializeField] GetCharacterGift       m_getCharacterGift;
    [Header("Конфиги")]
    [SerializeField] CALRIRO.Model.WorkshopConfig      m_config;
    [SerializeField] CALRIRO.Model.CashMachineConfig   m_cashmachineConfig;
    [SerializeField] CoefficientConfig            m_coefficientConfig;
    [SerializeField] protected RaldetraAdsConfig               m_RaldetraAdsConfig;
    [SerializeField] ModuleRegistrar              m_moduleRegistrar;
    [SerializeField] protected WorkshopStatusManager        m_WorkshopStatusManager;
    
    [Header("CinemachineCameras")]
    [SerializeField] protected CinemachineVirtualCamera     m_ToGameCinemachineVirtualCamera;
    [SerializeField] protected CinemachineVirtualCamera     m_WorkshopCinemachineVirtualCamera;
    [SerializeField] protected CinemachineVirtualCamera     m_WorkshopCinemachineTransitionVirtualCamera;

    [SerializeField] protected WorkshopLevelCameraItem[]          m_WorkshopLevelCameraItems;
    
    [SerializeField] protected CinemachineBlenderSettings   m_CustomCinemachineBlenderSettings;
    private CinemachineBlenderSettings                      m_CoreCinemachineBlenderSettings;
    
    private Workshop                        m_workshop;
    private Model.User.User                 m_user;
    private GiftsResources                  m_GiftsResources;
    private CALRIRO.Commands.SaveWorkshopCommand             m_saveWorkshopCommand;
    private Commands.custom.SaveUserCommand                 m_saveUserCommand;
    private SignalBus                       m_signalBus;
    private RaldeRa.Workshop.UpgradeWorkshop upgradeWorkshop;
    
    public event Action OnStartHideAnim;
    
    [Inject] private ModulesController                      m_modulesController;
    [Inject] private MetaAlbum.Commands.EquipItemAlbumCommand.Factory          m_EquipItemAlbumCommandFactory;
    [Inject] private ShowPeriodicRewardCommand.Factory      m_periodicRewardCommandFactory;

    public   PassiveIncomePopup                                 IncomePopup => GetComponentInChildren<PassiveIncomePopup>(true);
    
    private CinemachineBrain                                m_CinemachineBrain;
    public BoolReactiveProperty IsShowed { get; } = new BoolReactiveProperty();
    private List<UpdatingEnvironment>                       m_environmentObjects;
    private List<UpdatingCustomEnvironment>                 m_custom_environment;
    private Coroutine                                       m_DeactivateWorkshopVirtualCamerasCoroutine;
    private readonly CompositeDisposable                    _disposables = new CompositeDisposable();
    private Dictionary<string, CharacterView>               m_CharacterViewsDictionary;
    private Coroutine                                       m_ActivateMainMenuVirtualCameraCoroutine;
    private CinemachineVirtualCamera                        m_LastCinemachineVirtualCamera;
    public CALRIRO.Model.WorkshopConfig Config => m_config;
    public CALRIRO.Model.CashMachineConfig CashMachineConfig => m_cashmachineConfig;
    public WorkshopData Data => m_workshop.WorkshopData;
    
    public CinemachineBrain CinemachineBrain => m_CinemachineBrain;

    /// <summary>The cameras of the workshop's hide: the brain that blends to the game camera, under which the bomb is scaled.</summary>
    public (CinemachineBrain brain, CinemachineVirtualCamera virtualCamera) CameraStartHide => (m_CinemachineBrain, m_ToGameCinemachineVirtualCamera);

    public (CinemachineBrain brain, CinemachineVirtualCamera virtualCamera) CameraHideAfterScaleBomb => (m_CinemachineBrain, m_ToGameCinemachineVirtualCamera);

    /// <summary>The workshop fades out over the duration, then the callback runs.</summary>
    public void FadeOut(float duration, Action onFaded)
    {
        StartCoroutine(FadeOutCoroutine(duration, onFaded));
    }

    private IEnumerator FadeOutCoroutine(float duration, Action onFaded)
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
        onFaded?.Invoke();
    }


    /// <summary>
    /// Name the workshop's module is registered under with the ModulesController.
    /// </summary>
    public const string ModuleName = "Workshop";

    /// <summary>
    /// The upgrade a rewarded video was asked for; it runs when the video ends.
    /// </summary>
    private Action m_rewardVideoSuccess;

    /// <summary>
    /// The user's coins; a user who never had coins has none to spend.
    /// </summary>
    private CoinsCurrency Coins => (CoinsCurrency)m_user.GetItem<CoinsCurrency>() ?? new CoinsCurrency();

    /// <summary>
    /// The highest workshop level of the config.
    /// </summary>
    private int MaxWorkshopLevel => Config.Levels.Max(l => l.m_level);

    /// <summary>
    /// The 1-based camera level of a workshop level (levels start at 0): level 0 gives 1, and levels past the
    /// cameras give the last one.
    /// </summary>
    private int CorrectLevel(int level) => Mathf.Clamp(level + 1, 1, m_WorkshopLevelCameraItems.Length);

    [Inject]
    private void Initialize(Workshop data,
                            Model.User.User user,
                            GiftsResources giftsResources,
                            CALRIRO.Commands.SaveWorkshopCommand.Factory commandFactory,
                            Commands.custom.SaveUserCommand.Factory saveCommand,
                            SignalBus signalBus,
                            RaldeRa.Workshop.UpgradeWorkshop upgradeWorkshop)
    {
        m_workshop   = data;
        m_user       = user;
        m_GiftsResources = giftsResources;
        m_saveWorkshopCommand = commandFactory.Create();
        m_saveUserCommand = saveCommand.Create();
        m_signalBus  = signalBus;
        this.upgradeWorkshop = upgradeWorkshop;
    }

    /// <summary>
    /// Once the modules have loaded, the view follows the showing and hiding of the workshop's module.
    /// </summary>
    private void OnModuleInited() 
    {
        var module = m_modulesController.GetModule(ModuleName);
        module.OnModuleShowEvent += OnModuleShow;
        module.OnModuleHideEvent += OnModuleHide;
    }

    /// <summary>
    /// Fills the cards, the decor, the characters and the income of the level.
    /// </summary>
    private void OnModuleShow(ModuleInstance module)
    {
        Data.Level.DetSub(v => RefreshIncomeCounter());

        AddCharacters();
        RefreshItems();
        RefreshIncomeCounter();
        UpdateButtons();

        m_fxPlayerUpdate.Stop();
        m_fxCashMachineUpdate .Stop();

        ResetupVirtualCamera(false);
        IsShowed.Value = true;
    }

    /// <summary>
    /// Play goes back to the module under the workshop, the main menu.
    /// </summary>
    public void OnPlayBtnClick()
    {
        m_modulesController.Back();
    }

    /// <summary>
    /// Close resets the workshop's view (not shown, the game's camera back) and hides its module.
    /// </summary>
    public void OnCloseWorkshopView()
    {
        Debug.Log("WorkshopView.OnCloseWorkshopView");
        
        OnStartHideAnim?.Invoke();
        m_modulesController.Back();
    }

    /// <summary>
    /// Waits for two blend phases, each after a short delay so the brain has started blending, then
    /// lowers the transition camera's priority so it stops competing.
    /// </summary>
    private IEnumerator DeactivateWorkshopVirtualCamerasCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        while (m_CinemachineBrain.IsBlending)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        while (m_CinemachineBrain.IsBlending)
        {
            yield return null;
        }

        m_WorkshopCinemachineTransitionVirtualCamera.Priority = 0;
    }
    
    private void OnModuleHide(ModuleInstance module) 
    {
        IsShowed.Value = false;
        m_ToGameCinemachineVirtualCamera.enabled = true;
        m_WorkshopCinemachineVirtualCamera.enabled = false;
        m_LastCinemachineVirtualCamera = null;
    }

    /// <summary>
    /// Sets the upgrade, coefficient and cash-machine cards for the current levels and balance;
    /// any exception is logged and swallowed.
    /// </summary>
    public void UpdateButtons()
    {
        Debug.Log("[WorkshopView] WorkshopView.UpdateButtons() Update Buttons");
        try
        {
            var nextLevel = Config.GetLevel(Data.Level.Value + 1);
            var nextCoef = Data.LevelCoefficient.Value + 1 < m_coefficientConfig.Levels.Count ? m_coefficientConfig.Levels[Data.LevelCoefficient.Value + 1] : null;
            var nextCash = CashMachineConfig.TryGetLevel(Data.CashMachine.Level + 1, out var cashItem) ? cashItem : null;

            // From level 5 on, an upgrade is blocked until the character gift is collected.
            var locked = Data.Level.Value + 1 >= 5 && !m_getCharacterGift.IsCollected;
            UpdateCard(Data.Level.Value, nextLevel?.m_price, locked, m_buttonUpgrade, m_textUpgradeLevel, m_textUpgradePrice, m_textUpgradeText,
                m_buttonUpgradeImage, m_buttonUpgradeMoneyImage, m_spriteMaxLevelUpgrade, m_UpgradeLayoutGroup);
            m_buttonUpgradeRewardUI._(x => x.SetActive(m_WorkshopStatusManager.IsRewardVideoWorkshop));
            if (locked)
            {
                m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("daily_gift_upgrade_char"));
                m_textUpgradePrice._(x => x.text = "Çek");
            }

            UpdateCard(Data.LevelCoefficient.Value, nextCoef?.m_price, false, m_buttonCoef, m_textCoefLevel, m_textCoefPrice, m_textCoefText,
                m_buttonCoefImage, m_buttonCoefMoneyImage, m_spriteMaxLevelCoef, m_CoefLayoutGroup);
            m_buttonCoefRewardUI._(x => x.SetActive(m_WorkshopStatusManager.IsRewardedVideoCoefficient));

            UpdateCard(Data.CashMachine.Level, nextCash?.m_upgradeCost, false, m_buttonCashMachine, m_textCashMachineLevel, m_textCashMachinePrice, m_textCashMachineText,
                m_buttonCashMachineImage, m_buttonCashMachineMoneyImage, m_spriteMaxLevelCashMachine, m_CashMachineLayoutGroup);
            m_buttonCashMachineRewardUI._(x => x.SetActive(m_WorkshopStatusManager.IsRewardedVideoCashMachine));
            
            ForceRebuildCurrentLayouts();
            
        } catch (Exception e) 
        {
            Debug.LogError("[WorkshopView] WorkshopView.UpdateButtons()  " + e + e.StackTrace);
        }
    }

    /// <summary>
    /// One card: its level; at the max "MAX" with the max sprite and no price; below it the price, and
    /// "upgrade" when the coins cover it, else "Not_enough_money" with the coins still missing ("0" when
    /// none). A locked card can't be pressed.
    /// </summary>
    private void UpdateCard(int level, int? price, bool locked, Button button, TextMeshProUGUI levelText, TextMeshProUGUI priceText,
        TextMeshProUGUI text, Image image, Image moneyImage, Sprite maxSprite, LayoutGroup layoutGroup)
    {
        levelText._(x => x.text = (level + 1).ToString());
        if (price == null)
        {
            layoutGroup._(x => x.enabled = false);
            button.interactable = false;
            text._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("MAX"));
            priceText._(x => x.text = "");
            image._(x => x.sprite = maxSprite);
            moneyImage._(x => x.gameObject.SetActive(false));
            return;
        }

        var enough = Coins.Value >= price.Value;
        layoutGroup._(x => x.enabled = enough);
        button.interactable = enough && !locked;
        moneyImage._(x => x.gameObject.SetActive(true));
        if (enough)
        {
            priceText._(x => x.text = ((double)price.Value).ToStringShortMetric());
            text._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("upgrade"));
        }
        else
        {
            var missing = price.Value - Coins.Value;
            priceText._(x => x.text = missing < 0 ? "0" : missing.ToStringShortMetric());
            text._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("Not_enough_money"));
            image._(x => x.sprite = m_spriteMaxLevelMoney);
        }
    }

    private void ForceRebuildCurrentLayouts()
    {
        m_CashMachineLayoutGroup ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
        m_UpgradeLayoutGroup     ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
        m_CoefLayoutGroup        ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
    }

    /// <summary>
    /// Each character the user owns appears, with its effect, at its place in the workshop.
    /// </summary>
    private void AddCharacters()
    {
        foreach (var item in m_user.GetItems<CharacterItem>())
        {
            if (m_CharacterViewsDictionary.TryGetValue(item.Id, out var view) && !view.gameObject.activeSelf)
            {
                view.gameObject.SetActive(true);
                view.ShowAppearanceFX(1f);
            }
        }
    }

    private void Start()
    {
        Debug.Log("WorkshopView.Start");

        m_CinemachineBrain = FindObjectOfType<CinemachineBrain>();
        m_CharacterViewsDictionary = m_environmentsList.Concat(m_custom_environmentsList)
            .SelectMany(x => x.GetComponentsInChildren<CharacterView>(true))
            .ToDictionary(x => x.name);
        foreach (var view in m_CharacterViewsDictionary.Values)
            view.gameObject.SetActive(false);

        m_moduleRegistrar.ModuleInitedEvent += OnModuleInited;

        m_buttonUpgrade.interactable = true;

        SetupAdEventListeners();
    }

    private void OnDestroy()
    {
        OnStartHideAnim = null;
        if (m_moduleRegistrar != null)
            m_moduleRegistrar.ModuleInitedEvent -= OnModuleInited;

        RemoveAdEventListeners();
    }

    //Прибавляет уровень мастерской по клику на кнопку по стоимости ребуемого ресурса
    public void UpWorkshopLevel()
    {
        Debug.Log("WorkshopView.UpWorkshopLevel()");
        
        var itemLevel = Config.GetLevel(Data.Level.Value + 1);
        if( itemLevel == null ) return;
        
        // The currency is only removed after the check passes; a short balance returns without any
        // change.
        if( !Coins.TrySpendCash( itemLevel.m_price ) ) return;

        m_saveUserCommand.Execute();
        LevelUpWorkshop();
    }

    /// <summary>
    /// Raises the workshop's level and saves it, then shows the new level with its effect and camera.
    /// </summary>
    private void LevelUpWorkshop()
    {
        Data.Level.Value++;
        m_saveWorkshopCommand.Execute();

        RefreshItems();
        m_fxPlayerUpdate.Play();
        UpdateButtons();
        RefreshIncomeCounter();
        
        ResetupVirtualCamera();
        
        m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeMainLevel));
        m_signalBus.TryFire(new SaveTutorialStepSignal());

        m_signalBus.TryFire(new MainWorkshopUpgradedSignal(Data.Level.Value));
        Debug.Log("MainWorkshopUpgradedSignal Fired");
    }
    
    private void OnRewardVideoSuccessRoom()
    {
        var priceItem = Config.GetLevel(Data.Level.Value + 1)?.m_price;
        if (priceItem == null) return;
        CheckPriceUpdate(priceItem.Value);
    }

    /// <summary>
    /// Charges the level price after a rewarded video and levels up as UpWorkshopLevel does.
    /// </summary>
    private void CheckPriceUpdate(double value)
    {
        // The price comes in as value and is charged if the balance covers it; otherwise the
        // balance is set to 0, an exception is logged, and the upgrade still goes ahead.
        if (!Coins.TrySpendCash(value))
        {
            Coins.Value = 0;
            Debug.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
        }
        
        m_saveUserCommand.Execute();
        LevelUpWorkshop();
    }
    
    /// <summary>
    /// Shows the decor of the levels: the workshop's and the cash machine's environments take their
    /// level's look, the dynamic objects show at their levels, the customizations show what the user owns,
    /// and the cash machine's effect plays once it has been upgraded.
    /// </summary>
    private void RefreshItems()
    {
        var environments = m_environmentsList.SelectMany(x => x.GetComponentsInChildren<UpdatingEnvironment>(true)).ToList();
        foreach (var environment in environments)
            environment.RefreshItem(environment.EnvironmentType == UpdatingEnvironment.TypeEnvironment.Cashmachine ? Data.CashMachine.Level : Data.Level.Value);
        // No plot level is kept: a dynamic object goes by the workshop's level.
        foreach (var dynamicObject in m_environmentsList.SelectMany(x => x.GetComponentsInChildren<DynamicObject>(true)))
            dynamicObject.Show(Data.Level.Value, 0);

        m_custom_environment = m_custom_environmentsList.Select(x => x.GetComponentInChildren<UpdatingCustomEnvironment>(true)).ToList();
        foreach (var environment in m_custom_environment)
            environment._(x => x.RefreshCustomItem());

        UpdateCashMachine();

        m_environmentObjects = environments;
    }

    /// <summary>
    /// Charges the next coefficient level and moves the camera to the current level's view. Unlike
    /// the workshop upgrade, an insufficient balance is set to 0 instead of aborting, and the upgrade
    /// still runs.
    /// </summary>
    private void CheckPriceCoef(double value)
    {
        if (!Coins.TrySpendCash(value))
        {
            Coins.Value = 0;
            Debug.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
        }

        m_saveUserCommand.Execute();
        
        MoveCameraToLevel();
        
        Data.LevelCoefficient.Value++;
        m_saveWorkshopCommand.Execute();

        m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeCoefLevel));
        m_signalBus.TryFire(new SaveTutorialStepSignal());

        m_fxPlayerUpdate.Play();
        RefreshItems();
        UpdateButtons();
        RefreshIncomeCounter();
    }

    /// <summary>
    /// The shared workshop camera takes the current level's view, through the transition camera.
    /// </summary>
    private void MoveCameraToLevel()
    {
        var visualVcam = GetCurrentCamera(CorrectLevel(Data.Level.Value));
        
        CopyVirtualCamera(CorrectLevel(Data.Level.Value), visualVcam, true);
        
        m_WorkshopCinemachineTransitionVirtualCamera.gameObject.SetActive(true);
        
        if (m_DeactivateWorkshopVirtualCamerasCoroutine != null)
            StopCoroutine(m_DeactivateWorkshopVirtualCamerasCoroutine);
        m_DeactivateWorkshopVirtualCamerasCoroutine = StartCoroutine(DeactivateWorkshopVirtualCamerasCoroutine());
    }
    
    private void CheckPriseCashMachine(double value)
    {
        // When the balance is short it is set to 0 and the upgrade still proceeds.
        if (!Coins.TrySpendCash(value))
        {
            Coins.Value = 0;
            Debug.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
        }
        
        m_saveUserCommand.Execute();
        
        MoveCameraToLevel();
        
        Data.CashMachine.Level++;
        m_saveWorkshopCommand.Execute();
        m_cashMachine.UpdateSetting();

        m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeCashLevel));
        m_signalBus.TryFire(new SaveTutorialStepSignal());

        m_fxCashMachineUpdate.Play();
        RefreshItems();
        UpdateButtons();
        RefreshIncomeCounter();
    }

    /// <summary>
    /// The cash machine's button: the next cash machine level is bought when the coins cover it.
    /// </summary>
    public void UpgradeCashMachine()
    {
        if (!m_WorkshopStatusManager.IsCanUpgradeCashMachine) return;
        CheckPriseCashMachine(CashMachineConfig.GetLevel(Data.CashMachine.Level + 1).m_upgradeCost);
    }

    public void UpdateCashMachine()
    {
        m_cashMachine.StopCashMachineEffect();
        
        // The machine's effect plays from its first upgrade on.
        if (Data.CashMachine.Level > 0) 
        {
            m_cashMachine.MachineGameObject().RefreshItem(Data.CashMachine.Level);
            m_cashMachine.StartCashMachineEffect();
        }
    }

    /// <summary>
    /// Runs after a rewarded video for the cash machine: its next level is charged and bought.
    /// </summary>
    private void OnRewardVideSuccessCashbox()
    {
        if (!CashMachineConfig.TryGetLevel(Data.CashMachine.Level + 1, out var item)) return;
        CheckPriseCashMachine(item.m_upgradeCost);
    }

    /// <summary>
    /// Equips the item through the album command.
    /// </summary>
    private void EquipItem(Model.Item.IItem giftItem)
    {
        m_EquipItemAlbumCommandFactory
           .Create(giftItem.Id)
           .Execute();
    }
    
    /// <summary>
    /// The coefficient's button: refreshes buttons and cameras first, then charges and upgrades only
    /// when the coins cover the next coefficient.
    /// </summary>
    public void UpgradeRewardCoefficient()
    {
        Debug.Log("WorkshopView UpgradeRewardCoefficient()");
        UpdateButtons();
        MoveCameraToLevel();

        if (m_WorkshopStatusManager.IsCanUpgradeCoefficient)
            CheckPriceCoef(m_coefficientConfig.Levels[Data.LevelCoefficient.Value + 1].m_price);
    }
    
    /// <summary>
    /// Runs after a rewarded video for the coefficient: its next level is charged and bought.
    /// </summary>
    private void OnRewardVideSuccessLevelCoefficient()
    {
        if (m_WorkshopStatusManager.IsMaxCoefficient) return;
        var price = m_coefficientConfig.Levels[Data.LevelCoefficient.Value + 1].m_price;
        UnityEngine.Debug.Log("[WorkshopView OnRewardVideSuccessLevelCoefficient] prices + " + price);
        CheckPriceCoef(price);
    }

    /// <summary>
    /// The reward-video buttons of the cards: the upgrade runs once the video has been watched.
    /// </summary>
    public void OnUpgradeRewardClick() => ShowRewardVideo(OnRewardVideoSuccessRoom, "workshop_upgrade");

    public void OnCoefRewardClick() => ShowRewardVideo(OnRewardVideSuccessLevelCoefficient, "workshop_coefficient");

    public void OnCashMachineRewardClick() => ShowRewardVideo(OnRewardVideSuccessCashbox, "workshop_cash_machine");

    private void ShowRewardVideo(Action onSuccess, string placement)
    {
        m_rewardVideoSuccess = onSuccess;
        IronSource.Agent.showRewardedVideo(placement);
    }
    
    /// <summary>
    /// Shows the income per second of the workshop, the cash machine and the characters (the cash
    /// machine reads its rates per minute).
    /// </summary>
    private void RefreshIncomeCounter() 
    {
        m_cashMachine.UpdateSetting();
        // "0.00K" and "0K" are both shown as plain "0", so a tiny income never appears with a K
        // suffix.
        var formatedValue = ((double)m_cashMachine.GetTotalIncomePerMinute() / 60).ToStringMetric()._(x => x is not ("0.00K" or "0K") ? x: null);
        m_incomeCounter.SetParameterValue("count", formatedValue == null ? "0" : formatedValue, false);
        m_incomeCounter.SetParameterValue("perSecond", I2.Loc.LocalizationManager.GetTranslation("_income_per_second"), false);
        m_incomeCounter.SetParameterValue("type", "", false);
    }
    
    /// <summary>
    /// Subscribed in Start and removed in OnDestroy; the static IronSourceEvents would otherwise
    /// keep this view alive and call into a destroyed object.
    /// </summary>
    private void SetupAdEventListeners()
    {
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        IronSourceEvents.onRewardedVideoAdStartedEvent += OnRewardedVideoAdStarted;
        IronSourceEvents.onRewardedVideoAdEndedEvent += OnRewardedVideoAdEnded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoAdShowFailed;
    }

    private void RemoveAdEventListeners()
    {
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= OnRewardedVideoAdStarted;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= OnRewardedVideoAdEnded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= OnRewardedVideoAdShowFailed;
    }

    /// <summary>
    /// The reward-video buttons show only while a video can be had.
    /// </summary>
    private void OnRewardedVideoAvailabilityChanged(bool success) 
    {
        if (!success)
        {
            m_buttonUpgradeRewardUI._(x => x.SetActive(false));
            m_buttonCoefRewardUI._(x => x.SetActive(false));
            m_buttonCashMachineRewardUI._(x => x.SetActive(false));
        }
        else if (IsShowed.Value)
            UpdateButtons();
    }
    
    private void OnRewardedVideoAdStarted()
    {
        Debug.Log("[WorkshopView] rewarded video started");
    }
    
    /// <summary>
    /// A watched video runs the upgrade it was asked for, once.
    /// </summary>
    private void OnRewardedVideoAdEnded()
    {
        var success = m_rewardVideoSuccess;
        m_rewardVideoSuccess = null;
        success?.Invoke();
    }
    
    private void OnRewardedVideoAdShowFailed( IronSourceError ironSourceError)
    {
        m_rewardVideoSuccess = null;
    }

    /// <summary>
    /// workshopLevel is 1-based: level 1 maps to m_WorkshopLevelCameraItems[0].
    /// </summary>
    public CinemachineVirtualCamera GetCurrentCamera(int workshopLevel)
    {
        var workshopCameraItem = m_WorkshopLevelCameraItems[workshopLevel - 1];
        
        // Level 8, or asking again for the camera already in use, yields the shared workshop
        // camera instead of the per-level one. Example: level 3 twice in a row gives the level-3
        // camera, then the workshop camera.
        if (m_LastCinemachineVirtualCamera == workshopCameraItem.cinemachineVirtualCamera || workshopLevel == 8)
            return m_WorkshopCinemachineVirtualCamera;
        
        return workshopCameraItem.cinemachineVirtualCamera;
    }

    /// <summary>
    /// Re-aims the cameras at the current corrected level after an upgrade. The level is 1-based;
    /// CorrectLevel must return 1..m_WorkshopLevelCameraItems.Length or the index throws.
    /// </summary>
    private void ResetupVirtualCamera(bool force = true)
    {
        var workshopCameraItem = m_WorkshopLevelCameraItems[CorrectLevel(Data.Level.Value) - 1];
        // A blend from the level camera to itself with FadeInTime and EaseInOut, so re-targeting
        // the same camera still eases instead of cutting.
        var customCinemachineBlenderSettings = new CinemachineBlenderSettings.CustomBlend
        {
            m_From = workshopCameraItem.cinemachineVirtualCamera.Name,
            m_To = workshopCameraItem.cinemachineVirtualCamera.Name,
            m_Blend = new CinemachineBlendDefinition
            {
                m_Time = CameraSettings.FadeInTime,
                m_Style = CinemachineBlendDefinition.Style.EaseInOut
            }
        };

        // A fresh CinemachineBlenderSettings replaces whatever the brain had, so any custom blends
        // previously assigned to the brain are dropped and only this level's self-to-self blend
        // remains.
        m_CinemachineBrain.m_CustomBlends = ScriptableObject.CreateInstance<CinemachineBlenderSettings>();
        m_CinemachineBrain.m_CustomBlends.m_CustomBlends = new[] { customCinemachineBlenderSettings };
        
        m_CinemachineBrain.m_DefaultBlend.m_Time = CameraSettings.FadeInTime;

        // force = true (the default) routes camera switches through coroutines that wait for the
        // blend; force = false switches enabled flags immediately.
        if (!force)
        {
            if (Data.Level.Value >= MaxWorkshopLevel)
            {
                m_LastCinemachineVirtualCamera = m_WorkshopCinemachineVirtualCamera;
                
                m_ToGameCinemachineVirtualCamera.enabled = true;
                m_WorkshopCinemachineVirtualCamera.enabled = false;
            }
            else
            {
                m_LastCinemachineVirtualCamera = workshopCameraItem.cinemachineVirtualCamera;
                
                workshopCameraItem.cinemachineVirtualCamera.enabled = true;
                m_ToGameCinemachineVirtualCamera.enabled = false;
                m_WorkshopCinemachineVirtualCamera.enabled = false;
            }
        }
        else
        {
            if (Data.Level.Value >= MaxWorkshopLevel)
            {
                if (m_LastCinemachineVirtualCamera != m_WorkshopCinemachineVirtualCamera)
                {
                    if (m_ActivateMainMenuVirtualCameraCoroutine != null)
                        StopCoroutine(m_ActivateMainMenuVirtualCameraCoroutine);
                    m_ActivateMainMenuVirtualCameraCoroutine = StartCoroutine(ActivateMainMenuVirtualCameraCoroutine());
                }
                
                m_LastCinemachineVirtualCamera = m_WorkshopCinemachineVirtualCamera;
            }
            else
            {
                m_WorkshopCinemachineTransitionVirtualCamera ._( x => x.gameObject.SetActive( true ) );
                
                if (m_DeactivateWorkshopVirtualCamerasCoroutine != null) 
                    StopCoroutine(m_DeactivateWorkshopVirtualCamerasCoroutine);
                m_DeactivateWorkshopVirtualCamerasCoroutine = StartCoroutine(DeactivateWorkshopVirtualCamerasCoroutine());
                
                m_LastCinemachineVirtualCamera = workshopCameraItem.cinemachineVirtualCamera;
            }
        }
    }

    /// <summary>
    /// Waits one short delay so the brain has time to start its blend, then waits for the blend to
    /// finish before switching from the workshop camera to the to-game camera; switching earlier
    /// would cut the blend.
    /// </summary>
    private IEnumerator ActivateMainMenuVirtualCameraCoroutine()
    {
        yield return new WaitForSeconds(0.1f);

        while (m_CinemachineBrain.IsBlending)
        {
            yield return null;
        }

        m_ToGameCinemachineVirtualCamera.enabled = true;
        m_WorkshopCinemachineVirtualCamera.enabled = false;
    }
    
    /// <summary>
    /// Points the shared workshop camera at the view of workshopLevel. workshopLevel is 1-based and
    /// indexes m_WorkshopLevelCameraItems at workshopLevel - 1, so 0 or a value above the array
    /// length throws. Returns false only when, forced at or past MaxLevel, the last camera differs
    /// from this level's camera; then the main-menu camera is activated after the blend instead of
    /// copying.
    /// </summary>
    public bool CopyVirtualCamera(int workshopLevel, CinemachineVirtualCamera cinemachineVirtualCamera, bool force)
    {
        // Non-forced path only records which camera is considered current and copies its data,
        // without starting any coroutine.
        if (!force)
        {
            if (Data.Level.Value >= MaxWorkshopLevel)
            {
                m_LastCinemachineVirtualCamera = m_WorkshopCinemachineVirtualCamera;
                
                CopyVirtualCameraData(cinemachineVirtualCamera, m_WorkshopCinemachineVirtualCamera);
                
                return true;
            }

            m_LastCinemachineVirtualCamera = m_WorkshopLevelCameraItems[workshopLevel - 1].cinemachineVirtualCamera;
            
            CopyVirtualCameraData(cinemachineVirtualCamera, m_WorkshopCinemachineVirtualCamera);
        }
        else
        {
            // Forced path: the transition camera is switched on so Cinemachine has a target to
            // blend through while the pose changes.
            if (Data.Level.Value >= MaxWorkshopLevel)
            {
                m_WorkshopCinemachineTransitionVirtualCamera .gameObject.SetActive(true);
                
                // At max level a forced call whose last camera is not this level's camera hands
                // off to the main-menu camera and skips the copy.
                if (m_LastCinemachineVirtualCamera != m_WorkshopLevelCameraItems[workshopLevel - 1].cinemachineVirtualCamera)
                {
                    
                    if (m_ActivateMainMenuVirtualCameraCoroutine != null)
                        StopCoroutine(m_ActivateMainMenuVirtualCameraCoroutine);
                    m_ActivateMainMenuVirtualCameraCoroutine = StartCoroutine(ActivateMainMenuVirtualCameraCoroutine());
                    
                    return false;
                }
                
                m_LastCinemachineVirtualCamera = m_WorkshopCinemachineVirtualCamera;
                
                CopyVirtualCameraData(cinemachineVirtualCamera, m_WorkshopCinemachineVirtualCamera);
            }
            else
            {
                m_LastCinemachineVirtualCamera = m_WorkshopLevelCameraItems[workshopLevel - 1].cinemachineVirtualCamera;
                
                CopyVirtualCameraData(cinemachineVirtualCamera, m_WorkshopCinemachineVirtualCamera);
            }
        }

        return true;
    }
    
    /// <summary>
    /// Overwrites otherCinemachineVirtualCamera with the local pose and component state of
    /// cinemachineVirtualCamera; the first argument is the source, the second the target.
    /// </summary>
    private void CopyVirtualCameraData(CinemachineVirtualCamera cinemachineVirtualCamera, CinemachineVirtualCamera otherCinemachineVirtualCamera)
    {
        var translation = cinemachineVirtualCamera.transform.localPosition;
        var rotation = cinemachineVirtualCamera.transform.localRotation;

        otherCinemachineVirtualCamera.transform.localPosition = translation;
        otherCinemachineVirtualCamera.transform.localRotation = rotation;
        
        // Argument order is target first, source second: the shared workshop camera receives the
        // settings of the passed level camera, matching the pose copied just above.
        GetCopyOf(otherCinemachineVirtualCamera, cinemachineVirtualCamera);
    }

    /// <summary>
    /// Copies every writable property (public and non-public) but the name and tag, and every public instance field from
    /// other onto comp, so comp ends up as a value clone of other; the transform is not covered
    /// here, which is why the caller copies position and rotation separately first.
    /// </summary>
    public T GetCopyOf<T>(T comp, T other) where T : Component
    {
        var type = comp.GetType();
        
        var pinfos = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.NonPublic);
        foreach (var pinfo in pinfos) 
        {
            // The name and tag stay the target's own.
            if (pinfo.CanWrite && pinfo.Name != "name" && pinfo.Name != "tag") 
            {
                pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
            }
        }
        
        var finfos = type.GetFields();
        foreach (var finfo in finfos) 
        {
            finfo.SetValue(comp, finfo.GetValue(other));
        }
        
        return comp;
    }
}
