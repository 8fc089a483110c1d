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

  [Header("Revive offer when the time runs out")]
  [SerializeField]
  private float m_reviveDuration = 10f;
  [SerializeField]
  private float m_reviveTimeToAdd = 30f;
  [SerializeField]
  private float m_reviveNoThanksDelay = 2f;
  [SerializeField]
  private string m_revivePlacement = "extra_life";

  /// <summary>The bomb's seconds left, which run while the game plays.</summary>
  public float TimeLeft { get; private set; }

  public bool IsTimerRunning { get; private set; }

  /// <summary>The modules left to defuse on the bomb.</summary>
  public int ModulesLeft { get; private set; }

  public event Action OnTimeOutEvent;

  public void SetTime(float seconds)
  {
    TimeLeft = seconds;
    ShowTime();
  }

  /// <summary>The ready window was tapped: the clock starts.</summary>
  public void WaitAndStartGame()
  {
    IsTimerRunning = true;
  }

  public void PauseGame()
  {
    IsTimerRunning = false;
  }

  /// <summary>Time given (a revive): the clock runs on with it.</summary>
  public void AddTime(float seconds)
  {
    TimeLeft += seconds;
    ShowTime();
    IsTimerRunning = true;
  }

  public void ShowExtraLife()
  {
    extraLifeWindow.Show(m_reviveDuration, m_reviveTimeToAdd, m_reviveNoThanksDelay, m_revivePlacement);
  }

  public void Close(bool isAnimate)
  {
    PauseGame();
    DisableScreen(isAnimate);
  }

  public void OnModuleDefused(int modulesLeft)
  {
    ModulesLeft = modulesLeft;
  }

  /// <summary>The menu opens over the game: the game screen goes.</summary>
  public void DoOnMenuOpen()
  {
    Close(false);
  }

  /// <summary>The level is skipped: the game screen goes after the delay.</summary>
  public void SkipEvent(float delay)
  {
    PauseGame();
    StartCoroutine(CloseAfter(delay));
  }

  private System.Collections.IEnumerator CloseAfter(float delay)
  {
    yield return new WaitForSeconds(delay);
    Close(false);
  }

  private void Update()
  {
    if (!IsTimerRunning)
      return;
    TimeLeft = Mathf.Max(0f, TimeLeft - Time.deltaTime);
    ShowTime();
    if (TimeLeft > 0f)
      return;
    IsTimerRunning = false;
    OnTimeOutEvent?.Invoke();
  }

  private void ShowTime()
  {
    clockText.text = ExtraLifeWindow.FormatTime(TimeLeft);
  }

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
