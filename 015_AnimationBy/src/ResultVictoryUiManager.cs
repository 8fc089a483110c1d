/*
 * Drives the victory result panel: the coin count-up, an optional ad-doubled reward offer, then a
 * chain of follow-up screens. Show sets the multiplier state and calls ShowResultScreen, which
 * plays the coin effect and starts a no-thanks sequence. The player either claims through a
 * rewarded video or declines, or the sequence times out. Each path ends by rebuilding a queue of
 * screen functions and stepping it with TryShowNextScreen. A screen that returns true must later
 * call TryShowNextScreen itself to continue the chain. The last screen raises
 * OnMultiplierAdClickedEvent after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Firebase.Analytics;
using UI.Framework;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;
using Commands.custom;
using UI;
using UniRx;

/// <summary>
/// Panel controller whose outcome is reported through the public events below. Its dependencies are
/// injected by Zenject fields and the serialized scene references.
/// </summary>
public class ResultVictoryUiManager : MonoBehaviour, IResultVictoryUIButtonsClick
{
    public event Action OnToMenuButtonClickedEvent;
    public event Action OnMultiplierAdClickedEvent;
    public event Action<bool> OnMultiplierAdNoThanksClickedEvent;
    public event Action<BonusLevelsController.BonusLevelProgress> OnClaimToolByAdEvent;
    public event Action<BonusLevelsController.BonusLevelProgress> OnDismissToolEvent;
    public event Action OnToReplayButtonClickedEvent;
    public event Action OnRemovedExtensionEvent;

    [Header("Result")]
    [SerializeField] private TMP_Text titleText;
    [SerializeField] private GameObject softCurrencyXInfo;
    public RectTransform SoftCurrencyXInfo => softCurrencyXInfo.GetComponent<RectTransform>();
    [SerializeField] private Text softCurrencyXText;
    [Header("Claim Ads Button")]
    [SerializeField] private Button claimAdsButton;
    [SerializeField] private ClaimAdsButtonsData.ButtonData m_getButtonData;
    [SerializeField] private ClaimAdsButtonsData.MultipleData m_multipleData;
    [SerializeField] private Button nextButton;
    [SerializeField] private Button noThanksButton;
    [SerializeField] private TextMeshProUGUI noThanksButtonText;
    [SerializeField] private Button closeButton;
    [SerializeField] private TMP_Text closeButtonText;
    [SerializeField] private GameObject fxLevelCompleted;
    [Header("Wheel Fortune")]
    [SerializeField] private WheelGiftConfig wheelFortuneGiftConfig;
    [SerializeField] private GameObject wheelFortuneLayout;
    [SerializeField] private FortuneWheelManager wheelFortuneManager;
    [SerializeField] private ParticleSystem wheelFortuneFxOpen;
    [Header("Wheel Fortune Progress")]
    [SerializeField] private GameObject wheelFortuneProgress;
    [SerializeField] private Image wheelFortuneProgressForegroundImage;
    [SerializeField] private Text wheelFortuneProgressText;
    /// <summary>
    /// Reads and writes the fill amount of the wheel progress bar, so the tweens in
    /// ProgressFillAnimation can animate it through a getter and setter pair.
    /// </summary>
    private float WheelFortuneProgress
    {
        get { return wheelFortuneProgressForegroundImage.fillAmount; }
        set
        {
            wheelFortuneProgressForegroundImage.fillAmount = value;
        }
    }

    [Header("Tool")]
    [SerializeField] private GameObject tool;
    [SerializeField] private Image toolBackgroundImage;
    [SerializeField] private Image toolFillImage;
    [SerializeField] private TMP_Text toolProgressText;
    [SerializeField] private GameObject toolFxShow;
    /// <summary>
    /// Shared alpha for the tool's background, fill and label; the getter reads only the background
    /// alpha and the setter writes all three, so the three stay in step.
    /// </summary>
    private float ToolProgress
    {
        get { return toolBackgroundImage.color.a; }
        set
        {
            var color = toolBackgroundImage.color;
            color.a = value;
            toolBackgroundImage.color = color;

            color = toolFillImage.color;
            color.a = value;
            toolFillImage.color = color;

            color = toolProgressText.color;
            color.a = value;
            toolProgressText.color = color;
        }
    }

    [SerializeField] private UI3DObject m_ui3DObject;
    [SerializeField] private GameObject m_ribbonTextObject;
    [SerializeField] private TMP_Text m_ribbonText;
    [Header("Audio")]
    [SerializeField] protected string m_audioShowBonus = "ui_promoted_level";

    [Inject] 
    private UIManager uiManager;
    [Inject] 
    private DiContainer diContainer;
    [Inject]
    private GiftsResources m_giftsResources;
    [Inject]
    private PromoteLevelsConfig m_promoteLevelsConfig;
    [Inject]
    private AudioManager m_audioManager;
    [Inject] 
    private SnapchatResultSharing m_snapchatSharing;
    
    /// <summary>
    /// Screen steps consumed in order by TryShowNextScreen; it stays null until InitScreensQueue
    /// runs.
    /// </summary>
    private Queue<Func<bool>> screens;
    private int completedLevel;
    private bool canShowWheelFortune;
    /// <summary>
    /// True when Show received a multiplier above 1; it blocks the wheel and decides which buttons
    /// ShowResultScreen builds.
    /// </summary>
    private bool m_isMultiplierAllowed;
    /// <summary>
    /// The wheel is offered only when the caller allowed it, no multiplier offer is active and the
    /// wheel manager reports it can play.
    /// </summary>
    private bool CanShowWheelFortune => this.canShowWheelFortune && !this.m_isMultiplierAllowed && this.wheelFortuneManager.CanPlay;
    /// <summary>
    /// The running no-thanks sequence; its OnComplete starts the follow-up screens, so it is
    /// cleared by DisableNoThanksSequence once another path has taken over.
    /// </summary>
    private Sequence m_noThanksSequence;
    private const string UI_BUTTON_SOUND = "ui_button";
    /// <summary>
    /// Placement name passed with the rewarded video request from the claim button.
    /// </summary>
    private const string MultiplierAdPlacement = "result_multiplier";
    [Inject] 
    private Model.User.User m_user;
    [Inject] 
    private SaveUserCommand.Factory m_saveUserCommand;
    
    /// <summary>
    /// The coins label of the profit and the label of the multiplied profit.
    /// </summary>
    public TMP_Text VictoryMoneyProfit => this.m_getButtonData.MoneyText;
    public TMP_Text LoseMoneyProfit => this.m_multipleData.MultipleText;

    /// <summary>
    /// The panel's offer that depends on the result: the fortune wheel, for a victory whose level has one.
    /// The claim and no-thanks buttons follow the multiplier when the panel shows.
    /// </summary>
    public bool GetAvailableButtonStates(bool isVictory, int completedLevel, bool isSuperMultiplier, bool canShowWheelFortune)
    {
        // Only isVictory and canShowWheelFortune affect the result; the level and super-multiplier
        // arguments are accepted but not read.
        return isVictory && canShowWheelFortune;
    }

    /// <summary>
    /// Prepares the panel for the level's result: its level and wheel offer, with no offer buttons shown until
    /// Show plays it.
    /// </summary>
    public void Setup(int completedLevel, double softMoneyProfit, int softMoneyMultiplier, bool isSuperMultiplier, bool canShowWheelFortune)
    {
        // Only the level and the wheel flag are kept; the profit and multiplier arguments are left
        // for Show.
        this.completedLevel = completedLevel;
        this.canShowWheelFortune = canShowWheelFortune;
        this.HideButtons();
    }

    public void OnShareClicked()
    {
    }

    /// <summary>
    /// Sharing availability is a static reactive flag, so it follows whether this panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        SnapchatResultSharing.IsSharingAvailable.Value = true;
    }

    private void OnDisable()
    {
        SnapchatResultSharing.IsSharingAvailable.Value = false;
    }

    /// <summary>
    /// Entry point for a victory: stores the result, turns the multiplier widgets on or off and
    /// hands ShowResultScreen two callbacks, one for a claimed ad and one for a declined or expired
    /// offer.
    /// </summary>
    public void Show(int completedLevel, double softMoneyProfit, int softMoneyMultiplier, bool isSuperMultiplier, bool canShowWheelFortune)
    {
        this.completedLevel = completedLevel;
        // The previous sequence reference is dropped here and replaced by the one ShowResultScreen
        // creates.
        this.m_noThanksSequence = null;
        // A multiplier of 1 or less means no ad offer, e.g. 1 hides the x info and the claim
        // button while 3 shows both.
        this.m_isMultiplierAllowed = softMoneyMultiplier > 1;
        this.canShowWheelFortune = canShowWheelFortune;

        this.softCurrencyXInfo.SetActive(this.m_isMultiplierAllowed);
        this.claimAdsButton.gameObject.SetActive(this.m_isMultiplierAllowed);

        this.titleText.text = I2.Loc.LocalizationManager.GetTranslation("Ui/Levels/Victory/Title");

        if (this.m_isMultiplierAllowed)
        {
            this.softCurrencyXText.text = softMoneyMultiplier.ToString();
        }

        // Profit is rounded up for display, e.g. 24.2 becomes 25.
        this.ShowResultScreen(Mathf.CeilToInt((float)softMoneyProfit), softMoneyMultiplier, tweeners =>
        {
            this.claimAdsButton.onClick.RemoveAllListeners();
            this.claimAdsButton.onClick.AddListener(this.OnMultiplierAdButtonClicked);
            // The no-thanks button goes, so the offer taken is not turned down afterwards.
            this.NoThanksButtonVisibility(false);
            // Pausing the sequence keeps its OnComplete from also starting the queue after the ad
            // path has started it.
            this.DisableNoThanksSequence();
            this.InitScreensQueue();
            this.TryShowNextScreen();
        }, tweeners =>
        {
            // Runs when the no-thanks sequence completes: at once with no multiplier, or after the
            // 3 second window with one.
            m_audioManager.TryPlaySound(UI_BUTTON_SOUND);
            this.OnMultiplierAdNoThanksButtonClicked();
            this.DisableNoThanksSequence();
            this.InitScreensQueue();
            this.TryShowNextScreen();
        });
    }

    /// <summary>
    /// Builds the result animation and wires every button. onClaimAds runs after the rewarded video
    /// callback, and onNoThanks runs when m_noThanksSequence completes. Both receive the two bomb
    /// tweeners.
    /// </summary>
    private void ShowResultScreen(int softCurrency, int softCurrencyMultiplier, Action<Tweener[]> onClaimAds, Action<Tweener[]> onNoThanks)
    {
        fxLevelCompleted.SetActive(true);
        this.m_ribbonTextObject.SetActive(true);
        this.m_ribbonText.text = I2.Loc.LocalizationManager.GetTranslation("Ui/Levels/Victory/VictoryExample1");
        
        // Main sequence: a 0.4 second wait, then the coin count-up; the extra intervals added for
        // the multiplier only lengthen it.
        var doTweener = DOTween.Sequence();

        doTweener.AppendInterval(0.4f);
        doTweener.AppendCallback(() =>
        {
            if (this.m_isMultiplierAllowed)
            {
                // Counts from the base to the multiplied amount, e.g. 25 with x3 counts up to 75.
                m_ui3DObject.StartCoinEffectVictory(softCurrency, softCurrency * softCurrencyMultiplier);
            }
            else
            {
                m_ui3DObject.StartCoinEffectVictory(softCurrency, softCurrency);
            }
        });

        // Starts two bomb tweens right away and keeps them to pass to the callbacks.
        var bombTweeners = this.RotateAndBounceCurrentBomb();

        if (this.m_isMultiplierAllowed)
        {
            this.ClaimAdsButtonVisibility(true, true, softCurrency, softCurrencyMultiplier);
        }

        // Without a multiplier, this near-zero sequence completes almost immediately, so
        // onNoThanks runs without any player input.
        Sequence tweenerNoThanks = DOTween.Sequence().AppendInterval(0.01f);

        if (this.m_isMultiplierAllowed)
        {
            doTweener.AppendInterval(0.4f);
            // Called directly, not as a sequence step, so the title is made opaque immediately.
            SetState(titleText, false);
            doTweener.AppendInterval(0.2f);
            // With a multiplier, the no-thanks button shows for 3 seconds. The offer buttons then
            // hide, the bomb hides and the sequence completes into onNoThanks.
            tweenerNoThanks = DOTween.Sequence().AppendCallback(() =>
            {
                NoThanksButtonVisibility(true);
            });
            tweenerNoThanks.AppendInterval(3f);
            tweenerNoThanks.AppendCallback(() =>
            {
                ClaimAdsButtonVisibility(false, false);
                NoThanksButtonVisibility(false);
            });
            tweenerNoThanks.AppendCallback(() =>
            {
                HideCurrentBomb();
            });
        }

        // OnKill runs when DOTween kills the sequence, which with its default auto-kill happens
        // once the sequence completes, so the bomb is hidden then.
        doTweener.OnKill(this.HideCurrentBomb);
        this.m_noThanksSequence = tweenerNoThanks.OnComplete(() =>
        {
            onNoThanks?.Invoke(new[] { bombTweeners.bombTweener1, bombTweeners.bombTweener2 });
            this.m_ui3DObject.StopCoinEffectVictory();
        }).Play();
        if (this.m_isMultiplierAllowed)
        {
            this.claimAdsButton.onClick.RemoveAllListeners();
            // The claim button asks for a rewarded video; only the callback in its third argument
            // leads on to onClaimAds.
            this.claimAdsButton.onClick.AddListener(() =>
            {                
                RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () =>
                    onClaimAds?.Invoke(new[] { bombTweeners.bombTweener1, bombTweeners.bombTweener2 }), null, MultiplierAdPlacement);
            });
        }
        // The close button shows only when there is no multiplier offer. It hides the bomb and
        // raises the to-menu event.
        if (this.closeButton != null)
        {
            this.closeButton.gameObject.SetActive(!this.m_isMultiplierAllowed);
            this.nextButton.gameObject.SetActive(false);
            this.closeButton.onClick.RemoveAllListeners();
            this.closeButton.onClick.AddListener(() =>
            {
                this.HideCurrentBomb();
                this.OnToMenuButtonClicked();
            });
        }
        if (this.nextButton != null)
        {
            this.nextButton.onClick.RemoveAllListeners();
            // The next button is hidden above, but if clicked it stops the timeout and reports a
            // decline without starting the screen queue.
            this.nextButton.onClick.AddListener(() =>
            {
                this.HideCurrentBomb();
                this.DisableNoThanksSequence();
                this.OnMultiplierAdNoThanksButtonClicked();
            });
        }
        if (this.noThanksButton != null)
        {
            this.noThanksButton.onClick.RemoveAllListeners();
            this.noThanksButton.onClick.AddListener((() =>
            {
                m_audioManager.TryPlaySound(UI_BUTTON_SOUND);
                this.DisableNoThanksSequence();
                this.OnMultiplierAdNoThanksButtonClicked();
                // The offer's buttons hide and the remaining screens follow, as on the timeout.
                this.HideButtons();
                this.InitScreensQueue();
                this.TryShowNextScreen();
            }));
        }
    }

    /// <summary>
    /// Opens the wheel and returns true at once; the queue resumes 1.5 seconds after the wheel's
    /// result callback, from the timer below.
    /// </summary>
    private bool TryShowWheelFortune()
    {
        if (!this.CanShowWheelFortune) return false;

        Firebase.Analytics.FirebaseAnalytics.LogEvent(GameEventNames.FORTUNE_WHEEL_STARTS_PART2);
        this.wheelFortuneFxOpen.Play();
        this.wheelFortuneLayout.SetActive(true);
        
        // The Rx timer is added to this component, so the pending continuation is disposed if the
        // panel is destroyed first.
        wheelFortuneManager.PlayAnimation(wheelFortuneGiftConfig, (result) =>
        {
            Observable.Timer(TimeSpan.FromSeconds(1.5f)).Subscribe(_ =>
            {
                // A non-empty result is disposed. Either way the queue goes on, to the rate-us
                // prompt next.
                if (result.Length > 0)
                {
                    result.Dispose();
                    // After a non-empty result the multiplier flag is cleared, which also stops
                    // ShowRateUsAsync from hiding the buttons.
                    m_isMultiplierAllowed = false;
                    
                    TryShowNextScreen();
                }
                else
                {
                    TryShowNextScreen();
                }

            }).AddTo(this);
        });
        return true;
    }

    /// <summary>
    /// Shows the bonus level popup when the current offer still has levels, and returns false when
    /// it does not so the queue moves on. The popup's close event resumes the queue.
    /// </summary>
    private bool ShowBonusLevelOffer(bool award = false)
    {        
        var levelsManager = m_user.LevelsManager;
        var hasOffer = levelsManager.HasOffer && levelsManager.CurrentOffer.Levels.Count > 0;
        if (hasOffer)
        {
            // Shared by the claim-by-ad and dismiss handlers, so only the first of the two raises
            // its event for this popup.
            var returnToServer = false;

            this.uiManager.ShowPopup<BonusLevelPopup>(PopupType.BONUS_WIN, popup =>
            {
                // Closing the popup returns to the menu and resumes the queue.
                popup.OnPopupClosedEvent += () => { uiManager.ShowWithScale(UiScreen.Menu); this.TryShowNextScreen();};
                // The offer's front level is read without being removed; it decides which progress
                // the popup events report.
                var bonusLevelDataModel = levelsManager.CurrentOffer.Levels.Peek();
                var bonusLevelProgress = m_user.LevelsManager.GetLevelProgress(bonusLevelDataModel.Level);   

                popup.OnClaimedToolByAdEvent += () =>
                {
                    if (!returnToServer)
                    {
                        returnToServer = true;
                        
                        OnClaimToolByAdEvent?.Invoke(bonusLevelProgress);

                        if (award)
                        {
                            OnItemShowed(popup.ToolPreview.transform, award);
                        }
                    }
                };

                popup.OnDismissedToolEvent += () =>
                {
                    if (!returnToServer)
                    {
                        returnToServer = true;
                        OnDismissToolEvent?.Invoke(bonusLevelProgress);
                    }
                };
                
                // A direct claim marks the level as seen, advances the level manager and saves
                // locally and through the save command before the preview animation.
                popup.OnClaimedToolEvent += () =>
                {
                    levelsManager.MarkLevelAsNotNew(bonusLevelDataModel.Level, true);
                    levelsManager.NextLevel();
                    m_user.SaveGameState(SavingSourceEvent.LEVEL_CHANGE);
                    m_saveUserCommand.Create().Execute();
                    OnItemShowed(popup.ToolPreview.transform, award);                    
                };
            });

            // An offer already finished is rechecked and saved right after the popup is requested.
            if (hasOffer && levelsManager.IsCurrentOfferDone)
            {
                levelsManager.CheckOffer();
                m_user.SaveGameState(SavingSourceEvent.GAME_EVENT);
            }
            
            // SetState with true makes the text transparent; the background image is set opaque
            // and then transparent, so it ends at alpha 0.
            SetState(tool.GetComponent<TMP_Text>(), true);
            tool.SetActive(true);
                
            var backImage = tool.GetComponent<Image>();
            if (backImage != null)
            {
                backImage.gameObject.SetActive(true);
                var c = backImage.color;
                c.a = 1;
                backImage.color = c;
                    
                var cs = backImage.color;
                cs.a = 0;
                backImage.color = cs;
            }
            
            return true;
        
        }

        return false;
    }

    /// <summary>
    /// Moves the preview up to local Y 70 and scales it to 0.84 over 0.16 seconds, then holds for
    /// 0.4 seconds with award or 1.56 seconds without. The queue is stepped immediately, without
    /// waiting for this sequence.
    /// </summary>
    private void OnItemShowed(Transform toolPreview, bool award = false)
    {
        var sequence = DOTween.Sequence();
        
        sequence.Append(toolPreview.transform.DOLocalMoveY(70F, 0.16f));
        sequence.Join(toolPreview.transform.DOScale(0.84f, 0.16f));

        if (award)
        {
            sequence.AppendInterval(0.4f);
        }
        else
        {
            sequence.AppendInterval(1.56f);
        }

        this.TryShowNextScreen();
    }

    /// <summary>
    /// Order: promote gift, wheel, rate-us, bonus offer and then closing. Each call replaces any
    /// earlier queue, so whichever path calls it last decides the remaining steps.
    /// </summary>
    private void InitScreensQueue()
    {
        this.screens = new Queue<Func<bool>>();
        this.screens.Enqueue(() => this.ShowPromoteGift(true));
        this.screens.Enqueue(this.TryShowWheelFortune);
        this.screens.Enqueue(ShowRateUsWindow);
        this.screens.Enqueue(() => ShowBonusLevelOffer());
        this.screens.Enqueue(this.LastScreenClosing);
    }

    /// <summary>
    /// Returns false when rate-us is unavailable, so the queue skips straight to the next step.
    /// </summary>
    private bool ShowRateUsWindow()
    {
        if (RateUsManager.IsRateUsAvailable)
        {
            StartCoroutine(ShowRateUsAsync());
            return true;
        }
        return false;
    }
    /// <summary>
    /// Waits for the rate-us popup to finish before stepping the queue, so the next screen never
    /// overlaps it.
    /// </summary>
    private IEnumerator ShowRateUsAsync()
    {
        if (this.m_isMultiplierAllowed)
        {
            HideButtons();
        }
        yield return uiManager.ShowPopupAsync<RateUSPopup>(PopupType.RATE_US);
        this.TryShowNextScreen();
    }

    /// <summary>
    /// Opens the promote level popup for the running level index when that level has bonus info and
    /// showMainGift is true. Otherwise it returns false.
    /// </summary>
    private bool ShowPromoteGift(bool showMainGift)
    {
        // With showMainGift false, mainGift stays null; the popup branch below only runs when it
        // is true.
        var mainGift = showMainGift ? this.m_giftsResources.GetRandomGift(GiftConfig.Position.MAIN, LevelParameters.Level) : null;
        // The skinned gift id comes from the same bonus level entry; with no entry an empty id is
        // looked up.
        var skinnedGift = m_giftsResources.GetGiftConfig(m_promoteLevelsConfig.GetBonusLevel(m_user.LevelsManager.RunningIndex)?.m_skinnedGiftId ?? string.Empty);
        var bombGameManager = GameUIManager.GameController.bombGameManager;
        
        var promoteLevelInfo = m_promoteLevelsConfig.GetBonusLevel(m_user.LevelsManager.RunningIndex);

        //don't show popup if the gift position is empty for the current level
        if (promoteLevelInfo != null && showMainGift)
        {
            Tweener tweener = null;
            if (bombGameManager != null)
            {
                // The bomb's disappearance tween plays the bonus sound, and the popup is given it
                // so the bomb can fly into the popup.
                tweener = bombGameManager.DisappearanceTween(false, () => m_audioManager.TryPlaySound(m_audioShowBonus));
            }
            var promoteLevelPopup = uiManager.ShowPopup<PromoteLevelPopup>(PopupType.PROMOTE_LEVEL);
            
            if (tweener != null)
            {
                promoteLevelPopup.FlyingObject = bombGameManager.transform;
                promoteLevelPopup.FlyingObjectDisappearanceTween = tweener;
            }
            
            // On close the bomb returns to the HUD as its first child, its appearance tween is
            // reset and the queue resumes.
            promoteLevelPopup.OnClosed += () =>
            {
                bombGameManager.transform.SetParent(GameUIManager.GameController.hud.transform);
                bombGameManager.transform.SetAsFirstSibling();
                bombGameManager.ResetAppearanceTween();
                TryShowNextScreen();
            };

            // The A/B flag chooses between the skinned hybrid layout and the default layout; both
            // receive the main and skinned gift resources.
            if (Model.Abtest.Abtest.IsLevelSkinned)
            {
                promoteLevelPopup.InitializeSkinnedHybrid(mainGift.GetResource(), skinnedGift.GetResource());
            }
            else
            {
                promoteLevelPopup.InitializeDefault(mainGift.GetResource(), skinnedGift.GetResource());
            }
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Passing true makes the text fully transparent, and passing false makes it opaque.
    /// </summary>
    private void SetState(TMP_Text tmpText, bool state)
    {
        var color = tmpText.color;
        color.a = state ? 0F : 1F;
        tmpText.color = color;
    }
    /// <summary>
    /// Animates the tool progress for the current bonus offer and returns true when there is an
    /// offer with levels. Its completion raises the claim-by-ad event and opens the tool
    /// acquisition popup.
    /// </summary>
    private bool ShowBonusLevelProgress()
    {
        if (m_user.LevelsManager.HasOffer && m_user.LevelsManager.CurrentOffer.Levels.Count > 0)
        {
            m_user.LevelsManager.CheckOffer();

            var bonusLevelDataModel = m_user.LevelsManager.CurrentOffer.Levels.Peek();
            var bonusLevelProgress = m_user.LevelsManager.GetLevelProgress(bonusLevelDataModel.Level);

            // Shared ending: rechecks the offer, reveals the tool after 1 second and fills from
            // the current progress to the level's complete progress. On completion it logs, raises
            // the event, plays the fx and shows the acquisition popup for that one tool.
            void Finish()
            {
                if (m_user.LevelsManager.IsCurrentOfferDone)
                {
                    m_user.LevelsManager.CheckOffer();
                }
                
                Observable.Timer(TimeSpan.FromSeconds(1F)).Subscribe(value =>
                {
                    SetState(tool.GetComponent<TMP_Text>(), true);
                    tool.SetActive(true);
                
                    var backImage = tool.GetComponent<Image>();
                    if (backImage != null)
                    {
                        backImage.gameObject.SetActive(true);
                        var c = backImage.color;
                        c.a = 1;
                        backImage.color = c;
                    
                        var cs = backImage.color;
                        cs.a = 0;
                        backImage.color = cs;
                    }
                }).AddTo(this);
                
                // The tween starts from the getter's value, which is the alpha written by the
                // earlier fill.
                var toolFillTweener = ProgressFillAnimation(bonusLevelProgress.CurrentProgress, bonusLevelProgress.DataModel.CompleteProgress,
                    current => ToolProgress = current, () => ToolProgress);
                toolFillTweener.OnComplete(() =>
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent(GameEventNames.SHOW_LEVEL_SKIP);
                    OnClaimToolByAdEvent?.Invoke(bonusLevelProgress);
                    
                    toolFxShow.SetActive(true);

                    if (m_user.LevelsManager.IsCurrentOfferDone)
                    {
                        m_user.LevelsManager.CheckOffer();
                        m_user.SaveGameState(SavingSourceEvent.GAME_EVENT);
                    }
                    uiManager.ShowPopup(PopupType.TOOL_ACQUISITION, popup =>
                    {
                        popup.SetDataModels(new List<ToolDataModel>
                        {
                            bonusLevelDataModel.Tool
                        });
                        popup.SetTitle("Ui/Popups/BonumLevelProId", null);
                    });
                });
            }

            // A level already done skips the first fill; otherwise the label is made opaque and
            // progress fills from 0 to the current value before Finish.
            if (bonusLevelProgress.IsDone)
            {
                Finish();
            }
            else
            {
                SetState(tool.GetComponent<TMP_Text>(), false);
                var toolProgressFillTweener = ProgressFillAnimation(0, bonusLevelProgress.CurrentProgress, 
                    s => ToolProgress = s, () => ToolProgress);
                toolProgressFillTweener.OnComplete(Finish);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Final queue step: clears the ribbon and coin effect and always returns true, so nothing
    /// after it in the queue runs.
    /// </summary>
    private bool LastScreenClosing()
    {
        this.m_ribbonTextObject.SetActive(false);
        this.m_ui3DObject.StopCoinEffectVictory();
        StartCoroutine(WaitForCanExit());
        return true;
    }
    /// <summary>
    /// After 2 seconds the panel raises OnMultiplierAdClickedEvent as its exit signal.
    /// </summary>
    private IEnumerator WaitForCanExit()
    {
        yield return new WaitForSeconds(2);
        this.OnMultiplierAdButtonClicked();
    }
    
    /// <summary>
    /// Precondition: InitScreensQueue must have built the queue. Each step is removed before it
    /// runs; a true result stops here and waits for the screen to call back, and a false result
    /// tries the next step at once. An empty queue does nothing.
    /// </summary>
    public void TryShowNextScreen()
    {
        if (this.screens.Count <= 0) return;
        
        if (this.screens.Dequeue()()) return; 
        this.TryShowNextScreen();
    }
    /// <summary>
    /// The wheel progress is computed for the level after the one just played.
    /// </summary>
    private Tweener TryShowWheelFortuneProgress()
    {
        int currentPlayedLevel = GameUIManager.LevelController.LevelModel.LevelNumber + 1;
        (float progress, float nextProgress) = this.GetWheelFortuneProgress(currentPlayedLevel);
        return this.WheelFortuneProgressVisibility(true, progress, nextProgress);
    }
    /// <summary>
    /// Both tweens start on creation: a 0.2 second rotation back to zero and a 0.4 second punch
    /// scale.
    /// </summary>
    private (Tweener bombTweener1, Tweener bombTweener2) RotateAndBounceCurrentBomb()
    {
        var bombGameManager = GameUIManager.GameController.bombGameManager;
        var ui3DObjectTransform = bombGameManager.transform;
        return (ui3DObjectTransform.DORotate(Vector3.zero, 0.2F), ui3DObjectTransform.DOPunchScale(Vector3.zero, 0.4F, 1, 0));
    }
    private void HideCurrentBomb()
    {
        var bombGameManager = GameUIManager.GameController.bombGameManager;
        bombGameManager.Hide();
    }
    /// <summary>
    /// Defaults are used when hiding, so the labels are reset to "0" and "x3" while the button and
    /// icon are off.
    /// </summary>
    private void ClaimAdsButtonVisibility(bool buttonVisibility, bool xMultipleIconVisibility, int softMoney = 0, int multiple = 3)
    {
        this.claimAdsButton.gameObject.SetActive(buttonVisibility);

        var buttonData = this.m_getButtonData;
        buttonData.MoneyText.text = softMoney.ToString();

        var multipleData = this.m_multipleData;
        multipleData.MultipleText.text = $"x{multiple}";
        multipleData.MultipleIcon.gameObject.SetActive(xMultipleIconVisibility);
    }
    /// <summary>
    /// The label's enabled state stands for the previous visibility, and the analytics event is
    /// logged only when that state changes.
    /// </summary>
    private void NoThanksButtonVisibility(bool visibility)
    {
        bool previouslyActive = this.noThanksButtonText.enabled;
        
        if (previouslyActive != visibility)
        {
            Dictionary<string, string> skinProperties = new Dictionary<string, string>
            {
                { "LevelNum", LevelParameters.Level.ToString() },
                { "IsSkinned", Model.Abtest.Abtest.IsLevelSkinned? "true" : "false" },
                { "UserType", GameUIManager.IsPayer() ? "Payer" : "NonPayer" },
                { "DayNumberVert", (DateTime.Now - m_user.Time.FirstLogin).Days.ToString()},
            };
            // Properties sent are the level, the skin A/B flag, the payer status and the whole
            // days since first login.
            MainModule.FirebaseAnalyticsManager.LogEvent(GameEventNames.UI_VICTORY_LEVEL_PART_1_SHOWED, skinProperties);
        }
        
        this.noThanksButtonText.enabled = visibility;
        this.noThanksButton.gameObject.SetActive(visibility);
    }
    /// <summary>
    /// Logs progress only when the bar is shown and below the target. It then fills from
    /// currentProgress toward nextProgress and returns that tween.
    /// </summary>
    private Tweener WheelFortuneProgressVisibility(bool visibility, float currentProgress, float nextProgress)
    {
        if (visibility  &&  wheelFortuneProgressForegroundImage.fillAmount < nextProgress)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(GameEventNames.FORTUNE_WHEEL_PROGRESS);
        }

        this.wheelFortuneProgress.SetActive(visibility);
        return ProgressFillAnimation(currentProgress, nextProgress, s => WheelFortuneProgress = s, () => WheelFortuneProgress).OnComplete(() =>
        {
            Observable.Timer(TimeSpan.FromSeconds(1.5F)).Subscribe(value =>
            {
                // 1.5 seconds after the fill, a bar that ended 0.01 or more above the target is
                // snapped back before the sharing bitmap is made from it.
                if (WheelFortuneProgress - nextProgress >= 0.01F)
                {
                    WheelFortuneProgress = nextProgress;
                }

                m_snapchatSharing.CreateFortuneWheelProgressBitmap(wheelFortuneProgressForegroundImage.fillAmount);
            }).AddTo(this);
        });
    }
    /// <summary>
    /// Returns null when both values are approximately equal, so no tween is made. Otherwise the
    /// tween goes from onGet's value to nextProgress over 1 second after a 0.4 second delay, with
    /// the reverb switched at start and end.
    /// </summary>
    private static Tweener ProgressFillAnimation(float currentProgress, float nextProgress, Action<float> onSet, Func<float> onGet)
    {
        if (!Mathf.Approximately(currentProgress, nextProgress))
        {
            AnimationCurve progressCurve = AnimationCurve.Linear(0, currentProgress, 1, nextProgress);
            Tweener tweenProgress = DOTween.To(onGet.Invoke, onSet.Invoke, nextProgress, 1.0f)
                                           .SetDelay(0.4f)
                                           .OnStart(() => AudioManager.PlayReverb(AudioManager.REVERB_TEMPLE))
                                           .OnComplete(() => AudioManager.PlayReverb(AudioManager.REVERB_DRY))
                                           .SetEase(progressCurve);
            tweenProgress.Play();
                    
            return tweenProgress;
        }

        return null;
    }
    /// <summary>
    /// Example: levelsCount 5, wheel2 count 3, MaxValue 2 and LastPlayedLevel 4. At level 8,
    /// progressLevel is 2, so progress is 0.4 and nextProgress is 0.6. At level 5, progressLevel is
    /// -1 and 5 is below 3+7+2+4=16, so progress is 0 and nextProgress is 0.2.
    /// </summary>
    private (float progress, float nextProgress) GetWheelFortuneProgress(int currentLevel)
    {
        int levelsCount = wheelFortuneGiftConfig.GetConfigState(FortuneWheelConfigState.STATE_1).LevelsCount;
        int wheel2LevelsCount = wheelFortuneGiftConfig.GetConfigState(FortuneWheelConfigState.STATE_2).LevelsCount;
        int thresholdLevels = 7 + wheel2LevelsCount;

        float GetMaxWheelProgress() { return (float) wheelFortuneManager.MaxProgress / wheelFortuneManager.MaxValue; }

        int progressLevel = currentLevel - wheelFortuneManager.LastPlayedLevel - wheelFortuneManager.MaxValue;
        // Below the threshold, a negative progressLevel starts the bar at 0; at or above it, the
        // bar starts at the manager's MaxProgress divided by MaxValue.
        float maxProgress = currentLevel >= thresholdLevels + wheelFortuneManager.MaxValue + wheelFortuneManager.LastPlayedLevel ? GetMaxWheelProgress() : 0;

        float progress = progressLevel >= 0 ? (float) progressLevel / levelsCount : maxProgress;
        // One level's step is added and the result is clamped to the 0..1 fill range.
        float nextProgress = Mathf.Clamp01(progress + (float) 1 / levelsCount);

        return (progress, nextProgress);
    }

    /// <summary>
    /// Pausing keeps the sequence from completing, so its onNoThanks callback never runs, and
    /// clearing the reference makes later calls do nothing.
    /// </summary>
    public void DisableNoThanksSequence()
    {
        this.m_noThanksSequence?.Pause();
        this.m_noThanksSequence = null;
    }
    
    /// <summary>
    /// Turns off the completion fx and the title's parent object; buttons are left as they are.
    /// </summary>
    public void Hide()
    {
        fxLevelCompleted.SetActive(false);
        this.titleText.transform.parent.gameObject.SetActive(false);
    }

    public void HideButtons()
    {
        ClaimAdsButtonVisibility(false, false);
        NoThanksButtonVisibility(false);
    }

    /// <summary>
    /// Hides the offer buttons before raising the to-menu event.
    /// </summary>
    private void OnToMenuButtonClicked()
    {
        this.HideButtons();
        this.OnToMenuButtonClickedEvent?.Invoke();
    }

    private void OnMultiplierAdButtonClicked()
    {
        this.OnMultiplierAdClickedEvent?.Invoke();
    }

    /// <summary>
    /// The decline event always carries true.
    /// </summary>
    private void OnMultiplierAdNoThanksButtonClicked()
    {
        this.OnMultiplierAdNoThanksClickedEvent?.Invoke(true);
    }

    private void OnWheelFortuneCantClaimEvent()
    {
    }

    /// <summary>
    /// Hides the offer buttons and the wheel progress bar and resets its fill to 0.
    /// </summary>
    private void OnWheelFortuneDisappearance()
    {
        this.ClaimAdsButtonVisibility(false, false);
        this.NoThanksButtonVisibility(false);
        this.wheelFortuneProgress.SetActive(false);
        this.WheelFortuneProgress = 0;
    }
}
