using Cinemachine;
using Common.Analytics;
using Common.Commands;
using RaldeRa.Album.Commands;
using RaldeRa.PeriodicReward.Commands;
using RaldeRa.Workshop;
using I2.Loc;
using MetaAlbum.Commands;
using CALRIRO.Commands;
using CALRIRO.CommonLogic;
using CALRIRO.CommonLogic.PeriodicReward.Model;
using CALRIRO.Localization;
using CALRIRO.Logger;
using CALRIRO.Model;
using CALRIRO.Model.CashMachineReward;
using CALRIRO.Model.Item;
using CALRIRO.Model.User;
using CALRIRO.Monetization;
using CALRIRO.Tutorial;
using CALRIRO.UI.Views.Panels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Commands.custom;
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

    protected UI.Views.Panels.NotificationPanelView             NotificationPanelView => m_NotificationPanelView;
    public   PassiveIncomePopup                                 IncomePopup => GetComponentInChildren<PassiveIncomePopup>(true);
    
    private CinemachineBrain                                m_CinemachineBrain;
    private UI.Views.Panels.NotificationPanelView           m_NotificationPanelView;
    public BoolReactiveProperty IsShowed { get; } = new BoolReactiveProperty();
    private List<UpdatingEnvironment>                       m_environmentObjects;
    private List<UpdatingCustomEnvironment>                 m_custom_environment;
    private Model.Item.IItem                                m_itemCoins;
    private Coroutine                                       m_DeactivateWorkshopVirtualCamerasCoroutine;
    private readonly CompositeDisposable                    _disposables = new CompositeDisposable();
    private Dictionary<string, CharacterView>               m_CharacterViewsDictionary;
    private Coroutine                                       m_ActivateMainMenuVirtualCameraCoroutine;
    private CinemachineVirtualCamera                        m_LastCinemachineVirtualCamera;
    public CALRIRO.Model.WorkshopConfig Config => m_config;
    public CALRIRO.Model.CashMachineConfig CashMachineConfig => m_cashmachineConfig;
    public WorkshopData Data => m_config.Data;
    
    public CinemachineBrain CinemachineBrain => m_CinemachineBrain;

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
    /// The notification panel is created asynchronously; NotificationPanelView stays null until the
    /// callback runs.
    /// </summary>
    private void OnModuleInited() 
    {
        m_modulesController.GetModule<NotificationPanelModule>().CreatePanelView()._( x => m_NotificationPanelView = x );
    }

    /// <summary>
    /// async void: exceptions thrown after the await are not returned to the caller.
    /// </summary>
    private async void OnModuleShow(ModuleInstance module)
    {
        // Yields one frame so the module and its objects are in place before the config and
        // buttons are read.
        await Task.Yield();

        Config.Data.workshopData.OnChange.DetSub(v => RefreshIncomeСounter());
        var   item       = Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
        var   itemCoef   = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        m_buttonUpgradeImage.sprite = item.GetIcon();
        m_buttonUpgradeMoneyImage.sprite = m_config.CurrencyIcons.GetSprite(item.Price().currencyType);

        m_buttonCoefImage.sprite = itemCoef.GetIcon();
        m_buttonCoefMoneyImage.sprite = m_config.CurrencyIcons.GetSprite(itemCoef.Price().currencyType);

        var cashItem = Config.Data.items.GetItem(Config.Data.workshopData.curentCashMachineLvl);
        m_buttonCashMachineImage.sprite = cashItem.GetIcon();
        m_buttonCashMachineMoneyImage.sprite = m_config.CurrencyIcons.GetSprite(cashItem.Price().currencyType);

        AddCharacters();
        RefreshItems();
        RefreshIncomeСounter();

        m_fxPlayerUpdate.Stop();
        m_fxCashMachineUpdate .Stop();

        m_NotificationPanelView.Tween.gameObject.SetActive( false );
    }

    public void OnPlayBtnClick()
    {
        m_modulesController.GetModule<ShowMapModule>().Show( $"{ScenesName.MainMenu}" );
    }
    public void OnCloseWorkshopView()
    {
        CALRIRO.Logger.Debug.FlowOut("WorkshopView.OnCloseWorkshopView");
        
        m_workshop.Reset();
        
        OnStartHideAnim?.Invoke();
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
    
    /// <summary>
    /// Only Notification module hides re-subscribe the income refresh.
    /// </summary>
    private void OnModuleHide(ModuleInstance module) 
    {
        if (module.info.type != ModuleType.Notification) return;
        Config.Data.workshopData.OnChange.DetSub(v => RefreshIncomeСounter());
    }
    /// <summary>
    /// Sets the upgrade, coefficient and cash-machine buttons for the current level and balance;
    /// any exception is logged and swallowed.
    /// </summary>
    public void UpdateButtons()
    {
        CALRIRO.Logger.Debug.Log("[WorkshopView] WorkshopView.UpdateButtons() Update Buttons");
        try
        {
            var itemLevel = Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
            
            // Below max level the button state depends on affordability and whether the next level
            // is unlocked; at max level all three buttons are set to MAX.
            if (m_workshop.curentLevel < Config.Data.items.MaxWorkshopLevel) 
            {
                if (Config.Data.user.currencies.IsEnough(itemLevel.Price().currencyType, itemLevel.Price().count)) 
                {
                    m_CashMachineLayoutGroup._(x => x.enabled = true);
                    m_UpgradeLayoutGroup._(x => x.enabled = true);
                    m_CoefLayoutGroup._(x => x.enabled = true);
                    m_textUpgradeText._(x => x.color = new Color(0.2309623f, 0.1412908f, 0.08490566f, 1f));
                    
                    if (Config.Data.items.GetWorkshopLevelItem(Config.Data.workshopData.curentLevel + 1).IsUnlock)
                    {
                        m_buttonUpgrade._(x => x.interactable = true);
                        m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("upgrade"));
                    } else
                    {
                        m_buttonUpgrade._(x => x.interactable = false);
                        
                        switch (Config.Data.items.GetItem(Config.Data.workshopData.curentLevel + 1).state)
                        {
                            case ItemState.Maxlevel:
                            {
                                m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("unlocked"));
                                break;
                            }
                            case ItemState.Locked:
                            {
                                // From level 5 on, an upgrade is blocked until the character gift
                                // is collected.
                                if (Config.Data.workshopData.curentLevel + 1 >= 5 && !m_getCharacterGift.IsCollected)
                                {
                                    m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("daily_gift_upgrade_char"));
                                    m_textUpgradePrice._(x => x.text = "Çek");
                                    return;
                                }
                                
                                var itemPrice = Config.Data.items.GetWorkshopLevelItem(Config.Data.workshopData.curentLevel + 1).Price();
                                itemPrice.count -= Config.Data.user.currencies.GetAmount(itemPrice.currencyType);
                                m_textUpgradePrice._(x => x.text = itemPrice.count.ToStringShortMetric());

                                m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("level_required"));
                                m_buttonUpgradeImage._(x => x.sprite = m_spriteMaxLevelMoney);
                                m_buttonUpgradeMoneyImage._(x => x.gameObject.SetActive(false));
                                return;
                            }
                        }
                    }
                }
                else 
                {
                    m_CashMachineLayoutGroup._(x => x.enabled = false);
                    m_UpgradeLayoutGroup._(x => x.enabled = false);
                    m_CoefLayoutGroup._(x => x.enabled = false);
                    
                    m_buttonUpgrade._(x => x.interactable = false);
                    var itemPrice = Config.Data.items.GetWorkshopLevelItem(Config.Data.workshopData.curentLevel + 1).Price();

                    var money = Config.Data.user.currencies.GetAmount(itemPrice.currencyType);
                    // Shows how much more currency is needed; a negative difference displays "0".
                    var priceCount =  itemPrice.count - money;
                    UnityEngine.Debug.Log("[WorkshopView WorkshopView.UpdateButtons дозахват денгей] + " + priceCount);
                    itemPrice.count = priceCount;
                    
                    m_textUpgradePrice._(x => x.text = itemPrice.count < 0 ? "0" : itemPrice.count.ToStringShortMetric());
                    
                    m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("Not_enough_money"));
                    m_buttonUpgradeImage._(x => x.sprite = m_spriteMaxLevelMoney);
                    
                    var coefLevel = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
                    if (coefLevel.state == ItemState.Maxlevel)
                        m_buttonCoefImage._(x => x.sprite = m_spriteMaxLevelCoef);

                    m_textCoefText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("Not_enough_money"));
                }
            } 
            else 
            {
                switch (m_workshop.curentLevel)
                {
                    // Level at or above the maximum: upgrade button disabled, labelled MAX,
                    // currency icon hidden.
                    case var level when level >= Config.Data.items.MaxWorkshopLevel:
                        m_buttonUpgrade.interactable = false;
                        m_textUpgradeText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("MAX"));
                        m_buttonUpgradeImage._(x => x.sprite = m_spriteMaxLevelMoney);
                        m_buttonUpgradeMoneyImage._(x => x.gameObject.SetActive(false));
                        break;
                }

                // The coefficient is maxed when its id reaches the item count; the money image is
                // destroyed, so later code touching m_buttonCoefMoneyImage sees a destroyed
                // object.
                if (m_workshop.curentCoefficientId >= Config.Data.items.m_itemsCoefficient.Length)
                {
                    m_CoefLayoutGroup._(x => x.enabled = false);
                    m_buttonCoef.interactable = false;
                    m_textCoefText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("MAX"));
                    m_buttonCoefImage._(x => x.sprite = m_spriteMaxLevelCoef);
                    m_CoefLayoutGroup.enabled = false;
                    Destroy(m_buttonCoefMoneyImage);
                }
                
                if (m_user.cashMachineCurentLevel >= Config.Data.items.GetItems(ItemType.CashMachine).Count) 
                {
                    m_CashMachineLayoutGroup._(x => x.enabled = false);
                    m_buttonCashMachine.interactable = false;
                    m_textCashMachineText._(x => x.text = I2.Loc.LocalizationManager.GetTranslation("MAX"));
                    m_buttonCashMachineImage._(x => x.sprite = m_spriteMaxLevelCashMachine);
                    m_CashMachineLayoutGroup.enabled = false;
                    Destroy(m_buttonCashMachineMoneyImage);
                }
            }
            
            ForceRebuildCurrentLayouts();
            
        } catch (Exception e) 
        {
            Common.Analytics.Analytics.LogException(e);
            UnityEngine.Debug.LogError("[WorkshopView] WorkshopView.UpdateButtons()  " + e + e.StackTrace);
            UnityEngine.Debug.Log("[WorkshopView WorkshopView.UpdateButtons]" + e);
        }
    }

    private void ForceRebuildCurrentLayouts()
    {
        m_CashMachineLayoutGroup ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
        m_UpgradeLayoutGroup     ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
        m_CoefLayoutGroup        ._(x => LayoutRebuilder.ForceRebuildLayoutImmediate(x.GetComponent<RectTransform>()));
    }

    private void AddCharacters()
    {
        var itemLevel = Config.Data.items.GetWorkshopCharacterItems(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
        for( var i = 0; i < itemLevel.Length; i++ ) 
        {
            ShowCharacter(itemLevel[ i ], i + 1);
        }
    }
    
    /// <summary>
    /// index is 1-based against the lists, so slot 0 is never touched by characters; the lists must
    /// have itemLevel.Length + 1 entries.
    /// </summary>
    private void ShowCharacter( Model.Item.IItem item, int index )
    {
        m_environmentsList[ index ]._( x => x.SetActive( false ) );
        m_custom_environmentsList[ index ]._(x => x.SetActive(false));
        m_custom_environment[ index ].SetItem( item );
    }

    /// <summary>
    /// Re-runs OnModuleShow every periodInSeconds until the coroutine is stopped; OnModuleShow
    /// re-subscribes each time.
    /// </summary>
    public IEnumerator PendingWorkshopCoroutine()
    {
        while (true) {
            yield return new WaitForSeconds(m_workshop.pendingWorkshopConfig.periodInSeconds);
            OnModuleShow(new ModuleInstance());
        }
    }
    
    public IEnumerator StopPendingWorkshopCoroutine()
    {
        yield return new WaitForSeconds(m_workshop.pendingWorkshopConfig.stopPeriodInSeconds);
    }

    private void Start()
    {
        CALRIRO.Logger.Debug.FlowIn("WorkshopView.Start");
        
        foreach (var item in Config.Data.items.m_itemsWorkshopLevel)
            Loggers.Views.Info($"[{item.id}]: " + item.state.ToString());
        foreach (var item in Config.Data.items.m_itemCharacters)
            Loggers.Views.Info($"[{item.id}]: " + item.state.ToString());
        foreach (var item in Config.Data.items.m_itemsCoefficient)
            Loggers.Views.Info($"[{item.id}]: " + item.state.ToString());
        
        for (var i = 0; i < m_config.Data.items.m_itemsCoefficient.Length; i++)
            Loggers.Views.Info($"Element name: {m_config.Data.items.m_itemsCoefficient[i].id}, price: {m_config.Data.items.m_itemsCoefficient[i].price}, count: {m_config.Data.items.m_itemsCoefficient[i].count}," +
                $" isUnlock: {m_config.Data.items.m_itemsCoefficient[i].isUnlock}, state: {m_config.Data.items.m_itemsCoefficient[i].state}, premium: {m_config.Data.items.m_itemsCoefficient[i].premium}, sprite: {m_config.Data.items.m_itemsCoefficient[i].sprite}");

        var coefId = Config.Data.workshopData.curentCoefficientId;
        try
        {
            // Coefficient id 2 is excluded from the state correction; an out-of-range id is caught
            // and logged, leaving coefId unchanged.
            if((coefId > 0) && (coefId != 2) && (Config.Data.items.m_itemsCoefficient[coefId - 1].state != ItemState.Maxlevel))
                Config.Data.items.m_itemsCoefficient[coefId - 1].state = ItemState.Current;
            if((Config.Data.items.m_itemsCoefficient[coefId].state == ItemState.Maxlevel) && (coefId > 0))
                coefId--;
        } catch (IndexOutOfRangeException e)
        {            
            Loggers.Views.Info("[WorkshopView] Коэффициент устарал на уровне:" + coefId);
            Commands.Commands.Factory.Create
            <CALRIRO.CommonLogic.Commands.LogExceptionCommand>().Execute(e);
        }
        
        // Rebuilds item states from coefId: items up to it are Maxlevel, the next one Current,
        // unlocked others Unlock.
        foreach( var item in Config.Data.items.allItems )
        {
            if( item.state.IsUnLock() )
                item.state = ItemState.Unlock;
            
            if( item.id <= coefId ) 
            {
                item.state = ItemState.Maxlevel;
                continue;
            }

            if( item.id == coefId + 1 )
                item.state = ItemState.Current;
        }

        var item2 = Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
        if (item2 != null) 
        {
            Loggers.Views.Info("auto upgrade.current = " + item2.id + " " + item2.state);
            Loggers.Views.Info("auto upgrade.canBeUpdate = " + item2.ChackState());
            Loggers.Views.Info("auto upgrade.WorkshopCount = " + Config.Data.items.GetItemsByType(ItemType.WorkshopCharacter).Count(x => x.state.IsUnLock()));
        }
        
        // Every workshop level below workshopLevel is forced to Maxlevel, the finished state.
        for (var i = 0; i < Config.Data.items.workshopLevel; i++)
            Config.Data.items.m_itemsWorkshopLevel[i].state = ItemState.Maxlevel;

        try
        {
            if(AdSettings.Instance.TryGetValue("cashMashineEnabled", out var value))
                Analytics.LogEvent("cashMashineEnabled", value.ToString());
            
            // The cash machine runs only when it has been visited, the level is a boost level (or
            // debug time is on), the level reaches LevelForBoot and the remote flag is true.
            if (Config.Data.user.cashMachineLastVisit > 0 && (SharedConfig.debugTime || Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel)).IsBoost) &&
                Config.Data.workshopData.curentLevel >= upgradeWorkshop.LevelForBoot && value == true)
                StartCoroutine(m_cashMachine.DoCashMachine(Config.Data.user.cashMachineLastVisit));
        } catch (Exception e)
        {
            Common.Analytics.Analytics.LogException(e);
            UnityEngine.Debug.LogError("[WorkshopView] " + e);
            UnityEngine.Debug.Log("[WorkshopView]" + e);
        }

        m_workshop.IncomeCalculatorPeriodicReward.Calculate();
        // The periodic reward opens only on boost levels after at least 180 units of
        // TimeHaveBeenGone since the last calculation.
        if (Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel)).IsBoost && (m_workshop.IncomeCalculatorPeriodicReward.TimeHaveBeenGone >= 180)) 
        {
            m_modulesController.EnqueueAndTryOpenModule<PeriodicRewardModule>();
        }

        m_buttonUpgrade.interactable = true;

        SetupAdEventListeners();
    }

    private void OnDestroy()
    {
        OnStartHideAnim = null;

        RemoveAdEventListeners();
    }

    private void Update()
    {

    }

    //Прибавляет уровень мастерской по клику на кнопку по стоимости ребуемого ресурса
    public void UpWorkshopLevel()
    {
        CALRIRO.Logger.Debug.FlowIn("WorkshopView.UpWorkshopLevel()");
        
        // Uses the raw level here, while the buttons use CorrectLevel; the two only agree while
        // CorrectLevel returns its input.
        var itemLevel = Config.Data.items.GetWorkshopLevelItem(Config.Data.workshopData.curentLevel);
        if( itemLevel.IsMaxLevel ) return;
        
        var itemPrice = itemLevel.Price();
        // The currency is only removed after the check passes; a short balance returns without any
        // change.
        if( !m_user.currencies.IsEnough( itemPrice.currencyType, itemPrice.count ) ) return;

        m_user.currencies.Remove(itemPrice);
        
        Commands.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException( e =>
        {
            Common.Analytics.Analytics.LogException(e);
            
            Loggers.Save.Error($"[WorkshopView] UpWorkshopLevel() Error: {e}");
            CALRIRO.Logger.Debug.Error($"[WorkshopView] UpWorkshopLevel() Error: {e}");
        }));
        
        m_saveWorkshopCommand.Execute(x=>
        {
            // CurentLevel after saving is 1-based; level n raises decor slot n - 1 of both lists.
            m_environmentObjects[ x.CurentLevel - 1 ]._( y => y.LevelUp( ) );
            m_custom_environment[ x.CurentLevel - 1 ]._( y => y.LevelUp( ) );
            m_fxPlayerUpdate.Play();
            
            NotificationPanelView.Tween.gameObject.SetActive( true );
            NotificationPanelView.Tween.Play();
            UpdateButtons();
            
            ResetupVirtualCamera();
            
            UnityEngine.Debug.Log("TutorialDebug CallTutorialStep: WorkshopUpgradeMainLevel");
            Loggers.Tutorial.Info("CallTutorialStep: WorkshopUpgradeMainLevel");
            m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeMainLevel));
            m_signalBus.TryFire(new SaveTutorialStepSignal());
        });

        m_signalBus.TryFire(new MainWorkshopUpgradedSignal(m_workshop.curentLevel));
        Loggers.Views.Info("MainWorkshopUpgradedSignal Fired");
    }
    
    private void OnRewardVideoSuccessRoom()
    {
        Loggers.Views.Info("WorkshopView OnRewardVideoSuccessRoom prices + " + Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel)).count);
        var priceItem = Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel)).count;
        CheckPriceUpdate(priceItem);
        
        Analytics.LogAdvert_rv_watched("watch a < USD > add to complete for closing the skin", "skin");
    }

    /// <summary>
    /// Charges the level price after a rewarded video and runs the same save and level-up callback
    /// as UpWorkshopLevel.
    /// </summary>
    private void CheckPriceUpdate(double value)
    {
        var itemLevel = Config.Data.items.GetWorkshopLevelItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));

        var itemPrice = itemLevel.Price();
        Loggers.Views.Info("!CurentPrices!" + value);
        Loggers.Views.Info("CurentPrices is +" + itemLevel.Price().count);
        // The price comes in as value and is charged if the balance covers it; otherwise the
        // balance is set to 0, an exception is logged, and the upgrade still goes ahead.
        if(m_user.currencies.IsEnough(itemPrice.currencyType, value))
            m_user.currencies.Remove(itemPrice.currencyType, value);
        else
        {
            m_user.currencies.Set(itemPrice.currencyType, 0);
            Common.Analytics.Analytics.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
        }
        Loggers.Views.Info("CurentPrices is -" + itemLevel.Price().count);
        itemPrice = itemLevel.Price();
        
        if(this)  
            Commands.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException( e =>
        {
            Common.Analytics.Analytics.LogException(e);
            
            Loggers.Save.Error($"[WorkshopView] Error: {e}");
            CALRIRO.Logger.Debug.Error($"[WorkshopView] Error: {e}");         
        }));
        
        
        m_saveWorkshopCommand.Execute(x=>
        {
            m_environmentObjects[ x.CurentLevel - 1 ]._( y => y.LevelUp( ) );
            m_custom_environment[ x.CurentLevel - 1 ]._( y => y.LevelUp( ) );
            m_fxPlayerUpdate.Play();
            
            Loggers.Views.Info("!!WorkshopView m_environmentObjects[x.CurentLevel - 1].LevelUp()");
            Loggers.Save.Debug("WorkshopView save workshop success");
            
            NotificationPanelView.Tween.gameObject.SetActive( true );
            NotificationPanelView.Tween.Play();
            UpdateButtons();
            Loggers.Save.Debug("WorkshopView Update bnts success (after save)");
            
            m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeMainLevel));
            m_signalBus.TryFire(new SaveTutorialStepSignal());
        });
        
        m_signalBus.TryFire(new MainWorkshopUpgradedSignal(m_workshop.curentLevel));
    }
    
    /// <summary>
    /// Shows decor for the current stage of the 7-level cycle, the coefficient and cash machine,
    /// and sets the lists used by the upgrade callbacks.
    /// </summary>
    private void RefreshItems()
    {
        var itemLevel    = Config.Data.items.GetItem(m_config.Data.workshopData.curentLevel);
        var itemCoef     = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        var itemCashbox  = Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl);

        // Decor repeats in a cycle of 7: corrected level 7 gives 0, 8 gives 1, 13 gives 6. Stage 0
        // is the top of a cycle.
        var levelNum = upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel) % 7;
        var i   = 1;
        
        var custom_items = new List<Model.Item.IItem>();
        var environments = new List<UpdatingEnvironment>();
        
        Loggers.Views.Info($"!!WorkshopView CorrectLevelForChangeModel = {levelNum}");
        
        if (levelNum == 0)
        {
            Loggers.Views.Verbose("Count.Start OnModuleShow:CustomItems");
            // Category 2 supplies costumes only at stage 0; categories must have at least three
            // entries.
            if(Config.Data.items.itemsCustomization != null && Config.Data.items.itemsCustomization.m_itemsCustomizationCategories[2].itemCustomization.Length != 0)  
            {     
                foreach(var item in Config.Data.items.itemsCustomization.m_itemsCustomizationCategories[2].itemCustomization) 
                {
                    custom_items.Add(item);
                }

                Loggers.Views.Verbose("Debug.Viev.Info RefreshItems: Костюмы применились");
            }
        }

        // The Head/Hand check inside the loop contradicts the inner condition that excludes Head
        // and Hand, so Apply is never reached through this path.
        foreach( var environment in m_custom_environmentsList.Select(x => x.GetComponentInChildren<UpdatingCustomEnvironment>(true)) )
        {
            var CustomData = Config.Data.items.itemsCustomization.m_itemsCustomizationCategories[0];
            var custom_selected = CustomData.SelectedItem;
            
            if ((environment.Type == UpdatingCustomEnvironment.TypeEnvironment.Head) || (environment.Type == UpdatingCustomEnvironment.TypeEnvironment.Hand))
            {
                Loggers.Views.Verbose("Model: " + environment.Type);
                
                if (custom_selected[UpdatingCustomEnvironment.TypeEnvironmentCount(environment.Type) - 1] != null && 
                    (custom_selected[UpdatingCustomEnvironment.TypeEnvironmentCount(environment.Type) - 1].priceCustomization != 0 &&
                     environment.Type != UpdatingCustomEnvironment.TypeEnvironment.Hand && environment.Type != UpdatingCustomEnvironment.TypeEnvironment.Head))
                {
                    Loggers.Views.Verbose("Custom: " + environment.Type);
                    environment.Apply(custom_selected[UpdatingCustomEnvironment.TypeEnvironmentCount(environment.Type) - 1].CustomIdentify);
                }
            }
            Loggers.Views.Info("Name " + environment.Type + ": " + environment.gameObject.name);
        }
        
        foreach( var environment in m_environmentsList.Select(x => x.GetComponentInChildren<UpdatingEnvironment>(true)) )
        {
            // At stage 0 every object except Hand and ArmChair is hidden; at other stages only the
            // object at position levelNum (1-based) is hidden.
            if(levelNum == 0 || i == levelNum)                            
                if(!environment.Type.IsIn(UpdatingEnvironment.TypeEnvironment.Hand, UpdatingEnvironment.TypeEnvironment.ArmChair))
                    environment.gameObject.SetActive(false);                            
            environments.Add(environment);
            
            Loggers.Views.Info($"!!WorkshopView InternalLevelNum = {i} model:" + environment.Type);

            i++;
        }

        if(levelNum == 0)
        {
            try
            {
                foreach(var item in custom_items) 
                {
                    UnityEngine.Debug.Log($"Name: {item.Name}");
                    m_custom_environment.Find(x => x.Type == UpdatingCustomEnvironment.TypeEnvironment.Hand).Apply(item.Name);
                }
            } catch (Exception e)
            {
                Common.Analytics.Analytics.LogException(e);
                Loggers.Views.Info($"RefreshItems: {e}");
                UnityEngine.Debug.Log($"!!!RefreshItems: {e}");
            }
        }
    
        // Each decor stage raises the objects of the previous stage and brings in the new ones
        // late. Example: stage 4 raises the stage-3 late objects and adds poster4th late.
        switch (levelNum)
        {
            case 0: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: case 0: environments.LastOrDefault().LevelUp();");
                environments.LastOrDefault()?.LevelUp();
                break;
        
            case 1: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 1");
                environments.FirstOrDefault()?.LevelUp();
                break;
        
            case 2: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 2");

                foreach( var environment in environments.Where(x => x.Type.IsIn(UpdatingEnvironment.TypeEnvironment.Grafity)) )
                    environment.LevelUp();
                
                break;
        
            case 3: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 3");

                foreach( var environment in environments.Where(x => x.Type.IsIn(UpdatingEnvironment.TypeEnvironment.Grafity, UpdatingEnvironment.TypeEnvironment.poster3rd)) )
                    environment.LevelUp();
                
                foreach( var environment in environments.Where(x => x.Type.IsIn(UpdatingEnvironment.TypeEnvironment.Croocoche, UpdatingEnvironment.TypeEnvironment.Unicorn, UpdatingEnvironment.TypeEnvironment.PosterLeft,  UpdatingEnvironment.TypeEnvironment.PosterClimber, UpdatingEnvironment.TypeEnvironment.CracooHero)) ) 
                {
                    environment.LevelUpExtraLate();                    
                }
                
                break;
        
            case 4: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 4");

                foreach( var environment in environments.Where(x => x.Type.IsIn(
                    UpdatingEnvironment.TypeEnvironment.Croocoche, 
                    UpdatingEnvironment.TypeEnvironment.Unicorn, 
                    UpdatingEnvironment.TypeEnvironment.PosterLeft,  
                    UpdatingEnvironment.TypeEnvironment.PosterClimber, 
                    UpdatingEnvironment.TypeEnvironment.CracooHero)) )
                    environment.LevelUp();
                
                foreach( var environment in environments.Where(x => x.Type.IsIn(UpdatingEnvironment.TypeEnvironment.poster4th)) )
                    environment.LevelUpExtraLate();
                
                break;
        
            case 5: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 5");

                foreach( var environment in environments.Where(x => x.Type.IsIn(
                    UpdatingEnvironment.TypeEnvironment.Croocoche, 
                    UpdatingEnvironment.TypeEnvironment.Unicorn, 
                    UpdatingEnvironment.TypeEnvironment.PosterLeft,  
                    UpdatingEnvironment.TypeEnvironment.PosterClimber, 
                    UpdatingEnvironment.TypeEnvironment.CracooHero, 
                    UpdatingEnvironment.TypeEnvironment.poster4th)) )
                    environment.LevelUp();
                
                foreach( var environment in environments.Where(x => x.Type.IsIn(UpdatingEnvironment.TypeEnvironment.poster5th)) )
                    environment.LevelUpExtraLate();
                
                break;
        
            case 6: 
                Loggers.Views.Verbose("DEBUG.VIEV.INFO WorkshopView.RefreshItems: 6");

                foreach( var environment in environments.Where(x => x.Type.IsIn(
                    UpdatingEnvironment.TypeEnvironment.Croocoche, 
                    UpdatingEnvironment.TypeEnvironment.Unicorn, 
                    UpdatingEnvironment.TypeEnvironment.PosterLeft,  
                    UpdatingEnvironment.TypeEnvironment.PosterClimber, 
                    UpdatingEnvironment.TypeEnvironment.CracooHero,
                    UpdatingEnvironment.TypeEnvironment.poster4th,
                    UpdatingEnvironment.TypeEnvironment.poster5th)) )
                    environment.LevelUp();
                
                break;
        }
        
        m_cashMachine.StopCashMachineEffect();
        
        // The cash machine is raised and its effect started only when the user's level reaches
        // this item's id; otherwise the effect stays stopped.
        if ((itemCashbox != null) && (Config.Data.user.cashMachineCurentLevel >= itemCashbox.id)) 
        {
            m_cashMachine.MachineGameObject().LevelUp();
            m_cashMachine.StartCashMachineEffect();
        }
        
        // Coefficient id 0 hides the coefficient decor, 1 raises the last one, 2 and up lower it.
        switch (itemCoef.id)
        {
            case 0:
                Loggers.Views.Info("case 0"+ levelNum);
                environments.FirstOrDefault(x => x.Type == UpdatingEnvironment.TypeEnvironment.Coefficient)?.gameObject.SetActive(false);
                break;
            case 1:
                Loggers.Views.Info("case 1! "+ levelNum);    
                environments.LastOrDefault(x => x.Type == UpdatingEnvironment.TypeEnvironment.Coefficient)?.LevelUp();
                break;
            default:
                Loggers.Views.Info("case 2 "+ levelNum);    
                environments.LastOrDefault(x => x.Type == UpdatingEnvironment.TypeEnvironment.Coefficient)?.LevelDown();
                break;
        }

        // The wall-point gift decor only appears on levels with a point-wall item: collected shows
        // the gift, not collected hides it and shows the person head.
        if (Config.Data.items.GetWorkshopPointWallItem(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel)) != null)
        {
            Loggers.Views.Verbose("m_get Workshop Gift prow");
            Loggers.Views.Verbose("debugCheckGift m_getCharacterGift.IsCollected" + m_getCharacterGift.IsCollected);
            Loggers.Views.Verbose("DEBUG.VIEV.INFO m_getWorkshopGift.IsCollected" + m_getCharacterGift.IsCollected);
            if (m_getCharacterGift.IsCollected)
                environments.Find(x => x.Type == UpdatingEnvironment.TypeEnvironment.pointInWallFiveLevelGift)?.LevelUpExtraLate();
            else
            {
                environments.Find(x => x.Type == UpdatingEnvironment.TypeEnvironment.pointInWallFiveLevelGift)?.gameObject.SetActive(false);
                environments.Find(x => x.Type == UpdatingEnvironment.TypeEnvironment.personHead)?.LevelUpExtraLate();
            
             } 
        }

        switch (levelNum)
        {
            case 5:
                Loggers.Views.Verbose("!!WorkshopView RefreshItems: В курсе, что objects начинаются с 1, и что это число было равно 6, то есть, это интервал начала цикла");
                List<UpdatingEnvironment>  objects = new List<UpdatingEnvironment>();
                
                foreach( var environment in m_environmentsList.Select(x => x.GetComponentInChildren<UpdatingEnvironment>(true)) )
                {
                    objects.Add(environment);
                }

                switch (objects.Count)
                {
                    case > 7:
                    {
                        // At levelNum 5, objects from index 7 on are hidden; with 7 or fewer
                        // objects nothing changes.
                        for (var j = 7; j < objects.Count; j++)
                            environments.Find(y => y.name == objects[j].name)?.gameObject.SetActive(false);

                        break;
                    }
                }
                
                Loggers.Views.Verbose("Print Debug.Viev.Info RefreshItems: Топовый уровень загружен, все платные окружения показаны");
                Loggers.Views.Info("Профиль зарыт темнотой, шо анализировоить");
                break;
            
            case 0:
                if (custom_items.Count == 0 || custom_items[0].priceCustomization == 0) 
                {
                    // Hides every object from index 6 on when there is no paid costume. The Find
                    // by name returns the first match, so with duplicate names the wrong object
                    // may be hidden.
                    for( var j = 6; j < environments.Count; j++ )
                        environments.Find(y => y.name == environments[j].name)?.gameObject.SetActive(false);

                    m_cashMachine.StopCashMachineEffect();
                }
                break;
        }
        
        // Both lists are rebuilt here, and the upgrade callbacks index into them, so RefreshItems
        // must run before any upgrade.
        m_environmentObjects = environments;
        m_custom_environment = m_custom_environmentsList.Select(x => x.GetComponentInChildren<UpdatingCustomEnvironment>()).ToList();
    }

    /// <summary>
    /// Applies every selected customization of category 0 to the Head slot; each non-null item
    /// overwrites the previous one, so the last one wins.
    /// </summary>
    private void RefreshItemsCustomization() 
    {
        var CustomData = Config.Data.items.itemsCustomization.m_itemsCustomizationCategories[0];
        foreach(var item in CustomData.SelectedItem) 
        {
            if(item != null)
            {
                Loggers.Views.Verbose("Debug.Viev.customENV.name" + item.Name);
                Loggers.Views.Verbose("Debug.Viev.customENV.Type" + item.TypeCustomization);
                Loggers.Views.Verbose("Debug.Viev.customENV.number" + item.CustomIdentify);   
                var name = item.Name;
                m_custom_environment.Find(x => x.Type == UpdatingCustomEnvironment.TypeEnvironment.Head).Apply(name);
            }
            else 
            {
                Loggers.Views.Info("Debug.Viev Null");
            }
        }                    
    }
    
    /// <summary>
    /// Resets every decor object to inactive, then shows them all only at max level, plus the
    /// coefficient and cash-machine objects matched by name suffix.
    /// </summary>
    private void InitItems()
    {
        var itemLevel    = Config.Data.items.GetItem(m_config.Data.workshopData.curentLevel);
        var itemCoef     = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        var itemCashbox  = Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl);

        if (itemLevel.IsMaxLevel)
        {
            Loggers.Views.Info($"InitItems IsMaxLevel true {itemLevel.state}");
        }
        
        Loggers.Views.Info("m_environmentsList.Count " + m_environmentsList.Count);
        foreach( var environment in m_environmentsList )
            environment.SetActive(false);
        Loggers.Views.Info("!!WorkshopView InitItems: m_environmentsList.Count" + m_environmentsList.Count);

        // Index 5 must exist in m_environmentsList or this throws.
        if(itemLevel.IsMaxLevel)
            m_environmentsList[5].SetActive(true);
        Loggers.Views.Info($"!WorkshopView {m_environmentsList[5].name}");
        
        foreach( var environment in m_environmentsList )
        {
            if(itemLevel.IsMaxLevel)
                environment.SetActive(true);
            Loggers.Views.Info($"!VIEW name: {environment.name} it is {environment.activeSelf}");
        }

        // Coefficient id 0 hides the "CoefInit" object, 1 shows the last "Coef_1", anything higher
        // shows the last "Coef_2". Names are the contract between config and scene.
        switch (itemCoef.id)
        {
            case 0:
                m_environmentsList.FirstOrDefault(x => x.name.EndsWith("CoefInit"))?._(x => x.SetActive(false));
                break;
            case 1:
                Loggers.Views.Info("itemCoef.id = 1: m_environmentsList.FirstOrDefault" + itemCoef.id);
                m_environmentsList.LastOrDefault(x => x.name.EndsWith("Coef_1"))?._(x => x.SetActive(true));
                break;
            default:
                Loggers.Views.Info("itemCoef.id" + itemCoef.id);
                m_environmentsList.LastOrDefault(x => x.name.EndsWith("Coef_2"))?._(x => x.SetActive(true));
                break;
        }
        
        if (Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl).state == ItemState.Maxlevel) 
        {
            m_cashMachine.MachineGameObject().gameObject.SetActive(true);
            m_cashMachine.StartCashMachineEffect();
            // Matches a decor object by name ending in "<cash machine id + 1>Cash". Example: id 2
            // looks for a name ending in "3Cash".
            m_environmentsList.LastOrDefault(x => x.name.EndsWith(Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl).id + 1 + "Cash"))?._(x => x.SetActive(true));
        } else 
        {
            m_cashMachine.MachineGameObject().gameObject.SetActive(false);
        }
    }

    private void LevelUpItems( UpdatingEnvironment.TypeEnvironment type ) 
    {
        foreach (var item in m_environmentObjects.Where(x => x.Type == type)) 
        {
            Loggers.Views.Info($"type: {item.name}");
            item.LevelUp();
        }
    }

    /// <summary>
    /// Charges for the next coefficient level and moves the camera to the current level's view.
    /// Unlike the workshop upgrade, an insufficient balance is set to 0 instead of aborting, and
    /// the upgrade still runs.
    /// </summary>
    private void CheckPriceCoef(double value)
    {
        var itemCoef  = Config.Data.items.GetItem(m_workshop.curentCoefficientId);
        
        if (m_user.currencies.IsEnough(itemCoef.Price().currencyType, value))
        {
            // The amount checked is value but the amount removed is m_coefficientConfig.cost; the
            // two are separate numbers.
            m_user.currencies.Remove(itemCoef.Price().currencyType, m_coefficientConfig.cost);                   
        } else
        {
            m_user.currencies.Set(itemCoef.Price().currencyType, 0);
            Common.Analytics.Analytics.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
        }

        Common.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException(e =>
        {
            Common.Commands.Factory.Create<LogExceptionCommand>().Execute(e);
            Common.Analytics.Analytics.LogException(e);
        }));
        
        var visualVcam = GetCurrentCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
        
        CopyVirtualCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel), visualVcam, true);
        
        m_WorkshopCinemachineTransitionVirtualCamera.gameObject.SetActive(true);
        
        if (m_DeactivateWorkshopVirtualCamerasCoroutine != null)
            StopCoroutine(m_DeactivateWorkshopVirtualCamerasCoroutine);
        m_DeactivateWorkshopVirtualCamerasCoroutine = StartCoroutine(DeactivateWorkshopVirtualCamerasCoroutine());
        
        itemCoef = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        m_buttonCoefImage.sprite = itemCoef.GetIcon();
        m_buttonCoefMoneyImage.sprite = m_config.CurrencyIcons.GetSprite(itemCoef.Price().currencyType);
        
        // The coefficient state change happens in the save callback: the previous item returns to
        // Unlock, this one becomes Maxlevel and the next one Current. An item already at Maxlevel
        // stops here.
        _= m_saveWorkshopCommand.Execute(_ =>
        {
            itemCoef = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
            if(itemCoef.state == ItemState.Maxlevel) return;

            if( itemCoef.id > 0 )
                Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId - 1).state = ItemState.Unlock;

            itemCoef.state = ItemState.Maxlevel;
            Config.Data.workshopData.curentCoefficientId = itemCoef.id;
            Loggers.Views.Verbose($"debugForCoefId={Config.Data.workshopData.curentCoefficientId}");

            var itemNext  = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId + 1);
            if( itemNext != null ) itemNext.state = ItemState.Current;
            Loggers.Views.Verbose($"debugForCoefIdNEXT{itemNext?.id}");

            m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeCoefLevel));
            m_signalBus.TryFire(new SaveTutorialStepSignal());
            
            // Index is the coefficient id minus 1, so id 0 gives -1 and throws inside the
            // callback.
            m_environmentObjects[ m_workshop.curentCoefficientId - 1 ]._( x => x.LevelUp( ) );
            m_custom_environment[ m_workshop.curentCoefficientId - 1 ]._( x => x.LevelUp( ) );

            RefreshItems();
            UpdateButtons();
        });
    }
    
    private void CheckPriseCashMachine(double value)
    {
        // value is checked against the balance but the price type is looked up fresh each time
        // from curentCashMachineLvl; when the balance is short it is set to 0 and the upgrade
        // still proceeds.
        if (m_user.currencies.IsEnough(Config.Data.items.GetItem(m_workshop.curentCashMachineLvl).Price().currencyType, value))
        {
            m_user.currencies.Remove(Config.Data.items.GetItem(m_workshop.curentCashMachineLvl).Price().currencyType, value);                   

            // The first cash-machine purchase stamps the last-visit time in server ticks; 0 means
            // never visited, and Start only runs the cash machine when this is above 0.
            if (m_user.cashMachineLastVisit == 0)
                m_user.cashMachineLastVisit = DateTimeServer.Now().Ticks;
        } else
        {
            m_user.currencies.Set(Config.Data.items.GetItem(m_workshop.curentCashMachineLvl).Price().currencyType, 0);
            Common.Analytics.Analytics.LogException(new Exception("Fraud Detection - CheckPriceUpdate"));
            
            if (m_user.cashMachineLastVisit == 0)
                m_user.cashMachineLastVisit = DateTimeServer.Now().Ticks;
        }
        
        Common.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException(e =>
        {
            Common.Commands.Factory.Create<LogExceptionCommand>().Execute(e);
            Common.Analytics.Analytics.LogException(e);
        }));
        
        var visualVcam = GetCurrentCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));
        
        CopyVirtualCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel), visualVcam, true);
        
        m_WorkshopCinemachineTransitionVirtualCamera.gameObject.SetActive(true);
        
        if (m_DeactivateWorkshopVirtualCamerasCoroutine != null)
            StopCoroutine(m_DeactivateWorkshopVirtualCamerasCoroutine);
        m_DeactivateWorkshopVirtualCamerasCoroutine = StartCoroutine(DeactivateWorkshopVirtualCamerasCoroutine());
        
        var item = Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl);
        m_buttonCashMachineImage.sprite = item.GetIcon();
        m_buttonCashMachineMoneyImage.sprite = m_config.CurrencyIcons.GetSprite(item.Price().currencyType);
        
        _= m_saveWorkshopCommand.Execute(_ =>
        {
            // At or past the last cash-machine item the level is pinned to 6 and slot 6 is
            // levelled up; below it the level is incremented and the slot at the new level - 1 is
            // levelled up. Example: level 2 becomes 3 and index 2 is raised. The index is only
            // valid if both lists have enough entries.
            if (m_user.cashMachineCurentLevel >= Config.Data.items.GetItems(ItemType.CashMachine).Count)
            {
                m_user.cashMachineCurentLevel = 6;
                
                m_environmentObjects[6]._(x => x.LevelUp());
                m_custom_environment[6]._(x => x.LevelUp());
                
                Common.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException(e =>
                {
                    Common.Commands.Factory.Create<LogExceptionCommand>().Execute(e);
                    Common.Analytics.Analytics.LogException(e);
                }));
                
                return;
            }

            m_user.cashMachineCurentLevel ++;
            m_environmentObjects[ m_user.cashMachineCurentLevel - 1 ]._( x => x.LevelUp( ) );
            m_custom_environment[ m_user.cashMachineCurentLevel - 1 ]._( x => x.LevelUp( ) );

            Common.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException(e =>
            {
                Common.Commands.Factory.Create<LogExceptionCommand>().Execute(e);
                Common.Analytics.Analytics.LogException(e);
            }));
            m_signalBus.TryFire(new CallTutorialStepSignal(TutorialKeys.WorkshopUpgradeCashLevel));
            m_signalBus.TryFire(new SaveTutorialStepSignal());

            RefreshItems();
            UpdateButtons();
        });
    }

    public void UpdateCashMachine()
    {
        m_cashMachine.StopCashMachineEffect();
        
        // Uses <= so level equal to the item count still shows the machine and its effect.
        if (m_user.cashMachineCurentLevel <= Config.Data.items.GetItems(ItemType.CashMachine).Count) 
        {
            m_cashMachine.MachineGameObject().LevelUp();
            m_cashMachine.StartCashMachineEffect();
        }
    }
    
    private void TryShowCharacter()
    {
        m_getCharacterGift.TryShowCharacter();
    }

    /// <summary>
    /// Current state equips the cash machine item as a gift; Unlock state charges its price and
    /// upgrades. Other states do nothing.
    /// </summary>
    private void OnRewardVideSuccessCashbox()
    {
        var item = Config.Data.items.GetItem(m_config.Data.workshopData.curentCashMachineLvl);
        switch (item.state)
        {
            case ItemState.Current:
                EquipItem(item);
                break;
            case ItemState.Unlock:
                var price = item.Price();
                Loggers.Views.Info("OnRewardVideSuccessCashbox prices + " + price.count);
                CheckPriseCashMachine(price.count);
                break;
        }
    }

    /// <summary>
    /// Unlocks the item in the album if the album exists, then equips it through the album command;
    /// the returned task is discarded.
    /// </summary>
    private void EquipItem(Model.Item.IItem giftItem)
    {
        RaldetraAlbum.Get?.SmartUnlock(giftItem.Id);

        _= m_EquipItemAlbumCommandFactory
           .Create(giftItem.Id)
           .Execute(giftItem);
    }
    
    /// <summary>
    /// Refreshes buttons and cameras first, then charges and upgrades only if the current
    /// coefficient item is in Unlock state.
    /// </summary>
    public void UpgradeRewardCoefficient()
    {
        CALRIRO.Logger.Debug.FlowOut("WorkshopView UpgradeRewardCoefficient()");
        UpdateButtons();
        var visualVcam = GetCurrentCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel));

        CopyVirtualCamera(upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel), visualVcam, true);
        
        m_WorkshopCinemachineTransitionVirtualCamera.gameObject.SetActive(true);

        if (m_DeactivateWorkshopVirtualCamerasCoroutine != null)
            StopCoroutine(m_DeactivateWorkshopVirtualCamerasCoroutine);
        m_DeactivateWorkshopVirtualCamerasCoroutine = StartCoroutine(DeactivateWorkshopVirtualCamerasCoroutine());

        var itemCoef = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        switch (itemCoef.state)
        {
            case ItemState.Unlock:
                var price = itemCoef.Price();
                CheckPriceCoef(price.count);
                break;
        }
    }
    
    /// <summary>
    /// Runs after a rewarded video for the coefficient; only an item in Unlock state is charged and
    /// upgraded, other states do nothing.
    /// </summary>
    private void OnRewardVideSuccessLevelCoefficient()
    {
        var itemCoef = Config.Data.items.GetItem(m_config.Data.workshopData.curentCoefficientId);
        switch (itemCoef.state)
        {
            case ItemState.Unlock:
                var price = itemCoef.Price();
                UnityEngine.Debug.Log("[WorkshopView OnRewardVideSuccessLevelCoefficient] prices + " + price.count);
                CheckPriceCoef(price.count);
                
                Analytics.LogAdvert_rv_watched("watch a < USD > add to complete for closing the skin", "skin");
                break;
        }
    }
    
    /// <summary>
    /// Rebuilds the income label from GetIncome and the localized per-second text; the false
    /// argument is passed to each SetParameterValue call, and "type" is always set to an empty
    /// string.
    /// </summary>
    private void RefreshIncomeСounter() 
    {
        RaldetraAlbum.Get?.RefreshAll();
        // "0.00K" and "0K" are both shown as plain "0", so a tiny income never appears with a K
        // suffix.
        var formatedValue = Config.Data.workshopData.GetIncome().ToStringMetric()._(x => x is not ("0.00K" or "0K") ? x: null);
        m_incomeCounter.SetParameterValue("count", formatedValue == null ? "0" : formatedValue, false);
        m_incomeCounter.SetParameterValue("perSecond", I2.Loc.LocalizationManager.GetTranslation("_income_per_second"), false);
        m_incomeCounter.SetParameterValue("type", "", false);
    }

    private void CheckPrise()
    {
        // A nonzero pending Cost clears isVasya, price and Cost.count and saves the user; a zero
        // Cost only logs.
        if (!m_user.currencies.Cost.count.Equals(0)) 
        {
            m_user.currencies.isVasya = false;
            m_user.currencies.price = 0;
            m_user.currencies.Cost.count = 0;
            Loggers.Views.Info("Тебя спас ванилла айс");
            
            Common.Commands.Factory.Create<SaveUserCommand>().Execute(x => x.OnException(e =>
            {
                Common.Commands.Factory.Create<LogExceptionCommand>().Execute(e);
                Common.Analytics.Analytics.LogException(e);
            }));
        } else 
        {
            Loggers.Views.Info("Не пойман на воровстве, врать не хорошо, не так ли, мой друг?!");
        }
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

    private void OnRewardedVideoAvailabilityChanged(bool success) 
    {
    }
    
    private void OnRewardedVideoAdStarted()
    {
    }
    
    private void OnRewardedVideoAdEnded()
    {
    }
    
    private void OnRewardedVideoAdShowFailed( IronSourceError ironSourceError)
    {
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
        var workshopCameraItem = m_WorkshopLevelCameraItems[upgradeWorkshop.CorrectLevel(Config.Data.workshopData.curentLevel) - 1];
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
        m_CinemachineBrain.m_CustomBlends = new CinemachineBlenderSettings();
        m_CinemachineBrain.m_CustomBlends.m_CustomBlends = new[] { customCinemachineBlenderSettings };
        
        m_CinemachineBrain.m_DefaultBlend.m_Time = CameraSettings.FadeInTime;

        // force = true (the default) routes camera switches through coroutines that wait for the
        // blend; force = false switches enabled flags immediately.
        if (!force)
        {
            if (m_workshop.curentLevel >= upgradeWorkshop.MaxLevel)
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
            if (m_workshop.curentLevel >= upgradeWorkshop.MaxLevel)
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
            if (m_workshop.curentLevel >= upgradeWorkshop.MaxLevel)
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
            if (m_workshop.curentLevel >= upgradeWorkshop.MaxLevel)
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
    /// Copies every writable property (public and non-public) and every public instance field from
    /// other onto comp, so comp ends up as a value clone of other; the transform is not covered
    /// here, which is why the caller copies position and rotation separately first.
    /// </summary>
    public T GetCopyOf<T>(T comp, T other) where T : Component
    {
        var type = comp.GetType();
        
        var pinfos = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.NonPublic);
        foreach (var pinfo in pinfos) 
        {
            if (pinfo.CanWrite) 
            {
                pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
            }
        }
        
        var finfos = type.GetFields();
        foreach (var finfo in finfos) 
        {
            finfo.SetValue(comp, finfo.GetValue(other));
        }
        
        return comp as T;
    }
}
