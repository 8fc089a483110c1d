using System;
using Commands.custom;
using DG.Tweening;
using I2.Loc;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MenuScreen : DefaultScreen
{
  public PointerHandler playButton;
  [SerializeField]
  protected Button m_GiftShopButton;
  [SerializeField]
  protected Animator m_GiftShopButtonAnimator;
  [SerializeField]
  protected Button m_rvBonusTimeButton;
  [SerializeField]
  protected Animator m_rvBonusTimeButtonAnimator;
  [SerializeField]
  private Animator m_animator;
  [SerializeField]
  private CoinsPanelView m_CoinsPanelView;
  [Header("Diying Workshop Button Points")]
  [SerializeField]
  protected RectTransform m_GreenPointRectTransform;
  [SerializeField]
  protected RectTransform m_RedPointRectTransform;
  private Action m_goToShopAction;
  public TutorialAnimation tutorial;

  [Header("Bonus time the rewarded video gives")]
  [SerializeField]
  private float m_bonusTimePercents = 50f;
  [SerializeField]
  private float m_bonusTimeMinutes = 10f;

  /// <summary>What the menu shows after a level: the bus, a chest, a loot box or plain.</summary>
  public enum MenuStatus
  {
    Bus,
    Chest,
    Lootbox,
    Plain
  }

  public MenuStatus menuStatus;

  private CashMachineCalculation m_CashMachineCalculation;
  private WorkshopStatusManager m_WorkshopStatusManager;

  [Inject] private SaveUserCommand.Factory m_saveUserCommandFactory;
  private Model.User.User m_user;

  /// <summary>
  /// The play handler is assigned, not added, so a click runs play once however often the screen
  /// is set.
  /// </summary>
  public void SetScreen(Model.User.User user, Action play, Action goToShop, int bombsCount, int level, bool isAnimate = false)
  {
    playButton.onPointerUp = e => { play.Invoke(); };

    m_goToShopAction = goToShop;

    // Both helpers are the workshop's, so they always reflect its latest state.
    m_WorkshopStatusManager = FindObjectOfType<WorkshopStatusManager>();

    m_user = user;
    mainScreen.SetActive(true);

    m_CoinsPanelView.gameObject.SetActive(true);

    tutorial.Play();

    m_CashMachineCalculation = FindObjectOfType<CashMachineCalculation>();

    // Must run after m_WorkshopStatusManager is assigned, since it reads it.
    UpdateWorkshopButtonState();

    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(true);
    }

    // These listeners are removed in DisableScreen, so each SetScreen and DisableScreen pair keeps
    // exactly one listener per button.
    m_GiftShopButton.onClick.AddListener(OnClickGiftshop);

    m_rvBonusTimeButton.onClick.AddListener(OnClickBonusTime);

    m_animator.Play("MenuScreen_In");
  }

  private void UpdateWorkshopButtonState()
  {
    // Owning the best workshop and being able to upgrade it both lead to the pointing animation;
    // the first check wins.
    if (m_WorkshopStatusManager.IsMaxWorkshop)
    {
      // Old triggers are cleared first so a pending Idle trigger cannot override the pointing one.
      ResetAnimatorTriggers();

      m_GiftShopButtonAnimator.SetTrigger(UIAnimations.ButtonPointFinger);
      return;
    }

    if (m_WorkshopStatusManager.IsCanUpgradeWorkshop)
    {
      ResetAnimatorTriggers();

      m_GiftShopButtonAnimator.SetTrigger(UIAnimations.ButtonPointFinger);
      return;
    }

    // The green and red points are cleared only on the idle path; the pointing paths leave them as
    // they were.
    SetupWorkshopButtonPoint(false, false);

    m_GiftShopButtonAnimator.SetTrigger(UIAnimations.ButtonIdle);
  }

  public void Close()
  {
    DisableScreen();
  }

  /// <summary>The level selection panel is closed; the callback gets whether a level was chosen there.</summary>
  public void SelectionPanelClosed(Action<bool> onClosed)
  {
    var selection = FindObjectOfType<LevelSelectionScreen>();
    onClosed(selection != null && selection.mainScreen.activeSelf);
  }

  public void StartUITutorial()
  {
    tutorial.Play();
  }

  public void SetupWorkshopButtonPoint(bool showGreenPoint, bool showRedPoint)
  {
    m_GreenPointRectTransform.gameObject.SetActive(showGreenPoint);
    m_RedPointRectTransform.gameObject.SetActive(showRedPoint);
  }

  private void ResetAnimatorTriggers()
  {
    m_GiftShopButtonAnimator.ResetTrigger(UIAnimations.ButtonPointFinger);
    m_GiftShopButtonAnimator.ResetTrigger(UIAnimations.ButtonIdle);
  }

  public void DisableScreen(bool isAnimate = false)
  {
    m_GiftShopButton.onClick.RemoveAllListeners();

    m_rvBonusTimeButton.onClick.RemoveAllListeners();
    m_rvBonusTimeButtonAnimator.gameObject.SetActive(false);

    m_CoinsPanelView.gameObject.SetActive(false);

    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(false);
    }

    mainScreen.SetActive(false);
  }

  /// <summary>
  /// Controls which optional menu buttons appear; the bonus time button stays hidden unless it is
  /// requested.
  /// </summary>
  public void ToggleStartStartScreen(bool isCanGoToWorkShop, bool canShowBonusTime = false)
  {
    m_GiftShopButton.gameObject.SetActive(isCanGoToWorkShop);
    m_rvBonusTimeButton.gameObject.SetActive(canShowBonusTime);
  }

  public void OnClickGiftshop()
  {
    FindObjectOfType<AudioManager>().TryPlaySound(SoundName.ButtonClick);

    m_goToShopAction?.Invoke();
  }

  /// <summary>
  /// The bonus time is given only when the rewarded video is watched to its end.
  /// </summary>
  private void OnClickBonusTime()
  {
    FindObjectOfType<AudioManager>().TryPlaySound(SoundName.ButtonClick);
    RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, OnAddBonusTime, null, "bonus_time");
  }

  private void OnAddBonusTime()
  {
    m_user.UserModel.SetBonusTime(m_bonusTimePercents, m_bonusTimeMinutes);
    m_saveUserCommandFactory.Create().Execute();
  }
}
