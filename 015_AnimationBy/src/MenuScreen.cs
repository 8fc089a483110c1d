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
  public Tutorial tutorial;

  private CashMachineCalculation m_CashMachineCalculation;
  private WorkshopStatusManager m_WorkshopStatusManager;

  [Inject] private SaveUserCommand.Factory m_saveUserCommandFactory;
  private Model.User.User m_user;
  private Config m_config;

  /// <summary>
  /// Every call adds another play listener to playButton and DisableScreen never removes it, so
  /// repeated calls make one click run play several times.
  /// </summary>
  public void SetScreen(Model.User.User user, Config config, Action play, Action goToShop, int bombsCount, int level, bool isAnimate = false)
  {
    playButton.PointerClick.AddListener(e => { play.Invoke(); });

    m_goToShopAction = goToShop;

    m_config = config;

    // Both helpers are rebuilt from the given user and config on each call, so they always reflect
    // the latest state passed in.
    m_WorkshopStatusManager = new WorkshopStatusManager(user, config);

    m_user = user;
    mainScreen.SetActive(true);

    m_CoinsPanelView.ShowThis(true, false);

    tutorial.StartTutorial(bombsCount, level, isAnimate);

    m_CashMachineCalculation = new CashMachineCalculation(user, config);

    // Must run after m_WorkshopStatusManager, m_user and m_config are assigned, since it reads all
    // three.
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
    // The current forge index must be valid for both the config forge list and the user forge
    // list.
    var forgeData = m_config.forgesConfig.forges[m_user.market.currentForge];
    var forgeItemData = m_user.forges[m_user.market.currentForge];

    // Owning the best item and being able to buy the forge both lead to the pointing animation;
    // the first check wins.
    if (m_WorkshopStatusManager.CheckOwnBestItem())
    {
      // Old triggers are cleared first so a pending Idle trigger cannot override the pointing one.
      ResetAnimatorTriggers();

      m_GiftShopButtonAnimator.SetTrigger(UIAnimations.ButtonPointFinger);
      return;
    }

    if (m_WorkshopStatusManager.CanPurchaseForge(forgeData, forgeItemData))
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

    m_CoinsPanelView.ShowThis(false, false);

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
    AudioManager.Instance.PlaySound(SoundName.ButtonClick);

    m_goToShopAction?.Invoke();
  }

  private void OnClickBonusTime()
  {
  }

  private void OnAddBonusTime()
  {
  }
}
