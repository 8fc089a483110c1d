using System;
using System.Collections;
using UI.Framework;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ExtraLifeWindow : MonoBehaviour
{
    [Inject] UIManager m_uiManager;

    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private Image timerImage;

    [SerializeField] private Button m_ReviveAdButton;
    [SerializeField] private Animator m_ReviveAdButtonAnimator;
    [SerializeField] private Button m_ReviveNoThanksButton;
    
    private float m_offerDuration;
    private float m_offerTime;
    private float m_timeToAdd;
    private float m_showNoThanksBtnDelay;

    [SerializeField]
    protected RaldetraAdsConfig m_RaldetraAdsConfig;

    private bool used;

    private string m_placement;
    
    private Coroutine m_ShowNoThanksBtnCoroutine;

    /// <summary>
    /// Raised with the time to add once the revive ad rewards the player; the level goes on.
    /// </summary>
    public event Action<float> OnUsedEvent;

    /// <summary>
    /// Raised once the offer is refused, by the player or when its time runs out.
    /// </summary>
    public event Action OnRefusedEvent;

    public void Show(float offerDuration, float timeTimeAdd, float showNoThanksBtnDelay, string placement)
    {
        m_placement = placement;
        used = false;
        // Active before its countdown coroutines start: an inactive window starts none.
        gameObject.SetActive(true);
        
        m_ReviveNoThanksButton.gameObject.SetActive(false);

        m_offerDuration = offerDuration;
        timeText.text = FormatTime(offerDuration);

        this.m_timeToAdd = timeTimeAdd;

        m_showNoThanksBtnDelay = showNoThanksBtnDelay;

        var rectTransform = GetComponent<RectTransform>();
        var size = rectTransform.rect;
        // Stretches the window to the full screen, converted into canvas units by CANVAS_SCALE.
        size.height = Screen.height * GlobalConstants.CANVAS_SCALE;
        size.width = Screen.width * GlobalConstants.CANVAS_SCALE;
        rectTransform.sizeDelta = size.size;

        m_ShowNoThanksBtnCoroutine = StartCoroutine(ShowNoThanksBtnCoroutine(m_showNoThanksBtnDelay));

        gameObject.SetActive(true);
        OnShowAnimationFinished();
    }

    /// <summary>
    /// Minutes and seconds, rounded up to the second: 65.2 shows as "1:06".
    /// </summary>
    public static string FormatTime(float seconds)
    {
        return TimeSpan.FromSeconds(Mathf.CeilToInt(seconds)).ToString(@"m\:ss");
    }
    
    /// <summary>
    /// The countdown starts only once the show animation finishes. Until then m_offerTime stays at
    /// 0, so Update does not tick it.
    /// </summary>
    private void OnShowAnimationFinished()
    {
        m_offerTime = m_offerDuration;
    }
    
    /// <summary>
    /// The decline button stays hidden for the delay, then is enabled and shown.
    /// </summary>
    private IEnumerator ShowNoThanksBtnCoroutine(float delay)
    {
        m_ReviveNoThanksButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(delay);
        m_ReviveNoThanksButton.enabled = true;
        m_ReviveNoThanksButton.gameObject.SetActive(true);
    }
    
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_offerTime > 0f)
        {
            m_offerTime -= Time.deltaTime;

            // The used check stops an offer that was already rewarded or refused from being
            // refused again when the timer runs out.
            if (m_offerTime <= 0f && !used)
                Refuse();
        }

        // Fill is the remaining share of the offer, e.g. 3 s left of 10 gives 0.3.
        timerImage.fillAmount = m_offerTime / m_offerDuration;
    }

    public void Refuse()
    {
        Hide();
        used = true;
        OnRefusedEvent?.Invoke();
    }

    public void Use()
    {
        // Does nothing when no ad is available or the offer is already settled.
        if (!RaldetraAdsManager.Instance.IsRewardedVideoAvailable() ||
            used) return;

        // A video watched to its end settles the offer: it marks it used, hides the window and
        // records a powerup action and hands on the time to add. Any
        // other result leaves the offer open.
        RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () =>
        {
            Debug.Log("Used extra life !");

            used = true;

            Hide();
            PlayerPrefsManager.AddUsefulAction(ActionType.Powerup);
            OnUsedEvent?.Invoke(m_timeToAdd);
        }, null, m_placement);
    }
}
