using System;
using TMPro;
using UnityEngine;
using Zenject;

public class GameScreen : DefaultScreen
{
  public event Action OnBackButtonClickedEvent = () => { };

  [Space]
  [Header("Clock")]
  public GameObject clockGameObject;
  public TMP_Text clockText;

  [Header("Penalty Time")]
  [SerializeField]
  protected TMP_Text m_PenaltyText;
  [SerializeField]
  protected Animator m_PenaltyTextAnimator;

  [Header("Windows container")]
  public GameObject mainGameWindow;
  [Header("Extra life banner window")]
  public ExtraLifeWindow extraLifeWindow;
  [Header("Tooltip window")]
  [SerializeField]
  private LevelGoalUI _levelGoalUi;
  [Header("Back button in right corner")]
  [SerializeField]
  private BackButton _backButton;
  [SerializeField]
  private Animator m_animator;

  /// <summary>
  /// isAnimate is not read here; the "GameScreen_In" animation always plays, so the animator must
  /// have that state.
  /// </summary>
  public void SetScreen(bool isAnimate = false, bool selectLevel = false, bool canGoBack = true)
  {
    mainScreen.SetActive(true);
		if (selectLevel)
		{
			// Play starts through the level selection, which must exist in the scene before this
			// screen is set.
			FindObjectOfType<LevelSelectionScreen>().EnableScreen();
		}

    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(true);
    }

    // The back button is shown only when canGoBack is true, and demo mode follows the same flag.
    EnableGameElementsListeners(true, canGoBack);

    m_animator.Play("GameScreen_In");
  }

  /// <summary>
  /// This overload hides the base DisableScreen instead of overriding it, so a call through a
  /// DefaultScreen reference runs the empty base method.
  /// </summary>
  public void DisableScreen(bool isAnimate = false, bool isCanGoBack = true)
  {
    EnableGameElementsListeners(false, isCanGoBack);

    foreach (var item in m_ScreenElementsTransforms)
    {
      item.gameObject.SetActive(false);
    }

    mainScreen.SetActive(false);
  }

  public void ShowPenaltyTime(float penaltyTime)
  {
    // The penalty value is formatted with a leading minus, so pass a positive number: 5 shows as
    // "-5".
    m_PenaltyText.SetText("-{0}", penaltyTime);
    m_PenaltyTextAnimator.Play("Penalty_Text_Bounce");
  }

  /// <summary>
  /// isCanGoBack decides whether the back button shows; isEnabled whether its click is listened to.
  /// </summary>
  private void EnableGameElementsListeners(bool isEnabled, bool isCanGoBack)
  {
    _backButton.gameObject.SetActive(isCanGoBack);
    _backButton.OnBackButtonClick -= OnBackButtonClick;
    if (isEnabled)
      _backButton.OnBackButtonClick += OnBackButtonClick;
  }

  private void OnBackButtonClick()
  {
    OnBackButtonClickedEvent?.Invoke();
  }
}
