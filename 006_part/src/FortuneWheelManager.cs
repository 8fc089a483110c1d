using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using raldetra.hyperfizzy;
using Meticulous;
using Model.User;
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
    public event Action OnDisapearanceEvent;
    public event Action OnCantClaimEvent;

    public interface IOverrideItemShower
    {
        bool IsSupportItem(GiftConfig gift);

        void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback);

        void Hide();
    }

    private class DefaultItemShower : IOverrideItemShower
    {
        private readonly GiftsResources m_GiftsResources;

        private GiftsResources GiftsResources
        {
            get { return m_GiftsResources; }
        }

        public bool IsSupportItem(GiftConfig gift)
        {
            return false;
        }

        public void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback)
        {
        }

        public void Hide()
        {
        }
    }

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
    private Dictionary<float, WheelItem> m_wheelItems;
    private List<WheelItem> m_wheelItemsList;
    [SerializeField] protected FlyItemsSpawner m_FlyItemsSpawner;

    [Inject] private List<IOverrideItemShower> _overrideGiftShowers;

    [SerializeField] private Transform m_pointer;
    [SerializeField] private float m_pointerMoveTime;
    [SerializeField] private float m_pointerMoveAngle;

    private bool _isStarted;
    private float _finalAngle;
    private float _startAngle;
    private float _currentLerpRotationTime;

    private KeyValuePair<float, WheelItem> m_targetItem;

    private WheelGiftConfig m_config;
    private int m_CurrentSpinsCount;
    private WheelGiftConfig.PostLevelWheels m_postLevelWheels;
    private int m_currentConfigIndex;
    private IOverrideItemShower m_currentOverrideShowed;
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
        RefreshSpinButtonText();
        TurnButtonAnimator.SetFloat("AdOrTokenSwitcher", raldetraBackend.ServiceProvider.MainNativeParamsService
            .UnlimitedIntervalMaximumTokenPrices.Length == 0
            ? 1.0f
            : 0.0f);

        var isTokenOrAdEnabled = raldetraBackend.ServiceProvider.MainNativeParamsService
            .UnlimitedIntervalMaximumTokenPrices.Length > 0;

        var isAdEnabled = ComponentRegistry.Get<IonSourceWrapper>().IsRewardedVideoAvailable();
        isAdEnabled = false;
        Debug.Log($"is token or ad enabled? {isTokenOrAdEnabled} {isAdEnabled}");
        
        CalculateChances();
        AnalyticsSender.SendLobbyInterfaceVisit(LobbyData.GetCurrentPresentationCounter(),
            LobbyRedesignStatus.GetRedesign(), MenuType.FortuneGame.GetDescription());

        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = m_user.UserId.State.TokenWheelClaimsRemaining;
        TurnButton.interactable = isAdEnabled && participationCost.Length == 0 || (tokenWheelClaimsRemaining > 0 ||
                                                                                   (participationCost.Length > 0 &&
                                                                                    tokenWheelClaimsRemaining == 0 &&
                                                                                    m_user.UserId.State.Tokens >
                                                                                    participationCost[
                                                                                        Mathf.Clamp(
                                                                                            m_user.UserId.State
                                                                                                .CurrentWheelItem - 1, 0,
                                                                                            participationCost.Length -
                                                                                            1)]));
        m_CurrentSpinsCount = 1;
    }

    /// <summary>
    /// Настройка.
    /// </summary>
    /// <param name="level"> Уровень. </param>
    public void Configure(int level)
    {
        var maxTurnWheelCount = m_postLevelWheels.WheelDescription
            .Where(wd => wd.MinLevel <= level && (wd.MaxLevel == -1 || wd.MaxLevel >= level))
            .Select(wheelDescription => int.Parse(wheelDescription.MaxTurnWheelCount)).Sum();
        PlayerPrefs.SetInt(GlobalConstants.TUTOR_WHEEL_COUNTER_KEY,
            PlayerPrefs.GetInt(GlobalConstants.TUTOR_WHEEL_COUNTER_KEY) - 1);

        var shuffledConfigs = m_wheelConfigs.ToList().OrderBy(x => Guid.NewGuid()).ToList();

        var wheels = shuffledConfigs.SelectMany(cfg => cfg.PostLevelWhels).ToList();

        for (int i = 0; i < wheels.Count; i++)
        {
            wheels[i].RefreshRewardsConfigMask(m_user.UserId.State.CoinsCapacity);
        }
        
        var filteredWheels =
            wheels.OrderByDescending(x => x.Priority).Where(wl => wl.WheelDescription.Any(wd => wd.IsActive && wd.MinLevel <= level && (wd.MaxLevel == -1 || wd.MaxLevel >= level)))
                .ToList();
        var tmpl = m_templates.Where(ts => ts.itemsCount == m_postLevelWheels.WheelSectorCount).ToList();

        m_postLevelWheels = filteredWheels[0];
        

        Debug.Log($"filteredWheels id: {filteredWheels[0].name}");
            Debug.Log($"filteredWheels id: {filteredWheels[0].name}");

        var wheelConfig = tmpl.Where(t => t.itemsCount == m_postLevelWheels.WheelSectorCount).ToList()[0];

        for (int i = 0; i < m_postLevelWheels.AffectionByUserState.Length; i++)
        {
            switch (m_postLevelWheels.AffectionByUserState[i].FormType)
            {
                case AffectionTypes.AreaCount:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue < 10)
                    {
                        var multBy = (m_postLevelWheels.AffectionByUserState[i].ActualValue != 0f)
                            ? 10f / m_postLevelWheels.AffectionByUserState[i].ActualValue
                            : 10f;
                        foreach (var wh in wheelConfig.coinsTemplate.CoinsAreas)
                        {
                            wh.Amount.x /= multBy;
                            wh.Amount.y /= multBy;
                        }

                        wheelConfig.coinsTemplate.CoinsOverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.AreaFirst:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue <= 1)
                    {
                        wheelConfig.coinsTemplate.CoinsAccessibility +=
                            (m_postLevelWheels.AffectionByUserState[i].ActualValue == 0) ? 1f : 0f;
                        wheelConfig.coinsTemplate.CoinsOverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.CaseFirst:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue <= 1)
                    {
                        var affectedCase =
                            Array.Find(wheelConfig.customizationTemplate.CustomizationElements,
                                w => w.TypeName == m_postLevelWheels.AffectionByUserState[i].AffectedObjectTypeName);
                        affectedCase.Chance +=
                            (m_postLevelWheels.AffectionByUserState[i].ActualValue == 0) ? 1f : 0f;
                        wheelConfig.customizationTemplate.OverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.PaletteRandom:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue < 10)
                    {
                        var multBy = (m_postLevelWheels.AffectionByUserState[i].ActualValue != 0f)
                            ? 10f / m_postLevelWheels.AffectionByUserState[i].ActualValue
                            : 10f;
                        var affectedPalette =
                            Array.Find(wheelConfig.customizationTemplate.PaletteElements,
                                w => w.TypeName == m_postLevelWheels.AffectionByUserState[i].AffectedObjectTypeName);
                        affectedPalette.Amount.x /= multBy;
                        affectedPalette.Amount.y /= multBy;
                        wheelConfig.customizationTemplate.OverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.PaletteFirst:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue <= 1)
                    {
                        var affectedPalette =
                            Array.Find(wheelConfig.customizationTemplate.PaletteElements,
                                w => w.TypeName == m_postLevelWheels.AffectionByUserState[i].AffectedObjectTypeName);
                        affectedPalette.Chance +=
                            (m_postLevelWheels.AffectionByUserState[i].ActualValue == 0) ? 1f : 0f;
                        wheelConfig.customizationTemplate.OverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.InstrumentFirst:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue <= 1)
                    {
                        var affectedInstrument =
                            Array.Find(wheelConfig.instrumentTemplate.InstrumentElements,
                                w => w.TypeName == m_postLevelWheels.AffectionByUserState[i].AffectedObjectTypeName);
                        affectedInstrument.Chance +=
                            (m_postLevelWheels.AffectionByUserState[i].ActualValue == 0) ? 1f : 0f;
                        wheelConfig.instrumentTemplate.OverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
                case AffectionTypes.InstrumentRandom:
                    if (m_postLevelWheels.AffectionByUserState[i].ActualValue < 10)
                    {
                        var multBy = (m_postLevelWheels.AffectionByUserState[i].ActualValue != 0f)
                            ? 10f / m_postLevelWheels.AffectionByUserState[i].ActualValue
                            : 10f;
                        var affectedInstrument =
                            Array.Find(wheelConfig.instrumentTemplate.InstrumentElements,
                                w => w.TypeName == m_postLevelWheels.AffectionByUserState[i].AffectedObjectTypeName);
                        affectedInstrument.Amount.x /= multBy;
                        affectedInstrument.Amount.y /= multBy;
                        wheelConfig.instrumentTemplate.OverrideTextValue =
                            m_postLevelWheels.AffectionByUserState[i].TextColorHex;
                    }

                    break;
            }
        }

        for (int i = 0; i < m_postLevelWheels.WheelDescription.Length; i++)
        {
            m_postLevelWheels.WheelDescription[i].UpdateChances();

            if (m_postLevelWheels.WheelDescription[i].Special
                && !string.Equals(m_postLevelWheels.WheelDescription[i].FullWheelItemScriptableObjectName,
                    "SKIN_START_WHEEL_ITEMS", StringComparison.OrdinalIgnoreCase))
            {
                var specialid = Int32.Parse(m_postLevelWheels.WheelDescription[i].WhatSpecial);
                Debug.Log($">>>>>>>>>>>> specials in wheels: {specialid}");
            }
        }

        var maxLevel = m_wheelConfigs.Where(wcl => wcl.PostLevelWhels.Any(wl =>
                wl.WheelDescription.Any(wd => wd.IsActive && wd.MinLevel <= level)))
            .OrderByDescending(wcl =>
                wcl.PostLevelWhels.OrderByDescending(wl => wl.WheelDescription.OrderByDescending(wd => wd.MinLevel)
                    .FirstOrDefault().MinLevel).FirstOrDefault().WheelDescription.OrderByDescending(wd => wd.MinLevel)
                    .FirstOrDefault().MinLevel).FirstOrDefault()
            .PostLevelWhels.OrderByDescending(wl => wl.WheelDescription.OrderByDescending(wd => wd.MinLevel)
                .FirstOrDefault().MinLevel).FirstOrDefault().WheelDescription.OrderByDescending(wd => wd.MinLevel)
            .FirstOrDefault().MinLevel;
        maxTurnWheelCount = maxTurnWheelCount + int.Parse(m_postLevelWheels.WheelDescription
            .Where(wd => wd.MinLevel <= level &&
                         int.Parse(wd.MaxTurnWheelCount) >
                         m_CurrentSpinsCount && (wd.IsActive &&  level<=maxLevel && (wd.MaxLevel == -1 || wd.MaxLevel >= level))).FirstOrDefault()
            .MaxTurnWheelCount);

        m_fullCircles = m_postLevelWheels.CirclesAmount;

        var wheelDesctiptionList = this.m_postLevelWheels.WheelDescription
            .Where(wd => wd.MinLevel <= level && (wd.MaxLevel == -1 || wd.MaxLevel >= level)).ToList();

        var wheelDesctiptionFromWheelList = wheelDesctiptionList[0];
        int maxForWheelDesctiption;
        if (int.TryParse(wheelDesctiptionFromWheelList.MaxTurnWheelCount, out maxForWheelDesctiption))
        {
            if (m_CurrentSpinsCount + 1 > maxForWheelDesctiption
            )
            {
                Debug.Log($"WHAT!!!  max spins: {maxForWheelDesctiption}, ccounter: {m_CurrentSpinsCount}");
            }
        }

        m_targetItem = new KeyValuePair<float, WheelItem>();
        Circle.transform.localEulerAngles =
            new Vector3(0, 0,
                Circle.transform.localEulerAngles.z + (360 - m_pointerMoveAngle) +
                UnityEngine.Random.Range(-10, 10));
        
        m_wheelItems = new Dictionary<float, WheelItem>();
        foreach (var wheelTemplate in wheelConfig.coinsTemplate.CoinsAreas)
        {
            if (!(UnityEngine.Random.value < wheelTemplate.coinsChance)
                || UnityEngine.Random.value < wheelTemplate.skinsChance)
                continue;

#if UNITY_EDITOR
            var wheelItem = Resources.Load<CoinsWheelItem>(wheelTemplate.coinsPrefabPath);
#else
			var wheelItem = Resources.Load<CoinsWheelItem>(wheelTemplate.coinsPrefabPath);
#endif

            var roundAmount = UnityEngine.Random.Range(
                wheelTemplate.Amount.x,
                wheelTemplate.Amount.y);
            wheelItem.Configure(
                wheelTemplate.coinsReward,
                (int) roundAmount,
                wheelTemplate.coinsText,
                FortuneWheelItem.PospectColor(wheelTemplate.coinsPospectVisibilityHex),
                wheelTemplate.coinsTextMaterialTypeName,
                wheelTemplate.coinsSkins?.Split(new[] {", "}, StringSplitOptions.RemoveEmptyEntries),
                wheelTemplate.AppendTextToTarget,
                jettonsMaxCapacity: m_user.UserId.State.CoinsCapacity,
                backgroundSkin: wheelTemplate.CoinsBackground,
                overrideTextValue: wheelTemplate.CoinsTextOpacityValue ==
                                   String.Empty
                    ? wheelConfig.coinsTemplate.CoinsOverrideTextValue
                    : wheelTemplate.CoinsTextOpacityValue,
                textOpacityFriendHex: wheelConfig.coinsTemplate.TextOpacityFriendHex,
                textOpacityFamilyHex: wheelConfig.coinsTemplate.TextOpacityFamilyHex,
                textOpacityColleagueHex: wheelConfig.coinsTemplate.TextOpacityColleagueHex
            );

            m_wheelItems.Add(wheelTemplate.Offset, wheelItem);
        }

        foreach (var wheelTemplate in wheelConfig.defaultTemplate.WheelItems)
        {
            if (wheelTemplate.Chance <= 0)
                continue;

            var previousRandom = 0.0f;

            for (var i = 0; i < wheelConfig.itemsCount; ++i)
            {
                var offset = (360.0f * i) / wheelConfig.itemsCount;
                var randomValue = wheelTemplate.Chance * UnityEngine.Random.value + previousRandom;
                previousRandom = randomValue;
                var skinCount = m_user.UserId.State.SkinCount;
                var item = m_wheelItems.FirstOrDefault(kv => kv.Key == offset);
                if (item.Value != null)
                {
                    if (UnityEngine.Random.value < 0.5f && !(item.Value is CoinsWheelItem))
                        continue;
                }

                if (!(item.Value is CoinsWheelItem))
                {
                    if (randomValue > GlobalConstants.FINAL_CHANCES[skinCount])
                        continue;

                    m_wheelItems.RemoveNexctredCoinsItem(offset);
                    var wheelItem =
                        Resources.Load<SkinWheelItem>(wheelTemplate.prefabPath);
                    wheelItem.Configure(
                        wheelTemplate.reward,
                        wheelTemplate.Key,
                        wheelTemplate.Sprite,
                        wheelTemplate.Amount,
                        wheelTemplate.overrideTextValue ==
                        String.Empty
                            ? wheelConfig.defaultTemplate.OverrideTextValue
                            : wheelTemplate.overrideTextValue,
                        textOpacityFriendHex: wheelTemplate.TextOpacityFriendHex ==
                                              String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityFriendHex
                            : wheelTemplate.TextOpacityFriendHex,
                        textOpacityFamilyHex: wheelTemplate.TextOpacityFamilyHex ==
                                              String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityFamilyHex
                            : wheelTemplate.TextOpacityFamilyHex,
                        textOpacityColleagueHex: wheelTemplate.TextOpacityColleagueHex ==
                                                 String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityColleagueHex
                            : wheelTemplate.TextOpacityColleagueHex
                    );
                    m_wheelItems.Add(offset, wheelItem);
                }
                else
                {
                    var alreadyInstrumentsCount =
                        m_user.UserId.State.Instruments.Count(instr => instr >= 0 && instr <= 3);

                    if (!(randomValue <= GlobalConstants.FINAL_INSTRUMENT_CHANCES[alreadyInstrumentsCount])
                        || wheelConfig.instrumentTemplate.InstrumentElements == null) continue;

                    m_wheelItems.RemoveNexctredCoinsItem(offset);
                    var wheelItem =
                        Resources.Load<InstrumentWheelItem>(
                            wheelTemplate.prefabPath);
                    wheelItem.Configure(
                        wheelTemplate.reward,
                        wheelTemplate.Key,
                        wheelTemplate.Sprite,
                        wheelConfig.instrumentTemplate.InstrumentElements,
                        wheelTemplate.Amount,
                        wheelTemplate.overrideTextValue ==
                        String.Empty
                            ? wheelConfig.defaultTemplate.OverrideTextValue
                            : wheelTemplate.overrideTextValue,
                        textOpacityFriendHex: wheelTemplate.TextOpacityFriendHex ==
                                              String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityFriendHex
                            : wheelTemplate.TextOpacityFriendHex,
                        textOpacityFamilyHex: wheelTemplate.TextOpacityFamilyHex ==
                                              String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityFamilyHex
                            : wheelTemplate.TextOpacityFamilyHex,
                        textOpacityColleagueHex: wheelTemplate.TextOpacityColleagueHex ==
                                                 String.Empty
                            ? wheelConfig.defaultTemplate.TextOpacityColleagueHex
                            : wheelTemplate.TextOpacityColleagueHex
                    );

                    m_wheelItems.Add(offset, wheelItem);
                }
            }
        }

        foreach (var wheelTemplate in wheelConfig.characterTemplate.CharacterElements)
        {
            if (wheelTemplate.Chance <= 0)
                continue;

            var previousRandom = 0.0f;

            for (var i = 0; i < wheelConfig.itemsCount; ++i)
            {
                var attempt = ((360.0f - 45.0f / wheelConfig.itemsCount) * i) / wheelConfig.itemsCount;
                var randomValue = wheelTemplate.Chance * UnityEngine.Random.value + previousRandom;
                previousRandom = randomValue;
                var item = m_wheelItems.FirstOrDefault(kv => kv.Key == attempt);
                if (item.Value is SkinWheelItem skinWheelItem &&
                    skinWheelItem.Configuration.IsCharacter &&
                    randomValue <= GlobalConstants.FINAL_CHARACTER_CHANCES[m_user.UserId.State.StickerCount])
                {
                    m_wheelItems.Remove(attempt);
                    var wheelItem =
                        Resources.Load<CharacterWheelItem>(
                            wheelTemplate.prefabPath);
                    wheelItem.Configure(
                        wheelTemplate.reward,
                        wheelTemplate.Key,
                        wheelTemplate.Palettes.Value,
                        wheelTemplate.Sprite,
                        wheelTemplate.Intensity.Value,
                        wheelTemplate.Blend.Value,
                        wheelTemplate.IntensityValues,
                        wheelTemplate.BlendValues,
                        wheelTemplate.Amount,
                        wheelTemplate.overrideTextValue == String.Empty
                            ? wheelConfig.characterTemplate.OverrideTextValue
                            : wheelTemplate.overrideTextValue,
                        textOpacityFriendHex: wheelTemplate.TextOpacityFriendHex ==
                                              String.Empty
                            ? wheelConfig.characterTemplate.TextOpacityFriendHex
                            : wheelTemplate.TextOpacityFriendHex,
                        textOpacityFamilyHex: wheelTemplate.TextOpacityFamilyHex ==
                                              String.Empty
                            ? wheelConfig.characterTemplate.TextOpacityFamilyHex
                            : wheelTemplate.TextOpacityFamilyHex,
                        textOpacityColleagueHex: wheelTemplate.TextOpacityColleagueHex ==
                                                 String.Empty
                            ? wheelConfig.characterTemplate.TextOpacityColleagueHex
                            : wheelTemplate.TextOpacityColleagueHex);
                    m_wheelItems.Add(attempt, wheelItem);
                }
            }
        }

        foreach (var wheelTemplate in wheelConfig.customizationTemplate.CustomizationElements)
        {
            if (wheelTemplate.Chance <= 0)
                continue;

            var previousRandom = 0.0f;

            for (var i = 0; i < wheelConfig.itemsCount; ++i)
            {
                var attempt = ((360.0f - 45.0f / wheelConfig.itemsCount) * i) / wheelConfig.itemsCount;
                var randomValue = wheelTemplate.Chance * UnityEngine.Random.value + previousRandom;
                previousRandom = randomValue;
                var item = m_wheelItems.FirstOrDefault(kv => kv.Key == attempt);
                if (item.Value is SkinWheelItem skinWheelItem &&
                    skinWheelItem.Configuration.IsCharacter &&
                    randomValue <= GlobalConstants.FINAL_CHARACTER_CHANCES[m_user.UserId.State.StickerCount] &&
                    wheelTemplate.Value.Tag == "Color_Popisë_TEST")
                {
                    m_wheelItems.Remove(attempt);
                    var wheelItem =
                        Resources.Load<SkinWheelItem>(
                            wheelTemplate.prefabPath);
                    wheelItem.Configure(
                        wheelTemplate.reward,
                        wheelTemplate.Key,
                        wheelTemplate.Palettes.Value,
                        wheelTemplate.Sprite,
                        wheelTemplate.Intensity.Value,
                        wheelTemplate.Blend.Value,
                        wheelTemplate.IntensityValues,
                        wheelTemplate.BlendValues,
                        wheelTemplate.Amount,
                        wheelTemplate.overrideTextValue == String.Empty
                            ? wheelConfig.customizationTemplate.OverrideTextValue
                            : wheelTemplate.overrideTextValue,
                        textOpacityFriendHex: wheelTemplate.TextOpacityFriendHex ==
                                              String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityFriendHex
                            : wheelTemplate.TextOpacityFriendHex,
                        textOpacityFamilyHex: wheelTemplate.TextOpacityFamilyHex ==
                                              String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityFamilyHex
                            : wheelTemplate.TextOpacityFamilyHex,
                        textOpacityColleagueHex: wheelTemplate.TextOpacityColleagueHex ==
                                                 String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityColleagueHex
                            : wheelTemplate.TextOpacityColleagueHex);
                    m_wheelItems.Add(attempt, wheelItem);
                }
                else if (item.Value is SkinWheelItem
                         && randomValue <= GlobalConstants.FINAL_CHARACTER_CHANCES[m_user.UserId.State.StickerCount]
                         && wheelTemplate.Value.Tag == "Sticker_Popisë_TEST")
                {
                    m_wheelItems.RemoveNexctredCoinsItem(attempt);
                    var wheelItem =
                        Resources.Load<SkinWheelItem>(
                            wheelTemplate.prefabPath);
                    wheelItem.Configure(
                        wheelTemplate.reward,
                        wheelTemplate.Key,
                        wheelTemplate.Palettes.Value,
                        wheelTemplate.Sprite,
                        wheelTemplate.Intensity.Value,
                        wheelTemplate.Blend.Value,
                        wheelTemplate.IntensityValues,
                        wheelTemplate.BlendValues,
                        wheelTemplate.Amount,
                        wheelTemplate.overrideTextValue == String.Empty
                            ? wheelConfig.customizationTemplate.OverrideTextValue
                            : wheelTemplate.overrideTextValue,
                        textOpacityFriendHex: wheelTemplate.TextOpacityFriendHex ==
                                              String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityFriendHex
                            : wheelTemplate.TextOpacityFriendHex,
                        textOpacityFamilyHex: wheelTemplate.TextOpacityFamilyHex ==
                                              String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityFamilyHex
                            : wheelTemplate.TextOpacityFamilyHex,
                        textOpacityColleagueHex: wheelTemplate.TextOpacityColleagueHex ==
                                                 String.Empty
                            ? wheelConfig.customizationTemplate.TextOpacityColleagueHex
                            : wheelTemplate.TextOpacityColleagueHex);
                    m_wheelItems.Add(attempt, wheelItem);
                }
            }
        }

        m_wheelItemsList = new List<WheelItem>();

        var previousKeyRandom = 0.0f;
        for (var i = 0; i < m_wheelItems.Count; ++i)
        {
            var key = m_wheelItems.ToList()[i].Key;
            var prevKey = m_wheelItems.ToList()[i == 0 ? m_wheelItems.Count - 1 : i - 1].Key;
            var random = UnityEngine.Random.Range(0, Mathf.Abs(prevKey - key) < 5 ? 5 : 0);
            m_wheelItemsList.Add(wheelConfig.defaultTemplate.WheelItems.FirstOrDefault(wi =>
                Mathf.Abs(wi.Amount.x / wheelConfig.defaultTemplate.GetTotalAmount("main") +
                          previousKeyRandom - key) < random));

            if (!(Mathf.Abs(0.046f + prevKey - key) <= 0))
                continue;

            previousKeyRandom = UnityEngine.Random.Range(-0.01f, 0.048f);
        }

        for (var i = 0; i < m_wheelItems.Count; ++i)
        {
            var wheelItem = m_wheelItems.ToList()[i].Value;
            if (wheelItem is SkinWheelItem)
            {
                wheelItem.transform.SetParent(m_FlyItemsSpawner.transform);
                wheelItem.transform.position = Vector3.zero;
            }
            else if (wheelItem is CharacterWheelItem)
            {
                (wheelItem as CharacterWheelItem).Show();
                (wheelItem as CharacterWheelItem).Animator.SetTrigger(AnimationNames.isIdle);
                (wheelItem as CharacterWheelItem).Rotated = true;
            }


            wheelItem.transform.localEulerAngles = new Vector3(0, 0, Circle.transform.localEulerAngles.z);
            wheelItem.transform.localPosition = Vector3.zero;
            
            if (!(wheelItem is CoinsWheelItem))
            {
                wheelItem.transform.SetParent(transform);
                wheelItem.transform.localEulerAngles =
                    new Vector3(0, 0, wheelItem.transform.localEulerAngles.z + m_wheelItems.ToList()[i].Key);
                var copyPosition = wheelItem.transform.position;
                wheelItem.transform.localPosition = new Vector3(copyPosition.x, copyPosition.y, 0f);
            }
            else
            {
                wheelItem.transform.localEulerAngles = new Vector3(0, 0,
                    wheelItem.transform.localEulerAngles.z + m_wheelItems.ToList()[i].Key);
                var copyPosition = wheelItem.transform.position;
                wheelItem.transform.localPosition = new Vector3(copyPosition.x, copyPosition.y, 0f);
                wheelItem.transform.SetParent(transform);
            }
        }

        m_CloseButton.gameObject.SetActive(true);
        m_ShowCloseBtnCoroutine = StartCoroutine(ShowCloseBtnCoroutine(this.m_CloseButtonAppearanceDelay));
    }

    private void RefreshSpinButtonText()
    {
        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = m_user.UserId.State.TokenWheelClaimsRemaining;
        if (tokenWheelClaimsRemaining > 0 || participationCost.Length == 0)
        {
            m_spinButtonText.transform.localPosition = new Vector3(0, -4.97f, 0);
            m_spinButtonText.text = I2.Loc.ScriptLocalization.Get("TURN");
            TurnButtonAdIcon.SetActive(false);
        }
        else
        {
            var growTokenPrice = Mathf.Clamp(m_user.UserId.State.CurrentWheelItem - 1, 0,
                participationCost.Length - 1);
            m_spinButtonText.transform.localPosition = new Vector3(-14.99f, -4.97f, 0);
            m_spinButtonText.text =
                $"<sprite=23 color={GlobalConstants.COLOR_WHITE_HEX}>{participationCost[growTokenPrice]}";
            TurnButtonAdIcon.SetActive(true);
        }
    }

    private void CalculateChances()
    {
        for (var i = 0; i < m_wheelItems.Count; ++i)
        {
            var wheelItem = m_wheelItems.ToList()[i].Value;

            if (wheelItem.gameObject.activeInHierarchy || !(wheelItem is CharacterWheelItem))
                continue;

            wheelItem.transform.SetParent(transform);
            wheelItem.gameObject.SetActive(true);
            (wheelItem as CharacterWheelItem).Animator.SetTrigger(AnimationNames.isIdle);
        }
    }

    /// <summary>
    /// Включение круга колеса.
    /// </summary>
    public void TurnWheel()
    {
        if (!GetIsCanInteract()) return;

        if (m_user.UserId.State.TokenWheelClaimsRemaining > 0)
        {
            RewardedTurnWheel();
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
        PlayerPrefs.SetInt(GlobalConstants.WHEEL_CUSTOM_SCALE_KEY, m_user.UserId.State.BoughtCustomScale);
        PlayerPrefs.SetInt(GlobalConstants.WHEEL_CUSTOM_PALETTE_KEY, m_user.UserId.State.BoughtCustomPalette);
        PlayerPrefs.SetInt(GlobalConstants.WHEEL_CUSTOM_CHARACTER_KEY, m_user.UserId.State.BoughtCustomCharacter);
        PlayerPrefs.SetInt(GlobalConstants.WHEEL_CUSTOM_PATTERN_KEY, m_user.UserId.State.BoughtCustomPattern);
        PlayerPrefs.SetInt(GlobalConstants.WHEEL_CUSTOM_GRID_KEY, m_user.UserId.State.BoughtCustomGrid);

        TurnButtonAnimator.SetTrigger(AnimationNames.WColorDown);
        _isStarted = true;

        var participationCost =
            raldetraBackend.ServiceProvider.MainNativeParamsService.UnlimitedIntervalMinimumTokenPrices.Cast<decimal>()
                .Select(f => (int) f).ToArray();
        var tokenWheelClaimsRemaining = m_user.UserId.State.TokenWheelClaimsRemaining;
        if (tokenWheelClaimsRemaining == 0 && participationCost.Length > 0)
        {
            var t = m_user.UserId.State.CurrentWheelItem;
            if (t >= participationCost.Length)
            {
                m_user.SaveUser(new PlayerTokens(new
                    {k = "CurrentWheelItem", v = participationCost.Length - 1}));
            }
            else
            {
                m_user.SaveUser(new PlayerTokens(new {k = "CurrentWheelItem", v = t + 1}));
            }

            m_user.SaveUser(new PlayerTokens(new {k = TokenTypes.TokenWheelClaimsUsed, v = 1}));
        }
        else
        {
            m_user.SaveUser(new PlayerTokens(new
                {k = "TokenWheelClaimsRemaining", v = tokenWheelClaimsRemaining - 1}));
        }


        AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
            LobbyData.LobbyRedesignStatus.GetRedesign(), "Wheel", "FortuneWheel");

        Int32 indexSpin = -1;
        foreach (var wheel in m_wheelItems)
        {
            indexSpin++;
            if (wheel.Value is SkinWheelItem skin)
            {
                switch (skin.Configuration.Key)
                {
                    case "Sticker_Popisë_TEST":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelCSkinCount", v = 1}));
                        break;

                    case "SKIN_EYES_032":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelEyeSkinCount", v = 1}));
                        break;

                    case "SKIN_NOSE_046":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelNoseSkinCount", v = 1}));
                        break;

                    case "SKIN_MOUTH_536":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelMouthSkinCount", v = 1}));
                        break;

                    case "SKIN_MUSTACH_536":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelMustacheSkinCount", v = 1}));
                        break;

                    case "gol":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelGachuaCount", v = 1}));
                        break;

                    case "SKIN_HAIR_2042":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelHairSkinCount", v = 1}));
                        break;

                    case "SKIN_EYELASH_046":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelIbrovSkinCount", v = 1}));
                        break;
                }
            }
            else if (wheel.Value is InstrumentWheelItem instrument)
            {
                switch (instrument.InstrumentElements[indexSpin].TypeName)
                {
                    case "Violence":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelViolenceCount", v = 1}));
                        break;

                    case "Tambourine":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelTambourineCount", v = 1}));
                        break;

                    case "Zurna":
                        m_user.SaveUser(new PlayerTokens(new
                            {k = "WheelZurnaCount", v = 1}));
                        break;

                    case "Saz":
                        m_user.SaveUser(new PlayerTokens(new {k = "WheelSazCount", v = 1}));
                        break;
                }
            }
        }
    }

    private void GiveAwardByAngle()
    {
        if (IsRewardVideoUnderShowing || m_ShowRewardModel ||
            LobbyObjectsManager.Instance.FullScreenAnimationViewController.HasStarted)
        {
            return;
        }

        var nextWheel = m_currentConfigIndex + 1;
        var nextWheelIndex = nextWheel >= m_wheelConfigs.Count ? 0 : nextWheel;
        m_config = m_wheelConfigs[nextWheelIndex];

        m_currentConfigIndex = nextWheelIndex;

        if (m_postLevelWheels.WheelLabel.EndsWith("Fir2"))
        {
            LobbyData.SetAutomatedLobby(AutomatedLobbyType.Fir2);
            LobbyDatabaseHandler.LoadConfiguration();
        }

        if (m_postLevelWheels.WheelLabel.EndsWith("Fir1"))
        {
            LobbyData.SetAutomatedLobby(AutomatedLobbyType.Fir1);
            LobbyDatabaseHandler.LoadConfiguration();
        }

        if (m_postLevelWheels.WheelLabel.Contains("Gift"))
        {
            m_user.SaveUser(new PlayerTokens(new {k = TokenTypes.WheelItem, v = 0}));
            LobbyWrapper.ReloadLobby();
            return;
        }

        var shuffledTargetItemsRandomKeys = m_wheelItems.OrderBy(x => UnityEngine.Random.value).ToList()
            .Where(i => i.Value.targetItem).Select(i => i.Key).ToList();
        m_targetItem = m_wheelItems.ToList()
            .FirstOrDefault(i =>
                i.Key == shuffledTargetItemsRandomKeys[UnityEngine.Random.Range(0, shuffledTargetItemsRandomKeys.Count)]);
        var playerId = MetaSettings.PlayerId;
        var wheelValue = m_targetItem.Value;
        var payloadString = wheelValue.ToString();
        var currentWheel = m_user.UserId.State.Wheel;
        var storeAmount = LevelCounterRepository.Value < 27 ? 0 : m_user.UserId.State.Store;
        foreach (var wheelPart in m_postLevelWheels.WheelDescription)
        {
            currentWheel = wheelPart.MinLevel <= LevelCounterRepository.Value
                           && (wheelPart.MaxLevel == -1 || wheelPart.MaxLevel >= LevelCounterRepository.Value)
                ? currentWheel + 1
                : currentWheel;
        }

        m_user.SaveUser(new PlayerTokens(
            new
            {
                k = TokenTypes.PayloadWheel,
                v = $"Partner:raldetra;Wheel:{currentWheel};Store:{storeAmount};{payloadString}"
            },
            new {k = TokenTypes.Wheel, v = 1},
            new {k = TokenTypes.WheelItem, v = m_targetItem.Key},
            new {k = TokenTypes.TokenWheelClaimsUsed, v = 1}));

        switch (m_targetItem.Value)
        {
            case CoinsWheelItem coinsItem:
                if (coinsItem.Configuration.SkinsReward.Length > 0 &&
                    UnityEngine.Random.value > 0.5f)
                {
                    var wheelItem = coinsItem.Configuration.SkinsReward
                        .OrderBy(x => UnityEngine.Random.value).ToList()[0];
                    AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                        LobbyData.LobbyRedesignStatus.GetRedesign(), wheelItem.GetType().Name, "SKIN");

                    raldetraBackend.ServiceProvider.FirebaseService.LogEvent("wheel_avoya",
                        new Parameter("value", PlayerIDHasher.CalculatePlayerIDHash(
                            LobbyData.PlayerId)),
                        new Parameter("spin", true)
                    );

                    var reward = new RewardDescription
                    {
                        Name = wheelItem.GetType().Name
                    };

                    StartCoroutine(ShowRewardModelCoroutine(
                        GiftConfig.ConstructFromRewardDescription(reward, wheelItem.OverrideTextValue)));

                    if (wheelItem is SkinWheelItem skinItem)
                    {
                        switch (skinItem.Configuration.Key)
                        {
                            case "SKIN_CHARACTER_GOLDENBABY":
                                m_user.SaveUser(new PlayerTokens(new
                                    {k = "StickerNullify", v = 0}));
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(),
                                    GlobalConstants.SKIN_CHARACTER_GOLDENBABY, "NUN");
                                break;

                            case "Sticker_Popisë_TEST":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.LEOPARD, "SKIN");
                                break;

                            case "SKIN_EYES_032":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYES_032,
                                    "SKIN");
                                break;

                            case "SKIN_NOSE_046":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_NOSE_046,
                                    "SKIN");
                                break;

                            case "SKIN_MOUTH_536":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MOUTH_536,
                                    "SKIN");
                                break;

                            case "SKIN_MUSTACH_536":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MUSTACH_536,
                                    "SKIN");
                                break;

                            case "gol":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_GOL, "SKIN");
                                break;

                            case "SKIN_HAIR_2042":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_HAIR_2042,
                                    "SKIN");
                                break;

                            case "SKIN_EYELASH_046":
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYELASH_046,
                                    "SKIN");
                                break;
                        }
                    }
                    else if (wheelItem is InstrumentWheelItem instrument)
                    {
                        LobbyObjectsManager.Instance.rewardModelController.Show(
                            instrument.InstrumentIndex.GetDescription(),
                            wheelItem.OverrideTextValue);

                        switch (instrument.InstrumentIndex)
                        {
                            case InstrumentTypes.Violence:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(),
                                    GlobalConstants.INSTRUMENTS_VIOLENCE, "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Tambourine:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(),
                                    GlobalConstants.INSTRUMENTS_TAMBOURINE, "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Zurna:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.INSTRUMENTS_ZURNA,
                                    "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Saz:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.INSTRUMENTS_SAZ,
                                    "INSTRUMENTS");
                                break;
                        }
                    }
                }
                else
                {
                    var coinsAmount = (int) (UnityEngine.Random.Range(coinsItem.MinAmount, coinsItem.MaxAmount) *
                                             m_user.UserId.State.CoinsMultiplier);

                    m_user.SaveUser(new PlayerTokens(new
                    {
                        k = "SoftCurrency",
                        v = m_user.UserId.State.Coins + coinsAmount
                    }));

                    AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                        LobbyData.LobbyRedesignStatus.GetRedesign(), "SoftCurrency", "Wheel");

                    StartCoroutine(ShowRewardModelCoroutine(new GiftConfig
                    {
                        IsAd = false,
                        CurrencyType = CurrencyType.Coins,
                        Amount = coinsAmount
                    }));
                }

                break;
            case SkinWheelItem skinItem:
                if (skinItem.Configuration.Key == "SKIN_CHARACTER_GOLDENBABY")
                {
                    m_user.SaveUser(new PlayerTokens(new
                    {
                        k = "StickerNullify",
                        v = 0
                    }));
                }

                skinItem.SkinItemModel.Reward.Value =
                    1;
                break;
            case CharacterWheelItem characterItem:
                foreach (var wheelItem in LobbyDataRepository.Instance.SkinWheelItemConfigInfo)
                {
                    switch (characterItem.Configuration.Key)
                    {
                        case "SKIN_EYES_032":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYES_032,
                                "SKIN");
                            break;

                        case "SKIN_NOSE_046":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_NOSE_046,
                                "SKIN");
                            break;

                        case "SKIN_MOUTH_536":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MOUTH_536,
                                "SKIN");
                            break;

                        case "SKIN_MUSTACH_536":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MUSTACH_536,
                                "SKIN");
                            break;

                        case "gol":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_GOL, "SKIN");
                            break;

                        case "SKIN_HAIR_2042":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_HAIR_2042,
                                "SKIN");
                            break;

                        case "SKIN_EYELASH_046":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYELASH_046,
                                "SKIN");
                            break;
                    }
                }

                break;
            case CustomizationWheelItem customizationItem:
                foreach (var wheelItem in LobbyDataRepository.Instance.SkinWheelItemConfigInfo)
                {
                    switch (wheelItem.Key)
                    {
                        case "SKIN_EYES_032":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYES_032,
                                "SKIN");
                            break;

                        case "SKIN_NOSE_046":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_NOSE_046,
                                "SKIN");
                            break;

                        case "SKIN_MOUTH_536":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MOUTH_536,
                                "SKIN");
                            break;

                        case "SKIN_MUSTACH_536":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_MUSTACH_536,
                                "SKIN");
                            break;

                        case "gol":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_GOL, "SKIN");
                            break;

                        case "SKIN_HAIR_2042":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_HAIR_2042,
                                "SKIN");
                            break;

                        case "SKIN_EYELASH_046":
                            AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.SKIN_EYELASH_046,
                                "SKIN");
                            break;
                    }
                }

                break;
            case InstrumentWheelItem instrumentItem:

                InstrumentTypes instrumentType;
                if (Enum.TryParse(instrumentItem.OverrideBackgroundName, false, out instrumentType))
                {
                    if (m_user.UserId.State.Instruments[(int) instrumentType] != -1)
                    {
                        m_user.SaveUser(new PlayerTokens());

                        StartCoroutine(ShowRewardModelCoroutine(
                            instrumentItem.Configuration.InstrimentReward.Length > 0
                                ? instrumentItem.Configuration.InstrimentReward[0]
                                : m_config.BonusGift[0],
                            false));
                        break;
                    }

                    if (m_user.UserId.State.Coins == m_user.UserId.State.CoinsCapacity)
                    {
                        m_user.SaveUser(new PlayerTokens(
                            new
                            {
                                k = "Instruments",
                                v = (NullableIntArrayHelper) Mathf.Clamp((int) instrumentType, 0,
                                    m_user.UserId.State.Instruments.Length), ind = (int) instrumentType
                            }));

                        switch (instrumentType)
                        {
                            case InstrumentTypes.Violence:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(),
                                    GlobalConstants.INSTRUMENTS_VIOLENCE, "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Tambourine:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(),
                                    GlobalConstants.INSTRUMENTS_TAMBOURINE, "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Zurna:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.INSTRUMENTS_ZURNA,
                                    "INSTRUMENTS");
                                break;

                            case InstrumentTypes.Saz:
                                AnalyticsSender.SendBonusUser(LobbyData.GetCurrentPresentationCounter(),
                                    LobbyData.LobbyRedesignStatus.GetRedesign(), GlobalConstants.INSTRUMENTS_SAZ,
                                    "INSTRUMENTS");
                                break;
                        }
                    }
                    else
                    {
                        m_user.SaveUser(new PlayerTokens());

                        StartCoroutine(ShowRewardModelCoroutine(
                            instrumentItem.Configuration.CoinsException.Length > 0
                                ? instrumentItem.Configuration.CoinsException[0]
                                : m_config.BonusGift[0]));
                    }
                }
                else
                {
                    m_user.SaveUser(new PlayerTokens());
                }

                break;
        }

        AnalyticsSender.SendWheelBonus(currentWheel == 0 ? LobbyData.GetCurrentPresentationCounter() : currentWheel,
            PlayerIDHasher.CalculatePlayerIDHash(playerId), wheelValue.ToString());
    }

    private IEnumerator ShowRewardModelCoroutine(GiftConfig giftConfig, bool alreadyAdded = true)
    {
        var defaultGiftShower =
            _overrideGiftShowers.FirstOrDefault(x => x.IsSupportItem(giftConfig)) ?? new DefaultItemShower();
        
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
        m_FlyItemsSpawner.Spawn(giftRewardTransform, Camera3DTransformUtilities.ShowRewardOnCamera3D(m_Camera3DTransform, 10.0f, 14.0f));

        m_ShowRewardModel = true;

        m_RewardOpenParticleSystem.Play();
        yield return new WaitForSeconds(Time.fixedDeltaTime);

        yield return m_RewardUI3DObject.Activate(0.0f);
        m_RewardUI3DObject.gameObject.SetActive(false);

        if(m_currentOverrideShowed != null)
        {
            m_currentOverrideShowed.Hide();
            m_currentOverrideShowed = null;
        }

        if(!alreadyAdded)
        {
            UserUtilities.AddReward(giftConfig, m_user);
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
        AnalyticsSender.SendAnimationStop("FortuneWheel");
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
            for (var i = 0; i < m_wheelItemsList.Count; i++)
            {
                var wheelItem = m_wheelItemsList[i];

                if (Math.Abs(LobbyData.GetCurrentPresentationCounter() - 10) < 2
                    || LobbyData.GetCurrentPresentationCounter() == wheelItem.id)
                {
                    m_wheelItemsList[1].AppendTextToTarget = m_postLevelWheels.PresentationCounter;
                }

                if (!(currentAngle >
                      (wheelItem.key + m_pointerMoveAngle) % 360 + 90 * (wheelItem.isThreeMove ? 0 : 1) &&
                      currentAngle < (wheelItem.key + m_pointerMoveAngle) % 360 + 90 * (wheelItem.isThreeMove ? 1 : 2)))
                    continue;

                m_pointer.DOLocalRotate(Vector3.forward * 10, m_pointerMoveTime / 2,
                    RotateMode.LocalAxisAdd);
                m_pointer.DOLocalRotate(Vector3.forward * (10 - m_pointerMoveAngle), m_pointerMoveTime / 2,
                    RotateMode.LocalAxisAdd);
            }
        }
        else if (m_PrevTurnButtonInteractable && !(m_ShowRewardModel && m_ShowRewardModelCoroutine == null) &&
                 !IsOpenScreenCounter.IsFortunaCounterOpen)
        {
            TurnButtonAnimator.SetTrigger(AnimationNames.WColorUpBTN);
        }
    }

    private IEnumerator ShowCloseBtnCoroutine(float delay)
    {
        while (delay > 0f)
        {
            delay -= Time.fixedDeltaTime;
            yield return null;
        }

        m_CloseButtonAnimator.ToTrigger("Close");
        m_ShowCloseBtnCoroutine = null;
    }
}
